/*
 * Handles the quarter-final round of the prediction form against the page's uri. One method saves
 * the user's picks and another updates them. A third reloads saved picks into the check images,
 * and a fourth fetches the graded result and paints it. Every request identifies the user, the
 * round and the entry with id, the hard-coded idJornada "17" and numero. It names the server
 * action through one extra field whose key and value are the same string. The save and update
 * methods post the selectionP fields, so those need values first; Cuartos_1 is one place that
 * fills them. Failures are caught and shown as a toast through the IMessage dependency service,
 * not thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// Creates the quarter-final entry. It fills slots P1–P4 from the match list, posts every
        /// slot with the savePools flag and treats a body of exactly "1" as success. It returns a
        /// Task, so a caller can await completion, but errors never reach that caller because the
        /// catch absorbs them.
        /// </summary>
        async System.Threading.Tasks.Task Cuartos_0()
        {
            try
            {
                // A slot is filled only if its match is in loadMatches.partidos. For example, a
                // list holding 171 and 173 sets idPartidoP1 = "171" and idPartidoP3 = "173", while
                // idPartidoP2 and idPartidoP4 keep whatever they held before. A null list throws
                // here and lands in the catch.
                foreach (var partido in loadMatches.partidos)
                {
                    if (partido.idPartido == 171)
                    {
                        idPartidoP1 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 172)
                    {
                        idPartidoP2 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 173)
                    {
                        idPartidoP3 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 174)
                    {
                        idPartidoP4 = partido.idPartido.ToString();
                    }
                }

                // A fresh client for this one request, disposed once the body has been read; the
                // load and result methods below use the shared clientPoolsLoad and
                // clientPoolsResult fields instead.
                HttpClient clientPollsMachine = new HttpClient();
                // All eight slot pairs are posted even though this round fills only P1–P4, so
                // P5–P8 carry the current field values, which start as empty strings.
                FormUrlEncodedContent formContentPollMachine = new FormUrlEncodedContent(new[]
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
                        new KeyValuePair<string, string>("numero",numero.ToString()),
                        new KeyValuePair<string, string>("idJornada", "17"),
                        new KeyValuePair<string, string>("savePools", "savePools")
                    });
                // A failed connection or a timeout throws into the catch. An HTTP error status
                // does not throw; its body is simply checked like any other.
                var responsePollsMachine = await clientPollsMachine.PostAsync(uri, formContentPollMachine);
                // PostAsync buffers the content by default, so .Result here waits only for the
                // string conversion. The body is kept in the shared poolsSave field.
                poolsSave = responsePollsMachine.Content.ReadAsStringAsync().Result;
                clientPollsMachine.Dispose();

                // Only the exact body "1" counts as success. Any other text, including an empty
                // body or "1" followed by a newline, brings up the apology toast.
                if (!poolsSave.Equals("1"))
                {
                    // The toast is raised separately for iOS and Android; on any other target no
                    // message is shown.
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
                // Exceptions from the request, from reading the body or from a null match list end
                // here with the same toast.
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
        /// Same flow and fields as Cuartos_0; the only difference is the action flag
        /// updatePoolsMachine in place of savePools.
        /// </summary>
        async System.Threading.Tasks.Task Cuartos_1_update()
        {
            try
            {
                // The slot mapping is repeated, so an update sends the match ids even when
                // Cuartos_0 has not run first.
                foreach (var partido in loadMatches.partidos)
                {
                    if (partido.idPartido == 171)
                    {
                        idPartidoP1 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 172)
                    {
                        idPartidoP2 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 173)
                    {
                        idPartidoP3 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 174)
                    {
                        idPartidoP4 = partido.idPartido.ToString();
                    }
                }
                HttpClient clientPollsMachine = new HttpClient();
                FormUrlEncodedContent formContentPollMachine = new FormUrlEncodedContent(new[]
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
                        new KeyValuePair<string, string>("numero",numero.ToString()),
                        new KeyValuePair<string, string>("idJornada", "17"),
                        new KeyValuePair<string, string>("updatePoolsMachine", "updatePoolsMachine")
                    });
                // Response handling matches the save path: the body goes to poolsSave and must
                // equal "1".
                var responsePollsMachine = await clientPollsMachine.PostAsync(uri, formContentPollMachine);
                poolsSave = responsePollsMachine.Content.ReadAsStringAsync().Result;
                clientPollsMachine.Dispose();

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
        /// Fetches the graded quarter-final result. Each of the four markers turns green for
        /// "acierto" and red for anything else, and lbResult shows hits, misses and coins. The
        /// method is async void, so the caller carries on as soon as the first await is reached.
        /// </summary>
        async void Cuartos_1_loadResult()
        {
            try
            {
                // The detail button is shown and the picks panel hidden before the request, so
                // both stay that way even when the request or the parsing fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                FormUrlEncodedContent formContentPoolsresult = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "17"),
                    new KeyValuePair<string, string>("numero",numero.ToString()),
                    new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine")
                });

                // Uses the shared clientPoolsResult field, which is not disposed here and stays
                // usable for later calls.
                var responsePoolsResult = await clientPoolsResult.PostAsync(uri, formContentPoolsresult);
                var poolsResult = responsePoolsResult.Content.ReadAsStringAsync().Result;

                // Malformed JSON throws. A body of "null" deserialises to null, and reading its
                // result then throws. Both end in the catch with no marker changed by this call.
                LoadResultPoolsMachines lrp = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(poolsResult);
                // Each row repaints the same controls, so with several rows the last one decides
                // the colours and the text. An empty list leaves everything except the visibility
                // switch above unchanged.
                foreach (var result in lrp.result)
                {
                    // The comparison is exact and case-sensitive, so "Acierto" or an empty string
                    // paints red. A null partido1 throws and leaves the later markers as they
                    // were.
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

                    // For example, acierto 3, noacierto 1 and coins 30 give the lines "Resultado
                    // ", " Aciertos: 3", " Fallos: 1" and " Coins: 30".
                    lbResult.Text = "Resultado \n Aciertos: " + result.acierto + "\n Fallos: " + result.noacierto + "\n Coins: " + result.coins;
                }
            }
            catch
            {
                // Unlike the save paths, this toast is raised without checking the platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Restores the saved quarter-final picks by posting loadPools for this round and entry.
        /// For each returned entry on match 171–174, it checks the chosen local, empate or
        /// visitante image and sets its bl flag. It also copies the pick into selectionP, so a
        /// later save or update resends it. Marks are only added, never cleared, and the async void
        /// signature means callers cannot await it.
        /// </summary>
        async void Cuartos_1()
        {
            try
            {
                FormUrlEncodedContent formContentPoolsLoad = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "17"),
                    new KeyValuePair<string, string>("numero",numero.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools")
                });

                var responsePoolsLoad = await clientPoolsLoad.PostAsync(uri, formContentPoolsLoad);
                // The raw JSON is also kept in the shared pools field.
                pools = responsePoolsLoad.Content.ReadAsStringAsync().Result;

                // Bad JSON throws here, and a null result throws when its quiniela is read. Both
                // reach the catch before any mark is made.
                LoadPools lp = JsonConvert.DeserializeObject<LoadPools>(pools);
                // Entries for other matches are skipped. For example, idPartido 172 with valor
                // "empate" sets blEP2, checks empateP2 and sets selectionP2 to "empate". Any other
                // valor changes nothing for that match. If two entries name the same match, both
                // images get checked and the later value ends up in the selection.
                foreach (var puntos in lp.quiniela)
                {
                    if (puntos.idPartido == 171)
                    {
                        if (puntos.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (puntos.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (puntos.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    if (puntos.idPartido == 172)
                    {
                        if (puntos.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (puntos.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (puntos.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (puntos.idPartido == 173)
                    {
                        if (puntos.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (puntos.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (puntos.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    if (puntos.idPartido == 174)
                    {
                        if (puntos.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (puntos.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (puntos.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                }
            }
            catch
            {
                // Network, parse or null errors are reported on iOS and Android, and marks made
                // before the failure remain.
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
