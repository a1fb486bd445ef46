/*
 * Lets the user pick home win, draw or away win (local, empate, visitante) for each of eight
 * matches of jornada 3 on the individual pools page, and loads those picks from the server or
 * sends them to it. Each match slot P1 to P8 has three flags, three image views and one selection
 * string, and its three click handlers keep them in step. jornada3_1 reads the user's saved picks
 * and marks them on screen. jornada3_0 and jornada3_1_update first fetch the match list to fill
 * idPartidoP1 to idPartidoP8, then post all eight id and selection pairs. The posted selections
 * are whatever the handlers or jornada3_1 last stored, so picks must be made or loaded before a
 * save or update is sent.
 */
using System.Threading.Tasks;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Acr.UserDialogs;



using Xamarin.Forms;
using static Xamarin.Forms.DependencyService;
using Toasts.Forms.Plugin.Abstractions;
using static Xamarin.Forms.Device;
using Plugin.Share.Abstractions;
using Plugin.Share;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
        

        /**
       * Quiniela Individual Partido 1
       **/

        private void Indv_LocalP1_click(object sender, EventArgs e)
        {
            // Picking the home side for match 1 clears the other two flags, so after any click
            // exactly one of blLP1, blEP1 and blVP1 is true; the images and selectionP1 below are
            // set to the same choice.
            blLP1 = true;
            blEP1 = false;
            blVP1 = false;

            // Image sources are given as file names; after this handler only the home image shows
            // Checked.png.
            localP1.Source = "Checked.png";
            empateP1.Source = "Unchecked.png";
            visitanteP1.Source = "Unchecked.png";

            // jornada3_0 and jornada3_1_update post this string as selectionP1, and jornada3_1
            // compares against the same three words when loading, so the spelling must match in
            // all three places.
            selectionP1 = "local";
        }

        private void Indv_EmpateP1_click(object sender, EventArgs e)
        {
            // Draw for match 1: same pattern as the home handler, with only the draw flag and
            // image turned on.
            blLP1 = false;
            blEP1 = true;
            blVP1 = false;

            localP1.Source = "Unchecked.png";
            empateP1.Source = "Checked.png";
            visitanteP1.Source = "Unchecked.png";

            // Posted as selectionP1 on the next save or update.
            selectionP1 = "empate";
        }

        private void Indv_VisitanteP1_click(object sender, EventArgs e)
        {
            // Away win for match 1: clears the home and draw flags so only blVP1 stays true.
            blLP1 = false;
            blEP1 = false;
            blVP1 = true;

            localP1.Source = "Unchecked.png";
            empateP1.Source = "Unchecked.png";
            visitanteP1.Source = "Checked.png";

            // Posted as selectionP1 on the next save or update.
            selectionP1 = "visitante";
        }


        /**
      * Quiniela Individual Partido 2
      **/

        private void Indv_LocalP2_click(object sender, EventArgs e)
        {
            // Match 2 repeats the match 1 pattern on the P2 fields: one flag true, one image
            // checked, selectionP2 set to the same word.
            blLP2 = true;
            blEP2 = false;
            blVP2 = false;

            localP2.Source = "Checked.png";
            empateP2.Source = "Unchecked.png";
            visitanteP2.Source = "Unchecked.png";

            selectionP2 = "local";
        }

        private void Indv_EmpateP2_click(object sender, EventArgs e)
        {
            // Draw for match 2; the home and away flags and images are reset.
            blLP2 = false;
            blEP2 = true;
            blVP2 = false;

            localP2.Source = "Unchecked.png";
            empateP2.Source = "Checked.png";
            visitanteP2.Source = "Unchecked.png";

            selectionP2 = "empate";
        }

        private void Indv_VisitanteP2_click(object sender, EventArgs e)
        {
            // Away win for match 2; only blVP2 and visitanteP2 end up on.
            blLP2 = false;
            blEP2 = false;
            blVP2 = true;

            localP2.Source = "Unchecked.png";
            empateP2.Source = "Unchecked.png";
            visitanteP2.Source = "Checked.png";

            selectionP2 = "visitante";
        }


        /**
      * Quiniela Individual Partido 3
      **/

        private void Indv_LocalP3_click(object sender, EventArgs e)
        {
            // Match 3 uses the same three-handler pattern on the P3 fields.
            blLP3 = true;
            blEP3 = false;
            blVP3 = false;

            localP3.Source = "Checked.png";
            empateP3.Source = "Unchecked.png";
            visitanteP3.Source = "Unchecked.png";

            selectionP3 = "local";
        }

        private void Indv_EmpateP3_click(object sender, EventArgs e)
        {
            // Draw for match 3; selectionP3 becomes "empate".
            blLP3 = false;
            blEP3 = true;
            blVP3 = false;

            localP3.Source = "Unchecked.png";
            empateP3.Source = "Checked.png";
            visitanteP3.Source = "Unchecked.png";

            selectionP3 = "empate";
        }

        private void Indv_VisitanteP3_click(object sender, EventArgs e)
        {
            // Away win for match 3; selectionP3 becomes "visitante".
            blLP3 = false;
            blEP3 = false;
            blVP3 = true;

            localP3.Source = "Unchecked.png";
            empateP3.Source = "Unchecked.png";
            visitanteP3.Source = "Checked.png";

            selectionP3 = "visitante";
        }


        /**
      * Quiniela Individual Partido 4
      **/

        private void Indv_LocalP4_click(object sender, EventArgs e)
        {
            // Match 4 follows the same pattern; only the P4 fields change.
            blLP4 = true;
            blEP4 = false;
            blVP4 = false;

            localP4.Source = "Checked.png";
            empateP4.Source = "Unchecked.png";
            visitanteP4.Source = "Unchecked.png";

            selectionP4 = "local";
        }

        private void Indv_EmpateP4_click(object sender, EventArgs e)
        {
            // Draw for match 4; the other two P4 options are cleared.
            blLP4 = false;
            blEP4 = true;
            blVP4 = false;

            localP4.Source = "Unchecked.png";
            empateP4.Source = "Checked.png";
            visitanteP4.Source = "Unchecked.png";

            selectionP4 = "empate";
        }

        private void Indv_VisitanteP4_click(object sender, EventArgs e)
        {
            // Away win for match 4; the other two P4 options are cleared.
            blLP4 = false;
            blEP4 = false;
            blVP4 = true;

            localP4.Source = "Unchecked.png";
            empateP4.Source = "Unchecked.png";
            visitanteP4.Source = "Checked.png";

            selectionP4 = "visitante";
        }


        /**
      * Quiniela Individual Partido 5
      **/

        private void Indv_LocalP5_click(object sender, EventArgs e)
        {
            // Match 5 follows the same pattern on the P5 fields.
            blLP5 = true;
            blEP5 = false;
            blVP5 = false;

            localP5.Source = "Checked.png";
            empateP5.Source = "Unchecked.png";
            visitanteP5.Source = "Unchecked.png";

            selectionP5 = "local";
        }

        private void Indv_EmpateP5_click(object sender, EventArgs e)
        {
            // Draw for match 5.
            blLP5 = false;
            blEP5 = true;
            blVP5 = false;

            localP5.Source = "Unchecked.png";
            empateP5.Source = "Checked.png";
            visitanteP5.Source = "Unchecked.png";

            selectionP5 = "empate";
        }

        private void Indv_VisitanteP5_click(object sender, EventArgs e)
        {
            // Away win for match 5.
            blLP5 = false;
            blEP5 = false;
            blVP5 = true;

            localP5.Source = "Unchecked.png";
            empateP5.Source = "Unchecked.png";
            visitanteP5.Source = "Checked.png";

            selectionP5 = "visitante";
        }


        /**
      * Quiniela Individual Partido 6
      **/

        private void Indv_LocalP6_click(object sender, EventArgs e)
        {
            // Match 6 follows the same pattern on the P6 fields.
            blLP6 = true;
            blEP6 = false;
            blVP6 = false;

            localP6.Source = "Checked.png";
            empateP6.Source = "Unchecked.png";
            visitanteP6.Source = "Unchecked.png";

            selectionP6 = "local";
        }

        private void Indv_EmpateP6_click(object sender, EventArgs e)
        {
            // Draw for match 6.
            blLP6 = false;
            blEP6 = true;
            blVP6 = false;

            localP6.Source = "Unchecked.png";
            empateP6.Source = "Checked.png";
            visitanteP6.Source = "Unchecked.png";

            selectionP6 = "empate";
        }

        private void Indv_VisitanteP6_click(object sender, EventArgs e)
        {
            // Away win for match 6.
            blLP6 = false;
            blEP6 = false;
            blVP6 = true;

            localP6.Source = "Unchecked.png";
            empateP6.Source = "Unchecked.png";
            visitanteP6.Source = "Checked.png";

            selectionP6 = "visitante";
        }


        /**
      * Quiniela Individual Partido 7
      **/

        private void Indv_LocalP7_click(object sender, EventArgs e)
        {
            // Match 7 follows the same pattern on the P7 fields.
            blLP7 = true;
            blEP7 = false;
            blVP7 = false;

            localP7.Source = "Checked.png";
            empateP7.Source = "Unchecked.png";
            visitanteP7.Source = "Unchecked.png";

            selectionP7 = "local";
        }

        private void Indv_EmpateP7_click(object sender, EventArgs e)
        {
            // Draw for match 7.
            blLP7 = false;
            blEP7 = true;
            blVP7 = false;

            localP7.Source = "Unchecked.png";
            empateP7.Source = "Checked.png";
            visitanteP7.Source = "Unchecked.png";

            selectionP7 = "empate";
        }

        private void Indv_VisitanteP7_click(object sender, EventArgs e)
        {
            // Away win for match 7.
            blLP7 = false;
            blEP7 = false;
            blVP7 = true;

            localP7.Source = "Unchecked.png";
            empateP7.Source = "Unchecked.png";
            visitanteP7.Source = "Checked.png";

            selectionP7 = "visitante";
        }


        /**
      * Quiniela Individual Partido 8
      **/

        private void Indv_LocalP8_click(object sender, EventArgs e)
        {
            // Match 8 is the last slot and follows the same pattern on the P8 fields.
            blLP8 = true;
            blEP8 = false;
            blVP8 = false;

            localP8.Source = "Checked.png";
            empateP8.Source = "Unchecked.png";
            visitanteP8.Source = "Unchecked.png";

            selectionP8 = "local";
        }

        private void Indv_EmpateP8_click(object sender, EventArgs e)
        {
            // Draw for match 8.
            blLP8 = false;
            blEP8 = true;
            blVP8 = false;

            localP8.Source = "Unchecked.png";
            empateP8.Source = "Checked.png";
            visitanteP8.Source = "Unchecked.png";

            selectionP8 = "empate";
        }

        private void Indv_VisitanteP8_click(object sender, EventArgs e)
        {
            // Away win for match 8.
            blLP8 = false;
            blEP8 = false;
            blVP8 = true;

            localP8.Source = "Unchecked.png";
            empateP8.Source = "Unchecked.png";
            visitanteP8.Source = "Checked.png";

            selectionP8 = "visitante";
        }


        /**
      * Save the pools of the user
      **/

        public async Task jornada3_0()
        {
            // Saving takes two requests in order. The match list is read first so that the id
            // fields hold values before the picks are posted with them.
            try
            {
                // The cargarPartidos field, whose value is its own name, selects the match-list
                // action on this endpoint. jornada3_1 posts to the same endpoint with cargar
                // instead.
                Uri uriSegundo = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var upvdataLoad = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("idJornada", "3"),
                        new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                     });

                HttpResponseMessage responseLoad = await clientPools.PostAsync(uriSegundo, upvdataLoad);
                // .Result waits for the body to be read. The raw JSON goes into the shared pools
                // field, which jornada3_1 and jornada3_1_update also overwrite.
                pools = responseLoad.Content.ReadAsStringAsync().Result;

                // Each returned match with idPartido 31 to 38 fills the slot at the same offset;
                // for example, idPartido 33 sets idPartidoP3 to "33". Ids outside that range are
                // ignored, and a slot whose id is not in the reply keeps its earlier value. A
                // reply without a partidos list throws here and ends in the catch below.
                foreach (Partido partido in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    if (partido.idPartido == 31) { idPartidoP1 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 32) { idPartidoP2 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 33) { idPartidoP3 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 34) { idPartidoP4 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 35) { idPartidoP5 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 36) { idPartidoP6 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 37) { idPartidoP7 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 38) { idPartidoP8 = partido.idPartido.ToString(); }
                }

                // The save request goes through the same clientPools instance that fetched the
                // match list.
                var clientPool = clientPools;
                var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // Sends the user id, the eight id and selection pairs in slot order, then
                // existe=1, jornada 3, numero and the guardar action.
                var upvdata = new FormUrlEncodedContent(new[] {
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

                        new KeyValuePair<string, string>("existe", "1"),
                        new KeyValuePair<string, string>("idJornada", "3"),
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("guardar", "guardar")
                     });

                HttpResponseMessage response = await clientPool.PostAsync(uri, upvdata);
                poolsSave = response.Content.ReadAsStringAsync().Result;

                // Only a body of exactly "1" counts as success, and then nothing more is done. Any
                // other text, including "1" with surrounding whitespace, leads to the alert.
                if (poolsSave.Equals("1"))
                {
                }
                else
                {
                    // The same long alert is raised through the IMessage service on Android and on
                    // iOS.
                    if (Device.OS == TargetPlatform.Android) {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }

                    if (Device.OS == TargetPlatform.iOS) {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                }
            }
            catch
            {
                // Any exception inside the try ends here with the same alert and is not rethrown,
                // so a caller awaiting this Task sees it finish normally. Examples are a failed
                // request, a bad URI in Settings or JSON that cannot be read.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /**
      * get the pools of the user
      **/

        public async void jornada3_1()
        {
            // jornada3_1 is async void, so callers cannot await it. The marks may appear after the
            // caller has moved on.
            try
            {
                // Same endpoint as the match-list request, but the cargar action with idUsuario
                // and numero asks for this user's saved picks for jornada 3.
                Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var upvData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new KeyValuePair<string, string>("idJornada", "3"),
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("cargar", "cargar")
                     });

                // This load uses clientPoolsLoad, not the clientPools instance used by save and
                // update.
                HttpResponseMessage response = await clientPoolsLoad.PostAsync(uri, upvData);
                pools = response.Content.ReadAsStringAsync().Result;

                // For each saved pick, idPartido 31 to 38 chooses the slot (31 is P1, 38 is P8)
                // and valor chooses the option. For example, idPartido 35 with valor "empate" sets
                // blEP5, checks empateP5 and sets selectionP5 to "empate". Only that option is
                // turned on: the other two flags and images of the match are not reset here. A
                // valor other than the three words changes nothing.
                foreach (Quiniela quiniela in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
                {
                    if (quiniela.idPartido == 31)
                    {
                        if (quiniela.valor == "local") { blLP1 = true; localP1.Source = "Checked.png"; selectionP1 = "local"; }
                        if (quiniela.valor == "empate") { blEP1 = true; empateP1.Source = "Checked.png"; selectionP1 = "empate"; }
                        if (quiniela.valor == "visitante") { blVP1 = true; visitanteP1.Source = "Checked.png"; selectionP1 = "visitante"; }
                    }
                    if (quiniela.idPartido == 32)
                    {
                        if (quiniela.valor == "local") { blLP2 = true; localP2.Source = "Checked.png"; selectionP2 = "local"; }
                        if (quiniela.valor == "empate") { blEP2 = true; empateP2.Source = "Checked.png"; selectionP2 = "empate"; }
                        if (quiniela.valor == "visitante") { blVP2 = true; visitanteP2.Source = "Checked.png"; selectionP2 = "visitante"; }
                    }
                    if (quiniela.idPartido == 33)
                    {
                        if (quiniela.valor == "local") { blLP3 = true; localP3.Source = "Checked.png"; selectionP3 = "local"; }
                        if (quiniela.valor == "empate") { blEP3 = true; empateP3.Source = "Checked.png"; selectionP3 = "empate"; }
                        if (quiniela.valor == "visitante") { blVP3 = true; visitanteP3.Source = "Checked.png"; selectionP3 = "visitante"; }
                    }
                    if (quiniela.idPartido == 34)
                    {
                        if (quiniela.valor == "local") { blLP4 = true; localP4.Source = "Checked.png"; selectionP4 = "local"; }
                        if (quiniela.valor == "empate") { blEP4 = true; empateP4.Source = "Checked.png"; selectionP4 = "empate"; }
                        if (quiniela.valor == "visitante") { blVP4 = true; visitanteP4.Source = "Checked.png"; selectionP4 = "visitante"; }
                    }
                    if (quiniela.idPartido == 35)
                    {
                        if (quiniela.valor == "local") { blLP5 = true; localP5.Source = "Checked.png"; selectionP5 = "local"; }
                        if (quiniela.valor == "empate") { blEP5 = true; empateP5.Source = "Checked.png"; selectionP5 = "empate"; }
                        if (quiniela.valor == "visitante") { blVP5 = true; visitanteP5.Source = "Checked.png"; selectionP5 = "visitante"; }
                    }
                    if (quiniela.idPartido == 36)
                    {
                        if (quiniela.valor == "local") { blLP6 = true; localP6.Source = "Checked.png"; selectionP6 = "local"; }
                        if (quiniela.valor == "empate") { blEP6 = true; empateP6.Source = "Checked.png"; selectionP6 = "empate"; }
                        if (quiniela.valor == "visitante") { blVP6 = true; visitanteP6.Source = "Checked.png"; selectionP6 = "visitante"; }
                    }
                    if (quiniela.idPartido == 37)
                    {
                        if (quiniela.valor == "local") { blLP7 = true; localP7.Source = "Checked.png"; selectionP7 = "local"; }
                        if (quiniela.valor == "empate") { blEP7 = true; empateP7.Source = "Checked.png"; selectionP7 = "empate"; }
                        if (quiniela.valor == "visitante") { blVP7 = true; visitanteP7.Source = "Checked.png"; selectionP7 = "visitante"; }
                    }
                    // Last slot; a pick with any other idPartido falls through every branch and is
                    // skipped.
                    if (quiniela.idPartido == 38)
                    {
                        if (quiniela.valor == "local") { blLP8 = true; localP8.Source = "Checked.png"; selectionP8 = "local"; }
                        if (quiniela.valor == "empate") { blEP8 = true; empateP8.Source = "Checked.png"; selectionP8 = "empate"; }
                        if (quiniela.valor == "visitante") { blVP8 = true; visitanteP8.Source = "Checked.png"; selectionP8 = "visitante"; }
                    }
                }
            }
            catch
            {
                // Any failure while loading shows the same alert, and the page keeps whatever
                // marks it already had.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /**
      * Update the pools of the user
      **/

        public async Task jornada3_1_update()
        {
            // Same two-step flow as jornada3_0: refresh idPartidoP1 to idPartidoP8 from the match
            // list, then post all eight picks, this time with the actualizar action.
            try
            {
                Uri uriSegundo = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var upvdataLoad = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("idJornada", "3"),
                        new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                     });

                HttpResponseMessage responseLoad = await clientPools.PostAsync(uriSegundo, upvdataLoad);
                // This overwrites the pools field that jornada3_1 also uses for its reply.
                pools = responseLoad.Content.ReadAsStringAsync().Result;

                // Same id mapping as in the save: idPartido 31 to 38 fill slots P1 to P8, and a
                // missing id leaves its slot unchanged.
                foreach (Partido partido in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    if (partido.idPartido == 31) { idPartidoP1 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 32) { idPartidoP2 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 33) { idPartidoP3 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 34) { idPartidoP4 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 35) { idPartidoP5 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 36) { idPartidoP6 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 37) { idPartidoP7 = partido.idPartido.ToString(); }
                    if (partido.idPartido == 38) { idPartidoP8 = partido.idPartido.ToString(); }
                }

                var clientPool = clientPools;
                var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // Unlike the save request, no existe field is sent. The other fields have the same
                // names and order, and the last one names the actualizar action.
                var updata = new FormUrlEncodedContent(new[] {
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

                        new KeyValuePair<string, string>("idJornada", "3"),
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("actualizar", "actualizar")
                     });

                HttpResponseMessage response = await clientPool.PostAsync(uri, updata);
                poolsSave = response.Content.ReadAsStringAsync().Result;

                // Same success test as the save: only a body of exactly "1" avoids the alert.
                if (poolsSave.Equals("1"))
                {
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android) {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }

                    if (Device.OS == TargetPlatform.iOS) {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                }
            }
            catch
            {
                // Exceptions are swallowed after the alert, so the returned Task completes without
                // error.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
