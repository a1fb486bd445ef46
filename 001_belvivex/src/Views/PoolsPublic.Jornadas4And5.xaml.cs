/*
 * Exchanges one user's football pool picks for jornadas 4 and 5 with the server at
 * Settings.PUBLIC, using form-encoded POSTs, as part of the PoolsPublic page. The save methods
 * scan loadMatches.partidos for their jornada's eight match ids (41–48 or 51–58) and copy them
 * into idPartidoP1..P8. They then post those ids with selectionP1..P8 and treat any reply other
 * than "1" as a failure. jornada5_1 works the other way: it reads saved picks back into
 * selectionPn, the blLPn/blEPn/blVPn flags and the tick images, so a later save sends them again.
 * The result loader paints the eight ivCn views and writes the tally into lbResult. All of these
 * share the page's id, room, idUsuario_crear and poolsSave fields.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using belvivex.Controllers;
using belvivex.Models;

namespace belvivex.Views
{
    public partial class PoolsPublic : ContentPage
    {

        /// <summary>
        /// Sends the eight jornada 4 picks again. Its form differs from jornada5_0's only in the
        /// jornada number, the match ids it looks up and the marker key, which is
        /// saveUpdatePoolsPublic here in place of savePoolsPublic. Exceptions inside the try are
        /// turned into an alert, not into a faulted Task. An awaiting caller can only check
        /// poolsSave, which keeps its previous value when the request throws.
        /// </summary>
        private async Task jornada4_1_update()
        {
           try
            {
            // Maps jornada 4's match ids 41–48 onto slots P1–P8. A slot is written only when its
            // id is in loadMatches.partidos. If id 44 is absent, idPartidoP4 keeps whatever it
            // held before, which may belong to another jornada. A null loadMatches throws and ends
            // in the catch below.
            foreach (var part in loadMatches.partidos)
            {
                // Concatenating with an empty string gives the id's decimal text, so 41 becomes
                // "41", the form the server receives.
                if (part.idPartido == 41) { idPartidoP1 = "" + part.idPartido; }
                if (part.idPartido == 42) { idPartidoP2 = "" + part.idPartido; }
                if (part.idPartido == 43) { idPartidoP3 = "" + part.idPartido; }
                if (part.idPartido == 44) { idPartidoP4 = "" + part.idPartido; }
                if (part.idPartido == 45) { idPartidoP5 = "" + part.idPartido; }
                if (part.idPartido == 46) { idPartidoP6 = "" + part.idPartido; }
                if (part.idPartido == 47) { idPartidoP7 = "" + part.idPartido; }
                if (part.idPartido == 48) { idPartidoP8 = "" + part.idPartido; }
            }
            // A new HttpClient is created for each save, whereas the load methods reuse the
            // clientLoadResult and clientLoadPoolsExist fields.
            var client = new HttpClient();
            var uri = new Uri(Settings.PUBLIC);
            // Slot n pairs idPartidoPn with selectionPn, so the pick held in selectionP3 is sent
            // against whatever id sits in idPartidoP3. The selection fields hold whatever the page
            // last set them to, such as the values jornada5_1 restores for jornada 5.
            var content = new FormUrlEncodedContent(new[]
            {
            new KeyValuePair<string, string>("idUsuario", ""+id),
            new KeyValuePair<string, string>("idPartidoP1", idPartidoP1),
            new KeyValuePair<string, string>("selectionP1",selectionP1),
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
            new KeyValuePair<string, string>("room", ""+room),
            new KeyValuePair<string, string>("idUsuario_crear", ""+idUsuario_crear),
             new KeyValuePair<string, string>("idJornada", "4"),
            new KeyValuePair<string, string>("saveUpdatePoolsPublic", "saveUpdatePoolsPublic")


            });
            // Only the send is awaited; the next line reads the reply body with .Result, which
            // blocks until the text is available.
            var resultado = await client.PostAsync(uri, content);
            poolsSave = resultado.Content.ReadAsStringAsync().Result;
            // Success means the reply is exactly "1" under ordinal comparison. A reply of "0", an
            // empty body or "1" followed by a newline all count as failure and raise the alert.
            // poolsSave keeps the raw reply after the method returns.
            if (!poolsSave.Equals("1"))
            {

                #region iOS
                {
                    // The iOS and Android branches show the same long alert through the IMessage
                    // dependency service; on any other platform a failed save gives no feedback.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }

                }
                #endregion
                #region Android
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }

                }
                #endregion
            }

            }
            catch
            {
                #region iOS
                {
                    // Any exception ends here: a network failure, a malformed Settings.PUBLIC or a
                    // null match list. It is not rethrown, so this platform-gated alert is the
                    // only sign of it.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
                #endregion
                #region Android
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
                #endregion
            }

        }

        /// <summary>
        /// Fetches the scored outcome of the user's jornada 4 pool and paints it. Being async void,
        /// it cannot be awaited, so callers carry on before the colours arrive and every exception
        /// has to be handled here. btnDetail is shown and slPools hidden before the request, so the
        /// page stays on the result view even when loading fails.
        /// </summary>
        private async void jornada4_1_loadResult()
        {
          try
            {
            btnDetail.IsVisible = true;
            slPools.IsVisible = false;
            var uri = new Uri(Settings.PUBLIC);
            // The request carries only the user, room and creator identifiers, jornada 4 and the
            // loadResult marker; no picks are sent.
            var content = new FormUrlEncodedContent(new[]
            {
            new KeyValuePair<string, string>("idUsuario", ""+id),
            new KeyValuePair<string, string>("idJornada", "4"),
            new KeyValuePair<string, string>("room", ""+room),
            new KeyValuePair<string, string>("idUsuario_crear", ""+idUsuario_crear),
             new KeyValuePair<string, string>("loadResult", "loadResult")
                });
            var result = await clientLoadResult.PostAsync(uri, content);
            var jsonString = result.Content.ReadAsStringAsync().Result;
            // The body is parsed as LoadResults. A body of literal "null" yields null, the foreach
            // below then throws, and the catch turns that into the alert.
            var jsonObject = JsonConvert.DeserializeObject<LoadResults>(jsonString);
            #region Aciertos en el pool
            // Each row overwrites the same eight views and the label, so with several rows the
            // last one decides what is shown. An empty list changes nothing, and lbResult keeps
            // its earlier text.
            foreach (var s in jsonObject.resultado)
            {
                // Only the exact text "acierto" paints green. Any other value, including "Acierto"
                // with a capital letter, paints red. A null field throws into the catch, leaving
                // the views already painted as they are.
                if (s.partido1.Equals("acierto"))
                {

                    ivC1.BackgroundColor = Color.Green;
                } else {

                    ivC1.BackgroundColor = Color.Red;
                }
                if (s.partido2.Equals("acierto"))
                {

                    ivC2.BackgroundColor = Color.Green;
                } else {

                    ivC2.BackgroundColor = Color.Red;
                }
                if (s.partido3.Equals("acierto"))
                {

                    ivC3.BackgroundColor = Color.Green;
                } else {

                    ivC3.BackgroundColor = Color.Red;
                }
                if (s.partido4.Equals("acierto"))
                {

                    ivC4.BackgroundColor = Color.Green;
                } else {

                    ivC4.BackgroundColor = Color.Red;
                }
                if (s.partido5.Equals("acierto"))
                {

                    ivC5.BackgroundColor = Color.Green;
                } else {

                    ivC5.BackgroundColor = Color.Red;
                }
                if (s.partido6.Equals("acierto"))
                {

                    ivC6.BackgroundColor = Color.Green;
                } else {

                    ivC6.BackgroundColor = Color.Red;
                }
                if (s.partido7.Equals("acierto"))
                {

                    ivC7.BackgroundColor = Color.Green;
                } else {

                    ivC7.BackgroundColor = Color.Red;
                }
                if (s.partido8.Equals("acierto"))
                {

                    ivC8.BackgroundColor = Color.Green;
                } else {

                    ivC8.BackgroundColor = Color.Red;
                }

                // For a row with acierto 5, noacierto 3 and puntos 15, the label reads
                // "Resultado", then " Aciertos: 5", " Fallos: 3" and " Puntos: 15" on separate
                // lines.
                lbResult.Text = "Resultado " + "\n" + " Aciertos: " + s.acierto + "\n" + " Fallos: " + s.noacierto + "\n" + " Puntos: " + s.puntos;
            }
            #endregion
            }
            catch
            {
                // Unlike the save methods, this catch shows the alert without checking the
                // platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }
        /// <summary>
        /// Saves jornada 5 picks for matches 51–58 with the savePoolsPublic marker. Apart from the
        /// ids, the jornada number and the marker, it follows jornada4_1_update step for step,
        /// including the exact-"1" success test and the alert on failure.
        /// </summary>
        private async Task jornada5_0()
        {
          try
            {
            // The same lookup as for jornada 4, here for ids 51–58; an id missing from
            // loadMatches.partidos leaves that slot's earlier value in place.
            foreach (var part in loadMatches.partidos)
            {
                if (part.idPartido == 51) { idPartidoP1 = "" + part.idPartido; }
                if (part.idPartido == 52) { idPartidoP2 = "" + part.idPartido; }
                if (part.idPartido == 53) { idPartidoP3 = "" + part.idPartido; }
                if (part.idPartido == 54) { idPartidoP4 = "" + part.idPartido; }
                if (part.idPartido == 55) { idPartidoP5 = "" + part.idPartido; }
                if (part.idPartido == 56) { idPartidoP6 = "" + part.idPartido; }
                if (part.idPartido == 57) { idPartidoP7 = "" + part.idPartido; }
                if (part.idPartido == 58) { idPartidoP8 = "" + part.idPartido; }
            }
            var client = new HttpClient();
            var uri = new Uri(Settings.PUBLIC);
            var content = new FormUrlEncodedContent(new[]
            {
            new KeyValuePair<string, string>("idUsuario", ""+id),
            new KeyValuePair<string, string>("idPartidoP1", idPartidoP1),
            new KeyValuePair<string, string>("selectionP1",selectionP1),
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

             new KeyValuePair<string, string>("room", ""+room),
            new KeyValuePair<string, string>("idUsuario_crear", ""+idUsuario_crear),
             new KeyValuePair<string, string>("idJornada", "5"),
            new KeyValuePair<string, string>("savePoolsPublic", "savePoolsPublic")
            });
            var resultado = await client.PostAsync(uri, content);
            poolsSave = resultado.Content.ReadAsStringAsync().Result;
            // Anything but the exact reply "1" is treated as a failed save; poolsSave still holds
            // the reply text.
            if (!poolsSave.Equals("1"))
            {

                #region iOS
                {
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }

                }
                #endregion
                #region Android
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }

                }
                #endregion
            }
            }
            catch
            {
                #region iOS
                {
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
                #endregion
                #region Android
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// Restores the user's saved jornada 5 picks from the server into page state, so the tick
        /// images match and a later jornada 5 save sends them again. It posts the loadPools marker
        /// through the shared clientLoadPoolsExist. Being async void, it cannot be awaited, and the
        /// state is filled in only after the reply arrives.
        /// </summary>
        private async void jornada5_1()
        {
           try
            {
          

            var uri = new Uri(Settings.PUBLIC);
            var content = new FormUrlEncodedContent(new[]
            {
            new KeyValuePair<string, string>("idUsuario", ""+id),
            new KeyValuePair<string, string>("idJornada", "5"),            
            new KeyValuePair<string, string>("room", ""+room),
            new KeyValuePair<string, string>("idUsuario_crear", ""+idUsuario_crear),
             new KeyValuePair<string, string>("loadPools", "loadPools")
            });
            var result = await clientLoadPoolsExist.PostAsync(uri, content);
            var jsonString = result.Content.ReadAsStringAsync().Result;
            // A body that parses to null, or a null quiniela list, makes the foreach throw into
            // the catch.
            var jsonObject = JsonConvert.DeserializeObject<LoadPools>(jsonString);
            #region Cargar todos los pronosticos del pool
            // Each quiniela row is routed by its idPartido to a slot, 51 to P1 through 58 to P8;
            // rows with any other id are ignored.
            foreach (var s in jsonObject.quiniela)
            {
                // The three valor checks only ever set a flag and an image; nothing clears the
                // other two. If two rows for match 51 say "local" and then "empate", blLP1 and
                // blEP1 both end true and both images are ticked, while selectionP1 holds the last
                // value, "empate".
                if (s.idPartido == 51)
                {
                    // The comparison is exact and case-sensitive. A valor other than the three
                    // known words leaves the slot untouched, so selectionP1 keeps its previous
                    // value.
                    if (s.valor == "local")
                    {

                        blLP1 = true;
                        localP1.Source = "Checked.png";
                        selectionP1 = "local";
                    }
                    if (s.valor == "empate")
                    {

                        blEP1 = true;
                        empateP1.Source = "Checked.png";
                        selectionP1 = "empate";
                    }
                    if (s.valor == "visitante")
                    {

                        blVP1 = true;
                        visitanteP1.Source = "Checked.png";
                        selectionP1 = "visitante";
                    }
                }
                if (s.idPartido == 52)
                {
                    if (s.valor == "local")
                    {

                        blLP2 = true;
                        localP2.Source = "Checked.png";
                        selectionP2 = "local";
                    }
                    if (s.valor == "empate")
                    {

                        blEP2 = true;
                        empateP2.Source = "Checked.png";
                        selectionP2 = "empate";
                    }
                    if (s.valor == "visitante")
                    {

                        blVP2 = true;
                        visitanteP2.Source = "Checked.png";
                        selectionP2 = "visitante";
                    }
                }
                // Example: a row with idPartido 53 and valor "empate" sets blEP3 to true, ticks
                // empateP3 and sets selectionP3 to "empate".
                if (s.idPartido == 53)
                {
                    if (s.valor == "local")
                    {

                        blLP3 = true;
                        localP3.Source = "Checked.png";
                        selectionP3 = "local";
                    }
                    if (s.valor == "empate")
                    {

                        blEP3 = true;
                        empateP3.Source = "Checked.png";
                        selectionP3 = "empate";
                    }
                    if (s.valor == "visitante")
                    {

                        blVP3 = true;
                        visitanteP3.Source = "Checked.png";
                        selectionP3 = "visitante";
                    }
                }
                if (s.idPartido == 54)
                {
                    if (s.valor == "local")
                    {

                        blLP4 = true;
                        localP4.Source = "Checked.png";
                        selectionP4 = "local";
                    }
                    if (s.valor == "empate")
                    {

                        blEP4 = true;
                        empateP4.Source = "Checked.png";
                        selectionP4 = "empate";
                    }
                    if (s.valor == "visitante")
                    {

                        blVP4 = true;
                        visitanteP4.Source = "Checked.png";
                        selectionP4 = "visitante";
                    }
                }
                if (s.idPartido == 55)
                {
                    if (s.valor == "local")
                    {

                        blLP5 = true;
                        localP5.Source = "Checked.png";
                        selectionP5 = "local";
                    }
                    if (s.valor == "empate")
                    {

                        blEP5 = true;
                        empateP5.Source = "Checked.png";
                        selectionP5 = "empate";
                    }
                    if (s.valor == "visitante")
                    {

                        blVP5 = true;
                        visitanteP5.Source = "Checked.png";
                        selectionP5 = "visitante";
                    }
                }
                if (s.idPartido == 56)
                {
                    if (s.valor == "local")
                    {

                        blLP6 = true;
                        localP6.Source = "Checked.png";
                        selectionP6 = "local";
                    }
                    if (s.valor == "empate")
                    {

                        blEP6 = true;
                        empateP6.Source = "Checked.png";
                        selectionP6 = "empate";
                    }
                    if (s.valor == "visitante")
                    {

                        blVP6 = true;
                        visitanteP6.Source = "Checked.png";
                        selectionP6 = "visitante";
                    }
                }
                if (s.idPartido == 57)
                {
                    if (s.valor == "local")
                    {

                        blLP7 = true;
                        localP7.Source = "Checked.png";
                        selectionP7 = "local";
                    }
                    if (s.valor == "empate")
                    {

                        blEP7 = true;
                        empateP7.Source = "Checked.png";
                        selectionP7 = "empate";
                    }
                    if (s.valor == "visitante")
                    {

                        blVP7 = true;
                        visitanteP7.Source = "Checked.png";
                        selectionP7 = "visitante";
                    }
                }
                // Match 58 fills slot 8, the last of the eight slots the save methods send.
                if (s.idPartido == 58)
                {
                    if (s.valor == "local")
                    {

                        blLP8 = true;
                        localP8.Source = "Checked.png";
                        selectionP8 = "local";
                    }
                    if (s.valor == "empate")
                    {

                        blEP8 = true;
                        empateP8.Source = "Checked.png";
                        selectionP8 = "empate";
                    }
                    if (s.valor == "visitante")
                    {

                        blVP8 = true;
                        visitanteP8.Source = "Checked.png";
                        selectionP8 = "visitante";
                    }
                }
            }
            #endregion
            }
            catch
            {
                #region iOS
                {
                    // Any failure, whether a null list or a network error, leaves the slots
                    // already set before the exception in place and shows the alert only on iOS or
                    // Android.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }

                }
                #endregion
                #region Android
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
                #endregion
            }
        }
    }
}
