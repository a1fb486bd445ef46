/*
 * Saves, grades and restores a user's eight match picks for jornadas 14 and 15 on the PoolsPublic
 * page, each through a form-encoded POST to Settings.PUBLIC. The two save methods copy ids found
 * in loadMatches.partidos into the shared idPartidoP1–P8 fields and post them with selectionP1–P8,
 * room, idUsuario_crear and the jornada number; a reply body of exactly "1" counts as success.
 * jornada15_1 fills those same selectionPn fields and the check images from the picks stored on
 * the server, so a save run after it posts those picks unless the user changes them.
 * jornada14_1_loadResult paints the eight ivC markers and writes the totals into lbResult. Each
 * method catches its own exceptions and reports them through an IMessage LongAlert.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Com.OneSignal;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsPublic : ContentPage
    {
        /// <summary>
        /// Posts the jornada 14 picks with the saveUpdatePoolsPublic marker. Apart from the match
        /// ids and idJornada, it builds the same form as jornada15_0, which sends savePoolsPublic
        /// instead. It returns a Task so callers can await the POST, but exceptions raised in the
        /// body are handled here: failure shows up only as the alert and in poolsSave, never as an
        /// exception to the caller.
        /// </summary>
        private async Task jornada14_1_update()
        {
            try
            {
                // Maps the loaded matches onto slots: id 141 goes to P1 and so on in order up to
                // 148 in P8, each stored as text. Example: a list holding 141, 143 and 999 sets
                // idPartidoP1 = "141" and idPartidoP3 = "143" and ignores 999. P2 and P4–P8 keep
                // whatever they held before, which may be ids from another jornada. A null
                // loadMatches or partidos throws and goes to the catch.
                foreach (Partido partido in loadMatches.partidos)
                {
                    if (partido.idPartido == 141)
                    {
                        idPartidoP1 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 142)
                    {
                        idPartidoP2 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 143)
                    {
                        idPartidoP3 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 144)
                    {
                        idPartidoP4 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 145)
                    {
                        idPartidoP5 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 146)
                    {
                        idPartidoP6 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 147)
                    {
                        idPartidoP7 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 148)
                    {
                        idPartidoP8 = partido.idPartido.ToString();
                    }
                }

                HttpClient client = new HttpClient();
                Uri uri = new Uri(Settings.PUBLIC);
                // Field order: user id, then the eight id/selection pairs in slot order, room,
                // creator id, idJornada "14", and finally a marker pair whose key and value are
                // the same text.
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "14"),
                    new KeyValuePair<string, string>("saveUpdatePoolsPublic", "saveUpdatePoolsPublic")
                });

                // Transport failures throw into the catch. A non-success HTTP status does not
                // throw here; its body is tested below like any other reply.
                HttpResponseMessage response = await client.PostAsync(uri, content);
                client.Dispose();
                // poolsSave receives the raw reply before the test, so it holds the latest body
                // even when the save is rejected. If an earlier step throws, poolsSave keeps its
                // previous value.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // Success means an exact ordinal match on "1". "1" passes, while "0", " 1" or "1"
                // followed by a newline all raise the alert, because nothing is trimmed.
                if (!poolsSave.Equals("1"))
                {
                    // The alert is raised only when Device.OS reports Android or iOS, and both
                    // branches show the same text. On any other platform a rejected save shows
                    // nothing.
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
                // Exceptions from the id loop, the POST, the body read or the comparison all land
                // here and get the same platform-gated alert as a rejected save.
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
        /// Fetches the graded outcome of jornada 14 and paints it on the page. It is async void, so
        /// it returns to its caller at the first pending await, and callers cannot await it or see
        /// its errors.
        /// </summary>
        private async void jornada14_1_loadResult()
        {
            try
            {
                // The detail button appears and slPools is hidden before any request is made, so
                // the pick layout stays hidden even if the fetch below fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                // The form has five fields: user, jornada "14", room, creator and the loadResult
                // marker. No picks are sent.
                Uri uri = new Uri(Settings.PUBLIC);
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "14"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult", "loadResult")
                });

                // The request goes through the shared clientLoadResult field instead of a per-call
                // client, and that client is not disposed here.
                HttpResponseMessage response = await clientLoadResult.PostAsync(uri, content);
                // The body must deserialize into LoadResults. Malformed JSON, or a null resultado
                // list at the loop, throws and reaches the catch before any marker changes.
                LoadResults results = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

                // Every entry repaints all eight markers and rewrites lbResult, so with several
                // entries the last one wins. With an empty list, the markers and the label keep
                // their previous state.
                foreach (Resultado resultado in results.resultado)
                {
                    // A match counts as a hit only when its field is exactly "acierto" (green).
                    // Any other text turns it red. A null field throws partway through, leaving
                    // the markers painted earlier in this pass as they are.
                    if (resultado.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }
                    if (resultado.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }
                    // Example: acierto 5, noacierto 3 and puntos 10 give a "Resultado" heading
                    // followed by the lines "Aciertos: 5", "Fallos: 3" and "Puntos: 10".
                    lbResult.Text = "Resultado \n Aciertos: " + resultado.acierto + "\n Fallos: " + resultado.noacierto + "\n Puntos: " + resultado.puntos;
                }
            }
            catch
            {
                // Unlike the save methods, this alert has no platform check and is shown on every
                // platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Saves the jornada 15 picks with the savePoolsPublic marker. Otherwise it follows
        /// jornada14_1_update step for step, including the shared slot fields, the poolsSave update
        /// and the exact "1" success test.
        /// </summary>
        private async Task jornada15_0()
        {
            try
            {
                // Ids 151 to 158 map to P1 to P8 in order. Example: a list holding only 152 sets
                // idPartidoP2 = "152" and leaves the other seven slots unchanged.
                foreach (Partido partido in loadMatches.partidos)
                {
                    if (partido.idPartido == 151)
                    {
                        idPartidoP1 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 152)
                    {
                        idPartidoP2 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 153)
                    {
                        idPartidoP3 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 154)
                    {
                        idPartidoP4 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 155)
                    {
                        idPartidoP5 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 156)
                    {
                        idPartidoP6 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 157)
                    {
                        idPartidoP7 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 158)
                    {
                        idPartidoP8 = partido.idPartido.ToString();
                    }
                }

                HttpClient client = new HttpClient();
                Uri uri = new Uri(Settings.PUBLIC);
                // Same layout as the jornada 14 save, except that idJornada is "15" and the
                // closing marker is savePoolsPublic.
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("savePoolsPublic", "savePoolsPublic")
                });

                // An HTTP error status does not throw, so only its body decides success. Network
                // failures go to the catch.
                HttpResponseMessage response = await client.PostAsync(uri, content);
                client.Dispose();
                // The raw reply is kept in poolsSave. A body that is not exactly "1" raises the
                // alert on Android or iOS.
                poolsSave = response.Content.ReadAsStringAsync().Result;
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
                // Any exception in the loop, request or read ends here with the same
                // platform-gated alert.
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
        /// Restores the user's stored jornada 15 picks. For each returned entry with an id from 151
        /// to 158, it sets that option's flag, swaps its image to Checked.png and records the
        /// choice in selectionPn for a later save. Nothing is cleared first, so slots the server
        /// leaves out keep their earlier flags, images and selections. It is async void and cannot
        /// be awaited.
        /// </summary>
        private async void jornada15_1()
        {
            try
            {
                // The form sends user, jornada "15", room, creator and the loadPools marker.
                Uri uri = new Uri(Settings.PUBLIC);
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools")
                });

                // Reuses the shared clientLoadPoolsExist field across loads and does not dispose
                // it.
                HttpResponseMessage response = await clientLoadPoolsExist.PostAsync(uri, content);
                // Invalid JSON, or a null quiniela list at the loop, throws into the catch with no
                // picks applied.
                LoadPools pools = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);

                // Entries with ids outside 151–158 pass through without effect.
                foreach (Quiniela quiniela in pools.quiniela)
                {
                    // Within a slot, valor must exactly equal "local", "empate" or "visitante";
                    // any other value changes nothing. The three tests are independent: if the
                    // server sends two entries for 151, first local and then empate, both blLP1
                    // and blEP1 end true, both images are checked, and selectionP1 ends as
                    // "empate".
                    if (quiniela.idPartido == 151)
                    {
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
                    // Slots 2 to 8 repeat the same three-way test for ids 152 through 158.
                    if (quiniela.idPartido == 152)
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
                    if (quiniela.idPartido == 153)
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
                    if (quiniela.idPartido == 154)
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
                    if (quiniela.idPartido == 155)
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
                    if (quiniela.idPartido == 156)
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
                    if (quiniela.idPartido == 157)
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
                    if (quiniela.idPartido == 158)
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
                // Reached on a transport, JSON or null-reference failure. The alert is shown only
                // on Android or iOS, and any picks applied before the failure stay in place.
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
