/*
 * Saves, updates, reloads and scores one user's picks for matchday 3 of a football pool, in eight
 * match slots that hold match ids 31 to 38. Each of the four methods posts a URL-encoded form to
 * the same uri and tells the server which action it wants through a marker key. jornada3_0 and
 * jornada3_1_update first copy match ids from loadMatches into idPartidoP1–P8, then send those ids
 * with the selectionP1–P8 strings. jornada3_1 works the other way: it reads saved picks back into
 * selectionP*, the bl* flags and the tick images, so a later update sends what the user sees.
 * jornada3_1_loadResult swaps the pick view for a result view and colours each slot by hit or
 * miss.
 */
using FFImageLoading.Work;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// Creates the user's pick record for matchday 3 from the current selections. The response
        /// body must be exactly "1" to count as success. Any other body, or any exception from the
        /// request or parsing, only raises a toast and is not rethrown, so the awaiting caller
        /// cannot tell success from failure.
        /// </summary>
        private async System.Threading.Tasks.Task jornada3_0()
        {
            // The catch below takes every exception, including network failures and a null
            // loadMatches, and turns it into the same alert.
            try
            {
                // Maps match ids onto fixed slots: a match with idPartido 34 sets idPartidoP4 to
                // "34". Ids outside 31–38 are ignored. A slot whose match is missing from the list
                // keeps whatever value it already had, which may be null and is then posted as-is.
                foreach (var match in loadMatches.partidos)
                {
                    // The slot order P1–P8 must match the order jornada3_1 uses when it restores
                    // picks, or selections would be sent against the wrong match id.
                    if (match.idPartido == 31)
                    {
                        idPartidoP1 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 32)
                    {
                        idPartidoP2 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 33)
                    {
                        idPartidoP3 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 34)
                    {
                        idPartidoP4 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 35)
                    {
                        idPartidoP5 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 36)
                    {
                        idPartidoP6 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 37)
                    {
                        idPartidoP7 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 38)
                    {
                        idPartidoP8 = match.idPartido.ToString();
                    }
                }
                // A new client is created for this one request and disposed after the body is
                // read. It is not disposed if PostAsync throws.
                var clientPools = new HttpClient();
                // Each slot is posted as an id/selection pair, plus the user id, numero, the fixed
                // matchday "3" and the savePools marker. The marker is the only field that differs
                // from the update request in jornada3_1_update.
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
                    new KeyValuePair<string, string>("idJornada", "3"),
                    new KeyValuePair<string, string>("savePools", "savePools"),
                });

                // Awaits the response but does not check the HTTP status. An error page is read as
                // a body like any other and then fails the "1" test.
                var result = await clientPools.PostAsync(uri, content);
                // .Result blocks until the body string is read. The string is kept in the
                // poolsSave field, which jornada3_1_update also writes.
                poolsSave = result.Content.ReadAsStringAsync().Result;
                clientPools.Dispose();
                // Only the exact string "1" counts as success, with no trimming, so a body of
                // "1\n" takes the alert branch. Success leaves no visible trace here.
                if (poolsSave.Equals("1"))
                {

                }
                else
                {
                    // Both platform branches show the same toast, so on iOS or Android the user
                    // sees one alert. On any other platform no message is shown at all.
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
                // Exceptions get the same treatment as a non-"1" response: one toast on iOS or
                // Android, nothing elsewhere, and the method returns normally.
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
        /// Overwrites previously saved picks for matchday 3. It rebuilds the same slot-to-match
        /// mapping and payload as jornada3_0 and reads the response the same way. The request
        /// differs only in the updatePoolsMachine marker, so the server treats it as a change to an
        /// existing record rather than a new one.
        /// </summary>
        private async System.Threading.Tasks.Task jornada3_1_update()
        {
            try
            {

                // Same id-to-slot mapping as in jornada3_0: ids 31–38 fill idPartidoP1–P8, and
                // slots with no matching entry keep their earlier value.
                foreach (var match in loadMatches.partidos)
                {
                    if (match.idPartido == 31)
                    {
                        idPartidoP1 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 32)
                    {
                        idPartidoP2 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 33)
                    {
                        idPartidoP3 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 34)
                    {
                        idPartidoP4 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 35)
                    {
                        idPartidoP5 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 36)
                    {
                        idPartidoP6 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 37)
                    {
                        idPartidoP7 = match.idPartido.ToString();
                    }
                    if (match.idPartido == 38)
                    {
                        idPartidoP8 = match.idPartido.ToString();
                    }
                }
                // The client is disposed after a successful read. If the post throws, control goes
                // straight to the catch.
                var clientPools = new HttpClient();
                // The selection values sent here are whatever selectionP1–P8 hold now. After
                // jornada3_1 has run, unchanged slots resend the values loaded from the server.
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
                    new KeyValuePair<string, string>("idJornada", "3"),
                    new KeyValuePair<string, string>("updatePoolsMachine", "updatePoolsMachine"),
                });

                // Posts to the same uri as the save and load requests. The marker key is what
                // tells these requests apart.
                var result = await clientPools.PostAsync(uri, content);
                poolsSave = result.Content.ReadAsStringAsync().Result;
                clientPools.Dispose();
                // Writes the shared poolsSave field, so the value seen there is whichever of save
                // or update finished last.
                if (poolsSave.Equals("1"))
                {

                }
                else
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
                // Network, parse or null-reference failures all end in the same toast, shown only
                // on iOS or Android.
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
        /// Loads the user's saved picks for matchday 3 and restores them into the page state.
        /// Because it is async void, callers cannot await it, and the image and field updates
        /// happen whenever the response arrives. Its own try/catch keeps exceptions from escaping
        /// to the caller.
        /// </summary>
        private async void jornada3_1()
        {
            try
            {
                // Sends only the user id, matchday "3", numero and the loadPools marker, with no
                // selections, since this is a read.
                var contentLoad = new FormUrlEncodedContent(new[]
                {
                   new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "3"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
            new KeyValuePair<string, string>("loadPools", "loadPools"),

                });

                // Uses clientPoolsLoad, a client kept on the page, rather than a new one per call.
                // It is not disposed here.
                var resultLoad = await clientPoolsLoad.PostAsync(uri, contentLoad);

                // The raw JSON is stored in the pools field before parsing, so that field holds
                // the last loaded body even if deserialization fails.
                pools = resultLoad.Content.ReadAsStringAsync().Result;

                // Malformed JSON makes JsonConvert throw, which goes to the catch. A body of
                // "null" gives a null object, and the foreach then throws a NullReferenceException
                // that is caught the same way.
                var poolsLoaded = Newtonsoft.Json.JsonConvert.DeserializeObject<LoadPools>(pools);

                // Each quiniela entry is one saved pick: its idPartido picks the slot (31→P1 …
                // 38→P8) and its valor picks the option. Entries with other ids or other valor
                // strings are skipped.
                foreach (var quiniela in poolsLoaded.quiniela)
                {
                    //PartidoMachine1
                    if (quiniela.idPartido == 31)
                    {
                        // Setting the flag, the tick image and selectionP1 together keeps UI and
                        // payload in step. The other two options for this match are not cleared
                        // here, so they keep whatever state they had before the load.
                        if (quiniela.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        // "empate" ticks the middle option. The string comparison is exact and
                        // case-sensitive, so "Empate" would match nothing.
                        if (quiniela.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        // If the server sent two entries for match 31, both images would be
                        // ticked, and selectionP1 would hold the value of the later entry.
                        if (quiniela.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    //PartidoMachine2
                    if (quiniela.idPartido == 32)
                    {
                        // Match 32 fills slot 2 the same way: for example, valor "visitante" sets
                        // blVP2, ticks visitanteP2 and makes selectionP2 "visitante".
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
                    //PartidoMachine3
                    if (quiniela.idPartido == 33)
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
                    //PartidoMachine4
                    if (quiniela.idPartido == 34)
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
                    //PartidoMachine5
                    if (quiniela.idPartido == 35)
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
                    //PartidoMachine6
                    if (quiniela.idPartido == 36)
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
                    //PartidoMachine7
                    if (quiniela.idPartido == 37)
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
                    //PartidoMachine8
                    if (quiniela.idPartido == 38)
                    {
                        // Match 38 is the last slot. Its selection feeds idPartidoP8/selectionP8
                        // in the next save or update.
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
                // A failed load leaves earlier selections untouched and shows a toast on iOS or
                // Android only.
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
        /// Switches the page to result mode and shows the score for matchday 3. The detail button
        /// appears and the pick layout is hidden before the request is sent, so the view stays
        /// switched even if the load fails. Async void, so callers cannot await it.
        /// </summary>
        private async void jornada3_1_loadResult()
        {
            try
            {
                // These visibility changes run before the network call, so they take effect even
                // when the request below throws.
                this.btnDetail.IsVisible = true;
                this.slPools.IsVisible = false;
                // Carries the loadResultPoolsMachine marker. Besides that it sends only user,
                // matchday "3" and numero.
                var contentResult = new FormUrlEncodedContent(new[]
                {
                   new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "3"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
            new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine"),

                });
               

                // Uses the page-held clientPoolsResult, which is not disposed here.
                var resultResult = await clientPoolsResult.PostAsync(uri, contentResult);

                var poolsResult = resultResult.Content.ReadAsStringAsync().Result;

                // Expects an object with a result collection. Each item carries partido1–partido8
                // outcome strings plus acierto, noacierto and coins totals.
                LoadResultPoolsMachines loadResultPoolsMachines = Newtonsoft.Json.JsonConvert.DeserializeObject<LoadResultPoolsMachines>(poolsResult);

                // Every item repaints all eight indicators and the label, so with several items
                // the last one decides what is shown. With an empty collection nothing changes.
                foreach (var poolsResults in loadResultPoolsMachines.result)
                {
                    // PartidoMachine 1
                    if (poolsResults.partido1.Equals("acierto"))
                    {
                        // Only the exact string "acierto" gives green. If partido1 is null,
                        // calling Equals throws a NullReferenceException, which lands in the catch
                        // with the indicators painted so far.
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        // Any value other than "acierto", including an empty string, counts as a
                        // miss and shows red.
                        ivC1.BackgroundColor = Color.Red;
                    }
                    //PartidoMachine 2
                    if (poolsResults.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }
                    //PartidoMachine 3
                    if (poolsResults.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }
                    //PartidoMachine 4
                    if (poolsResults.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }
                    //PartidoMachine 5
                    if (poolsResults.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }
                    //PartidoMachine 6
                    if (poolsResults.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }
                    //PartidoMachine 7
                    if (poolsResults.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }
                    //PartidoMachine 8
                    if (poolsResults.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }
                    // Builds a three-line summary. For example, acierto 5, noacierto 3 and coins
                    // 50 give "Resultado", " Aciertos: 5", " Fallos: 3", " Coins: 50", each line
                    // after the first starting with a space.
                    lbResult.Text = "Resultado \n Aciertos: " + poolsResults.acierto + "\n Fallos: " + poolsResults.noacierto + "\n Coins: " + poolsResults.coins;
                }




            }
            catch
            {
                // Unlike the other methods, this catch shows the toast without checking the
                // platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }
    }
}
