/*
 * Sends and loads a user's group pool picks for rounds 12 and 13 by posting form-encoded data to
 * Settings.GROUP, where a flag key whose name equals its value picks the server operation. The two
 * save methods map fixed match ids onto eight slots, post them with the stored selections, and
 * treat only a body of "1" as success. The load methods fill the page from the reply: round 12
 * colours eight result indicators and fills a summary label, and round 13 ticks the saved picks.
 * All four share the page's fields idPartidoP1..P8, selectionP1..P8, email, room and
 * idUsuario_crear, so values written by one method are what the next one sends. jornada13_1 fills
 * selectionP1..P8, which jornada13_0 then posts, and both save methods read loadMatches, which
 * must already hold the match list.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using belvivex.Controllers;
using belvivex.Models;
using Plugin.Share;
using Plugin.Share.Abstractions;
using System.Net.Http;
using Newtonsoft.Json;
using FFImageLoading.Forms;
using Acr.UserDialogs;
using System.Threading.Tasks;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {
        /// <summary>
        /// Saves an updated set of round 12 picks: maps match ids 121 to 128 onto slots P1 to P8,
        /// posts them with idJornada "12" and the saveUpdateGroupPools key, and shows an alert when
        /// the reply is not "1". Every failure ends in the catch below, so the returned Task always
        /// completes without an exception and the caller never sees the error.
        /// </summary>
        async Task jornada12_1_update()
        {
            try
            {
                // A slot is written only when its id is in loadMatches.partidos; if an id is
                // absent, the slot keeps its earlier value, for example "131" left behind by
                // jornada13_0. A null loadMatches or partidos throws here and goes to the catch,
                // so nothing is sent.
                foreach (Partido item in loadMatches.partidos)
                {
                    if (item.idPartido == 121)
                    {
                        // The value stored is the id's own text, so the test only confirms the
                        // match is in the list; with match 121 present, idPartidoP1 becomes "121".
                        idPartidoP1 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 122)
                    {
                        idPartidoP2 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 123)
                    {
                        idPartidoP3 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 124)
                    {
                        idPartidoP4 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 125)
                    {
                        idPartidoP5 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 126)
                    {
                        idPartidoP6 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 127)
                    {
                        idPartidoP7 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 128)
                    {
                        idPartidoP8 = item.idPartido.ToString();

                    }
                }

                // A new client is created on each call, and the using statement further down
                // releases it once the reply has been read.
                HttpClient httpClient = new HttpClient();
                // All four methods post to this one address, and the server tells them apart by
                // the flag key at the end of each form.
                Uri requestUri = new Uri(Settings.GROUP);

                // Each slot is sent as an id and selection pair, followed by room, creator id,
                // round number and the operation key. The selections are the current field values,
                // so a slot with no pick sends whatever value that field holds.
                var formContent = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools")

                });

                // These two using statements have no braces, so their body is only the next
                // assignment, and the client and response are both disposed before the check below
                // runs.
                using (httpClient)
                using (HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(requestUri, formContent))

                poolsSave = httpResponseMessage.Content.ReadAsStringAsync().Result;
                // Only the exact body "1" counts as success; any other text, including "1" with
                // trailing whitespace or an error message, brings up the alert.
                if (!poolsSave.Equals("1"))
                {

                    // Both platform branches show the same message, so Android and iOS users get
                    // one alert and other platforms get none.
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
                // Network errors, a bad address, null fields or a failed read all land here, and
                // the method returns normally after the alert.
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
        /// Loads the scored result for round 12 and colours eight indicators green or red. Because
        /// it is async void, callers cannot await it, and they cannot see when it has finished or
        /// whether it failed.
        /// </summary>
        async void jornada12_1_loadResult()
        {
            try
            {
                // The view switches to the detail state before the request is sent, so it stays
                // switched even if the request or parsing fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                Uri requestUri = new Uri(Settings.GROUP);

                var formContent = new FormUrlEncodedContent(new[]
                {

                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult", "loadResult")
                });

                // This uses the page's shared clientLoadResult field instead of a new client, and
                // the client is not disposed here, so it stays available for later calls.
                HttpResponseMessage httpResponseMessage = await clientLoadResult.PostAsync(requestUri, formContent);




                // The body is parsed as LoadResults, and a body that is not JSON of that shape
                // throws and goes to the catch, leaving the indicators unchanged.
                var rootPools = JsonConvert.DeserializeObject<LoadResults>(httpResponseMessage.Content.ReadAsStringAsync().Result);
                // Every Resultado writes the same eight indicators and the same label, so when
                // there are several entries the last one is what shows, and an empty list changes
                // nothing.
                foreach (Resultado item in rootPools.resultado)
                {

                    // Only the exact text "acierto" gives green, and any other value gives red. A
                    // null partido1 throws, so indicators coloured before it keep their new colour
                    // and later ones keep their old colour.
                    if (item.partido1.Equals("acierto"))
                    {

                        ivC1.BackgroundColor = Xamarin.Forms.Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Xamarin.Forms.Color.Red;
                    }
                    if (item.partido2.Equals("acierto"))
                    {

                        ivC2.BackgroundColor = Xamarin.Forms.Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Xamarin.Forms.Color.Red;
                    }
                    if (item.partido3.Equals("acierto"))
                    {

                        ivC3.BackgroundColor = Xamarin.Forms.Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Xamarin.Forms.Color.Red;
                    }
                    if (item.partido4.Equals("acierto"))
                    {

                        ivC4.BackgroundColor = Xamarin.Forms.Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Xamarin.Forms.Color.Red;
                    }
                    if (item.partido5.Equals("acierto"))
                    {

                        ivC5.BackgroundColor = Xamarin.Forms.Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Xamarin.Forms.Color.Red;
                    }
                    if (item.partido6.Equals("acierto"))
                    {

                        ivC6.BackgroundColor = Xamarin.Forms.Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Xamarin.Forms.Color.Red;
                    }
                    if (item.partido7.Equals("acierto"))
                    {

                        ivC7.BackgroundColor = Xamarin.Forms.Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Xamarin.Forms.Color.Red;
                    }
                    if (item.partido8.Equals("acierto"))
                    {

                        ivC8.BackgroundColor = Xamarin.Forms.Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Xamarin.Forms.Color.Red;
                    }

                    // For acierto 5, noacierto 3 and puntos 5, the label reads "Resultado", then "
                    // Aciertos: 5", " Fallos: 3" and " Puntos: 5" on separate lines.
                    lbResult.Text = "Resultado \n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto + "\n Puntos: " + item.puntos;
                }

            }
            catch
            {
                // Unlike the other handlers in this class, this one shows the alert without
                // checking the platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Saves the round 13 picks. It works like the round 12 update, except that it maps ids 131
        /// to 138, sends idJornada "13" and uses the saveGroupPools key instead of
        /// saveUpdateGroupPools.
        /// </summary>
        async Task jornada13_0()
        {
            try
            {
                // The same rule applies here: an id missing from loadMatches leaves its slot with
                // the previous value, which may be a round 12 id.
                foreach (Partido item in loadMatches.partidos)
                {
                    if (item.idPartido == 131)
                    {
                        idPartidoP1 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 132)
                    {
                        idPartidoP2 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 133)
                    {
                        idPartidoP3 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 134)
                    {
                        idPartidoP4 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 135)
                    {
                        idPartidoP5 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 136)
                    {
                        idPartidoP6 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 137)
                    {
                        idPartidoP7 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 138)
                    {
                        idPartidoP8 = item.idPartido.ToString();
                    }
                }

                // A new client is created on each call and disposed by the using chain below.
                HttpClient httpClient = new HttpClient();
                Uri requestUri = new Uri(Settings.GROUP);

                // The keys match the round 12 update form except for the round number and the
                // operation key.
                var formContent = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "13"),
                    new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools")
                });

                // Again the body of both unbraced using statements is only the next assignment, so
                // the client and response are gone before the result is checked.
                using (httpClient)
                using (HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(requestUri, formContent))

                poolsSave = httpResponseMessage.Content.ReadAsStringAsync().Result;
                // The same success rule applies: only the exact text "1" avoids the alert.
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
                // Any exception thrown during mapping, sending or reading ends here, and the
                // method returns normally.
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
        /// Loads the user's saved round 13 picks with the loadPools key and ticks them on the page.
        /// It also writes the selection fields, so a later jornada13_0 call sends these picks back
        /// unchanged. It is async void, so it cannot be awaited.
        /// </summary>
        async void jornada13_1()
        {
            try
            {
                Uri requestUri = new Uri(Settings.GROUP);

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "13"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools")
                });


                // This uses the shared clientLoadPoolsExist field, and the client is kept for
                // reuse rather than disposed.
                HttpResponseMessage httpResponseMessage = await clientLoadPoolsExist.PostAsync(requestUri, formContent);
                // The reply is parsed as LoadPools, and each entry in quiniela carries a match id
                // and a valor.
                var rootPools = JsonConvert.DeserializeObject<LoadPools>(httpResponseMessage.Content.ReadAsStringAsync().Result);
                // Each entry is matched by id to one slot, and entries with ids outside 131 to 138
                // are ignored.
                foreach (Quiniela item in rootPools.quiniela)
                {
                    if (item.idPartido == 131)
                    {
                        // The valor is compared with three exact strings, and any other value
                        // leaves the slot as it was. The code only sets and never clears, so an
                        // option ticked earlier stays ticked when a different one is loaded for
                        // the same slot.
                        if (item.valor == "local")
                        {
                            // The flag, the checked image and the selection text are set together,
                            // and selectionP1 is the value that jornada13_0 posts for slot 1.
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }

                    }
                    // Slot 2 follows the same pattern as slot 1, driven by match id 132.
                    if (item.idPartido == 132)
                    {
                        if (item.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }

                    }
                    // Slot 3 follows the same pattern, driven by match id 133.
                    if (item.idPartido == 133)
                    {
                        if (item.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }

                    }
                    // Slot 4 follows the same pattern, driven by match id 134.
                    if (item.idPartido == 134)
                    {
                        if (item.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }

                    }
                    // Slot 5 follows the same pattern, driven by match id 135.
                    if (item.idPartido == 135)
                    {
                        if (item.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }

                    }
                    // Slot 6 follows the same pattern, driven by match id 136.
                    if (item.idPartido == 136)
                    {
                        if (item.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }

                    }
                    // Slot 7 follows the same pattern, driven by match id 137.
                    if (item.idPartido == 137)
                    {
                        if (item.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }

                    }
                    // Slot 8, the last one, follows the same pattern, driven by match id 138.
                    if (item.idPartido == 138)
                    {
                        if (item.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (item.valor == "visitante")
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

                // A failed request or parse lands here, and slots ticked before the failure keep
                // their new state.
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
