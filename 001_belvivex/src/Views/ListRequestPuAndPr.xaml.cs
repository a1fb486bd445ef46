/*
 * Shows the requests addressed to the signed-in user and opens a detail popup for the one tapped.
 * The constructor reads the user id and builds the HTTP client before it starts
 * loadSRequestInvite, which needs both. That method posts the id as form data, reads the JSON
 * reply into RequestsPuAndPr and binds its list to lvSolicitud. The selection handler clears the
 * selection and then chooses a popup page by the request's modo value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Models;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Acr.UserDialogs;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListRequestPuAndPr : ContentPage
    {

        /// <summary>
        /// The client is created once per page and used for the single load request.
        /// </summary>
        HttpClient clientRequest;
        /// <summary>
        /// The user id is read once in the constructor and sent to the server as
        /// idUsuario_invitado.
        /// </summary>
        int id;

        public ListRequestPuAndPr()
        {
            InitializeComponent();

            // The stored value must exist under this key and convert to an int, or the constructor
            // throws and the page is not built.
            id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);

            clientRequest = new HttpClient();
            // With this limit, a reply body over 256000 bytes makes PostAsync throw, and the catch
            // block leaves the list empty.
            clientRequest.MaxResponseContentBufferSize = 256000;
            // The call is async void and not awaited, so the constructor returns at once and the
            // list stays empty until the reply arrives.
            loadSRequestInvite();

            // PopModalAsync expects this page to have been pushed as a modal page.
            btnGoBack.Clicked += (s, e) => {
                Navigation.PopModalAsync();
            };

        }

        private async void loadSRequestInvite()
        {

            try
            {
                Uri uri = new Uri(Settings.REQUEST_PU_AND_PR);

                //DATOS QUE SE ENIVAN AL SERVIDOR   
                var parameters = new List<KeyValuePair<string, string>>();
                // The first pair sends the same text as key and value, apparently so the server
                // can pick the action; the second carries the id in decimal form.
                parameters.Add(new KeyValuePair<string, string>("requestPuAndPr", "requestPuAndPr"));
                parameters.Add(new KeyValuePair<string, string>("idUsuario_invitado", id.ToString()));
                FormUrlEncodedContent content = new FormUrlEncodedContent(parameters);

                // Network errors and exceptions thrown here land in the empty catch, so the page
                // simply shows no rows.
                HttpResponseMessage httpResult = await clientRequest.PostAsync(uri, content);

                // A non-success status also leaves the list unchanged, with no message to the
                // user.
                if (httpResult.IsSuccessStatusCode)
                {
                    // PostAsync has already buffered the body by default, so .Result here does not
                    // wait on the network.
                    var response = httpResult.Content.ReadAsStringAsync().Result;
                    // The JSON must hold a requestPuAndPr array; a literal null body makes r null,
                    // and the exception at the next line is swallowed by the catch.
                    RequestsPuAndPr r = JsonConvert.DeserializeObject<RequestsPuAndPr>(response);
                    lvSolicitud.ItemsSource = r.requestPuAndPr;
                }

            }
            catch
            {
            }
        }

        private async void LvSolicitud_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            // Setting SelectedItem to null raises this event again with a null item, and this
            // check ends that second call.
            if (e.SelectedItem != null)
            {
                // Clearing the selection lets the same row be tapped again later.
                lvSolicitud.SelectedItem = null;

                RequestPuAndPr dataRequest = e.SelectedItem as RequestPuAndPr;

                // The match is exact and case-sensitive, and a modo other than "Publico" or
                // "Grupal" opens no popup.
                if (dataRequest.modo.Equals("Publico"))
                {

                    // The public popup takes prize and prizeS as separate arguments, followed by
                    // coins, room and the seventeen jornada values in order.
                    await Navigation.PushPopupAsync(new TransparentRIPublic(dataRequest.idIPuAndPr,
                                                                         dataRequest.idUsuario_crear,
                                                                         dataRequest.idUsuario_invitado,
                                                                         dataRequest.nameCreate,
                                                                         dataRequest.namePools,
                                                                         dataRequest.prize,
                                                                         dataRequest.prizeS,
                                                                         dataRequest.coins,
                                                                         dataRequest.room,
                                                                         dataRequest.jornada1,
                                                                         dataRequest.jornada2,
                                                                         dataRequest.jornada3,
                                                                         dataRequest.jornada4,
                                                                         dataRequest.jornada5,
                                                                         dataRequest.jornada6,
                                                                         dataRequest.jornada7,
                                                                         dataRequest.jornada8,
                                                                         dataRequest.jornada9,
                                                                         dataRequest.jornada10,
                                                                         dataRequest.jornada11,
                                                                         dataRequest.jornada12,
                                                                         dataRequest.jornada13,
                                                                         dataRequest.jornada14,
                                                                         dataRequest.jornada15,
                                                                         dataRequest.jornada16,
                                                                         dataRequest.jornada17));


                }

                if (dataRequest.modo.Equals("Grupal"))
                {
                    // The group popup takes its arguments in a different order, namePools before
                    // nameCreate, and receives prize as a string.
                    await Navigation.PushPopupAsync(new TransparentSolicitud(dataRequest.idIPuAndPr,
                                                                         dataRequest.namePools,
                                                                         Convert.ToString(dataRequest.prize),
                                                                         dataRequest.nameCreate,
                                                                         dataRequest.idUsuario_crear,
                                                                         dataRequest.idUsuario_invitado,
                                                                         dataRequest.coins,
                                                                         dataRequest.room,
                                                                         dataRequest.jornada1,
                                                                         dataRequest.jornada2,
                                                                         dataRequest.jornada3,
                                                                         dataRequest.jornada4,
                                                                         dataRequest.jornada5,
                                                                         dataRequest.jornada6,
                                                                         dataRequest.jornada7,
                                                                         dataRequest.jornada8,
                                                                         dataRequest.jornada9,
                                                                         dataRequest.jornada10,
                                                                         dataRequest.jornada11,
                                                                         dataRequest.jornada12,
                                                                         dataRequest.jornada13,
                                                                         dataRequest.jornada14,
                                                                         dataRequest.jornada15,
                                                                         dataRequest.jornada16,
                                                                         dataRequest.jornada17));
                }

            }
        }
    }
}
