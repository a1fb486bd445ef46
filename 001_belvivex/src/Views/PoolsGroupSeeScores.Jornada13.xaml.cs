/*
 * Does the same work for matchday 13, covering matches 131 to 139. One method restores the guest's
 * picks by ticking an image and setting a flag and a selection string per row. The other fetches
 * the graded results, paints each row green or red and fills lbResultJ13. Both post
 * idUsuario_invitado, room, idUsuario_crear, idJornada 13 and an action marker to Settings.GROUP,
 * read the body, parse it with Json.NET and walk the returned list on the page's controls. Because
 * one method sets image sources and the other only colours and label text, the order in which they
 * complete does not change the final screen. Failures are caught inside each method and reported
 * with an alert on Android and iOS.
 */
using belvivex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Reloads the matchday-13 picks. It is async void, so the caller regains control at the
        /// first await and can neither await its end nor observe its exceptions. The try below is
        /// the only place its failures are handled.
        /// </summary>
        async void jornada13_1()
        {
            // The try also covers creating the Uri, so a malformed Settings.GROUP value ends in
            // the alert rather than escaping.
            try
            {
                var uri = new Uri(Settings.GROUP);
                // This form differs from the results request only in its last key:
                // loadPoolsInvitado here and loadResultInvitado there. idJornada is the literal
                // 13, so this method always asks for matchday 13.
                System.Net.Http.FormUrlEncodedContent formContent = new System.Net.Http.FormUrlEncodedContent(new[]
                {
                    new System.Collections.Generic.KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "13"),
                    new System.Collections.Generic.KeyValuePair<string, string>("room", room.ToString()),
                    new System.Collections.Generic.KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new System.Collections.Generic.KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                });

                // The POST goes through the page-level clientLoadPoolsExist, the same client
                // jornada12_1 uses. Whatever status comes back, the body goes on to the parser.
                HttpResponseMessage response = await clientLoadPoolsExist.PostAsync(uri, formContent);
                var jsonString = new LoadPools();
                // Blocks on ReadAsStringAsync through .Result, then parses the text as LoadPools.
                // Malformed JSON throws, and the catch handles it.
                jsonString = Newtonsoft.Json.JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);

                // Walks every returned pick. Only idPartido 131 to 139 are used, each tied to rows
                // P1 to P9 by its last digit. Unknown ids and an empty list change nothing on
                // screen.
                foreach (var i in jsonString.quiniela)
                {
                    // Example: {idPartido: 131, valor: "local"} sets blLP1J13 to true, puts
                    // Checked.png on localP1J13 and records "local" in selectionP1J13.
                    if (i.idPartido == 131)
                    {
                        // Each value test stands alone. Across entries with the same id, every
                        // matching value adds its own tick and flag, none is reset to false, and
                        // selectionP1J13 holds the last value seen. A valor outside local, empate
                        // and visitante, or one that differs only in letter case, is ignored.
                        if (i.valor == "local")
                        {
                            blLP1J13 = true;
                            // Only the image Source is set here. Its BackgroundColor belongs to
                            // jornada13_1_loadResult, so this tick survives the result colouring.
                            localP1J13.Source = "Checked.png";
                            selectionP1J13 = "local";
                        }
                        if (i.valor == "empate")
                        {
                            blEP1J13 = true;
                            empateP1J13.Source = "Checked.png";
                            selectionP1J13 = "empate";
                        }
                        if (i.valor == "visitante")
                        {
                            blVP1J13 = true;
                            visitanteP1J13.Source = "Checked.png";
                            selectionP1J13 = "visitante";
                        }
                    }

                    // Row 2 (idPartido 132) follows the same pattern with the P2J13 controls.
                    if (i.idPartido == 132)
                    {
                        if (i.valor == "local")
                        {
                            blLP2J13 = true;
                            localP2J13.Source = "Checked.png";
                            selectionP2J13 = "local";
                        }
                        if (i.valor == "empate")
                        {
                            blEP2J13 = true;
                            empateP2J13.Source = "Checked.png";
                            selectionP2J13 = "empate";
                        }
                        if (i.valor == "visitante")
                        {
                            blVP2J13 = true;
                            visitanteP2J13.Source = "Checked.png";
                            selectionP2J13 = "visitante";
                        }
                    }

                    // Row 3 (idPartido 133) uses the P3J13 controls; rows 4 to 8 continue with ids
                    // 134 to 138.
                    if (i.idPartido == 133)
                    {
                        if (i.valor == "local")
                        {
                            blLP3J13 = true;
                            localP3J13.Source = "Checked.png";
                            selectionP3J13 = "local";

                        }
                        if (i.valor == "empate")
                        {
                            blEP3J13 = true;
                            empateP3J13.Source = "Checked.png";
                            selectionP3J13 = "empate";
                        }
                        if (i.valor == "visitante")
                        {
                            blVP3J13 = true;
                            visitanteP3J13.Source = "Checked.png";
                            selectionP3J13 = "visitante";
                        }
                    }

                    if (i.idPartido == 134)
                    {
                        if (i.valor == "local")
                        {
                            blLP4J13 = true;
                            localP4J13.Source = "Checked.png";
                            selectionP4J13 = "local";
                        }
                        if (i.valor == "empate")
                        {
                            blEP4J13 = true;
                            empateP4J13.Source = "Checked.png";
                            selectionP4J13 = "empate";
                        }
                        if (i.valor == "visitante")
                        {
                            blVP4J13 = true;
                            visitanteP4J13.Source = "Checked.png";
                            selectionP4J13 = "visitante";
                        }
                    }

                    if (i.idPartido == 135)
                    {
                        if (i.valor == "local")
                        {
                            blLP5J13 = true;
                            localP5J13.Source = "Checked.png";
                            selectionP5J13 = "local";
                        }
                        if (i.valor == "empate")
                        {
                            blEP5J13 = true;
                            empateP5J13.Source = "Checked.png";
                            selectionP5J13 = "empate";
                        }
                        if (i.valor == "visitante")
                        {
                            blVP5J13 = true;
                            visitanteP5J13.Source = "Checked.png";
                            selectionP5J13 = "visitante";
                        }
                    }

                    if (i.idPartido == 136)
                    {
                        if (i.valor == "local")
                        {
                            blLP6J13 = true;
                            localP6J13.Source = "Checked.png";
                            selectionP6J13 = "local";
                        }
                        if (i.valor == "empate")
                        {
                            blEP6J13 = true;
                            empateP6J13.Source = "Checked.png";
                            selectionP6J13 = "empate";
                        }
                        if (i.valor == "visitante")
                        {
                            blVP6J13 = true;
                            visitanteP6J13.Source = "Checked.png";
                            selectionP6J13 = "visitante";
                        }
                    }

                    if (i.idPartido == 137)
                    {
                        if (i.valor == "local")
                        {
                            blLP7J13 = true;
                            localP7J13.Source = "Checked.png";
                            selectionP7J13 = "local";
                        }
                        if (i.valor == "empate")
                        {
                            blEP7J13 = true;
                            empateP7J13.Source = "Checked.png";
                            selectionP7J13 = "empate";
                        }
                        if (i.valor == "visitante")
                        {
                            blVP7J13 = true;
                            visitanteP7J13.Source = "Checked.png";
                            selectionP7J13 = "visitante";
                        }
                    }

                    if (i.idPartido == 138)
                    {
                        if (i.valor == "local")
                        {
                            blLP8J13 = true;
                            localP8J13.Source = "Checked.png";
                            selectionP8J13 = "local";
                        }
                        if (i.valor == "empate")
                        {
                            blEP8J13 = true;
                            empateP8J13.Source = "Checked.png";
                            selectionP8J13 = "empate";
                        }
                        if (i.valor == "visitante")
                        {
                            blVP8J13 = true;
                            visitanteP8J13.Source = "Checked.png";
                            selectionP8J13 = "visitante";
                        }
                    }

                    // Row 9 (idPartido 139) ends the mapping, so any higher id falls through all
                    // checks.
                    if (i.idPartido == 139)
                    {
                        if (i.valor == "local")
                        {
                            blLP9J13 = true;
                            localP9J13.Source = "Checked.png";
                            selectionP9J13 = "local";
                        }
                        if (i.valor == "empate")
                        {
                            blEP9J13 = true;
                            empateP9J13.Source = "Checked.png";
                            selectionP9J13 = "empate";
                        }
                        if (i.valor == "visitante")
                        {
                            blVP9J13 = true;
                            visitanteP9J13.Source = "Checked.png";
                            selectionP9J13 = "visitante";
                        }
                    }
                }
            }
            catch
            {
                // Android and iOS get the same alert text. On other platforms the exception is
                // swallowed and the page is left as the loop reached it.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
        }

        /// <summary>
        /// Fetches how each matchday-13 pick was graded and shows it. It uses the separate
        /// clientLoadResult client and the loadResultInvitado marker, and it touches only
        /// background colours and lbResultJ13, so the ticks restored by jornada13_1 stay in place.
        /// </summary>
        async void jornada13_1_loadResult()
        {
            try
            {
                var uri = new Uri(Settings.GROUP);
                // The same ids as jornada13_1; only the final action key differs, and that key
                // selects results instead of picks from the shared URL.
                System.Net.Http.FormUrlEncodedContent formContent = new System.Net.Http.FormUrlEncodedContent(new[]
            {
                        new System.Collections.Generic.KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                        new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "13"),
                        new System.Collections.Generic.KeyValuePair<string, string>("room", room.ToString()),
                        new System.Collections.Generic.KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                        new System.Collections.Generic.KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                    });

                // Awaits the POST on clientLoadResult, the client jornada12_1_loadResult also
                // uses. The response body is then read with no status check first.
                HttpResponseMessage response = await clientLoadResult.PostAsync(uri, formContent);
                var jsonString = new LoadResults();
                // Parsed as LoadResults. Each resultado element holds the grades partido1 to
                // partido9 and the totals acierto, noacierto and puntos.
                jsonString = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);
                // One pass per returned element, and each pass repaints all nine rows and the
                // label. With several elements the last one's colours and text remain; an empty
                // list leaves everything untouched.
                foreach (var i in jsonString.resultado)
                {
                    // Only a grade equal to acierto (ordinal, case-sensitive) paints the row's
                    // five views green: home label, the three pick images and the away label.
                    // Anything else, including an empty string, paints them red. A null grade
                    // throws and stops the pass midway, leaving earlier rows repainted and later
                    // rows as they were.
                    if (i.partido1.Equals("acierto"))
                    {
                        lbL1J13.BackgroundColor = Color.Green; localP1J13.BackgroundColor = Color.Green; empateP1J13.BackgroundColor = Color.Green; visitanteP1J13.BackgroundColor = Color.Green; lbV1J13.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        // The red branch covers every non-acierto grade, so a row is never left
                        // uncoloured once its grade has been read.
                        lbL1J13.BackgroundColor = Color.Red; localP1J13.BackgroundColor = Color.Red; empateP1J13.BackgroundColor = Color.Red; visitanteP1J13.BackgroundColor = Color.Red; lbV1J13.BackgroundColor = Color.Red;
                    }
                    // Example: grades acierto, acierto and fallo for partido1 to partido3 give
                    // green, green and red for rows 1 to 3.
                    if (i.partido2.Equals("acierto"))
                    {
                        lbL2J13.BackgroundColor = Color.Green; localP2J13.BackgroundColor = Color.Green; empateP2J13.BackgroundColor = Color.Green; visitanteP2J13.BackgroundColor = Color.Green; lbV2J13.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL2J13.BackgroundColor = Color.Red; localP2J13.BackgroundColor = Color.Red; empateP2J13.BackgroundColor = Color.Red; visitanteP2J13.BackgroundColor = Color.Red; lbV2J13.BackgroundColor = Color.Red;
                    }
                    if (i.partido3.Equals("acierto"))
                    {
                        lbL3J13.BackgroundColor = Color.Green; localP3J13.BackgroundColor = Color.Green; empateP3J13.BackgroundColor = Color.Green; visitanteP3J13.BackgroundColor = Color.Green; lbV3J13.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL3J13.BackgroundColor = Color.Red; localP3J13.BackgroundColor = Color.Red; empateP3J13.BackgroundColor = Color.Red; visitanteP3J13.BackgroundColor = Color.Red; lbV3J13.BackgroundColor = Color.Red;
                    }
                    if (i.partido4.Equals("acierto"))
                    {
                        lbL4J13.BackgroundColor = Color.Green; localP4J13.BackgroundColor = Color.Green; empateP4J13.BackgroundColor = Color.Green; visitanteP4J13.BackgroundColor = Color.Green; lbV4J13.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL4J13.BackgroundColor = Color.Red; localP4J13.BackgroundColor = Color.Red; empateP4J13.BackgroundColor = Color.Red; visitanteP4J13.BackgroundColor = Color.Red; lbV4J13.BackgroundColor = Color.Red;
                    }
                    if (i.partido5.Equals("acierto"))
                    {
                        lbL5J13.BackgroundColor = Color.Green; localP5J13.BackgroundColor = Color.Green; empateP5J13.BackgroundColor = Color.Green; visitanteP5J13.BackgroundColor = Color.Green; lbV5J13.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL5J13.BackgroundColor = Color.Red; localP5J13.BackgroundColor = Color.Red; empateP5J13.BackgroundColor = Color.Red; visitanteP5J13.BackgroundColor = Color.Red; lbV5J13.BackgroundColor = Color.Red;
                    }
                    if (i.partido6.Equals("acierto"))
                    {
                        lbL6J13.BackgroundColor = Color.Green; localP6J13.BackgroundColor = Color.Green; empateP6J13.BackgroundColor = Color.Green; visitanteP6J13.BackgroundColor = Color.Green; lbV6J13.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL6J13.BackgroundColor = Color.Red; localP6J13.BackgroundColor = Color.Red; empateP6J13.BackgroundColor = Color.Red; visitanteP6J13.BackgroundColor = Color.Red; lbV6J13.BackgroundColor = Color.Red;
                    }
                    if (i.partido7.Equals("acierto"))
                    {
                        lbL7J13.BackgroundColor = Color.Green; localP7J13.BackgroundColor = Color.Green; empateP7J13.BackgroundColor = Color.Green; visitanteP7J13.BackgroundColor = Color.Green; lbV7J13.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL7J13.BackgroundColor = Color.Red; localP7J13.BackgroundColor = Color.Red; empateP7J13.BackgroundColor = Color.Red; visitanteP7J13.BackgroundColor = Color.Red; lbV7J13.BackgroundColor = Color.Red;
                    }
                    if (i.partido8.Equals("acierto"))
                    {
                        lbL8J13.BackgroundColor = Color.Green; localP8J13.BackgroundColor = Color.Green; empateP8J13.BackgroundColor = Color.Green; visitanteP8J13.BackgroundColor = Color.Green; lbV8J13.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL8J13.BackgroundColor = Color.Red; localP8J13.BackgroundColor = Color.Red; empateP8J13.BackgroundColor = Color.Red; visitanteP8J13.BackgroundColor = Color.Red; lbV8J13.BackgroundColor = Color.Red;
                    }
                    // partido9 is the last grade read; rows past nine do not exist for this
                    // matchday.
                    if (i.partido9.Equals("acierto"))
                    {
                        lbL9J13.BackgroundColor = Color.Green; localP9J13.BackgroundColor = Color.Green; empateP9J13.BackgroundColor = Color.Green; visitanteP9J13.BackgroundColor = Color.Green; lbV9J13.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL9J13.BackgroundColor = Color.Red; localP9J13.BackgroundColor = Color.Red; empateP9J13.BackgroundColor = Color.Red; visitanteP9J13.BackgroundColor = Color.Red; lbV9J13.BackgroundColor = Color.Red;
                    }

                    // With acierto 7, noacierto 2 and puntos 7, the label reads Resultado, then
                    // Aciertos: 7, Fallos: 2 and Puntos: 7, each on its own line. The values are
                    // concatenated as they are, so a null total shows as an empty gap after its
                    // caption.
                    lbResultJ13.Text = "Resultado" + " \n Aciertos: " + i.acierto + "\n Fallos: " + i.noacierto + "\n Puntos: " + i.puntos;
                }
            }
            catch
            {
                // This catch alerts only on Android and iOS, unlike the matchday-12 results
                // method. Elsewhere a failed load leaves the rows and label as the loop left them.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
        }
    }
}
