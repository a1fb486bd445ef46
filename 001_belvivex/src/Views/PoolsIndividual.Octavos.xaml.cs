/*
 * Saves, reloads and updates one user's picks for eight fixed matches (ids 161 to 168) of jornada
 * "16", by posting form-encoded requests to server endpoints held in Settings. Octavos_0 and
 * Octavos_1_update each first ask for the jornada's match list to fill idPartidoP1..P8. They then
 * post those ids with the eight selectionP1..P8 values to the quiniela endpoint, flagged "guardar"
 * or "actualizar". Octavos_1 asks for the user's stored picks and writes them into the bl flags,
 * the option images and selectionP1..P8. A save or update therefore sends whatever those shared
 * fields hold at the moment it runs. The fields id, numero, pools, poolsSave, clientPools and
 * clientPoolsLoad are shared with the rest of the page.
 */
using System.Threading.Tasks;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
	{
        /// <summary>
        /// Stores a new set of picks. It runs a match-list request, then a save request flagged
        /// "guardar" with existe set to "1", and shows an alert unless the server answers exactly
        /// "1".
        /// </summary>
        private async Task Octavos_0()
        {
            // Any exception from either request, the JSON parse or a null list lands in the catch
            // below and shows the same alert. Nothing is rethrown, so an awaiting caller always
            // sees the task complete normally.
            try
            {

                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS); //request a los partidos de la jornada consultada
                // Only the jornada and the cargarPartidos flag are sent, so the reply lists the
                // jornada's matches and no user picks; Octavos_1_update sends the same body.
                var content = new FormUrlEncodedContent(new[]
                {
            new KeyValuePair<string, string>("idJornada", "16"),
            new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
            });

                HttpResponseMessage response = await clientPools.PostAsync(uri, content);
                // The raw body overwrites the shared pools field, replacing whatever an earlier
                // request such as Octavos_1 left there.
                pools = response.Content.ReadAsStringAsync().Result;
                // A body that deserializes to null, or one without a partidos list, makes the
                // foreach below throw, which ends in the catch.
                var partidos = JsonConvert.DeserializeObject<LoadMatches>(pools);
                // Each id from 161 to 168 fills the slot with the same offset: 161 goes to P1 and
                // 168 goes to P8. The stored text is the id itself, so 163 becomes "163". Other
                // ids are ignored, and a slot whose id is absent from the reply keeps its previous
                // value.
                foreach (var partido in partidos.partidos)
                {
                    if (partido.idPartido == 161)
                    {
                        idPartidoP1 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 162)
                    {
                        idPartidoP2 = (partido.idPartido.ToString());
                    }
                    if (partido.idPartido == 163)
                    {
                        idPartidoP3 = (partido.idPartido.ToString());
                    }
                    if (partido.idPartido == 164)
                    {
                        idPartidoP4 = (partido.idPartido.ToString());
                    }
                    if (partido.idPartido == 165)
                    {
                        idPartidoP5 = (partido.idPartido.ToString());
                    }
                    if (partido.idPartido == 166)
                    {
                        idPartidoP6 = (partido.idPartido.ToString());
                    }
                    if (partido.idPartido == 167)
                    {
                        idPartidoP7 = (partido.idPartido.ToString());
                    }
                    if (partido.idPartido == 168)
                    {
                        idPartidoP8 = (partido.idPartido.ToString());
                    }
                }

                // A separate client is created for the save rather than reusing clientPools.
                HttpClient clientSave = new HttpClient();
                var uriSave = new Uri(Settings.INDIVIDUAL_QUINIELA); // request para guardar la quiniela
                // Each idPartidoPn is paired with selectionPn, the "local", "empate" or
                // "visitante" value set by Octavos_1 or elsewhere on the page. existe="1" and the
                // "guardar" key mark this as a save, and numero goes with idUsuario.
                var contentSave = new FormUrlEncodedContent(new[]
                {
            new KeyValuePair<string, string>("idUsuario",id.ToString()),

            new KeyValuePair<string, string>("idPartidoP1", idPartidoP1),
            new KeyValuePair<string, string>("selectionP1", selectionP1),

            new KeyValuePair<string, string>("idPartidoP2", idPartidoP2),
            new KeyValuePair<string, string>("selectionP2", selectionP2),

            new KeyValuePair<string, string>("idPartidoP3", idPartidoP3),
            new KeyValuePair<string, string>("selectionP3", selectionP3),

            new KeyValuePair<string, string>("idPartidoP4", idPartidoP4),
            new KeyValuePair<string, string>("selectionP4", selectionP4),

            new KeyValuePair<string, string>("idPartidoP5", idPartidoP5),
            new KeyValuePair<string, string>("selectionP5", selectionP5),

            new KeyValuePair<string, string>("idPartidoP6", idPartidoP6),
            new KeyValuePair<string, string>("selectionP6", selectionP6),

            new KeyValuePair<string, string>("idPartidoP7", idPartidoP7),
            new KeyValuePair<string, string>("selectionP7", selectionP7),

            new KeyValuePair<string, string>("idPartidoP8", idPartidoP8),
            new KeyValuePair<string, string>("selectionP8", selectionP8),

            new KeyValuePair<string, string>("existe", "1"),
            new KeyValuePair<string, string>("idJornada", "16"),
            new KeyValuePair<string, string>("numero", numero.ToString()),
            new KeyValuePair<string, string>("guardar", "guardar")
            });

                HttpResponseMessage res = await clientSave.PostAsync(uriSave, contentSave);
                // The body is read as plain text and kept in the shared poolsSave field.
                poolsSave = res.Content.ReadAsStringAsync().Result; //resultado del request manda 1 si todo fue actualizadas correctamente
                // The comparison is exact and ordinal, so only the text "1" counts as success. A
                // reply such as "1 " or "true" shows the alert.
                if (!poolsSave.Equals("1"))
                {

                    // The alert is raised only on Android and iOS, and both show the same message.
                    // On other platforms a reply other than "1" passes silently, while the catch
                    // path alerts on every platform.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }

                }
            }
            catch
            {
                // No platform check is made here, and the error is not surfaced to the caller
                // beyond this alert.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Loads the user's saved picks for jornada "16" and marks them on the page. Because it is
        /// async void, callers cannot await it and go on while the request is still in flight, so a
        /// save started right after may still send the old selection values.
        /// </summary>
        private async void Octavos_1()
        {

            try
            {

                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS); //request a los partidos de la jornada consultada
                // Unlike the match-list request, this body carries idUsuario, numero and the
                // "cargar" flag, so the same endpoint returns this user's quiniela instead of the
                // bare matches.
                var content = new FormUrlEncodedContent(new[]
                {
            new KeyValuePair<string, string>("idUsuario",id.ToString()),
            new KeyValuePair<string, string>("idJornada", "16"),
            new KeyValuePair<string, string>("numero", numero.ToString()),
            new KeyValuePair<string, string>("cargar", "cargar")
            });

                HttpResponseMessage response = await clientPoolsLoad.PostAsync(uri, content);
                // The reply replaces the shared pools field, just as the match-list request does
                // in the other two methods.
                pools = response.Content.ReadAsStringAsync().Result;    //resultado del request construye un json response
                // LoadPools exposes a quiniela list whose entries carry an idPartido and a text
                // valor. A null result or a null list throws in the foreach and is caught below.
                var partidos = JsonConvert.DeserializeObject<LoadPools>(pools);
                // The entry's idPartido picks the slot (161 to P1 through 168 to P8), and its
                // valor picks one of three options. For example, {idPartido: 165, valor: "empate"}
                // sets blEP5 to true, shows Checked.png on empateP5 and sets selectionP5 to
                // "empate". Values other than the three known strings change nothing.
                foreach (var partido in partidos.quiniela)
                {
                    if (partido.idPartido == 161)
                    {
                        // This code only sets flags and images; it never clears the other two
                        // options of the same match. The page is expected to start with all
                        // options unchecked, or a previously ticked option stays marked alongside
                        // the loaded one.
                        if (partido.valor == "local")
                        {
                            blLP1 = true;
                            // Assigning a string to Source uses the Xamarin.Forms conversion to a
                            // file image source. This image is what shows the user the stored
                            // pick.
                            localP1.Source = "Checked.png";
                            // Setting selectionP1 as well as the flag and image means a later save
                            // or update resends this pick even if the user changes nothing.
                            selectionP1 = "local";
                        }
                        if (partido.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (partido.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    if (partido.idPartido == 162)
                    {
                        if (partido.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (partido.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (partido.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (partido.idPartido == 163)
                    {
                        if (partido.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (partido.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (partido.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    if (partido.idPartido == 164)
                    {
                        if (partido.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (partido.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (partido.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    if (partido.idPartido == 165)
                    {
                        if (partido.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (partido.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (partido.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    if (partido.idPartido == 166)
                    {
                        if (partido.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (partido.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (partido.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    if (partido.idPartido == 167)
                    {
                        if (partido.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (partido.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (partido.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    // The last slot follows the same pattern; adding a ninth match would need its
                    // own block, its own fields and its own entry in both request bodies.
                    if (partido.idPartido == 168)
                    {
                        if (partido.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (partido.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (partido.valor == "visitante")
                        {
                            blVP8 = true;
                            visitanteP8.Source = "Checked.png";
                            selectionP8 = "visitante";
                        }
                    }
                }
            }
            catch
            {
                // Network, parse and null-list failures all end here with the generic alert,
                // leaving any slots already set by earlier entries in place.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }


        }

        /// <summary>
        /// Resends the current picks as an update. It follows the same steps as Octavos_0 and
        /// differs only in the request body, and it returns a Task that callers can await.
        /// </summary>
        private async Task Octavos_1_update()
        {
            try
            {

                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS); //request a los partidos de la jornada consultada
                var content = new FormUrlEncodedContent(new[]
                {
            new KeyValuePair<string, string>("idJornada", "16"),
            new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
            });

                // This again uses the shared clientPools, the same client Octavos_0 uses for the
                // match list.
                HttpResponseMessage response = await clientPools.PostAsync(uri, content);
                pools = response.Content.ReadAsStringAsync().Result;
                var partidos = JsonConvert.DeserializeObject<LoadMatches>(pools);
                // The same mapping as in Octavos_0 applies: ids 161 to 168 fill P1 to P8 with
                // their own text, other ids are skipped and absent ids leave their slot unchanged.
                foreach (var partido in partidos.partidos)
                {
                    if (partido.idPartido == 161)
                    {
                        idPartidoP1 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 162)
                    {
                        idPartidoP2 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 163)
                    {
                        idPartidoP3 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 164)
                    {
                        idPartidoP4 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 165)
                    {
                        idPartidoP5 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 166)
                    {
                        idPartidoP6 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 167)
                    {
                        idPartidoP7 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 168)
                    {
                        idPartidoP8 = partido.idPartido.ToString();
                    }
                }

                // A new client is created for the update, separate from clientPools.
                HttpClient clientUpdate = new HttpClient();
                var uriUpdate = new Uri(Settings.INDIVIDUAL_QUINIELA); // request para actualizar la quiniela
                // The body matches the save body except that existe is left out and the
                // "actualizar" key replaces "guardar". The server is expected to tell the two
                // operations apart by that key.
                var contentUpdate = new FormUrlEncodedContent(new[]
                {
            new KeyValuePair<string, string>("idUsuario", id.ToString()),

            new KeyValuePair<string, string>("idPartidoP1", idPartidoP1),
            new KeyValuePair<string, string>("selectionP1", selectionP1),

            new KeyValuePair<string, string>("idPartidoP2", idPartidoP2),
            new KeyValuePair<string, string>("selectionP2", selectionP2),

            new KeyValuePair<string, string>("idPartidoP3", idPartidoP3),
            new KeyValuePair<string, string>("selectionP3", selectionP3),

            new KeyValuePair<string, string>("idPartidoP4", idPartidoP4),
            new KeyValuePair<string, string>("selectionP4", selectionP4),

            new KeyValuePair<string, string>("idPartidoP5", idPartidoP5),
            new KeyValuePair<string, string>("selectionP5", selectionP5),

            new KeyValuePair<string, string>("idPartidoP6", idPartidoP6),
            new KeyValuePair<string, string>("selectionP6", selectionP6),

            new KeyValuePair<string, string>("idPartidoP7", idPartidoP7),
            new KeyValuePair<string, string>("selectionP7", selectionP7),

            new KeyValuePair<string, string>("idPartidoP8", idPartidoP8),
            new KeyValuePair<string, string>("selectionP8", selectionP8),

            new KeyValuePair<string, string>("idJornada", "16"),
            new KeyValuePair<string, string>("numero", numero.ToString()),
            new KeyValuePair<string, string>("actualizar", "actualizar")
            });

                HttpResponseMessage res = await clientUpdate.PostAsync(uriUpdate, contentUpdate);
                // The reply overwrites the shared poolsSave field, and only the exact text "1"
                // counts as success.
                poolsSave = res.Content.ReadAsStringAsync().Result; //resultado del request manda 1 si todo fue actualizadas correctamente
                if (!poolsSave.Equals("1"))
                {

                    // As in the save path, a reply other than "1" raises an alert only on Android
                    // or iOS.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }

                }
            }
            catch
            {
                // Any exception from either request or from parsing ends here with the generic
                // alert, so an awaiting caller cannot tell success from failure through the task.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
