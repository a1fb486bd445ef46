/*
 * Loads matchday 7 of an invited user's pool into the page. jornada7_1 posts the invited user,
 * room and creator ids with idJornada "7" and the loadPoolsInvitado flag to Settings.GROUP, then
 * ticks the stored pick for each of matches 71 to 79. jornada7_1_loadResult posts the same fields
 * with the loadResultInvitado flag, colors each row by hit or miss, then fills lbResultJ7 with the
 * totals. The two share only the page's id fields and write different properties of the pick
 * images, so their order does not matter. Both are async void and report failures through a toast
 * from the IMessage dependency service on Android and iOS.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using belvivex.Controllers;
using belvivex.Models;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        //1
        async void jornada7_1()
        {
            // Everything from building the request to updating the last row sits in this try, so a
            // failure at any step stops the remaining rows from being ticked but leaves rows
            // already ticked as they are.
            try
            {
                // Settings.GROUP must hold an absolute URI string; otherwise the Uri constructor
                // throws and the catch shows the alert.
                Uri uri = new Uri(Settings.GROUP);

                // Five fields: the invited user, the fixed matchday "7", the room, the creating
                // user, and a flag whose key and value are both loadPoolsInvitado. The result
                // loader sends the same first four fields with a different flag.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "7"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado"),
                });

                // The status code is not inspected, so the body of any reply, success or error,
                // goes on to parsing.
                var postResult = await clientLoadPoolsExist.PostAsync(uri, formContent);
                // jsonStr holds the Task itself; reading its Result on the next line blocks until
                // the body string is ready.
                var jsonStr = postResult.Content.ReadAsStringAsync();
                // A body that is not valid JSON for LoadPools throws here; a body of JSON null
                // yields null and the foreach then throws. Both end in the catch.
                var loadPoolsResponse = JsonConvert.DeserializeObject<LoadPools>(jsonStr.Result);

                // Match ids 71 to 79 correspond to rows 1 to 9 of matchday 7, so the id minus 70
                // gives the row. Each entry is tested against all nine ids, and ids outside that
                // range pass through with no effect.
                foreach (Quiniela _quiniela in loadPoolsResponse.quiniela)
                {
                    //pl1
                    if (_quiniela.idPartido == 71)
                    {
                        // The three valor checks are separate ifs with exact, case-sensitive
                        // comparison, and a value other than local, empate or visitante changes
                        // nothing. For idPartido 71 with valor "local", blLP1J7 becomes true,
                        // localP1J7 shows Checked.png and selectionP1J7 becomes "local".
                        if (_quiniela.valor == "local")
                        {
                            blLP1J7 = true;
                            localP1J7.Source = "Checked.png";
                            selectionP1J7 = "local";
                        }
                        if (_quiniela.valor == "empate")
                        {
                            blEP1J7 = true;
                            empateP1J7.Source = "Checked.png";
                            selectionP1J7 = "empate";
                        }
                        if (_quiniela.valor == "visitante")
                        {
                            blVP1J7 = true;
                            visitanteP1J7.Source = "Checked.png";
                            selectionP1J7 = "visitante";
                        }
                    }
                    //pl2
                    if (_quiniela.idPartido == 72)
                    {
                        if (_quiniela.valor == "local")
                        {
                            blLP2J7 = true;
                            localP2J7.Source = "Checked.png";
                            selectionP2J7 = "local";
                        }
                        // Flags are only ever set to true here, never cleared. If the reply holds
                        // both a local and an empate entry for match 72, both images are ticked
                        // and selectionP2J7 keeps whichever came later.
                        if (_quiniela.valor == "empate")
                        {
                            blEP2J7 = true;
                            empateP2J7.Source = "Checked.png";
                            selectionP2J7 = "empate";
                        }
                        if (_quiniela.valor == "visitante")
                        {
                            blVP2J7 = true;
                            visitanteP2J7.Source = "Checked.png";
                            selectionP2J7 = "visitante";
                        }
                    }
                    //pl3
                    if (_quiniela.idPartido == 73)
                    {
                        if (_quiniela.valor == "local")
                        {
                            blLP3J7 = true;
                            localP3J7.Source = "Checked.png";
                            selectionP3J7 = "local";
                        }
                        if (_quiniela.valor == "empate")
                        {
                            blEP3J7 = true;
                            empateP3J7.Source = "Checked.png";
                            selectionP3J7 = "empate";
                        }
                        if (_quiniela.valor == "visitante")
                        {
                            blVP3J7 = true;
                            visitanteP3J7.Source = "Checked.png";
                            selectionP3J7 = "visitante";
                        }
                    }
                    //pl4
                    if (_quiniela.idPartido == 74)
                    {
                        // Each row has its own three bools, three images and one selection field,
                        // all named by row and matchday, and nothing iterates over them, so every
                        // row needs its own block like this one.
                        if (_quiniela.valor == "local")
                        {
                            blLP4J7 = true;
                            localP4J7.Source = "Checked.png";
                            selectionP4J7 = "local";
                        }
                        if (_quiniela.valor == "empate")
                        {
                            blEP4J7 = true;
                            empateP4J7.Source = "Checked.png";
                            selectionP4J7 = "empate";
                        }
                        if (_quiniela.valor == "visitante")
                        {
                            blVP4J7 = true;
                            visitanteP4J7.Source = "Checked.png";
                            selectionP4J7 = "visitante";
                        }
                    }
                    //pl5
                    if (_quiniela.idPartido == 75)
                    {
                        if (_quiniela.valor == "local")
                        {
                            blLP5J7 = true;
                            localP5J7.Source = "Checked.png";
                            selectionP5J7 = "local";
                        }
                        if (_quiniela.valor == "empate")
                        {
                            blEP5J7 = true;
                            empateP5J7.Source = "Checked.png";
                            selectionP5J7 = "empate";
                        }
                        if (_quiniela.valor == "visitante")
                        {
                            blVP5J7 = true;
                            visitanteP5J7.Source = "Checked.png";
                            selectionP5J7 = "visitante";
                        }
                    }
                    //pl6
                    if (_quiniela.idPartido == 76)
                    {
                        if (_quiniela.valor == "local")
                        {
                            blLP6J7 = true;
                            localP6J7.Source = "Checked.png";
                            selectionP6J7 = "local";
                        }
                        if (_quiniela.valor == "empate")
                        {
                            blEP6J7 = true;
                            empateP6J7.Source = "Checked.png";
                            selectionP6J7 = "empate";
                        }
                        if (_quiniela.valor == "visitante")
                        {
                            blVP6J7 = true;
                            visitanteP6J7.Source = "Checked.png";
                            selectionP6J7 = "visitante";
                        }
                    }
                    //pl7
                    if (_quiniela.idPartido == 77)
                    {
                        // idPartido 77 maps to row 7; for example valor "visitante" sets blVP7J7,
                        // ticks visitanteP7J7 and stores "visitante" in selectionP7J7.
                        if (_quiniela.valor == "local")
                        {
                            blLP7J7 = true;
                            localP7J7.Source = "Checked.png";
                            selectionP7J7 = "local";
                        }
                        if (_quiniela.valor == "empate")
                        {
                            blEP7J7 = true;
                            empateP7J7.Source = "Checked.png";
                            selectionP7J7 = "empate";
                        }
                        if (_quiniela.valor == "visitante")
                        {
                            blVP7J7 = true;
                            visitanteP7J7.Source = "Checked.png";
                            selectionP7J7 = "visitante";
                        }
                    }
                    //pl8
                    if (_quiniela.idPartido == 78)
                    {
                        if (_quiniela.valor == "local")
                        {
                            blLP8J7 = true;
                            localP8J7.Source = "Checked.png";
                            selectionP8J7 = "local";
                        }
                        if (_quiniela.valor == "empate")
                        {
                            blEP8J7 = true;
                            empateP8J7.Source = "Checked.png";
                            selectionP8J7 = "empate";
                        }
                        if (_quiniela.valor == "visitante")
                        {
                            blVP8J7 = true;
                            visitanteP8J7.Source = "Checked.png";
                            selectionP8J7 = "visitante";
                        }
                    }
                    //pl9
                    if (_quiniela.idPartido == 79)
                    {
                        // Match 79 is the last row handled. The loop has no early exit, so every
                        // entry is examined even after all nine rows are set.
                        if (_quiniela.valor == "local")
                        {
                            blLP9J7 = true;
                            localP9J7.Source = "Checked.png";
                            selectionP9J7 = "local";
                        }
                        if (_quiniela.valor == "empate")
                        {
                            blEP9J7 = true;
                            empateP9J7.Source = "Checked.png";
                            selectionP9J7 = "empate";
                        }
                        if (_quiniela.valor == "visitante")
                        {
                            blVP9J7 = true;
                            visitanteP9J7.Source = "Checked.png";
                            selectionP9J7 = "visitante";
                        }
                    }
                }
            }
            catch
            {
                // Any exception from the Uri, the request, parsing or a control update lands here.
                // The toast appears only on Android and iOS; on any other platform the failure is
                // silent.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }

            }
        }
        //2
        async void jornada7_1_loadResult()
        {
            // Colors matchday 7's nine rows by the server's verdict for each match and fills the
            // score label. A failure partway leaves rows already colored in their new state and
            // the remaining rows and label unchanged.
            try
            {

                Uri uri = new Uri(Settings.GROUP);

                // Carries the same four identifying fields as jornada7_1, but the last key is
                // loadResultInvitado.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "7"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado"),
                });

                // Posts through clientLoadResult, a different client field from the one used for
                // picks; again the status code is not checked.
                var postResult = await clientLoadResult.PostAsync(uri, formContent);
                var jsonStr = postResult.Content.ReadAsStringAsync();

                // The resultado list of LoadResults drives the loop below; a JSON null reply or a
                // null resultado list makes the foreach throw into the catch.
                var loadResults = JsonConvert.DeserializeObject<LoadResults>(jsonStr.Result);

                // All fields of each entry are written to the same nine rows and the same label,
                // so with several entries only the last one's values remain visible; with none,
                // nothing changes.
                foreach (Resultado _resultado in loadResults.resultado)
                {
                    // Each row paints five views: lbL1J7, the three pick images and lbV1J7. The
                    // exact string "acierto" gives green and any other value gives red; a null
                    // partido1 throws before row 1 is painted.
                    if (_resultado.partido1.Equals("acierto"))
                    {
                        lbL1J7.BackgroundColor = Color.Green;
                        localP1J7.BackgroundColor = Color.Green;
                        empateP1J7.BackgroundColor = Color.Green;
                        visitanteP1J7.BackgroundColor = Color.Green;
                        lbV1J7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL1J7.BackgroundColor = Color.Red;
                        localP1J7.BackgroundColor = Color.Red;
                        empateP1J7.BackgroundColor = Color.Red;
                        visitanteP1J7.BackgroundColor = Color.Red;
                        lbV1J7.BackgroundColor = Color.Red;
                    }
                    if (_resultado.partido2.Equals("acierto"))
                    {
                        lbL2J7.BackgroundColor = Color.Green;
                        localP2J7.BackgroundColor = Color.Green;
                        empateP2J7.BackgroundColor = Color.Green;
                        visitanteP2J7.BackgroundColor = Color.Green;
                        lbV2J7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL2J7.BackgroundColor = Color.Red;
                        localP2J7.BackgroundColor = Color.Red;
                        empateP2J7.BackgroundColor = Color.Red;
                        visitanteP2J7.BackgroundColor = Color.Red;
                        lbV2J7.BackgroundColor = Color.Red;
                    }
                    if (_resultado.partido3.Equals("acierto"))
                    {
                        lbL3J7.BackgroundColor = Color.Green;
                        localP3J7.BackgroundColor = Color.Green;
                        empateP3J7.BackgroundColor = Color.Green;
                        visitanteP3J7.BackgroundColor = Color.Green;
                        lbV3J7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL3J7.BackgroundColor = Color.Red;
                        localP3J7.BackgroundColor = Color.Red;
                        empateP3J7.BackgroundColor = Color.Red;
                        visitanteP3J7.BackgroundColor = Color.Red;
                        lbV3J7.BackgroundColor = Color.Red;
                    }
                    // Rows are handled strictly in order 1 to 9, so if partido4 is null the first
                    // three rows already show their new colors while rows 4 to 9 and the label
                    // keep the previous ones.
                    if (_resultado.partido4.Equals("acierto"))
                    {
                        lbL4J7.BackgroundColor = Color.Green;
                        localP4J7.BackgroundColor = Color.Green;
                        empateP4J7.BackgroundColor = Color.Green;
                        visitanteP4J7.BackgroundColor = Color.Green;
                        lbV4J7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL4J7.BackgroundColor = Color.Red;
                        localP4J7.BackgroundColor = Color.Red;
                        empateP4J7.BackgroundColor = Color.Red;
                        visitanteP4J7.BackgroundColor = Color.Red;
                        lbV4J7.BackgroundColor = Color.Red;
                    }
                    if (_resultado.partido5.Equals("acierto"))
                    {
                        lbL5J7.BackgroundColor = Color.Green;
                        localP5J7.BackgroundColor = Color.Green;
                        empateP5J7.BackgroundColor = Color.Green;
                        visitanteP5J7.BackgroundColor = Color.Green;
                        lbV5J7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL5J7.BackgroundColor = Color.Red;
                        localP5J7.BackgroundColor = Color.Red;
                        empateP5J7.BackgroundColor = Color.Red;
                        visitanteP5J7.BackgroundColor = Color.Red;
                        lbV5J7.BackgroundColor = Color.Red;
                    }
                    if (_resultado.partido6.Equals("acierto"))
                    {
                        lbL6J7.BackgroundColor = Color.Green;
                        localP6J7.BackgroundColor = Color.Green;
                        empateP6J7.BackgroundColor = Color.Green;
                        visitanteP6J7.BackgroundColor = Color.Green;
                        lbV6J7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL6J7.BackgroundColor = Color.Red;
                        localP6J7.BackgroundColor = Color.Red;
                        empateP6J7.BackgroundColor = Color.Red;
                        visitanteP6J7.BackgroundColor = Color.Red;
                        lbV6J7.BackgroundColor = Color.Red;
                    }
                    // The green and red branches set the same five properties, so each call fully
                    // overwrites a row's colors and never leaves a mix from an earlier reply.
                    if (_resultado.partido7.Equals("acierto"))
                    {
                        lbL7J7.BackgroundColor = Color.Green;
                        localP7J7.BackgroundColor = Color.Green;
                        empateP7J7.BackgroundColor = Color.Green;
                        visitanteP7J7.BackgroundColor = Color.Green;
                        lbV7J7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL7J7.BackgroundColor = Color.Red;
                        localP7J7.BackgroundColor = Color.Red;
                        empateP7J7.BackgroundColor = Color.Red;
                        visitanteP7J7.BackgroundColor = Color.Red;
                        lbV7J7.BackgroundColor = Color.Red;
                    }
                    if (_resultado.partido8.Equals("acierto"))
                    {
                        lbL8J7.BackgroundColor = Color.Green;
                        localP8J7.BackgroundColor = Color.Green;
                        empateP8J7.BackgroundColor = Color.Green;
                        visitanteP8J7.BackgroundColor = Color.Green;
                        lbV8J7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL8J7.BackgroundColor = Color.Red;
                        localP8J7.BackgroundColor = Color.Red;
                        empateP8J7.BackgroundColor = Color.Red;
                        visitanteP8J7.BackgroundColor = Color.Red;
                        lbV8J7.BackgroundColor = Color.Red;
                    }
                    if (_resultado.partido9.Equals("acierto"))
                    {
                        lbL9J7.BackgroundColor = Color.Green;
                        localP9J7.BackgroundColor = Color.Green;
                        empateP9J7.BackgroundColor = Color.Green;
                        visitanteP9J7.BackgroundColor = Color.Green;
                        lbV9J7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL9J7.BackgroundColor = Color.Red;
                        localP9J7.BackgroundColor = Color.Red;
                        empateP9J7.BackgroundColor = Color.Red;
                        visitanteP9J7.BackgroundColor = Color.Red;
                        lbV9J7.BackgroundColor = Color.Red;
                    }

                    // The counts are inserted as they come, with no calculation here; with acierto
                    // 5, noacierto 4 and puntos 8 the label shows "Resultado", " Aciertos: 5", "
                    // Fallos: 4" and " Puntos: 8" on four lines.
                    lbResultJ7.Text = "Resultado \n Aciertos: " + _resultado.acierto + "\n Fallos: " + _resultado.noacierto + "\n Puntos: " + _resultado.puntos;
                }
            }
            catch
            {
                // One combined check covers both Android and iOS here; any other platform still
                // gets no message.
                if (Device.OS == TargetPlatform.Android || Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
        }

    }
}
