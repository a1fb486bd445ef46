/*
 * Fills in matchday 6 of the page for an invited user's pool. Two async methods each post a form
 * to the Settings.GROUP endpoint and turn the JSON reply into control state; the two forms differ
 * only in their last flag key. jornada6_1 marks the picks already stored for matches 61 to 69 by
 * ticking an image and setting a bool flag and a selection string for each row.
 * jornada6_1_loadResult paints each of the nine rows green or red and writes a score summary. Both
 * read the page fields idUsuario_invitado, room and idUsuario_crear, each uses its own client
 * field, and they set different properties of the pick images (Source versus BackgroundColor), so
 * they can run in either order.
 */
using belvivex.Models;
using Xamarin.Forms;
using Plugin.Connectivity.Abstractions;
using Plugin.Connectivity;
using belvivex.Controllers;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Being async void, the method returns to its caller at the first await and cannot be
        /// awaited, so its own catch is the only place its failures are handled. Nothing here
        /// clears earlier ticks, flags or selections, so a pick set by a previous call stays set.
        /// </summary>
        private async void jornada6_1() 
        {
            try
            {
                    // The URL is the same for both loaders; only the final form field differs,
                    // loadPoolsInvitado here and loadResultInvitado in the result loader.
                    var uriLoadPoolsExist = new Uri(Settings.GROUP);
                    // idJornada is fixed to the text "6"; the three id fields are page fields
                    // converted with ToString, and the flag's value repeats its key.
                    var requestContentLoadPoolsExist = new FormUrlEncodedContent(new[]
                    {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "6"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear",idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado"),
                    });
                    // Any HTTP status is accepted here; a body that is not valid JSON for
                    // LoadPools fails in DeserializeObject below and lands in the catch.
                    var responseLoadPoolsExist = await clientLoadPoolsExist.PostAsync(uriLoadPoolsExist, requestContentLoadPoolsExist);
                    // .Result waits on the current thread until the body string has been read.
                    var contentLoadPoolsExist = responseLoadPoolsExist.Content.ReadAsStringAsync().Result;
                    LoadPools poolDataExist;
                    // A body holding the JSON literal null leaves poolDataExist null, so the
                    // foreach below throws and the catch shows the alert.
                    poolDataExist = JsonConvert.DeserializeObject<LoadPools>(contentLoadPoolsExist);
                    // Each entry names one match (idPartido) and the pick stored for it (valor).
                    // Ids 61 to 69 map to rows 1 to 9; for example idPartido 64 with valor
                    // "empate" sets blEP4J6, ticks empateP4J6 and stores "empate" in
                    // selectionP4J6. Any other id is skipped without effect.
                    foreach (var quiniela in poolDataExist.quiniela)
                    {                  
                               if (quiniela.idPartido == 61) 
                               {
                                     // The three checks are independent ifs with exact,
                                     // case-sensitive comparison, so "Local" matches nothing. If
                                     // two entries for the same match arrive, both images are
                                     // ticked and the selection string keeps the later value.
                                     if (quiniela.valor == "local") { blLP1J6 = true; localP1J6.Source = "Checked.png"; selectionP1J6 = "local"; }
                                     if (quiniela.valor == "empate") { blEP1J6 = true; empateP1J6.Source = "Checked.png"; selectionP1J6 = "empate";}
                                     if (quiniela.valor == "visitante") { blVP1J6 = true; visitanteP1J6.Source = "Checked.png"; selectionP1J6 = "visitante";}
                               } 
                               if (quiniela.idPartido == 62) 
                               {
                                     if (quiniela.valor == "local") { blLP2J6 = true; localP2J6.Source = "Checked.png"; selectionP2J6 = "local"; }
                                     if (quiniela.valor == "empate") { blEP2J6 = true; empateP2J6.Source = "Checked.png";  selectionP2J6 = "empate"; }
                                     if (quiniela.valor == "visitante") { blVP2J6 = true; visitanteP2J6.Source = "Checked.png"; selectionP2J6 = "visitante"; }
                               } 
                               if (quiniela.idPartido == 63) 
                               {
                                     if (quiniela.valor == "local") { blLP3J6 = true; localP3J6.Source = "Checked.png";  selectionP3J6 = "local";}
                                     if (quiniela.valor == "empate") { blEP3J6 = true; empateP3J6.Source = "Checked.png";  selectionP3J6 = "empate";}
                                     if (quiniela.valor == "visitante") { blVP3J6 = true; visitanteP3J6.Source = "Checked.png"; selectionP3J6 = "visitante";}
                               } 
                               if (quiniela.idPartido == 64) 
                               {
                                     if (quiniela.valor == "local") { blLP4J6 = true; localP4J6.Source = "Checked.png"; selectionP4J6 = "local"; }
                                     if (quiniela.valor == "empate") { blEP4J6 = true; empateP4J6.Source = "Checked.png"; selectionP4J6 = "empate";}
                                     if (quiniela.valor == "visitante") { blVP4J6 = true; visitanteP4J6.Source = "Checked.png"; selectionP4J6 = "visitante";}
                               } 
                               if (quiniela.idPartido == 65) 
                               {
                                     if (quiniela.valor == "local") { blLP5J6 = true; localP5J6.Source = "Checked.png"; selectionP5J6 = "local"; }
                                     if (quiniela.valor == "empate") { blEP5J6 = true; empateP5J6.Source = "Checked.png"; selectionP5J6 = "empate";}
                                     if (quiniela.valor == "visitante") { blVP5J6 = true; visitanteP5J6.Source = "Checked.png"; selectionP5J6 = "visitante";}
                               } 
                               if (quiniela.idPartido == 66) 
                               {
                                     if (quiniela.valor == "local") { blLP6J6 = true; localP6J6.Source = "Checked.png"; selectionP6J6 = "local"; }
                                     if (quiniela.valor == "empate") { blEP6J6 = true; empateP6J6.Source = "Checked.png"; selectionP6J6 = "empate";}
                                     if (quiniela.valor == "visitante") { blVP6J6 = true; visitanteP6J6.Source = "Checked.png"; selectionP6J6 = "visitante";}
                               } 
                               if (quiniela.idPartido == 67) 
                               {
                                     if (quiniela.valor == "local") { blLP7J6 = true; localP7J6.Source = "Checked.png"; selectionP7J6 = "local"; }
                                     if (quiniela.valor == "empate") { blEP7J6 = true; empateP7J6.Source = "Checked.png";  selectionP7J6 = "empate"; }
                                     if (quiniela.valor == "visitante") { blVP7J6 = true; visitanteP7J6.Source = "Checked.png"; selectionP7J6 = "visitante";}
                               }
                               if (quiniela.idPartido == 68) 
                               {
                                     if (quiniela.valor == "local") { blLP8J6 = true; localP8J6.Source = "Checked.png"; selectionP8J6 = "local"; }
                                     if (quiniela.valor == "empate") { blEP8J6 = true; empateP8J6.Source = "Checked.png";  selectionP8J6 = "empate";}
                                     if (quiniela.valor == "visitante") { blVP8J6 = true; visitanteP8J6.Source = "Checked.png"; selectionP8J6 = "visitante";}
                               } 
                               if (quiniela.idPartido == 69) 
                               {
                                     if (quiniela.valor == "local") { blLP9J6 = true; localP9J6.Source = "Checked.png"; selectionP9J6 = "local"; }
                                     if (quiniela.valor == "empate") { blEP9J6 = true; empateP9J6.Source = "Checked.png";  selectionP9J6 = "empate"; }
                                     if (quiniela.valor == "visitante") { blVP9J6 = true; visitanteP9J6.Source = "Checked.png"; selectionP9J6 = "visitante";}
                               } 
                    }
            }
            catch
            {
                    // Any exception from the request, the body read, parsing or a control update
                    // ends here, and rows ticked before the failure stay ticked. Only Android and
                    // iOS show the toast; on any other platform the failure passes silently.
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
        /// Colors each of the nine match rows of matchday 6 by whether that pick hit and writes the
        /// totals into lbResultJ6. Like the picks loader it is async void, so callers cannot await
        /// it and its catch is the only handler.
        /// </summary>
        private async void jornada6_1_loadResult()
        {
            try
            {  
                var uriLoadResult = new Uri(Settings.GROUP);
                var requestContentLoadResult = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "6"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear",idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado"),
                });
                // Posts through clientLoadResult, a different client field from the picks loader,
                // and likewise takes the reply's body whatever its HTTP status.
                var responseLoadResult = await clientLoadResult.PostAsync(uriLoadResult, requestContentLoadResult);
                var contentLoadResult = responseLoadResult.Content.ReadAsStringAsync().Result;
                LoadResults resultData;
                resultData = JsonConvert.DeserializeObject<LoadResults>(contentLoadResult);

                // Every field of every entry is written to the same controls, so with several
                // entries the last one wins; with an empty list no row is colored and lbResultJ6
                // keeps its earlier text.
                foreach (var resultado in resultData.resultado)
                     {   
                         // A row covers five views: lbL1J6, the three pick images and lbV1J6. Only
                         // the exact string "acierto" turns them green and any other value turns
                         // them red. A null partido1 makes Equals throw, which skips the rest of
                         // the entry and shows the alert.
                         if (resultado.partido1.Equals("acierto")) {lbL1J6.BackgroundColor = Color.Green; localP1J6.BackgroundColor = Color.Green; empateP1J6.BackgroundColor = Color.Green; visitanteP1J6.BackgroundColor = Color.Green; lbV1J6.BackgroundColor = Color.Green; }
                         else { lbL1J6.BackgroundColor = Color.Red; localP1J6.BackgroundColor = Color.Red; empateP1J6.BackgroundColor = Color.Red; visitanteP1J6.BackgroundColor = Color.Red; lbV1J6.BackgroundColor = Color.Red; }
                         // Rows are handled in order 1 to 9, so a throw at row 2 leaves row 1
                         // freshly colored while rows 2 to 9 and the label keep their previous
                         // state.
                         if (resultado.partido2.Equals("acierto")) 
                         {
                             lbL2J6.BackgroundColor = Color.Green; localP2J6.BackgroundColor = Color.Green;
                             empateP2J6.BackgroundColor = Color.Green; visitanteP2J6.BackgroundColor = Color.Green;
                             lbV2J6.BackgroundColor = Color.Green;
                         }
                         else {
                             lbL2J6.BackgroundColor = Color.Red; localP2J6.BackgroundColor = Color.Red; 
                             empateP2J6.BackgroundColor = Color.Red; visitanteP2J6.BackgroundColor = Color.Red; 
                             lbV2J6.BackgroundColor = Color.Red;
                         }
                         // Green and red branches set the same five properties, so each call fully
                         // overwrites a row's colors rather than mixing them with an earlier
                         // reply.
                         if (resultado.partido3.Equals("acierto")) 
                         {
                            lbL3J6.BackgroundColor = Color.Green; localP3J6.BackgroundColor  = Color.Green; empateP3J6.BackgroundColor = Color.Green; 
                            visitanteP3J6.BackgroundColor = Color.Green; lbV3J6.BackgroundColor  = Color.Green;
                         }
                         else
                         {
                            lbL3J6.BackgroundColor = Color.Red; localP3J6.BackgroundColor = Color.Red; empateP3J6.BackgroundColor = Color.Red; 
                            visitanteP3J6.BackgroundColor = Color.Red; lbV3J6.BackgroundColor = Color.Red;
                         }

                         if (resultado.partido4.Equals("acierto")) { lbL4J6.BackgroundColor = Color.Green; localP4J6.BackgroundColor = Color.Green; empateP4J6.BackgroundColor = Color.Green; visitanteP4J6.BackgroundColor = Color.Green; lbV4J6.BackgroundColor = Color.Green; }
                         else { lbL4J6.BackgroundColor = Color.Red; localP4J6.BackgroundColor = Color.Red; empateP4J6.BackgroundColor = Color.Red; visitanteP4J6.BackgroundColor = Color.Red; lbV4J6.BackgroundColor = Color.Red; }
                         if (resultado.partido5.Equals("acierto")) { lbL5J6.BackgroundColor = Color.Green; localP5J6.BackgroundColor = Color.Green; empateP5J6.BackgroundColor = Color.Green; visitanteP5J6.BackgroundColor = Color.Green; lbV5J6.BackgroundColor = Color.Green; }
                         else { lbL5J6.BackgroundColor = Color.Red; localP5J6.BackgroundColor = Color.Red; empateP5J6.BackgroundColor = Color.Red; visitanteP5J6.BackgroundColor = Color.Red; lbV5J6.BackgroundColor = Color.Red; }
                         if (resultado.partido6.Equals("acierto")) { lbL6J6.BackgroundColor = Color.Green; localP6J6.BackgroundColor = Color.Green; empateP6J6.BackgroundColor = Color.Green; visitanteP6J6.BackgroundColor = Color.Green; lbV6J6.BackgroundColor = Color.Green; }
                         else { lbL6J6.BackgroundColor = Color.Red; localP6J6.BackgroundColor = Color.Red; empateP6J6.BackgroundColor = Color.Red; visitanteP6J6.BackgroundColor = Color.Red; lbV6J6.BackgroundColor = Color.Red; }
                         if (resultado.partido7.Equals("acierto")) { lbL7J6.BackgroundColor = Color.Green; localP7J6.BackgroundColor = Color.Green; empateP7J6.BackgroundColor = Color.Green; visitanteP7J6.BackgroundColor = Color.Green; lbV7J6.BackgroundColor = Color.Green; }
                         else { lbL7J6.BackgroundColor = Color.Red; localP7J6.BackgroundColor = Color.Red; empateP7J6.BackgroundColor = Color.Red; visitanteP7J6.BackgroundColor = Color.Red; lbV7J6.BackgroundColor = Color.Red; }
                         if (resultado.partido8.Equals("acierto")) { lbL8J6.BackgroundColor = Color.Green; localP8J6.BackgroundColor = Color.Green; empateP8J6.BackgroundColor = Color.Green; visitanteP8J6.BackgroundColor = Color.Green; lbV8J6.BackgroundColor = Color.Green; }
                         else { lbL8J6.BackgroundColor = Color.Red; localP8J6.BackgroundColor = Color.Red; empateP8J6.BackgroundColor = Color.Red; visitanteP8J6.BackgroundColor = Color.Red; lbV8J6.BackgroundColor = Color.Red; }
                         if (resultado.partido9.Equals("acierto")) { lbL9J6.BackgroundColor = Color.Green; localP9J6.BackgroundColor = Color.Green; empateP9J6.BackgroundColor = Color.Green; visitanteP9J6.BackgroundColor = Color.Green; lbV9J6.BackgroundColor = Color.Green; }
                         else { lbL9J6.BackgroundColor = Color.Red; localP9J6.BackgroundColor = Color.Red; empateP9J6.BackgroundColor = Color.Red; visitanteP9J6.BackgroundColor = Color.Red; lbV9J6.BackgroundColor = Color.Red; }

                         // The three counts are concatenated as they come from the server, with no
                         // arithmetic here; for acierto 7, noacierto 2 and puntos 10 the label
                         // shows "Resultado", then " Aciertos: 7", " Fallos: 2" and " Puntos: 10"
                         // on separate lines.
                         lbResultJ6.Text = "Resultado \n Aciertos: " + resultado.acierto + "\n Fallos: " + resultado.noacierto + "\n Puntos: " + resultado.puntos;
                     }
                }
                catch
                {
                    // Unlike the picks loader, this catch shows the toast through the IMessage
                    // dependency service with no platform check.
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
        }
    }
}
