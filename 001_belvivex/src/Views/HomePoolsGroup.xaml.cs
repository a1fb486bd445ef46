/*
 * Shows a page listing the user's private pool groups and the number of pending group invitations.
 * Both come from form-encoded POSTs to the single Settings.GROUP endpoint, where a key naming the
 * action chooses what the server does. The constructor reads the user's name, email and id from
 * Application.Current.Properties and wires the handlers, and OnAppearing reloads the list and the
 * invitation count each time the page shows. Selecting a row or pressing a pool button opens
 * HomePoolsGroupInfo for that room. Creating a group first checks the coin balance against buyPP,
 * then resets the static CreatePPr fields and opens CreatePoolsGroup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePoolsGroup : ContentPage
    {
        /// <summary>
        /// clientGroup is created once and reused on later appearances, while clientSolicitud and
        /// clientCoins are replaced on every call.
        /// </summary>
        HttpClient clientGroup;
        HttpClient clientSolicitud;
        HttpClient clientCoins;
        /// <summary>
        /// Group count from the last successful list load, read by btnNew_Clicked; it stays 0 until
        /// a load succeeds.
        /// </summary>
        int items;
        bool pools1 = true;
        bool pools2 = true;
        bool pools3 = true;
        bool pools4 = true;
        bool pools5 = true;
        /// <summary>
        /// Minimum coin balance needed to create a group, compared against the balance the server
        /// returns.
        /// </summary>
        int buyPP = 200;
        /// <summary>
        /// User id sent as idUsuario or idUsuario_id in every request on this page.
        /// </summary>
        int id;
        object email;
        object name;
        ListView lv;

        public HomePoolsGroup ()
		{
			try
            {
                InitializeComponent();
                // If a key is missing, the Properties indexer throws and the empty catch swallows
                // it, so the handler wiring below is skipped.
                name = Xamarin.Forms.Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];
                email = Xamarin.Forms.Application.Current.Properties[Settings.EMAIL_SHARED_PREF];
                // Convert.ToInt32 turns a null stored value into 0.
                id = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties[Settings.ID_SHARED_PREF]);
                btnNew.Clicked += btnNew_Clicked;
                btnSolicitud.Clicked += BtnSolicitud_Clicked;

                // Tapping the image opens RequestInviteGroup, while the text button beside it
                // opens SolicitudInvite.
                TapGestureRecognizer tapImgBtnSolicitud = new TapGestureRecognizer();
                tapImgBtnSolicitud.Tapped += async (s, e) =>
                {
                ///////// Aviso Obtener intivacion////////////
                    await Navigation.PushModalAsync(new RequestInviteGroup());
                };
                imgBtnSolicitud.GestureRecognizers.Add(tapImgBtnSolicitud);
                lvListGroups.ItemSelected += LvListGroups_ItemSelected; ;
            }
            catch
            {
            }
		}
        
        //Load Pools Group
        private async void loadListPoolsGroup()
        {
            try
            {
                if (clientGroup == null)
                {
                    clientGroup = new HttpClient();
                    // A response larger than 256000 bytes makes PostAsync throw, which ends in the
                    // catch alert.
                    clientGroup.MaxResponseContentBufferSize = 256000;
                }
                Uri uri = new Uri(Settings.GROUP);
                string response = string.Empty;
                // The value of the "loadListGroup" key is the key name itself, so the key's
                // presence chooses the action; idUsuario chooses whose groups are returned.
                var values = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("loadListGroup","loadListGroup"),
                    new KeyValuePair<string, string>("idUsuario",id.ToString())
                };

                HttpContent content = new FormUrlEncodedContent(values);
                HttpResponseMessage respons = await clientGroup.PostAsync(uri, content);
                string enviar;
                // A non-success status leaves the list and items unchanged and shows no alert.
                if (respons.IsSuccessStatusCode)
                {
                    enviar = respons.Content.ReadAsStringAsync().Result;
                    // Parsing throws on a body that is not a JSON object, which sends control to
                    // the catch and its alert.
                    JObject o = JObject.Parse(enviar);
                    var listPools = JsonConvert.DeserializeObject<Models.ListGroups>(enviar);
                    lvListGroups.ItemsSource = listPools.listGroup.ToList();
                    items = listPools.listGroup.Count();

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
            }
            catch
            {
                loader.IsRunning = false;
                loader.IsVisible = false;
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
            // The loader is hidden again after the try/catch, which also covers the non-success
            // branch that never hides it.
            loader.IsRunning = false;
            loader.IsVisible = false;
        }//loadListPools

        private async void btnPools_Clicked(object sender, EventArgs e)
        {
            // CommandParameter must hold the room id as a numeric string, or Convert.ToInt32
            // throws. On platforms other than iOS and Android nothing opens.
            var button = (Xamarin.Forms.Button)sender;
            var direct = (string)button.CommandParameter;
            if (Device.OS == TargetPlatform.iOS)
            {
                await Navigation.PushModalAsync(new HomePoolsGroupInfo(Convert.ToInt32(direct)));
            }
           else if (Device.OS == TargetPlatform.Android)
            {
                await Navigation.PushAsync(new HomePoolsGroupInfo(Convert.ToInt32(direct)));
            }
        }

        /////////////////////////
        /// Btn Create New Pools Group
        private async void btnNew_Clicked(object sender, EventArgs e)
        {
            // Creation is blocked only when the last loaded count equals exactly 50.
            if (items == 50)
            {
                await DisplayAlert("Atención", "No se pueden crear más de 5 quinielas", "Ok");
            }
            else
            {
                // DisplayAlert returns true when "Continuar" is chosen.
                if (await DisplayAlert("Crear quiniela privada", "Cobras 200Kini por la Quiniela", "Continuar", "Cancelar") == true)
                {
                    {
                        // t records a failure so that the alert is awaited after the catch block
                        // rather than inside it.
                        int t = 0;
                        try
                        {
                            clientCoins = new HttpClient();
                            clientCoins.MaxResponseContentBufferSize = 50000;
                            Uri uri = new Uri(Settings.GROUP);

                            var values = new List<KeyValuePair<string, string>>
                            {
                                new KeyValuePair<string, string>("idUsuario",id.ToString()),
                                new KeyValuePair<string, string>("thereAreCoins","thereAreCoins")
                            };
                            HttpContent content = new FormUrlEncodedContent(values);
                            HttpResponseMessage respons = await clientCoins.PostAsync(uri, content);
                            // The body is read as a plain integer balance. For example, "250" is
                            // at least buyPP (200) and opens the create page, "150" shows the
                            // alert, and non-numeric text throws and sets t.
                            var cont = respons.Content.ReadAsStringAsync().Result;
                            if (Convert.ToInt32(cont) >= buyPP)
                            {
                                // Resets the static CreatePPr fields so that CreatePoolsGroup
                                // starts with a cost of 200, 100 coins and an empty name and
                                // prizes.
                                belvivex.Models.CreatePPr.buyPPr = 200;
                                belvivex.Models.CreatePPr.namePPr = "";
                                belvivex.Models.CreatePPr.prizePPr = "";
                                belvivex.Models.CreatePPr.prizeSPPr = "";
                                belvivex.Models.CreatePPr.coinsPPr = 100;
                                await Navigation.PushModalAsync(new CreatePoolsGroup());
                            }
                            else
                            {
                                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                            }
                        }
                        catch
                        {
                            t = 1;
                        }
                        if (t == 1)
                            await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                    }
                }
            }
        }
        //////////////////////////
        ////// Load Solicitudes for Invitation Group
        private async void loadSolicitudInvite()
        {
            try
            {
                clientSolicitud = new HttpClient();
                clientSolicitud.MaxResponseContentBufferSize = 256000;
                string response = string.Empty;

                Uri uri = new Uri(Settings.GROUP);

                var values = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("solicitudExistInvite","solicitudExistInvite"),
                    new KeyValuePair<string, string>("idUsuario_id",id.ToString())
                };
                HttpContent content = new FormUrlEncodedContent(values);
                HttpResponseMessage respons = await clientSolicitud.PostAsync(uri, content);
                if (respons.IsSuccessStatusCode)
                {
                    string result = await respons.Content.ReadAsStringAsync();
                    // The server answers "0" when there are no pending invitations. Any other
                    // body, such as "3", becomes the button label.
                    if(!result.Equals("0"))
                        {
                        // Nothing on this page disables the button again, so once it is enabled it
                        // stays enabled.
                        if(btnSolicitud.IsEnabled == false)
                        {
                            btnSolicitud.IsEnabled = true;
                            imgBtnSolicitud.IsEnabled = true;
                        }
                        btnSolicitud.Text = result;
                    }

                }
            }
            catch
            { }

        }//loadSolicitudes

        //Tap Notificy
        private void BtnSolicitud_Clicked(object sender, EventArgs e)
        {
            // The navigation is not awaited, so the handler returns before the modal page is
            // shown.
            Navigation.PushModalAsync(new SolicitudInvite());
        }
        //ItemSelected Pools Room
        private async void LvListGroups_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {

                // The as cast yields null for items that are not ListGroup, and reading room then
                // throws, which the catch absorbs.
                var listGroup = e.SelectedItem as Models.ListGroup;
                if (Device.OS == TargetPlatform.iOS)
                {
                    await Navigation.PushModalAsync(new HomePoolsGroupInfo(Convert.ToInt32(listGroup.room)));
                }
                else if (Device.OS == TargetPlatform.Android)
                {
                    await Navigation.PushAsync(new HomePoolsGroupInfo(Convert.ToInt32(listGroup.room)));
                }
                // Clearing the selection lets the same row be chosen again. It also raises
                // ItemSelected once more with a null item, which ends in the catch.
                lvListGroups.SelectedItem = null;
                listGroup = null;
            }
            catch
            { }
        }//ItemSelected
        
        //////////////////Methods Override

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Both loads are async void and not awaited, so they run at the same time and the page
            // appears without waiting for them.
            loadListPoolsGroup();
            loadSolicitudInvite();
        }//OnAppearing

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Device.OnPlatform runs only the action for the current platform, and the iOS
            // branches change nothing.
            Device.OnPlatform(
                    iOS: () => {

                    if (width >= 414 || width >= 375)
                        {
                        }

                        else if (width >= 320 && height >= 500)
                        {
                        }

                    },
                Android: () => {

                    // Widths of 375 or more keep the default layout. Only Android screens that are
                    // 320 to 374 wide and at least 500 tall get smaller margins and font size 8.
                    if (width >= 414 || width >= 375)
                        {
                        }

                        else if (width >= 320 && height >= 500)
                        {
                            imgBtnSolicitud.Margin = new Thickness(0, 10, 0, 0);
                            btnSolicitud.Margin = new Thickness(0, 7, 0, 0);
                            btnSolicitud.FontSize = 8;
                        }

                    }
                );
        }//OnSizeAllocated
    }
}
/*End Class*/
/*End Namespace*/
