/*
 * Does the same three jobs for jornada 5, with match ids 51 to 58 mapped onto slots P1 to P8.
 * jornada5_1 loads the user's saved picks into the selectionPn fields, bl* flags and check images.
 * jornada5_0 and jornada5_1_update rebuild idPartidoP1..idPartidoP8 from the match list, then post
 * all eight slots: the create form carries existe=1 and guardar, the update form actualizar.
 * Unlike the jornada 4 code, both senders post through a new HttpClient made for each call, and
 * the check images are set from a plain file name string.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;
using belvivex.Models;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
        /// <summary>
        /// Creates the jornada 5 entry. selectionP1..selectionP8 are read as they stand, so they
        /// need to be filled first, by jornada5_1 or by other assignments; only the match ids are
        /// refreshed here.
        /// </summary>
        public async Task jornada5_0()
        {
            try
            {
                // The match list comes from the same endpoint as the saved-picks load in
                // jornada5_1. This request is told apart by cargarPartidos in place of the user
                // fields and cargar.
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "5"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
                });

                // The request goes through the shared clientPools field; only the later save uses
                // a fresh client.
                HttpResponseMessage response = await clientPools.PostAsync(uri, content);
                // The reply replaces the shared pools field, which the load and update methods
                // also write.
                pools = response.Content.ReadAsStringAsync().Result;

                // Example: an entry with idPartido 56 sets idPartidoP6 to "56". Any id outside 51
                // to 58 is skipped. A slot whose id is missing keeps its previous value, which can
                // still be a jornada 4 id if those methods ran earlier on this page, since both
                // files write the same fields.
                foreach (var match in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    if (match.idPartido == 51) { idPartidoP1 = match.idPartido.ToString(); }
                    if (match.idPartido == 52) { idPartidoP2 = match.idPartido.ToString(); }
                    if (match.idPartido == 53) { idPartidoP3 = match.idPartido.ToString(); }
                    if (match.idPartido == 54) { idPartidoP4 = match.idPartido.ToString(); }
                    if (match.idPartido == 55) { idPartidoP5 = match.idPartido.ToString(); }
                    if (match.idPartido == 56) { idPartidoP6 = match.idPartido.ToString(); }
                    if (match.idPartido == 57) { idPartidoP7 = match.idPartido.ToString(); }
                    if (match.idPartido == 58) { idPartidoP8 = match.idPartido.ToString(); }
                }

                // The save request is posted through a new HttpClient instead of the shared
                // clientPools field.
                var clientPools1 = new HttpClient();
                var uri1 = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // The form has twenty-one pairs: the user id, eight match-id/selection pairs, then
                // existe=1, idJornada 5, numero and guardar. With a draw loaded for match 53, slot
                // 3 goes out as idPartidoP3=53 and selectionP3=empate.
                var content1 = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("existe", "1"),
                    new KeyValuePair<string, string>("idJornada", "5"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("guardar", "guardar"),
                });

                HttpResponseMessage response1 = await clientPools1.PostAsync(uri1, content1);
                // Only the exact body "1" counts as success; the HTTP status code is not
                // consulted, and extra whitespace around the 1 counts as failure.
                poolsSave = response1.Content.ReadAsStringAsync().Result;

                if (!poolsSave.Equals("1")) {
                    // The alert is shown only on Android and iOS, so other platforms get no
                    // message for a reply other than "1".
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
            catch (Exception)
            {
                // This catches network errors, malformed JSON and a null partidos list. Unlike the
                // jornada 4 handlers, Get is called without ?., so this path relies on an IMessage
                // implementation being registered.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Loads the user's saved jornada 5 picks onto the page. As async void it returns to its
        /// caller at the first await and cannot be awaited, so code that needs selectionPn filled
        /// cannot assume this has finished. Each item with an id from 51 to 58 and a valor of
        /// local, empate or visitante sets one bl* flag, sets that option's Source to Checked.png
        /// and copies valor into selectionPn.
        /// </summary>
        public async void jornada5_1()
        {
            try
            {
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                // The request identifies the user by id and numero together with the cargar flag.
                // Its reply is parsed below as LoadPools.
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "5"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("cargar", "cargar"),
                });

                // This load uses clientPoolsLoad, not the clientPools that fetches the match list.
                HttpResponseMessage response = await clientPoolsLoad.PostAsync(uri, content);
                pools = response.Content.ReadAsStringAsync().Result;

                // Inside the loop body, pools names the current saved pick, not the shared
                // response field. Example: idPartido 52 with valor empate sets blEP2, shows
                // Checked.png on empateP2 and stores "empate" in selectionP2.
                foreach (var pools in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
                {
                    if (pools.idPartido == 51)
                    {
                        // Nothing resets the other two options of this slot; only the saved choice
                        // is marked. A valor that matches none of the three strings leaves the
                        // slot untouched.
                        if (pools.valor == "local")
                        {
                            blLP1 = true;
                            // Assigning a string relies on Xamarin.Forms converting a file name to
                            // an ImageSource implicitly, with the same effect as the
                            // ImageSource.FromFile calls in the jornada 4 load.
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (pools.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (pools.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    if (pools.idPartido == 52)
                    {
                        if (pools.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (pools.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (pools.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (pools.idPartido == 53)
                    {
                        if (pools.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (pools.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (pools.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    if (pools.idPartido == 54)
                    {
                        if (pools.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (pools.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (pools.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    if (pools.idPartido == 55)
                    {
                        if (pools.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (pools.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (pools.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    if (pools.idPartido == 56)
                    {
                        if (pools.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (pools.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (pools.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    if (pools.idPartido == 57)
                    {
                        if (pools.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (pools.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (pools.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    if (pools.idPartido == 58)
                    {
                        if (pools.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (pools.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (pools.valor == "visitante")
                        {
                            blVP8 = true;
                            visitanteP8.Source = "Checked.png";
                            selectionP8 = "visitante";
                        }
                    }
                }
            }
            catch (Exception) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde."); }
        }

        /// <summary>
        /// Sends the current picks as an update to the existing jornada 5 entry. It repeats
        /// jornada5_0 step for step, but the final form has twenty pairs: there is no existe, and
        /// actualizar replaces guardar.
        /// </summary>
        public async Task jornada5_1_update()
        {
            try
            {
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "5"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
                });

                HttpResponseMessage response = await clientPools.PostAsync(uri, content);
                // As in jornada5_0, the match-list reply overwrites the shared pools field before
                // it is parsed.
                pools = response.Content.ReadAsStringAsync().Result;

                // Same mapping as jornada5_0: 51 goes to P1 and so on up to 58 in P8. Ids that are
                // missing leave their slot's old value.
                foreach (var match in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    if (match.idPartido == 51) { idPartidoP1 = match.idPartido.ToString(); }
                    if (match.idPartido == 52) { idPartidoP2 = match.idPartido.ToString(); }
                    if (match.idPartido == 53) { idPartidoP3 = match.idPartido.ToString(); }
                    if (match.idPartido == 54) { idPartidoP4 = match.idPartido.ToString(); }
                    if (match.idPartido == 55) { idPartidoP5 = match.idPartido.ToString(); }
                    if (match.idPartido == 56) { idPartidoP6 = match.idPartido.ToString(); }
                    if (match.idPartido == 57) { idPartidoP7 = match.idPartido.ToString(); }
                    if (match.idPartido == 58) { idPartidoP8 = match.idPartido.ToString(); }
                }

                // As in jornada5_0, the update is posted through a new HttpClient rather than
                // clientPools.
                var clientPools1 = new HttpClient();
                var uri1 = new Uri(Settings.INDIVIDUAL_QUINIELA);

                var content1 = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "5"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("actualizar", "actualizar"),
                });

                // This posts to the same INDIVIDUAL_QUINIELA address that jornada5_0 uses; only
                // the form fields tell the create and update requests apart.
                HttpResponseMessage response1 = await clientPools1.PostAsync(uri1, content1);
                poolsSave = response1.Content.ReadAsStringAsync().Result;

                // An exact "1" means success; any other body shows the alert, on Android or iOS
                // only.
                if (!poolsSave.Equals("1")) {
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
            catch (Exception)
            {
                // Any exception from the two requests or the JSON parse ends here with the same
                // alert, which again assumes an IMessage implementation is registered.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
