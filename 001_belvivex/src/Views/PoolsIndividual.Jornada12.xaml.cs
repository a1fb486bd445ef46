/*
 * Handles predictions for match day 12 of an individual pool: it loads the day's matches and the
 * user's saved picks from the server, shows those picks on the page, and posts the current picks
 * back as either a first save or an update. jornada12_1 turns each saved pick into a checked
 * image, a boolean flag and a selectionPn string. jornada12_0 and jornada12_1_update both fetch
 * the match list to fill idPartidoP1–P8, then send the eight id and selection pairs with
 * idUsuario, idJornada and numero to the pool endpoint. All three share the page fields
 * selectionPn, idPartidoPn, pools, poolsSave, id and numero, so a save sends whatever selectionPn
 * hold when it runs. A reply body of exactly "1" is taken as success; any other reply, or any
 * exception, shows a toast.
 */
using System.Threading.Tasks;
using belvivex.Controllers;
using belvivex.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
// OneSignal
using Com.OneSignal;
using Com.OneSignal.Abstractions;
// Newtonsoft
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using Toasts.Forms.Plugin.Abstractions;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
        /// <summary>
        /// Saves a new set of picks for day 12 in two steps: it loads the match ids, then posts
        /// them with the selections. It returns a Task, so a caller can await both requests
        /// finishing before it moves on.
        /// </summary>
        private async Task jornada12_0()
        {
            try
            {
                // The cargarPartidos pair tells the endpoint to return the day's match list, in
                // the same way that the guardar flag below selects the save branch.
                var uri1 = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var content1 = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
                });

                // The body is stored in the shared pools field and overwrites whatever an earlier
                // load left there.
                var response1 = await clientPools.PostAsync(uri1, content1);
                pools = response1.Content.ReadAsStringAsync().Result;

                // Maps the fixed ids of this day to slots in order, so 121 goes to P1 and 128 goes
                // to P8. A slot is filled only if the server returns that id. Ids outside 121–128
                // are ignored, and a missing id leaves the slot with its earlier value. Invalid
                // JSON, or a reply with no partidos list, throws and ends in the catch below.
                foreach (var Partido in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    if (Partido.idPartido == 121) { idPartidoP1 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 122) { idPartidoP2 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 123) { idPartidoP3 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 124) { idPartidoP4 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 125) { idPartidoP5 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 126) { idPartidoP6 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 127) { idPartidoP7 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 128) { idPartidoP8 = Partido.idPartido.ToString(); }
                }

                // The save goes through its own client, not through clientPools, which was used
                // for the match list.
                var clientPoolsSave = new HttpClient();
                var uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // Each selectionPn holds "local", "empate" or "visitante" once a pick is made. A
                // slot with no pick is sent with whatever value the field currently has.
                var content2 = new FormUrlEncodedContent(new[]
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
                    // Indicador
                    new KeyValuePair<string, string>("existe", "1"),
                    // Datos extra
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    // PHP IF Variable
                    new KeyValuePair<string, string>("guardar", "guardar"),
                });

                // The reply body goes into the shared poolsSave field, which the success check
                // below reads.
                var response2 = await clientPoolsSave.PostAsync(uri2, content2);
                poolsSave = response2.Content.ReadAsStringAsync().Result;

                // The comparison is exact and ordinal, so " 1", "1\n" or an error page all count
                // as failure.
                if (!poolsSave.Equals("1"))
                {
                    // Both branches show the same message. On a platform other than Android or
                    // iOS, a failed reply shows nothing.
                    if (Device.OS == TargetPlatform.Android) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde."); }
                    if (Device.OS == TargetPlatform.iOS) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde."); }
                }
            }
            catch
            {
                // Network errors, parse errors and failed URI construction all land here. This
                // message is shown on every platform, unlike the reply check above.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Restores the user's saved day-12 picks into the page. Because it is async void, a caller
        /// cannot await it or see its exceptions, so the catch below is the only failure handling.
        /// Call it before a save or update if the saved picks must be sent as they are.
        /// </summary>
        private async void jornada12_1()
        {
            try
            {
                // This uses the same endpoint as the match list, but with the user, numero and the
                // cargar flag. The reply is read as LoadPools with a quiniela list instead of
                // partidos.
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("cargar", "cargar"),
                });

                // clientPoolsLoad is a separate shared client from clientPools, and the body again
                // overwrites the pools field.
                var response = await clientPoolsLoad.PostAsync(uri, content);
                pools = response.Content.ReadAsStringAsync().Result;

                // Each saved entry is routed by its match id. For example, {idPartido: 123, valor:
                // "empate"} sets blEP3, puts Checked.png on empateP3 and makes selectionP3
                // "empate". The matching is exact and case-sensitive, so an unknown id or valor
                // changes nothing.
                foreach (var Partido in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
                {
                    // Only the saved option's flag, image and selection are set. The other two
                    // options of the slot keep their current state.
                    if (Partido.idPartido == 121)
                    {
                        if (Partido.valor == "local")
                        {
                            // Each slot has three flags, L, E and V, matching the local, empate
                            // and visitante images. Only the one for the saved option becomes true
                            // here.
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            // The selection string is the value a later save or update posts for
                            // this slot.
                            selectionP1 = "local";
                        }
                        if (Partido.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (Partido.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    // Slot 2 follows the same pattern for match 122. Slots 3 to 8 repeat it for
                    // ids 123 to 128.
                    if (Partido.idPartido == 122)
                    {
                        if (Partido.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (Partido.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (Partido.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (Partido.idPartido == 123)
                    {
                        if (Partido.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (Partido.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (Partido.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    if (Partido.idPartido == 124)
                    {
                        if (Partido.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (Partido.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (Partido.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    if (Partido.idPartido == 125)
                    {
                        if (Partido.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (Partido.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (Partido.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    if (Partido.idPartido == 126)
                    {
                        if (Partido.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (Partido.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (Partido.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    if (Partido.idPartido == 127)
                    {
                        if (Partido.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (Partido.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (Partido.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    // Match 128 is the last slot. An entry with any higher id falls through every
                    // branch.
                    if (Partido.idPartido == 128)
                    {
                        if (Partido.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (Partido.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (Partido.valor == "visitante")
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
                // Any failure here, including a parse error partway through the list, leaves the
                // slots processed before it already updated on the page.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Updates existing picks for day 12. The flow is the same as jornada12_0, but the update
        /// flag is sent in place of the existe and guardar pairs.
        /// </summary>
        private async Task jornada12_1_update()
        {
            try
            {
                // The match ids are fetched again, so idPartidoPn are refreshed even if a save ran
                // earlier on this page.
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
                });

                var response1 = await clientPools.PostAsync(uri, content);
                pools = response1.Content.ReadAsStringAsync().Result;

                // This uses the same 121→P1 through 128→P8 mapping as the save path. Ids the
                // server does not return keep their previous slot values.
                foreach (var Partido in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    if (Partido.idPartido == 121) { idPartidoP1 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 122) { idPartidoP2 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 123) { idPartidoP3 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 124) { idPartidoP4 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 125) { idPartidoP5 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 126) { idPartidoP6 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 127) { idPartidoP7 = Partido.idPartido.ToString(); }
                    if (Partido.idPartido == 128) { idPartidoP8 = Partido.idPartido.ToString(); }
                }

                // The same one-off client pattern as the save path is used for the post.
                var clientPoolsSave = new HttpClient();
                var uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // This carries the same fields as the save request except existe. Its last pair
                // switches the endpoint to its update branch.
                var content2 = new FormUrlEncodedContent(new[]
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
                    // Datos extra
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    // PHP IF Variable
                    new KeyValuePair<string, string>("actualizar", "actualizar"),
                });

                var response2 = await clientPoolsSave.PostAsync(uri2, content2);
                poolsSave = response2.Content.ReadAsStringAsync().Result;

                // Only an exact "1" counts as a successful update. Anything else shows the toast
                // on Android or iOS.
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde."); }
                    if (Device.OS == TargetPlatform.iOS) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde."); }
                }
            }
            catch
            {
                // Any exception in either request or in the parse ends here with the same toast.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
