/*
 * Handles the matchday-7 pool card of the PoolsMachine page: it saves and updates the user's eight
 * picks, reloads saved picks into the on-screen selectors, and shows the graded result. jornada7_0
 * and jornada7_1_update first copy the match ids 71 to 78 found in loadMatches.partidos into the
 * shared slot fields idPartidoP1 to idPartidoP8. They then post those ids with selectionP1 to
 * selectionP8 to uri, and the two differ only in the action key they send. jornada7_1 posts a load
 * request and writes the returned picks back into the same selection fields, flags and images, so
 * a later save or update resends them. jornada7_1_loadResult hides slPools, shows btnDetail,
 * colours ivC1 to ivC8 and fills lbResult from the graded result. Failures inside each try block
 * show one long toast, raised on iOS and Android only.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Acr.UserDialogs;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// The ForEach below runs outside the try, so loadMatches and its partidos list must
        /// already be filled before this is called: a null there faults the returned Task instead
        /// of showing the toast.
        /// </summary>
        async System.Threading.Tasks.Task jornada7_0()
        {
            // Maps each match of this matchday to a fixed slot by id: 71 goes to P1, 72 to P2, and
            // so on up to 78 in P8, stored as the id's string form. For example, a partido with id
            // 74 sets idPartidoP4 to "74". Ids outside 71 to 78 are ignored. A slot whose id is
            // absent from the list keeps whatever value it held before, which may have been
            // written by the matchday-8 methods that share these fields.
            loadMatches.partidos.ForEach(delegate (Partido partido)
            {
                if (partido.idPartido == 71)
                { idPartidoP1 = partido.idPartido.ToString(); }
                if (partido.idPartido == 72)
                { idPartidoP2 = partido.idPartido.ToString(); }
                if (partido.idPartido == 73)
                { idPartidoP3 = partido.idPartido.ToString(); }
                if (partido.idPartido == 74)
                { idPartidoP4 = partido.idPartido.ToString(); }
                if (partido.idPartido == 75)
                { idPartidoP5 = partido.idPartido.ToString(); }
                if (partido.idPartido == 76)
                { idPartidoP6 = partido.idPartido.ToString(); }
                if (partido.idPartido == 77)
                { idPartidoP7 = partido.idPartido.ToString(); }
                if (partido.idPartido == 78)
                { idPartidoP8 = partido.idPartido.ToString(); }
            });

            // Everything from building the form to reading the reply sits inside this try. A
            // network error, a bad uri or any other exception therefore ends in the toast below,
            // and the returned Task completes normally.
            try
            {
                // A new client is created for each save. It is not one of the shared clients that
                // the load and result methods use.
                var client = new HttpClient();

                // The form sends the user id, the eight id/pick pairs in slot order, numero, and
                // the matchday fixed at 7. The last key, savePools, is the only field that tells
                // this request apart from the one jornada7_1_update sends.
                var values = new[]
                {

                    new KeyValuePair<string, string>("idUsuario",id.ToString()),
                    new KeyValuePair<string, string>("idPartidoP1",idPartidoP1),
                    new KeyValuePair<string, string>("selectionP1",selectionP1),
                    new KeyValuePair<string, string>("idPartidoP2",idPartidoP2),
                    new KeyValuePair<string, string>("selectionP2",selectionP2),
                    new KeyValuePair<string, string>("idPartidoP3",idPartidoP3),
                    new KeyValuePair<string, string>("selectionP3",selectionP3),
                    new KeyValuePair<string, string>("idPartidoP4",idPartidoP4),
                    new KeyValuePair<string, string>("selectionP4",selectionP4),
                    new KeyValuePair<string, string>("idPartidoP5",idPartidoP5),
                    new KeyValuePair<string, string>("selectionP5",selectionP5),
                    new KeyValuePair<string, string>("idPartidoP6",idPartidoP6),
                    new KeyValuePair<string, string>("selectionP6",selectionP6),
                    new KeyValuePair<string, string>("idPartidoP7",idPartidoP7),
                    new KeyValuePair<string, string>("selectionP7",selectionP7),
                    new KeyValuePair<string, string>("idPartidoP8",idPartidoP8),
                    new KeyValuePair<string, string>("selectionP8",selectionP8),
                    new KeyValuePair<string, string>("numero",numero.ToString()),
                    new KeyValuePair<string, string>("idJornada",7.ToString()),
                    new KeyValuePair<string, string>("savePools","savePools")
                };

                // FormUrlEncodedContent encodes the pairs as application/x-www-form-urlencoded,
                // keeping the order of the array.
                var content = new FormUrlEncodedContent(values);

                // The await releases the caller while the post is in flight. The HTTP status code
                // is not looked at; only the body read below decides success.
                var response = await client.PostAsync(uri, content);
                // The body text is stored in the shared poolsSave field, which jornada7_1_update
                // and the matchday-8 save methods also write.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // Success is exactly the body "1", compared ordinally. Any other text, such as
                // "0", "1" followed by a newline, or an empty body, shows the toast. Nothing is
                // shown on success.
                if (!poolsSave.Equals("1"))
                {
                    // The same message goes through the platform's IMessage implementation on iOS
                    // and again on Android. On any other platform no message appears.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Reached on any exception from building the form, posting or reading the body.
                // The exception itself is discarded, and the toast is all the user sees.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }

            }

        }

        /// <summary>
        /// Because this is async void, callers cannot await it and it hands control back at its
        /// first await. The restored selections therefore appear some time after the call returns.
        /// Any exception is handled by the method's own catch.
        /// </summary>
        async void jornada7_1()
        {
            try
            {

                // The load request carries only the user id, matchday 7, numero and the loadPools
                // action key.
                var values = new[]
                {

                    new KeyValuePair<string, string>("idUsuario",id.ToString()),
                    new KeyValuePair<string, string>("idJornada",7.ToString()),
                    new KeyValuePair<string, string>("numero",numero.ToString()),
                    new KeyValuePair<string, string>("loadPools","loadPools")
                };

                var content = new FormUrlEncodedContent(values);

                // Sent through the shared clientPoolsLoad rather than a new client.
                var response = await clientPoolsLoad.PostAsync(uri, content);
                // The raw JSON is kept in the shared pools field before it is parsed.
                pools = response.Content.ReadAsStringAsync().Result;

                // Malformed JSON throws here and lands in the catch. A body of JSON null yields a
                // null object, so the ForEach below throws and also lands in the catch.
                var loadPools = JsonConvert.DeserializeObject<LoadPools>(pools);

                // Each saved pick is routed to a slot by the same id-to-slot mapping as
                // jornada7_0, so restored picks line up with what a later save sends. For example,
                // an entry with idPartido 73 and valor "empate" sets blEP3 to true, shows
                // Checked.png on empateP3 and stores "empate" in selectionP3.
                loadPools.quiniela.ForEach(delegate (Quiniela q)
                {
                    // Flags are only ever set to true here, and the images of the other two
                    // options are not reset. If two entries for the same match carry different
                    // values, both options are marked and the selection field keeps the later one.
                    if (q.idPartido == 71)
                    {
                        // The three values are matched exactly and case-sensitively. A valor other
                        // than "local", "empate" or "visitante" leaves the slot untouched.
                        if (q.valor == "local")
                        {
                            blLP1 = true;
                            // The string is converted implicitly to a file ImageSource by
                            // Xamarin.Forms.
                            localP1.Source = "Checked.png";
                            // selectionP1 is the value that jornada7_0 and jornada7_1_update post
                            // as selectionP1.
                            selectionP1 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    // Match 72 fills slot 2 with the same three-way test. The blocks that follow
                    // repeat it for 73 to 77 in slots 3 to 7.
                    if (q.idPartido == 72)
                    {
                        if (q.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (q.idPartido == 73)
                    {
                        if (q.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    if (q.idPartido == 74)
                    {
                        if (q.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    if (q.idPartido == 75)
                    {
                        if (q.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    if (q.idPartido == 76)
                    {
                        if (q.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    if (q.idPartido == 77)
                    {
                        if (q.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    // Match 78 is the last slot. Entries whose ids fall outside 71 to 78 match no
                    // block and are skipped.
                    if (q.idPartido == 78)
                    {
                        if (q.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP8 = true;
                            visitanteP8.Source = "Checked.png";
                            selectionP8 = "visitante";
                        }
                    }

                });



            }
            catch
            {
                // Network, parse and null failures all end here. Slots handled before the failure
                // keep the state they were given.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }

            }

        }

        /// <summary>
        /// Builds the same slot mapping and request as jornada7_0 but sends the updatePoolsMachine
        /// action key instead of savePools. As in jornada7_0, the mapping runs outside the try, so
        /// loadMatches must be filled beforehand.
        /// </summary>
        async System.Threading.Tasks.Task jornada7_1_update()
        {
            // Rebuilds the slot ids from the current match list, so the update is keyed by the
            // same slots as the original save.
            loadMatches.partidos.ForEach(delegate (Partido partido)
            {
                if (partido.idPartido == 71)
                { idPartidoP1 = partido.idPartido.ToString(); }
                if (partido.idPartido == 72)
                { idPartidoP2 = partido.idPartido.ToString(); }
                if (partido.idPartido == 73)
                { idPartidoP3 = partido.idPartido.ToString(); }
                if (partido.idPartido == 74)
                { idPartidoP4 = partido.idPartido.ToString(); }
                if (partido.idPartido == 75)
                { idPartidoP5 = partido.idPartido.ToString(); }
                if (partido.idPartido == 76)
                { idPartidoP6 = partido.idPartido.ToString(); }
                if (partido.idPartido == 77)
                { idPartidoP7 = partido.idPartido.ToString(); }
                if (partido.idPartido == 78)
                { idPartidoP8 = partido.idPartido.ToString(); }
            });

            try
            {
                var client = new HttpClient();

                // Field names, order and values match the save request except for the last key.
                var values = new[]
                {

                    new KeyValuePair<string, string>("idUsuario",id.ToString()),
                    new KeyValuePair<string, string>("idPartidoP1",idPartidoP1),
                    new KeyValuePair<string, string>("selectionP1",selectionP1),
                    new KeyValuePair<string, string>("idPartidoP2",idPartidoP2),
                    new KeyValuePair<string, string>("selectionP2",selectionP2),
                    new KeyValuePair<string, string>("idPartidoP3",idPartidoP3),
                    new KeyValuePair<string, string>("selectionP3",selectionP3),
                    new KeyValuePair<string, string>("idPartidoP4",idPartidoP4),
                    new KeyValuePair<string, string>("selectionP4",selectionP4),
                    new KeyValuePair<string, string>("idPartidoP5",idPartidoP5),
                    new KeyValuePair<string, string>("selectionP5",selectionP5),
                    new KeyValuePair<string, string>("idPartidoP6",idPartidoP6),
                    new KeyValuePair<string, string>("selectionP6",selectionP6),
                    new KeyValuePair<string, string>("idPartidoP7",idPartidoP7),
                    new KeyValuePair<string, string>("selectionP7",selectionP7),
                    new KeyValuePair<string, string>("idPartidoP8",idPartidoP8),
                    new KeyValuePair<string, string>("selectionP8",selectionP8),
                    new KeyValuePair<string, string>("numero",numero.ToString()),
                    new KeyValuePair<string, string>("idJornada",7.ToString()),
                    new KeyValuePair<string, string>("updatePoolsMachine","updatePoolsMachine")
                };

                var content = new FormUrlEncodedContent(values);

                // A new client per call, as in jornada7_0; the body again replaces the shared
                // poolsSave text.
                var response = await client.PostAsync(uri, content);
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // As with the save, only a body of exactly "1" counts as success; anything else
                // shows the toast.
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Any exception from building the form, posting or reading the body is dropped
                // after the toast.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }

            }

        }


        /// <summary>
        /// async void, so the result panel is filled after the caller has already regained control,
        /// and the caller cannot wait for it.
        /// </summary>
        async void jornada7_1_loadResult()
        {
            try
            {
                // The panels are switched before the request. If the request fails, slPools stays
                // hidden and btnDetail stays visible, with the result views left as they were.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                // The result request sends the user id, matchday 7, numero and the
                // loadResultPoolsMachine action key.
                var values = new[]
                {
                        new KeyValuePair<string, string>("idUsuario",id.ToString()),
                    new KeyValuePair<string, string>("idJornada",7.ToString()),
                    new KeyValuePair<string, string>("numero",numero.ToString()),
                    new KeyValuePair<string, string>("loadResultPoolsMachine","loadResultPoolsMachine")
                };

                var content = new FormUrlEncodedContent(values);
                // Sent through the shared clientPoolsResult.
                var response = await clientPoolsResult.PostAsync(uri, content);
                var resultSt = response.Content.ReadAsStringAsync().Result;

                // Bad JSON throws into the catch. A null object or null result list makes the
                // ForEach below throw there as well.
                var Results = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(resultSt);

                // Each entry recolours all eight indicators and rewrites the label, so when there
                // are several entries the last one wins. An empty list leaves the indicators and
                // lbResult unchanged.
                Results.result.ForEach(delegate (ResultPoolsMachine rpm)
                {
                    // Only the exact string "acierto" turns the indicator green; any other value,
                    // including an empty string, turns it red. A null partido1 throws on Equals
                    // and ends in the catch.
                    if (rpm.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    // Slots 2 to 8 repeat the same test on partido2 to partido8 against ivC2 to
                    // ivC8. A throw partway through leaves the earlier indicators already
                    // recoloured.
                    if (rpm.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }

                    if (rpm.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }

                    if (rpm.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }

                    if (rpm.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }

                    if (rpm.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }

                    if (rpm.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }

                    if (rpm.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }


                    // With acierto 5, noacierto 3 and coins 20, the label reads "Resultado " on
                    // the first line, then " Aciertos: 5", " Fallos: 3" and " Coins: 20" on the
                    // next three. Each of those lines starts with the space that follows the
                    // newline.
                    lbResult.Text = "Resultado \n Aciertos: " + rpm.acierto + "\n Fallos: " + rpm.noacierto + "\n Coins: " + rpm.coins;
                });
            }
            catch
            {
                // The panels switched at the start stay switched; only the toast reports the
                // failure.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }

        }
    }

}
