using belvivex.Models;
using Plugin.LocalNotifications;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class MainPage : MasterDetailPage
    {
        #region Events
        private async void CreatePoolVsMachine_Pressed(object sender, EventArgs e)
        {
            try
            {
                if (fechaJornadaInicio > fechaActual)
                {
                    await this.DisplayAlert("Proximamente", "Hasta que la temporada nueva para poder empezar la quiniela", "De acuerdo");
                    click = 0;
                }
                else
                {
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
                    if (fechaFinal < fechaActual)
                    {
                        jornadaSiguiente = "20";
                        if (fechaFinalFQ < fechaActual)
                        {
                            await this.DisplayAlert("Fin", "No hay partidos, hasta proxima 2019", "Ok");
                        }
                        else
                        {
                            clientPlayVsMachine = new HttpClient();
                            clientPlayVsMachine.MaxResponseContentBufferSize = 256000;
                            var uri2 = new Uri(Settings.PLAYVSMACHINE);
                            var formContent2 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario", id.ToString()),
                            new KeyValuePair<string, string>("idJornada", jornadaSiguiente),
                            new KeyValuePair<string, string>("existPlayVsMachine", "existPlayVsMachine"),
                        });

                            var response2 = await clientPlayVsMachine.PostAsync(uri2, formContent2);
                            string responseString2 = response2.Content.ReadAsStringAsync().Result;
                            PlayVsMachine.existPM = Convert.ToInt16(responseString2);
                            if (responseString2.Equals("0"))
                            {
                                await this.Navigation.PushPopupAsync(new TransparentPVM(Convert.ToInt16(jornadaSiguiente)));
                                click = 0;
                            }
                            else 
                            {
                                this.Detail = new NavigationPage(Activator.CreateInstance(typeof(HomePoolsMachine)) as Page) { BarTextColor = Color.White };
                                IsPresented = false;
                                click = 0;
                            }
                        }
                    }
                    else
                    {
                        clientPlayVsMachine = new HttpClient();
                        clientPlayVsMachine.MaxResponseContentBufferSize = 256000;
                        var uri2 = new Uri(Settings.PLAYVSMACHINE);
                        var formContent2 = new FormUrlEncodedContent(new[]
                        {
                            new KeyValuePair<string, string>("idUsuario", id.ToString()),
                            new KeyValuePair<string, string>("idJornada", jornadaSiguiente),
                            new KeyValuePair<string, string>("existPlayVsMachine", "existPlayVsMachine"),
                        });

                        var response2 = await clientPlayVsMachine.PostAsync(uri2, formContent2);
                        string responseString2 = response2.Content.ReadAsStringAsync().Result;
                        PlayVsMachine.existPM = Convert.ToInt16(responseString2);
                        if (responseString2.Equals("0"))
                        {
                            await this.Navigation.PushPopupAsync(new TransparentPVM(Convert.ToInt16(jornadaSiguiente)));
                            click = 0;
                        }
                        else
                        {

                            this.Detail = new NavigationPage(Activator.CreateInstance(typeof(HomePoolsMachine)) as Page) { BarTextColor = Color.White };
                            IsPresented = false;
                            click = 0;
                        }
                    }
                }
            }
            catch
            {
                await this.DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                click = 0;
            }
        }
        #endregion
    
        private async void searchPlayer()
        {
            if (click == 0)
            {
                click = click + 1;
                Settings.MessageLoginName = "";

                UsersServices usersServices = new UsersServices();

               usersServices.KinisPlayers(Settings.UserID);

                await this.Navigation.PushModalAsync(new Search());
            }

        }

        private async void loadSettings()
        {


            if (click == 0)
            {
                click = click + 1;
                await this.Navigation.PushAsync(new Settings());
            }

        }

        private async void loadCreditos()
        {


            if (click == 0)
            {
                click = click + 1;
                await this.Navigation.PushAsync(new Credits());
            }

        }

        private async void PlayMachine()
        {

            if (isLoggedIn)
            {

                if (click == 0)
                {
                    click = click + 1;
                    loadPlayVsMachine();
                    Settings.ON_BACK_PAGE = 1;
                }
                else
                {
                    if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                }

            }
            else
            {
                await this.Navigation.PushModalAsync(new Login());
            }

        }

        private async void DisablePool()
        {

            if (isLoggedIn)
            {


                if (click == 0)
                {
                    click = click + 1;
                    await this.Navigation.PushModalAsync(new PoolsMachineSJ(Convert.ToInt16(jornada)));

                    Settings.ON_BACK_PAGE = 1;
                    click = 0;

                }
                else
                {
                    if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                }

            }
            else
            {

                await this.Navigation.PushModalAsync(new Login());
            }


        }




		private async void openSubmitFromHome()
		{
			if (isLoggedIn)
			{
				if (click == 0)
				{
					click++;
					CreatePool_Pressed(null, null);
					Settings.ON_BACK_PAGE = 1;
				}
				else
				{
					if (Device.OS == TargetPlatform.iOS)
						DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");

					if (Device.OS == TargetPlatform.Android)
						DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
				}
			}
			else
			{
				await Navigation.PushModalAsync(new Login());
			}
		}

        private async void loadPlayVsMachine()
        {
            await App.Current.MainPage.Navigation.PushModalAsync(new Views.PlayVsMachinePage());
            this.IsPresented = false;
        }

        private void BtnSolicitud_Clicked()
        {

            if (numNotificy == 0)
            {

                if (Device.OS == TargetPlatform.Android)
                {
                    Xamarin.Forms.DependencyService.Get<Controllers.IMessage>().LongAlert("No hay solicitud");
                }

                if (Device.OS == TargetPlatform.iOS)
                {
                    Xamarin.Forms.DependencyService.Get<Controllers.IMessage>().LongAlert("No hay solicitud");

                    return;
                }
            }
            else
            {
                this.IsPresented = false;

                // Open page
                Navigation.PushModalAsync(new Views.NotificationsAll());
            }

        }
}
}
