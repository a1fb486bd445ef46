/*
 * Loads an invited user's jornada 9 picks and graded results from the group endpoint into the
 * shared page. jornada9_1 posts the user, room and creator ids with idJornada 9. For each returned
 * pick on matches 91 to 99 it sets a flag, a Checked.png image and a selection string.
 * jornada9_1_loadResult posts the same ids under another operation key, colours each of the nine
 * rows green or red, then writes hits, misses and points into lbResultJ9. Both are async void with
 * a catch-all, so they run unawaited and report failure only as a toast. They touch Source and
 * BackgroundColor respectively on the same images, so either may finish first.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Controllers;
using belvivex.Models;
using Toasts.Forms.Plugin.Abstractions;

namespace belvivex.Views
{
	public partial class PoolsGroupSeeScores : ContentPage
	{
        /// <summary>
        /// Marks jornada 9 picks already saved for this user. Flags and images are switched on but
        /// never off. A second call, or a call after the user tapped other options, therefore adds
        /// checks instead of resetting a row.
        /// </summary>
        public async void jornada9_1()
        {
            try
            {
                // Same endpoint as the result request below. The last form key is what tells the
                // two requests apart.
                var uriLoadPoolsExist = new Uri(Settings.GROUP);
                // The three ids are sent as their ToString text. idJornada is a fixed "9", which
                // is why the loop only looks for match ids 91 to 99.
                var bodyParametersLoadPoolsExist = new FormUrlEncodedContent(new[]{
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "9"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                });
                // Control returns to the caller until the response arrives. When started from the
                // UI thread, the code after the await resumes there, which is what lets the loop
                // assign control properties.
                var responseLoadPoolsExist = await clientLoadPoolsExist.PostAsync(uriLoadPoolsExist, bodyParametersLoadPoolsExist);

                // The status code is never checked, so an error body is read and parsed like a
                // normal one. .Result waits synchronously for the string.
                var responseStringLoadPoolsExist = responseLoadPoolsExist.Content.ReadAsStringAsync().Result;

                // A body that is not valid LoadPools JSON throws here, and a null quiniela throws
                // at the foreach. Both end in the catch and the toast, with no row marked.
                var resultLoadPoolsExist = JsonConvert.DeserializeObject<LoadPools>(responseStringLoadPoolsExist);

                // Each value is one saved pick keyed by idPartido. Ids outside 91 to 99 match no
                // branch and are skipped without error.
                foreach (var value in resultLoadPoolsExist.quiniela)
                {

                    // The row slot is idPartido minus 90, so 91 is row P1 and 99 is row P9.
                    if (value.idPartido == 91)
                    {
                        // valor is compared with ==, an exact ordinal match, so "Local" or a
                        // padded string marks nothing. The three tests are separate ifs rather
                        // than else-ifs, but one entry can equal only one string, so it sets at
                        // most one of the three.
                        if (value.valor == "local")
                        {
                            blLP1J9 = true;
                            localP1J9.Source = "Checked.png";
                            selectionP1J9 = "local";
                        }

                        // If the list carries both a local and an empate entry for match 91,
                        // blLP1J9 and blEP1J9 both stay true and both images show Checked.png.
                        // selectionP1J9 holds whichever entry came later.
                        if (value.valor == "empate")
                        {
                            blEP1J9 = true;
                            empateP1J9.Source = "Checked.png";
                            selectionP1J9 = "empate";
                        }

                        // selectionP1J9 ends up as one of three literal strings. If no matching
                        // entry for match 91 arrives, it keeps whatever value it had before this
                        // call.
                        if (value.valor == "visitante")
                        {
                            blVP1J9 = true;
                            visitanteP1J9.Source = "Checked.png";
                            selectionP1J9 = "visitante";
                        }

                    }

                    // Trace for an entry with idPartido 92 and valor "visitante": it fails the 91
                    // test and enters here. It then skips the local and empate tests and sets
                    // blVP2J9, visitanteP2J9.Source and selectionP2J9 to "visitante".
                    if (value.idPartido == 92)
                    {

                        if (value.valor == "local")
                        {
                            blLP2J9 = true;
                            localP2J9.Source = "Checked.png";
                            selectionP2J9 = "local";
                        }

                        if (value.valor == "empate")
                        {
                            blEP2J9 = true;
                            empateP2J9.Source = "Checked.png";
                            selectionP2J9 = "empate";
                        }

                        if (value.valor == "visitante")
                        {
                            blVP2J9 = true;
                            visitanteP2J9.Source = "Checked.png";
                            selectionP2J9 = "visitante";
                        }

                    }

                    if (value.idPartido == 93)
                    {

                        if (value.valor == "local")
                        {
                            blLP3J9 = true;
                            localP3J9.Source = "Checked.png";
                            selectionP3J9 = "local";
                        }

                        if (value.valor == "empate")
                        {
                            blEP3J9 = true;
                            empateP3J9.Source = "Checked.png";
                            selectionP3J9 = "empate";
                        }

                        if (value.valor == "visitante")
                        {
                            blVP3J9 = true;
                            visitanteP3J9.Source = "Checked.png";
                            selectionP3J9 = "visitante";
                        }

                    }

                    if (value.idPartido == 94)
                    {

                        if (value.valor == "local")
                        {
                            blLP4J9 = true;
                            localP4J9.Source = "Checked.png";
                            selectionP4J9 = "local";
                        }

                        if (value.valor == "empate")
                        {
                            blEP4J9 = true;
                            empateP4J9.Source = "Checked.png";
                            selectionP4J9 = "empate";
                        }

                        if (value.valor == "visitante")
                        {
                            blVP4J9 = true;
                            visitanteP4J9.Source = "Checked.png";
                            selectionP4J9 = "visitante";
                        }

                    }

                    if (value.idPartido == 95)
                    {

                        if (value.valor == "local")
                        {
                            blLP5J9 = true;
                            localP5J9.Source = "Checked.png";
                            selectionP5J9 = "local";
                        }

                        if (value.valor == "empate")
                        {
                            blEP5J9 = true;
                            empateP5J9.Source = "Checked.png";
                            selectionP5J9 = "empate";
                        }

                        if (value.valor == "visitante")
                        {
                            blVP5J9 = true;
                            visitanteP5J9.Source = "Checked.png";
                            selectionP5J9 = "visitante";
                        }

                    }

                    if (value.idPartido == 96)
                    {

                        if (value.valor == "local")
                        {
                            blLP6J9 = true;
                            localP6J9.Source = "Checked.png";
                            selectionP6J9 = "local";
                        }

                        if (value.valor == "empate")
                        {
                            blEP6J9 = true;
                            empateP6J9.Source = "Checked.png";
                            selectionP6J9 = "empate";
                        }

                        if (value.valor == "visitante")
                        {
                            blVP6J9 = true;
                            visitanteP6J9.Source = "Checked.png";
                            selectionP6J9 = "visitante";
                        }

                    }

                    if (value.idPartido == 97)
                    {

                        if (value.valor == "local")
                        {
                            blLP7J9 = true;
                            localP7J9.Source = "Checked.png";
                            selectionP7J9 = "local";
                        }

                        if (value.valor == "empate")
                        {
                            blEP7J9 = true;
                            empateP7J9.Source = "Checked.png";
                            selectionP7J9 = "empate";
                        }

                        if (value.valor == "visitante")
                        {
                            blVP7J9 = true;
                            visitanteP7J9.Source = "Checked.png";
                            selectionP7J9 = "visitante";
                        }

                    }

                    // Each block writes only its own row's fields and tests a distinct id, so the
                    // order of the blocks does not change the outcome.
                    if (value.idPartido == 98)
                    {

                        if (value.valor == "local")
                        {
                            blLP8J9 = true;
                            localP8J9.Source = "Checked.png";
                            selectionP8J9 = "local";
                        }

                        if (value.valor == "empate")
                        {
                            blEP8J9 = true;
                            empateP8J9.Source = "Checked.png";
                            selectionP8J9 = "empate";
                        }

                        if (value.valor == "visitante")
                        {
                            blVP8J9 = true;
                            visitanteP8J9.Source = "Checked.png";
                            selectionP8J9 = "visitante";
                        }

                    }

                    // Match 99 is the last row. An id of 100 or above finds no block and is
                    // dropped.
                    if (value.idPartido == 99)
                    {

                        if (value.valor == "local")
                        {
                            blLP9J9 = true;
                            localP9J9.Source = "Checked.png";
                            selectionP9J9 = "local";
                        }

                        if (value.valor == "empate")
                        {
                            blEP9J9 = true;
                            empateP9J9.Source = "Checked.png";
                            selectionP9J9 = "empate";
                        }

                        if (value.valor == "visitante")
                        {
                            blVP9J9 = true;
                            visitanteP9J9.Source = "Checked.png";
                            selectionP9J9 = "visitante";
                        }

                    }

                }


            }
            catch
            {
                // The Android and iOS branches show the same message. On any other platform the
                // failure passes with no message.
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
        /// Paints the jornada 9 rows from the graded result and fills the summary label.
        /// </summary>
        public async void jornada9_1_loadResult()
        {
            try
            {
                var uriLoadResult = new Uri(Settings.GROUP);
                // Same ids and fixed idJornada "9" as the picks request. Only the last key
                // differs: loadResultInvitado instead of loadPoolsInvitado.
                var bodyParametersLoadPoolsExist = new FormUrlEncodedContent(new[]{
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "9"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                });
                // Sent through clientLoadResult, the same field the jornada 8 result method uses.
                var responseLoadResult = await clientLoadResult.PostAsync(uriLoadResult, bodyParametersLoadPoolsExist);

                // .Result blocks until the body string is ready. As above, a non-success status is
                // parsed like any other body.
                var responseStringLoadResult = responseLoadResult.Content.ReadAsStringAsync().Result;

                // A parse failure, or a null resultado, ends in the catch before any row is
                // coloured.
                var resultLoadResult = JsonConvert.DeserializeObject<LoadResults>(responseStringLoadResult);

                // Each element repaints all nine rows and rewrites the summary, so if several come
                // back the last one decides what is shown. An empty list changes nothing on the
                // page.
                foreach (var value in resultLoadResult.resultado)
                {
                    // String.Equals gives a hit only for exactly "acierto". Red therefore means
                    // any value other than that exact string.
                    if (value.partido1.Equals("acierto"))
                    {
                        // The two labels and the three pick images share one colour, so the row
                        // reads as a single band whichever option the user chose.
                        lbL1J9.BackgroundColor = Color.Green;
                        localP1J9.BackgroundColor = Color.Green;
                        empateP1J9.BackgroundColor = Color.Green;
                        visitanteP1J9.BackgroundColor = Color.Green;
                        lbV1J9.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL1J9.BackgroundColor = Color.Red;
                        localP1J9.BackgroundColor = Color.Red;
                        empateP1J9.BackgroundColor = Color.Red;
                        visitanteP1J9.BackgroundColor = Color.Red;
                        lbV1J9.BackgroundColor = Color.Red;
                    }

                    // A null partido2 throws NullReferenceException here. Row 1 keeps the colour
                    // just set, rows 2 to 9 and the summary are skipped, and the catch shows the
                    // toast.
                    if (value.partido2.Equals("acierto"))
                    {
                        lbL2J9.BackgroundColor = Color.Green;
                        localP2J9.BackgroundColor = Color.Green;
                        empateP2J9.BackgroundColor = Color.Green;
                        visitanteP2J9.BackgroundColor = Color.Green;
                        lbV2J9.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL2J9.BackgroundColor = Color.Red;
                        localP2J9.BackgroundColor = Color.Red;
                        empateP2J9.BackgroundColor = Color.Red;
                        visitanteP2J9.BackgroundColor = Color.Red;
                        lbV2J9.BackgroundColor = Color.Red;
                    }

                    if (value.partido3.Equals("acierto"))
                    {
                        lbL3J9.BackgroundColor = Color.Green;
                        localP3J9.BackgroundColor = Color.Green;
                        empateP3J9.BackgroundColor = Color.Green;
                        visitanteP3J9.BackgroundColor = Color.Green;
                        lbV3J9.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL3J9.BackgroundColor = Color.Red;
                        localP3J9.BackgroundColor = Color.Red;
                        empateP3J9.BackgroundColor = Color.Red;
                        visitanteP3J9.BackgroundColor = Color.Red;
                        lbV3J9.BackgroundColor = Color.Red;
                    }

                    if (value.partido4.Equals("acierto"))
                    {
                        lbL4J9.BackgroundColor = Color.Green;
                        localP4J9.BackgroundColor = Color.Green;
                        empateP4J9.BackgroundColor = Color.Green;
                        visitanteP4J9.BackgroundColor = Color.Green;
                        lbV4J9.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL4J9.BackgroundColor = Color.Red;
                        localP4J9.BackgroundColor = Color.Red;
                        empateP4J9.BackgroundColor = Color.Red;
                        visitanteP4J9.BackgroundColor = Color.Red;
                        lbV4J9.BackgroundColor = Color.Red;
                    }

                    if (value.partido5.Equals("acierto"))
                    {
                        lbL5J9.BackgroundColor = Color.Green;
                        localP5J9.BackgroundColor = Color.Green;
                        empateP5J9.BackgroundColor = Color.Green;
                        visitanteP5J9.BackgroundColor = Color.Green;
                        lbV5J9.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL5J9.BackgroundColor = Color.Red;
                        localP5J9.BackgroundColor = Color.Red;
                        empateP5J9.BackgroundColor = Color.Red;
                        visitanteP5J9.BackgroundColor = Color.Red;
                        lbV5J9.BackgroundColor = Color.Red;
                    }

                    if (value.partido6.Equals("acierto"))
                    {
                        lbL6J9.BackgroundColor = Color.Green;
                        localP6J9.BackgroundColor = Color.Green;
                        empateP6J9.BackgroundColor = Color.Green;
                        visitanteP6J9.BackgroundColor = Color.Green;
                        lbV6J9.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL6J9.BackgroundColor = Color.Red;
                        localP6J9.BackgroundColor = Color.Red;
                        empateP6J9.BackgroundColor = Color.Red;
                        visitanteP6J9.BackgroundColor = Color.Red;
                        lbV6J9.BackgroundColor = Color.Red;
                    }

                    if (value.partido7.Equals("acierto"))
                    {
                        lbL7J9.BackgroundColor = Color.Green;
                        localP7J9.BackgroundColor = Color.Green;
                        empateP7J9.BackgroundColor = Color.Green;
                        visitanteP7J9.BackgroundColor = Color.Green;
                        lbV7J9.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL7J9.BackgroundColor = Color.Red;
                        localP7J9.BackgroundColor = Color.Red;
                        empateP7J9.BackgroundColor = Color.Red;
                        visitanteP7J9.BackgroundColor = Color.Red;
                        lbV7J9.BackgroundColor = Color.Red;
                    }

                    if (value.partido8.Equals("acierto"))
                    {
                        lbL8J9.BackgroundColor = Color.Green;
                        localP8J9.BackgroundColor = Color.Green;
                        empateP8J9.BackgroundColor = Color.Green;
                        visitanteP8J9.BackgroundColor = Color.Green;
                        lbV8J9.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL8J9.BackgroundColor = Color.Red;
                        localP8J9.BackgroundColor = Color.Red;
                        empateP8J9.BackgroundColor = Color.Red;
                        visitanteP8J9.BackgroundColor = Color.Red;
                        lbV8J9.BackgroundColor = Color.Red;
                    }

                    if (value.partido9.Equals("acierto"))
                    {
                        lbL9J9.BackgroundColor = Color.Green;
                        localP9J9.BackgroundColor = Color.Green;
                        empateP9J9.BackgroundColor = Color.Green;
                        visitanteP9J9.BackgroundColor = Color.Green;
                        lbV9J9.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL9J9.BackgroundColor = Color.Red;
                        localP9J9.BackgroundColor = Color.Red;
                        empateP9J9.BackgroundColor = Color.Red;
                        visitanteP9J9.BackgroundColor = Color.Red;
                        lbV9J9.BackgroundColor = Color.Red;
                    }

                    // Example: acierto 5, noacierto 4, puntos 10 renders as "Resultado " followed
                    // by " Aciertos: 5", " Fallos: 4" and " Puntos: 10" on separate lines, each
                    // with a leading space from "\n ". The fields are concatenated as returned,
                    // with no formatting.
                    lbResultJ9.Text = "Resultado \n Aciertos: " + value.acierto + "\n Fallos: " + value.noacierto + "\n Puntos: " + value.puntos;
                }
            }
            catch
            {
                // Unlike the other handlers in these files, this toast is requested without any
                // platform check.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }       
        }
    }
}
