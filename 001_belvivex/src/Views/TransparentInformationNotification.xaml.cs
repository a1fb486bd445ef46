/*
 * Shows the details of one notification in a popup and lets the user accept it, reject it or close
 * the popup. Each server call sends a form to the same Settings.NOTIFICATIONS_ALL address, with a
 * marker key naming the action and the idNotification set in the constructor. Each call builds a
 * new HttpClient in the shared field. The integer or JSON the server returns decides whether the
 * popup closes, what message is shown, and whether the main page's detail is replaced.
 */
using Acr.UserDialogs;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class TransparentInformationNotification : Rg.Plugins.Popup.Pages.PopupPage
    {
        /**
* Http Cliente
* @var cliente
*/
        HttpClient clientNotifications;
        /**
* id Notificacion
* @var int
*/
        int idNotification;
        /// <summary>
        /// idN must be set before loading starts, because every request sends it as idNotification.
        /// </summary>
        public TransparentInformationNotification(int idN)
		{
			// Any exception from InitializeComponent or from starting the load is swallowed, so
			// the popup still opens, possibly without its list.
			try
			{
				InitializeComponent();

                idNotification = idN;
                // The loader is async void, so it returns at its first await and the list is
                // filled later on the UI context.
                loadInformationNotification();
            }
			catch
			{
			}
		}

        /*
         * se encarga de cargar lo relacionado a la notificacion
         * 
         * @param:
         * 
         * @return: void
         */
        private async void loadInformationNotification()
        {
            try
            {
                clientNotifications = new HttpClient();
                // Responses larger than 256000 bytes make the request fail, which lands in the
                // catch and shows the generic alert.
                clientNotifications.MaxResponseContentBufferSize = 256000;
                string result = string.Empty;

                Uri uri = new Uri(Settings.NOTIFICATIONS_ALL);

                // The key "informationNotification" with its own name as value tells the server
                // which operation is wanted, and "idNotification" names the notification.
                var formData1 = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("informationNotification", "informationNotification"),
                    new KeyValuePair<string, string>("idNotification", idNotification.ToString())
                  
                });

                HttpResponseMessage response1 = await clientNotifications.PostAsync(uri, formData1);
                // The body is parsed as InformationNotifications; a reply that is not valid JSON
                // throws and shows the alert.
                Models.InformationNotifications infoNotification = JsonConvert.DeserializeObject<Models.InformationNotifications>(response1.Content.ReadAsStringAsync().Result);

                // The list view binds directly to the parsed collection.
                lvInformationNotification.ItemsSource = infoNotification.informationNotifications;
            }
            catch(Exception e)
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
            
        }

        /*
         * se encarga de aceptar la invitacion a un grupo
         * 
         * @param:
         * 
         * @return: void
         */
        private async void BtnAcceptNotification_Clicked(object sender, EventArgs e)
        {
            try
            {
                clientNotifications = new HttpClient();
                clientNotifications.MaxResponseContentBufferSize = 256000;
                string result = string.Empty;

                Uri uri = new Uri(Settings.NOTIFICATIONS_ALL);

                // The "acceptNotification" marker selects the accept action; the server answers
                // with a numeric code handled below.
                var formData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("acceptNotification", "acceptNotification"),
                    new KeyValuePair<string, string>("idNotification", idNotification.ToString())
                  
                });

                HttpResponseMessage response = await clientNotifications.PostAsync(uri, formData);

                result = response.Content.ReadAsStringAsync().Result;

                // A reply that is not an integer makes Convert.ToInt32 throw, and the catch shows
                // the generic alert. For example, "3" skips the branches for 1 and 2 and matches
                // the group branch.
                if(Convert.ToInt32(result) == 1)
                {
                    // Code 1 means the room was deleted. The popup closes and
                    // "successRemoveNotification" is sent so the notifications list can react.
                    await DisplayAlert("¡Lo sentimos!", "El creador ha eliminado la sala, buscas otra", "Ok");
                    await Navigation.PopPopupAsync();
                    MessagingCenter.Send<string>("notificationsAll", "successRemoveNotification");
                }else 
                if (Convert.ToInt32(result) == 2)
                {
                    // Code 2 closes the popup, then the modal page beneath it, before the main
                    // page's Detail is replaced with the public pools home wrapped in a white-text
                    // NavigationPage.
                    await Navigation.PopPopupAsync();
                    await Navigation.PopModalAsync();

                    ((MainPage)((App)Xamarin.Forms.Application.Current).MainPage).Detail = new Xamarin.Forms.NavigationPage(new HomePoolsPublic())
                    { BarTextColor = Xamarin.Forms.Color.White };
                }
                else
                if (Convert.ToInt32(result) == 3)
                {
                    // Code 3 follows the same order as code 2 but opens the group pools home.
                    await Navigation.PopPopupAsync();
                    await Navigation.PopModalAsync();

                    ((MainPage)((App)Xamarin.Forms.Application.Current).MainPage).Detail = new Xamarin.Forms.NavigationPage(new HomePoolsGroup())
                    { BarTextColor = Xamarin.Forms.Color.White };
                }
                else
                if(Convert.ToInt32(result) == 4)
                {
                    // Code 4 reports that the user has no Kinis; the popup stays open.
                    await DisplayAlert("Disculpa", "No tienes Kinis", "Ok");
                }
                else
                {
                    // Any other number is treated as a failure.
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                }
                
            }
            catch
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }

        /*
         * se encarga de rechazar la invitacion a un grupo
         * 
         * @param:
         * 
         * @return: void
         */
        private async void BtnRemoveNotification_Clicked(object sender, EventArgs e)
        {
            try
            {
                clientNotifications = new HttpClient();
                clientNotifications.MaxResponseContentBufferSize = 256000;
                string result = string.Empty;

                Uri uri = new Uri(Settings.NOTIFICATIONS_ALL);

                var formData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("removeNotification", "removeNotification"),
                    new KeyValuePair<string, string>("idNotification", idNotification.ToString())
                  
                });

                HttpResponseMessage response = await clientNotifications.PostAsync(uri, formData);
                // A reply of 1 means the removal succeeded; any other integer shows the failure
                // toast and leaves the popup open.
                if (Convert.ToInt32(response.Content.ReadAsStringAsync().Result) == 1)
                {
                    // The toast is shown only on Android and iOS, with the same text on both;
                    // other platforms get no message.
                    if (Device.OS == TargetPlatform.Android)
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Ha eliminado notificación fue exito");
                    if (Device.OS == TargetPlatform.iOS)
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Ha eliminado notificación fue exito");

                    // The popup closes before the message is sent, so subscribers on the
                    // notifications list refresh after it is gone.
                    await Navigation.PopPopupAsync();
                    MessagingCenter.Send<string>("notificationsAll", "successRemoveNotification");
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    if (Device.OS == TargetPlatform.iOS)
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

                }

            }
            catch
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }
        

        /*
          * se encarga de cerrar el popup
          * 
          * @param:
          * 
          * @return: void
          */
        private async void BtnClose_Clicked(object sender, EventArgs e)
        { 
            // Closing makes no server call, so the notification is left unchanged.
            await Navigation.PopPopupAsync();
        }
    }
}
