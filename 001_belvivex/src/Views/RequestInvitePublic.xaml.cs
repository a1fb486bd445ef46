/*
 * Shows the invite requests addressed to the stored user and lets the user open one in a popup.
 * The constructor reads the user id from application properties and starts the load, which posts
 * the id as a form to the public endpoint and binds the deserialized request list to the list
 * view. Selecting a row clears the selection and pushes a popup built from that row's fields.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using Newtonsoft.Json;

using belvivex.Models;
using Rg.Plugins.Popup.Extensions;
using Acr.UserDialogs;

namespace belvivex.Views
{	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RequestInvitePublic : ContentPage
	{
		HttpClient clientRquest;
		int id;
		public RequestInvitePublic ()
		{
			InitializeComponent ();
			// The stored property is converted to an int here and later sent as the invited-user
			// form field.
			id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
			// Not awaited, so the request finishes after the constructor returns and the list
			// fills in later.
			loadRequestInvite();

			btnGoBack.Clicked += (s, e) => {
				Navigation.PopModalAsync();
			};
			lvRequest.ItemSelected += LvRequest_ItemSelected;
		}

		public async void loadRequestInvite(){
			try
			{
				clientRquest = new HttpClient();
				// A response body over 256,000 bytes makes the post fail, which ends in the catch
				// alert.
				clientRquest.MaxResponseContentBufferSize = 256000;
				string message = string.Empty;
				var uri = new Uri(Settings.PUBLIC);

				HttpResponseMessage response;
				var content = new FormUrlEncodedContent(new[] {
					new KeyValuePair<string, string>("loadRequestInvite", "loadRequestInvite"),
					new KeyValuePair<string, string>("idUsuario_invitado", id.ToString()),
				});
				response = await clientRquest.PostAsync(uri, content);

				// A non-success status leaves the list empty or unchanged and shows no message.
				if (response.IsSuccessStatusCode)
				{
					var resut = JsonConvert.DeserializeObject<Requests>(response.Content.ReadAsStringAsync().Result);
					lvRequest.ItemsSource = resut.request;
				}
			}
			catch
			{
				await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
			}
		}

		async void LvRequest_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing SelectedItem below raises this event again with null, and this return ends
			// that second call.
			if (e.SelectedItem == null) return;

			lvRequest.SelectedItem = null;

			var requestPopup = e.SelectedItem as Request;

			await Navigation.PushPopupAsync(new TransparentRIPublic(
				requestPopup.idIPublico,
				requestPopup.idUsuario_crear,
				requestPopup.idUsuario_invitado,
				requestPopup.nameCreate,
				requestPopup.namePools,
				requestPopup.prize,
				requestPopup.prizeS,
				requestPopup.coins,
				requestPopup.room,
				requestPopup.jornada1,
				requestPopup.jornada2,
				requestPopup.jornada3,
				requestPopup.jornada4,
				requestPopup.jornada5,
				requestPopup.jornada6,
				requestPopup.jornada7,
				requestPopup.jornada8,
				requestPopup.jornada9,
				requestPopup.jornada10,
				requestPopup.jornada11,
				requestPopup.jornada12,
				requestPopup.jornada13,
				requestPopup.jornada14,
				requestPopup.jornada15,
				requestPopup.jornada16,
				requestPopup.jornada17
			));
		}
	}
}
