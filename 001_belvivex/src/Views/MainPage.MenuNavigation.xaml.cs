/*
 * Handles taps on the side menu of this master-detail page. Some handlers replace Detail with a
 * new NavigationPage and set Settings.ON_BACK_PAGE, some fade a submenu in or out, and some show
 * alerts or modal pages. CreatePool_Pressed compares the round dates with fechaActual to choose
 * jornadaSiguiente, then posts it with the user id to Settings.INDIVIDUAL_QUINIELA and opens
 * FirstTimePools or PoolsIndividual based on the reply. The shared click field acts as a busy
 * flag. openViewFromHome and openSubmitFromHome raise it before navigating, and the pool flow puts
 * it back to 0 after the "coming soon" alert, after opening either pool page, and on an exception.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Models;
using belvivex.Controllers;
using Plugin.Share;
using Plugin.Share.Abstractions;
using System.Collections.Generic;
using Plugin.Connectivity;
using Xamarin.Forms.Internals;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;

namespace belvivex.Views
{
	public partial class MainPage : MasterDetailPage
	{
		//Evento de navegacion del Menu Principal

		async void homeOnTap()
		{
			slHome.Opacity = .6;
			// Activator.CreateInstance builds a fresh HomePages on every tap, so the previous
			// detail stack is discarded rather than reused.
			Detail = new NavigationPage((Page)Activator.CreateInstance(typeof(HomePages))) { BarTextColor = Color.White };
			// Home stores 0, while the submenu destinations below store 1.
			Settings.ON_BACK_PAGE = 0;
			// Setting IsPresented to false closes the side menu so the new detail page is visible.
			IsPresented = false;
			await Task.Delay(150);
			slHome.Opacity = 1;
		}

		async void porrasFreeOnTap()
		{
			// The header's opacity doubles as the open/closed state, with 1 meaning closed. First
			// tap: 1 becomes 0.6 and the submenu fades in. Second tap: 0.6 fails this test, so the
			// else branch restores 1 and fades the submenu out.
			if (slBelbenixFree.Opacity == 1)
			{
				slBelbenixFree.Opacity = .6;
				slSubBelbenixFree.IsVisible = true;
				// Task.WhenAll wraps a single animation here, so this simply waits for the 200 ms
				// fade.
				await Task.WhenAll(
				slSubBelbenixFree.FadeTo(1, 200)
				);
			}
			else
			{
				slBelbenixFree.Opacity = 1;

				await Task.WhenAll(
					slSubBelbenixFree.FadeTo(0, 200)
				);
				slSubBelbenixFree.IsVisible = false;
			}
		}

		async void proMessage()
		{
			await DisplayAlert("Ultimas noticias", "Recibirás las ultimas noticias del Mundial de Rusia 2018; Partidos, Ganadores y todo lo relevante al mundial.", "Ok");
		}

		//Evento de navegacion del Sub Menu Porra PRO

		private async void statusModeOnTap()
		{
			// Follows the same swap pattern as homeOnTap but with Calendar, and gives no opacity
			// feedback on the row.
			Detail = new NavigationPage((Page)Activator.CreateInstance(typeof(Calendar))) { BarTextColor = Color.White };
			Settings.ON_BACK_PAGE = 1;
			IsPresented = false;
		}

		private async void proResultsOnTap()
		{
			Detail = new NavigationPage((Page)Activator.CreateInstance(typeof(Results))) { BarTextColor = Color.White };
			Settings.ON_BACK_PAGE = 1;
			IsPresented = false;
		}

		private async void payModeOnTap()
		{
			Detail = new NavigationPage((Page)Activator.CreateInstance(typeof(Positions))) { BarTextColor = Color.White };
			Settings.ON_BACK_PAGE = 1;
			IsPresented = false;
		}

		private async void mundialProOnTap()
		{
			await DisplayAlert("Mundial Rusia", "No te pierdas ningún partido del Mundial Rusia 2018 y sé un verdadero BelbenixFan.", "Ok");
		}

		//Evento click de la Liga MX

		async void ligaMxOnTap()
		{
			// Uses the same opacity-as-state toggle as porrasFreeOnTap, applied to the Liga MX
			// header and its submenu.
			if (slLigaMx.Opacity == 1)
			{
				slLigaMx.Opacity = .6;
				slSubLigaMx.IsVisible = true;
				await Task.WhenAll(
				slSubLigaMx.FadeTo(1, 200)
				);
			}
			else
			{
				slLigaMx.Opacity = 1;

				await Task.WhenAll(
					slSubLigaMx.FadeTo(0, 200)
				);
				slSubLigaMx.IsVisible = false;
			}
		}

		//Evento Configuraciones
		private async void Settings_Activated()
		{
			string sessionOption = "";
			if (isLoggedIn)
			{
				sessionOption = "Cerrar Sesión";
			}
			else
			{
				sessionOption = "Iniciar Sesión";
			}

			// DisplayActionSheet returns the text of the chosen button, "Cancel", or null when the
			// sheet is dismissed without a choice.
			var action = await DisplayActionSheet("Configuraciones", "Cancel", null, "Términos y condiciones", "Privacidad", sessionOption);

			if (string.IsNullOrEmpty(action) || action == "Cancel")
				return;

			if (action == "Términos y condiciones")
			{
				await Navigation.PushPopupAsync(new TransparentTermsAndConditions());
			}
			else if (action == "Privacidad")
			{
				await Navigation.PushPopupAsync(new TransparentPrivacy());
			}
			else if (action == sessionOption)
			{
				// btnLogout_Clicked_Async covers both labels. When logged in it asks for
				// confirmation and clears the stored session; otherwise it opens Login. It never
				// reads sender or e, so passing nulls is harmless.
				btnLogout_Clicked_Async(null, null);
			}
		}

        private async void CreatePool_Pressed(object sender, EventArgs e)
        {
            try
            {
                // Before the season start date nothing is posted. The user only gets a notice, and
                // click is released.
                if (fechaJornadaInicio > fechaActual)
                {
                    await this.DisplayAlert("Proximamente", "Hasta que la temporada nueva para poder empezar la quiniela", "De acuerdo");
                    click = 0;
                }
                else
                {
                    // The checks run in order through every round, and each later passing check
                    // overwrites the earlier result. The result is the latest round whose start
                    // has passed, plus one if its FQ date has also passed. Example: round 2
                    // started but fechaJornada2FQ is still ahead and round 3 has not started,
                    // giving "2". If fechaJornada2FQ had passed, it gives "3". Reordering these
                    // blocks would let an earlier round win. If no start date has passed,
                    // jornadaSiguiente keeps its previous value.
                    if (fechaJornada1 < fechaActual) 
                    {
                        jornadaSiguiente = "1";
                        if (fechaJornada1FQ < fechaActual)
                            jornadaSiguiente = "2";
                    }
                    if (fechaJornada2 < fechaActual)
                    {
                        jornadaSiguiente = "2";
                        if (fechaJornada2FQ < fechaActual)
                            jornadaSiguiente = "3";
                    }
                     if (fechaJornada3 < fechaActual)
                    {
                        jornadaSiguiente = "3";
                        if (fechaJornada3FQ < fechaActual)
                            jornadaSiguiente = "4";
                    }
                     if (fechaJornada4 < fechaActual)
                    {
                        jornadaSiguiente = "4";
                        if (fechaJornada4FQ < fechaActual)
                            jornadaSiguiente = "5";
                    }
                     if (fechaJornada5 < fechaActual)
                    {
                        jornadaSiguiente = "5";
                        if (fechaJornada5FQ < fechaActual)
                            jornadaSiguiente = "6";
                    }
                     if (fechaJornada6 < fechaActual)
                    {
                        jornadaSiguiente = "6";
                        if (fechaJornada6FQ < fechaActual)
                            jornadaSiguiente = "7";
                    }
                     if (fechaJornada7 < fechaActual)
                    {
                        jornadaSiguiente = "7";
                        if (fechaJornada7FQ < fechaActual)
                            jornadaSiguiente = "8";
                    }
                     if (fechaJornada8 < fechaActual)
                    {
                        jornadaSiguiente = "8";
                        if (fechaJornada8FQ < fechaActual)
                            jornadaSiguiente = "9";
                    }
                     if (fechaJornada9 < fechaActual)
                    {
                        jornadaSiguiente = "9";
                        if (fechaJornada9FQ < fechaActual)
                            jornadaSiguiente = "10";
                    }
                     if (fechaJornada10 < fechaActual)
                    {
                        jornadaSiguiente = "10";
                        if (fechaJornada10FQ < fechaActual)
                            jornadaSiguiente = "11";
                    }
                     if (fechaJornada11 < fechaActual)
                    {
                        jornadaSiguiente = "11";
                        if (fechaJornada11FQ < fechaActual)
                            jornadaSiguiente = "12";
                    }
                     if (fechaJornada12 < fechaActual)
                    {
                        jornadaSiguiente = "12";
                        if (fechaJornada12FQ < fechaActual)
                            jornadaSiguiente = "13";
                    }
                     if (fechaJornada13 < fechaActual)
                    {
                        jornadaSiguiente = "13";
                        if (fechaJornada13FQ < fechaActual)
                            jornadaSiguiente = "14";
                    }
                     if (fechaJornada14 < fechaActual)
                    {
                        jornadaSiguiente = "14";
                        if (fechaJornada14FQ < fechaActual)
                            jornadaSiguiente = "15";
                    }
                     if (fechaJornada15 < fechaActual)
                    {
                        jornadaSiguiente = "15";
                        if (fechaJornada15FQ < fechaActual)
                            jornadaSiguiente = "16";
                    }
                     // From here the knockout dates continue the numbering as rounds 16 to 20, the
                     // same ids GetJornadas maps to these stages.
                     if (fechaOctavos < fechaActual)
                    {
                        jornadaSiguiente = "16";
                        if (fechaOctavosFQ < fechaActual)
                            jornadaSiguiente = "17";
                    }
                     if (fechaCuartos < fechaActual)
                    {
                        jornadaSiguiente = "17";
                        if (fechaCuartosFQ < fechaActual)
                            jornadaSiguiente = "18";
                    }
                     if (fechaSemifinales < fechaActual)
                    {
                        jornadaSiguiente = "18";
                        if (fechaSemifinalesFQ < fechaActual)
                            jornadaSiguiente = "19";
                    }
                     if (fechaPuesto < fechaActual)
                    {
                        jornadaSiguiente = "19";
                        if (fechaPuestoFQ < fechaActual)
                            jornadaSiguiente = "20";
                    }
                    // The final round gets its own branch. Once fechaFinalFQ has passed, only the
                    // closing alert is shown, no request is sent, and click is left as it is.
                    if (fechaFinal < fechaActual)
                    {
                        jornadaSiguiente = "20";
                        if (fechaFinalFQ < fechaActual)
                        {
                            await this.DisplayAlert("Fin", "No hay partidos, hasta proxima 2019", "Ok");
                        }
                        else
                        {
                            var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);
                            // The form sends the user id, the chosen round, and the existeQuiniela
                            // flag field.
                            var formContent = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario", id.ToString()),
                            new KeyValuePair<string, string>("idJornada", jornadaSiguiente),
                            new KeyValuePair<string, string>("existeQuiniela", "existeQuiniela"),
                        });

                            //execute the post request
                            var response = await clientQuiniela.PostAsync(uri, formContent);
                            string responseString = response.Content.ReadAsStringAsync().Result;

                            // A reply of "0" opens FirstTimePools. A reply of "1" opens
                            // PoolsIndividual for the chosen round with "0" as its second
                            // argument. Any other reply opens nothing and leaves click raised.
                            if (responseString.Equals("0"))
                            {
                                await this.Navigation.PushModalAsync(new FirstTimePools());
                                IsPresented = false;
                                click = 0;
                            }
                            else
                            {
                                if (responseString.Equals("1"))
                                {
                                    await this.Navigation.PushModalAsync(new PoolsIndividual(jornadaSiguiente, "0"));
                                    IsPresented = false;
                                    click = 0;
                                }
                            }
                            responseString = null;
                        }
                    }
                    else
                    {
                        var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);
                        var formContent = new FormUrlEncodedContent(new[]
                        {
                            new KeyValuePair<string, string>("idUsuario", id.ToString()),
                            new KeyValuePair<string, string>("idJornada", jornadaSiguiente),
                            new KeyValuePair<string, string>("existeQuiniela", "existeQuiniela"),
                        });

                        //execute the post request
                        var response = await clientQuiniela.PostAsync(uri, formContent);
                        string responseString = response.Content.ReadAsStringAsync().Result;

                        if (responseString.Equals("0"))
                        {
                            await this.Navigation.PushModalAsync(new FirstTimePools());
                            IsPresented = false;
                            click = 0;
                        }
                        else
                        {
                            if (responseString.Equals("1"))
                            {
                                await this.Navigation.PushModalAsync(new PoolsIndividual(jornadaSiguiente, "0"));
                                IsPresented = false;
                                click = 0;
                            }
                        }
                        responseString = null;
                    }
                }
            }
            catch
            {
                // Any exception from the date checks or the request ends here with the generic
                // alert, and click is cleared so the menu can be tapped again.
                await this.DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                click = 0;
            }
        }

		private async void openViewFromHome()
		{
			if (isLoggedIn)
			{
				// click is raised before the modal push and cleared after PushModalAsync
				// completes. A second tap while the push is still awaited therefore shows the wait
				// toast instead of opening a second page.
				if(click == 0)
				{
					click++;
					await Navigation.PushModalAsync(new SelectionDayIndividual(jornada));
					Settings.ON_BACK_PAGE = 1;
					click = 0;
				}
				else
				{
					// Both platforms get the same toast through the IMessage dependency; any other
					// platform gets no feedback.
					if (Device.OS == TargetPlatform.iOS)
						DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");

					if (Device.OS == TargetPlatform.Android)
						DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");

				}
			}
			else
			{
				// Users who are not logged in are sent to Login instead of the day selection.
				await Navigation.PushModalAsync(new Login());
			}
		}

		/// <summary>
		/// Posts existPro with the user id to Settings.BUY_PRO. A numeric reply of 1 shows an alert
		/// and then closes the app through the ICloseApp dependency. Any other number does nothing,
		/// and network or parse exceptions are discarded by the catch.
		/// </summary>
		private async void paymyAccountOnTap()
		{
			#region Ya tiene cuenta Pro
			try
			{
				var client = new HttpClient();
				// The response buffer is capped at 256000 bytes; a larger reply throws and lands
				// in the empty catch.
				client.MaxResponseContentBufferSize = 256000;
				var uri = new Uri(Settings.BUY_PRO);
				String myPublicIP = String.Empty;
				var query = new FormUrlEncodedContent(new[]
				{
						new KeyValuePair<string, string>("existPro", "existPro"),
						new KeyValuePair<string, string>("idUsuario", id.ToString())
					});
				var response = await client.PostAsync(uri, query);

				// Convert.ToInt16 throws a FormatException on non-numeric text, which the catch
				// below absorbs.
				if (Convert.ToInt16(response.Content.ReadAsStringAsync().Result) == 1)
				{
					await DisplayAlert("Atención", "Tu cuenta es Pro, tienes que abrir la aplicación de Belbenix Mundial Pro", "Ok");

					DependencyService.Get<ICloseApp>().CloseApp();
				}

			}catch(Exception e) { }
			#endregion
		}
	}
}
