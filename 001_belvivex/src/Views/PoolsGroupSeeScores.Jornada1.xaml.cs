/*
 * Loads one invited user's picks and graded results for round 1 of a group pool, and paints them
 * onto this page's round-1 grid of nine matches. Both methods post the same four identifying form
 * fields to the Settings.GROUP endpoint, each adding a different flag field, and parse the JSON
 * reply with Newtonsoft. jornada1_1 marks the chosen outcome for each match with a checked image
 * and records it in per-match flag and selection fields. jornada1_1_loadResult colours the same
 * row controls green or red and writes the round totals into a summary label. The two touch
 * different properties (image Source versus BackgroundColor), so they can run in either order.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views

{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Fetches the invited user's saved picks for round 1 and shows them. Being async void,
        /// callers cannot await it or see its exceptions; every failure inside the try, whether
        /// from posting, reading, parsing or a null list, ends in the shared alert instead.
        /// </summary>
        async void jornada1_1()
        {
            try
            {
                // Settings.GROUP serves both the picks and the results requests; the flag field in
                // the form body decides which reply comes back.
                var url = new Uri(Settings.GROUP);
                // Sends the invited user, the round ("1", fixed here), the room and the creating
                // user. The last pair's key and value are identical and act only as an operation
                // selector.
                var content = new FormUrlEncodedContent(new[]
                {
                 new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                 new KeyValuePair<string, string>("idJornada", "1"),
                 new KeyValuePair<string, string>("room", room.ToString()),
                 new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                 new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                });

                // The response status is not inspected before parsing, so the body goes to the
                // JSON parser whatever code comes back.
                var result = await clientLoadPoolsExist.PostAsync(url, content);
                {

                    // The body is read by blocking on .Result and parsed into LoadPools. A null
                    // result or a null quiniela list makes the loop below throw, which lands in
                    // the catch.
                    LoadPools loadPools = JsonConvert.DeserializeObject<LoadPools>(result.Content.ReadAsStringAsync().Result);
                    // Each Quiniela entry holds one pick. Entries whose idPartido is outside 11–19
                    // or whose valor is not one of the three recognised words are skipped
                    // silently.
                    foreach (Quiniela q in loadPools.quiniela)
                    {
                        // Match ids 11 to 19 map in order to grid rows P1 to P9 of round 1. For
                        // example, idPartido 15 maps to row P5.
                        if (q.idPartido == 11)
                        {
                            // A pick sets three things together: the row's flag for that outcome,
                            // the checked image on that outcome's control, and the row's selection
                            // string. Nothing is cleared first, so a second entry for the same
                            // match checks another image as well, and only selectionP1J1 keeps
                            // just the last value.
                            if (q.valor == "local") { blLP1J1 = true; localP1J1.Source = "Checked.png"; selectionP1J1 = "local"; }
                            // "empate" is the middle outcome column. It follows the same
                            // three-part update as the other outcomes for this row.
                            if (q.valor == "empate") { blEP1J1 = true; empateP1J1.Source = "Checked.png"; selectionP1J1 = "empate"; }
                            // "visitante" is the third column. Only exact, case-sensitive matches
                            // with these three words take effect.
                            if (q.valor == "visitante") { blVP1J1 = true; visitanteP1J1.Source = "Checked.png"; selectionP1J1 = "visitante"; }
                        }
                        // Rows P2 to P9 repeat the row-1 pattern unchanged. Only the id and the
                        // suffix of the control and field names differ.
                        if (q.idPartido == 12)
                        {
                            if (q.valor == "local") { blLP2J1 = true; localP2J1.Source = "Checked.png"; selectionP2J1 = "local"; }
                            if (q.valor == "empate") { blEP2J1 = true; empateP2J1.Source = "Checked.png"; selectionP2J1 = "empate"; }
                            if (q.valor == "visitante") { blVP2J1 = true; visitanteP2J1.Source = "Checked.png"; selectionP2J1 = "visitante"; }
                        }
                        if (q.idPartido == 13)
                        {
                            if (q.valor == "local") { blLP3J1 = true; localP3J1.Source = "Checked.png"; selectionP3J1 = "local"; }
                            if (q.valor == "empate") { blEP3J1 = true; empateP3J1.Source = "Checked.png"; selectionP3J1 = "empate"; }
                            if (q.valor == "visitante") { blVP3J1 = true; visitanteP3J1.Source = "Checked.png"; selectionP3J1 = "visitante"; }
                        }
                        if (q.idPartido == 14)
                        {
                            if (q.valor == "local") { blLP4J1 = true; localP4J1.Source = "Checked.png"; selectionP4J1 = "local"; }
                            if (q.valor == "empate") { blEP4J1 = true; empateP4J1.Source = "Checked.png"; selectionP4J1 = "empate"; }
                            if (q.valor == "visitante") { blVP4J1 = true; visitanteP4J1.Source = "Checked.png"; selectionP4J1 = "visitante"; }
                        }
                        if (q.idPartido == 15)
                        {
                            if (q.valor == "local") { blLP5J1 = true; localP5J1.Source = "Checked.png"; selectionP5J1 = "local"; }
                            if (q.valor == "empate") { blEP5J1 = true; empateP5J1.Source = "Checked.png"; selectionP5J1 = "empate"; }
                            if (q.valor == "visitante") { blVP5J1 = true; visitanteP5J1.Source = "Checked.png"; selectionP5J1 = "visitante"; }
                        }
                        if (q.idPartido == 16)
                        {
                            if (q.valor == "local") { blLP6J1 = true; localP6J1.Source = "Checked.png"; selectionP6J1 = "local"; }
                            if (q.valor == "empate") { blEP6J1 = true; empateP6J1.Source = "Checked.png"; selectionP6J1 = "empate"; }
                            if (q.valor == "visitante") { blVP6J1 = true; visitanteP6J1.Source = "Checked.png"; selectionP6J1 = "visitante"; }
                        }
                        if (q.idPartido == 17)
                        {
                            if (q.valor == "local") { blLP7J1 = true; localP7J1.Source = "Checked.png"; selectionP7J1 = "local"; }
                            if (q.valor == "empate") { blEP7J1 = true; empateP7J1.Source = "Checked.png"; selectionP7J1 = "empate"; }
                            if (q.valor == "visitante") { blVP7J1 = true; visitanteP7J1.Source = "Checked.png"; selectionP7J1 = "visitante"; }
                        }
                        if (q.idPartido == 18)
                        {
                            if (q.valor == "local") { blLP8J1 = true; localP8J1.Source = "Checked.png"; selectionP8J1 = "local"; }
                            if (q.valor == "empate") { blEP8J1 = true; empateP8J1.Source = "Checked.png"; selectionP8J1 = "empate"; }
                            if (q.valor == "visitante") { blVP8J1 = true; visitanteP8J1.Source = "Checked.png"; selectionP8J1 = "visitante"; }
                        }
                        if (q.idPartido == 19)
                        {
                            if (q.valor == "local") { blLP9J1 = true; localP9J1.Source = "Checked.png"; selectionP9J1 = "local"; }
                            if (q.valor == "empate") { blEP9J1 = true; empateP9J1.Source = "Checked.png"; selectionP9J1 = "empate"; }
                            // Row P9 (match 19) is the last row of the round-1 grid; any higher id
                            // is ignored.
                            if (q.valor == "visitante") { blVP9J1 = true; visitanteP9J1.Source = "Checked.png"; selectionP9J1 = "visitante"; }
                        }
                    }

                }

            }
            catch
            {

                // The same long alert is shown on Android and iOS. On any other platform the
                // failure passes without a message, and whatever was already drawn stays as it is.
                if (Device.OS == TargetPlatform.Android)
                {
                    // IMessage is resolved through DependencyService each time, so a platform
                    // implementation must be registered for this call to succeed.
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
        }

        /// <summary>
        /// Fetches the graded results for the same user, room and round, and colours each of the
        /// nine rows to show a hit or a miss. Like jornada1_1 it is async void and turns every
        /// failure into the same alert.
        /// </summary>
        async void jornada1_1_loadResult()
        {
            try
            {
                var url = new Uri(Settings.GROUP);
                // The only differences from the picks request are the selector pair
                // "loadResultInvitado" and the HttpClient field used to send it.
                var content = new FormUrlEncodedContent(new[]
                {
                 new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                 new KeyValuePair<string, string>("idJornada", "1"),
                 new KeyValuePair<string, string>("room", room.ToString()),
                 new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                 new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                });

                // A separate client field carries this request. Both HttpClient fields are used
                // but not created in these methods.
                var result = await clientLoadResult.PostAsync(url, content);
                {

                    // The body is parsed into LoadResults. A null object or null resultado list
                    // throws inside the try, so the alert appears and no colours change.
                    LoadResults loadResults = JsonConvert.DeserializeObject<LoadResults>(result.Content.ReadAsStringAsync().Result);
                    // Every Resultado overwrites the same controls and the same label. If the list
                    // holds several entries, the last one decides what is shown, and an empty list
                    // leaves the page untouched.
                    foreach (Resultado q in loadResults.resultado)
                    {
                        // Each partidoN string grades row N as a whole. The label at each end of
                        // the row and all three outcome controls take the same colour, whichever
                        // outcome was picked.
                        if (q.partido1.Equals("acierto"))
                        {
                            lbL1J1.BackgroundColor = Color.Green;
                            localP1J1.BackgroundColor = Color.Green;
                            empateP1J1.BackgroundColor = Color.Green;
                            visitanteP1J1.BackgroundColor = Color.Green;
                            lbV1J1.BackgroundColor = Color.Green;
                        }
                        else {
                            // Any value other than exactly "acierto", including an empty string,
                            // counts as a miss and turns the row red. A null partidoN throws
                            // instead, so rows already coloured earlier in this entry keep their
                            // colour and the later ones stay as they were.
                            lbL1J1.BackgroundColor = Color.Red;
                            localP1J1.BackgroundColor = Color.Red;
                            empateP1J1.BackgroundColor = Color.Red;
                            visitanteP1J1.BackgroundColor = Color.Red;
                            lbV1J1.BackgroundColor = Color.Red;
                        }
                        // Rows 2 to 9 follow the row-1 rule, reading partido2 to partido9 in
                        // order. A null value stops the colouring at that row.
                        if (q.partido2.Equals("acierto"))
                        {
                            lbL2J1.BackgroundColor = Color.Green;
                            localP2J1.BackgroundColor = Color.Green;
                            empateP2J1.BackgroundColor = Color.Green;
                            visitanteP2J1.BackgroundColor = Color.Green;
                            lbV2J1.BackgroundColor = Color.Green;
                        }
                        else {
                            lbL2J1.BackgroundColor = Color.Red;
                            localP2J1.BackgroundColor = Color.Red;
                            empateP2J1.BackgroundColor = Color.Red;
                            visitanteP2J1.BackgroundColor = Color.Red;
                            lbV2J1.BackgroundColor = Color.Red;
                        }
                        if (q.partido3.Equals("acierto"))
                        {
                            lbL3J1.BackgroundColor = Color.Green;
                            localP3J1.BackgroundColor = Color.Green;
                            empateP3J1.BackgroundColor = Color.Green;
                            visitanteP3J1.BackgroundColor = Color.Green;
                            lbV3J1.BackgroundColor = Color.Green;
                        }
                        else {
                            lbL3J1.BackgroundColor = Color.Red;
                            localP3J1.BackgroundColor = Color.Red;
                            empateP3J1.BackgroundColor = Color.Red;
                            visitanteP3J1.BackgroundColor = Color.Red;
                            lbV3J1.BackgroundColor = Color.Red;
                        }
                        if (q.partido4.Equals("acierto"))
                        {
                            lbL4J1.BackgroundColor = Color.Green;
                            localP4J1.BackgroundColor = Color.Green;
                            empateP4J1.BackgroundColor = Color.Green;
                            visitanteP4J1.BackgroundColor = Color.Green;
                            lbV4J1.BackgroundColor = Color.Green;
                        }
                        else {
                            lbL4J1.BackgroundColor = Color.Red;
                            localP4J1.BackgroundColor = Color.Red;
                            empateP4J1.BackgroundColor = Color.Red;
                            visitanteP4J1.BackgroundColor = Color.Red;
                            lbV4J1.BackgroundColor = Color.Red;
                        }
                        if (q.partido5.Equals("acierto"))
                        {
                            lbL5J1.BackgroundColor = Color.Green;
                            localP5J1.BackgroundColor = Color.Green;
                            empateP5J1.BackgroundColor = Color.Green;
                            visitanteP5J1.BackgroundColor = Color.Green;
                            lbV5J1.BackgroundColor = Color.Green;
                        }
                        else {
                            lbL5J1.BackgroundColor = Color.Red;
                            localP5J1.BackgroundColor = Color.Red;
                            empateP5J1.BackgroundColor = Color.Red;
                            visitanteP5J1.BackgroundColor = Color.Red;
                            lbV5J1.BackgroundColor = Color.Red;
                        }
                        if (q.partido6.Equals("acierto"))
                        {
                            lbL6J1.BackgroundColor = Color.Green;
                            localP6J1.BackgroundColor = Color.Green;
                            empateP6J1.BackgroundColor = Color.Green;
                            visitanteP6J1.BackgroundColor = Color.Green;
                            lbV6J1.BackgroundColor = Color.Green;
                        }
                        else {
                            lbL6J1.BackgroundColor = Color.Red;
                            localP6J1.BackgroundColor = Color.Red;
                            empateP6J1.BackgroundColor = Color.Red;
                            visitanteP6J1.BackgroundColor = Color.Red;
                            lbV6J1.BackgroundColor = Color.Red;
                        }
                        if (q.partido7.Equals("acierto"))
                        {
                            lbL7J1.BackgroundColor = Color.Green;
                            localP7J1.BackgroundColor = Color.Green;
                            empateP7J1.BackgroundColor = Color.Green;
                            visitanteP7J1.BackgroundColor = Color.Green;
                            lbV7J1.BackgroundColor = Color.Green;
                        }
                        else {
                            lbL7J1.BackgroundColor = Color.Red;
                            localP7J1.BackgroundColor = Color.Red;
                            empateP7J1.BackgroundColor = Color.Red;
                            visitanteP7J1.BackgroundColor = Color.Red;
                            lbV7J1.BackgroundColor = Color.Red;
                        }
                        if (q.partido8.Equals("acierto"))
                        {
                            lbL8J1.BackgroundColor = Color.Green;
                            localP8J1.BackgroundColor = Color.Green;
                            empateP8J1.BackgroundColor = Color.Green;
                            visitanteP8J1.BackgroundColor = Color.Green;
                            lbV8J1.BackgroundColor = Color.Green;
                        }
                        else {
                            lbL8J1.BackgroundColor = Color.Red;
                            localP8J1.BackgroundColor = Color.Red;
                            empateP8J1.BackgroundColor = Color.Red;
                            visitanteP8J1.BackgroundColor = Color.Red;
                            lbV8J1.BackgroundColor = Color.Red;
                        }
                        // partido9 grades the final row, so a full pass colours all nine rows
                        // before the summary text is written.
                        if (q.partido9.Equals("acierto"))
                        {
                            lbL9J1.BackgroundColor = Color.Green;
                            localP9J1.BackgroundColor = Color.Green;
                            empateP9J1.BackgroundColor = Color.Green;
                            visitanteP9J1.BackgroundColor = Color.Green;
                            lbV9J1.BackgroundColor = Color.Green;
                        }
                        else {
                            lbL9J1.BackgroundColor = Color.Red;
                            localP9J1.BackgroundColor = Color.Red;
                            empateP9J1.BackgroundColor = Color.Red;
                            visitanteP9J1.BackgroundColor = Color.Red;
                            lbV9J1.BackgroundColor = Color.Red;
                        }
                        // The summary combines the server's hit count, miss count and points as
                        // returned, with no local arithmetic. For example, acierto 6, noacierto 3
                        // and puntos 6 give three lines under the "Resultado" heading.
                        lbResultJ1.Text = "Resultado \n Aciertos: " + q.acierto + "\n Fallos: " + q.noacierto + "\n Puntos: " + q.puntos;
                    }

                }
            }
            catch
            {

                // This catch repeats the same platform check as jornada1_1, so the two fetch
                // methods fail the same way.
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
