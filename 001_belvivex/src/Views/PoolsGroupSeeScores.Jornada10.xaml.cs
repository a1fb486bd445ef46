/*
 * Loads one invited member's stored picks for round 10, and that round's result for each match,
 * and shows both on the page's controls for nine matches. jornada10_1 posts a form to
 * Settings.GROUP and reads the JSON reply as LoadPools. For each pick it marks the chosen option's
 * image, sets a boolean flag and records the chosen value in a per-match selection field.
 * jornada10_1_loadResult posts a similar form with a different flag, reads LoadResults, colours
 * each match row green or red and writes a hits, misses and points summary into a label. Both take
 * the user ids, room and HTTP clients from page fields, and both report any failure with a long
 * alert instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using belvivex.Controllers;
using belvivex.Models;
using Acr.UserDialogs;
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Forms;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Restores the round 10 picks into the UI. It is async void and cannot be awaited, so
        /// starting it and jornada10_1_loadResult back to back puts both requests in flight at
        /// once. The two write different properties (image Source and flags here, BackgroundColor
        /// there), so either completion order gives the same screen. Nothing is reset first: a flag
        /// or check mark that is already set stays set if the reply no longer contains that pick.
        /// </summary>
        private async void jornada10_1()
        {
            // Any failure in the request, the read, the parse or the loop lands in the catch
            // below, and controls updated before the failure keep their new state.
            try
            {
                HttpResponseMessage message;
                Uri uri;
                FormUrlEncodedContent content;

                string url;

                uri = new Uri(Settings.GROUP);
                // The form names the viewed member, the creator and the room, and fixes the round
                // to "10". Its only difference from the form in jornada10_1_loadResult, which
                // posts to the same Settings.GROUP address, is the last field:
                // "loadPoolsInvitado", with itself as its value.
                content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "10"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                });

                // Sent through the clientLoadPoolsExist client. A non-success status code does not
                // throw at this call, so an error body goes on to the parse below.
                message = await clientLoadPoolsExist.PostAsync(uri, content);
                // url holds the JSON response body, not an address.
                url = message.Content.ReadAsStringAsync().Result;

                // An empty body deserialises to null, so response.quiniela then throws and the
                // catch shows the alert.
                var response = JsonConvert.DeserializeObject<LoadPools>(url);

                // Each entry holds one pick. The ids checked run from 101 to 109, one per match
                // row 1 to 9, and any other id matches none of the blocks and is ignored.
                foreach (var a in response.quiniela)
                {
                    /** P 1 J 10 **/
                    if (a.idPartido == 101)
                    {
                        // The value is compared with the three option strings exactly, case
                        // included. Any other value leaves the row untouched.
                        if (a.valor == "local")
                        {
                            // The flag records that the home option is checked. It is only ever
                            // set to true here, never cleared.
                            blLP1J10 = true;
                            localP1J10.Source = "Checked.png";
                            selectionP1J10 = "local";
                        }
                        // If two entries share an id with different values, both images end up
                        // checked and both flags true, while selectionP1J10 keeps whichever value
                        // came last in the list.
                        if (a.valor == "empate")
                        {
                            blEP1J10 = true;
                            empateP1J10.Source = "Checked.png";
                            selectionP1J10 = "empate";
                        }
                        // The away option gets the same three writes: flag, check mark image and
                        // selection string.
                        if (a.valor == "visitante")
                        {
                            blVP1J10 = true;
                            visitanteP1J10.Source = "Checked.png";
                            selectionP1J10 = "visitante";
                        }
                    }
                    /** JORNADA 10 P 2 **/
                    if (a.idPartido == 102)
                    {
                        // Id 102 drives row 2 with the same pattern, using the P2J10 controls and
                        // fields.
                        if (a.valor == "local")
                        {
                            blLP2J10 = true;
                            localP2J10.Source = "Checked.png";
                            selectionP2J10 = "local";
                        }
                        if (a.valor == "empate")
                        {
                            blEP2J10 = true;
                            empateP2J10.Source = "Checked.png";
                            selectionP2J10 = "empate";
                        }
                        if (a.valor == "visitante")
                        {
                            blVP2J10 = true;
                            visitanteP2J10.Source = "Checked.png";
                            selectionP2J10 = "visitante";
                        }
                    }
                    /** JORNADA 10 P 3 **/
                    if (a.idPartido == 103)
                    {
                        // Id 103 drives row 3.
                        if (a.valor == "local")
                        {
                            blLP3J10 = true;
                            localP3J10.Source = "Checked.png";
                            selectionP3J10 = "local";
                        }
                        if (a.valor == "empate")
                        {
                            blEP3J10 = true;
                            empateP3J10.Source = "Checked.png";
                            selectionP3J10 = "empate";
                        }
                        if (a.valor == "visitante")
                        {
                            blVP3J10 = true;
                            visitanteP3J10.Source = "Checked.png";
                            selectionP3J10 = "visitante";
                        }
                    }
                    /** JORNADA 10 P 4 **/
                    if (a.idPartido == 104)
                    {
                        if (a.valor == "local")
                        {
                            blLP4J10 = true;
                            localP4J10.Source = "Checked.png";
                            selectionP4J10 = "local";
                        }
                        // For example, an entry { idPartido: 104, valor: "empate" } reaches this
                        // branch. It sets blEP4J10 to true, shows Checked.png on empateP4J10 and
                        // stores "empate" in selectionP4J10, while the home and away controls of
                        // row 4 keep their prior state.
                        if (a.valor == "empate")
                        {
                            blEP4J10 = true;
                            empateP4J10.Source = "Checked.png";
                            selectionP4J10 = "empate";
                        }
                        if (a.valor == "visitante")
                        {
                            blVP4J10 = true;
                            visitanteP4J10.Source = "Checked.png";
                            selectionP4J10 = "visitante";
                        }
                    }
                    /** JORNADA 10 P 5 **/
                    if (a.idPartido == 105)
                    {
                        if (a.valor == "local")
                        {
                            blLP5J10 = true;
                            localP5J10.Source = "Checked.png";
                            selectionP5J10 = "local";
                        }
                        if (a.valor == "empate")
                        {
                            blEP5J10 = true;
                            empateP5J10.Source = "Checked.png";
                            selectionP5J10 = "empate";
                        }
                        if (a.valor == "visitante")
                        {
                            blVP5J10 = true;
                            visitanteP5J10.Source = "Checked.png";
                            selectionP5J10 = "visitante";
                        }
                    }
                    /** JORNADA 10 P 6 **/
                    if (a.idPartido == 106)
                    {
                        if (a.valor == "local")
                        {
                            blLP6J10 = true;
                            localP6J10.Source = "Checked.png";
                            selectionP6J10 = "local";
                        }
                        if (a.valor == "empate")
                        {
                            blEP6J10 = true;
                            empateP6J10.Source = "Checked.png";
                            selectionP6J10 = "empate";
                        }
                        if (a.valor == "visitante")
                        {
                            blVP6J10 = true;
                            visitanteP6J10.Source = "Checked.png";
                            selectionP6J10 = "visitante";
                        }
                    }
                    /** JORNADA 10 P 7 **/
                    if (a.idPartido == 107)
                    {
                        if (a.valor == "local")
                        {
                            blLP7J10 = true;
                            localP7J10.Source = "Checked.png";
                            selectionP7J10 = "local";
                        }
                        if (a.valor == "empate")
                        {
                            blEP7J10 = true;
                            empateP7J10.Source = "Checked.png";
                            selectionP7J10 = "empate";
                        }
                        if (a.valor == "visitante")
                        {
                            blVP7J10 = true;
                            visitanteP7J10.Source = "Checked.png";
                            selectionP7J10 = "visitante";
                        }
                    }
                    /** JORNADA 10 P 8 **/
                    if (a.idPartido == 108)
                    {
                        if (a.valor == "local")
                        {
                            blLP8J10 = true;
                            localP8J10.Source = "Checked.png";
                            selectionP8J10 = "local";
                        }
                        if (a.valor == "empate")
                        {
                            blEP8J10 = true;
                            empateP8J10.Source = "Checked.png";
                            selectionP8J10 = "empate";
                        }
                        if (a.valor == "visitante")
                        {
                            blVP8J10 = true;
                            visitanteP8J10.Source = "Checked.png";
                            selectionP8J10 = "visitante";
                        }
                    }
                    /** JORNADA 10 P 9 **/
                    if (a.idPartido == 109)
                    {
                        // Id 109 is the last row. Every entry is tested against all nine blocks,
                        // so entries with other ids pass through without effect.
                        if (a.valor == "local")
                        {
                            blLP9J10 = true;
                            localP9J10.Source = "Checked.png";
                            selectionP9J10 = "local";
                        }
                        if (a.valor == "empate")
                        {
                            blEP9J10 = true;
                            empateP9J10.Source = "Checked.png";
                            selectionP9J10 = "empate";
                        }
                        if (a.valor == "visitante")
                        {
                            blVP9J10 = true;
                            visitanteP9J10.Source = "Checked.png";
                            selectionP9J10 = "visitante";
                        }
                    }
                }
            }
            catch
            {
                // Any exception, whether a network failure, a bad body or a null field, shows the
                // same long alert through the IMessage service. On a platform that is neither
                // Android nor iOS nothing is shown and the error is dropped.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }

                // The message is the same as in the Android branch; DependencyService resolves the
                // IMessage implementation registered for the running platform.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
        }



        /// <summary>
        /// Shows how round 10 turned out for the viewed member: a green or red background per match
        /// row, plus a summary text. It posts the same identifying fields to the same address as
        /// jornada10_1, but asks for results and uses clientLoadResult. Like jornada10_1 it is
        /// async void, and it keeps any partial updates if it fails midway.
        /// </summary>
        private async void jornada10_1_loadResult()
        {
            try
            {
                HttpResponseMessage message;
                Uri uri;
                FormUrlEncodedContent content;

                string url;

                uri = new Uri(Settings.GROUP);
                // The fields are the same as in jornada10_1 except the last, the
                // "loadResultInvitado" flag.
                content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "10"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                });

                message = await clientLoadResult.PostAsync(uri, content);
                url = message.Content.ReadAsStringAsync().Result;

                // Each element of resultado carries a status for each of partido1 to partido9,
                // plus acierto, noacierto and puntos for the summary.
                var response = JsonConvert.DeserializeObject<LoadResults>(url);

                // With several elements, each pass overwrites every colour and the summary, so the
                // last element decides what is shown. With an empty list the rows keep their
                // colours and lbResultJ10 keeps its text.
                foreach (var a in response.resultado)
                {
                    //1
                    if (a.partido1.Equals("acierto"))
                    {
                        // Only the exact string "acierto" counts as a hit. The whole row turns
                        // green together: both team labels and the three option images.
                        lbL1J10.BackgroundColor = Color.Green;
                        localP1J10.BackgroundColor = Color.Green;
                        empateP1J10.BackgroundColor = Color.Green;
                        visitanteP1J10.BackgroundColor = Color.Green;
                        lbV1J10.BackgroundColor = Color.Green;
                    }

                    else
                    {
                        // Any other value, in any spelling or case, turns the row red. A null
                        // partido1 makes Equals throw, which leaves the later rows and the summary
                        // unchanged.
                        lbL1J10.BackgroundColor = Color.Red;
                        localP1J10.BackgroundColor = Color.Red;
                        empateP1J10.BackgroundColor = Color.Red;
                        visitanteP1J10.BackgroundColor = Color.Red;
                        lbV1J10.BackgroundColor = Color.Red;
                    }

                    //2
                    if (a.partido2.Equals("acierto"))
                    {
                        // Row 2 reads partido2 and follows the same green-or-red rule.
                        lbL2J10.BackgroundColor = Color.Green;
                        localP2J10.BackgroundColor = Color.Green;
                        empateP2J10.BackgroundColor = Color.Green;
                        visitanteP2J10.BackgroundColor = Color.Green;
                        lbV2J10.BackgroundColor = Color.Green;
                    }

                    else
                    {
                        lbL2J10.BackgroundColor = Color.Red;
                        localP2J10.BackgroundColor = Color.Red;
                        empateP2J10.BackgroundColor = Color.Red;
                        visitanteP2J10.BackgroundColor = Color.Red;
                        lbV2J10.BackgroundColor = Color.Red;
                    }

                    //3
                    if (a.partido3.Equals("acierto"))
                    {
                        lbL3J10.BackgroundColor = Color.Green;
                        localP3J10.BackgroundColor = Color.Green;
                        empateP3J10.BackgroundColor = Color.Green;
                        visitanteP3J10.BackgroundColor = Color.Green;
                        lbV3J10.BackgroundColor = Color.Green;
                    }

                    else
                    {
                        lbL3J10.BackgroundColor = Color.Red;
                        localP3J10.BackgroundColor = Color.Red;
                        empateP3J10.BackgroundColor = Color.Red;
                        visitanteP3J10.BackgroundColor = Color.Red;
                        lbV3J10.BackgroundColor = Color.Red;
                    }

                    //4
                    if (a.partido4.Equals("acierto"))
                    {
                        lbL4J10.BackgroundColor = Color.Green;
                        localP4J10.BackgroundColor = Color.Green;
                        empateP4J10.BackgroundColor = Color.Green;
                        visitanteP4J10.BackgroundColor = Color.Green;
                        lbV4J10.BackgroundColor = Color.Green;
                    }

                    else
                    {
                        lbL4J10.BackgroundColor = Color.Red;
                        localP4J10.BackgroundColor = Color.Red;
                        empateP4J10.BackgroundColor = Color.Red;
                        visitanteP4J10.BackgroundColor = Color.Red;
                        lbV4J10.BackgroundColor = Color.Red;
                    }

                    //5
                    if (a.partido5.Equals("acierto"))
                    {
                        lbL5J10.BackgroundColor = Color.Green;
                        localP5J10.BackgroundColor = Color.Green;
                        empateP5J10.BackgroundColor = Color.Green;
                        visitanteP5J10.BackgroundColor = Color.Green;
                        lbV5J10.BackgroundColor = Color.Green;
                    }

                    else
                    {
                        lbL5J10.BackgroundColor = Color.Red;
                        localP5J10.BackgroundColor = Color.Red;
                        empateP5J10.BackgroundColor = Color.Red;
                        visitanteP5J10.BackgroundColor = Color.Red;
                        lbV5J10.BackgroundColor = Color.Red;
                    }

                    //6
                    if (a.partido6.Equals("acierto"))
                    {
                        lbL6J10.BackgroundColor = Color.Green;
                        localP6J10.BackgroundColor = Color.Green;
                        empateP6J10.BackgroundColor = Color.Green;
                        visitanteP6J10.BackgroundColor = Color.Green;
                        lbV6J10.BackgroundColor = Color.Green;
                    }

                    else
                    {
                        lbL6J10.BackgroundColor = Color.Red;
                        localP6J10.BackgroundColor = Color.Red;
                        empateP6J10.BackgroundColor = Color.Red;
                        visitanteP6J10.BackgroundColor = Color.Red;
                        lbV6J10.BackgroundColor = Color.Red;
                    }

                    //7
                    if (a.partido7.Equals("acierto"))
                    {
                        lbL7J10.BackgroundColor = Color.Green;
                        localP7J10.BackgroundColor = Color.Green;
                        empateP7J10.BackgroundColor = Color.Green;
                        visitanteP7J10.BackgroundColor = Color.Green;
                        lbV7J10.BackgroundColor = Color.Green;
                    }

                    else
                    {
                        lbL7J10.BackgroundColor = Color.Red;
                        localP7J10.BackgroundColor = Color.Red;
                        empateP7J10.BackgroundColor = Color.Red;
                        visitanteP7J10.BackgroundColor = Color.Red;
                        lbV7J10.BackgroundColor = Color.Red;
                    }

                    //8
                    if (a.partido8.Equals("acierto"))
                    {
                        lbL8J10.BackgroundColor = Color.Green;
                        localP8J10.BackgroundColor = Color.Green;
                        empateP8J10.BackgroundColor = Color.Green;
                        visitanteP8J10.BackgroundColor = Color.Green;
                        lbV8J10.BackgroundColor = Color.Green;
                    }

                    else
                    {
                        lbL8J10.BackgroundColor = Color.Red;
                        localP8J10.BackgroundColor = Color.Red;
                        empateP8J10.BackgroundColor = Color.Red;
                        visitanteP8J10.BackgroundColor = Color.Red;
                        lbV8J10.BackgroundColor = Color.Red;
                    }

                    //9
                    if (a.partido9.Equals("acierto"))
                    {
                        lbL9J10.BackgroundColor = Color.Green;
                        localP9J10.BackgroundColor = Color.Green;
                        empateP9J10.BackgroundColor = Color.Green;
                        visitanteP9J10.BackgroundColor = Color.Green;
                        lbV9J10.BackgroundColor = Color.Green;
                    }

                    else
                    {
                        lbL9J10.BackgroundColor = Color.Red;
                        localP9J10.BackgroundColor = Color.Red;
                        empateP9J10.BackgroundColor = Color.Red;
                        visitanteP9J10.BackgroundColor = Color.Red;
                        lbV9J10.BackgroundColor = Color.Red;
                    }

                    // The summary has four lines. With acierto 6, noacierto 3 and puntos 6 the
                    // text reads "Resultado", " Aciertos: 6", " Fallos: 3", " Puntos: 6", and
                    // every line after the first starts with a space. A null value adds nothing to
                    // the text.
                    lbResultJ10.Text = "Resultado \n Aciertos: " + a.acierto +
                        "\n Fallos: " + a.noacierto + "\n Puntos: " + a.puntos;

                }
            }
            catch
            {
                // Handling is the same as in jornada10_1: an alert on Android or iOS, silence
                // elsewhere, and no retry.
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

    }
}
