/*
 * Continues the same page for rounds 8 and 9: an update save and a result view for round 8, then a
 * first save and a pick reload for round 9. Every request is a form post to Settings.GROUP with
 * email, room, idUsuario_crear, the round number and an operation flag. AlertServerProblem and
 * ProblemMessage hold the alert that every failure path here shows. The save methods send the
 * shared idPartidoP and selectionP fields, and the load method jornada9_1 fills them, so loading
 * before saving resubmits the stored picks. The result loader writes the same ivC indicators and
 * lbResult label as jornada7_1_loadResult.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using FFImageLoading.Work;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace belvivex.Views
{ 
    public partial class PoolsGroup : ContentPage
    {
        /// <summary>
        /// The one message text shown for a rejected save, a thrown exception and a failed load
        /// alike.
        /// </summary>
        private const string ProblemMessage = "¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde";

        /// <summary>
        /// Static because it reads no page state. The alert appears only when Device.OS is Android
        /// or iOS, so on any other platform failures stay silent.
        /// </summary>
        private static void AlertServerProblem()
        {
            if (Device.OS == TargetPlatform.Android)
            {
                DependencyService.Get<IMessage>().LongAlert(ProblemMessage);
            }
            if (Device.OS == TargetPlatform.iOS)
            {
                DependencyService.Get<IMessage>().LongAlert(ProblemMessage);
            }
        }

        /// <summary>
        /// Round 8 counterpart to jornada8_0: the same fields, but the flag saveUpdateGroupPools
        /// asks the server to update picks rather than save them for the first time. Exceptions are
        /// swallowed, so the Task always completes normally.
        /// </summary>
        private async Task jornada8_1_update()
        {
            try
            {
                // The id's last digit picks the slot; for example 84 sets idPartidoP4 to "84". If
                // an id is missing from loadMatches.partidos, its slot keeps an earlier value,
                // which may be a round 7 id left by jornada7_1_update.
                foreach (Partido partido in loadMatches.partidos)
                {
                    if (partido.idPartido == 81)
                        idPartidoP1 = partido.idPartido.ToString();
                    if (partido.idPartido == 82)
                        idPartidoP2 = partido.idPartido.ToString();
                    if (partido.idPartido == 83)
                        idPartidoP3 = partido.idPartido.ToString();
                    if (partido.idPartido == 84)
                        idPartidoP4 = partido.idPartido.ToString();
                    if (partido.idPartido == 85)
                        idPartidoP5 = partido.idPartido.ToString();
                    if (partido.idPartido == 86)
                        idPartidoP6 = partido.idPartido.ToString();
                    if (partido.idPartido == 87)
                        idPartidoP7 = partido.idPartido.ToString();
                    if (partido.idPartido == 88)
                        idPartidoP8 = partido.idPartido.ToString();
                }

                // This client lives only for one request and is disposed when the block ends,
                // after the body has been read.
                using (HttpClient client = new HttpClient())
                {
                Uri uri = new Uri(Settings.GROUP);
                // Eight idPartido/selection pairs, framed by the user, room and creator fields,
                // then the round "8" and the operation flag.
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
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
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "8"),
                    new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools")
                });

                // The status code is ignored. Whatever body arrives is read with .Result after the
                // awaited post and judged only by the check below.
                HttpResponseMessage response = await client.PostAsync(uri, content);
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // Only the exact body "1" is accepted; for example "1 " or "error" both lead to
                // the alert.
                if (!poolsSave.Equals("1"))
                {
                    AlertServerProblem();
                }
                }
            }
            catch
            {
                // Network, encoding or null-reference failures all land here and show the same
                // alert as a rejected save.
                AlertServerProblem();
            }
        }

        /// <summary>
        /// Shows the round 8 outcome. Being async void, callers cannot await it, and every failure
        /// is handled by its own catch.
        /// </summary>
        private async void jornada8_1_loadResult()
        {
            try
            {
                // The panels switch before the request, so slPools stays hidden even when loading
                // fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                Uri uri = new Uri(Settings.GROUP);
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "8"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult", "loadResult")
                });

                // Reuses the shared clientLoadResult field that jornada7_1_loadResult also posts
                // through. It is not disposed here.
                HttpResponseMessage response = await clientLoadResult.PostAsync(uri, content);
                LoadResults results = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);
                // Each Resultado overwrites the same controls, so the last entry wins. An empty
                // list leaves indicators and label untouched, and a null list throws into the
                // catch.
                foreach (Resultado resultado in results.resultado)
                {
                    // Only the exact string "acierto" is green; any other text is red. A null
                    // partidoN throws before the later indicators are painted.
                    ivC1.BackgroundColor = resultado.partido1.Equals("acierto") ? Color.Green : Color.Red;
                    ivC2.BackgroundColor = resultado.partido2.Equals("acierto") ? Color.Green : Color.Red;
                    ivC3.BackgroundColor = resultado.partido3.Equals("acierto") ? Color.Green : Color.Red;
                    ivC4.BackgroundColor = resultado.partido4.Equals("acierto") ? Color.Green : Color.Red;
                    ivC5.BackgroundColor = resultado.partido5.Equals("acierto") ? Color.Green : Color.Red;
                    ivC6.BackgroundColor = resultado.partido6.Equals("acierto") ? Color.Green : Color.Red;
                    ivC7.BackgroundColor = resultado.partido7.Equals("acierto") ? Color.Green : Color.Red;
                    ivC8.BackgroundColor = resultado.partido8.Equals("acierto") ? Color.Green : Color.Red;

                    // With acierto 6 and noacierto 2, the text is "Resultado ", then " Aciertos:
                    // 6", then " Fallos: 2", then " Puntos: " followed by puntos, separated by
                    // newlines.
                    lbResult.Text = "Resultado \n Aciertos: " + resultado.acierto
                        + "\n Fallos: " + resultado.noacierto
                        + "\n Puntos: " + resultado.puntos;
                }
            }
            catch
            {
                // Parsing or rendering failures show the generic alert. Indicators painted before
                // the failure keep their new colors.
                AlertServerProblem();
            }
        }

        /// <summary>
        /// First save for round 9: ids 91–98, idJornada "9" and the flag saveGroupPools. It has the
        /// same shape as jornada8_0.
        /// </summary>
        private async Task jornada9_0()
        {
            try
            {
                // For example id 97 sets idPartidoP7 to "97". Slots whose ids are missing keep
                // their previous values, possibly from round 8.
                foreach (Partido partido in loadMatches.partidos)
                {
                    if (partido.idPartido == 91)
                        idPartidoP1 = partido.idPartido.ToString();
                    if (partido.idPartido == 92)
                        idPartidoP2 = partido.idPartido.ToString();
                    if (partido.idPartido == 93)
                        idPartidoP3 = partido.idPartido.ToString();
                    if (partido.idPartido == 94)
                        idPartidoP4 = partido.idPartido.ToString();
                    if (partido.idPartido == 95)
                        idPartidoP5 = partido.idPartido.ToString();
                    if (partido.idPartido == 96)
                        idPartidoP6 = partido.idPartido.ToString();
                    if (partido.idPartido == 97)
                        idPartidoP7 = partido.idPartido.ToString();
                    if (partido.idPartido == 98)
                        idPartidoP8 = partido.idPartido.ToString();
                }

                // A fresh client is created for this save and disposed when the using block ends.
                using (HttpClient client = new HttpClient())
                {
                Uri uri = new Uri(Settings.GROUP);
                // The selection fields sent here are whatever the user or jornada9_1 last stored.
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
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
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "9"),
                    new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools")
                });

                // As in the round 8 save, the body is taken with .Result and the HTTP status plays
                // no part.
                HttpResponseMessage response = await client.PostAsync(uri, content);
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // Any body other than exactly "1" is treated as a failed save.
                if (!poolsSave.Equals("1"))
                {
                    AlertServerProblem();
                }
                }
            }
            catch
            {
                // A thrown error shows the same message as a rejected save.
                AlertServerProblem();
            }
        }

        /// <summary>
        /// Restores the stored round 9 picks into the check images and selection fields through the
        /// shared clientLoadPoolsExist. A following jornada9_0 then resubmits them unchanged unless
        /// the user edits them.
        /// </summary>
        private async void jornada9_1()
        {
            try
            {
                Uri uri = new Uri(Settings.GROUP);
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "9"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools")
                });

                HttpResponseMessage response = await clientLoadPoolsExist.PostAsync(uri, content);
                // Parses the body as LoadPools JSON. Malformed JSON or a null quiniela list raises
                // an exception that ends in the alert.
                LoadPools pools = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);
                foreach (Quiniela quiniela in pools.quiniela)
                {
                    // Entries are routed by id, 91 to slot 1 through 98 to slot 8. Any other id is
                    // skipped.
                    if (quiniela.idPartido == 91)
                    {
                        // Each recognised value sets only its own flag, image and selection. The
                        // row's other two options are not reset, and a null or unknown value
                        // changes nothing because == is null-safe for strings.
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
                        if (quiniela.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    if (quiniela.idPartido == 92)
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
                    if (quiniela.idPartido == 93)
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
                    if (quiniela.idPartido == 94)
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
                    if (quiniela.idPartido == 95)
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
                    if (quiniela.idPartido == 96)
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
                    if (quiniela.idPartido == 97)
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
                    if (quiniela.idPartido == 98)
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
                // A failure partway through keeps the controls already updated for earlier entries
                // and shows the generic alert.
                AlertServerProblem();
            }
        }
    }
}
