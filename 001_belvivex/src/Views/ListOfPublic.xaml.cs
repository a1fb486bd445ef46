/*
 * Shows a list of public pools that it loads by POSTing a form to the address in Settings.PUBLIC,
 * and opens a popup with a pool's details when a row is tapped. The constructor starts the first
 * load, and pull-to-refresh runs the same request again. Both requests deserialize the JSON reply
 * into LoadListOfPublics and bind its loadListOfPublic entries to lvListOfPublic. When the page
 * appears, a static flag on GoHomePoolsPublic can switch the parent tab page to its second tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Models;
using belvivex.Controllers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListOfPublic : ContentPage
    {
        HttpClient clientCoins;
        /// <summary>
        /// Reassigned with a new instance by every load and refresh, so it only ever points to the
        /// latest request's client.
        /// </summary>
        HttpClient clientMyPoolsPublic;
        int items;

        public ListOfPublic()
        {
            InitializeComponent();
            // LoadListOfPublic is async void, so the constructor does not wait for it and wires
            // the handlers below while the request is still running.
            LoadListOfPublic();

            lvListOfPublic.ItemSelected += LvListOfPublic_ItemSelected;
            lvListOfPublic.Refreshing += lvListOfPublic_Refreshing;
        }

        async void LoadListOfPublic()
        {
            try
            {
                clientMyPoolsPublic = new HttpClient();
                // Replies larger than 256000 bytes make the request throw, which lands in the
                // catch block that shows the error alert.
                clientMyPoolsPublic.MaxResponseContentBufferSize = 256000;
                var url = new Uri(Settings.PUBLIC);
                var postData = string.Empty;

                // The form body carries one field whose name and value are both
                // "loadListOfPublic".
                var postCoins = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair <string, string>("loadListOfPublic","loadListOfPublic")
                });

                var response = await clientMyPoolsPublic.PostAsync(url, postCoins);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();

                    var routePublicList = JsonConvert.DeserializeObject<LoadListOfPublics>(content);
                    // ToList copies the deserialized entries into a list that becomes the rows of
                    // lvListOfPublic.
                    lvListOfPublic.ItemsSource = routePublicList.loadListOfPublic.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                else
                {
                    // The loader is hidden on a non-success status too, but no alert is shown in
                    // that case.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
            }

            catch
            {
                loader.IsRunning = false;
                loader.IsVisible = false;
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");

                return;
            }
        }

        private async void LvListOfPublic_ItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            try
            {
                // The as-cast gives null when SelectedItem is not a LoadListOfPublic, including
                // the null set below. Reading its members then throws, and the empty catch
                // swallows it.
                var listOfPublics = e.SelectedItem as LoadListOfPublic;

                // Passes the creator, pool, prize, coins and room fields plus seventeen jornada
                // values, and true asks for an animated popup.
                await Navigation.PushPopupAsync(new TransparentInfoPublic(listOfPublics.idUsuario_crear, listOfPublics.emailCreate, listOfPublics.nameCreate, listOfPublics.namePools, listOfPublics.prize, listOfPublics.prizeS, listOfPublics.coins, listOfPublics.room, listOfPublics.jornada1, listOfPublics.jornada2, listOfPublics.jornada3, listOfPublics.jornada4, listOfPublics.jornada5, listOfPublics.jornada6, listOfPublics.jornada7, listOfPublics.jornada8, listOfPublics.jornada9, listOfPublics.jornada10, listOfPublics.jornada11, listOfPublics.jornada12, listOfPublics.jornada13, listOfPublics.jornada14, listOfPublics.jornada15, listOfPublics.jornada16, listOfPublics.jornada17), true);

                // Clearing the selection lets the same row be tapped again, and it raises
                // ItemSelected once more with a null item.
                lvListOfPublic.SelectedItem = null;


            }
            catch { }

        }

        void lvListOfPublic_Refreshing(Object sender, EventArgs e)
        {
            RefreshListOfPublic();
        }

        async void RefreshListOfPublic()
        {
            // A local copy of the new client lets finally dispose the instance made here, even
            // though the shared field also points to it.
            HttpClient client = null;
            try
            {
                client = clientMyPoolsPublic = new HttpClient();
                clientMyPoolsPublic.MaxResponseContentBufferSize = 256000;
                var url = new Uri(Settings.PUBLIC);
                var postData = string.Empty;

                var postCoins = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair <string, string>("loadListOfPublic","loadListOfPublic")
                });

                var response = await clientMyPoolsPublic.PostAsync(url, postCoins);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();

                    JObject json = JObject.Parse(content);
                    var routePublicList = JsonConvert.DeserializeObject<LoadListOfPublics>(content);
                    lvListOfPublic.ItemsSource = routePublicList.loadListOfPublic.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
            }

            catch
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");

                return;
            }
            finally
            {
                client?.Dispose();
                // Stops the pull-to-refresh spinner in every outcome, including after the error
                // alert.
                lvListOfPublic.IsRefreshing = false;
            }
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // When the flag is true, the parent tab page moves to its second child. The flag is
            // then cleared, so the switch happens once per setting.
            if (GoHomePoolsPublic.goHPP == true)
            {
                var tabbedPage = this.Parent as TabbedPage;
                tabbedPage.CurrentPage = tabbedPage.Children[1];

                GoHomePoolsPublic.goHPP = false;

            }

        }
    }

}
