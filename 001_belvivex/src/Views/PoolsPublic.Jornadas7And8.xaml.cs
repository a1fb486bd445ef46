/*
 * Saves, and later shows back, a user's eight match picks for rounds 7 and 8 of a public pool.
 * Each request is a form POST to Settings.PUBLIC, and a flag field (saveUpdatePoolsPublic,
 * savePoolsPublic, loadResult or loadPools) picks the action. The save methods copy the match ids
 * found in loadMatches.partidos into idPartidoP1–P8 and send them with selectionP1–P8. jornada8_1
 * fills those same selection fields from the stored picks, so whatever it loads is what a later
 * save sends back unless the user changes it. Failures end in one alert and are not passed to the
 * caller.
 */
using System.Threading.Tasks;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Collections.Generic;
using Newtonsoft.Json;
using belvivex.Models;
using belvivex.Controllers;

namespace belvivex.Views
{
	public partial class PoolsPublic : ContentPage
	{
		/// <summary>
		/// Sends the round 7 picks with the saveUpdatePoolsPublic flag. It first fills
		/// idPartidoP1–P8 from loadMatches.partidos, then posts them together with the current
		/// selectionP1–P8, id, room and idUsuario_crear. A reply body of "1" counts as success, and
		/// anything else shows the alert.
		/// </summary>
		public async Task jornada7_1_update()
		{
            // This method builds a fresh client for each call, while the two load methods below
            // reuse the clientLoadResult and clientLoadPoolsExist fields.
            var client = new HttpClient();

            try
            {
                // Each slot number is idPartido minus 70. For example, a Partido with idPartido 73
                // sets idPartidoP3 to "73". A slot whose id is not in the list keeps whatever
                // value it held before, which may have been set by another round's method.
                foreach (Partido p in loadMatches.partidos)
                {
                    if (p.idPartido == 71)
                    {
                        idPartidoP1 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 72)
                    {
                        idPartidoP2 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 73)
                    {
                        idPartidoP3 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 74)
                    {
                        idPartidoP4 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 75)
                    {
                        idPartidoP5 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 76)
                    {
                        idPartidoP6 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 77)
                    {
                        idPartidoP7 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 78)
                    {
                        idPartidoP8 = p.idPartido.ToString();
                    }
                }

                // Every request in this file goes to the same Settings.PUBLIC address. Only the
                // flag field at the end of each form tells the requests apart.
                var uri = new Uri(Settings.PUBLIC);
                // The pairs are sent as an application/x-www-form-urlencoded body. Each match id
                // is followed by its selection, in slot order 1 to 8, and idJornada is the literal
                // "7" no matter which matches were found.
                var httpContent = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "7"),
                    new KeyValuePair<string, string>("saveUpdatePoolsPublic", "saveUpdatePoolsPublic") });

