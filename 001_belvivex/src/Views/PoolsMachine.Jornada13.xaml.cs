/*
 * Handles matchday 13 of the same pools page with the same four operations as matchday 12: saving
 * and updating the user's eight picks, reloading stored picks, and showing graded results. Matches
 * 131 through 138 map in order onto slots P1 to P8, and every slot-numbered field and image is
 * shared with the rest of the page class. Requests are built as lists of key/value pairs, encoded
 * as form bodies and posted to uri with idJornada "13" and an action key. The load method fills
 * selectionPn from the server, which the save and update methods then send back, and failures end
 * in the LongAlert message instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using belvivex.Controllers;
using belvivex.Models;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// Posts the current picks for matchday 13 with the savePools action. It depends on
        /// loadMatches.partidos, id, numero and uri being set beforehand; a null partidos list
        /// throws inside the try and is reported through the alert.
        /// </summary>
        private async System.Threading.Tasks.Task jornada13_0()
        {
            try
            {
                // Each id from 131 to 138 fills the slot given by its last digit, e.g. idPartido
                // 134 sets idPartidoP4 to "134". Ids from other matchdays match no branch, and a
                // slot whose match is absent keeps its previous value.
                foreach (var item in loadMatches.partidos)
                {
                    if(item.idPartido==131)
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

                // A new client for each save, disposed by hand after the reply is read; the load
                // and result methods reuse the shared clientPoolsLoad and clientPoolsResult
                // instead.
                HttpClient client = new HttpClient();
                // Each slot sends its match id next to its pick under matching numbered names,
                // followed by numero, the matchday and the savePools action key; the server tells
                // save from update only by that last key.
                var nameValueCollection = new List<KeyValuePair<string, string>> {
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

                    new KeyValuePair<string, string>("idJornada", "13"), 

					new KeyValuePair<string, string>("savePools","savePools"),
				};

                // Encodes the pairs as an application/x-www-form-urlencoded body in list order.
                var req = new FormUrlEncodedContent(nameValueCollection);
                var response = await client.PostAsync(uri, req);
                // Stores the reply text in the shared poolsSave field, which the check below and
                // the update method both use.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                client.Dispose();
                // Only a body of exactly "1" counts as success; any other reply raises the alert.
                if(!poolsSave.Equals("1"))
                {
                    // The alert is only shown on Android and iOS; other platforms get no message
                    // when the save is rejected.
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
                // Catches failed requests, a null partidos list and read errors alike and shows
                // the same message, discarding the exception.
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
        /// Reloads stored picks for matchday 13 into the page. As async void it cannot be awaited,
        /// so a caller that reads selectionPn right after calling it may see values from before the
        /// reply arrived.
        /// </summary>
        private async void jornada13_1()
        {
            try
            {
                // Only the user, matchday, numero and loadPools action are sent; the server
                // returns the stored picks for that combination.
                var nameValueCollection = new List<KeyValuePair<string, string>> {
					new KeyValuePair<string, string>("idUsuario", id.ToString()), 

                    new KeyValuePair<string, string>("idJornada", "13"),

                    new KeyValuePair<string, string>("numero", numero.ToString()), 

					new KeyValuePair<string, string>("loadPools","loadPools"),
				};

                var req = new FormUrlEncodedContent(nameValueCollection);
                // Uses the shared clientPoolsLoad field, so this method does not dispose its
                // client.
                var response = await clientPoolsLoad.PostAsync(uri, req);
                pools = response.Content.ReadAsStringAsync().Result;
                // A reply that is not valid JSON throws here, and a null result or null quiniela
                // list throws at the loop; both end in the catch below.
                LoadPools data = JsonConvert.DeserializeObject<LoadPools>(pools);
                // Each stored pick is routed by match id to its slot, where the value sets that
                // option's flag, puts "Checked.png" on its image and becomes the slot's selection.
                // Options that the reply does not name keep their current flag and image, since
                // this loop only sets and never resets.
                foreach (var quiniela in data.quiniela)
                {
                    // Match 131 is slot 1: a "visitante" value sets blVP1, checks visitanteP1 and
                    // makes selectionP1 "visitante", which the next save or update sends back.
                    if(quiniela.idPartido==131)
                    {
                        if (quiniela.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }

                        if (quiniela.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }

                        // The three value checks compare one string, so one entry marks at most
                        // one option; if the reply held two entries for the same match, both
                        // options would be marked and the later entry would decide selectionP1.
                        if (quiniela.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    if (quiniela.idPartido == 132)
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
                    if (quiniela.idPartido == 133)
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
                    if (quiniela.idPartido == 134)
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
                    if (quiniela.idPartido == 135)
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
                    if (quiniela.idPartido == 136)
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
                    if (quiniela.idPartido == 137)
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
                    // Last slot; an id such as 139 matches no branch and is ignored.
                    if (quiniela.idPartido == 138)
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
                // Covers failed requests and malformed replies with the same message, shown only
                // on Android and iOS.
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
        /// Sends the same fields as jornada13_0 but with the updatePoolsMachine action key, so the
        /// server runs its update action on this matchday's picks.
        /// </summary>
        private async System.Threading.Tasks.Task jornada13_1_update()
        {
            try
            {
                // Same id-to-slot mapping as the save, so both requests carry identical
                // idPartidoPn values for the same loadMatches list.
                foreach (var item in loadMatches.partidos)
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

                HttpClient client = new HttpClient();
                // Field order and names match the save request; only the final action key differs.
                var nameValueCollection = new List<KeyValuePair<string, string>> {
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
                    new KeyValuePair<string, string>("idJornada", "13"),

                    new KeyValuePair<string, string>("updatePoolsMachine","updatePoolsMachine"),
				};

                var req = new FormUrlEncodedContent(nameValueCollection);
                var response = await client.PostAsync(uri, req);
                // Overwrites poolsSave with the update reply; the same "1" check decides whether
                // the alert appears.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                client.Dispose();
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
                // Failures of the update are reported exactly as failures of the save.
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
        /// Shows the graded outcome for matchday 13. The detail button is shown and the picks panel
        /// hidden before any network call, so the panel stays hidden even if loading the result
        /// fails.
        /// </summary>
        private async void jornada13_1_loadResult()
        {
            try
            {
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                // Sends the user, matchday, numero and loadResultPoolsMachine action; no picks are
                // included, so the grading comes from what the server already stores.
                var nameValueCollection = new List<KeyValuePair<string, string>> {
					new KeyValuePair<string, string>("idUsuario", id.ToString()), 

                    new KeyValuePair<string, string>("idJornada", "13"),

                    new KeyValuePair<string, string>("numero", numero.ToString()), 
					new KeyValuePair<string, string>("loadResultPoolsMachine","loadResultPoolsMachine"),
				};

                var req = new FormUrlEncodedContent(nameValueCollection);
                // Uses the shared clientPoolsResult field, which this method does not dispose.
                var response = await clientPoolsResult.PostAsync(uri, req);
                // Reads and deserializes the reply in one step; invalid JSON, a null object or a
                // null result list throws and falls to the catch.
                LoadResultPoolsMachines data = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(response.Content.ReadAsStringAsync().Result);
                // Every row sets all eight markers and the label, so with several rows the last
                // one is what remains on screen; an empty list leaves them unchanged.
                foreach (var result in data.result)
                {
                    // Green only for the exact text "acierto", red for any other value; a null
                    // partido1 throws and ends in the alert.
                    if (result.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }
                    if (result.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }
                    if (result.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }
                    if (result.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }
                    if (result.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }
                    if (result.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }
                    if (result.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }

                    if (result.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }
                    // With acierto 5 and noacierto 3 the label shows "Aciertos: 5" and "Fallos: 3"
                    // on separate lines under "Resultado", followed by the coins value.
                    lbResult.Text = "Resultado \n Aciertos: " + result.acierto + "\n Fallos: " + result.noacierto +
                        "\n Coins: " + result.coins;
                }
            }
            catch
            {
                // This handler shows the alert without checking Device.OS, so it appears on any
                // platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }
    }
}
