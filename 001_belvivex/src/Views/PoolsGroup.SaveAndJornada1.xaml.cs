/*
 * Saves and reloads a user's picks for one round of a group room by posting URL-encoded form
 * fields to the Settings.GROUP address. savePools shows a loading popup. It then picks one save
 * routine from the jornada value and from whether poolsExist is zero (first save) or not (update).
 * Afterwards it closes the popup and, only when the reply was "1", closes the modal page and
 * confirms. jornada1_0 fills idPartidoP1..P8 from the loaded matches, posts them with
 * selectionP1..P8 and leaves the raw reply in poolsSave, the shared field savePools reads once the
 * awaited call returns. jornada1_1 runs the other way: it fetches the stored round-1 picks, marks
 * the matching local, empate or visitante image and restores the selection fields, so a later
 * update resends them.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using belvivex.Controllers;
using belvivex.Models;
//OneSignal
using Com.OneSignal;

using Acr.UserDialogs;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {
        /// <summary>
        /// Declared async void, so a caller cannot await it or observe its completion, and the try
        /// keeps any exception from escaping. The jornada checks compare against the distinct
        /// values 1 to 20, so at most one branch runs per call; any other value posts nothing and
        /// goes straight to closing the popup.
        /// </summary>
        async void savePools()
        {
            try
            {
                // The TransparentLoading popup covers the whole request; on the normal path it is
                // removed by the PopPopupAsync after the branch chain, whatever the server
                // answered.
                await Navigation.PushPopupAsync(new TransparentLoading());

                // Values 1 to 15 map to jornadaN_0 or jornadaN_1_update. Values 16 to 20 map, in
                // that order, to Octavos, Cuartos, Semifinales, Puesto and Final.
                if (jornada == 1)
                {
                    // Convert.ToInt16 needs poolsExist to convert to a 16-bit integer, for example
                    // "0" or "1". Zero selects the first-save routine and any other number selects
                    // the update routine. A value that can't be converted throws and ends in the
                    // catch below.
                    if (Convert.ToInt16(poolsExist) == 0){
                        await jornada1_0();
                    }
                    else
                    {
                        await jornada1_1_update();
                    }
                }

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

                // From 16 on, the routines are named after rounds instead of numbered, but the
                // same zero or non-zero rule on poolsExist chooses between save and update.
                if (jornada == 16)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await Octavos_0();
                    }
                    else
                    {
                        await Octavos_1_update();
                    }
                }

                if (jornada == 17)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await Cuartos_0();
                    }
                    else
                    {
                        await Cuartos_1_update();
                    }
                }

                if (jornada == 18)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await Semifinales_0();
                    }
                    else
                    {
                        await Semifinales_1_update();
                    }
                }

                // Round 19 goes to Puesto_0 or Puesto_1_update, which both post idJornada 19 and
                // differ only in the action field.
                if (jornada == 19)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await Puesto_0();
                    }
                    else
                    {
                        await Puesto_1_update();
                    }
                }

                if (jornada == 20)
                {
                    if (Convert.ToInt16(poolsExist) == 0)
                    {
                        await Final_0();
                    }
                    else
                    {
                        await Final_1_update();
                    }
                }

                // The popup is closed before the result is judged, so it disappears both after a
                // success and after a refused save.
                await Navigation.PopPopupAsync();
                // poolsSave holds the raw body the chosen routine received, and only the exact
                // string "1" counts as success. On anything else the page stays open; jornada1_0
                // and the Puesto routines have already raised their own error alert by then. If no
                // branch ran, poolsSave still carries its earlier value, which decides what
                // happens here.
                if (poolsSave != "1") return;

                // The modal page is closed only after a confirmed save, so the user is returned
                // from the picks page with their selection stored.
                await Navigation.PopModalAsync();

                // The same confirmation goes through the IMessage service on Android and on iOS;
                // on any other platform neither check matches and nothing is shown.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Posts the round-1 picks as a first save, with action field saveGroupPools and idJornada
        /// 1. It returns a Task so savePools can await it and read poolsSave only after the reply
        /// has been stored.
        /// </summary>
        public async Task jornada1_0()
        {
            try
            {
                // A match id is copied into idPartidoPn only when loadMatches holds it: 11 goes to
                // P1, 12 to P2 and so on up to 18 to P8. For example, a list holding only 11 and
                // 13 fills P1 and P3 and leaves the other six id fields with whatever they held
                // before.
                foreach (Partido partido in loadMatches.partidos)
                {
                    if (partido.idPartido == 11)
                    {
                        idPartidoP1 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 12)
                    {
                        idPartidoP2 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 13)
                    {
                        idPartidoP3 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 14)
                    {
                        idPartidoP4 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 15)
                    {
                        idPartidoP5 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 16)
                    {
                        idPartidoP6 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 17)
                    {
                        idPartidoP7 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 18)
                    {
                        idPartidoP8 = partido.idPartido.ToString();
                    }
                }

                // Every request in this page goes to the same Settings.GROUP address; the last
                // form field (saveGroupPools here, loadPools or loadResult elsewhere) is what
                // separates a save from a load or a result query.
                Uri myUri = new Uri(Settings.GROUP);
                // This HttpClient is created for this one request and disposed when the using
                // block ends, after the reply body has been read.
                using (HttpClient clientRegister = new HttpClient())
                {
                // Sends email, the eight id/selection pairs, room, idUsuario_crear and idJornada
                // as form fields. A null email, room or idUsuario_crear makes its ToString call
                // throw before anything is posted, which lands in the catch.
                var searchContent = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", 1.ToString()),
                    new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools"),
                });

                // PostAsync does not throw on a non-success HTTP status, so an error page is still
                // read as a body and judged by the check below.
                var request = await clientRegister.PostAsync(myUri, searchContent);
                var response = await request.Content.ReadAsStringAsync();

                // The reply is stored before it is checked, so after a refusal poolsSave holds the
                // error body and savePools keeps the page open.
                poolsSave = response;
                // string.Equals is an exact ordinal comparison, so "1" followed by a newline or
                // whitespace counts as a failure too.
                if (!(response.Equals("1")))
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
            }
            catch
            {
                // Network failures, a bad Settings.GROUP address or a null field hit by ToString
                // all end here with the same alert as a refused save. poolsSave is not written on
                // this path, so it keeps its previous value.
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
        /// Loads the stored round-1 picks and shows them again. Being async void, it cannot be
        /// awaited, so until it finishes selectionP1..P8 keep their prior values. It reuses the
        /// clientLoadPoolsExist field instead of creating a client.
        /// </summary>
        public async void jornada1_1()
        {
            try
            {
                Uri myUri = new Uri(Settings.GROUP);
                // Carries the same identifying fields as the save but no picks, with loadPools as
                // the action.
                var searchContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", 1.ToString()),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools"),
                });

                var request = await clientLoadPoolsExist.PostAsync(myUri, searchContent);
                var response = await request.Content.ReadAsStringAsync();

                // Text that isn't valid JSON makes DeserializeObject throw, which leads to the
                // alert in the catch.
                LoadPools msg2 = JsonConvert.DeserializeObject<LoadPools>(response);

                // Each stored pick has a match id and a valor; ids 11 to 18 map to rows P1 to P8
                // and any other id is skipped.
                foreach (Quiniela loadPools in msg2.quiniela)
                {
                    if (loadPools.idPartido == 11)
                    {
                        // valor decides which image in the row is marked: "local" checks localP1,
                        // sets blLP1 and stores selectionP1 = "local". Any string other than the
                        // three exact values changes nothing. Images and flags already set for the
                        // row are not cleared here, so earlier checked state stays.
                        if (loadPools.valor == "local"){
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }

                        if (loadPools.valor == "empate"){
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }

                        if (loadPools.valor == "visitante"){
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }

                    // Rows 2 to 8 repeat the same three-way mapping with their own fields. For
                    // example, a pick with idPartido 14 and valor "empate" sets blEP4, checks
                    // empateP4 and stores selectionP4 = "empate".
                    if (loadPools.idPartido == 12)
                    {
                        if (loadPools.valor == "local"){
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";    
                        }

                        if (loadPools.valor == "empate"){
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";  
                        }

                        if (loadPools.valor == "visitante"){
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }

                    if (loadPools.idPartido == 13)
                    {
                        if (loadPools.valor == "local"){
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";    
                        }

                        if (loadPools.valor == "empate"){
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";  
                        }

                        if (loadPools.valor == "visitante"){
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }

                    if (loadPools.idPartido == 14)
                    {
                        if (loadPools.valor == "local"){
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";    
                        }

                        if (loadPools.valor == "empate"){
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";  
                        }

                        if (loadPools.valor == "visitante"){
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }

                    if (loadPools.idPartido == 15)
                    {
                        if (loadPools.valor == "local"){
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";    
                        }

                        if (loadPools.valor == "empate"){
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";  
                        }

                        if (loadPools.valor == "visitante"){
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }

                    if (loadPools.idPartido == 16)
                    {
                        if (loadPools.valor == "local"){
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";    
                        }

                        if (loadPools.valor == "empate"){
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";  
                        }

                        if (loadPools.valor == "visitante"){
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }

                    if (loadPools.idPartido == 17)
                    {
                        if (loadPools.valor == "local"){
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";    
                        }

                        if (loadPools.valor == "empate"){
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";  
                        }

                        if (loadPools.valor == "visitante"){
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }

                    // Match 18 is the last id mapped for this round and fills row 8.
                    if (loadPools.idPartido == 18)
                    {
                        if (loadPools.valor == "local"){
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";    
                        }

                        if (loadPools.valor == "empate"){
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";  
                        }

                        if (loadPools.valor == "visitante"){
                            blVP8 = true;
                            visitanteP8.Source = "Checked.png";
                            selectionP8 = "visitante";
                        }
                    }
                }
            }
            catch
            {
                // Network, JSON and null errors all end here. Rows restored before the exception
                // keep their checked images and selections.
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
