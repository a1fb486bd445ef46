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
			Detail = new NavigationPage((Page)Activator.CreateInstance(typeof(HomePages))) { BarTextColor = Color.White };
			Settings.ON_BACK_PAGE = 0;
			IsPresented = false;
			await Task.Delay(150);
			slHome.Opacity = 1;
		}

		async void porrasFreeOnTap()
		{
			if (slBelbenixFree.Opacity == 1)
			{
				slBelbenixFree.Opacity = .6;
				slSubBelbenixFree.IsVisible = true;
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
				btnLogout_Clicked_Async(null, null);
			}
		}

		private async void paymyAccountOnTap()
		{
			#region Ya tiene cuenta Pro
			try
			{
				var client = new HttpClient();
				client.MaxResponseContentBufferSize = 256000;
				var uri = new Uri(Settings.BUY_PRO);
				String myPublicIP = String.Empty;
				var query = new FormUrlEncodedContent(new[]
				{
						new KeyValuePair<string, string>("existPro", "existPro"),
						new KeyValuePair<string, string>("idUsuario", id.ToString())
					});
				var response = await client.PostAsync(uri, query);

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
