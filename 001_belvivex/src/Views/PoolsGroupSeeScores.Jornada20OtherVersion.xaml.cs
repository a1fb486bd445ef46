/*
 * Restores a guest's saved picks for round 20 of a group pool and shows how each of its nine
 * matches scored. LoadPoolsExist posts the guest, creator and room ids to Settings.GROUP and reads
 * the reply as LoadPools. For each pick it sets the matching bl flag, shows Checked.png on the
 * chosen image and stores the choice in a selection field. LoadResult posts the same ids with a
 * different marker key, reads LoadResults, colours each match row green or red and writes a totals
 * label. The two touch the same image controls but set different properties, Source and
 * BackgroundColor, so the order in which they finish does not change the result.
 */
using FFImageLoading.Transformations;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Models;
using belvivex.Controllers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// The guest id, creator id and room come from fields of this page class, so they must be
        /// set before the call. Nothing here clears earlier state. Flags, images and selection
        /// strings are only switched on, so marks from a previous call or an earlier duplicate
        /// record stay in place.
        /// </summary>
        private async void LoadPoolsExist()
        {
            // The request, the parsing and the loop all sit inside this try. A network failure,
            // bad JSON or a null quiniela list therefore ends in the toast below instead of
            // escaping this async void method, which callers cannot await and whose errors they
            // cannot observe.
            try
            {

                // The Uri constructor throws if Settings.GROUP is not an absolute URI, and this
                // try turns that into the toast.
                var uri = new Uri(Settings.GROUP);
                // All values travel as form text: the ids through ToString and the round as the
                // literal "20". The final pair, whose key and value are the same string, is the
                // only field that separates this request from the one LoadResult sends.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "20"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                    
                });
                // The status code is not examined, so whatever body arrives goes to the parser. A
                // body that fails to parse, or an empty one that parses to null, ends in the catch
                // once it is used.
                var response = await clientLoadPoolsExist.PostAsync(uri, formContent);
                // By default PostAsync completes only after the body is buffered, so .Result here
                // waits on content already in memory rather than on the network.
                LoadPools loadPools= JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);
                
                // Records are handled in list order, and each carries one match id and one value.
                // If a match appears twice, the later value overwrites its selection string while
                // the flag and image set by the earlier record stay on. An empty list leaves the
                // page as it was.
                foreach (Quiniela quiniela1 in loadPools.quiniela)
                {
                    
                    // Ids 201 to 209 map in order to the P1 to P9 controls of this round, and a
                    // record with any other id passes all nine tests untouched. Example: idPartido
                    // 203 with valor "empate" sets blEP3J20, shows Checked.png on empateP3J20 and
                    // stores "empate" in selectionP3J20.
                    if (quiniela1.idPartido == 201)
                    {
                        // The three value checks are separate ifs using exact, case-sensitive
                        // string equality. "Local" or a null valor matches none of them, so the
                        // match stays unmarked and nothing throws.
                        if (quiniela1.valor == "local") {
                            // The flag, image source and selection string are set together so that
                            // all three describe the same pick. Any change to one branch should
                            // keep the three in step.
                            blLP1J20 = true;
                            this.localP1J20.Source = "Checked.png";
                            selectionP1J20 = "local";
                        }
                        if (quiniela1.valor == "empate")
                        {
                            blEP1J20 = true;
                            this.empateP1J20.Source = "Checked.png";
                            selectionP1J20 = "empate";
                        }
                        if (quiniela1.valor == "visitante")
                        {
                            blVP1J20 = true;
                            this.visitanteP1J20.Source = "Checked.png";
                            selectionP1J20 = "visitante";
                        }


                    }

                    // The nine id tests are plain ifs, not else-if, so every record is compared
                    // with all nine constants. Because the constants differ, at most one block
                    // runs per record.
                    if (quiniela1.idPartido == 202)
                    {
                        if (quiniela1.valor == "local")
                        {
                            blLP2J20 = true;
                            this.localP2J20.Source = "Checked.png";
                            selectionP2J20 = "local";
                        }
                        if (quiniela1.valor == "empate")
                        {
                            blEP2J20 = true;
                            this.empateP2J20.Source = "Checked.png";
                            selectionP2J20 = "empate";
                        }
                        if (quiniela1.valor == "visitante")
                        {
                            blVP2J20 = true;
                            this.visitanteP2J20.Source = "Checked.png";
                            selectionP2J20 = "visitante";
                        }

                    }

                    if (quiniela1.idPartido == 203)
                    {
                        if (quiniela1.valor == "local")
                        {
                            blLP3J20 = true;
                            this.localP3J20.Source = "Checked.png";
                            selectionP3J20 = "local";
                        }
                        if (quiniela1.valor == "empate")
                        {
                            blEP3J20 = true;
                            this.empateP3J20.Source = "Checked.png";
                            selectionP3J20 = "empate";
                        }
                        if (quiniela1.valor == "visitante")
                        {
                            blVP3J20 = true;
                            this.visitanteP3J20.Source = "Checked.png";
                            selectionP3J20 = "visitante";
                        }

                    }

                    // Each block repeats the first block's pattern and changes only the match
                    // number in the control and field names. Adding or renaming a control means
                    // editing its block by hand.
                    if (quiniela1.idPartido == 204)
                    {
                        if (quiniela1.valor == "local")
                        {
                            blLP4J20 = true;
                            this.localP4J20.Source = "Checked.png";
                            selectionP4J20 = "local";
                        }
                        if (quiniela1.valor == "empate")
                        {
                            blEP4J20 = true;
                            this.empateP4J20.Source = "Checked.png";
                            selectionP4J20 = "empate";
                        }
                        if (quiniela1.valor == "visitante")
                        {
                            blVP4J20 = true;
                            this.visitanteP4J20.Source = "Checked.png";
                            selectionP4J20 = "visitante";
                        }

                    }

                    if (quiniela1.idPartido == 205)
                    {
                        if (quiniela1.valor == "local")
                        {
                            blLP5J20 = true;
                            this.localP5J20.Source = "Checked.png";
                            selectionP5J20 = "local";
                        }
                        if (quiniela1.valor == "empate")
                        {
                            blEP5J20 = true;
                            this.empateP5J20.Source = "Checked.png";
                            selectionP5J20 = "empate";
                        }
                        if (quiniela1.valor == "visitante")
                        {
                            blVP5J20 = true;
                            this.visitanteP5J20.Source = "Checked.png";
                            selectionP5J20 = "visitante";
                        }

                    }

                    if (quiniela1.idPartido == 206)
                    {
                        if (quiniela1.valor == "local")
                        {
                            blLP6J20 = true;
                            this.localP6J20.Source = "Checked.png";
                            selectionP6J20 = "local";
                        }
                        if (quiniela1.valor == "empate")
                        {
                            blEP6J20 = true;
                            this.empateP6J20.Source = "Checked.png";
                            selectionP6J20 = "empate";
                        }
                        if (quiniela1.valor == "visitante")
                        {
                            blVP6J20 = true;
                            this.visitanteP6J20.Source = "Checked.png";
                            selectionP6J20 = "visitante";
                        }

                    }

                    // The strings written to the selection fields are the same literals that were
                    // compared, so this method only ever stores "local", "empate" or "visitante"
                    // in a selection field.
                    if (quiniela1.idPartido == 207)
                    {
                        if (quiniela1.valor == "local")
                        {
                            blLP7J20 = true;
                            this.localP7J20.Source = "Checked.png";
                            selectionP7J20 = "local";
                        }
                        if (quiniela1.valor == "empate")
                        {
                            blEP7J20 = true;
                            this.empateP7J20.Source = "Checked.png";
                            selectionP7J20 = "empate";
                        }
                        if (quiniela1.valor == "visitante")
                        {
                            blVP7J20 = true;
                            this.visitanteP7J20.Source = "Checked.png";
                            selectionP7J20 = "visitante";
                        }

                    }

                    if (quiniela1.idPartido == 208)
                    {
                        if (quiniela1.valor == "local")
                        {
                            blLP8J20 = true;
                            this.localP8J20.Source = "Checked.png";
                            selectionP8J20 = "local";
                        }
                        if (quiniela1.valor == "empate")
                        {
                            blEP8J20 = true;
                            this.empateP8J20.Source = "Checked.png";
                            selectionP8J20 = "empate";
                        }
                        if (quiniela1.valor == "visitante")
                        {
                            blVP8J20 = true;
                            this.visitanteP8J20.Source = "Checked.png";
                            selectionP8J20 = "visitante";
                        }

                    }

                    // 209 is the highest id handled, so at most nine matches of this round can be
                    // restored and higher ids are ignored.
                    if (quiniela1.idPartido == 209)
                    {
                        if (quiniela1.valor == "local")
                        {
                            blLP9J20 = true;
                            this.localP9J20.Source = "Checked.png";
                            selectionP9J20 = "local";
                        }
                        if (quiniela1.valor == "empate")
                        {
                            blEP9J20 = true;
                            this.empateP9J20.Source = "Checked.png";
                            selectionP9J20 = "empate";
                        }
                        if (quiniela1.valor == "visitante")
                        {
                            blVP9J20 = true;
                            this.visitanteP9J20.Source = "Checked.png";
                            selectionP9J20 = "visitante";
                        }

                    }
                }
            }
            catch (Exception) {
                // Device.OS picks the branch, and both branches show the same long toast through
                // the IMessage service obtained from DependencyService. On any platform other than
                // Android or iOS the exception is dropped with no message.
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
        /// Colours the nine match rows of round 20 by outcome and writes the totals. It sends the
        /// same fields as LoadPoolsExist except for the loadResultInvitado marker, and it posts
        /// through its own clientLoadResult field.
        /// </summary>
        private async void LoadResult()
        {
            // As in LoadPoolsExist, everything including the parse sits inside the try. An empty
            // reply that parses to null fails at the foreach and lands in the catch.
            try
            {
                var uri = new Uri(Settings.GROUP);
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "20"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                });
                var response = await clientLoadResult.PostAsync(uri, formContent);
                LoadResults loadResults = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

                // Each Resultado holds one outcome string per match, partido1 to partido9, plus
                // the acierto, noacierto and puntos totals. Every pass repaints all nine rows and
                // rewrites the label, so with several entries the last one decides what is shown.
                // An empty list changes nothing.
                foreach (Resultado resultado in loadResults.resultado)
                {
                    // Only the exact string "acierto" paints green, and any other value paints
                    // red. Equals is called on the field itself, so a null partido1 throws and the
                    // catch stops the rows after it from being painted.
                    if (resultado.partido1.Equals("acierto"))
                    {
                        // All five controls of the row get the same colour, so the whole row shows
                        // one outcome regardless of which option was picked.
                        lbL1J20.BackgroundColor = Color.Green;
                        localP1J20.BackgroundColor = Color.Green;
                        empateP1J20.BackgroundColor = Color.Green;
                        visitanteP1J20.BackgroundColor = Color.Green;
                        lbV1J20.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        lbL1J20.BackgroundColor = Color.Red;
                        localP1J20.BackgroundColor = Color.Red;
                        empateP1J20.BackgroundColor = Color.Red;
                        visitanteP1J20.BackgroundColor = Color.Red;
                        lbV1J20.BackgroundColor = Color.Red;
                    }
                    // Matches are judged independently. Example: partido1 "acierto" with partido2
                    // holding any other string gives a green first row and a red second row.
                    if (resultado.partido2.Equals("acierto"))
                    {
                        lbL2J20.BackgroundColor = Color.Green;
                        localP2J20.BackgroundColor = Color.Green;
                        empateP2J20.BackgroundColor = Color.Green;
                        visitanteP2J20.BackgroundColor = Color.Green;
                        lbV2J20.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL2J20.BackgroundColor = Color.Red;
                        localP2J20.BackgroundColor = Color.Red;
                        empateP2J20.BackgroundColor = Color.Red;
                        visitanteP2J20.BackgroundColor = Color.Red;
                        lbV2J20.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido3.Equals("acierto"))
                    {
                        lbL3J20.BackgroundColor = Color.Green;
                        localP3J20.BackgroundColor = Color.Green;
                        empateP3J20.BackgroundColor = Color.Green;
                        visitanteP3J20.BackgroundColor = Color.Green;
                        lbV3J20.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL3J20.BackgroundColor = Color.Red;
                        localP3J20.BackgroundColor = Color.Red;
                        empateP3J20.BackgroundColor = Color.Red;
                        visitanteP3J20.BackgroundColor = Color.Red;
                        lbV3J20.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido4.Equals("acierto"))
                    {
                        lbL4J20.BackgroundColor = Color.Green;
                        localP4J20.BackgroundColor = Color.Green;
                        empateP4J20.BackgroundColor = Color.Green;
                        visitanteP4J20.BackgroundColor = Color.Green;
                        lbV4J20.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL4J20.BackgroundColor = Color.Red;
                        localP4J20.BackgroundColor = Color.Red;
                        empateP4J20.BackgroundColor = Color.Red;
                        visitanteP4J20.BackgroundColor = Color.Red;
                        lbV4J20.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido5.Equals("acierto"))
                    {
                        lbL5J20.BackgroundColor = Color.Green;
                        localP5J20.BackgroundColor = Color.Green;
                        empateP5J20.BackgroundColor = Color.Green;
                        visitanteP5J20.BackgroundColor = Color.Green;
                        lbV5J20.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL5J20.BackgroundColor = Color.Red;
                        localP5J20.BackgroundColor = Color.Red;
                        empateP5J20.BackgroundColor = Color.Red;
                        visitanteP5J20.BackgroundColor = Color.Red;
                        lbV5J20.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido6.Equals("acierto"))
                    {
                        lbL6J20.BackgroundColor = Color.Green;
                        localP6J20.BackgroundColor = Color.Green;
                        empateP6J20.BackgroundColor = Color.Green;
                        visitanteP6J20.BackgroundColor = Color.Green;
                        lbV6J20.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL6J20.BackgroundColor = Color.Red;
                        localP6J20.BackgroundColor = Color.Red;
                        empateP6J20.BackgroundColor = Color.Red;
                        visitanteP6J20.BackgroundColor = Color.Red;
                        lbV6J20.BackgroundColor = Color.Red;
                    }
                    // Rows are painted in match order. If a later field is null, the earlier rows
                    // keep their new colours while the rest keep whatever they had before.
                    if (resultado.partido7.Equals("acierto"))
                    {
                        lbL7J20.BackgroundColor = Color.Green;
                        localP7J20.BackgroundColor = Color.Green;
                        empateP7J20.BackgroundColor = Color.Green;
                        visitanteP7J20.BackgroundColor = Color.Green;
                        lbV7J20.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL7J20.BackgroundColor = Color.Red;
                        localP7J20.BackgroundColor = Color.Red;
                        empateP7J20.BackgroundColor = Color.Red;
                        visitanteP7J20.BackgroundColor = Color.Red;
                        lbV7J20.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido8.Equals("acierto"))
                    {
                        lbL8J20.BackgroundColor = Color.Green;
                        localP8J20.BackgroundColor = Color.Green;
                        empateP8J20.BackgroundColor = Color.Green;
                        visitanteP8J20.BackgroundColor = Color.Green;
                        lbV8J20.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL8J20.BackgroundColor = Color.Red;
                        localP8J20.BackgroundColor = Color.Red;
                        empateP8J20.BackgroundColor = Color.Red;
                        visitanteP8J20.BackgroundColor = Color.Red;
                        lbV8J20.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido9.Equals("acierto"))
                    {
                        lbL9J20.BackgroundColor = Color.Green;
                        localP9J20.BackgroundColor = Color.Green;
                        empateP9J20.BackgroundColor = Color.Green;
                        visitanteP9J20.BackgroundColor = Color.Green;
                        lbV9J20.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL9J20.BackgroundColor = Color.Red;
                        localP9J20.BackgroundColor = Color.Red;
                        empateP9J20.BackgroundColor = Color.Red;
                        visitanteP9J20.BackgroundColor = Color.Red;
                        lbV9J20.BackgroundColor = Color.Red;
                    }
                    // The summary is plain concatenation with \n breaks, and a null total appears
                    // as nothing. Example: acierto 6, noacierto 3 and puntos 12 give four lines:
                    // "Resultado ", " Aciertos: 6", " Fallos: 3" and " Puntos: 12".
                    lbResultJ20.Text = "Resultado \n Aciertos: " + resultado.acierto + "\n Fallos: " + resultado.noacierto + "\n Puntos: " + resultado.puntos;


                }
            }
            catch (Exception) {
                // This catch shows the toast without checking Device.OS, so unlike LoadPoolsExist
                // it reports the failure on every platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
