/*
 * Saves, loads and updates one user's picks for round 13 of an individual pool by posting form
 * data to two server addresses. jornada13_0 and jornada13_1_update first ask
 * INDIVIDUAL_CARGAR_PARTIDOS for the round's match list to fill the eight idPartidoP fields. They
 * then post those ids with the eight selectionP picks to INDIVIDUAL_QUINIELA, asking it to save or
 * to update. jornada13_1 asks the same first address for the user's stored picks and writes them
 * into the selectionP fields, the bl flags and the check images, so a later update posts what was
 * loaded. The class fields id, numero, pools and poolsSave carry state between these steps, and
 * failures end in the same long alert.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Controllers;
using Rg.Plugins.Popup.Pages;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Newtonsoft.Json;
using System.Net.Http;
using belvivex.Models;
using ToastsForms.Plugin.Abstractions;
using Acr.UserDialogs;
using Xamarin.Forms.PlatformConfiguration;
using belvivex.Views;
namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
        /// <summary>
        /// Creates round 13's picks on the server. The match-id fields must be filled before the
        /// save form is built, because the form reads them, so the two requests run strictly one
        /// after the other. Returns a Task that completes after the reply has been checked; a
        /// failure is reported by alert, not by a thrown exception, so an awaiting caller cannot
        /// tell success from failure.
        /// </summary>
        private async Task jornada13_0()
        {
            // Any exception in this block lands in the bare catch below: URI parsing, either HTTP
            // post, or JSON parsing. The catch shows the generic alert and lets the method
            // complete normally.
            try
            {
                // The match list and the stored picks come from this same address; the requests
                // differ only in their form fields: cargarPartidos here, and cargar with the user
                // and numero in jornada13_1.
                Uri u = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "13"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                });

                // Uses the shared clientPools field, while the save step below creates its own
                // client.
                var responseMessagePartido = await clientPools.PostAsync(u, formContent);

                // The response has already been awaited, so .Result blocks only while the body is
                // read. The text overwrites whatever an earlier request left in pools. The status
                // code is not checked, so a body that is not JSON makes the parser throw into the
                // catch.
                pools = responseMessagePartido.Content.ReadAsStringAsync().Result;

                // A body of JSON null gives a null object, and reading partidos in the loop then
                // throws into the catch.
                var ListaPartido = JsonConvert.DeserializeObject<LoadMatches>(pools);
                // Maps match ids to the eight slots by a fixed rule: slot n takes match 130 + n,
                // so match 133 fills idPartidoP3 and 138 fills idPartidoP8. The stored value is
                // the id turned back into text, e.g. "133". Ids outside 131–138 are ignored. A
                // slot whose match is absent from the reply keeps the value it held before this
                // call.
                foreach (Partido item in ListaPartido.partidos)
                {
                    if (item.idPartido == 131)
                    {
                        idPartidoP1 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 132)
                    {
                        idPartidoP2 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 133)
                    {
                        idPartidoP3 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 134)
                    {
                        idPartidoP4 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 135)
                    {
                        idPartidoP5 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 136)
                    {
                        idPartidoP6 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 137)
                    {
                        idPartidoP7 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 138)
                    {
                        idPartidoP8 = item.idPartido.ToString();
                    }
                }

                // A new HttpClient is created for each save instead of reusing clientPools.
                HttpClient clientPoolsSave = new HttpClient();
                Uri uPoolsSave = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // Posts the user id, then each slot's match id paired with its pick for slots 1 to
                // 8, then the round, numero and flags. The selectionP values are read from the
                // class fields as they stand now, which jornada13_1 can fill; a slot with no pick
                // sends whatever that field holds. existe=1 and guardar go only with this create
                // request; the update variant sends actualizar and omits existe.
                var formContentPoolsSave = new FormUrlEncodedContent(new[]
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

                    new KeyValuePair<string, string>("idJornada", "13"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("guardar", "guardar"),
                });

                // Runs only after every match id above has been assigned.
                var responseMessagePoolsSave = await clientPoolsSave.PostAsync(uPoolsSave, formContentPoolsSave);

                // The server's plain-text reply is kept in poolsSave and is the only signal of
                // success.
                poolsSave = responseMessagePoolsSave.Content.ReadAsStringAsync().Result;

                // The comparison is exact, so only the reply "1" passes; "1\n", " 1" or an empty
                // body all take the error path. A failed save is not retried and the selection
                // fields are left unchanged.
                if (!poolsSave.Equals("1"))
                {
                    // Both platform branches show the same message; on any platform other than
                    // Android or iOS, a refused save shows nothing.
                    if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                    if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                }
            }
            catch
            {
                // The exception object is discarded; the user sees only the generic message,
                // whatever the cause.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Loads the user's stored round 13 picks and shows them on the page. Because it is async
        /// void, it returns to its caller at the first await and nothing can wait for it. A save or
        /// update started before the load finishes sends the selection fields as they were. The
        /// catch inside keeps exceptions from escaping the method.
        /// </summary>
        private async void jornada13_1()
        {
            try
            {
                Uri u = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                // Unlike the match-list request, this one sends the user id and numero with the
                // cargar flag so the reply holds that user's picks. Both are turned into text by
                // joining them to an empty string.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", "" + id),

                    new KeyValuePair<string, string>("idJornada", "13"),
                    new KeyValuePair<string, string>("numero", "" + numero),
                    new KeyValuePair<string, string>("cargar", "cargar")
                });

                // Uses clientPoolsLoad, a different client from the clientPools used for the match
                // list.
                var responseMessagePartido = await clientPoolsLoad.PostAsync(u, formContent);

                pools = responseMessagePartido.Content.ReadAsStringAsync().Result;

                // LoadPools carries a quiniela list; each entry pairs a match id with the stored
                // pick text in valor.
                var ListaPartido = JsonConvert.DeserializeObject<LoadPools>(pools);
                // Routes each pick by the same slot rule as the save path, 130 + n, so a pick for
                // match 135 updates slot 5. Within a slot, valor must be exactly "local", "empate"
                // or "visitante"; any other text leaves the slot untouched. Flags and images are
                // only ever set to the checked state here.
                foreach (Quiniela item in ListaPartido.quiniela)
                {
                    if (item.idPartido == 131)
                    {
                        if (item.valor == "local")
                        {
                            // Three values change together for one choice: the bl flag, the image
                            // showing Checked.png, and the selectionP text that save and update
                            // send. Keeping them in step makes a later update post the pick the
                            // page shows.
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }

                    if (item.idPartido == 132)
                    {
                        if (item.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }

                    if (item.idPartido == 133)
                    {
                        if (item.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }

                    if (item.idPartido == 134)
                    {
                        if (item.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }

                    if (item.idPartido == 135)
                    {
                        if (item.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }

                    if (item.idPartido == 136)
                    {
                        if (item.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }

                    if (item.idPartido == 137)
                    {
                        if (item.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }

                    // Match 138 is the last slot; picks for ids outside 131–138 fail all eight
                    // checks and are skipped.
                    if (item.idPartido == 138)
                    {
                        if (item.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (item.valor == "visitante")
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
                // If parsing fails partway through the list, slots handled before the failure stay
                // marked on the page.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Sends the current round 13 picks as an update. It follows the same sequence as
        /// jornada13_0 and refreshes the eight match ids first. The save form carries actualizar
        /// and has no existe field. Returns a Task so a caller can await the update before moving
        /// on.
        /// </summary>
        private async Task jornada13_1_update()
        {
            try
            {
                Uri u = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "13"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                });

                // The match list is fetched again even if the ids were set by an earlier call.
                var responseMessagePartido = await clientPools.PostAsync(u, formContent);

                // Overwrites pools with the match-list reply; the body is read after the response
                // has been awaited.
                pools = responseMessagePartido.Content.ReadAsStringAsync().Result;

                var ListaPartido = JsonConvert.DeserializeObject<LoadMatches>(pools);
                // Same 130 + n slot rule as jornada13_0; ids already set are overwritten with the
                // same text.
                foreach (Partido item in ListaPartido.partidos)
                {
                    if (item.idPartido == 131)
                    {
                        idPartidoP1 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 132)
                    {
                        idPartidoP2 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 133)
                    {
                        idPartidoP3 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 134)
                    {
                        idPartidoP4 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 135)
                    {
                        idPartidoP5 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 136)
                    {
                        idPartidoP6 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 137)
                    {
                        idPartidoP7 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 138)
                    {
                        idPartidoP8 = item.idPartido.ToString();
                    }
                }

                // Again a fresh HttpClient for this single post.
                HttpClient clientPoolsSave = new HttpClient();
                Uri uPoolsSave = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // Same slot pairs as the create request. Here numero is turned into text by
                // concatenation rather than ToString, and the flag field is actualizar.
                var formContentPoolsSave = new FormUrlEncodedContent(new[]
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

                    new KeyValuePair<string, string>("idJornada", "13"),
                    new KeyValuePair<string, string>("numero", "" + numero),
                    new KeyValuePair<string, string>("actualizar", "actualizar"),
                });

                // Sent only after the match ids are refreshed, so the form never mixes ids from
                // before and after the fetch.
                var responseMessagePoolsSave = await clientPoolsSave.PostAsync(uPoolsSave, formContentPoolsSave);

                poolsSave = responseMessagePoolsSave.Content.ReadAsStringAsync().Result;

                // Success again requires the exact reply "1"; anything else shows the alert on
                // Android or iOS only.
                if (!poolsSave.Equals("1"))
                {
                    if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                    if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                }
            }
            catch
            {
                // Any failure in the requests or parsing ends here; the exception is dropped and
                // the returned Task completes normally.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
