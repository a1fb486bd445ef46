/*
 * Sends the user's eight match picks for rounds 9 and 10 to the Settings.GROUP endpoint, shows
 * round 9's per-match results, and restores saved round 10 picks on screen. Each method posts
 * URL-encoded form fields (email, room, idUsuario_crear, idJornada and a marker key) and reads the
 * reply as text or JSON. The save methods first map the match ids in loadMatches.partidos onto the
 * idPartidoP1–P8 fields and then send them with selectionP1–P8, the same selection fields that
 * jornada10_1 fills from the server. Every failure is caught and shown as one long toast through
 * the IMessage dependency service, so callers never see an exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Models;
using belvivex.Controllers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using FFImageLoading.Transformations;
using FFImageLoading.Forms;
using Toasts.Forms.Plugin.Abstractions;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {
        /// <summary>
        /// Saves round 9 picks: copies ids 91–98 into the idPartidoP1–P8 slots, posts them with
        /// selectionP1–P8, and stores the raw reply in poolsSave.
        /// </summary>
        async Task jornada9_1_update()
        {
            // Any exception in here, such as a null email, room or loadMatches, ends in the catch
            // below, so an awaiting caller only learns of a failure through poolsSave.
            try
            {
                // The slot a match goes into depends only on its id, not on its position in the
                // list.
                foreach (Partido partido in loadMatches.partidos)
                {
                    // For example, a partido with idPartido 93 sets idPartidoP3 to "93". An id
                    // that is missing from the list leaves its slot holding whatever value it had
                    // before.
                    if (partido.idPartido == 91)
                        idPartidoP1 = partido.idPartido.ToString();
                    if (partido.idPartido == 92)
                        idPartidoP2 = partido.idPartido.ToString();
                    if (partido.idPartido == 93)
                        idPartidoP3 = partido.idPartido.ToString();
                    if (partido.idPartido == 94)
                        idPartidoP4 = partido.idPartido.ToString();
                    if (partido.idPartido == 95)
                        idPartidoP5 = partido.idPartido.ToString();
                    if (partido.idPartido == 96)
                        idPartidoP6 = partido.idPartido.ToString();
                    if (partido.idPartido == 97)
                        idPartidoP7 = partido.idPartido.ToString();
                    if (partido.idPartido == 98)
                        idPartidoP8 = partido.idPartido.ToString();
                }

                // This client is disposed by the using block below, unlike the shared
                // clientLoadResult and clientLoadPoolsExist fields that the load methods use.
                var client = new HttpClient();
                var uri = new Uri(Settings.GROUP);
                // idJornada is fixed at "9" here. The last pair repeats its key as its value and
                // marks which request this is; the other methods put saveGroupPools, loadResult or
                // loadPools in that slot.
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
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
                    new KeyValuePair<string, string>("idJornada", "9"),
                    new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools")
                });

                // The client, form content and response are all disposed when the block ends,
                // whether it ends normally or by an exception.
                using (client)
                using (content)
                using (var response = await client.PostAsync(uri, content))
                {
                    // Blocks on .Result until the reply body has been read as text.
                    var result = response.Content.ReadAsStringAsync().Result;
                    // poolsSave takes the raw body whether or not it means success. If an
                    // exception occurs before this line, poolsSave keeps its earlier value.
                    poolsSave = result;
                    // Only a body of exactly "1" counts as success. An empty body or "1" followed
                    // by a newline shows the toast.
                    if (!result.Equals("1"))
                    {
                        // Android and iOS get the same message. On any other platform a failure
                        // passes silently.
                        if (Device.OS == TargetPlatform.Android)
                            DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                        if (Device.OS == TargetPlatform.iOS)
                            DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Covers network errors, invalid URIs, and null references while the form is being
                // built.
                if (Device.OS == TargetPlatform.Android)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Device.OS == TargetPlatform.iOS)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// async void, so callers cannot await it and cannot know when the result labels are
        /// filled. Every error is handled inside.
        /// </summary>
        async void jornada9_1_loadResult()
        {
            // Errors thrown from here on, including JSON that does not parse, end in the catch and
            // show the toast.
            try
            {
                // The view switches to result mode before the request is sent. If the request then
                // fails, the pools panel stays hidden and the labels keep their old content.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                // Sends only the identifying fields and the loadResult marker, with no picks, for
                // round 9.
                var uri = new Uri(Settings.GROUP);
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "9"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult", "loadResult")
                });

                // Reuses the clientLoadResult field and does not dispose it, so the same client
                // serves repeated loads.
                var response = await clientLoadResult.PostAsync(uri, content);
                var json = response.Content.ReadAsStringAsync().Result;
                // If the JSON is null or results.resultado is null, the foreach below throws and
                // the catch shows the toast.
                var results = JsonConvert.DeserializeObject<LoadResults>(json);

                // Each entry overwrites the same eight colours and the same label, so with several
                // entries the last one wins. With an empty list the screen is left unchanged.
                foreach (Resultado resultado in results.resultado)
                {
                    // The comparison is exact and case-sensitive: only "acierto" gives green, and
                    // any other text gives red. A null partidoN throws and ends in the catch.
                    ivC1.BackgroundColor = resultado.partido1.Equals("acierto") ? Color.Green : Color.Red;
                    ivC2.BackgroundColor = resultado.partido2.Equals("acierto") ? Color.Green : Color.Red;
                    ivC3.BackgroundColor = resultado.partido3.Equals("acierto") ? Color.Green : Color.Red;
                    ivC4.BackgroundColor = resultado.partido4.Equals("acierto") ? Color.Green : Color.Red;
                    ivC5.BackgroundColor = resultado.partido5.Equals("acierto") ? Color.Green : Color.Red;
                    ivC6.BackgroundColor = resultado.partido6.Equals("acierto") ? Color.Green : Color.Red;
                    ivC7.BackgroundColor = resultado.partido7.Equals("acierto") ? Color.Green : Color.Red;
                    ivC8.BackgroundColor = resultado.partido8.Equals("acierto") ? Color.Green : Color.Red;

                    // For example, acierto 5, noacierto 3 and puntos 10 produce the text
                    // "Resultado", then lines " Aciertos: 5", " Fallos: 3" and " Puntos: 10".
                    lbResult.Text = "Resultado \n Aciertos: " + resultado.acierto +
                                    "\n Fallos: " + resultado.noacierto +
                                    "\n Puntos: " + resultado.puntos;
                }
            }
            catch
            {
                // Like the save path, only Android and iOS show the message.
                if (Device.OS == TargetPlatform.Android)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Device.OS == TargetPlatform.iOS)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Works the same way as jornada9_1_update but for round 10: it maps ids 101–108, sends
        /// idJornada "10" and the saveGroupPools marker, and uses the same "1" success check.
        /// </summary>
        async Task jornada10_0()
        {
            try
            {
                // Ids 101–108 go into slots P1–P8 in order; jornada10_1 restores picks using the
                // same mapping.
                foreach (Partido partido in loadMatches.partidos)
                {
                    if (partido.idPartido == 101)
                        idPartidoP1 = partido.idPartido.ToString();
                    if (partido.idPartido == 102)
                        idPartidoP2 = partido.idPartido.ToString();
                    if (partido.idPartido == 103)
                        idPartidoP3 = partido.idPartido.ToString();
                    if (partido.idPartido == 104)
                        idPartidoP4 = partido.idPartido.ToString();
                    if (partido.idPartido == 105)
                        idPartidoP5 = partido.idPartido.ToString();
                    if (partido.idPartido == 106)
                        idPartidoP6 = partido.idPartido.ToString();
                    if (partido.idPartido == 107)
                        idPartidoP7 = partido.idPartido.ToString();
                    if (partido.idPartido == 108)
                        idPartidoP8 = partido.idPartido.ToString();
                }

                // This client, the content and the response are not in using blocks, so nothing
                // here disposes them.
                var client = new HttpClient();
                var uri = new Uri(Settings.GROUP);
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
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
                    new KeyValuePair<string, string>("idJornada", "10"),
                    new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools")
                });

                // Any non-"1" body still returns normally after the toast, leaving poolsSave set
                // to that body.
                var response = await client.PostAsync(uri, content);
                var result = response.Content.ReadAsStringAsync().Result;
                // poolsSave is overwritten on every completed request. It stays unchanged only
                // when an exception occurs before this line.
                poolsSave = result;
                if (!result.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android)
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    if (Device.OS == TargetPlatform.iOS)
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
            catch
            {
                // Catches failures anywhere in the method, including while the match list is being
                // walked.
                if (Device.OS == TargetPlatform.Android)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Device.OS == TargetPlatform.iOS)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Loads the user's saved round 10 picks and replays them onto the screen. For each saved
        /// entry it sets the option flag, shows Checked.png and sets the selection field, so that a
        /// later save sends them back unchanged.
        /// </summary>
        async void jornada10_1()
        {
            try
            {
                // Sends the loadPools marker with the identifying fields for round 10.
                var uri = new Uri(Settings.GROUP);
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "10"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools")
                });

                // Uses the shared clientLoadPoolsExist field, which is not disposed here.
                var response = await clientLoadPoolsExist.PostAsync(uri, content);
                var json = response.Content.ReadAsStringAsync().Result;
                // A null body or a null quiniela list throws in the foreach below and is reported
                // through the catch.
                var pools = JsonConvert.DeserializeObject<LoadPools>(json);

                // Entries with an id outside 101–108, or a valor other than local, empate or
                // visitante, are ignored without any message.
                foreach (Quiniela quiniela in pools.quiniela)
                {
                    // 101 maps to slot 1 and 108 to slot 8, matching the order jornada10_0 uses to
                    // send the ids.
                    if (quiniela.idPartido == 101)
                    {
                        // This only ever checks an option and never clears the other two. If two
                        // entries exist for one match, both flags stay true and the selection
                        // holds the later value.
                        if (quiniela.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        // The string == comparison is ordinal and case-sensitive, and a null valor
                        // matches none of the three options.
                        if (quiniela.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        // A visitante pick sets blVP1 and selectionP1 the same way the home and
                        // draw branches do above.
                        if (quiniela.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    // Slot 2 repeats the slot 1 pattern. The blocks for slots 3 to 8 below differ
                    // only in id, flags, image views and selection field.
                    if (quiniela.idPartido == 102)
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
                    if (quiniela.idPartido == 103)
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
                    if (quiniela.idPartido == 104)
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
                    if (quiniela.idPartido == 105)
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
                    if (quiniela.idPartido == 106)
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
                    if (quiniela.idPartido == 107)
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
                    // Last slot. A match with no saved entry keeps whatever flags, images and
                    // selection it had before this call.
                    if (quiniela.idPartido == 108)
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
                // Reached on network, parse or null errors. Any picks applied before the failure
                // stay on screen.
                if (Device.OS == TargetPlatform.Android)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Device.OS == TargetPlatform.iOS)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }
    }
}
