/*
 * Handles the two button taps on a pool page for one round: saving the user's picks and deleting
 * the pool. Saving asks INDIVIDUAL_QUINIELA whether a pool already exists for this user, round and
 * numero, checks that each shown match has a pick, and then awaits the round's create method
 * (suffix _0) or update method (suffix _1_update). That method leaves its reply in poolsSave.
 * Deleting asks the user to confirm, posts an eliminar request to the same address and, on a reply
 * of "0", closes the modal and puts a new home page into the main page's detail. Both read the
 * fields id, jornada and numero.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
        /// <summary>
        /// Declared async void as an event handler, so its awaits only order its own steps. If the
        /// existence check fails, the catch closes the loading popup pushed first. Otherwise the
        /// popup closes at the end, after either the missing-pick alert or the save.
        /// </summary>
        async void Pools_clicked(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new TransparentLoading());
            var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);
            // The body pairs the user id, the round and numero with a flag whose key and value are
            // the same word. For round 3, the round pair encodes as idJornada=3.
            HttpContent content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("idUsuario",id.ToString()),
                new KeyValuePair<string, string>("idJornada",jornada.ToString()),
                new KeyValuePair<string, string>("numero",numero.ToString()),
                new KeyValuePair<string, string>("existeQuiniela","existeQuiniela")
            });

            try
            {
                // The reply text goes into poolsExiste, which later chooses between create and
                // update. The status code is not checked, so an error body is stored as well, and
                // it then matches neither "0" nor "1".
                var response = await clientPools.PostAsync(uri, content);
                poolsExiste = response.Content.ReadAsStringAsync().Result;
            }
            catch
            {
                // A failed request shows a toast, closes the popup and returns before validation,
                // so no save request is sent.
                DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                await Navigation.PopPopupAsync();
                return;
            }

            // Picks are checked from 1 to 8, and only the first missing one is reported. Picks 1
            // to 4 are required when matches is at least their number; picks 5 to 8 are required
            // only when matches is exactly 8. With matches 4 and selectionP3 null, the alert names
            // match 3. With matches 2, a null selectionP5 is ignored.
            if(selectionP1==null && matches >= 1)
            {
                await DisplayAlert("Aún no haz terminado", "Por favor selecciona el partido 1", "Continuar");
            }else if (selectionP2 == null && matches >= 2)
            {
                await DisplayAlert("Aún no haz terminado", "Por favor selecciona el partido 2", "Continuar");
            }else if (selectionP3 == null && matches >= 3)
            {
                await DisplayAlert("Aún no haz terminado", "Por favor selecciona el partido 3", "Continuar");
            }else if (selectionP4 == null && matches >= 4)
            {
                await DisplayAlert("Aún no haz terminado", "Por favor selecciona el partido 4", "Continuar");
            }else if (selectionP5 == null && matches == 8)
            {
                await DisplayAlert("Aún no haz terminado", "Por favor selecciona el partido 5", "Continuar");
            }else if (selectionP6 == null && matches == 8)
            {
                await DisplayAlert("Aún no haz terminado", "Por favor selecciona el partido 6", "Continuar");
            }else if (selectionP7 == null && matches == 8)
            {
                await DisplayAlert("Aún no haz terminado", "Por favor selecciona el partido 7", "Continuar");
            }else if (selectionP8 == null && matches == 8)
            {
                await DisplayAlert("Aún no haz terminado", "Por favor selecciona el partido 8", "Continuar");
            }
            else
            {
                // Reached only when every required pick is set. Each round from 1 to 20 has one
                // pair of methods, and rounds 16 to 20 use stage-named ones. A jornada outside
                // that range calls neither.
                if (jornada == 1) {
                    // A reply of "0" runs the create method and "1" runs the update method. Any
                    // other reply, such as an error body, calls neither, so nothing is saved.
                    if (poolsExiste.Equals("0"))
                        await jornada1_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada1_1_update();
                }
                if (jornada == 2) {
                    if (poolsExiste.Equals("0"))
                        await jornada2_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada2_1_update();
                }
                if (jornada == 3) {
                    if (poolsExiste.Equals("0"))
                        await jornada3_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada3_1_update();
                }
                if (jornada == 4) {
                    if (poolsExiste.Equals("0"))
                        await jornada4_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada4_1_update();
                }
                if (jornada == 5) {
                    if (poolsExiste.Equals("0"))
                        await jornada5_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada5_1_update();
                }
                if (jornada == 6) {
                    if (poolsExiste.Equals("0"))
                        await jornada6_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada6_1_update();
                }
                if (jornada == 7) {
                    if (poolsExiste.Equals("0"))
                        await jornada7_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada7_1_update();
                }
                if (jornada == 8) {
                    if (poolsExiste.Equals("0"))
                        await jornada8_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada8_1_update();
                }
                if (jornada == 9) {
                    if (poolsExiste.Equals("0"))
                        await jornada9_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada9_1_update();
                }
                if (jornada == 10) {
                    if (poolsExiste.Equals("0"))
                        await jornada10_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada10_1_update();
                }
                if (jornada == 11) {
                    if (poolsExiste.Equals("0"))
                        await jornada11_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada11_1_update();
                }
                if (jornada == 12) {
                    if (poolsExiste.Equals("0"))
                        await jornada12_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada12_1_update();
                }
                if (jornada == 13) {
                    if (poolsExiste.Equals("0"))
                        await jornada13_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada13_1_update();
                }
                if (jornada == 14) {
                    if (poolsExiste.Equals("0"))
                        await jornada14_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada14_1_update();
                }
                if (jornada == 15) {
                    if (poolsExiste.Equals("0"))
                        await jornada15_0();
                    else if (poolsExiste.Equals("1"))
                        await jornada15_1_update();
                }
                if (jornada == 16) {
                    if (poolsExiste.Equals("0"))
                        await Octavos_0();
                    else if (poolsExiste.Equals("1"))
                        await Octavos_1_update();
                }
                if (jornada == 17) {
                    if (poolsExiste.Equals("0"))
                        await Cuartos_0();
                    else if(poolsExiste.Equals("1"))
                        await Cuartos_1_update();
                }
                if (jornada == 18) {
                    if (poolsExiste.Equals("0"))
                        await Semifinales_0();
                    else if (poolsExiste.Equals("1"))
                        await Semifinales_1_update();
                }
                if (jornada == 19) {
                    if (poolsExiste.Equals("0"))
                        await Puesto_0();
                    else if(poolsExiste.Equals("1"))
                        await Puesto_1_update();
                }
                if (jornada == 20) {
                    if (poolsExiste.Equals("0"))
                        await Final_0();
                    else if (poolsExiste.Equals("1"))
                        await Final_1_update();
                }
            }                
            await Navigation.PopPopupAsync();
            // poolsSave is written only by the save methods. On a path where none ran, such as a
            // missing pick, it keeps its value from an earlier call. Exactly "1" counts as saved:
            // the modal page closes and a toast confirms.
            if (poolsSave == "1")
            {
                await Navigation.PopModalAsync();
                // Android and iOS get the same message; on any other platform no toast appears.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("Ha guardado correctamente");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("Ha guardado correctamente");
                }
            }
        }

        /// <summary>
        /// Also async void. Nothing is sent unless the user confirms, and the page stays open on
        /// every reply except "0".
        /// </summary>
        async void Remove_clicked(object sender, EventArgs e) {

            // DisplayAlert with accept and cancel texts returns true only when the "Si" button is
            // pressed.
            var result = await this.DisplayAlert("Eliminar Quiniela", "¿Estás seguro de que deseas eliminar la quiniela actual?", "Si", "No");

            if (result) {
                var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // Uses the same address and identifying pairs as the existence check; only the
                // last pair differs, carrying an eliminar flag.
                HttpContent content = new FormUrlEncodedContent(new[]
                {
                        new KeyValuePair<string, string>("idUsuario",id.ToString()),
                        new KeyValuePair<string, string>("idJornada",jornada.ToString()),
                        new KeyValuePair<string, string>("numero",numero.ToString()),
                        new KeyValuePair<string, string>("eliminar","eliminar")
                    });

                try
                {
                    // Uses its own client, clientPoolsRemove, and stores the raw reply in
                    // poolsRemove. A thrown exception shows a toast and returns with the page
                    // unchanged.
                    var response = await clientPoolsRemove.PostAsync(uri, content);
                    poolsRemove = response.Content.ReadAsStringAsync().Result;
                }
                catch
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("Error, intente más tarde");
                    return;
                }
                // Here "0" means success, the reverse of the save flow, where "1" does.
                if (poolsRemove.Equals("0"))
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<Controllers.IMessage>().LongAlert("Se ha eliminado correctamente");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<Controllers.IMessage>().LongAlert("Se ha eliminado correctamente");
                    }
                    // The modal closes first, and then the main page's detail is replaced by a new
                    // NavigationPage around a fresh HomePages. The casts require
                    // Application.Current to be App and its MainPage to be MainPage; otherwise
                    // they throw InvalidCastException, and they are outside the try.
                    await Navigation.PopModalAsync();
                    ((MainPage)((App)Application.Current).MainPage).Detail = new NavigationPage(new HomePages());
                }
                else if (poolsRemove.Equals("1"))
                {
                    // A reply of "1" is treated as a failed delete. Any other reply shows nothing
                    // and leaves the page open.
                    if (Device.OS == TargetPlatform.Android)
                        DependencyService.Get<Controllers.IMessage>().LongAlert("Error, intente más tarde");
                    if (Device.OS == TargetPlatform.iOS)
                        DependencyService.Get<Controllers.IMessage>().LongAlert("Error, intente más tarde");
                }
            }
                
            else
            {
                // Declining only shows a toast, and no request is made.
                if (Device.OS == TargetPlatform.Android)
                    DependencyService.Get<Controllers.IMessage>().LongAlert("Tranquilo, sigues la quiniela suerte");
                if (Device.OS == TargetPlatform.iOS)
                    DependencyService.Get<Controllers.IMessage>().LongAlert("Tranquilo, sigues la quiniela suerte");
            }   
        }
    }
}