                // The POST is awaited, then the body text is read through .Result and stored in
                // the poolsSave field. That field keeps the last save reply for the page.
                poolsSave = (await client.PostAsync(uri, httpContent)).Content.ReadAsStringAsync().Result;
                // Equals here is an exact ordinal comparison. A body such as "1\n" or " 1" does
                // not match and is treated as a failure.
                if (!poolsSave.Equals("1"))
                {
                    // The Android and iOS branches show the same text, so on any other platform a
                    // failed save shows no message at all.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // This handles any exception from the id loop (for example if loadMatches is
                // null), from the request or from reading the body. Nothing is rethrown, so a
                // caller awaiting the task sees it complete normally.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Loads the graded outcome for round 7 and paints it on the page. The method is async
        /// void, so callers cannot await it, and every exception has to be handled inside.
        /// </summary>
        public async void jornada7_1_loadResult()
        {
            try
            {
                // The detail button is shown and the picks panel hidden before the request. This
                // swap stays in place even if the request or parsing fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                var uri = new Uri(Settings.PUBLIC);
                // This form carries no match ids or selections, only who is asking (id, room,
                // idUsuario_crear), the round and the loadResult flag.
                var httpContent = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "7"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult", "loadResult") });

                // The reply is sent through the shared clientLoadResult and parsed as LoadResults.
                // Invalid JSON makes JsonConvert throw, and a literal null body makes result null
                // so the loop throws; both end in the catch below.
                var result = JsonConvert.DeserializeObject<LoadResults>((await clientLoadResult.PostAsync(uri, httpContent)).Content.ReadAsStringAsync().Result);

                // Every Resultado writes to the same eight indicators and the same label, so the
                // last entry wins. An empty list leaves the colours and text as they were, with
                // only the visibility swap applied.
                foreach (Resultado r in result.resultado)
                {
                    // Only the exact lowercase string "acierto" turns an indicator green, and any
                    // other value turns it red. A null partidoN throws, so the indicators after it
                    // are left unpainted and the alert appears.
                    if (r.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    if (r.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }

                    if (r.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }

                    if (r.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }

                    if (r.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }

                    if (r.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }

                    if (r.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }

                    if (r.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }

                    // For example, acierto 5, noacierto 3 and puntos 10 give "Resultado", then
                    // "Aciertos: 5", "Fallos: 3" and "Puntos: 10" on separate lines. The space
                    // after each \n stays at the start of its line.
                    lbResult.Text = "Resultado \n Aciertos: " + r.acierto + "\n Fallos: " + r.noacierto + "\n Puntos: " + r.puntos;
                }
            }
            catch
            {
                // Unlike the save methods, this alert is shown without a platform check.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Posts the round 8 picks in the same way as jornada7_1_update. It differs in three ways:
        /// it looks up ids 81–88, sends idJornada "8", and uses the flag savePoolsPublic instead of
        /// saveUpdatePoolsPublic.
        /// </summary>
        public async Task jornada8_0()
        {
            // A fresh client is created for each call, as in the round 7 save.
            var client = new HttpClient();

            try
            {
                // Here the slot number is idPartido minus 80. For example, a Partido with
                // idPartido 86 sets idPartidoP6 to "86". Missing ids leave their slot's previous
                // value in place.
                foreach (Partido p in loadMatches.partidos)
                {
                    if (p.idPartido == 81)
                    {
                        idPartidoP1 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 82)
                    {
                        idPartidoP2 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 83)
                    {
                        idPartidoP3 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 84)
                    {
                        idPartidoP4 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 85)
                    {
                        idPartidoP5 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 86)
                    {
                        idPartidoP6 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 87)
                    {
                        idPartidoP7 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 88)
                    {
                        idPartidoP8 = p.idPartido.ToString();
                    }
                }

                var uri = new Uri(Settings.PUBLIC);
                // The field layout matches the round 7 save, so the receiving side can read both
                // the same way apart from the flag key.
                var httpContent = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "8"),
                    new KeyValuePair<string, string>("savePoolsPublic", "savePoolsPublic") });

                // The reply text is kept in poolsSave, which replaces any earlier save reply.
                poolsSave = (await client.PostAsync(uri, httpContent)).Content.ReadAsStringAsync().Result;
                // Only an exact "1" body avoids the alert.
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Exceptions from the loop, the request or reading the body all end here and are
                // not rethrown.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Restores the user's stored round 8 picks into the page. It marks each chosen option with
        /// Checked.png, sets the matching bl flag and writes selectionP1–P8. Because those
        /// selection fields are what jornada8_0 and the update methods send, this load shapes a
        /// later save.
        /// </summary>
        public async void jornada8_1()
        {
            try
            {
                var uri = new Uri(Settings.PUBLIC);
                // The loadPools flag asks for saved picks, not graded results.
                var httpContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "8"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools") });

                // The shared clientLoadPoolsExist sends the request, and the reply is parsed as
                // LoadPools. A malformed body or a null quiniela list throws and reaches the
                // catch.
                var result = JsonConvert.DeserializeObject<LoadPools>((await clientLoadPoolsExist.PostAsync(uri, httpContent)).Content.ReadAsStringAsync().Result);

                // Slot n is idPartido minus 80. Records with any other idPartido are skipped.
                // Nothing here clears earlier marks, so two records for the same match leave both
                // options checked, and the later record's value ends up in selectionPn.
                foreach (Quiniela q in result.quiniela)
                {
                    //1
                    if (q.idPartido == 81)
                    {
                        // The three checks are independent and case-sensitive. For example, valor
                        // "empate" for match 81 sets blEP1, checks empateP1 and stores "empate" in
                        // selectionP1. A value such as "Local" matches none of them and leaves the
                        // slot unchanged.
                        if (q.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }

                    //2
                    if (q.idPartido == 82)
                    {
                        // Slot 2 works the same way for match 82: the exact valor picks which of
                        // the three options gets marked.
                        if (q.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }

                    //3
                    if (q.idPartido == 83)
                    {
                        // Slot 3 handles match 83 with the same three exact-match checks.
                        if (q.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }

                    //4
                    if (q.idPartido == 84)
                    {
                        // Slot 4 handles match 84.
                        if (q.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }

                    //5
                    if (q.idPartido == 85)
                    {
                        // Slot 5 handles match 85.
                        if (q.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }

                    //6
                    if (q.idPartido == 86)
                    {
                        // Slot 6 handles match 86.
                        if (q.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }

                    //7
                    if (q.idPartido == 87)
                    {
                        // Slot 7 handles match 87.
                        if (q.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }

                        if (q.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }

                    //8
                    if (q.idPartido == 88)
                    {
                        // Slot 8 handles match 88, the last id this method maps.
                        if (q.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }

                        if (q.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }

                        if (q.valor == "visitante")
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
                // Any failure shows the alert on Android or iOS only. Marks already applied before
                // the exception stay on screen.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }
    }
}
