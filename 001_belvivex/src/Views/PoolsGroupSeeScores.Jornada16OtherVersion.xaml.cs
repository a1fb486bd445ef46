/*
 * Restores and scores one user's pool picks for round 16 on a grouped pools page. Both methods
 * post the same identifying fields (invited user, room, creating user) to Settings.GROUP, with the
 * fixed round "16" and an action key, and read a JSON reply with Newtonsoft. loadPoolsExist marks
 * each of nine matches with the saved pick by setting the page's flag, selection string and
 * checked image. loadResult colors each match row green or red from the server's verdict and
 * writes a summary of hits, misses and points. The two write different properties (image Source
 * versus BackgroundColor), so calling them in either order gives the same screen. Both are async
 * void, so callers cannot await them or observe their failures; each catches errors itself.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Com.OneSignal;
using belvivex.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Fetches the saved picks and reflects them in the page state. Each quiniela item carries
        /// a match id and a pick; match ids are 160 plus the match number. For example, {idPartido:
        /// 165, valor: "empate"} sets blEP5J16 to true, points empateP5J16 at Checked.png and
        /// stores "empate" in selectionP5J16. Ids outside 161–169, or picks other than "local",
        /// "empate" and "visitante", change nothing. The method only sets flags and checked images
        /// and never resets them, so unchecking an option is left to other code.
        /// </summary>
        private async void loadPoolsExist()
        {
            // Any failure inside, such as a network error, a reply that is not valid JSON, or a
            // null list, falls to the catch below and shows an alert instead of crashing the page.
            try
            {
                // The endpoint is the same for both methods; the server tells the two requests
                // apart only by the action key in the form body.
                var uri = new Uri(Settings.GROUP);

                // The round is sent as the literal "16", so this method reads round 16 only. The
                // last pair, whose key and value are both loadPoolsInvitado, names the operation
                // the server should run.
                var formContent = new FormUrlEncodedContent(new[]{
                                new KeyValuePair<string, string>("idUsuario_invitado",idUsuario_invitado.ToString()),
                                new KeyValuePair<string, string>("idJornada","16"),
                                new KeyValuePair<string, string>("room",room.ToString()),
                                new KeyValuePair<string, string>("idUsuario_crear",idUsuario_crear.ToString()),
                                new KeyValuePair<string, string>("loadPoolsInvitado","loadPoolsInvitado"),
                            });

                // The reply's status code is not checked. An error page or an empty body only
                // fails later, when the JSON is parsed, and then goes to the catch.
                var response = await clientLoadPoolsExist.PostAsync(uri, formContent);

                // HttpClient buffers the whole body by default before PostAsync completes, so
                // .Result here waits on content that is already read. A null reply or a reply
                // without quiniela makes the loop below throw into the catch.
                var resultado = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);

                // Items are handled one by one with no de-duplication. If two items name the same
                // match with different picks, both images end up checked, and the selection string
                // keeps whichever pick came last.
                foreach (var item in resultado.quiniela)
                {

                    //------------------------PARTIDO 1-----------------------------
                    if (item.idPartido == 161)
                    {
                        // The three tests are separate ifs, not else-ifs. This is harmless because
                        // one value can equal only one of the three strings.
                        if (item.valor == "local")
                        {
                            // Sets three things together: the flag that marks the option as
                            // chosen, the checked image and the stored selection. Code that reads
                            // the pick for match 1 depends on all three being set.
                            blLP1J16 = true;
                            localP1J16.Source = "Checked.png";
                            selectionP1J16 = "local";
                        }
                        // A draw pick marks the middle option of the row the same way.
                        if (item.valor == "empate")
                        {
                            blEP1J16 = true;
                            empateP1J16.Source = "Checked.png";
                            selectionP1J16 = "empate";
                        }
                        // An away pick marks the right-hand option of the row.
                        if (item.valor == "visitante")
                        {
                            blVP1J16 = true;
                            visitanteP1J16.Source = "Checked.png";
                            selectionP1J16 = "visitante";
                        }
                    }
                    //------------------------PARTIDO 1-----------------------------
                    //------------------------PARTIDO 2-----------------------------
                    if (item.idPartido == 162)
                    {
                        // Match 2 repeats the pattern of match 1, using the P2J16 flags, images
                        // and selection.
                        if (item.valor == "local")
                        {
                            blLP2J16 = true;
                            localP2J16.Source = "Checked.png";
                            selectionP2J16 = "local";
                        }

                        // Draw for match 2; same three assignments as in match 1.
                        if (item.valor == "empate")
                        {
                            blEP2J16 = true; 
                            empateP2J16.Source = "Checked.png";
                            selectionP2J16 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP2J16 = true;
                            visitanteP2J16.Source = "Checked.png";
                            selectionP2J16 = "visitante";
                        }
                    }
                    //------------------------PARTIDO 2-----------------------------
                    //------------------------PARTIDO 3-----------------------------
                    if (item.idPartido == 163)
                    {
                        // Matches 3 to 9 repeat the same block. Only the numeral in the member
                        // names and the match id change, from 163 up to 169.
                        if (item.valor == "local")
                        {
                            blLP3J16 = true;
                            localP3J16.Source = "Checked.png";
                            selectionP3J16 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP3J16 = true;
                            empateP3J16.Source = "Checked.png";
                            selectionP3J16 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP3J16 = true;
                            visitanteP3J16.Source = "Checked.png";
                            selectionP3J16 = "visitante";
                        }
                    }
                    //------------------------PARTIDO 3-----------------------------
                    //------------------------PARTIDO 4-----------------------------
                    if (item.idPartido == 164)
                    {
                        // Match 4 (id 164): home pick.
                        if (item.valor == "local")
                        {
                            blLP4J16 = true;
                            localP4J16.Source = "Checked.png";
                            selectionP4J16 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP4J16 = true;
                            empateP4J16.Source = "Checked.png";
                            selectionP4J16 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP4J16 = true;
                            visitanteP4J16.Source = "Checked.png";
                            selectionP4J16 = "visitante";
                        }
                    }
                    //------------------------PARTIDO 4-----------------------------
                    //------------------------PARTIDO 5-----------------------------
                    if (item.idPartido == 165)
                    {
                        // Match 5 (id 165): this is the block the draw example above goes through.
                        if (item.valor == "local")
                        {
                            blLP5J16 = true;
                            localP5J16.Source = "Checked.png";
                            selectionP5J16 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP5J16 = true;
                            empateP5J16.Source = "Checked.png";
                            selectionP5J16 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP5J16 = true;
                            visitanteP5J16.Source = "Checked.png";
                            selectionP5J16 = "visitante";
                        }
                    }
                    //------------------------PARTIDO 5-----------------------------
                    //------------------------PARTIDO 6-----------------------------
                    if (item.idPartido == 166)
                    {
                        // Match 6 (id 166): home pick.
                        if (item.valor == "local")
                        {
                            blLP6J16 = true;
                            localP6J16.Source = "Checked.png";
                            selectionP6J16 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP6J16 = true;
                            empateP6J16.Source = "Checked.png";
                            selectionP6J16 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP6J16 = true;
                            visitanteP6J16.Source = "Checked.png";
                            selectionP6J16 = "visitante";
                        }
                    }
                    //------------------------PARTIDO 6-----------------------------
                    //------------------------PARTIDO 7-----------------------------
                    if (item.idPartido == 167)
                    {
                        // Match 7 (id 167): home pick.
                        if (item.valor == "local")
                        {
                            blLP7J16 = true;
                            localP7J16.Source = "Checked.png";
                            selectionP7J16 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP7J16 = true;
                            empateP7J16.Source = "Checked.png";
                            selectionP7J16 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP7J16 = true;
                            visitanteP7J16.Source = "Checked.png";
                            selectionP7J16 = "visitante";
                        }
                    }
                    //------------------------PARTIDO 7-----------------------------
                    //------------------------PARTIDO 8-----------------------------
                    if (item.idPartido == 168)
                    {
                        // Match 8 (id 168): home pick.
                        if (item.valor == "local")
                        {
                            blLP8J16 = true;
                            localP8J16.Source = "Checked.png";
                            selectionP8J16 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP8J16 = true;
                            empateP8J16.Source = "Checked.png";
                            selectionP8J16 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP8J16 = true;
                            visitanteP8J16.Source = "Checked.png";
                            selectionP8J16 = "visitante";
                        }
                    }
                    //------------------------PARTIDO 8-----------------------------
                    //------------------------PARTIDO 9-----------------------------
                    if (item.idPartido == 169)
                    {
                        // Match 9 (id 169) is the last one handled; any higher id in the reply is
                        // ignored.
                        if (item.valor == "local")
                        {
                            blLP9J16 = true;
                            localP9J16.Source = "Checked.png";
                            selectionP9J16 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP9J16 = true;
                            empateP9J16.Source = "Checked.png";
                            selectionP9J16 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP9J16 = true;
                            visitanteP9J16.Source = "Checked.png";
                            selectionP9J16 = "visitante";
                        }
                    }
                    //------------------------PARTIDO 9-----------------------------

                }

            }
            catch
            {
                // Device.OS holds a single platform, so at most one alert shows. Android and iOS
                // get the same text; on any other platform the failure passes silently.
                if (Device.OS == TargetPlatform.Android)
                {
                    // DependencyService resolves the platform's IMessage implementation and shows
                    // the Spanish "try again later" text as a long alert.
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
        }
        /// <summary>
        /// Fetches the server's verdict for each of the nine matches and colors each row. A field
        /// equal to "acierto" turns the row green; any other value, including an empty string,
        /// turns it red. A null field throws a NullReferenceException. The catch below is empty, so
        /// any failure (network, JSON or null) leaves the rows uncolored with no message to the
        /// user.
        /// </summary>
        private async void loadResult()
        {
            // The form matches loadPoolsExist except for the action key, so both requests identify
            // the same user, room and creator.
            try
            {
                // Same endpoint as the picks request; only the loadResultInvitado key in the body
                // tells the server apart.
                var uri = new Uri(Settings.GROUP);

                // The round is fixed at "16" here as well. The last pair selects the results
                // operation.
                var formContent = new FormUrlEncodedContent(new[]{
                                new KeyValuePair<string, string>("idUsuario_invitado",idUsuario_invitado.ToString()),
                                new KeyValuePair<string, string>("idJornada","16"),
                                new KeyValuePair<string, string>("room",room.ToString()),
                                new KeyValuePair<string, string>("idUsuario_crear",idUsuario_crear.ToString()),
                                new KeyValuePair<string, string>("loadResultInvitado","loadResultInvitado"),
                            });

                // Uses clientLoadResult, a client separate from the one loadPoolsExist uses, so
                // the two requests can run at the same time.
                var response = await clientLoadResult.PostAsync(uri, formContent);

                // Reads the buffered body and parses it into LoadResults. A missing resultado list
                // throws into the empty catch.
                var resultado = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

                // Each item holds nine verdicts plus totals. With several items, each one recolors
                // every row and rewrites the summary, so the last item is what stays on screen.
                // For example, acierto 7, noacierto 2 and puntos 7 give the summary "Resultado",
                // then " Aciertos: 7", " Fallos: 2" and " Puntos: 7" on separate lines, each with
                // a leading space.
                foreach (var item in resultado.resultado)
                {
                    //--------------------------PARTIDO 1-------------------------------
                    if (item.partido1.Equals("acierto"))
                    {
                        // The whole row is recolored: both labels and all three option images.
                        // Green shows a hit whatever option is checked, and the color does not
                        // mark which pick was made.
                        lbL1J16.BackgroundColor = Color.Green;
                        localP1J16.BackgroundColor = Color.Green;
                        empateP1J16.BackgroundColor = Color.Green;
                        visitanteP1J16.BackgroundColor = Color.Green;
                        lbV1J16.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        // The comparison is exact and case-sensitive, so "Acierto" or any other
                        // text counts as a miss.
                        lbL1J16.BackgroundColor = Color.Red;
                        localP1J16.BackgroundColor = Color.Red;
                        empateP1J16.BackgroundColor = Color.Red;
                        visitanteP1J16.BackgroundColor = Color.Red;
                        lbV1J16.BackgroundColor = Color.Red;
                    }
                    //--------------------------PARTIDO 1-------------------------------
                    //--------------------------PARTIDO 2-------------------------------
                    if (item.partido2.Equals("acierto"))
                    {
                        // Match 2's row; the same five views as match 1, using the numeral 2.
                        lbL2J16.BackgroundColor = Color.Green;
                        localP2J16.BackgroundColor = Color.Green;
                        empateP2J16.BackgroundColor = Color.Green;
                        visitanteP2J16.BackgroundColor = Color.Green;
                        lbV2J16.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL2J16.BackgroundColor = Color.Red;
                        localP2J16.BackgroundColor = Color.Red;
                        empateP2J16.BackgroundColor = Color.Red;
                        visitanteP2J16.BackgroundColor = Color.Red;
                        lbV2J16.BackgroundColor = Color.Red;
                    }
                    //--------------------------PARTIDO 2-------------------------------
                    //--------------------------PARTIDO 3-------------------------------
                    if (item.partido3.Equals("acierto"))
                    {
                        // Match 3 reads partido3; the pattern goes on through partido9.
                        lbL3J16.BackgroundColor = Color.Green;
                        localP3J16.BackgroundColor = Color.Green;
                        empateP3J16.BackgroundColor = Color.Green;
                        visitanteP3J16.BackgroundColor = Color.Green;
                        lbV3J16.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL3J16.BackgroundColor = Color.Red;
                        localP3J16.BackgroundColor = Color.Red;
                        empateP3J16.BackgroundColor = Color.Red;
                        visitanteP3J16.BackgroundColor = Color.Red;
                        lbV3J16.BackgroundColor = Color.Red;
                    }
                    //--------------------------PARTIDO 3-------------------------------
                    //--------------------------PARTIDO 4-------------------------------
                    if (item.partido4.Equals("acierto"))
                    {
                        // Match 4 green when partido4 is "acierto".
                        lbL4J16.BackgroundColor = Color.Green;
                        localP4J16.BackgroundColor = Color.Green;
                        empateP4J16.BackgroundColor = Color.Green;
                        visitanteP4J16.BackgroundColor = Color.Green;
                        lbV4J16.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL4J16.BackgroundColor = Color.Red;
                        localP4J16.BackgroundColor = Color.Red;
                        empateP4J16.BackgroundColor = Color.Red;
                        visitanteP4J16.BackgroundColor = Color.Red;
                        lbV4J16.BackgroundColor = Color.Red;
                    }
                    //--------------------------PARTIDO 4-------------------------------
                    //--------------------------PARTIDO 5-------------------------------
                    if (item.partido5.Equals("acierto"))
                    {
                        // Match 5 green when partido5 is "acierto".
                        lbL5J16.BackgroundColor = Color.Green;
                        localP5J16.BackgroundColor = Color.Green;
                        empateP5J16.BackgroundColor = Color.Green;
                        visitanteP5J16.BackgroundColor = Color.Green;
                        lbV5J16.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL5J16.BackgroundColor = Color.Red;
                        localP5J16.BackgroundColor = Color.Red;
                        empateP5J16.BackgroundColor = Color.Red;
                        visitanteP5J16.BackgroundColor = Color.Red;
                        lbV5J16.BackgroundColor = Color.Red;
                    }
                    //--------------------------PARTIDO 5-------------------------------
                    //--------------------------PARTIDO 6-------------------------------
                    if (item.partido6.Equals("acierto"))
                    {
                        // Match 6 green when partido6 is "acierto".
                        lbL6J16.BackgroundColor = Color.Green;
                        localP6J16.BackgroundColor = Color.Green;
                        empateP6J16.BackgroundColor = Color.Green;
                        visitanteP6J16.BackgroundColor = Color.Green;
                        lbV6J16.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL6J16.BackgroundColor = Color.Red;
                        localP6J16.BackgroundColor = Color.Red;
                        empateP6J16.BackgroundColor = Color.Red;
                        visitanteP6J16.BackgroundColor = Color.Red;
                        lbV6J16.BackgroundColor = Color.Red;
                    }
                    //--------------------------PARTIDO 6-------------------------------
                    //--------------------------PARTIDO 7-------------------------------
                    if (item.partido7.Equals("acierto"))
                    {
                        // Match 7 green when partido7 is "acierto".
                        lbL7J16.BackgroundColor = Color.Green;
                        localP7J16.BackgroundColor = Color.Green;
                        empateP7J16.BackgroundColor = Color.Green;
                        visitanteP7J16.BackgroundColor = Color.Green;
                        lbV7J16.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL7J16.BackgroundColor = Color.Red;
                        localP7J16.BackgroundColor = Color.Red;
                        empateP7J16.BackgroundColor = Color.Red;
                        visitanteP7J16.BackgroundColor = Color.Red;
                        lbV7J16.BackgroundColor = Color.Red;
                    }
                    //--------------------------PARTIDO 7-------------------------------
                    //--------------------------PARTIDO 8-------------------------------
                    if (item.partido8.Equals("acierto"))
                    {
                        // Match 8 green when partido8 is "acierto".
                        lbL8J16.BackgroundColor = Color.Green;
                        localP8J16.BackgroundColor = Color.Green;
                        empateP8J16.BackgroundColor = Color.Green;
                        visitanteP8J16.BackgroundColor = Color.Green;
                        lbV8J16.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL8J16.BackgroundColor = Color.Red;
                        localP8J16.BackgroundColor = Color.Red;
                        empateP8J16.BackgroundColor = Color.Red;
                        visitanteP8J16.BackgroundColor = Color.Red;
                        lbV8J16.BackgroundColor = Color.Red;
                    }
                    //--------------------------PARTIDO 8-------------------------------
                    //--------------------------PARTIDO 9-------------------------------
                    if (item.partido9.Equals("acierto"))
                    {
                        // Match 9 is the last row colored. Right after its if/else, the summary
                        // label is rewritten from this item's totals.
                        lbL9J16.BackgroundColor = Color.Green;
                        localP9J16.BackgroundColor = Color.Green;
                        empateP9J16.BackgroundColor = Color.Green;
                        visitanteP9J16.BackgroundColor = Color.Green;
                        lbV9J16.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        // Red for match 9 covers every value other than "acierto".
                        lbL9J16.BackgroundColor = Color.Red;
                        localP9J16.BackgroundColor = Color.Red;
                        empateP9J16.BackgroundColor = Color.Red;
                        visitanteP9J16.BackgroundColor = Color.Red;
                        lbV9J16.BackgroundColor = Color.Red;
                    }
                    //--------------------------PARTIDO 9-------------------------------
                    lbResultJ16.Text = "Resultado \n Aciertos: " + item.acierto +
                        "\n Fallos: " + item.noacierto +
                        "\n Puntos: " + item.puntos;
                }
            }
            catch
            {

            }
        }
    }
}
