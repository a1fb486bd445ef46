/*
 * Saves, restores and grades the user's eight match picks for round 4 of the pools game. All
 * requests go to the one endpoint in uri, and a flag field in each form post tells them apart.
 * Match ids 41 to 48 map to slots P1 to P8, so id 43 goes to slot P3. The shared fields
 * idPartidoPn and selectionPn carry slot data between methods: jornada4_1 fills selectionPn from
 * the server's stored picks, and jornada4_0 or jornada4_1_update send those same fields back.
 * jornada4_1_loadResult shows btnDetail, hides slPools and colours eight views from the server's
 * grading; every failure ends in one long alert on Android or iOS.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;


using System.Runtime.CompilerServices;
using belvivex.Controllers;
using belvivex.Models;
using Plugin.Share;
using Plugin.Connectivity;
using Toasts.Forms.Plugin.Abstractions;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;
using FFImageLoading;

namespace belvivex.Views
{
	public partial class PoolsMachine : ContentPage
	{
        /// <summary>
        /// Saves the round-4 picks as a new record. It resolves the slot ids from loadMatches,
        /// posts them with the current selections under the savePools flag, and treats any reply
        /// body other than "1" as a failure. It returns a Task, so a caller can await the save
        /// before moving on.
        /// </summary>
        public async System.Threading.Tasks.Task jornada4_0()
        {
            try
            {
                // Copies each listed match id from 41 to 48 into its slot. An id missing from
                // loadMatches leaves that slot's field at whatever value it already held, and ids
                // outside the range are skipped. The branches are separate ifs, but each id can
                // match only one of them.
                foreach (Partido value in loadMatches.partidos)
                {
                    if (value.idPartido == 41)
                    {
                        // The stored value is the id itself as text, so 41 becomes "41".
                        idPartidoP1 = value.idPartido.ToString();
                    }
                    if (value.idPartido == 42)
                    {
                        idPartidoP2 = value.idPartido.ToString();
                    }
                    if (value.idPartido == 43)
                    {
                        idPartidoP3 = value.idPartido.ToString();
                    }
                    if (value.idPartido == 44)
                    {
                        idPartidoP4 = value.idPartido.ToString();
                    }
                    if (value.idPartido == 45)
                    {
                        idPartidoP5 = value.idPartido.ToString();
                    }
                    if (value.idPartido == 46)
                    {
                        idPartidoP6 = value.idPartido.ToString();
                    }
                    if (value.idPartido == 47)
                    {
                        idPartidoP7 = value.idPartido.ToString();
                    }
                    if (value.idPartido == 48)
                    {
                        idPartidoP8 = value.idPartido.ToString();
                    }
                }

                // A fresh client is created for this one call and disposed when the using block
                // ends, unlike the load methods, which reuse clientPoolsLoad and
                // clientPoolsResult.
                using (var client = new HttpClient())
                {
                // Field order is the user id, then the id/selection pair for slots 1 to 8, then
                // numero, the round number and the action flag. This body differs from
                // jornada4_1_update's only in that last key, savePools instead of
                // updatePoolsMachine.
                var content = new FormUrlEncodedContent(new[] {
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
                    new KeyValuePair<string, string>("idJornada", "4"),
                    new KeyValuePair<string, string>("savePools", "savePools") });
                // A network failure throws here and is handled by the catch below, so the caller's
                // await never sees it.
                var result = await client.PostAsync(uri, content);

                // The body is read by blocking on .Result once the response has arrived. The text
                // is kept in the poolsSave field, so it holds the latest save or update reply.
                poolsSave = result.Content.ReadAsStringAsync().Result;
                }
                // Only the exact body "1" counts as success. Any other text, an empty body
                // included, shows the alert, yet the method still completes normally.
                if (!poolsSave.Equals("1"))
                {
                    // Android and iOS show the same alert through the platform IMessage service,
                    // and any other platform passes the failure silently. The text is the same
                    // generic apology used on every failure path in this file.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
                
            }
            catch
            {
                // Catches every exception from the id lookup, the post or the read, so the user
                // only gets the alert and nothing propagates to the caller.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Restores the user's stored round-4 picks. It posts loadPools and deserializes the reply
        /// into LoadPools; for each stored pick it sets the matching flag, shows Checked.png on
        /// that option and writes selectionPn. The method is async void, so callers cannot await
        /// it, and code running right after the call may still see the old selections.
        /// </summary>
        public async void jornada4_1()
        {
            try
            {
                // The request carries no picks, only who is asking (idUsuario, numero), which
                // round, and the loadPools flag.
                var content = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "4"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools") });
                // Uses the clientPoolsLoad field, which this method neither creates nor disposes.
                var result = await clientPoolsLoad.PostAsync(uri, content);

                // The raw JSON stays in the pools field. A body that is not valid LoadPools JSON,
                // or that has no quiniela list, throws in the next lines and lands in the catch.
                pools = result.Content.ReadAsStringAsync().Result;
                LoadPools myLoadPools = JsonConvert.DeserializeObject<LoadPools>(pools);
                // Each record names a match and one of "local", "empate" or "visitante". Records
                // for other match ids, or with any other value, change nothing. The loop only sets
                // flags and images and never clears them, so a control checked earlier stays
                // checked.
                foreach (Quiniela quiniela in myLoadPools.quiniela)
                {
                    // Match 41 is slot 1. If two records name this match with different values,
                    // both options end up checked and selectionP1 keeps the later one.
                    if (quiniela.idPartido == 41)
                    {
                        if (quiniela.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            // The flag, the image and selectionP1 are set together. selectionP1 is
                            // the value that jornada4_0 and jornada4_1_update send for slot 1.
                            selectionP1 = "local";
                        }
                        if (quiniela.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (quiniela.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                        
                    }
                    // Slots 2 to 8 repeat the slot-1 pattern for ids 42 to 48, each with its own
                    // flags, images and selection field.
                    if (quiniela.idPartido == 42)
                    {
                        if (quiniela.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (quiniela.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (quiniela.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (quiniela.idPartido == 43)
                    {
                        if (quiniela.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (quiniela.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (quiniela.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    if (quiniela.idPartido == 44)
                    {
                        if (quiniela.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (quiniela.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (quiniela.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    if (quiniela.idPartido == 45)
                    {
                        if (quiniela.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (quiniela.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (quiniela.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    if (quiniela.idPartido == 46)
                    {
                        if (quiniela.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (quiniela.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (quiniela.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    if (quiniela.idPartido == 47)
                    {
                        if (quiniela.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (quiniela.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (quiniela.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    if (quiniela.idPartido == 48)
                    {
                        if (quiniela.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (quiniela.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (quiniela.valor == "visitante")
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
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Same steps as jornada4_0, but the form ends with the updatePoolsMachine flag instead of
        /// savePools. The reply is judged the same way, with "1" as the only success.
        /// </summary>
        public async System.Threading.Tasks.Task jornada4_1_update()
        {
            try
            {
               
                
                    // Re-reads the slot ids before each update, so ids present in loadMatches
                    // overwrite any value left in the fields from an earlier call.
                    foreach (Partido value in loadMatches.partidos)
                    {
                        if (value.idPartido == 41)
                        {
                            idPartidoP1 = value.idPartido.ToString();
                        }
                        if (value.idPartido == 42)
                        {
                            idPartidoP2 = value.idPartido.ToString();
                        }
                        if (value.idPartido == 43)
                        {
                            idPartidoP3 = value.idPartido.ToString();
                        }
                        if (value.idPartido == 44)
                        {
                            idPartidoP4 = value.idPartido.ToString();
                        }
                        if (value.idPartido == 45)
                        {
                            idPartidoP5 = value.idPartido.ToString();
                        }
                        if (value.idPartido == 46)
                        {
                            idPartidoP6 = value.idPartido.ToString();
                        }
                        if (value.idPartido == 47)
                        {
                            idPartidoP7 = value.idPartido.ToString();
                        }
                        if (value.idPartido == 48)
                        {
                            idPartidoP8 = value.idPartido.ToString();
                        }
                    }

                    // The client lives only for this request; the reply text is read before the
                    // using block disposes it.
                    using (var client = new HttpClient())
                    {
                    var content = new FormUrlEncodedContent(new[] {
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
                        new KeyValuePair<string, string>("idJornada", "4"),
                        new KeyValuePair<string, string>("updatePoolsMachine", "updatePoolsMachine") });
                    var result = await client.PostAsync(uri, content);
                    // Writes the same poolsSave field as jornada4_0, so after either call it holds
                    // the most recent reply.
                    poolsSave = result.Content.ReadAsStringAsync().Result;
                    }
                    // An update rejected by the server shows the same alert as a thrown exception,
                    // so the user cannot tell the two apart.
                    if (!poolsSave.Equals("1"))
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                        }
                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                        }
                    }
                
            }
            catch
            {
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Shows the graded outcome of round 4. It posts loadResultPoolsMachine through
        /// clientPoolsResult, colours ivC1 to ivC8 green or red from the reply, and writes the
        /// tally into lbResult.
        /// </summary>
        public async void jornada4_1_loadResult()
        {
            try
            {
                // The visibility switch happens before the request, so it stays in effect even
                // when the request fails and only the alert follows.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                // Like the load request, this body carries only the user, numero, the round and
                // the action flag.
                var content = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "4"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine") });
                var result = await clientPoolsResult.PostAsync(uri, content);


                // Read by blocking on .Result once the response has arrived. Unlike the other
                // methods, this text is kept only in a local variable.
                var resultContent = result.Content.ReadAsStringAsync().Result;

                LoadResultPoolsMachines LoadResultPoolsMachines = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(resultContent);
                // Every entry rewrites all eight colours and the label, so with several entries
                // the last one decides what is shown. An empty list leaves the views in their
                // earlier state.
                foreach (ResultPoolsMachine resultPoolsMachine in LoadResultPoolsMachines.result)
                {
                    // Only the exact text "acierto" turns a view green, and any other value turns
                    // it red. A null partido1 throws and ends in the catch.
                    if (resultPoolsMachine.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }


                    if (resultPoolsMachine.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }


                    if (resultPoolsMachine.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }


                    if (resultPoolsMachine.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }


                    if (resultPoolsMachine.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }


                    if (resultPoolsMachine.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }


                    if (resultPoolsMachine.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }


                    if (resultPoolsMachine.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }

                    // Builds a three-line summary. For example, acierto 5, noacierto 3 and coins
                    // 20 give "Resultado \n Aciertos: 5\n Fallos: 3\n Coins: 20".
                    lbResult.Text = "Resultado \n Aciertos: " + resultPoolsMachine.acierto + 
                        "\n Fallos: " + resultPoolsMachine.noacierto + 
                        "\n Coins: " + resultPoolsMachine.coins;

                   

                }


            }
            catch
            {
                // Any failure here, including an entry whose fields are missing, shows the alert.
                // Colours and label already set by earlier entries are left as they are.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }

           
        }
    }
}
