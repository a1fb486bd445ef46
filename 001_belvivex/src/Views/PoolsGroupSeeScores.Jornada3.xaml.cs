/*
 * Restores a guest's saved picks for round 3 of a group pool and shows how each of its nine
 * matches scored, as another part of the same page class. jornada3_1 posts the guest, creator and
 * room ids with idJornada "3" to Settings.GROUP, reads LoadPools and marks each chosen option
 * through the round-3 flags, images and selection fields. jornada3_1_loadResult sends the same ids
 * with the result marker, reads LoadResults, and colours each row and the totals label. Both post
 * through the clientLoadPoolsExist and clientLoadResult fields that the round-20 methods also use.
 * Both report failures only as a toast on Android or iOS.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using belvivex.Models;
using belvivex.Controllers;
using XFPagedCarouselView;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// It is public, so other members of the page can start it, but async void gives them no
        /// task to await: it returns at the first await and finishes later. The ids come from the
        /// same fields the round-20 code reads, so they must be set before either round loads.
        /// </summary>
        public async void jornada3_1()
        {
            // The request, the parse and the loop all sit inside this try with a bare catch. Any
            // failure, including an empty reply that parses to null, therefore ends in the toast.
            try
            {
                // new Uri throws when Settings.GROUP is not an absolute URI, and the catch below
                // reports that like any other failure.
                Uri url = new Uri(Settings.GROUP);
                // These are the same five fields as the round-20 request, with idJornada set to
                // "3". The final pair, whose key equals its value, is all that separates this
                // request from the result request further down.
                var dataPoolsExist = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "3"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                });
                // clientLoadPoolsExist is the same field the round-20 LoadPoolsExist posts
                // through, so both rounds share whatever client it holds.
                var responseDataPoolsExist = await clientLoadPoolsExist.PostAsync(url, dataPoolsExist);
                // The body is read with .Result. PostAsync by default has already buffered it, so
                // this waits on content in memory rather than on the network.
                var jsonDataPoolsExist = responseDataPoolsExist.Content.ReadAsStringAsync().Result;
                // A body that is empty parses to null and fails at the foreach below. A body that
                // is not LoadPools JSON throws here. The status code is never examined before this
                // point.
                var loadPoolsExist = JsonConvert.DeserializeObject<LoadPools>(jsonDataPoolsExist);

                // Records are handled in list order. A repeated match id overwrites its selection
                // string while the earlier flag and image stay on, and an empty list leaves the
                // page untouched.
                foreach (Quiniela qi in loadPoolsExist.quiniela)
                {

                    // Partido 1 Jornada 3
                    if (qi.idPartido.Equals(31))
                    {
                        // The id tests map 31 to 39 in order to the P1 to P9 controls of round 3,
                        // and any other id marks nothing. Example: idPartido 35 with valor
                        // "visitante" sets blVP5J3, shows Checked.png on visitanteP5J3 and stores
                        // "visitante" in selectionP5J3.
                        if (qi.valor == "local")
                        {
                            blLP1J3 = true;
                            localP1J3.Source = "Checked.png";
                            selectionP1J3 = "local";
                        }
                        // The three checks are independent ifs, but valor can equal only one
                        // literal, so at most one option is marked per record. Because the
                        // comparison is exact and case-sensitive, "Empate" or a null valor marks
                        // none and does not throw.
                        if (qi.valor == "empate")
                        {
                            blEP1J3 = true;
                            empateP1J3.Source = "Checked.png";
                            selectionP1J3 = "empate";
                        }
                        if (qi.valor == "visitante")
                        {
                            blVP1J3 = true;
                            visitanteP1J3.Source = "Checked.png";
                            selectionP1J3 = "visitante";
                        }
                    }

                    // Partido 2 Jornada 3
                    if (qi.idPartido.Equals(32))
                    {
                        if (qi.valor == "local")
                        {
                            // The flag, image source and selection string are set together so that
                            // they describe one pick. Any edit to a branch should keep all three
                            // in step.
                            blLP2J3 = true;
                            localP2J3.Source = "Checked.png";
                            selectionP2J3 = "local";
                        }
                        if (qi.valor == "empate")
                        {
                            blEP2J3 = true;
                            empateP2J3.Source = "Checked.png";
                            selectionP2J3 = "empate";
                        }
                        if (qi.valor == "visitante")
                        {
                            blVP2J3 = true;
                            visitanteP2J3.Source = "Checked.png";
                            selectionP2J3 = "visitante";
                        }
                    }

                    // Partido 3 Jornada 3
                    if (qi.idPartido.Equals(33))
                    {
                        if (qi.valor == "local")
                        {
                            blLP3J3 = true;
                            localP3J3.Source = "Checked.png";
                            selectionP3J3 = "local";
                        }
                        if (qi.valor == "empate")
                        {
                            blEP3J3 = true;
                            empateP3J3.Source = "Checked.png";
                            selectionP3J3 = "empate";
                        }
                        if (qi.valor == "visitante")
                        {
                            blVP3J3 = true;
                            visitanteP3J3.Source = "Checked.png";
                            selectionP3J3 = "visitante";
                        }
                    }

                    // Partido 4 Jornada 3
                    if (qi.idPartido.Equals(34))
                    {
                        // Each id test is a plain if, so every record is checked against all nine
                        // constants, and only the block whose constant matches runs.
                        if (qi.valor == "local")
                        {
                            blLP4J3 = true;
                            localP4J3.Source = "Checked.png";
                            selectionP4J3 = "local";
                        }
                        if (qi.valor == "empate")
                        {
                            blEP4J3 = true;
                            empateP4J3.Source = "Checked.png";
                            selectionP4J3 = "empate";
                        }
                        if (qi.valor == "visitante")
                        {
                            blVP4J3 = true;
                            visitanteP4J3.Source = "Checked.png";
                            selectionP4J3 = "visitante";
                        }
                    }

                    // Partido 5 Jornada 3
                    if (qi.idPartido.Equals(35))
                    {
                        if (qi.valor == "local")
                        {
                            blLP5J3 = true;
                            localP5J3.Source = "Checked.png";
                            selectionP5J3 = "local";
                        }
                        if (qi.valor == "empate")
                        {
                            blEP5J3 = true;
                            empateP5J3.Source = "Checked.png";
                            selectionP5J3 = "empate";
                        }
                        if (qi.valor == "visitante")
                        {
                            blVP5J3 = true;
                            visitanteP5J3.Source = "Checked.png";
                            selectionP5J3 = "visitante";
                        }
                    }

                    // Partido 6 Jornada 3
                    if (qi.idPartido.Equals(36))
                    {
                        if (qi.valor == "local")
                        {
                            blLP6J3 = true;
                            localP6J3.Source = "Checked.png";
                            selectionP6J3 = "local";
                        }
                        if (qi.valor == "empate")
                        {
                            blEP6J3 = true;
                            empateP6J3.Source = "Checked.png";
                            selectionP6J3 = "empate";
                        }
                        if (qi.valor == "visitante")
                        {
                            blVP6J3 = true;
                            visitanteP6J3.Source = "Checked.png";
                            selectionP6J3 = "visitante";
                        }
                    }

                    // Partido 7 Jornada 3
                    if (qi.idPartido.Equals(37))
                    {
                        if (qi.valor == "local")
                        {
                            blLP7J3 = true;
                            localP7J3.Source = "Checked.png";
                            selectionP7J3 = "local";
                        }
                        if (qi.valor == "empate")
                        {
                            blEP7J3 = true;
                            empateP7J3.Source = "Checked.png";
                            selectionP7J3 = "empate";
                        }
                        if (qi.valor == "visitante")
                        {
                            blVP7J3 = true;
                            visitanteP7J3.Source = "Checked.png";
                            selectionP7J3 = "visitante";
                        }
                    }

                    // Partido 8 Jornada 3
                    if (qi.idPartido.Equals(38))
                    {
                        if (qi.valor == "local")
                        {
                            blLP8J3 = true;
                            localP8J3.Source = "Checked.png";
                            selectionP8J3 = "local";
                        }
                        if (qi.valor == "empate")
                        {
                            blEP8J3 = true;
                            empateP8J3.Source = "Checked.png";
                            selectionP8J3 = "empate";
                        }
                        if (qi.valor == "visitante")
                        {
                            blVP8J3 = true;
                            visitanteP8J3.Source = "Checked.png";
                            selectionP8J3 = "visitante";
                        }
                    }

                    // Partido 9 Jornada 3
                    if (qi.idPartido.Equals(39))
                    {
                        // 39 is the highest id handled, so no more than nine matches of round 3
                        // are restored.
                        if (qi.valor == "local")
                        {
                            blLP9J3 = true;
                            localP9J3.Source = "Checked.png";
                            selectionP9J3 = "local";
                        }
                        if (qi.valor == "empate")
                        {
                            blEP9J3 = true;
                            empateP9J3.Source = "Checked.png";
                            selectionP9J3 = "empate";
                        }
                        if (qi.valor == "visitante")
                        {
                            blVP9J3 = true;
                            visitanteP9J3.Source = "Checked.png";
                            selectionP9J3 = "visitante";
                        }
                    }

                }

            }
            catch
            {
                // These are the same platform branches as the round-20 picks: both show the same
                // long toast, and on any other platform the failure passes without a message.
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

        /// <summary>
        /// Colours round 3's nine match rows by outcome and writes the totals into lbResultJ3. It
        /// does not depend on jornada3_1. The two can finish in either order, because one sets the
        /// images' Source and this one only sets BackgroundColor on the shared controls.
        /// </summary>
        public async void jornada3_1_loadResult()
        {
            // As above, the whole sequence is guarded, so a null resultado list or a null field
            // ends in the catch instead of escaping the async void method.
            try
            {
                Uri url = new Uri(Settings.GROUP);
                // This is identical to the picks request except for the loadResultInvitado marker
                // in the last pair.
                var dataResult = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "3"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                });
                // Posts through clientLoadResult, the same field the round-20 LoadResult uses.
                var responseDataResult = await clientLoadResult.PostAsync(url, dataResult);
                var jsonDataResult = responseDataResult.Content.ReadAsStringAsync().Result;
                // An empty body parses to null and fails at the foreach, while JSON that does not
                // match LoadResults throws here. Either way the catch reports it.
                var loadResult = JsonConvert.DeserializeObject<LoadResults>(jsonDataResult);

                // Each Resultado holds one outcome per match, partido1 to partido9, plus the
                // acierto, noacierto and puntos totals. Every pass repaints all rows and rewrites
                // the label, so the last entry wins and an empty list changes nothing.
                foreach (Resultado ri in loadResult.resultado)
                {
                    // Only the exact string "acierto" paints the row green, and every other value
                    // paints it red. Equals is called on the field, so a null partido1 throws and
                    // leaves every later row unpainted.
                    if (ri.partido1.Equals("acierto"))
                    {
                        // All five controls of the row share one colour, so the row shows the
                        // match's outcome no matter which option was picked.
                        lbL1J3.BackgroundColor = Color.Green;
                        localP1J3.BackgroundColor = Color.Green;
                        empateP1J3.BackgroundColor = Color.Green;
                        visitanteP1J3.BackgroundColor = Color.Green;
                        lbV1J3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL1J3.BackgroundColor = Color.Red;
                        localP1J3.BackgroundColor = Color.Red;
                        empateP1J3.BackgroundColor = Color.Red;
                        visitanteP1J3.BackgroundColor = Color.Red;
                        lbV1J3.BackgroundColor = Color.Red;
                    }
                    // Each match is judged on its own. Example: partido1 "acierto" with partido2
                    // holding any other string gives a green first row and a red second row.
                    if (ri.partido2.Equals("acierto"))
                    {
                        lbL2J3.BackgroundColor = Color.Green;
                        localP2J3.BackgroundColor = Color.Green;
                        empateP2J3.BackgroundColor = Color.Green;
                        visitanteP2J3.BackgroundColor = Color.Green;
                        lbV2J3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL2J3.BackgroundColor = Color.Red;
                        localP2J3.BackgroundColor = Color.Red;
                        empateP2J3.BackgroundColor = Color.Red;
                        visitanteP2J3.BackgroundColor = Color.Red;
                        lbV2J3.BackgroundColor = Color.Red;
                    }
                    if (ri.partido3.Equals("acierto"))
                    {
                        lbL3J3.BackgroundColor = Color.Green;
                        localP3J3.BackgroundColor = Color.Green;
                        empateP3J3.BackgroundColor = Color.Green;
                        visitanteP3J3.BackgroundColor = Color.Green;
                        lbV3J3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL3J3.BackgroundColor = Color.Red;
                        localP3J3.BackgroundColor = Color.Red;
                        empateP3J3.BackgroundColor = Color.Red;
                        visitanteP3J3.BackgroundColor = Color.Red;
                        lbV3J3.BackgroundColor = Color.Red;
                    }
                    if (ri.partido4.Equals("acierto"))
                    {
                        lbL4J3.BackgroundColor = Color.Green;
                        localP4J3.BackgroundColor = Color.Green;
                        empateP4J3.BackgroundColor = Color.Green;
                        visitanteP4J3.BackgroundColor = Color.Green;
                        lbV4J3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL4J3.BackgroundColor = Color.Red;
                        localP4J3.BackgroundColor = Color.Red;
                        empateP4J3.BackgroundColor = Color.Red;
                        visitanteP4J3.BackgroundColor = Color.Red;
                        lbV4J3.BackgroundColor = Color.Red;
                    }
                    // Painting runs in match order. A null partido5 leaves rows 1 to 4 in their
                    // new colours while rows 5 to 9 keep what they had.
                    if (ri.partido5.Equals("acierto"))
                    {
                        lbL5J3.BackgroundColor = Color.Green;
                        localP5J3.BackgroundColor = Color.Green;
                        empateP5J3.BackgroundColor = Color.Green;
                        visitanteP5J3.BackgroundColor = Color.Green;
                        lbV5J3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL5J3.BackgroundColor = Color.Red;
                        localP5J3.BackgroundColor = Color.Red;
                        empateP5J3.BackgroundColor = Color.Red;
                        visitanteP5J3.BackgroundColor = Color.Red;
                        lbV5J3.BackgroundColor = Color.Red;
                    }
                    if (ri.partido6.Equals("acierto"))
                    {
                        lbL6J3.BackgroundColor = Color.Green;
                        localP6J3.BackgroundColor = Color.Green;
                        empateP6J3.BackgroundColor = Color.Green;
                        visitanteP6J3.BackgroundColor = Color.Green;
                        lbV6J3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL6J3.BackgroundColor = Color.Red;
                        localP6J3.BackgroundColor = Color.Red;
                        empateP6J3.BackgroundColor = Color.Red;
                        visitanteP6J3.BackgroundColor = Color.Red;
                        lbV6J3.BackgroundColor = Color.Red;
                    }
                    // Only the colour changes here. The Checked.png marks set by jornada3_1 stay,
                    // so a green or red row still shows which option was picked.
                    if (ri.partido7.Equals("acierto"))
                    {
                        lbL7J3.BackgroundColor = Color.Green;
                        localP7J3.BackgroundColor = Color.Green;
                        empateP7J3.BackgroundColor = Color.Green;
                        visitanteP7J3.BackgroundColor = Color.Green;
                        lbV7J3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL7J3.BackgroundColor = Color.Red;
                        localP7J3.BackgroundColor = Color.Red;
                        empateP7J3.BackgroundColor = Color.Red;
                        visitanteP7J3.BackgroundColor = Color.Red;
                        lbV7J3.BackgroundColor = Color.Red;
                    }
                    if (ri.partido8.Equals("acierto"))
                    {
                        lbL8J3.BackgroundColor = Color.Green;
                        localP8J3.BackgroundColor = Color.Green;
                        empateP8J3.BackgroundColor = Color.Green;
                        visitanteP8J3.BackgroundColor = Color.Green;
                        lbV8J3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL8J3.BackgroundColor = Color.Red;
                        localP8J3.BackgroundColor = Color.Red;
                        empateP8J3.BackgroundColor = Color.Red;
                        visitanteP8J3.BackgroundColor = Color.Red;
                        lbV8J3.BackgroundColor = Color.Red;
                    }
                    // partido9 is the last outcome field read, so this code colours no more than
                    // nine rows per round.
                    if (ri.partido9.Equals("acierto"))
                    {
                        lbL9J3.BackgroundColor = Color.Green;
                        localP9J3.BackgroundColor = Color.Green;
                        empateP9J3.BackgroundColor = Color.Green;
                        visitanteP9J3.BackgroundColor = Color.Green;
                        lbV9J3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL9J3.BackgroundColor = Color.Red;
                        localP9J3.BackgroundColor = Color.Red;
                        empateP9J3.BackgroundColor = Color.Red;
                        visitanteP9J3.BackgroundColor = Color.Red;
                        lbV9J3.BackgroundColor = Color.Red;
                    }
                    // The summary is plain concatenation with \n breaks, and a null total appears
                    // as nothing. Example: acierto 7, noacierto 2 and puntos 14 give four lines:
                    // "Resultado ", " Aciertos: 7", " Fallos: 2" and " Puntos: 14".
                    lbResultJ3.Text = "Resultado \n Aciertos: " + ri.acierto + "\n Fallos: " + ri.noacierto + "\n Puntos: " + ri.puntos;
                }

            }
            catch
            {
                // Unlike the round-20 LoadResult, this catch checks Device.OS, so the toast
                // appears only on Android or iOS.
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
