/*
 * Code-behind for matchday 6 of a football pools page: it saves, updates, reloads and scores a
 * user's picks for the eight matches with ids 61 to 68 by posting form data to the endpoint at
 * uri. The save and update methods first copy the match ids found in loadMatches.partidos into the
 * idPartidoP1 to idPartidoP8 fields. They then post those ids with the selectionP1 to selectionP8
 * picks, which jornada6_1 fills from the server's stored picks. jornada6_1_loadResult swaps the
 * pick panel for a results view and colours eight indicators by hit or miss. Every failure path
 * shows the same long toast through the IMessage dependency service.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Diagnostics.CodeAnalysis;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Acr.UserDialogs;

using belvivex.Services;
using belvivex.Controllers;
using belvivex.Models;

namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// Saves the user's eight matchday-6 picks and shows a toast on any failure; success is
        /// silent and the raw reply is left in poolsSave.
        /// </summary>
        async System.Threading.Tasks.Task jornada6_0()
        {
            // Each id from 61 to 68 fills the slot of the same rank, so id 65 sets idPartidoP5 to
            // "65". Ids outside that range are ignored, and an id missing from the list leaves
            // whatever value that field already held.
            foreach (var partid in loadMatches.partidos)
            {
                if (partid.idPartido == 61)
                {
                    idPartidoP1 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 62)
                {
                    idPartidoP2 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 63)
                {
                    idPartidoP3 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 64)
                {
                    idPartidoP4 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 65)
                {
                    idPartidoP5 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 66)
                {
                    idPartidoP6 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 67)
                {
                    idPartidoP7 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 68)
                {
                    idPartidoP8 = partid.idPartido.ToString();
                }
            }

            // The try covers request building, sending and reading the reply, so a failure in any
            // of them reaches the same catch below.
            try
            {
                // A fresh client is built on each call and disposed by the using block below,
                // unlike the shared clients used by the two load methods.
                var client = new HttpClient();

                // Twenty pairs: user id, the eight id and pick pairs, numero, the fixed matchday
                // "6", and a savePools marker. The marker is the only key that differs from the
                // update request in jornada6_1_update.
                var content = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "6"),
                    new KeyValuePair<string, string>("savePools", "savePools"),
                });
                // Stacked usings dispose the response first and then the client, once the body has
                // been read.
                using (client)
                using (var result = await client.PostAsync(uri, content))
                {
                    // The raw reply goes into the poolsSave field, which jornada6_1_update also
                    // overwrites.
                    poolsSave = result.Content.ReadAsStringAsync().Result;
                }

                // Only a body of exactly "1" counts as success. Any other text, including an empty
                // body, shows the toast. On success the user gets no message.
                if (!poolsSave.Equals("1"))
                {
                    // The same message is sent on Android and iOS; on any other platform nothing
                    // is shown.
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
                // Any exception, such as a network failure, ends here. It is not rethrown, so an
                // awaiting caller sees the task finish normally.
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
        /// Sends the same eight picks as jornada6_0 but tagged for update, with the same "1"
        /// success rule and the same toast on failure.
        /// </summary>
        async System.Threading.Tasks.Task jornada6_1_update()
        {
            // The same id-to-slot mapping as in jornada6_0. Slots for ids absent from
            // loadMatches.partidos keep their earlier values.
            foreach (var partid in loadMatches.partidos)
            {
                if (partid.idPartido == 61)
                {
                    idPartidoP1 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 62)
                {
                    idPartidoP2 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 63)
                {
                    idPartidoP3 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 64)
                {
                    idPartidoP4 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 65)
                {
                    idPartidoP5 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 66)
                {
                    idPartidoP6 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 67)
                {
                    idPartidoP7 = partid.idPartido.ToString();
                }
                if (partid.idPartido == 68)
                {
                    idPartidoP8 = partid.idPartido.ToString();
                }
            }
            

            try
            {
                var client = new HttpClient();
                
                // The body matches jornada6_0's pair for pair except for the final
                // updatePoolsMachine marker. The order of the first nineteen keys is the same in
                // both.
                var content = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "6"),
                    new KeyValuePair<string, string>("updatePoolsMachine", "updatePoolsMachine"),
                });
                // Client and response are disposed here in the same order as in jornada6_0.
                using (client)
                using (var result = await client.PostAsync(uri, content))
                {
                    poolsSave = result.Content.ReadAsStringAsync().Result;
                }

                // Any reply other than "1" shows the toast. poolsSave keeps the reply either way.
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
                // Exceptions from the post or from reading the reply are swallowed after the
                // toast.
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
        /// Loads the user's stored matchday-6 picks and marks them on screen. Because it is async
        /// void, callers cannot await it. The flags, images and selectionP fields change only after
        /// the reply arrives.
        /// </summary>
        async void jornada6_1()
        {
            try
            {
                // Four keys: user id, the fixed matchday "6", numero, and the loadPools marker.
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "6"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools"),
                });
                // clientPoolsLoad is a shared field. It is reused across calls and not disposed
                // here.
                var result = await clientPoolsLoad.PostAsync(uri, content);

                // The raw JSON is kept in the pools field before it is parsed.
                pools = result.Content.ReadAsStringAsync().Result;

                // Each quiniela entry updates at most one match. A null list or malformed JSON
                // throws and falls to the catch.
                foreach (var quiPool in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
                {
                    // Example: an entry with idPartido 61 and valor "local" sets blLP1, shows
                    // Checked.png on localP1 and sets selectionP1 to "local".
                    if (quiPool.idPartido == 61)
                    {
                        // Values are compared with ==, so the match is exact and case-sensitive. A
                        // value other than the three known words changes nothing for that match.
                        if (quiPool.valor == "local")
                        {
                            // Nothing here clears the other two options' flags or images. If two
                            // entries name the same match, both options end up marked, and the
                            // selection field holds the later value.
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (quiPool.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (quiPool.valor == "visitante")
                        {
                            blVP1 = true;

                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    // Each block from 62 to 68 repeats the 61 pattern for its own slot, so for
                    // instance 62 feeds blLP2/blEP2/blVP2, the P2 images and selectionP2.
                    if (quiPool.idPartido == 62)
                    {
                        if (quiPool.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (quiPool.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (quiPool.valor == "visitante")
                        {
                            blVP2 = true;

                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (quiPool.idPartido == 63)
                    {
                        if (quiPool.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (quiPool.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (quiPool.valor == "visitante")
                        {
                            blVP3 = true;

                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    if (quiPool.idPartido == 64)
                    {
                        if (quiPool.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (quiPool.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (quiPool.valor == "visitante")
                        {
                            blVP4 = true;

                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    // Example: idPartido 65 with valor "visitante" marks visitanteP5 and sets
                    // selectionP5 to "visitante". This is the value jornada6_1_update would later
                    // send as selectionP5.
                    if (quiPool.idPartido == 65)
                    {
                        if (quiPool.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (quiPool.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (quiPool.valor == "visitante")
                        {
                            blVP5 = true;

                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    if (quiPool.idPartido == 66)
                    {
                        if (quiPool.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (quiPool.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (quiPool.valor == "visitante")
                        {
                            blVP6 = true;

                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    if (quiPool.idPartido == 67)
                    {
                        if (quiPool.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (quiPool.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (quiPool.valor == "visitante")
                        {
                            blVP7 = true;

                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    // Id 68 is the highest handled. Entries with ids above it fall through every
                    // block.
                    if (quiPool.idPartido == 68)
                    {
                        if (quiPool.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (quiPool.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (quiPool.valor == "visitante")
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
                // Picks applied before the failure stay applied. The toast is the only sign that
                // loading stopped partway.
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
        /// Fetches the scored result for matchday 6 and shows it in place of the pick controls. It
        /// is async void like jornada6_1, so its caller cannot await it.
        /// </summary>
        async void jornada6_1_loadResult()
        {
            try
            {
                // The view switch happens before the request. The results button stays visible and
                // the picks panel hidden even if the request then fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                // Same key set as jornada6_1 except for the loadResultPoolsMachine marker.
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "6"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine"),
                });
                // clientPoolsResult is a separate shared client field and is not disposed here.
                var result = await clientPoolsResult.PostAsync(uri, content);

                // The body is parsed into LoadResultPoolsMachines, and its result list drives the
                // colouring. An empty list leaves every indicator and lbResult unchanged.
                foreach (var resultpool in JsonConvert.DeserializeObject<LoadResultPoolsMachines>(result.Content.ReadAsStringAsync().Result).result)
                {
                    // Equals is an exact, case-sensitive comparison, so only "acierto" gives green
                    // and every other string gives red. A null partido1 throws, which leaves the
                    // later indicators untouched and shows the toast.
                    if (resultpool.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    // Indicators ivC2 through ivC8 follow the same green-or-red rule, each from
                    // its own partido field.
                    if (resultpool.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }

                    if (resultpool.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }

                    if (resultpool.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }

                    if (resultpool.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }

                    if (resultpool.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }

                    if (resultpool.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }

                    // The eighth indicator is the last one coloured before the summary text is
                    // built.
                    if (resultpool.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }
                    // The label is overwritten for each entry, so with several entries only the
                    // last one shows. Example: acierto 5, noacierto 3 and coins 10 produce the
                    // lines "Resultado", " Aciertos: 5", " Fallos: 3" and " Coins: 10".
                    lbResult.Text = "Resultado \n Aciertos: " + resultpool.acierto + "\n Fallos: " + resultpool.noacierto + "\n Coins: " + resultpool.coins;
                }
            }
            catch
            {
                // Any exception here, including a null field in the reply, shows the toast. The
                // visibility change made at the start is not undone.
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
