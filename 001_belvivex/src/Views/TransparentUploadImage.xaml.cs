/*
 * Hosts a web page where the signed-in user uploads a profile image, then on close asks the server
 * for the current image file name and updates the app with it. The constructor wires the close
 * button and loads the web view with the user id from application properties; that id, kept in a
 * field, is reused by the close handler. On success the handler stores the image path, refreshes
 * the master page's avatar, and resets the detail to the home pages with the menu shown.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Acr.UserDialogs;

namespace belvivex.Views
{
    public partial class TransparentUploadImage : ContentPage
    {
        int id;
     
        public TransparentUploadImage()
        {

            InitializeComponent();

           
            btnClose.Clicked += BtnClose_Clicked;

            LoadWebView();
        }

        private void LoadWebView()
        {
            try
            {
                // A missing or unconvertible id leads to the apology alert, and the web view stays
                // without a source.
                id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);

                // The user id is passed to the upload page as a query parameter.
                wvUI.Source = "http://photos.example/app/iOS_uploadImage.php?idUsuario="+ id;
            }
            catch
            {
                DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        async void BtnClose_Clicked(object sender, EventArgs e)
        {

            HttpClient client = null;
            try
            {
                client = new HttpClient();
                // Responses over 50000 bytes make the request throw and end in the catch.
                client.MaxResponseContentBufferSize = 50000;

                var uri = new Uri(Settings.NICKNAME);
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("changeImageUserActual", "changeImageUserActual"),
                    new KeyValuePair<string, string>("idUsuario", id.ToString())

                });

                var responseVal = await client.PostAsync(uri, formContent);

                string responseVal1 = responseVal.Content.ReadAsStringAsync().Result;


                
                // A non-success status or a body of exactly "0" counts as failure, and the detail
                // goes back to the home pages.
                if(!responseVal.IsSuccessStatusCode || responseVal1.Equals("0"))
                {
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema.Por favor intenta mas tarde", "Ok");
                    
                    ((Application.Current as App).MainPage as MainPage).Detail = new NavigationPage(new HomePages());
                }
                else
                {
                    // The path is the profile image folder followed by the id and the returned
                    // file name, e.g. id 42 and body "a.jpg" end in "/42/a.jpg".
                    string user = "http://photos.example/app/profiles/images/" + id + "/" + responseVal1;
                    Application.Current.Properties[Settings.FOTO_SHARED_PREF] = user;

                    Models.UserImageActual.ifImageActual = 1;


                    var masterPage = ((Application.Current as App).MainPage as MainPage);
                    masterPage.ImageImgUser.Source = "http://photos.example/app/profiles/images/" + id+"/" + responseVal1;
                    masterPage.Detail = new NavigationPage(new HomePages());
                    // Opens the master menu, where the avatar image was just set.
                    masterPage.IsPresented = true;
                }
            }
            catch (Exception ex)
            {
                // This also catches a main page that is not the expected type, since the casts
                // above would then yield null.
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
            finally
            {
                // The client is disposed on every path, including failures.
                client?.Dispose();
            }
            
        }
    }
}
