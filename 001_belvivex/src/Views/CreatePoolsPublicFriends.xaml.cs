/*
 * Lets the user pick friends to invite to a public pool that is being created, then submits the
 * pool together with those picks. The constructor reads the user's id and name from the app
 * properties, then binds the list to a ListFriends instance. The search box switches the list
 * between the full collection and a filtered view, and scrolling to the last row asks ListFriends
 * for more friends. The send button collects the checked friends and builds a JSON array by hand.
 * It posts that array with the pool fields held in CreatePPuRequest. On a reply of "1" it sends a
 * OneSignal push to invitees that have a player id and closes the modal.
 */
using belvivex.Controllers;
using belvivex.Models;
using Com.OneSignal;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	public partial class CreatePoolsPublicFriends : ContentPage
	{
		Int32 inviteNumber;
		ListFriends listFriends;
		/// <summary>
		/// Created on the first send and kept for later clicks of the send button.
		/// </summary>
		HttpClient clientSendFriends;
		object user, email, name;
		int id;
		public CreatePoolsPublicFriends ()
		{
			InitializeComponent ();
			try
			{
                // When sending, id is compared with each checked friend's idUsuario to stop users
                // inviting themselves, and name goes into the push notification text.
                id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
                name = Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];                
                listFriends = new ListFriends();
                loadListFriends();

				sbFriends.TextChanged += SbFriends_TextChanged;
				lvListsFriends.Refreshing += LvListsFriends_Refreshing;
				lvListsFriends.ItemAppearing += LvListsFriends_ItemAppearing;
				btnSend.Clicked += BtnSend_Clicked;
				btnClose.Clicked += BtnClose_Clicked;
			}
			catch
			{
                // The alert is not awaited because a constructor cannot be async.
                DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
			}
		}

        public async void loadListFriends()
        {            
            lvListsFriends.ItemsSource = listFriends.ItemsFriends;

            // A msj of 1 is taken to mean that ListFriends failed to load the friends.
            if (listFriends.msj == 1)
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }

        private async void SbFriends_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(e.NewTextValue))
                {
                    lvListsFriends.ItemsSource = listFriends.ItemsFriends;
                }
                else
                {
                    // string.Contains is case-sensitive, so "ana" does not match "Ana". Where
                    // returns a lazy sequence rather than an IList. While a filter is active, the
                    // paging check in LvListsFriends_ItemAppearing therefore gets null from its
                    // cast and loads nothing more.
                    lvListsFriends.ItemsSource = listFriends.loadFriends.friends.Where(i => i.name.Contains(e.NewTextValue)
                     || i.idUsuario.Contains(e.NewTextValue)
                     );
                }
                lvListsFriends.EndRefresh();
            }
            catch (Exception) {

                await DisplayAlert("Lo sentimos", "VAXAL Se ha detenido la aplicación", "Aceptar");
            }
        }

        void LvListsFriends_Refreshing(object sender, EventArgs e)
        {
            // Pull-to-refresh reloads nothing here; it only stops the spinner.
            lvListsFriends.EndRefresh();
        }

        private async void LvListsFriends_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {

            try
            {
                var items = lvListsFriends.ItemsSource as IList;
                // The item is compared by reference with the final row, so more friends are
                // requested only when the last loaded row scrolls into view.
                if (items != null && e.Item == items[items.Count - 1])
                {
                    await Navigation.PushPopupAsync(new TransparentLoading());
                    // Called synchronously while the loading popup is shown; the popup is removed
                    // once the call returns.
                    listFriends.loadListFriends();
                    await Navigation.PopPopupAsync();
                }
            }
            catch (Exception) {

                await DisplayAlert("Lo sentimos", "VAXAL Se ha detenido la aplicación", "Aceptar");
            }
        }

        private async void BtnSend_Clicked(object sender, EventArgs e)
        {				
			await Navigation.PushPopupAsync(new TransparentLoading());

            // This count sets the size of every array below, and the foreach fills them in the
            // same order as this query.
            int count = listFriends.loadFriends.friends.Where(i => i.IsChecked == true).Count();
                
            if(count == 0)
            {
                // The loading popup pushed above is still open, so it is removed after the alert.
                await DisplayAlert("Atención", "Necesitas seleciona a una o mas", "Ok");                
                await Navigation.PopPopupAsync();
            }
            else
            {
            int countPos = count - 1;
            string[] idsUserCheck = new string[count];
            string[] nameCheck = new string[count];
            string[] emailCheck = new string[count];
            string[] idOlsCheck = new string[count];
            int count2 = 0;
            foreach (var item in listFriends.loadFriends.friends.Where(i => i.IsChecked == true))
            {
                // If the user's own account is among the picks, the whole send is cancelled, not
                // just that entry.
                if(item.idUsuario == id.ToString())
                {
                    await DisplayAlert("Atención", "No puedes seleccionar tu cuenta", "Ok");
                    await Navigation.PopPopupAsync();
                    return;
                }
                else
                {
                    idsUserCheck[count2] = item.idUsuario;
                    nameCheck[count2] = item.name;
                    emailCheck[count2] = item.email;
                idOlsCheck[count2] = item.idOnesignal;
                count2++;
                }
            }

            int cont2 = 0;
            string [] onesingIdCheck = new string[count];
            
			string cadena = "";
            // Example with two picks, so countPos is 1: at i=0 the loop appends
            // {"idUsuario":..,"name":..,"email":..} followed by a comma, and at i=1 it appends the
            // second object with no comma.
            for (int i = 0; i <= countPos; i++)
            {				
				if (i != countPos)
				{
					cadena += "{";
					cadena += String.Format("\"idUsuario\":\"{0}\",\"name\":\"{1}\",\"email\":\"{2}\"", JsonText.Escape(idsUserCheck[i]), JsonText.Escape(nameCheck[i]), JsonText.Escape(emailCheck[i]));
					cadena += "},";
				}
				else
				{
					cadena += "{";
					cadena += String.Format("\"idUsuario\":\"{0}\",\"name\":\"{1}\",\"email\":\"{2}\"", JsonText.Escape(idsUserCheck[i]), JsonText.Escape(nameCheck[i]), JsonText.Escape(emailCheck[i]));
					cadena += "}";
				}

                // Only friends with a OneSignal id fill their slot; the others stay null and are
                // filtered out before the push. cont2 counts the filled slots.
                if(idOlsCheck[i] != null)
                {
                    cont2++;
                    onesingIdCheck[i] = idOlsCheck[i];
                }
            }

            // The result has the form {"sendFriends":[{...},{...}]} and is posted as the friends
            // form field.
            string json = "{\"sendFriends\":[" + cadena + "]}";

            if (clientSendFriends == null)
            {
                clientSendFriends = new HttpClient();
                clientSendFriends.MaxResponseContentBufferSize = 256000;
            }

            var uri = new Uri(Settings.PUBLIC);
            string post = string.Empty;

            // The pool fields come from static members of CreatePPuRequest, so they must be set
            // before this page sends.
            var parameters = new FormUrlEncodedContent (new KeyValuePair<string, string>[] { 
					new KeyValuePair<string, string>("sendFriends", "sendFriends"),
					new KeyValuePair<string, string>("idUsuario_crear", CreatePPuRequest.idUsuario_crearPPu.ToString()),
					new KeyValuePair<string, string>("nameCreate", CreatePPuRequest.nameCreatePPu),
					new KeyValuePair<string, string>("email", CreatePPuRequest.emailCreatePPu),
					new KeyValuePair<string, string>("namePools", CreatePPuRequest.namePPu),
					new KeyValuePair<string, string>("prize", CreatePPuRequest.prizePPu.ToString()),
                new KeyValuePair<string, string>("prizeS", CreatePPuRequest.prizeSPPu),
					new KeyValuePair<string, string>("coins", CreatePPuRequest.coinsPPu.ToString()),
					new KeyValuePair<string, string>("room", CreatePPuRequest.roomPPu.ToString()),
					new KeyValuePair<string, string>("jornada1", CreatePPuRequest.jornada1PPu.ToString()),
					new KeyValuePair<string, string>("jornada2", CreatePPuRequest.jornada2PPu.ToString()),
					new KeyValuePair<string, string>("jornada3", CreatePPuRequest.jornada3PPu.ToString()),
					new KeyValuePair<string, string>("jornada4", CreatePPuRequest.jornada4PPu.ToString()),
					new KeyValuePair<string, string>("jornada5", CreatePPuRequest.jornada5PPu.ToString()),
					new KeyValuePair<string, string>("jornada6", CreatePPuRequest.jornada6PPu.ToString()),
					new KeyValuePair<string, string>("jornada7", CreatePPuRequest.jornada7PPu.ToString()),
					new KeyValuePair<string, string>("jornada8", CreatePPuRequest.jornada8PPu.ToString()),
					new KeyValuePair<string, string>("jornada9", CreatePPuRequest.jornada9PPu.ToString()),
					new KeyValuePair<string, string>("jornada10", CreatePPuRequest.jornada10PPu.ToString()),
					new KeyValuePair<string, string>("jornada11", CreatePPuRequest.jornada11PPu.ToString()),
					new KeyValuePair<string, string>("jornada12", CreatePPuRequest.jornada12PPu.ToString()),
					new KeyValuePair<string, string>("jornada13", CreatePPuRequest.jornada13PPu.ToString()),
					new KeyValuePair<string, string>("jornada14", CreatePPuRequest.jornada14PPu.ToString()),
					new KeyValuePair<string, string>("jornada15", CreatePPuRequest.jornada15PPu.ToString()),
					new KeyValuePair<string, string>("jornada16", CreatePPuRequest.jornada16PPu.ToString()),
					new KeyValuePair<string, string>("jornada17", CreatePPuRequest.jornada17PPu.ToString()),
					new KeyValuePair<string, string>("friends", json)
					});

			HttpResponseMessage responseSendFriends;
			try
			{
				// If the request fails, the popup is closed and the method returns before
				// responseSendFriends is read.
				responseSendFriends = await clientSendFriends.PostAsync(uri, parameters);
			}
			catch (Exception)
			{
				await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
				await Navigation.PopPopupAsync();
				return;
			}

			if (responseSendFriends.IsSuccessStatusCode) {

                // .Result blocks until the body has been read. Only a body of exactly "1" counts
                // as success; any other body shows the error and leaves the page open.
                if (responseSendFriends.Content.ReadAsStringAsync().Result.Equals("1"))
                {
                    // Android and iOS get the same toast; other platforms show none.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Correcto, ya los envio sus invitados");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Correcto, ya los envio sus invitados");                        
                    }
                    // The push is skipped when no invitee has a OneSignal id, so the server
                    // invitation can succeed without any notification.
                    if (cont2 > 0)
                    {
                        var datos = new System.Collections.Generic.Dictionary<string, object>();
                        datos["headings"] = new Dictionary<string, string>
                        {
                            { "en", "Vaxal" },
                        };
                        datos["contents"] = new Dictionary<string, string> {
                            {"en", name + " te invitó a jugar Vaxal en publica"},
                        };
                        // Only the filled slots of onesingIdCheck are passed on as OneSignal
                        // player ids.
                        datos["include_player_ids"] = new List<string>(onesingIdCheck.Where(x => x != null));

                        OneSignal.Current.PostNotification(datos);
                    }					

                    await Navigation.PopPopupAsync();
                    // The loading popup is closed first, then the modal page itself.
                    await this.Navigation.PopModalAsync();
                }
                else
                {
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                    await Navigation.PopPopupAsync();
                }		        
            } 
			else {
				await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
				await Navigation.PopPopupAsync();
			}
			
			// Reached after the error alerts as well, so the response is disposed on every path
			// that received one.
			responseSendFriends.Dispose();
			idsUserCheck = null;
			nameCheck = null;
			emailCheck = null;
            idOlsCheck = null;
            onesingIdCheck = null;
			}
		}

        private async void BtnClose_Clicked(object sender, EventArgs e)
        {
            await this.Navigation.PopModalAsync();
        }
    }
}
