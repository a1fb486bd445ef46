/*
 * Each of the three methods saves the user's predictions for one knockout round. Each one asks the
 * match-loading endpoint for the round's matches and finds the match ids it expects. It then posts
 * those ids, with the eight selectionP fields, to the quiniela save endpoint. The idPartidoP1 to
 * idPartidoP8, selectionP, pools, poolsSave and click fields belong to the partial class and are
 * shared by all three methods, so a value one method writes stays in place for the next. Whatever
 * the outcome (success, server refusal or exception), click returns to 0, and only a response of
 * exactly "1" closes the modal page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;
using Acr.UserDialogs;
using Toasts.Forms.Plugin.Abstractions;
using Plugin.Share;
using Plugin.Share.Abstractions;
using System.Net.Http.Headers;
using Plugin.LocalNotifications;
using belvivex.Models;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class FirstTimePools : ContentPage
    {
        /// <summary>
        /// Round 16 uses match ids 161 to 168, one per slot P1 to P8. Each id is the round number
        /// times ten plus the slot number, so slot 3 is 16 * 10 + 3 = 163.
        /// </summary>
        async void Octavos()
        {
            try
            {
                // The load request goes through the shared clientPools field, but the save request
                // below uses a new HttpClient.
                var request = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // The round is chosen only by the idJornada form field, and the same value is sent
                // again with the save.
                var postData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "16"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
                });
                var response = await clientPools.PostAsync(request, postData);
                // The response is awaited, but its body is read by blocking on Result. The raw
                // JSON is also kept in the pools field.
                pools = response.Content.ReadAsStringAsync().Result;
                // If the JSON lacks a partidos array, the foreach below throws, and the catch
                // block shows the generic error.
                var result = JsonConvert.DeserializeObject<LoadMatches>(pools);
                // The server's order of matches does not matter, because each known id goes to a
                // fixed slot. If an expected id is missing, its field keeps whatever value it held
                // before this call.
                foreach (Partido match in result.partidos)
                {
                    // The slot receives the id only as text, because the form fields below are
                    // strings. For example, match 161 becomes "161" in idPartidoP1.
                    if (match.idPartido == 161)
                    {
                        idPartidoP1 = match.idPartido.ToString();
                    }

                    if (match.idPartido == 162)
                    {
                        idPartidoP2 = match.idPartido.ToString();
                    }

                    if (match.idPartido == 163)
                    {
                        idPartidoP3 = match.idPartido.ToString();
                    }

                    if (match.idPartido == 164)
                    {
                        idPartidoP4 = match.idPartido.ToString();
                    }

                    if (match.idPartido == 165)
                    {
                        idPartidoP5 = match.idPartido.ToString();
                    }

                    if (match.idPartido == 166)
                    {
                        idPartidoP6 = match.idPartido.ToString();
                    }

                    if (match.idPartido == 167)
                    {
                        idPartidoP7 = match.idPartido.ToString();
                    }

                    if (match.idPartido == 168)
                    {
                        idPartidoP8 = match.idPartido.ToString();
                    }

                }

                // The result is not checked against any other field. Only an exact "1" counts as
                // saved.
                var httpClient = new HttpClient();

                var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // All eight id and selection pairs are always sent, along with the fixed existe,
                // numero and guardar values. The user id is converted with ToString at send time.
                var data = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "16"),
                    new KeyValuePair<string, string>("numero", "0"),
                    new KeyValuePair<string, string>("guardar", "guardar"),
                });

                // A network failure here, or in the load request, is not handled in this branch.
                // It falls through to the catch block at the end.
                var post = await httpClient.PostAsync(uri, data);

                // The reply is read by blocking on Result and is kept in poolsSave for the
                // comparison below.
                poolsSave = post.Content.ReadAsStringAsync().Result;

                // Equals is an exact ordinal string match, so a reply such as "1" followed by a
                // newline counts as a failure.
                if (poolsSave.Equals("1"))
                {
                    // Both platform branches show the same toast through the IMessage service. On
                    // any platform other than iOS or Android, no toast appears, but the modal
                    // still closes.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                    }
                    // Closing the modal is awaited before click is reset. If PopModalAsync throws,
                    // the catch block resets click instead.
                    await Navigation.PopModalAsync();

                    click = 0;
                }
                else
                {
                    // Any reply other than "1" keeps the modal open, so the user can try again
                    // with the same selections.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    click = 0;
                }
            }
            catch
            {
                // Every exception thrown in the try block ends here, whatever its type. It is
                // reported with one fixed message, and click is reset so the page does not stay
                // stuck.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                click = 0;
            }
        }

        /// <summary>
        /// Round 17 has four slots, match ids 171 to 174. It follows the same load-then-save order
        /// as Octavos.
        /// </summary>
        async void Cuartos()
        {
            try
            {
                // The shared clientPools field loads the matches for round 17. The save request
                // uses a fresh HttpClient.
                var request = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var postData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "17"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
                });
                var response = await clientPools.PostAsync(request, postData);
                pools = response.Content.ReadAsStringAsync().Result;
                var result = JsonConvert.DeserializeObject<LoadMatches>(pools);
                // Only slots P1 to P4 are filled here. Slots P5 to P8 keep their current field
                // values, which may have been set by Octavos earlier.
                foreach (Partido match in result.partidos)
                {
                    // Each id is round 17 times ten plus the slot number, so slot 1 is 17 * 10 + 1
                    // = 171.
                    if (match.idPartido == 171)
                    {
                        idPartidoP1 = match.idPartido.ToString();
                    }

                    if (match.idPartido == 172)
                    {
                        idPartidoP2 = match.idPartido.ToString();
                    }

                    if (match.idPartido == 173)
                    {
                        idPartidoP3 = match.idPartido.ToString();
                    }

                    if (match.idPartido == 174)
                    {
                        idPartidoP4 = match.idPartido.ToString();
                    }

                }

                var httpClient = new HttpClient();

                var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // The form still carries all eight slots, so P5 to P8 are posted with whatever the
                // fields hold, including null.
                var data = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "17"),
                    new KeyValuePair<string, string>("numero", "0"),
                    new KeyValuePair<string, string>("guardar", "guardar"),
                });

                // Any failure in this post is handled by the catch block at the end of this
                // method.
                var post = await httpClient.PostAsync(uri, data);

                poolsSave = post.Content.ReadAsStringAsync().Result;

                // The check uses the same exact "1" rule as in Octavos.
                if (poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                    }
                    // The modal closes only on success, and click is reset after it closes.
                    await Navigation.PopModalAsync();

                    click = 0;
                }
                else
                {
                    // When the server refuses, the modal stays open and click is reset so the user
                    // can submit again.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    click = 0;
                }
            }
            catch
            {
                // Any exception, from loading, parsing, saving or closing the modal, ends here.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                click = 0;
            }
        }

        /// <summary>
        /// Round 18 has two slots, match ids 181 and 182. Every other slot keeps its current value.
        /// </summary>
        async void Semifinales()
        {
            try
            {
                // The load request reuses the shared clientPools field for round 18.
                var request = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var postData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "18"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
                });
                var response = await clientPools.PostAsync(request, postData);
                pools = response.Content.ReadAsStringAsync().Result;
                var result = JsonConvert.DeserializeObject<LoadMatches>(pools);
                // Only idPartidoP1 and idPartidoP2 can change here. For example, a response with
                // just match 182 updates P2 and leaves P1 as it was.
                foreach (Partido match in result.partidos)
                {
                    // 18 * 10 + 1 = 181 fills slot 1.
                    if (match.idPartido == 181)
                    {
                        idPartidoP1 = match.idPartido.ToString();
                    }

                    if (match.idPartido == 182)
                    {
                        idPartidoP2 = match.idPartido.ToString();
                    }
                }

                var httpClient = new HttpClient();

                var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // Slots P3 to P8 are sent as the fields currently hold them, beside the two
                // semifinal ids.
                var data = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "18"),
                    new KeyValuePair<string, string>("numero", "0"),
                    new KeyValuePair<string, string>("guardar", "guardar"),
                });

                // The save uses a fresh HttpClient, and its failure is caught below.
                var post = await httpClient.PostAsync(uri, data);

                poolsSave = post.Content.ReadAsStringAsync().Result;

                // Only an exact "1" closes the modal. Any other reply shows the server error
                // toast.
                if (poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                    }
                    // PopModalAsync is awaited before click is reset.
                    await Navigation.PopModalAsync();

                    click = 0;
                }
                else
                {
                    // The refusal branch leaves the page open and resets click.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    click = 0;
                }
            }
            catch
            {
                // The same generic message and click reset apply to every exception in this
                // method.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                click = 0;
            }
        }
    }
}
