/*
 * Saves a user's picks for one jornada of a public pool, and reloads picks already stored so they
 * show on the page. Save_Clicked shows a loading popup and picks a save method from the jornada
 * number (1 to 15) and from whether poolsExist converts to 0. It closes the page only when that
 * method has left poolsSave equal to "1". For jornada 1, jornada1_0 matches the loaded games with
 * ids 11 to 18 to slots P1 to P8 and posts them, with the eight selection fields, to
 * Settings.PUBLIC. jornada1_1 posts a loadPools request for the same user, room and jornada, and
 * fills those selection fields, flags and check images from the reply, so a later save sends the
 * stored picks again.
 */
using System.Threading.Tasks;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsPublic : ContentPage
    {
        /// <summary>
        /// Save button handler. Because it is async void, exceptions never reach Xamarin.Forms; the
        /// catch at the end receives them and does nothing further.
        /// </summary>
        private async void Save_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Pushed before any request so the loading overlay covers the page while the
                // awaited save runs. It is popped once the dispatch below has finished.
                await Navigation.PushPopupAsync(new TransparentLoading());

                // Each jornada from 1 to 15 has its own pair of save methods, and the block that
                // matches jornada is taken. A value outside 1 to 15 runs no save, so poolsSave
                // keeps whatever it held before.
                if (jornada == 1)
                {
                    // poolsExist is converted to a 16-bit integer. A value that converts to 0
                    // takes the first-save path, which for jornada 1 is jornada1_0 posting
                    // savePoolsPublic. Any other number takes the update path.
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada1_0();
                    } else
                    {
                        await jornada1_1_update();
                    }
                }
                // Jornadas 2 to 15 repeat the same pattern, each with its own insert and update
                // pair.
                if (jornada == 2)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada2_0();
                    }
                    else
                    {
                        await jornada2_1_update();
                    }
                }
                if (jornada == 3)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada3_0();
                    }
                    else
                    {
                        await jornada3_1_update();
                    }
                }
                if (jornada == 4)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada4_0();
                    }
                    else
                    {
                        await jornada4_1_update();
                    }
                }
                if (jornada == 5)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada5_0();
                    }
                    else
                    {
                        await jornada5_1_update();
                    }
                }
                if (jornada == 6)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada6_0();
                    }
                    else
                    {
                        await jornada6_1_update();
                    }
                }
                if (jornada == 7)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada7_0();
                    }
                    else
                    {
                        await jornada7_1_update();
                    }
                }
                if (jornada == 8)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada8_0();
                    }
                    else
                    {
                        await jornada8_1_update();
                    }
                }
                if (jornada == 9)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada9_0();
                    }
                    else
                    {
                        await jornada9_1_update();
                    }
                }
                if (jornada == 10)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada10_0();
                    }
                    else
                    {
                        await jornada10_1_update();
                    }
                }
                if (jornada == 11)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada11_0();
                    }
                    else
                    {
                        await jornada11_1_update();
                    }
                }
                if (jornada == 12)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada12_0();
                    }
                    else
                    {
                        await jornada12_1_update();
                    }
                }
                if (jornada == 13)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada13_0();
                    }
                    else
                    {
                        await jornada13_1_update();
                    }
                }
                if (jornada == 14)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada14_0();
                    }
                    else
                    {
                        await jornada14_1_update();
                    }
                }
                if (jornada == 15)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await jornada15_0();
                    }
                    else
                    {
                        await jornada15_1_update();
                    }
                }

                // Popped before poolsSave is tested, so the overlay closes whether the save worked
                // or not. A failed jornada1_0 has already shown its own alert by this point.
                await Navigation.PopPopupAsync(true);
                // Only the exact string "1" counts as saved. Any other value, including null,
                // returns here and leaves the user on the page to try again.
                if (poolsSave != "1") return;
                // The modal page closes only after a confirmed save, and the toast follows.
                await Navigation.PopModalAsync();

                // The same long alert goes through the IMessage service on iOS and on Android. On
                // any other platform no message appears.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                }
                else if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// First save of jornada 1. It needs loadMatches.partidos already loaded and selectionP1 to
        /// selectionP8 set beforehand, either by the user or by jornada1_1. The reply ends up in
        /// poolsSave, which Save_Clicked reads afterwards.
        /// </summary>
        private async Task jornada1_0()
        {
            try
            {
                // Jornada 1 covers games 11 to 18, and id 10+n goes into slot Pn. Example: a game
                // with idPartido 13 sets idPartidoP3 to "13". Ids outside that range are ignored,
                // and a slot whose game is missing keeps its earlier field value.
                foreach (var mydata in loadMatches.partidos)
                {
                    if (mydata.idPartido == 11) { idPartidoP1 = mydata.idPartido.ToString(); }
                    if (mydata.idPartido == 12) { idPartidoP2 = mydata.idPartido.ToString(); }
                    if (mydata.idPartido == 13) { idPartidoP3 = mydata.idPartido.ToString(); }
                    if (mydata.idPartido == 14) { idPartidoP4 = mydata.idPartido.ToString(); }
                    if (mydata.idPartido == 15) { idPartidoP5 = mydata.idPartido.ToString(); }
                    if (mydata.idPartido == 16) { idPartidoP6 = mydata.idPartido.ToString(); }
                    if (mydata.idPartido == 17) { idPartidoP7 = mydata.idPartido.ToString(); }
                    if (mydata.idPartido == 18) { idPartidoP8 = mydata.idPartido.ToString(); }
                }

                HttpClient client = new HttpClient();
                // Same Settings.PUBLIC address that jornada1_1 loads from. The Uri constructor
                // throws into the catch if the setting is not an absolute address.
                Uri uri = new Uri(Settings.PUBLIC);
                HttpResponseMessage response = null;

                // Pairs each slot's game id with its pick, adds the user, room and creator ids,
                // fixes idJornada to 1 and names the action with the savePoolsPublic key.
                var content = new FormUrlEncodedContent(new[]
                    {
                    new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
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
                    new KeyValuePair<string, string>("room", this.room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", this.idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "1"),
                    new KeyValuePair<string, string>("savePoolsPublic", "savePoolsPublic"),
                });
                // The body is read whatever the status code is, so an error page simply fails the
                // "1" test below.
                response = await client.PostAsync(uri, content);

                // Stored in the poolsSave field, where Save_Clicked tests it after this method
                // returns. Result blocks until the body has been read.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // A body of exactly "1" means saved. Nothing is shown here, because Save_Clicked
                // shows the success toast and closes the page.
                if (poolsSave.Equals("1"))
                {

                } else
                {
                    // Any other body shows the apology toast. poolsSave keeps that body, so
                    // Save_Clicked returns without closing the page.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    else if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Reached by exceptions from the loop, the Uri or the request. poolsSave is not
                // assigned on this path and keeps its previous value.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                else if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// One client kept as a field and reused on every call to jornada1_1.
        /// </summary>
        HttpClient clientLoadPoolsExist = new HttpClient();

        /// <summary>
        /// Loads the user's stored picks for jornada 1 and marks them on screen. It is async void,
        /// so callers cannot await it, and the selection fields are filled only after the reply has
        /// been processed.
        /// </summary>
        private async void jornada1_1()
        {
            try
            {
                Uri uri = new Uri(Settings.PUBLIC);
                HttpResponseMessage response = null;

                // Carries the same identifying fields as the save form, with loadPools as the
                // action key in place of savePoolsPublic.
                var content = new FormUrlEncodedContent(new[]
                    {
                    new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "1"),
                    new KeyValuePair<string, string>("room", this.room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", this.idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools"),
                });
                response = await clientLoadPoolsExist.PostAsync(uri, content);


                // Result blocks until the body text has been read.
                string result = response.Content.ReadAsStringAsync().Result;
                // The body is parsed as LoadPools. If it is the JSON literal null,
                // outputDeserialized is null and the loop below throws into the catch.
                var outputDeserialized = JsonConvert.DeserializeObject<LoadPools>(result);

                // Each entry's idPartido picks a slot (11 to P1, up to 18 to P8), and its valor
                // picks one of three images. Example: idPartido 15 with valor "empate" sets blEP5,
                // checks empateP5 and sets selectionP5 to "empate". Only these three valor texts
                // have an effect. Checked images are never cleared, so two entries for one game
                // leave two images checked, and the selection keeps the later value.
                foreach (var mydata in outputDeserialized.quiniela)
                {
                    //partido 11
                    if (mydata.idPartido == 11)
                    {
                        if (mydata.valor == "local")
                        {
                            blLP1 = true; localP1.Source = "Checked.png";
                            // selectionP1 is what jornada1_0 later sends, so an unchanged save
                            // resends the stored pick.
                            selectionP1 = "local";
                        }
                        if (mydata.valor == "empate")
                        {
                            blEP1 = true; empateP1.Source = "Checked.png";
                            selectionP1 = "empate"; 
                        }
                        if (mydata.valor == "visitante")
                        {
                            blVP1 = true; visitanteP1.Source = "Checked.png"; 
                            selectionP1 = "visitante";
                        }
                    }
                    //Partido 12
                    if (mydata.idPartido == 12)
                    {
                        if (mydata.valor == "local")
                        {
                            blLP2 = true; localP2.Source = "Checked.png" ;
                            selectionP2 = "local";
                        }
                        if (mydata.valor == "empate")
                        {
                            blEP2 = true; empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (mydata.valor == "visitante")
                        {
                            blVP2 = true; visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    //Partido 13
                    if (mydata.idPartido == 13)
                    {
                        // Game 13 fills slot P3. The flag, the image and the selection are set
                        // together, so the screen and the value to be saved agree.
                        if (mydata.valor == "local")
                        {
                            blLP3 = true; localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (mydata.valor == "empate")
                        {
                            blEP3 = true; empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (mydata.valor == "visitante")
                        {
                            blVP3 = true; visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    //Partido 14
                    if (mydata.idPartido == 14)
                    {
                        if (mydata.valor == "local")
                        {
                            blLP4 = true; localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (mydata.valor == "empate")
                        {
                            blEP4 = true; empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (mydata.valor == "visitante")
                        {
                            blVP4 = true; visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    //Partido 15
                    if (mydata.idPartido == 15)
                    {
                        // Game 15 fills slot P5; each block is independent of the others.
                        if (mydata.valor == "local")
                        {
                            blLP5 = true; localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (mydata.valor == "empate")
                        {
                            blEP5 = true; empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (mydata.valor == "visitante")
                        {
                            blVP5 = true; visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    //partido 16
                    if (mydata.idPartido == 16)
                    {
                        if (mydata.valor == "local")
                        {
                            blLP6 = true; localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (mydata.valor == "empate")
                        {
                            blEP6 = true; empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (mydata.valor == "visitante")
                        {
                            blVP6 = true; visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    //Partido 17
                    if (mydata.idPartido == 17)
                    {
                        // Game 17 fills slot P7.
                        if (mydata.valor == "local")
                        {
                            blLP7 = true; localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (mydata.valor == "empate")
                        {
                            blEP7 = true; empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (mydata.valor == "visitante")
                        {
                            blVP7 = true; visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    //Partido 18
                    if (mydata.idPartido == 18)
                    {
                        // Game 18 is the last slot. Entries with ids outside 11 to 18 match no
                        // block and are skipped.
                        if (mydata.valor == "local")
                        {
                            blLP8 = true; localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (mydata.valor == "empate")
                        {
                            blEP8 = true; empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (mydata.valor == "visitante")
                        {
                            blVP8 = true; visitanteP8.Source = "Checked.png";
                            selectionP8 = "visitante";
                        }
                    }
                }

            }
            catch
            {
                // Any failure in the request, the parsing or the image updates shows the apology
                // toast. Slots already filled by earlier entries stay filled.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                else if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

    }
}
