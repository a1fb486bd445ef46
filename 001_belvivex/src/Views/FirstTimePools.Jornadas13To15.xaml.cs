/*
 * Saves the user's picks for jornadas 13, 14 and 15, building each form from a named list of
 * pairs. Each public method loads its jornada's matches through the shared clientPools, keeps the
 * raw reply in pools and fills the page fields idPartidoP1 to idPartidoP8 from the ids it expects.
 * A second request, on an HttpClient made for that call, sends the user id, the eight id and
 * selection pairs and the jornada number to the save service. The exact body "1" closes the modal
 * page; any other body or any exception shows an alert, and click returns to 0 in all three cases.
 */
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.LocalNotifications;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	public partial class FirstTimePools : ContentPage
    {

        /// <summary>
        /// Public and async void: a caller that starts it regains control at the first await and
        /// cannot await the outcome, so everything that can fail, up to the navigation, sits inside
        /// this try.
        /// </summary>
        public async void jornada13()
        {
            try
            {
                var uriPools = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);//path load pool matches service 

                // The load form carries the jornada number and a pair whose key and value are the
                // same text; the same jornada number, 13, is sent again in the save form below.
                var keyValuesPools = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("idJornada", "13"),
                new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
            };
            var contentPools = new FormUrlEncodedContent(keyValuesPools);
            // The load must finish before the save form is built, since the save form reads the id
            // fields this reply fills.
            var responsePools = await clientPools.PostAsync(uriPools, contentPools);
            // .Result is used on the read after the awaited post; the text replaces whatever an
            // earlier jornada call left in pools.
            pools = responsePools.Content.ReadAsStringAsync().Result;

                // The deserialized object is used only for this loop and is not kept; a body that
                // is not valid JSON throws, and a null partidos list throws at the foreach, both
                // caught below.
                foreach (var list in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    // The expected ids are 131 to 138, that is 13 times ten plus the slot: 134
                    // goes to idPartidoP4 as "134". Each id is tested against all eight values,
                    // and ids outside the range change nothing.
                    if (list.idPartido == 131)
                    {
                        idPartidoP1 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 132)
                    {
                        idPartidoP2 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 133)
                    {
                        idPartidoP3 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 134)
                    {
                        idPartidoP4 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 135)
                    {
                        idPartidoP5 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 136)
                    {
                        idPartidoP6 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 137)
                    {
                        idPartidoP7 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 138)
                    {
                        // If the reply lists the same id twice, the field is written twice with
                        // the same text; if it lacks an id, that slot keeps its previous value,
                        // which may come from an earlier call.
                        idPartidoP8 = list.idPartido.ToString();
                    } 
                }

                // The save request uses its own client rather than clientPools, so whatever is
                // configured on clientPools does not apply to it.
                var clientSavePools = new HttpClient();//request to send to the server
                var uriSavePools = new Uri(Settings.INDIVIDUAL_QUINIELA);//path save pools service 

                //Box of values to save that I get from the entries
                var keyValuesSavePools = new List<KeyValuePair<string, string>>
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
                    new KeyValuePair<string, string>("numero", "0"),
                    new KeyValuePair<string, string>("guardar", "guardar"),
                };

                // FormUrlEncodedContent percent-encodes each key and value, so the selections
                // reach the service as separate fields even when they hold spaces or symbols; the
                // order of pairs in the list is their order in the body.
                var contentSavePools = new FormUrlEncodedContent(keyValuesSavePools);
                var responseSavePools = await clientSavePools.PostAsync(uriSavePools, contentSavePools);
                // poolsSave keeps this raw reply after the method ends, and the next jornada call
                // replaces it.
                poolsSave = responseSavePools.Content.ReadAsStringAsync().Result;

                // Only a body that equals "1" exactly counts as saved; a body with whitespace, a
                // JSON value or an error page goes to the else branch, and the status code is not
                // read.
                if (poolsSave.Equals("1")) {
                    // The two platform checks show identical text, so on any platform other than
                    // iOS and Android the save succeeds silently and the page still closes.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                    }

                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                    }

                    // The modal page is popped first and click is cleared after the await; if the
                    // pop throws, the catch clears click.
                    await Navigation.PopModalAsync();
                    click = 0;
                }
                else
                {

                    // The error branch leaves the page open, so the selections and the filled id
                    // fields stay as they are.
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
                // Reached on a network failure, a JSON error, a null list or a navigation error;
                // one message is shown, without the platform checks used above.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                click = 0;
            }
        }

        /// <summary>
        /// Same two requests as jornada13, with 14 as the jornada and 141 to 148 as the expected
        /// ids.
        /// </summary>
        public async void jornada14()
        {
            try
            {
                // new Uri throws on a malformed service path, and that exception also lands in the
                // catch.
                var uriPools = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);//path load pool matches service 

                var keyValuesPools = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("idJornada", "14"),
                new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
            };
            var contentPools = new FormUrlEncodedContent(keyValuesPools);
            var responsePools = await clientPools.PostAsync(uriPools, contentPools);
            pools = responsePools.Content.ReadAsStringAsync().Result;

                foreach (var list in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    // For example, a reply with ids 141, 143 and 150 sets idPartidoP1 to "141" and
                    // idPartidoP3 to "143" and ignores 150; the other six slots keep their earlier
                    // values.
                    if (list.idPartido == 141)
                    {
                        idPartidoP1 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 142)
                    {
                        idPartidoP2 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 143)
                    {
                        idPartidoP3 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 144)
                    {
                        idPartidoP4 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 145)
                    {
                        idPartidoP5 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 146)
                    {
                        idPartidoP6 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 147)
                    {
                        idPartidoP7 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 148)
                    {
                        idPartidoP8 = list.idPartido.ToString();
                    }
                }

                // As in jornada13, the save uses a fresh client and leaves clientPools for loading
                // only.
                var clientSavePools = new HttpClient();//request to send to the server
                var uriSavePools = new Uri(Settings.INDIVIDUAL_QUINIELA);//path save pools service 

                //Box of values to save that I get from the entries
                var keyValuesSavePools = new List<KeyValuePair<string, string>>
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
                    new KeyValuePair<string, string>("idJornada", "14"),
                    new KeyValuePair<string, string>("numero", "0"),
                    new KeyValuePair<string, string>("guardar", "guardar"),
                };

                var contentSavePools = new FormUrlEncodedContent(keyValuesSavePools);
                var responseSavePools = await clientSavePools.PostAsync(uriSavePools, contentSavePools);
                poolsSave = responseSavePools.Content.ReadAsStringAsync().Result;

                // String.Equals compares ordinally and case-sensitively, so no text other than
                // "1", such as "true" or "01", is taken as success.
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

                    // On success the page closes first and click is cleared afterwards, as in
                    // jornada13.
                    await Navigation.PopModalAsync();
                    click = 0;
                }
                else
                {

                    // An unexpected body shows the server-error text and leaves the modal page in
                    // place.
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
                // click is also reset here, so every path out of the method ends with click equal
                // to 0.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                click = 0;
            }
        }

        /// <summary>
        /// Same flow for jornada 15, whose expected ids run from 151 to 158.
        /// </summary>
        public async void jornada15()
        {
            try
            {
                var uriPools = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);//path load pool matches service 

                var keyValuesPools = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("idJornada", "15"),
                new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
            };
            var contentPools = new FormUrlEncodedContent(keyValuesPools);
            var responsePools = await clientPools.PostAsync(uriPools, contentPools);
            pools = responsePools.Content.ReadAsStringAsync().Result;

                foreach (var list in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    // 151 fills idPartidoP1 with "151" and 158 fills idPartidoP8 with "158"; ids
                    // from another jornada, such as 141, match none of the tests.
                    if (list.idPartido == 151)
                    {
                        idPartidoP1 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 152)
                    {
                        idPartidoP2 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 153)
                    {
                        idPartidoP3 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 154)
                    {
                        idPartidoP4 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 155)
                    {
                        idPartidoP5 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 156)
                    {
                        idPartidoP6 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 157)
                    {
                        idPartidoP7 = list.idPartido.ToString();
                    }
                    if (list.idPartido == 158)
                    {
                        idPartidoP8 = list.idPartido.ToString();
                    }
                }

                // Again a separate client, so this save shares no state with the load request.
                var clientSavePools = new HttpClient();//request to send to the server
                var uriSavePools = new Uri(Settings.INDIVIDUAL_QUINIELA);//path save pools service 

                //Box of values to save that I get from the entries
                var keyValuesSavePools = new List<KeyValuePair<string, string>>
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
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("numero", "0"),
                    new KeyValuePair<string, string>("guardar", "guardar"),
                };

                // The body holds 21 pairs: the user id, eight id and selection pairs, existe,
                // idJornada 15, numero and guardar.
                var contentSavePools = new FormUrlEncodedContent(keyValuesSavePools);
                var responseSavePools = await clientSavePools.PostAsync(uriSavePools, contentSavePools);
                poolsSave = responseSavePools.Content.ReadAsStringAsync().Result;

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

                    // click is cleared only after the pop completes.
                    await Navigation.PopModalAsync();
                    click = 0;
                }
                else
                {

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
                // Any exception in jornada15, from the first request onwards, ends here with the
                // same generic message as in the other jornadas.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                click = 0;
            }
        }
    }
}
