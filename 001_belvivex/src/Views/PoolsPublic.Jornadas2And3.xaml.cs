/*
 * Sends a user's match picks for rounds 2 and 3 to one server address, reloads stored picks and
 * shows scored results on this page. All four methods post form fields to Settings.PUBLIC, and a
 * constant key at the end of each form names the action: saveUpdatePoolsPublic, loadResult,
 * savePoolsPublic or loadPools. They share the page's id, room and idUsuario_crear fields with the
 * rest of the class, along with the eight idPartidoP and selectionP slot fields. jornada3_1 fills
 * the selectionP fields and checkbox images from stored picks, and jornada3_0 posts whatever those
 * fields hold. Errors are caught inside each method and shown as a toast instead of being
 * rethrown.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Net.Http;using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Acr.UserDialogs;

namespace belvivex.Views
{
	public partial class PoolsPublic : ContentPage
	{
        /// <summary>
        /// Posts round 2 picks for eight match slots together with the user and room identifiers,
        /// tagged with saveUpdatePoolsPublic. Each slot pairs an idPartidoP field, filled here from
        /// loadMatches, with a selectionP field that this method only reads. It can be awaited, but
        /// it reports failure only through the toast and never to the caller.
        /// </summary>
        public async Task jornada2_1_update()
        {
          

            // Everything inside is guarded, so a null loadMatches, a network failure or an error
            // while reading the body ends in the same toast.
            try
            {
                // Maps match ids 21 to 28 onto slots 1 to 8 (slot = id − 20), so match 25 fills
                // idPartidoP5. An id outside that range is ignored. The list order does not
                // matter, and if an id appears twice, both writes store the same value.
                foreach (var item in loadMatches.partidos)
                {
                    // A slot whose match id is missing from loadMatches is not cleared here. It
                    // keeps whatever the shared field held before, and that value is posted
                    // anyway.
                    if (item.idPartido == 21)
                    {
                        idPartidoP1 = item.idPartido + "";
                    }
                    if (item.idPartido == 22)
                    {
                        idPartidoP2 = item.idPartido + "";
                    }
                    if (item.idPartido == 23)
                    {
                        idPartidoP3 = item.idPartido + "";
                    }
                    if (item.idPartido == 24)
                    {
                        idPartidoP4 = item.idPartido + "";
                    }
                    if (item.idPartido == 25)
                    {
                        idPartidoP5 = item.idPartido + "";
                    }
                    if (item.idPartido == 26)
                    {
                        idPartidoP6 = item.idPartido + "";
                    }
                    if (item.idPartido == 27)
                    {
                        idPartidoP7 = item.idPartido + "";
                    }
                    if (item.idPartido == 28)
                    {
                        idPartidoP8 = item.idPartido + "";
                    }

                }
                // A new client is created for this request, while the load methods below use the
                // shared clientLoadResult and clientLoadPoolsExist fields.
                var client = new HttpClient();
                var url = new Uri(Settings.PUBLIC);

                // The field names and the idJornada value of "2" make up the contract with the
                // server. The final pair is the action flag that tells the endpoint to save or
                // update picks, as opposed to the savePoolsPublic flag used for round 3.
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]                {
                    new KeyValuePair<string, string>("idUsuario", id + ""),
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
                    new KeyValuePair<string, string>("room", room + ""),
                     new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear + ""),
                     new KeyValuePair<string, string>("idJornada", "2"),
                    new KeyValuePair<string, string>("saveUpdatePoolsPublic", "saveUpdatePoolsPublic")
                        });
                // The HTTP status is not checked here. Only the body text read next decides
                // success.
                var response = await client.PostAsync(url, content);

                // The body is stored in the shared poolsSave field, so other members of the page
                // can see the last save reply.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // Success means the body is exactly "1". Any other text, such as "0", an empty
                // body or an error page, shows the toast. The pick data is not resent.
                if (!poolsSave.Equals("1"))
                {
                    // The toast is raised only when the device reports iOS or Android. On any
                    // other platform a failure stays silent.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
              
               
            }
            catch (Exception ex)
            {
                // This catch shows the same message as a rejected save, so the user cannot tell a
                // network error from a refusal by the server.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Loads the scored result of round 2 for this user and room, then colours the eight match
        /// indicators and fills the result label. Because it returns void, callers cannot await it,
        /// and the UI changes arrive whenever the response does.
        /// </summary>
        public async void jornada2_1_loadResult()
        {
            try
            {
                // The pick panel is hidden and the detail button is shown before the request is
                // made. These visibility changes stay in place even if the request or the parsing
                // then fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                var url = new Uri(Settings.PUBLIC);

                // Uses the same identifiers as the save, without any picks, and adds the
                // loadResult action flag.
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]                {
                    new KeyValuePair<string, string>("idUsuario", id + ""),
                    new KeyValuePair<string, string>("idJornada", "2"),
                    new KeyValuePair<string, string>("room", room + ""),
                     new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear + ""),
                    new KeyValuePair<string, string>("loadResult", "loadResult")

                });
                var response = await clientLoadResult.PostAsync(url, content);

              
                // The body is deserialized into LoadResults. If the body is the JSON literal null,
                // load is null, and reading resultado throws into the catch.
                LoadResults load = Newtonsoft.Json.JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

                // Every entry is applied to the same eight indicators and one label, so when
                // several entries come back, the last one decides what is shown. With an empty
                // list, the indicators and label keep their earlier state.
                foreach (var item in load.resultado)
                {
                    // Only the exact lowercase text "acierto" turns an indicator green, and any
                    // other value turns it red. A null partidoN value throws, so indicators after
                    // that point keep their earlier colours and the toast appears.
                    if (item.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    if (item.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }

                    if (item.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }

                    if (item.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }

                    if (item.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }
                    if (item.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }
                    if (item.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }
                    if (item.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }

                    // For an entry with acierto 5, noacierto 3 and puntos 10, the label reads
                    // "Resultado", then " Aciertos: 5", " Fallos: 3" and " Puntos: 10" on separate
                    // lines.
                    lbResult.Text = "Resultado \n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto + "\n Puntos: " + item.puntos;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one calls the toast without checking the
                // platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }
        /// <summary>
        /// Posts round 3 picks in the same shape as the round 2 save, but with idJornada "3" and
        /// the savePoolsPublic action flag. The selectionP values it sends are whatever jornada3_1
        /// or other code last stored in the shared fields.
        /// </summary>
        public async Task jornada3_0()
        {


            try
            {
                // Maps match ids 31 to 38 onto slots 1 to 8 (slot = id − 30), so match 34 fills
                // idPartidoP4. A missing id leaves its slot with the value from earlier use, which
                // can be a round 2 id.
                foreach (var item in loadMatches.partidos)
                {
                    if (item.idPartido == 31)
                    {
                        idPartidoP1 = item.idPartido + "";
                    }
                    if (item.idPartido == 32)
                    {
                        idPartidoP2 = item.idPartido + "";
                    }
                    if (item.idPartido == 33)
                    {
                        idPartidoP3 = item.idPartido + "";
                    }
                    if (item.idPartido == 34)
                    {
                        idPartidoP4 = item.idPartido + "";
                    }
                    if (item.idPartido == 35)
                    {
                        idPartidoP5 = item.idPartido + "";
                    }
                    if (item.idPartido == 36)
                    {
                        idPartidoP6 = item.idPartido + "";
                    }
                    if (item.idPartido == 37)
                    {
                        idPartidoP7 = item.idPartido + "";
                    }
                    if (item.idPartido == 38)
                    {
                        idPartidoP8 = item.idPartido + "";
                    }

                }
                var client = new HttpClient();
                var url = new Uri(Settings.PUBLIC);

                // The key set matches the round 2 save. Only the idJornada value and the final
                // action key differ, so the server tells the two rounds and actions apart through
                // these two fields.
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]                {
                    new KeyValuePair<string, string>("idUsuario", id + ""),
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
                    new KeyValuePair<string, string>("room", room + ""),
                     new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear + ""),
                     new KeyValuePair<string, string>("idJornada", "3"),
                    new KeyValuePair<string, string>("savePoolsPublic", "savePoolsPublic")
                        });
                var response = await client.PostAsync(url, content);

                // The same "1" success check applies as in the round 2 save, and the reply again
                // lands in the shared poolsSave field.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                if (!poolsSave.Equals("1")){
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch (Exception ex)
            {
                // On a caught exception the toast appears only on iOS or Android, matching the
                // handling of a rejected save.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }
        /// <summary>
        /// Reloads stored round 3 picks and marks them on the page by setting the flag, image and
        /// selection field for each match slot. Because it returns void, jornada3_0 can be called
        /// before this response has set the selectionP fields.
        /// </summary>
        public async void jornada3_1()
        {
            try
            {
                var url = new Uri(Settings.PUBLIC);

                // Sends the loadPools action flag along with the user, room and creator
                // identifiers for round 3.
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]                {
                    new KeyValuePair<string, string>("idUsuario", id + ""),
                    new KeyValuePair<string, string>("idJornada", "3"),
                    new KeyValuePair<string, string>("room", room + ""),
                     new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear + ""),
                    new KeyValuePair<string, string>("loadPools", "loadPools")

                });
                // Uses the shared clientLoadPoolsExist field rather than a new client.
                var response = await clientLoadPoolsExist.PostAsync(url, content);

                // A null or malformed body throws into the catch below, and no picks are marked in
                // that case.
                LoadPools load = Newtonsoft.Json.JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);

                // Each stored pick carries a match id and a valor. The match id picks the slot (31
                // to slot 1 through 38 to slot 8), and any id outside that range is ignored.
                foreach (var item in load.quiniela)
                {
                    if (item.idPartido == 31)
                    {
                        // Only the exact texts "local", "empate" and "visitante" mark a slot. Any
                        // other valor changes nothing, so that slot keeps its earlier selection.
                        if (item.valor == "local")
                        {
                            // Setting a flag here does not clear the other two flags or images for
                            // the slot. If two stored picks with different values arrive for the
                            // same match, both show as checked, and selectionP keeps the later
                            // value.
                            blLP1 = true;
                            // The image name must match a bundled asset for the checked state to
                            // show.
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }if(item.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }if(item.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";

                            selectionP1 = "visitante";
                        }
                    }
                    // The remaining slots repeat the slot 1 logic for match ids 32 through 38.
                    if (item.idPartido == 32)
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
                    if (item.idPartido == 33)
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
                    if (item.idPartido == 34)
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
                    if (item.idPartido == 35)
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
                    if (item.idPartido == 36)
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
                    if (item.idPartido == 37)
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
                    if (item.idPartido == 38)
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
            catch (Exception ex)
            {
                // Any failure while loading stored picks shows the toast, and slots that were
                // already marked before the failure stay marked.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

    }
}
