/*
 * Lists the signed-in user's pending group invite requests and opens a detail popup for the one
 * chosen. The constructor reads the user id from the application properties and starts the load
 * without awaiting it. It also wires the back button and list selection. The loader posts form
 * data to the group endpoint and binds the deserialized request list to the list view. Any failure
 * shows an apology alert in Spanish.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Net.Http;
using System.Collections.Generic;
using Xamarin.Forms;
using Newtonsoft.Json;
using belvivex.Models;

namespace belvivex.Views
{
    public partial class RequestInviteGroup : ContentPage
    {
        private HttpClient clientRquest;
        int id;
        public RequestInviteGroup()
        {
            InitializeComponent();
            // Properties throws KeyNotFoundException if the id key is absent, and Convert.ToInt32
            // turns a stored null into 0.
            id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
            loadRequestInvite();
            btnGoBack.Clicked += (s, e) =>
            {
                Navigation.PopModalAsync();
            };

            lvRequest.ItemSelected += LvRequest_ItemSelected;
        }

        public async void loadRequestInvite()
        {
            try
            {
                clientRquest = new HttpClient();
                // Buffers at most 256,000 bytes of response, and a larger body makes PostAsync
                // throw into the catch.
                clientRquest.MaxResponseContentBufferSize = 256000;

                String content = String.Empty;

                var uriRquest = new Uri(Settings.GROUP);
                var queryRquest = new FormUrlEncodedContent(new[]{
                    new KeyValuePair<string, string>("loadRequestInvite", "loadRequestInvite"),
                    new KeyValuePair<string, string>("idUsuario", id.ToString())
                });
                var responseRquest = await clientRquest.PostAsync(uriRquest, queryRquest);
                // A non-success status leaves the list unchanged and shows no alert.
                if (responseRquest.IsSuccessStatusCode)
                {
                    var itemRequest = JsonConvert.DeserializeObject<RequestsGroup>(responseRquest.Content.ReadAsStringAsync().Result);
                    lvRequest.ItemsSource = itemRequest.request;
                }

            }
            catch (Exception ex)
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }

        private async void LvRequest_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                // Clearing the selection lets the same row be tapped again. It raises ItemSelected
                // with null, which the check above ignores.
                lvRequest.SelectedItem = null;

                var request = e.SelectedItem as RequestGroup;
                await Navigation.PushPopupAsync(new TransparentRIGroup(request.idInvitadoEU, request.idUsuario_id, request.idUsuario_invitado, request.nameCreate, request.namePools,
                                                                          request.prize, request.prizeS, request.coins, request.room, request.jornada1, request.jornada2, request.jornada3, request.jornada4, request.jornada5, request.jornada6, request.jornada7, request.jornada8, request.jornada9, request.jornada10,
                                                                          request.jornada11, request.jornada12, request.jornada13, request.jornada14, request.jornada15, request.jornada16, request.jornada17, request.jornada18, request.jornada19, request.jornada20));
            }
        }
    }
}
