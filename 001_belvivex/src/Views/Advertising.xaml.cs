/*
 * Shows advertisement images fetched from the server and opens a tapped one full size in a popup.
 * The constructor builds the view, starts the fetch without awaiting it, then hooks selection, so
 * the handler can be wired before any data arrives. The cell subclass sizes each image from the
 * display height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Acr.UserDialogs;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Plugin.Toasts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;

namespace belvivex.Views
{
    public partial class Advertising : StackLayout
    {
        HttpClient clientAdvertisement;
        public Advertising()
        {
            try
            {
               InitializeComponent();
               loadImages();

               lvImages.ItemSelected += LvImagesc_ItemSelected;
            }
            catch
            {

            }

        }

        private async void loadImages()
        {
            try {
            this.clientAdvertisement = new HttpClient();
            // A response body larger than 256000 bytes makes the request throw, which lands in the
            // catch and leaves the list without items.
            this.clientAdvertisement.MaxResponseContentBufferSize = 256000;

    

            var uri = new Uri(Settings.ADVERTISEMENTS);
            // The server gets a single form field whose name and value are both "loadImages".
            var formContent = new FormUrlEncodedContent(new[]
            {
                      new KeyValuePair<string, string>("loadImages", "loadImages")
             });

            var response = await clientAdvertisement.PostAsync(uri, formContent);

            string resu = response.Content.ReadAsStringAsync().Result;
            this.clientAdvertisement.Dispose();
             Advertisements hv = JsonConvert.DeserializeObject<Advertisements>(resu);
            lvImages.ItemsSource = hv.advertisements.ToList();//Cargamos los datos de la lista
            }catch(Exception e){
            // Any failure, whether from the network or from deserializing, disposes the client and
            // leaves the list's previous source in place.
            this.clientAdvertisement?.Dispose();

            }
        }

        async void LvImagesc_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {

               Advertisement selectedItem = e.SelectedItem as Advertisement;

               // Clearing the selection lets the same advertisement be tapped again and raise the
               // event a second time.
               lvImages.SelectedItem = null;


               await Navigation.PushPopupAsync(new TransparentImageFullSize(selectedItem.imageUrl), true);
                
            }
            catch (Exception ex)
            {

            }
        }

    }
    public class MyViewCellAdvertising : ViewCell
    {

        protected override void OnChildAdded(Element child)
        {

            base.OnChildAdded(child);

            var image = child.FindByName<FFImageLoading.Forms.CachedImage>("imgUrl");

            // The image named "imgUrl" in the cell template gets the display height minus 160,
            // e.g. 800 gives 640.
            image.HeightRequest = SizeDisplay.height - 160;

        }
    }
}
