/*
 * Lists the signed-in user's notifications, fetched by a form POST that carries the user id read
 * from application properties. Tapping a notification frame pulses it and opens a detail popup for
 * that notification's id. While the page is visible it listens for a "successRemoveNotification"
 * message and reloads the list when one arrives. The subscription is removed when the page
 * disappears.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using belvivex.Controllers;
using belvivex.Models;
using belvivex.Views;
using Newtonsoft.Json;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Plugin.Toasts;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class NotificationsAll : ContentPage
    {
        int id;
        HttpClient  clientNotifications;

        /// <summary>
        /// Exposes the notifications list view to code outside the page.
        /// </summary>
        public ListView ListViewNotification { get { return this.lvNotificationsAll; } }
        public NotificationsAll()
        {
            InitializeComponent();
            try
            {
              // An exception here, such as a missing property key, skips both the initial load and
              // the back-button wiring.
              id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
              loadNotificationsAll();

               btnGoBack.Clicked += (s, e) => {
                  // Closes this page, which was pushed modally.
                  Navigation.PopModalAsync();
               };

            }
            catch
            {

            }

        }

        public async void loadNotificationsAll()
        {
            try {
            this.clientNotifications = new HttpClient();
            this.clientNotifications.MaxResponseContentBufferSize = 256000;

                                var uri = new Uri(Settings.NOTIFICATIONS_ALL);
                                var formContent = new FormUrlEncodedContent(new[]
                {
                                        new KeyValuePair<string, string>("requestNotifications", "requestNotifications"),
                                        new KeyValuePair<string, string>("idUsuario",id.ToString())

                                    });

                                    var response = await clientNotifications.PostAsync(uri, formContent);

                                        string resu = response.Content.ReadAsStringAsync().Result;
                                        Notifications hv = JsonConvert.DeserializeObject<Notifications>(resu);
                               // The deserialized collection becomes the list source directly,
                               // replacing whatever was shown before a reload.
                               lvNotificationsAll.ItemsSource = hv.notifications;
             }catch(Exception e){
                // Both network and parse failures show the same no-connection alert.
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
             }

        }

        private async void OnFrameShadow(object sender, EventArgs e)
        {
            try
            {
                Frame panel = (Frame)sender;

                // Scales the frame to 110% over 100 ms and holds it for 500 ms, then opens the
                // popup; the frame returns to normal size with cubic-in easing only after the
                // popup push completes.
                await panel.ScaleTo(1.1, 100);

                await Task.Delay(500);
 
                // The tap gesture's parameter carries the notification id, which is converted to
                // an int for the popup.
                var id = ((TappedEventArgs)e).Parameter;

                await Navigation.PushPopupAsync(new TransparentInformationNotification(Convert.ToInt32(id)));

                await panel.ScaleTo(1, 100, Easing.CubicIn);


                panel = null;
            }
            catch
            {
                
            }
        }

        protected override void OnAppearing()
        {

          base.OnAppearing();

          // Unsubscribing before subscribing keeps repeated appearances from stacking handlers.
          // The subscriber key is the string literal, not the page, so the same literal in
          // OnDisappearing removes it.
          Xamarin.Forms.MessagingCenter.Unsubscribe<string>("notificationsAll", "successRemoveNotification");
          Xamarin.Forms.MessagingCenter.Subscribe<string>("notificationsAll", "successRemoveNotification", (sender) => {
              loadNotificationsAll();
          });

        }

        protected override void OnDisappearing()
        {
          base.OnDisappearing();

          Xamarin.Forms.MessagingCenter.Unsubscribe<string>("notificationsAll", "successRemoveNotification");
        }

    }


    public class MyViewCellNotifications : ViewCell
    {

        protected override void OnChildAdded(Element child)
        {

            base.OnChildAdded(child);


            var shadow = child.FindByName<FrameShadow>("fsNotification");

            // The frame named "fsNotification" gets the display width minus 100, e.g. 400 gives
            // 300.
            shadow.WidthRequest = SizeDisplay.width - 100;
        }
    }

}
