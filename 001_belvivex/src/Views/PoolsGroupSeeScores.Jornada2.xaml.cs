/*
 * Runs the same two-step load for idJornada 2: jornada2_1 fetches the guest's saved picks and
 * marks rows 1–9 through idPartido 21–29, and jornada2_1_loadResult fetches the scored outcome,
 * colors those rows and fills lbResultJ2. Both post form data to Settings.GROUP with
 * idUsuario_invitado, room and idUsuario_crear from the shared partial class, through
 * clientLoadPoolsExist and clientLoadResult respectively. The picks pass writes image sources, the
 * bl…J2 flags and the selectionP…J2 strings, while the results pass writes only background colors
 * and the label, so neither overwrites the other. Both are async void, so callers start them and
 * never learn whether they succeeded.
 */
using System;
using System.Collections.Generic;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Loads the saved picks for idJornada 2. Flags and selection strings are only ever set
        /// here, never reset, so calling it again does not clear marks left by an earlier call.
        /// </summary>
        async void jornada2_1()
        {
            try
            {
                // Built inside the try, so a null or relative Settings.GROUP raises an exception
                // that ends in the alert instead of escaping the method.
                Uri _url = new Uri(Settings.GROUP);

                // idJornada is sent as the literal "2"; the idPartido tests below expect the
                // server to return ids 21–29 for it, and any other id is ignored.
                var parameters = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "2"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado"),
                });
                // Awaiting here hands control back to the caller and the rest runs when the reply
                // arrives; the status code is not checked before parsing.
                HttpResponseMessage response = await clientLoadPoolsExist.PostAsync(_url, parameters);

                // The body is read by blocking on Result. Invalid JSON throws here, and the JSON
                // literal null makes the next line throw; both end in the catch.
                var listPools = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);
                // Entries are applied one by one in list order; the order matters only when two
                // entries share an idPartido, in which case the later one sets the selection
                // string.
                foreach (var item in listPools.quiniela)
                {
                    // In this section the id is 20 plus the row: 21 drives the P1J2 controls, and
                    // 27 would drive localP7J2, empateP7J2, visitanteP7J2 and selectionP7J2.
                    if (item.idPartido == 21)
                    {
                        // valor is compared with ==, which is ordinal and case-sensitive; "Local"
                        // or a padded string matches none of the three tests and leaves the row
                        // unmarked.
                        if (item.valor == "local")
                        {
                            blLP1J2 = true;
                            localP1J2.Source = "Checked.png";
                            selectionP1J2 = "local";
                        }

                        // Setting Checked.png here does not reset the other two images of the row,
                        // so how many images look checked depends only on what the server
                        // returned.
                        if (item.valor == "empate")
                        {
                            blEP1J2 = true;
                            empateP1J2.Source = "Checked.png";
                            selectionP1J2 = "empate";
                        }

                        // selectionP1J2 ends up holding the last of the three strings that matched
                        // for id 21.
                        if (item.valor == "visitante")
                        {
                            blVP1J2 = true;
                            visitanteP1J2.Source = "Checked.png";
                            selectionP1J2 = "visitante";
                        }
                    }

                    // Id 22 maps to row 2; each id block reads only item, so the nine blocks are
                    // independent of each other.
                    if (item.idPartido == 22)
                    {
                        if (item.valor == "local")
                        {
                            blLP2J2 = true;
                            localP2J2.Source = "Checked.png";
                            selectionP2J2 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP2J2 = true;
                            empateP2J2.Source = "Checked.png";
                            selectionP2J2 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP2J2 = true;
                            visitanteP2J2.Source = "Checked.png";
                            selectionP2J2 = "visitante";
                        }
                    }

                    if (item.idPartido == 23)
                    {
                        if (item.valor == "local")
                        {
                            blLP3J2 = true;
                            localP3J2.Source = "Checked.png";
                            selectionP3J2 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP3J2 = true;
                            empateP3J2.Source = "Checked.png";
                            selectionP3J2 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP3J2 = true;
                            visitanteP3J2.Source = "Checked.png";
                            selectionP3J2 = "visitante";
                        }
                    }

                    // Id 24 maps to row 4: an entry {idPartido 24, valor "visitante"} sets
                    // blVP4J2, checks visitanteP4J2 and stores "visitante" in selectionP4J2.
                    if (item.idPartido == 24)
                    {
                        if (item.valor == "local")
                        {
                            blLP4J2 = true;
                            localP4J2.Source = "Checked.png";
                            selectionP4J2 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP4J2 = true;
                            empateP4J2.Source = "Checked.png";
                            selectionP4J2 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP4J2 = true;
                            visitanteP4J2.Source = "Checked.png";
                            selectionP4J2 = "visitante";
                        }
                    }

                    if (item.idPartido == 25)
                    {
                        if (item.valor == "local")
                        {
                            blLP5J2 = true;
                            localP5J2.Source = "Checked.png";
                            selectionP5J2 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP5J2 = true;
                            empateP5J2.Source = "Checked.png";
                            selectionP5J2 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP5J2 = true;
                            visitanteP5J2.Source = "Checked.png";
                            selectionP5J2 = "visitante";
                        }
                    }

                    if (item.idPartido == 26)
                    {
                        if (item.valor == "local")
                        {
                            blLP6J2 = true;
                            localP6J2.Source = "Checked.png";
                            selectionP6J2 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP6J2 = true;
                            empateP6J2.Source = "Checked.png";
                            selectionP6J2 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP6J2 = true;
                            visitanteP6J2.Source = "Checked.png";
                            selectionP6J2 = "visitante";
                        }
                    }

                    if (item.idPartido == 27)
                    {
                        if (item.valor == "local")
                        {
                            blLP7J2 = true;
                            localP7J2.Source = "Checked.png";
                            selectionP7J2 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP7J2 = true;
                            empateP7J2.Source = "Checked.png";
                            selectionP7J2 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP7J2 = true;
                            visitanteP7J2.Source = "Checked.png";
                            selectionP7J2 = "visitante";
                        }
                    }

                    if (item.idPartido == 28)
                    {
                        if (item.valor == "local")
                        {
                            blLP8J2 = true;
                            localP8J2.Source = "Checked.png";
                            selectionP8J2 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP8J2 = true;
                            empateP8J2.Source = "Checked.png";
                            selectionP8J2 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP8J2 = true;
                            visitanteP8J2.Source = "Checked.png";
                            selectionP8J2 = "visitante";
                        }
                    }

                    // 29 is the highest id handled; an entry with 20 or 30 falls through every
                    // block.
                    if (item.idPartido == 29)
                    {
                        if (item.valor == "local")
                        {
                            blLP9J2 = true;
                            localP9J2.Source = "Checked.png";
                            selectionP9J2 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP9J2 = true;
                            empateP9J2.Source = "Checked.png";
                            selectionP9J2 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP9J2 = true;
                            visitanteP9J2.Source = "Checked.png";
                            selectionP9J2 = "visitante";
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in building the request, fetching, parsing or marking ends here, and
                // marks applied before the failure remain. The alert is the same on Android and
                // iOS, and no alert appears on other platforms.
                if (Device.OS == TargetPlatform.Android)
                {
                    // Requires an IMessage implementation registered with DependencyService for
                    // the running platform.
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
        }

        /// <summary>
        /// Loads the scored outcome for idJornada 2. It only sets BackgroundColor and
        /// lbResultJ2.Text, so it can run before or after jornada2_1 without disturbing the
        /// Checked.png marks.
        /// </summary>
        async void jornada2_1_loadResult()
        {
            try
            {
                Uri _url = new Uri(Settings.GROUP);

                // Same five fields as jornada2_1 except for the final flag, loadResultInvitado,
                // which asks for results instead of picks.
                var parameters = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "2"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado"),
                });
                // Goes through clientLoadResult, while the picks request uses
                // clientLoadPoolsExist, so the two loads do not share a client object.
                HttpResponseMessage response = await clientLoadResult.PostAsync(_url, parameters);


                // Same parse path as the picks: the body is read by blocking on Result, and
                // invalid or null JSON ends in the catch.
                var listResults = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);
                // Every entry repaints all nine rows and rewrites the label, so only the last
                // entry's values stay on screen; an empty list leaves the previous colors and text
                // untouched.
                foreach (var item in listResults.resultado)
                {
                    // Row 1 turns green only when partido1 equals "acierto" exactly (ordinal,
                    // case-sensitive). Any other string paints red, and a null partido1 throws
                    // NullReferenceException and jumps to the catch.
                    if (item.partido1.Equals("acierto"))
                    {
                        // Both labels and all three pick images of the row get the same color, so
                        // the row shows a single outcome whichever image was checked.
                        lbL1J2.BackgroundColor = Color.Green;
                        localP1J2.BackgroundColor = Color.Green;
                        empateP1J2.BackgroundColor = Color.Green;
                        visitanteP1J2.BackgroundColor = Color.Green;
                        lbV1J2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        // There is no third color, so every value other than "acierto" looks the
                        // same on screen.
                        lbL1J2.BackgroundColor = Color.Red;
                        localP1J2.BackgroundColor = Color.Red;
                        empateP1J2.BackgroundColor = Color.Red;
                        visitanteP1J2.BackgroundColor = Color.Red;
                        lbV1J2.BackgroundColor = Color.Red;
                    }

                    // The number in each partidoN field names its row: partido2 drives lbL2J2
                    // through lbV2J2, and so on up to partido9 for row 9.
                    if (item.partido2.Equals("acierto"))
                    {
                        lbL2J2.BackgroundColor = Color.Green;
                        localP2J2.BackgroundColor = Color.Green;
                        empateP2J2.BackgroundColor = Color.Green;
                        visitanteP2J2.BackgroundColor = Color.Green;
                        lbV2J2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL2J2.BackgroundColor = Color.Red;
                        localP2J2.BackgroundColor = Color.Red;
                        empateP2J2.BackgroundColor = Color.Red;
                        visitanteP2J2.BackgroundColor = Color.Red;
                        lbV2J2.BackgroundColor = Color.Red;
                    }

                    if (item.partido3.Equals("acierto"))
                    {
                        lbL3J2.BackgroundColor = Color.Green;
                        localP3J2.BackgroundColor = Color.Green;
                        empateP3J2.BackgroundColor = Color.Green;
                        visitanteP3J2.BackgroundColor = Color.Green;
                        lbV3J2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL3J2.BackgroundColor = Color.Red;
                        localP3J2.BackgroundColor = Color.Red;
                        empateP3J2.BackgroundColor = Color.Red;
                        visitanteP3J2.BackgroundColor = Color.Red;
                        lbV3J2.BackgroundColor = Color.Red;
                    }

                    if (item.partido4.Equals("acierto"))
                    {
                        lbL4J2.BackgroundColor = Color.Green;
                        localP4J2.BackgroundColor = Color.Green;
                        empateP4J2.BackgroundColor = Color.Green;
                        visitanteP4J2.BackgroundColor = Color.Green;
                        lbV4J2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL4J2.BackgroundColor = Color.Red;
                        localP4J2.BackgroundColor = Color.Red;
                        empateP4J2.BackgroundColor = Color.Red;
                        visitanteP4J2.BackgroundColor = Color.Red;
                        lbV4J2.BackgroundColor = Color.Red;
                    }

                    // Rows are evaluated in order 1 to 9. If partido5 is null, rows 1–4 keep their
                    // new colors, rows 5–9 keep whatever they showed before, and the label is not
                    // updated.
                    if (item.partido5.Equals("acierto"))
                    {
                        lbL5J2.BackgroundColor = Color.Green;
                        localP5J2.BackgroundColor = Color.Green;
                        empateP5J2.BackgroundColor = Color.Green;
                        visitanteP5J2.BackgroundColor = Color.Green;
                        lbV5J2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL5J2.BackgroundColor = Color.Red;
                        localP5J2.BackgroundColor = Color.Red;
                        empateP5J2.BackgroundColor = Color.Red;
                        visitanteP5J2.BackgroundColor = Color.Red;
                        lbV5J2.BackgroundColor = Color.Red;
                    }

                    if (item.partido6.Equals("acierto"))
                    {
                        lbL6J2.BackgroundColor = Color.Green;
                        localP6J2.BackgroundColor = Color.Green;
                        empateP6J2.BackgroundColor = Color.Green;
                        visitanteP6J2.BackgroundColor = Color.Green;
                        lbV6J2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL6J2.BackgroundColor = Color.Red;
                        localP6J2.BackgroundColor = Color.Red;
                        empateP6J2.BackgroundColor = Color.Red;
                        visitanteP6J2.BackgroundColor = Color.Red;
                        lbV6J2.BackgroundColor = Color.Red;
                    }

                    if (item.partido7.Equals("acierto"))
                    {
                        lbL7J2.BackgroundColor = Color.Green;
                        localP7J2.BackgroundColor = Color.Green;
                        empateP7J2.BackgroundColor = Color.Green;
                        visitanteP7J2.BackgroundColor = Color.Green;
                        lbV7J2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL7J2.BackgroundColor = Color.Red;
                        localP7J2.BackgroundColor = Color.Red;
                        empateP7J2.BackgroundColor = Color.Red;
                        visitanteP7J2.BackgroundColor = Color.Red;
                        lbV7J2.BackgroundColor = Color.Red;
                    }

                    if (item.partido8.Equals("acierto"))
                    {
                        lbL8J2.BackgroundColor = Color.Green;
                        localP8J2.BackgroundColor = Color.Green;
                        empateP8J2.BackgroundColor = Color.Green;
                        visitanteP8J2.BackgroundColor = Color.Green;
                        lbV8J2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL8J2.BackgroundColor = Color.Red;
                        localP8J2.BackgroundColor = Color.Red;
                        empateP8J2.BackgroundColor = Color.Red;
                        visitanteP8J2.BackgroundColor = Color.Red;
                        lbV8J2.BackgroundColor = Color.Red;
                    }

                    // This is the last row; the label for the same entry is written right after
                    // it.
                    if (item.partido9.Equals("acierto"))
                    {
                        lbL9J2.BackgroundColor = Color.Green;
                        localP9J2.BackgroundColor = Color.Green;
                        empateP9J2.BackgroundColor = Color.Green;
                        visitanteP9J2.BackgroundColor = Color.Green;
                        lbV9J2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL9J2.BackgroundColor = Color.Red;
                        localP9J2.BackgroundColor = Color.Red;
                        empateP9J2.BackgroundColor = Color.Red;
                        visitanteP9J2.BackgroundColor = Color.Red;
                        lbV9J2.BackgroundColor = Color.Red;
                    }

                    // Built by concatenation with "\n" breaks: acierto 7, noacierto 2 and puntos 7
                    // give the lines "Resultado ", " Aciertos: 7", " Fallos: 2", " Puntos: 7".
                    // Null fields render as empty text, and the totals are the server's, not
                    // counts of the colors painted above.
                    lbResultJ2.Text = "Resultado \n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto + "\n Puntos: " + item.puntos;
                }
            }
            catch (Exception)
            {
                // Unlike jornada2_1, this catch has no platform test, so the alert is requested on
                // every platform; it still needs an IMessage implementation registered with
                // DependencyService.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
