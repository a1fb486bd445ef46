/*
 * Fills in the round 4 part of the score page for an invited user by sending two form POSTs to the
 * Settings.GROUP endpoint; the two requests differ only in a marker field. jornada4_1 sends
 * loadPoolsInvitado to get the stored picks, then marks one of three choices in each match row by
 * setting a bool, a Checked.png image and a selection string. jornada4_1_loadResult sends
 * loadResultInvitado to get graded results, then paints each row green or red and writes a totals
 * label. Both read the page fields idUsuario_invitado, room and idUsuario_crear. They set
 * different members (picks and images against background colours), so either may finish first.
 * Both are async void, so a caller cannot await them, and each handles its own failures with an
 * alert.
 */
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Loads the saved round 4 picks into the nine match rows. Because the method is async
        /// void, it returns to its caller at the first await. The parsing and marking run later,
        /// when the response arrives, and any exception thrown from there on lands in the catch
        /// block below rather than with the caller.
        /// </summary>
        private async void jornada4_1()
        {
            try
            {
                // Settings.GROUP is parsed on every call. A malformed value throws
                // UriFormatException here, and the catch turns it into the generic alert.
                var uri = new Uri(Settings.GROUP);
                // The form carries the two user ids, the room and the fixed round number "4". The
                // last pair has loadPoolsInvitado as both key and value, and it is the only field
                // that differs from the request in jornada4_1_loadResult, which sends
                // loadResultInvitado instead.
                var formContent = new FormUrlEncodedContent(new[]   {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "4"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado") });
                // The status code is not inspected, so an error response is read and parsed like
                // any other. It reaches the catch only when its body fails to deserialize or
                // yields no quiniela list.
                var response = await clientLoadPoolsExist.PostAsync(uri, formContent);
                // The body is read by blocking on Result after the awaited PostAsync has already
                // returned the response.
                var content = response.Content.ReadAsStringAsync().Result;
                // LoadPools wraps a quiniela list. Each entry pairs a match id, idPartido, with
                // the stored pick text in valor. A body of null leaves content5 null, and the
                // foreach below then throws into the catch.
                LoadPools content5 = JsonConvert.DeserializeObject<LoadPools>(content);
                // Entries are applied in list order, and nothing here clears earlier state, so
                // flags and images only ever go from unset to set. An empty list leaves the page
                // unchanged, and any id outside 41 to 49 matches no branch and is skipped.
                foreach (Quiniela pool in content5.quiniela)
                {
                    // Round 4 match ids run from 41 to 49 and map to rows 1 to 9 by subtracting
                    // 40. For example, idPartido 45 drives the P5J4 controls. The round 5 method
                    // maps ids 51 to 59 the same way.
                    if (pool.idPartido == 41)
                    {
                        // valor is compared with == against exact lowercase text, so a null or
                        // differently cased value matches none of the three branches and the row
                        // stays unmarked. The three tests are separate ifs. Entries {41, "local"}
                        // followed by {41, "empate"} leave both blLP1J4 and blEP1J4 true and both
                        // images checked, and selectionP1J4 ends up "empate".
                        if (pool.valor == "local")
                        {
                            blLP1J4 = true;
                            localP1J4.Source = "Checked.png";
                            selectionP1J4 = "local";
                        }

                        if (pool.valor == "empate")
                        {
                            blEP1J4 = true;
                            empateP1J4.Source = "Checked.png";
                            selectionP1J4 = "empate";
                        }

                        if (pool.valor == "visitante")
                        {
                            blVP1J4 = true;
                            visitanteP1J4.Source = "Checked.png";
                            selectionP1J4 = "visitante";
                        }
                    }
                    // Rows 2 to 9 repeat the row 1 test with their own id and controls. A change
                    // to how a pick is shown has to be made in each of the nine blocks, and again
                    // in the round 5 copy.
                    if (pool.idPartido == 42)
                    {
                        if (pool.valor == "local")
                        {
                            blLP2J4 = true;
                            localP2J4.Source = "Checked.png";
                            selectionP2J4 = "local";
                        }

                        if (pool.valor == "empate")
                        {
                            blEP2J4 = true;
                            empateP2J4.Source = "Checked.png";
                            selectionP2J4 = "empate";
                        }

                        if (pool.valor == "visitante")
                        {
                            blVP2J4 = true;
                            visitanteP2J4.Source = "Checked.png";
                            selectionP2J4 = "visitante";
                        }
                    }
                    if (pool.idPartido == 43)
                    {
                        if (pool.valor == "local")
                        {
                            blLP3J4 = true;
                            localP3J4.Source = "Checked.png";
                            selectionP3J4 = "local";
                        }

                        if (pool.valor == "empate")
                        {
                            blEP3J4 = true;
                            empateP3J4.Source = "Checked.png";
                            selectionP3J4 = "empate";
                        }

                        if (pool.valor == "visitante")
                        {
                            blVP3J4 = true;
                            visitanteP3J4.Source = "Checked.png";
                            selectionP3J4 = "visitante";
                        }
                    }
                    if (pool.idPartido == 44)
                    {
                        if (pool.valor == "local")
                        {
                            blLP4J4 = true;
                            localP4J4.Source = "Checked.png";
                            selectionP4J4 = "local";
                        }

                        if (pool.valor == "empate")
                        {
                            blEP4J4 = true;
                            empateP4J4.Source = "Checked.png";
                            selectionP4J4 = "empate";
                        }

                        if (pool.valor == "visitante")
                        {
                            blVP4J4 = true;
                            visitanteP4J4.Source = "Checked.png";
                            selectionP4J4 = "visitante";
                        }
                    }
                    if (pool.idPartido == 45)
                    {
                        if (pool.valor == "local")
                        {
                            blLP5J4 = true;
                            localP5J4.Source = "Checked.png";
                            selectionP5J4 = "local";
                        }

                        if (pool.valor == "empate")
                        {
                            blEP5J4 = true;
                            empateP5J4.Source = "Checked.png";
                            selectionP5J4 = "empate";
                        }

                        if (pool.valor == "visitante")
                        {
                            blVP5J4 = true;
                            visitanteP5J4.Source = "Checked.png";
                            selectionP5J4 = "visitante";
                        }
                    }
                    if (pool.idPartido == 46)
                    {
                        if (pool.valor == "local")
                        {
                            blLP6J4 = true;
                            localP6J4.Source = "Checked.png";
                            selectionP6J4 = "local";
                        }

                        if (pool.valor == "empate")
                        {
                            blEP6J4 = true;
                            empateP6J4.Source = "Checked.png";
                            selectionP6J4 = "empate";
                        }

                        if (pool.valor == "visitante")
                        {
                            blVP6J4 = true;
                            visitanteP6J4.Source = "Checked.png";
                            selectionP6J4 = "visitante";
                        }
                    }
                    if (pool.idPartido == 47)
                    {
                        if (pool.valor == "local")
                        {
                            blLP7J4 = true;
                            localP7J4.Source = "Checked.png";
                            selectionP7J4 = "local";
                        }

                        if (pool.valor == "empate")
                        {
                            blEP7J4 = true;
                            empateP7J4.Source = "Checked.png";
                            selectionP7J4 = "empate";
                        }

                        if (pool.valor == "visitante")
                        {
                            blVP7J4 = true;
                            visitanteP7J4.Source = "Checked.png";
                            selectionP7J4 = "visitante";
                        }
                    }
                    if (pool.idPartido == 48)
                    {
                        if (pool.valor == "local")
                        {
                            blLP8J4 = true;
                            localP8J4.Source = "Checked.png";
                            selectionP8J4 = "local";
                        }

                        if (pool.valor == "empate")
                        {
                            blEP8J4 = true;
                            empateP8J4.Source = "Checked.png";
                            selectionP8J4 = "empate";
                        }

                        if (pool.valor == "visitante")
                        {
                            blVP8J4 = true;
                            visitanteP8J4.Source = "Checked.png";
                            selectionP8J4 = "visitante";
                        }
                    }
                    // Match 49 is the last row for round 4. Ids from other rounds, such as 51,
                    // appear in the same list shape but are ignored here.
                    if (pool.idPartido == 49)
                    {
                        if (pool.valor == "local")
                        {
                            blLP9J4 = true;
                            localP9J4.Source = "Checked.png";
                            selectionP9J4 = "local";
                        }

                        if (pool.valor == "empate")
                        {
                            blEP9J4 = true;
                            empateP9J4.Source = "Checked.png";
                            selectionP9J4 = "empate";
                        }

                        if (pool.valor == "visitante")
                        {
                            blVP9J4 = true;
                            visitanteP9J4.Source = "Checked.png";
                            selectionP9J4 = "visitante";
                        }
                    }
                }
            }
            catch
            {
                // The bare catch takes every exception type. The alert appears only when Device.OS
                // is iOS or Android, so on any other target the failure leaves no visible trace.
                // Rows marked before the exception stay marked.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
        }

        /// <summary>
        /// Fetches the graded outcome of round 4 and colours each of the nine rows by it, then
        /// writes the hit, miss and point totals. It sends the same ids and round number as
        /// jornada4_1, but through the separate clientLoadResult and with the loadResultInvitado
        /// marker.
        /// </summary>
        private async void jornada4_1_loadResult()
        {
            try
            {
                var uri = new Uri(Settings.GROUP);
                var formContent = new FormUrlEncodedContent(new[]   {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "4"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado") });
                // As in jornada4_1, the status code is not checked before the body is read and
                // parsed.
                var response = await clientLoadResult.PostAsync(uri, formContent);
                var content = response.Content.ReadAsStringAsync().Result;
                // LoadResults wraps a resultado list. Each entry has one text field per match,
                // partido1 to partido9, plus the acierto, noacierto and puntos totals used for the
                // label.
                LoadResults content5 = JsonConvert.DeserializeObject<LoadResults>(content);
                // Every entry repaints all nine rows and rewrites the label, so with several
                // entries the last one decides what is shown. With an empty list, the rows keep
                // their current colours and lbResultJ4 keeps its text.
                foreach (Resultado result in content5.resultado)
                {
                    // Only the exact text "acierto" counts as a hit; any other value, including an
                    // empty string, paints the row red. Equals is called on the field itself, so a
                    // null partidoN throws. Control then jumps to the catch with the earlier rows
                    // painted, and the later rows and the label left as they were.
                    if (result.partido1.Equals("acierto"))
                    {
                        // A row is five views: the lbL1J4 label, the three choice images and the
                        // lbV1J4 label. All five get the same colour, so the whole line shows one
                        // result.
                        lbL1J4.BackgroundColor = Color.Green;
                        localP1J4.BackgroundColor = Color.Green;
                        empateP1J4.BackgroundColor = Color.Green;
                        visitanteP1J4.BackgroundColor = Color.Green;
                        lbV1J4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL1J4.BackgroundColor = Color.Red;
                        localP1J4.BackgroundColor = Color.Red;
                        empateP1J4.BackgroundColor = Color.Red;
                        visitanteP1J4.BackgroundColor = Color.Red;
                        lbV1J4.BackgroundColor = Color.Red;
                    }
                    if (result.partido2.Equals("acierto"))
                    {
                        lbL2J4.BackgroundColor = Color.Green;
                        localP2J4.BackgroundColor = Color.Green;
                        empateP2J4.BackgroundColor = Color.Green;
                        visitanteP2J4.BackgroundColor = Color.Green;
                        lbV2J4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL2J4.BackgroundColor = Color.Red;
                        localP2J4.BackgroundColor = Color.Red;
                        empateP2J4.BackgroundColor = Color.Red;
                        visitanteP2J4.BackgroundColor = Color.Red;
                        lbV2J4.BackgroundColor = Color.Red;
                    }
                    if (result.partido3.Equals("acierto"))
                    {
                        lbL3J4.BackgroundColor = Color.Green;
                        localP3J4.BackgroundColor = Color.Green;
                        empateP3J4.BackgroundColor = Color.Green;
                        visitanteP3J4.BackgroundColor = Color.Green;
                        lbV3J4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL3J4.BackgroundColor = Color.Red;
                        localP3J4.BackgroundColor = Color.Red;
                        empateP3J4.BackgroundColor = Color.Red;
                        visitanteP3J4.BackgroundColor = Color.Red;
                        lbV3J4.BackgroundColor = Color.Red;
                    }
                    if (result.partido4.Equals("acierto"))
                    {
                        lbL4J4.BackgroundColor = Color.Green;
                        localP4J4.BackgroundColor = Color.Green;
                        empateP4J4.BackgroundColor = Color.Green;
                        visitanteP4J4.BackgroundColor = Color.Green;
                        lbV4J4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL4J4.BackgroundColor = Color.Red;
                        localP4J4.BackgroundColor = Color.Red;
                        empateP4J4.BackgroundColor = Color.Red;
                        visitanteP4J4.BackgroundColor = Color.Red;
                        lbV4J4.BackgroundColor = Color.Red;
                    }
                    if (result.partido5.Equals("acierto"))
                    {
                        lbL5J4.BackgroundColor = Color.Green;
                        localP5J4.BackgroundColor = Color.Green;
                        empateP5J4.BackgroundColor = Color.Green;
                        visitanteP5J4.BackgroundColor = Color.Green;
                        lbV5J4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL5J4.BackgroundColor = Color.Red;
                        localP5J4.BackgroundColor = Color.Red;
                        empateP5J4.BackgroundColor = Color.Red;
                        visitanteP5J4.BackgroundColor = Color.Red;
                        lbV5J4.BackgroundColor = Color.Red;
                    }
                    if (result.partido6.Equals("acierto"))
                    {
                        lbL6J4.BackgroundColor = Color.Green;
                        localP6J4.BackgroundColor = Color.Green;
                        empateP6J4.BackgroundColor = Color.Green;
                        visitanteP6J4.BackgroundColor = Color.Green;
                        lbV6J4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL6J4.BackgroundColor = Color.Red;
                        localP6J4.BackgroundColor = Color.Red;
                        empateP6J4.BackgroundColor = Color.Red;
                        visitanteP6J4.BackgroundColor = Color.Red;
                        lbV6J4.BackgroundColor = Color.Red;
                    }
                    if (result.partido7.Equals("acierto"))
                    {
                        lbL7J4.BackgroundColor = Color.Green;
                        localP7J4.BackgroundColor = Color.Green;
                        empateP7J4.BackgroundColor = Color.Green;
                        visitanteP7J4.BackgroundColor = Color.Green;
                        lbV7J4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL7J4.BackgroundColor = Color.Red;
                        localP7J4.BackgroundColor = Color.Red;
                        empateP7J4.BackgroundColor = Color.Red;
                        visitanteP7J4.BackgroundColor = Color.Red;
                        lbV7J4.BackgroundColor = Color.Red;
                    }
                    if (result.partido8.Equals("acierto"))
                    {
                        lbL8J4.BackgroundColor = Color.Green;
                        localP8J4.BackgroundColor = Color.Green;
                        empateP8J4.BackgroundColor = Color.Green;
                        visitanteP8J4.BackgroundColor = Color.Green;
                        lbV8J4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL8J4.BackgroundColor = Color.Red;
                        localP8J4.BackgroundColor = Color.Red;
                        empateP8J4.BackgroundColor = Color.Red;
                        visitanteP8J4.BackgroundColor = Color.Red;
                        lbV8J4.BackgroundColor = Color.Red;
                    }
                    // Row 9 is the last graded match. The totals label is written only after all
                    // nine rows have been painted without a throw.
                    if (result.partido9.Equals("acierto"))
                    {
                        lbL9J4.BackgroundColor = Color.Green;
                        localP9J4.BackgroundColor = Color.Green;
                        empateP9J4.BackgroundColor = Color.Green;
                        visitanteP9J4.BackgroundColor = Color.Green;
                        lbV9J4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL9J4.BackgroundColor = Color.Red;
                        localP9J4.BackgroundColor = Color.Red;
                        empateP9J4.BackgroundColor = Color.Red;
                        visitanteP9J4.BackgroundColor = Color.Red;
                        lbV9J4.BackgroundColor = Color.Red;
                    }

                    // The totals are joined exactly as the server sends them, under a "Resultado"
                    // heading. With acierto 6, noacierto 3 and puntos 12, the lines read
                    // "Resultado ", " Aciertos: 6", " Fallos: 3" and " Puntos: 12".
                    lbResultJ4.Text = "Resultado \n Aciertos: " + result.acierto +
                                   "\n Fallos: " + result.noacierto +
                                   "\n Puntos: " + result.puntos;
                }
            }
            catch
            {
                // Unlike the alert in jornada4_1, this one is shown on every platform, with no
                // Device.OS check.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
