/*
 * Loads, saves and scores the user's pick for match slot P1 in jornadas 19 and 20, each step a
 * form-encoded POST to the shared uri whose action is a key repeated as its own value. Puesto_1
 * and Final_1 read the stored picks (loadPools) and copy the one for match 191 or 201 into
 * selectionP1, a P1 flag and a P1 check image. Puesto_1_update and Final_0 send all eight
 * idPartido/selection pairs from those shared fields, after looking up idPartidoP1 in loadMatches.
 * Puesto_1_loadResult paints the scored outcome. Every method catches every exception its body
 * raises, so none reaches its caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using FFImageLoading.Forms;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// Async void, so the caller cannot await it or see when it ends; it posts
        /// loadResultPoolsMachine for jornada 19 through the shared clientPoolsResult and paints
        /// ivC1 and lbResult from the reply.
        /// </summary>
        async void Puesto_1_loadResult()
        {
            try
            {
                // The panels are switched before the request, so the detail button stays visible
                // and slPools stays hidden even when the post or the parsing then fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                // The pair whose value repeats its key names the server action; idUsuario,
                // idJornada and numero go out as plain strings.
                var httpContent = new FormUrlEncodedContent(new[]
                {
        new KeyValuePair<string, string>("idUsuario", id.ToString()),
        new KeyValuePair<string, string>("idJornada", "19"),
        new KeyValuePair<string, string>("numero", numero.ToString()),
        new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine"),
       });

                HttpResponseMessage response = await clientPoolsResult.PostAsync(uri, httpContent);
                // The body is read whatever the HTTP status, because PostAsync does not throw on
                // an error status. A non-JSON body throws in DeserializeObject, and an empty one
                // deserializes to null and throws at the foreach; both end in the catch.
                string resultPoolsMachineResult = response.Content.ReadAsStringAsync().Result;
                LoadResultPoolsMachines listRpm = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(resultPoolsMachineResult);

                // Each entry overwrites ivC1 and lbResult, so with several entries the last one is
                // what remains; an empty list leaves both as they were.
                foreach (ResultPoolsMachine rpm in listRpm.result)
                {
                    // Exact, case-sensitive comparison: any other value turns ivC1 red, and a null
                    // partido1 throws, skips the label and lands in the catch.
                    if (rpm.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }
                    // With acierto 1, noacierto 0 and coins 10 the label shows "Resultado ", then
                    // " Aciertos: 1", " Fallos: 0" and " Coins: 10" on separate lines, each after
                    // a leading space.
                    lbResult.Text = "Resultado \n Aciertos: " + rpm.acierto + "\n Fallos: " + rpm.noacierto + "\n Coins: " + rpm.coins;
                }

            }
            catch
            {
                // Shown on every platform, unlike the alerts in the other methods, which are gated
                // on iOS or Android.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Sends the current picks for jornada 19 with the updatePoolsMachine action and returns a
        /// Task, so a caller can await it; failures come back as an alert, not as an exception.
        /// </summary>
        async System.Threading.Tasks.Task Puesto_1_update()
        {
            try
            {
                // Sets idPartidoP1 to "191" only when loadMatches lists that id; otherwise the
                // field keeps whatever it held before. A null loadMatches or partidos throws here
                // and goes to the catch.
                foreach (Partido p in loadMatches.partidos)
                {
                    if(p.idPartido == 191)
                    {
                        idPartidoP1 = p.idPartido.ToString();
                    }
                }

                // A new client is made for this call instead of the shared ones the loaders use.
                HttpClient clientPools = new HttpClient();

                // All eight id/selection pairs are sent although only idPartidoP1 is refreshed
                // here, so P2 to P8 go out with whatever the page fields already hold.
                var httpContent = new FormUrlEncodedContent(new[]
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
        new KeyValuePair<string, string>("numero", numero.ToString()),
        new KeyValuePair<string, string>("idJornada", "19"),
        new KeyValuePair<string, string>("updatePoolsMachine", "updatePoolsMachine"),
       });

                HttpResponseMessage response = await clientPools.PostAsync(uri, httpContent);
                // The reply is kept in poolsSave. Success is only the exact body "1"; "1\n", " 1"
                // or an error page all count as failure.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                clientPools.Dispose();

                if (!poolsSave.Equals("1"))
                {
                    // The same alert appears on iOS and on Android; on any other platform a failed
                    // save passes without a message.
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

                // Reached for network errors, a missing loadMatches or any other exception alike,
                // so the awaiting caller never sees one.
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
        /// Same flow as Puesto_1_update, but for match 201, jornada 20 and the savePools action in
        /// place of updatePoolsMachine.
        /// </summary>
        async System.Threading.Tasks.Task Final_0()
        {
            try
            {
                foreach (Partido p in loadMatches.partidos)
                {
                    // If 201 is not in loadMatches, idPartidoP1 keeps its earlier value, possibly
                    // "191" left by a jornada-19 call, and that value is sent with jornada 20.
                    if (p.idPartido == 201)
                    {
                        idPartidoP1 = p.idPartido.ToString();
                    }
                }

                HttpClient clientPools = new HttpClient();

                var httpContent = new FormUrlEncodedContent(new[]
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
        new KeyValuePair<string, string>("numero", numero.ToString()),
        new KeyValuePair<string, string>("idJornada", "20"),
        new KeyValuePair<string, string>("savePools", "savePools"),
       });

                HttpResponseMessage response = await clientPools.PostAsync(uri, httpContent);
                poolsSave = response.Content.ReadAsStringAsync().Result;
                clientPools.Dispose();

                // As in Puesto_1_update, only the exact body "1" counts as a saved pick.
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
        /// Reads the stored picks for jornada 20 and marks the one for match 201 on the P1
        /// controls, leaving selectionP1 set for Final_0 to send; it is async void, so no caller
        /// can await it.
        /// </summary>
        async void Final_1()
        {
            try
            {
                var httpContent = new FormUrlEncodedContent(new[]
                {
        new KeyValuePair<string, string>("idUsuario", id.ToString()),
        new KeyValuePair<string, string>("idJornada", "20"),
        new KeyValuePair<string, string>("numero", numero.ToString()),
        new KeyValuePair<string, string>("loadPools", "loadPools"),
       });

                // Uses the shared clientPoolsLoad and keeps the raw reply in the pools field, so
                // any later reader of pools sees the last load of either jornada.
                HttpResponseMessage response = await clientPoolsLoad.PostAsync(uri, httpContent);
                pools = response.Content.ReadAsStringAsync().Result;
                LoadPools listPools = JsonConvert.DeserializeObject<LoadPools>(pools);

                // Entries for any other idPartido are skipped, so only the P1 controls can change
                // here.
                foreach (Quiniela q in listPools.quiniela)
                {
                    if (q.idPartido == 201)
                    {
                        // Only the chosen option is set; the flags and images of the other two
                        // options are not cleared, and a valor other than local, empate or
                        // visitante changes nothing. Example: valor "empate" sets blEP1, checks
                        // empateP1 and makes selectionP1 "empate".
                        if (q.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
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
                }

            }
            catch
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

        /// <summary>
        /// Same as Final_1 for jornada 19 and match 191; whichever of the two runs last decides
        /// selectionP1, while the flags and images set by both remain.
        /// </summary>
        async void Puesto_1()
        {
            try
            {
                var httpContent = new FormUrlEncodedContent(new[]
                {
        new KeyValuePair<string, string>("idUsuario", id.ToString()),
        new KeyValuePair<string, string>("idJornada", "19"),
        new KeyValuePair<string, string>("numero", numero.ToString()),
        new KeyValuePair<string, string>("loadPools", "loadPools"),
       });

                HttpResponseMessage response = await clientPoolsLoad.PostAsync(uri, httpContent);
                pools = response.Content.ReadAsStringAsync().Result;
                LoadPools listPools = JsonConvert.DeserializeObject<LoadPools>(pools);

                foreach (Quiniela q in listPools.quiniela)
                {
                    // The comparison is exact and case-sensitive, so a differently cased value
                    // leaves the P1 controls untouched.
                    if(q.idPartido == 191)
                    {
                        if(q.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if(q.valor == "empate")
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
                }

            }
            catch
            {

                if(Device.OS == TargetPlatform.iOS)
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
