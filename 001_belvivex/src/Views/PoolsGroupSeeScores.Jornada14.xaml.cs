/*
 * Fetches and shows one guest's matchday-14 pool sheet. Each of its two methods posts a form to
 * the same endpoint, Settings.GROUP, with the guest id, matchday "14", room and creator id, plus
 * one action field. jornada14_1 asks for the saved picks: it puts "Checked.png" on the chosen
 * image of each of nine match rows and records the pick in that row's bool and selection fields.
 * jornada14_1_loadResult asks for the graded results: it paints every control of each row green or
 * red and writes a hit, miss and points summary. The two methods write different properties of the
 * same controls (image Source and BackgroundColor), so their effects do not overwrite each other.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using belvivex.Models;
using Xamarin.Forms;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Colours the nine match rows by the server's grading and fills the summary label. As an
        /// async void method, it runs until the first await and then returns to its caller. The
        /// try/catch below is the only place where its failures are handled.
        /// </summary>
        async void jornada14_1_loadResult()
        {
            try
            {
                // If the configured string is not a valid absolute URI, the Uri constructor throws
                // and the catch shows the alert.
                var url = new Uri(Settings.GROUP);
                // The fields are form-encoded. The last pair has the same text as key and value,
                // and it is the only field that differs from the picks request in jornada14_1.
                var dataString = new FormUrlEncodedContent(
                new[]{
                                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                                    new KeyValuePair<string, string>("idJornada", "14"),
                                    new KeyValuePair<string, string>("room", room.ToString()),
                                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                                    new KeyValuePair<string, string>("loadResultInvitado","loadResultInvitado"),
                });
                // The response status is not checked, so the body of a non-success reply still
                // goes to the deserializer. A network failure raises an exception here, which the
                // catch handles.
                var response = await clientLoadResult.PostAsync(url, dataString);
                // Reads the whole body as one string before it is parsed.
                var result = response.Content.ReadAsStringAsync().Result;
                // Json.NET returns null for an empty body, and then the loop below throws
                // NullReferenceException, which ends in the catch alert. The same happens if the
                // resultado list is missing.
                var resultado = JsonConvert.DeserializeObject<LoadResults>(result);

                // Every entry writes the same controls, so with several entries the last one
                // decides the colours and the label. With an empty list nothing on screen changes.
                foreach (Resultado r in resultado.resultado)
                {
                    // The comparison is exact and case-sensitive, so any other value, including an
                    // empty string, paints the row red. A null partido1 throws, because Equals is
                    // called on it, and skips every later row and the label.
                    if (r.partido1.Equals("acierto"))
                    {
                        // One match row is five controls: the local and visitor labels and the
                        // three pick images. All five get the same colour, so the whole row reads
                        // as one hit or miss.
                        lbL1J14.BackgroundColor = Color.Green;
                        localP1J14.BackgroundColor = Color.Green;
                        empateP1J14.BackgroundColor = Color.Green;
                        visitanteP1J14.BackgroundColor = Color.Green;
                        lbV1J14.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        // Red is the fallback for every non-hit value. A row never stays
                        // uncoloured once an entry has been processed.
                        lbL1J14.BackgroundColor = Color.Red;
                        localP1J14.BackgroundColor = Color.Red;
                        empateP1J14.BackgroundColor = Color.Red;
                        visitanteP1J14.BackgroundColor = Color.Red;
                        lbV1J14.BackgroundColor = Color.Red;
                    } // FIN PARTIDO 1

                    // Match 2 follows the same rule with its own five controls. The rows are
                    // handled in order, so an exception in one leaves the later rows as they were.
                    if (r.partido2.Equals("acierto"))
                    {
                        lbL2J14.BackgroundColor = Color.Green;
                        localP2J14.BackgroundColor = Color.Green;
                        empateP2J14.BackgroundColor = Color.Green;
                        visitanteP2J14.BackgroundColor = Color.Green;
                        lbV2J14.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL2J14.BackgroundColor = Color.Red;
                        localP2J14.BackgroundColor = Color.Red;
                        empateP2J14.BackgroundColor = Color.Red;
                        visitanteP2J14.BackgroundColor = Color.Red;
                        lbV2J14.BackgroundColor = Color.Red;
                    } // FIN PARTIDO 2

                    // Match 3 uses the same pattern. If the server's key for a row changes, only
                    // that row's partido property read needs to change.
                    if (r.partido3.Equals("acierto"))
                    {
                        lbL3J14.BackgroundColor = Color.Green;
                        localP3J14.BackgroundColor = Color.Green;
                        empateP3J14.BackgroundColor = Color.Green;
                        visitanteP3J14.BackgroundColor = Color.Green;
                        lbV3J14.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        lbL3J14.BackgroundColor = Color.Red;
                        localP3J14.BackgroundColor = Color.Red;
                        empateP3J14.BackgroundColor = Color.Red;
                        visitanteP3J14.BackgroundColor = Color.Red;
                        lbV3J14.BackgroundColor = Color.Red;
                    }// FIN PARTIDO 3


                    // Match 4 is painted green on "acierto" and red otherwise.
                    if (r.partido4.Equals("acierto"))
                    {
                        lbL4J14.BackgroundColor = Color.Green;
                        localP4J14.BackgroundColor = Color.Green;
                        empateP4J14.BackgroundColor = Color.Green;
                        visitanteP4J14.BackgroundColor = Color.Green;
                        lbV4J14.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        lbL4J14.BackgroundColor = Color.Red;
                        localP4J14.BackgroundColor = Color.Red;
                        empateP4J14.BackgroundColor = Color.Red;
                        visitanteP4J14.BackgroundColor = Color.Red;
                        lbV4J14.BackgroundColor = Color.Red;
                    }// FIN PARTIDO 4

                    // Match 5 uses the same exact-string rule.
                    if (r.partido5.Equals("acierto"))
                    {
                        lbL5J14.BackgroundColor = Color.Green;
                        localP5J14.BackgroundColor = Color.Green;
                        empateP5J14.BackgroundColor = Color.Green;
                        visitanteP5J14.BackgroundColor = Color.Green;
                        lbV5J14.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL5J14.BackgroundColor = Color.Red;
                        localP5J14.BackgroundColor = Color.Red;
                        empateP5J14.BackgroundColor = Color.Red;
                        visitanteP5J14.BackgroundColor = Color.Red;
                        lbV5J14.BackgroundColor = Color.Red;
                    }// FIN PARTIDO 5

                    // Match 6 uses the same rule. Its controls end in P6J14 and its labels in
                    // 6J14.
                    if (r.partido6.Equals("acierto"))
                    {
                        lbL6J14.BackgroundColor = Color.Green;
                        localP6J14.BackgroundColor = Color.Green;
                        empateP6J14.BackgroundColor = Color.Green;
                        visitanteP6J14.BackgroundColor = Color.Green;
                        lbV6J14.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL6J14.BackgroundColor = Color.Red;
                        localP6J14.BackgroundColor = Color.Red;
                        empateP6J14.BackgroundColor = Color.Red;
                        visitanteP6J14.BackgroundColor = Color.Red;
                        lbV6J14.BackgroundColor = Color.Red;
                    }// FIN PARTIDO 6

                    // Match 7 uses the same rule.
                    if (r.partido7.Equals("acierto"))
                    {
                        lbL7J14.BackgroundColor = Color.Green;
                        localP7J14.BackgroundColor = Color.Green;
                        empateP7J14.BackgroundColor = Color.Green;
                        visitanteP7J14.BackgroundColor = Color.Green;
                        lbV7J14.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL7J14.BackgroundColor = Color.Red;
                        localP7J14.BackgroundColor = Color.Red;
                        empateP7J14.BackgroundColor = Color.Red;
                        visitanteP7J14.BackgroundColor = Color.Red;
                        lbV7J14.BackgroundColor = Color.Red;
                    }// FIN PARTIDO 7

                    // Match 8 uses the same rule.
                    if (r.partido8.Equals("acierto"))
                    {
                        lbL8J14.BackgroundColor = Color.Green;
                        localP8J14.BackgroundColor = Color.Green;
                        empateP8J14.BackgroundColor = Color.Green;
                        visitanteP8J14.BackgroundColor = Color.Green;
                        lbV8J14.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL8J14.BackgroundColor = Color.Red;
                        localP8J14.BackgroundColor = Color.Red;
                        empateP8J14.BackgroundColor = Color.Red;
                        visitanteP8J14.BackgroundColor = Color.Red;
                        lbV8J14.BackgroundColor = Color.Red;
                    }// FIN PARTIDO 8

                    // Match 9 is the last row. The summary label is written only after all nine
                    // rows have been processed without an exception.
                    if (r.partido9.Equals("acierto"))
                    {
                        lbL9J14.BackgroundColor = Color.Green;
                        localP9J14.BackgroundColor = Color.Green;
                        empateP9J14.BackgroundColor = Color.Green;
                        visitanteP9J14.BackgroundColor = Color.Green;
                        lbV9J14.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL9J14.BackgroundColor = Color.Red;
                        localP9J14.BackgroundColor = Color.Red;
                        empateP9J14.BackgroundColor = Color.Red;
                        visitanteP9J14.BackgroundColor = Color.Red;
                        lbV9J14.BackgroundColor = Color.Red;
                    }// FIN PARTIDO 9
                    // Built by string concatenation, so null counts appear as empty text. For
                    // example, acierto 7, noacierto 2 and puntos 7 give "Resultado \n Aciertos:
                    // 7\n Fallos: 2\n Puntos: 7", which shows as four lines.
                    lbResultJ14.Text = "Resultado \n Aciertos: " + r.acierto + "\n Fallos: " + r.noacierto + "\n Puntos: " + r.puntos;
                }
            }
            catch {
                // Any exception ends here with one generic long toast. The actual error is not
                // logged or shown, and rows already coloured keep their colours.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Restores the guest's saved picks for matchday 14 into the row images and the per-row
        /// state fields. Like the results loader, it is async void, so callers cannot await it.
        /// </summary>
        async void jornada14_1()
        {
            try
            {
                // Same endpoint as the results request. Only the action field and the HTTP client
                // field differ.
                var url = new Uri(Settings.GROUP);
                var dataString = new FormUrlEncodedContent(
                new[]{
                                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                                    new KeyValuePair<string, string>("idJornada", "14"),
                                    new KeyValuePair<string, string>("room", room.ToString()),
                                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                                    new KeyValuePair<string, string>("loadPoolsInvitado","loadPoolsInvitado"),
                });
                // Uses its own client field, separate from the one in the results loader, so the
                // two requests do not share a client instance.
                var response = await clientLoadPoolsExist.PostAsync(url, dataString);
                // Reads the whole reply body before it is parsed. As in the results loader, the
                // status code is not checked first.
                var result = response.Content.ReadAsStringAsync().Result;
                // A null result or a missing quiniela list makes the foreach throw, which leads to
                // the platform-dependent alert in the catch.
                var pools = JsonConvert.DeserializeObject<LoadPools>(result);
                                
                // Each entry is matched against all nine match ids, and an id outside 141–149
                // changes nothing. Entries can arrive in any order, because the row comes from
                // idPartido rather than from the entry's position.
                foreach (Quiniela q in pools.quiniela)
                {

                    // The ids are the digits 14 followed by the row number, so 141 maps to row 1
                    // and 149 to row 9.
                    if (q.idPartido == 141)
                    {
                        // Exact, case-sensitive string comparison. A value other than the three
                        // known strings leaves the row untouched.
                        if (q.valor == "local")
                        {
                            // Flags are only ever set to true here, never cleared. Calling the
                            // method again keeps any flag set earlier, and two entries for the
                            // same match can leave two images checked.
                            blLP1J14 = true;
                            // The image is swapped by file name. Unchecked images are not reset
                            // here, so whatever Source they had before stays.
                            localP1J14.Source = "Checked.png";
                            // Stores the pick as the same text the server sent. When entries
                            // repeat, the last matching entry wins.
                            selectionP1J14 = "local";
                        }

                        // The three checks are separate ifs rather than else-ifs. Because the
                        // strings differ, at most one of them matches a given entry.
                        if (q.valor == "empate")
                        {
                            blEP1J14 = true;
                            empateP1J14.Source = "Checked.png";
                            selectionP1J14 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP1J14 = true;
                            visitanteP1J14.Source = "Checked.png";
                            selectionP1J14 = "visitante";
                        }
                    }//FIN PARTIDO 1

                    // Row 2 repeats the row-1 logic with its own flags, image and selection field.
                    if (q.idPartido == 142)
                    {
                        if (q.valor == "local")
                        {
                            blLP2J14 = true;
                            localP2J14.Source = "Checked.png";
                            selectionP2J14 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP2J14 = true;
                            empateP2J14.Source = "Checked.png";
                            selectionP2J14 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP2J14 = true;
                            visitanteP2J14.Source = "Checked.png";
                            selectionP2J14 = "visitante";
                        }
                    }//FIN PARTIDO 2

                    // Row 3 works the same way for id 143.
                    if (q.idPartido == 143)
                    {
                        if (q.valor == "local")
                        {
                            blLP3J14 = true;
                            localP3J14.Source = "Checked.png";
                            selectionP3J14 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP3J14 = true;
                            empateP3J14.Source = "Checked.png";
                            selectionP3J14 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP3J14 = true;
                            visitanteP3J14.Source = "Checked.png";
                            selectionP3J14 = "visitante";
                        }
                    }//FIN PARTIDO 3

                    // Row 4 works the same way for id 144.
                    if (q.idPartido == 144)
                    {

                        if (q.valor == "local")
                        {
                            blLP4J14 = true;
                            localP4J14.Source = "Checked.png";
                            selectionP4J14 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP4J14 = true;
                            empateP4J14.Source = "Checked.png";
                            selectionP4J14 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP4J14 = true;
                            visitanteP4J14.Source = "Checked.png";
                            selectionP4J14 = "visitante";
                        }
                    }//FIN PARTIDO 4

                    // Row 5 works the same way for id 145.
                    if (q.idPartido == 145)
                    {

                        if (q.valor == "local")
                        {
                            blLP5J14 = true;
                            localP5J14.Source = "Checked.png";
                            selectionP5J14 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP5J14 = true;
                            empateP5J14.Source = "Checked.png";
                            selectionP5J14 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP5J14 = true;
                            visitanteP5J14.Source = "Checked.png";
                            selectionP5J14 = "visitante";
                        }
                    }//FIN PARTIDO 5

                    // Row 6 works the same way for id 146.
                    if (q.idPartido == 146)
                    {
                        if (q.valor == "local")
                        {
                            blLP6J14 = true;
                            localP6J14.Source = "Checked.png";
                            selectionP6J14 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP6J14 = true;
                            empateP6J14.Source = "Checked.png";
                            selectionP6J14 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP6J14 = true;
                            visitanteP6J14.Source = "Checked.png";
                            selectionP6J14 = "visitante";
                        }
                    }//FIN PARTIDO 6

                    // Row 7 works the same way for id 147.
                    if (q.idPartido == 147)
                    {
                        if (q.valor == "local")
                        {
                            blLP7J14 = true;
                            localP7J14.Source = "Checked.png";
                            selectionP7J14 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP7J14 = true;
                            empateP7J14.Source = "Checked.png";
                            selectionP7J14 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP7J14 = true;
                            visitanteP7J14.Source = "Checked.png";
                            selectionP7J14 = "visitante";
                        }
                    }//FIN PARTIDO 7

                    // Row 8 works the same way for id 148.
                    if (q.idPartido == 148)
                    {
                        if (q.valor == "local")
                        {
                            blLP8J14 = true;
                            localP8J14.Source = "Checked.png";
                            selectionP8J14 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP8J14 = true;
                            empateP8J14.Source = "Checked.png";
                            selectionP8J14 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP8J14 = true;
                            visitanteP8J14.Source = "Checked.png";
                            selectionP8J14 = "visitante";
                        }

                    }//FIN PARTIDO 8

                    // Row 9 works the same way for id 149, the last id this method recognises.
                    if (q.idPartido == 149)
                    {
                        if (q.valor == "local")
                        {
                            blLP9J14 = true;
                            localP9J14.Source = "Checked.png";
                            selectionP9J14 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP9J14 = true;
                            empateP9J14.Source = "Checked.png";
                            selectionP9J14 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP9J14 = true;
                            visitanteP9J14.Source = "Checked.png";
                            selectionP9J14 = "visitante";
                        }

                    }//FIN PARTIDO 9

                }

                
            }
            catch
            {
                // The alert is shown only on Android or iOS. On any other platform the exception
                // is swallowed with no message.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                // Same text as the Android branch. Both go through the IMessage dependency
                // service, which has to be registered on the platform for the toast to appear.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
        }
    }
}
