/*
 * Saves, reloads and grades one user's round 10 picks on an eight-match pools form, talking to the
 * server at uri. Each pick lives in a selectionP field paired with an idPartidoP field.
 * AssignMatchIds fills the id fields from loadMatches, and BuildSelectionValues reads both sets,
 * so both save methods call AssignMatchIds first. Loading maps each returned pick back onto its
 * slot's flag, check image and selection field. Loading results colours eight cells and writes a
 * summary. Failed or rejected requests end in ShowProblem.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	public partial class PoolsMachine : ContentPage
	{
        /// <summary>
        /// Shown by ShowProblem on Android and iOS for every failed or rejected request in this
        /// round's methods.
        /// </summary>
        private const string ProblemMessage = "¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde";

        /// <summary>
        /// Saves the eight current picks as new ones, using the savePools action. The server's body
        /// must be exactly "1" for the save to count. The returned Task lets a caller wait for the
        /// save to finish.
        /// </summary>
        private async System.Threading.Tasks.Task jornada10_0()
        {
            try
            {
                // Runs inside the try, so a null loadMatches or partidos list ends in the alert
                // rather than escaping.
                AssignMatchIds();
                // A fresh client per save, disposed when the using block ends, after the body has
                // been read.
                using (HttpClient client = new HttpClient())
                {
                    FormUrlEncodedContent content = new FormUrlEncodedContent(BuildSelectionValues("savePools"));
                    HttpResponseMessage response = await client.PostAsync(uri, content);
                    // PostAsync's default completion buffers the whole body, so this .Result reads
                    // content already received. The status code is not inspected, so the body
                    // alone decides success.
                    poolsSave = response.Content.ReadAsStringAsync().Result;
                }
                // Any other reply, including an empty body, counts as a rejected save.
                if (!poolsSave.Equals("1"))
                {
                    ShowProblem();
                }
            }
            catch
            {
                ShowProblem();
            }
        }

        /// <summary>
        /// Fetches the user's saved round 10 picks and restores them on screen. Being async void,
        /// it cannot be awaited, so callers get no signal when the slots are filled, and the catch
        /// below is the only error handling.
        /// </summary>
        private async void jornada10_1()
        {
            try
            {
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "10"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools")
                });
                // Uses the shared clientPoolsLoad, which this method does not dispose.
                HttpResponseMessage response = await clientPoolsLoad.PostAsync(uri, content);
                pools = response.Content.ReadAsStringAsync().Result;

                // A body that is not LoadPools JSON, or a null quiniela list, throws and ends in
                // the alert.
                foreach (Quiniela quiniela in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
                {
                    // Match ids 101 to 108 map to slots 1 to 8, and any other id is skipped. For
                    // example {idPartido: 103, valor: "empate"} sets blEP3, puts Checked.png on
                    // empateP3 and makes selectionP3 "empate".
                    switch (quiniela.idPartido)
                    {
                        // Only the exact strings local, empate and visitante are acted on. Any
                        // other valor leaves the slot unchanged, and flags or images set before
                        // this load are not cleared here.
                        case 101:
                            if (quiniela.valor == "local") { blLP1 = true; localP1.Source = "Checked.png"; selectionP1 = "local"; }
                            if (quiniela.valor == "empate") { blEP1 = true; empateP1.Source = "Checked.png"; selectionP1 = "empate"; }
                            if (quiniela.valor == "visitante") { blVP1 = true; visitanteP1.Source = "Checked.png"; selectionP1 = "visitante"; }
                            break;
                        case 102:
                            if (quiniela.valor == "local") { blLP2 = true; localP2.Source = "Checked.png"; selectionP2 = "local"; }
                            if (quiniela.valor == "empate") { blEP2 = true; empateP2.Source = "Checked.png"; selectionP2 = "empate"; }
                            if (quiniela.valor == "visitante") { blVP2 = true; visitanteP2.Source = "Checked.png"; selectionP2 = "visitante"; }
                            break;
                        case 103:
                            if (quiniela.valor == "local") { blLP3 = true; localP3.Source = "Checked.png"; selectionP3 = "local"; }
                            if (quiniela.valor == "empate") { blEP3 = true; empateP3.Source = "Checked.png"; selectionP3 = "empate"; }
                            if (quiniela.valor == "visitante") { blVP3 = true; visitanteP3.Source = "Checked.png"; selectionP3 = "visitante"; }
                            break;
                        case 104:
                            if (quiniela.valor == "local") { blLP4 = true; localP4.Source = "Checked.png"; selectionP4 = "local"; }
                            if (quiniela.valor == "empate") { blEP4 = true; empateP4.Source = "Checked.png"; selectionP4 = "empate"; }
                            if (quiniela.valor == "visitante") { blVP4 = true; visitanteP4.Source = "Checked.png"; selectionP4 = "visitante"; }
                            break;
                        case 105:
                            if (quiniela.valor == "local") { blLP5 = true; localP5.Source = "Checked.png"; selectionP5 = "local"; }
                            if (quiniela.valor == "empate") { blEP5 = true; empateP5.Source = "Checked.png"; selectionP5 = "empate"; }
                            if (quiniela.valor == "visitante") { blVP5 = true; visitanteP5.Source = "Checked.png"; selectionP5 = "visitante"; }
                            break;
                        case 106:
                            if (quiniela.valor == "local") { blLP6 = true; localP6.Source = "Checked.png"; selectionP6 = "local"; }
                            if (quiniela.valor == "empate") { blEP6 = true; empateP6.Source = "Checked.png"; selectionP6 = "empate"; }
                            if (quiniela.valor == "visitante") { blVP6 = true; visitanteP6.Source = "Checked.png"; selectionP6 = "visitante"; }
                            break;
                        case 107:
                            if (quiniela.valor == "local") { blLP7 = true; localP7.Source = "Checked.png"; selectionP7 = "local"; }
                            if (quiniela.valor == "empate") { blEP7 = true; empateP7.Source = "Checked.png"; selectionP7 = "empate"; }
                            if (quiniela.valor == "visitante") { blVP7 = true; visitanteP7.Source = "Checked.png"; selectionP7 = "visitante"; }
                            break;
                        case 108:
                            if (quiniela.valor == "local") { blLP8 = true; localP8.Source = "Checked.png"; selectionP8 = "local"; }
                            if (quiniela.valor == "empate") { blEP8 = true; empateP8.Source = "Checked.png"; selectionP8 = "empate"; }
                            if (quiniela.valor == "visitante") { blVP8 = true; visitanteP8.Source = "Checked.png"; selectionP8 = "visitante"; }
                            break;
                    }
                }
            }
            catch
            {
                ShowProblem();
            }
        }

        /// <summary>
        /// Overwrites the stored picks instead of creating them. It follows the same steps as the
        /// save, but the action field is updatePoolsMachine, and again only a body of "1" counts as
        /// success.
        /// </summary>
        private async System.Threading.Tasks.Task jornada10_1_update()
        {
            try
            {
                AssignMatchIds();
                using (HttpClient client = new HttpClient())
                {
                    FormUrlEncodedContent content = new FormUrlEncodedContent(BuildSelectionValues("updatePoolsMachine"));
                    HttpResponseMessage response = await client.PostAsync(uri, content);
                    poolsSave = response.Content.ReadAsStringAsync().Result;
                }
                if (!poolsSave.Equals("1"))
                {
                    ShowProblem();
                }
            }
            catch
            {
                ShowProblem();
            }
        }

        /// <summary>
        /// Switches the page to results mode and fills it with the graded round 10 picks. It is
        /// async void, so callers cannot await it.
        /// </summary>
        private async void jornada10_1_loadResult()
        {
            try
            {
                // The view toggles before the request, so the detail button shows and the pools
                // layout hides even if the request then fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "10"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine")
                });
                HttpResponseMessage response = await clientPoolsResult.PostAsync(uri, content);
                string json = response.Content.ReadAsStringAsync().Result;

                // Each entry repaints all eight cells and the label, so with several entries the
                // last one wins. With none, the screen keeps what it showed before.
                foreach (ResultPoolsMachine result in JsonConvert.DeserializeObject<LoadResultPoolsMachines>(json).result)
                {
                    // A cell is green only for the exact string "acierto", and any other value is
                    // red. A null partido value throws on Equals and ends in the alert.
                    ivC1.BackgroundColor = result.partido1.Equals("acierto") ? Color.Green : Color.Red;
                    ivC2.BackgroundColor = result.partido2.Equals("acierto") ? Color.Green : Color.Red;
                    ivC3.BackgroundColor = result.partido3.Equals("acierto") ? Color.Green : Color.Red;
                    ivC4.BackgroundColor = result.partido4.Equals("acierto") ? Color.Green : Color.Red;
                    ivC5.BackgroundColor = result.partido5.Equals("acierto") ? Color.Green : Color.Red;
                    ivC6.BackgroundColor = result.partido6.Equals("acierto") ? Color.Green : Color.Red;
                    ivC7.BackgroundColor = result.partido7.Equals("acierto") ? Color.Green : Color.Red;
                    ivC8.BackgroundColor = result.partido8.Equals("acierto") ? Color.Green : Color.Red;
                    lbResult.Text = "Resultado \n Aciertos: " + result.acierto + "\n Fallos: " + result.noacierto + "\n Coins: " + result.coins;
                }
            }
            catch
            {
                ShowProblem();
            }
        }

        /// <summary>
        /// Copies each known match id into its slot's idPartidoP field as text, e.g. match 105 sets
        /// idPartidoP5 to "105". Ids outside 101 to 108 are ignored, and a slot with no matching
        /// match keeps its earlier value.
        /// </summary>
        private void AssignMatchIds()
        {
            foreach (Partido partido in loadMatches.partidos)
            {
                switch (partido.idPartido)
                {
                    case 101: idPartidoP1 = partido.idPartido.ToString(); break;
                    case 102: idPartidoP2 = partido.idPartido.ToString(); break;
                    case 103: idPartidoP3 = partido.idPartido.ToString(); break;
                    case 104: idPartidoP4 = partido.idPartido.ToString(); break;
                    case 105: idPartidoP5 = partido.idPartido.ToString(); break;
                    case 106: idPartidoP6 = partido.idPartido.ToString(); break;
                    case 107: idPartidoP7 = partido.idPartido.ToString(); break;
                    case 108: idPartidoP8 = partido.idPartido.ToString(); break;
                }
            }
        }

        /// <summary>
        /// Builds the 20 form fields shared by save and update: the user, eight id and pick pairs,
        /// numero, round "10", and the action name sent as both key and value, e.g.
        /// updatePoolsMachine=updatePoolsMachine.
        /// </summary>
        private KeyValuePair<string, string>[] BuildSelectionValues(string action)
        {
            return new[]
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
                new KeyValuePair<string, string>("numero", numero.ToString()),
                new KeyValuePair<string, string>("idJornada", "10"),
                new KeyValuePair<string, string>(action, action)
            };
        }

        /// <summary>
        /// Shows the apology as a long alert through the platform's IMessage service. On any
        /// platform other than Android or iOS nothing is shown.
        /// </summary>
        private static void ShowProblem()
        {
            if (Device.OS == TargetPlatform.Android || Device.OS == TargetPlatform.iOS)
            {
                DependencyService.Get<IMessage>().LongAlert(ProblemMessage);
            }
        }
    }
}
