/*
 * Validates the user's picks for the current jornada, sends them through the matching per-jornada
 * save or update method, and deletes the whole pool on request. Match shows a loading popup and
 * checks that every required match has a selection. It then picks a method by jornada (1 to 20)
 * and by poolsExist: zero selects the _0 method and anything else selects the _1_update method. As
 * the Octavos pair shows, those methods leave the server's reply in poolsSave, which Match reads
 * afterwards to decide whether to close the page. removePoolsMachine asks for confirmation, posts
 * a removal request and, on success, swaps the main page's detail view.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.LocalNotifications;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
		
		/// <summary>
		/// Handler for the save action. Every path, a failed check or a finished save, falls
		/// through to PopPopupAsync at the end, so the loading popup pushed here is removed before
		/// the handler returns.
		/// </summary>
		private async void Match(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new TransparentLoading());
			
			
			// The checks run in order and stop at the first missing pick, so each tap shows at
			// most one alert. Matches 1 to 4 are required whenever matches is at least their
			// number, and matches 5 to 8 only when matches equals 8. For example, with matches = 4
			// only selectionP1 to selectionP4 are checked, and with matches = 8 all eight are.
			if (selectionP1 == null && matches >= 1) { 
			await DisplayAlert("Seleccion", "Por favor selecciona el partido 1", "Ok");
			
			} 
			
			else if (selectionP2 == null && matches >= 2) {
			
				await DisplayAlert("Seleccion", "Por favor selecciona el partido 2","Ok");
			}
			
			
			else if (selectionP3 == null && matches >= 3) {
			
				await DisplayAlert("Seleccion", "Por favor selecciona el partido 3","Ok");
			}
				
				
				else if (selectionP4 == null && matches >= 4) {
			
				await DisplayAlert("Seleccion", "Por favor selecciona el partido 4","Ok");
			}
				
				
				else if (selectionP5 == null && matches == 8) {
			
				await DisplayAlert("Seleccion", "Por favor selecciona el partido 5","Ok");
			}
			
			else if (selectionP6 == null && matches == 8) {
			
				await DisplayAlert("Seleccion", "Por favor selecciona el partido 6","Ok");
			}
			
			else if (selectionP7 == null && matches == 8) {
			
				await DisplayAlert("Seleccion", "Por favor selecciona el partido 7","Ok");
			}
			
			else if (selectionP8 == null && matches == 8) {
			
				await DisplayAlert("Seleccion", "Por favor selecciona el partido 8","Ok");
			}
			else { 
			
			
            // Each branch below tests a different jornada value, so at most one runs, and a
            // jornada outside 1 to 20 calls nothing.
            if (jornada == 1)
            {
                // poolsExist is converted with Convert.ToInt16 and compared with 0. For jornada 16
                // the two choices are Octavos_0, a savePools request, and Octavos_1_update, an
                // updatePoolsMachine request.
                if (Convert.ToInt16(poolsExist) == 0)
                {
                    await jornada1_0();
                }
                else {

                    await jornada1_1_update();
                }
            }
            if (jornada == 2)
            {
                if (Convert.ToInt16(poolsExist) == 0)
                {
                    await jornada2_0();
                }
                else {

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
				else { 

				await jornada13_1_update();
				}
                
            }
            if (jornada == 14)
            {
                if (Convert.ToInt16(poolsExist) == 0)
                {
                    await jornada14_0();
                }
				else { 

				await jornada14_1_update();
				}
            }
            if (jornada == 15)
            {
                if (Convert.ToInt16(poolsExist) == 0)
                {
                    await jornada15_0();
                }
				else { 

				await jornada15_1_update();
				}
                
            }
            // Jornadas 16 to 20 map to the named Octavos, Cuartos, Semifinales, Puesto and Final
            // methods. The Octavos methods post idJornada as the literal "16", so this mapping and
            // that literal must stay in step.
            if (jornada == 16)
            {

                if (Convert.ToInt16(poolsExist) == 0)
                {
                    await Octavos_0();
                }
                else {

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
            // poolsSave holds the raw reply body stored by the awaited save or update method, as
            // the Octavos pair does. Only the exact string "1" closes the modal page and shows the
            // confirmation toast; any other reply leaves the page open.
            if (poolsSave == "1") {
            await Navigation.PopModalAsync();
			
			
			// The same toast goes out on Android and iOS through the IMessage dependency service,
			// and on any other platform no toast appears.
			if (Device.OS == TargetPlatform.Android) { 
			DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
			}
			
			if (Device.OS == TargetPlatform.iOS) { 
			DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
			}
            }
			
        }
		
		await Navigation.PopPopupAsync();
        }

        /// <summary>
        /// Deletes the pool for this user, jornada and numero after a yes/no dialog. Answering no
        /// sends nothing and only shows a reassurance toast.
        /// </summary>
        private async void removePoolsMachine(object sender, EventArgs e)
        {

            var answer = await DisplayAlert("¿Estas seguro?", "Si eliminas la quiniela de actual perderàs los partidos","Si", "No");
			
            if (answer)
            {

                try
                {
                    // A new HttpClient is stored in the field on each call, with the same
                    // 256000-byte reply cap, and the form carries removePoolsMachine as both key
                    // and value to mark the operation.
                    clientPoolsRemove = new HttpClient();
                    clientPoolsRemove.MaxResponseContentBufferSize = 256000;

                    var postData = new List<KeyValuePair<string, string>>();

                    postData.Add(new KeyValuePair<string, string>("idUsuario", id.ToString()));
                    postData.Add(new KeyValuePair<string, string>("idJornada", jornada.ToString()));
                    postData.Add(new KeyValuePair<string, string>("numero", numero.ToString()));
                    postData.Add(new KeyValuePair<string, string>("removePoolsMachine", "removePoolsMachine"));
                    var content = new FormUrlEncodedContent(postData);
                    var response = await clientPoolsRemove.PostAsync(uri, content);
                    poolsRemove = response.Content.ReadAsStringAsync().Result;


                    // Success is the exact body "1". Any other reply, including "1" with
                    // surrounding whitespace, shows the error toast and keeps this page open.
                    if (poolsRemove.Equals("1"))
                    {

                        if (Device.OS == TargetPlatform.Android)
                            DependencyService.Get<IMessage>().LongAlert("Se ha eliminado correctamente");
						
						if (Device.OS == TargetPlatform.iOS)
                            DependencyService.Get<IMessage>().LongAlert("Se ha eliminado correctamente");
                        // The modal page closes first. Then the app's MainPage, cast to the
                        // MainPage type, gets a new Detail: HomePages when PlayVsMachine.HHavePM
                        // is 1, otherwise HomePoolsMachine, each wrapped in a NavigationPage with
                        // white bar text.
                        await Navigation.PopModalAsync();
                        var mainPage = (MainPage)((App)App.Current).MainPage;
						if (PlayVsMachine.HHavePM==1) {
						mainPage.Detail = new NavigationPage(new HomePages()){BarTextColor = Color.White} as NavigationPage;
						} else {
							mainPage.Detail = new NavigationPage(new HomePoolsMachine()) { BarTextColor = Color.White } as NavigationPage;
						}
						
                    }
                    else {
                        if (Device.OS == TargetPlatform.Android)
                            DependencyService.Get<IMessage>().LongAlert("¡Lo sentimos!, Tenemos un problema. Por favor intenta mas tarde");
						
						if (Device.OS == TargetPlatform.iOS)
                            DependencyService.Get<IMessage>().LongAlert("¡Lo sentimos!, Tenemos un problema. Por favor intenta mas tarde");
                    }




                }
                catch
                {
                    // Network failures, an oversized reply or a failing cast above all end here,
                    // where the alert is shown and the modal page is popped.
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde","Ok");
                    await Navigation.PopModalAsync();
                }
            }
            else {
                if (Device.OS == TargetPlatform.Android)
                    DependencyService.Get<IMessage>().LongAlert("Tranquilo, sigues la quiniela suerte");
				
				if (Device.OS == TargetPlatform.iOS)
                    DependencyService.Get<IMessage>().LongAlert("Tranquilo, sigues la quiniela suerte");
            }
        }
    }
}
