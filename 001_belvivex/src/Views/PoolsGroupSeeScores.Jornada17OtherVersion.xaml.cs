/*
 * Fetches, for round 17, an invited user's nine saved match picks and their graded results from
 * one form-post endpoint, and paints them onto this page's controls. pool() posts the user ids,
 * room and a loadPoolsInvitado flag, then, for each returned pick on matches 171 to 179, checks
 * the chosen option's image, sets its flag and stores the choice string. resultado() posts the
 * same fields with a loadResultInvitado flag, colours each match row green or red, and writes a
 * tally label. Both read idUsuario_invitado, room and idUsuario_crear when they build the request,
 * so those fields must hold values before either runs. pool() reports failures with a toast-style
 * alert, while resultado() drops them silently.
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
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Being async void, callers cannot await this or see its exceptions, so all errors are
        /// handled by its own catch block and the page is simply left as it was at the point of
        /// failure.
        /// </summary>
        async void pool()
        {
            try
            {
                // A malformed Settings.GROUP throws here and lands in the catch below, like any
                // other failure in this block.
                var uri = new Uri(Settings.GROUP);
                // The round number is fixed as the string "17". The last pair, whose key and value
                // are the same, tells the server which action to perform, which is how this
                // request differs from the one in resultado().
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                      new KeyValuePair<string, string>("idJornada", "17"),
                         new KeyValuePair<string, string>("room", room.ToString()),
                         new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                });

                // The HTTP status code is not checked, so an error response's body still goes on
                // to deserialization below.
                var response = await clientLoadPoolsExist.PostAsync(uri, formContent);
                // If the body is empty, resp is null, and if it has no quiniela array, the foreach
                // gets null. Either way a NullReferenceException is thrown and the catch shows the
                // alert.
                var resp = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);
                // Match ids map to row numbers as id minus 170, so 175 fills the P5 controls. The
                // ifs are independent, so ids outside 171 to 179 are ignored. Two picks for the
                // same match accumulate: "local" then "empate" leaves both images checked and both
                // flags true, while selectionP1J17 keeps only the last value.
                foreach (Quiniela item in resp.quiniela)
                {
                    if (item.idPartido == 171)
                    {
                        // Only the exact strings "local", "empate" and "visitante" act. Any other
                        // value leaves the row untouched. Nothing here unchecks an image, so
                        // earlier marks stay if this runs twice.
                        if (item.valor == "local") { blLP1J17 = true; localP1J17.Source = "Checked.png"; selectionP1J17 = "local"; }
                        if (item.valor == "empate") { blEP1J17 = true; empateP1J17.Source = "Checked.png"; selectionP1J17 = "empate"; }
                        if (item.valor == "visitante") { blVP1J17 = true; visitanteP1J17.Source = "Checked.png"; selectionP1J17 = "visitante"; }
                    }
                    if (item.idPartido == 172)
                    {
                        if (item.valor == "local") { blLP2J17 = true; localP2J17.Source = "Checked.png"; selectionP2J17 = "local"; }
                        if (item.valor == "empate") { blEP2J17 = true; empateP2J17.Source = "Checked.png"; selectionP2J17 = "empate"; }
                        if (item.valor == "visitante") { blVP2J17 = true; visitanteP2J17.Source = "Checked.png"; selectionP2J17 = "visitante"; }
                    }
                    if (item.idPartido == 173)
                    {
                        if (item.valor == "local") { blLP3J17 = true; localP3J17.Source = "Checked.png"; selectionP3J17 = "local"; }
                        if (item.valor == "empate") { blEP3J17 = true; empateP3J17.Source = "Checked.png"; selectionP3J17 = "empate"; }
                        if (item.valor == "visitante") { blVP3J17 = true; visitanteP3J17.Source = "Checked.png"; selectionP3J17 = "visitante"; }
                    }
                    if (item.idPartido == 174)
                    {
                        if (item.valor == "local") { blLP4J17 = true; localP4J17.Source = "Checked.png"; selectionP4J17 = "local"; }
                        if (item.valor == "empate") { blEP4J17 = true; empateP4J17.Source = "Checked.png"; selectionP4J17 = "empate"; }
                        if (item.valor == "visitante") { blVP4J17 = true; visitanteP4J17.Source = "Checked.png"; selectionP4J17 = "visitante"; }
                    }
                    if (item.idPartido == 175)
                    {
                        if (item.valor == "local"){ blLP5J17 = true;localP5J17.Source = "Checked.png";selectionP5J17 = "local";}
                        if (item.valor == "empate"){ blEP5J17 = true;empateP5J17.Source = "Checked.png";selectionP5J17 = "empate";}
                        if (item.valor == "visitante"){ blVP5J17 = true;visitanteP5J17.Source = "Checked.png";selectionP5J17 = "visitante";}
                    }
                    if (item.idPartido == 176)
                    {
                        if (item.valor == "local") { blLP6J17 = true; localP6J17.Source = "Checked.png"; selectionP6J17 = "local"; }
                        if (item.valor == "empate") { blEP6J17 = true; empateP6J17.Source = "Checked.png"; selectionP6J17 = "empate"; }
                        if (item.valor == "visitante") { blVP6J17 = true; visitanteP6J17.Source = "Checked.png"; selectionP6J17 = "visitante"; }
                    }
                    if (item.idPartido == 177)
                    {
                        if (item.valor == "local") { blLP7J17 = true; localP7J17.Source = "Checked.png"; selectionP7J17 = "local"; }
                        if (item.valor == "empate") { blEP7J17 = true; empateP7J17.Source = "Checked.png"; selectionP7J17 = "empate"; }
                        if (item.valor == "visitante") { blVP7J17 = true; visitanteP7J17.Source = "Checked.png"; selectionP7J17 = "visitante"; }
                    }
                    if (item.idPartido == 178)
                    {
                        if (item.valor == "local") { blLP8J17 = true; localP8J17.Source = "Checked.png"; selectionP8J17 = "local"; }
                        if (item.valor == "empate") { blEP8J17 = true; empateP8J17.Source = "Checked.png"; selectionP8J17 = "empate"; }
                        if (item.valor == "visitante") { blVP8J17 = true; visitanteP8J17.Source = "Checked.png"; selectionP8J17 = "visitante"; }
                    }
                    if (item.idPartido == 179)
                    {
                        if (item.valor == "local") { blLP9J17 = true; localP9J17.Source = "Checked.png"; selectionP9J17 = "local"; }
                        if (item.valor == "empate") { blEP9J17 = true; empateP9J17.Source = "Checked.png"; selectionP9J17 = "empate"; }
                        if (item.valor == "visitante") { blVP9J17 = true; visitanteP9J17.Source = "Checked.png"; selectionP9J17 = "visitante"; }
                    }

                }
            }
            catch
            {
                // Both platform branches make the same call, and any platform other than Android
                // or iOS gets no message at all. DependencyService resolves the platform's own
                // IMessage implementation at run time.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            };
        }

        /// <summary>
        /// Mirrors pool() for the results view. It has the same async void behaviour and the same
        /// preconditions on the id and room fields, but any failure is swallowed without a message.
        /// </summary>
        async void resultado()
        {
            // A failure partway through the loop leaves the rows already coloured as they are and
            // the rest unchanged.
            try
            {
                var uri = new Uri(Settings.GROUP);
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "17"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                });

                // This uses its own client field, separate from pool(), and again the status code
                // is not checked before the body is parsed.
                var response = await clientLoadResult.PostAsync(uri, formContent);
                var resp = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);
                // Each entry rewrites all nine rows and the tally label, so if the server returns
                // several entries, only the last one is visible.
                foreach (Resultado item in resp.resultado)
                {
                    // Each row consists of five views: two labels and three option images. Only
                    // the exact string "acierto" gives green, and any other value, including an
                    // empty string, gives red. A null partidoN throws on Equals and stops the
                    // loop, leaving later rows uncoloured.
                    if (item.partido1.Equals("acierto")){ lbL1J17.BackgroundColor = Color.Green; localP1J17.BackgroundColor = Color.Green; empateP1J17.BackgroundColor = Color.Green; visitanteP1J17.BackgroundColor = Color.Green; lbV1J17.BackgroundColor = Color.Green; }
                    else{lbL1J17.BackgroundColor = Color.Red; localP1J17.BackgroundColor = Color.Red; empateP1J17.BackgroundColor = Color.Red; visitanteP1J17.BackgroundColor = Color.Red; lbV1J17.BackgroundColor = Color.Red;}
                    // Rows 2 to 9 repeat the same rule on partido2 to partido9 with their own
                    // controls, so adding a match means adding both a branch here and a matching
                    // idPartido case in pool().
                    if (item.partido2.Equals("acierto")){ lbL2J17.BackgroundColor = Color.Green; localP2J17.BackgroundColor = Color.Green; empateP2J17.BackgroundColor = Color.Green; visitanteP2J17.BackgroundColor = Color.Green; lbV2J17.BackgroundColor = Color.Green; }
                    else { lbL2J17.BackgroundColor = Color.Red; localP2J17.BackgroundColor = Color.Red; empateP2J17.BackgroundColor = Color.Red; visitanteP2J17.BackgroundColor = Color.Red; lbV2J17.BackgroundColor = Color.Red; }
                    if (item.partido3.Equals("acierto")){ lbL3J17.BackgroundColor = Color.Green; localP3J17.BackgroundColor = Color.Green; empateP3J17.BackgroundColor = Color.Green; visitanteP3J17.BackgroundColor = Color.Green; lbV3J17.BackgroundColor = Color.Green; }
                    else { lbL3J17.BackgroundColor = Color.Red; localP3J17.BackgroundColor = Color.Red; empateP3J17.BackgroundColor = Color.Red; visitanteP3J17.BackgroundColor = Color.Red; lbV3J17.BackgroundColor = Color.Red; }
                    if (item.partido4.Equals("acierto")){ lbL4J17.BackgroundColor = Color.Green; localP4J17.BackgroundColor = Color.Green; empateP4J17.BackgroundColor = Color.Green; visitanteP4J17.BackgroundColor = Color.Green; lbV4J17.BackgroundColor = Color.Green; }
                    else { lbL4J17.BackgroundColor = Color.Red; localP4J17.BackgroundColor = Color.Red; empateP4J17.BackgroundColor = Color.Red; visitanteP4J17.BackgroundColor = Color.Red; lbV4J17.BackgroundColor = Color.Red; }
                    if (item.partido5.Equals("acierto")){ lbL5J17.BackgroundColor = Color.Green; localP5J17.BackgroundColor = Color.Green; empateP5J17.BackgroundColor = Color.Green; visitanteP5J17.BackgroundColor = Color.Green; lbV5J17.BackgroundColor = Color.Green; }
                    else { lbL5J17.BackgroundColor = Color.Red; localP5J17.BackgroundColor = Color.Red; empateP5J17.BackgroundColor = Color.Red; visitanteP5J17.BackgroundColor = Color.Red; lbV5J17.BackgroundColor = Color.Red; }
                    if (item.partido6.Equals("acierto")){ lbL6J17.BackgroundColor = Color.Green; localP6J17.BackgroundColor = Color.Green; empateP6J17.BackgroundColor = Color.Green; visitanteP6J17.BackgroundColor = Color.Green; lbV6J17.BackgroundColor = Color.Green; }
                    else { lbL6J17.BackgroundColor = Color.Red; localP6J17.BackgroundColor = Color.Red; empateP6J17.BackgroundColor = Color.Red; visitanteP6J17.BackgroundColor = Color.Red; lbV6J17.BackgroundColor = Color.Red; }
                    if (item.partido7.Equals("acierto")){ lbL7J17.BackgroundColor = Color.Green; localP7J17.BackgroundColor = Color.Green; empateP7J17.BackgroundColor = Color.Green; visitanteP7J17.BackgroundColor = Color.Green; lbV7J17.BackgroundColor = Color.Green; }
                    else { lbL7J17.BackgroundColor = Color.Red; localP7J17.BackgroundColor = Color.Red; empateP7J17.BackgroundColor = Color.Red; visitanteP7J17.BackgroundColor = Color.Red; lbV7J17.BackgroundColor = Color.Red; }
                    if (item.partido8.Equals("acierto")){ lbL8J17.BackgroundColor = Color.Green; localP8J17.BackgroundColor = Color.Green; empateP8J17.BackgroundColor = Color.Green; visitanteP8J17.BackgroundColor = Color.Green; lbV8J17.BackgroundColor = Color.Green; }
                    else { lbL8J17.BackgroundColor = Color.Red; localP8J17.BackgroundColor = Color.Red; empateP8J17.BackgroundColor = Color.Red; visitanteP8J17.BackgroundColor = Color.Red; lbV8J17.BackgroundColor = Color.Red; }
                    if (item.partido9.Equals("acierto")){ lbL9J17.BackgroundColor = Color.Green; localP9J17.BackgroundColor = Color.Green; empateP9J17.BackgroundColor = Color.Green; visitanteP9J17.BackgroundColor = Color.Green; lbV9J17.BackgroundColor = Color.Green; }
                    else { lbL9J17.BackgroundColor = Color.Red; localP9J17.BackgroundColor = Color.Red; empateP9J17.BackgroundColor = Color.Red; visitanteP9J17.BackgroundColor = Color.Red; lbV9J17.BackgroundColor = Color.Red; }
                    // String concatenation turns null fields into empty text. For example, acierto
                    // 6, noacierto 3 and puntos 12 produce "Resultado \n Aciertos: 6\n Fallos: 3\n
                    // Puntos: 12". The literal spaces after each newline show as leading spaces.
                    lbResultJ17.Text = "Resultado \n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto + "\n Puntos: " + item.puntos;
                }
            }
            catch { };
        }
    }
}
