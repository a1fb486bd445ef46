/*
 * Lets the user fill one of nine invitation slots, held in the static fields of InvitesSend, with
 * either a friend from a list or an account looked up by e-mail. The constructor binds the friend
 * list and reads the signed-in account's e-mail from the application properties. On the friends
 * tab, a search filters the list by name or id, and scrolling to the last row asks listFriends for
 * more items. Picking a friend goes through three steps: refuse the user's own e-mail, refuse a
 * name already in any slot, then confirm, write the slot chosen by inviteNumber and close the
 * modal page. The e-mail tab runs the same checks, but first posts the lowercased address to
 * Settings.GROUP to learn whether that account exists.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Newtonsoft.Json;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;
using belvivex.Models;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectionSendPG : TabbedPage
    {
        /// <summary>
        /// Slot index passed in by the caller; 1 to 9 pick the nameInviteN, emailInviteN and
        /// statusInviteN fields, so 3 writes nameInvite3, emailInvite3 and statusInvite3. Any other
        /// value writes nothing on either tab.
        /// </summary>
        private int inviteNumber;

        /// <summary>
        /// Filled again from listFriends.result on every search keystroke and used only as the
        /// source that the search filters.
        /// </summary>
        private LoadFriends loadFriends;
        /// <summary>
        /// Created by the field initializer, so it already exists when the constructor calls
        /// loadListFriends.
        /// </summary>
        private ListFriends listFriends = new ListFriends();
        /// <summary>
        /// One client per page; the constructor caps its buffered response body at 256000 bytes.
        /// </summary>
        private HttpClient client;
        private object user;
        /// <summary>
        /// Read once in the constructor from Application.Current.Properties, so the key must
        /// already be stored before this page is built. Both tabs compare against it with
        /// ToString() to refuse the user's own account.
        /// </summary>
        private object email;

		public SelectionSendPG ( int inviteNum )
        {
			// Must run first, because it creates lvListsFriends, which loadListFriends uses on the
			// next line.
			InitializeComponent ();
            // Async void: it runs synchronously up to its first await, so ItemsSource is set
            // before the slot number and client below are assigned.
            loadListFriends();
            inviteNumber = inviteNum;

            client = new HttpClient();
            client.MaxResponseContentBufferSize = 256000;

            user = Application.Current.Properties[Settings.CUENTA_SHARED_PREF];
            email = Application.Current.Properties[Settings.EMAIL_SHARED_PREF];

            // The back buttons, one per tab and shown only on iOS by the XAML, close the modal
            // page without touching any slot.
            btnGoBack.Clicked += (s, e) =>
                    {
                      Navigation.PopModalAsync();
                    };
            btnGoBackLF.Clicked += (s, e) =>
                    {
                        Navigation.PopModalAsync();
                    };

		}
        /// <summary>
        /// Binds the list straight to listFriends.ItemsFriends and shows a retry-later alert when
        /// listFriends.msj is 1.
        /// </summary>
        public async void loadListFriends()
        {
            lvListsFriends.ItemsSource = listFriends.ItemsFriends;
            if (listFriends.msj == 1)
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Runs on every search text change. Empty or whitespace text restores the full
        /// ItemsFriends collection; any exception in parsing or filtering shows an alert instead.
        /// </summary>
        async void SearchFriends_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                loadFriends = JsonConvert.DeserializeObject<LoadFriends>(listFriends.result);
                if (string.IsNullOrWhiteSpace(e.NewTextValue))
                {
                    lvListsFriends.ItemsSource = listFriends.ItemsFriends;
                }
                else
                {
                    // string.Contains is ordinal and case-sensitive, so "an" matches "Juan" but
                    // not "ANA". Where returns a lazy sequence rather than an IList, so while a
                    // filter is active ItemsFriends_ItemAppearing gets null from its cast and
                    // never loads more.
                    lvListsFriends.ItemsSource = loadFriends.friends.Where(i => i.name.Contains(e.NewTextValue) || i.idUsuario.Contains(e.NewTextValue));

                }
                // Clears any pull-to-refresh spinner left running when the source is swapped.
                lvListsFriends.EndRefresh();
            }
            catch (Exception)
            {
                await DisplayAlert("Lo sentimos", "BELBENIX Se ha detenido la aplicación", "Aceptar");
            }
        }

        /// <summary>
        /// Pull-to-refresh only stops the spinner; no data is reloaded.
        /// </summary>
        private void ListsFriends_Refreshing(object sender, EventArgs e)
        {
          lvListsFriends.EndRefresh();
        }

        private void ListsFriends_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        /// <summary>
        /// Load-more trigger. When the row that appears is, by reference, the last element of the
        /// bound list, a loading popup covers a call to listFriends.loadListFriends and is then
        /// removed.
        /// </summary>
        private async void ListsFriends_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var myList = lvListsFriends.ItemsSource as System.Collections.IList;
            if (myList != null)
            {
                if (e.Item == myList[myList.Count - 1])
                {
                    await Navigation.PushPopupAsync(new TransparentLoading());                    
                    // Not awaited, so the popup stays up only while this call runs synchronously.
                    listFriends.loadListFriends();
                    await Navigation.PopPopupAsync();
                   
                }
            }
        }

        private async void ListsFriends_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
            if (e.SelectedItem != null)
            {
                // The list rows are bound to Friends items, whose email and name drive the checks
                // below.
                var listItem = e.SelectedItem as Friends;

                // Exact string comparison with the stored account e-mail; case differences are not
                // ignored here.
                if (listItem.email == email.ToString())
                {
                    await DisplayAlert("Atención", "No puedes seleccionar tu cuenta", "OK");
                    // Moves focus to the entry on the e-mail tab.
                    eEmail.Focus();
                }
                else if (listItem.name == InvitesSend.nameInvite1 ||
                         listItem.name == InvitesSend.nameInvite2 ||
                         listItem.name == InvitesSend.nameInvite3 ||
                         listItem.name == InvitesSend.nameInvite4 ||
                         listItem.name == InvitesSend.nameInvite5 ||
                         listItem.name == InvitesSend.nameInvite6 ||
                         listItem.name == InvitesSend.nameInvite7 ||
                         listItem.name == InvitesSend.nameInvite8 ||
                         listItem.name == InvitesSend.nameInvite9)
                {
                    // Duplicates are found by name across all nine slots, including the slot being
                    // filled, so a second friend who shares a name already in the list is refused.
                    // For example, if slot 4 holds "Luis", any other "Luis" is turned away.
                    await DisplayAlert("Atención", "No puedes invitar a"+listItem.name+" porque ya hay en lista, buscas otra", "Ok");
                }
                else
                {
                    // On "No" nothing is written and the page stays open for another pick.
                    var alert = await DisplayAlert("Invitar Jugador", "¿Estas seguro de invitar a "+listItem.name+"?","Si", "No"); //muestra un cartel de alerta
                    if (alert)
                    {
                        // At most one of these blocks matches. Each copies the friend's name and
                        // e-mail into the slot and sets its status to 2, the same value the e-mail
                        // tab writes.
                        if(inviteNumber == 1 )
                        {
                            InvitesSend.nameInvite1 = listItem.name;
                            InvitesSend.emailInvite1 = listItem.email;
                            InvitesSend.statusInvite1 = 2;
                        }
                        if(inviteNumber == 2 )
                        {
                            InvitesSend.nameInvite2 = listItem.name;
                            InvitesSend.emailInvite2 = listItem.email;
                            InvitesSend.statusInvite2 = 2;
                        }
                        if(inviteNumber == 3 )
                        {
                            InvitesSend.nameInvite3 = listItem.name;
                            InvitesSend.emailInvite3 = listItem.email;
                            InvitesSend.statusInvite3 = 2;
                        }
                        if(inviteNumber == 4 )
                        {
                            InvitesSend.nameInvite4 = listItem.name;
                            InvitesSend.emailInvite4 = listItem.email;
                            InvitesSend.statusInvite4 = 2;
                        }
                        if(inviteNumber == 5 )
                        {
                            InvitesSend.nameInvite5 = listItem.name;
                            InvitesSend.emailInvite5 = listItem.email;
                            InvitesSend.statusInvite5 = 2;
                        }
                        if(inviteNumber == 6 )
                        {
                            InvitesSend.nameInvite6 = listItem.name;
                            InvitesSend.emailInvite6 = listItem.email;
                            InvitesSend.statusInvite6 = 2;
                        }
                        if(inviteNumber == 7 )
                        {
                            InvitesSend.nameInvite7 = listItem.name;
                            InvitesSend.emailInvite7 = listItem.email;
                            InvitesSend.statusInvite7 = 2;
                        }
                        if(inviteNumber == 8 )
                        {
                            InvitesSend.nameInvite8 = listItem.name;
                            InvitesSend.emailInvite8 = listItem.email;
                            InvitesSend.statusInvite8 = 2;
                        }
                        if(inviteNumber == 9 )
                        {
                            InvitesSend.nameInvite9 = listItem.name;
                            InvitesSend.emailInvite9 = listItem.email;
                            InvitesSend.statusInvite9 = 2;
                        }

                        // Closes the page only after a confirmed pick, handing control back with
                        // the slot filled.
                        Navigation.PopModalAsync();
                    }
                }
                
                // Clears only the local reference; the selected item stays selected in the list.
                listItem = null;
            }
        }

		/// <summary>
		/// E-mail tab flow: validate the entry, lowercase it, refuse the user's own address, ask
		/// the server whether the account exists, refuse names already in a slot, then confirm and
		/// fill the slot. Exceptions remove the loading popup and show a retry-later alert.
		/// </summary>
		private async void SendEmail_Clicked(object sender, EventArgs e)
        {
            try
            {
            // The loading popup is shown first, and each normal branch below pops it before
            // ending.
            await Navigation.PushPopupAsync(new TransparentLoading());
            if (string.IsNullOrEmpty(eEmail.Text))
            {
                await DisplayAlert("Atención", "Debe de ingresar el correo", "OK");
                eEmail.Focus();
                await Navigation.PopPopupAsync();
                
            }
            else
            {
                string emailInvite = "";
                char[] a;
                a = eEmail.Text.ToCharArray();
                for (int i = 0; i < a.Length; i++)
                {
                    a[i] = Char.ToLower(a[i]);
                }
                emailInvite = new string(a);
                if (emailInvite == email.ToString())
                {
                    await DisplayAlert("Atención", "No puedes entrar", "OK");
                    eEmail.Focus();
                    await Navigation.PopPopupAsync();
                  
                }
                else
                {
                    Uri uri = new Uri(Settings.GROUP);
		      	    string result = string.Empty; 
                    // Form body with the lowercased address and a sendExisteEmail field, which the
                    // request sends with its own name as the value.
                    HttpContent content = new FormUrlEncodedContent(new[] 
		            { 
		  				new KeyValuePair<string, string>("email", emailInvite),
		  				new KeyValuePair<string, string>("sendExisteEmail", "sendExisteEmail")
		            });
		            // With the default completion option the whole body is buffered here, so a
		            // body over the 256000-byte cap throws into the outer catch.
		            HttpResponseMessage response = await client.PostAsync(uri, content);
		            
                    if(response.IsSuccessStatusCode)
                    {
                        // The content is already buffered by PostAsync, so this blocking read gets
                        // a finished result.
                        result = response.Content.ReadAsStringAsync().Result;
                        var mensajeUser = JsonConvert.DeserializeObject<UserInvite>(result);
                        // Only "0" counts as not registered; any other value in existe is taken as
                        // an existing account whose name is in mensajeUser.name.
                        if (mensajeUser.existe.Equals("0"))
                        {
                            await DisplayAlert("Disculpe", "Tu amigo(a) no esta registrado en BELBENIX, pero proximamente estamos trabajando de eso", "OK");
                            await Navigation.PopPopupAsync();
                        }
                        else
                        {
                            
                            // Same name-based duplicate rule as the friends tab, checked against
                            // the name the server returned.
                            if (InvitesSend.nameInvite1 == mensajeUser.name ||
                                InvitesSend.nameInvite2 == mensajeUser.name ||
                                InvitesSend.nameInvite3 == mensajeUser.name ||
                                InvitesSend.nameInvite4 == mensajeUser.name ||
                                InvitesSend.nameInvite5 == mensajeUser.name ||
                                InvitesSend.nameInvite6 == mensajeUser.name ||
                                InvitesSend.nameInvite7 == mensajeUser.name ||
                                InvitesSend.nameInvite8 == mensajeUser.name ||
                                InvitesSend.nameInvite9 == mensajeUser.name )
                            {
                                await DisplayAlert("Atención", "No se pueda, porque ya hay en la lista: " + mensajeUser.name+ ", asi que buscas otra", "OK");
                                await Navigation.PopPopupAsync();
                            }
                            else
                            {
                                bool alert = await DisplayAlert("Invitar Jugador", "¿Estas seguro de invitar a "+mensajeUser.name+"?","Si", "No");
                                // The popup is removed once the user answers, whether the answer
                                // is yes or no.
                                await Navigation.PopPopupAsync();
                                if(alert)
                                {
                                    // The slot gets the lowercased emailInvite that was looked up,
                                    // and each branch closes the modal itself.
                                    if(inviteNumber == 1 )
                                    {
                                        InvitesSend.nameInvite1 = mensajeUser.name;
                                        InvitesSend.emailInvite1 = emailInvite;
                                        InvitesSend.statusInvite1 = 2;
                                        await Navigation.PopModalAsync();
                                    }
                                    if(inviteNumber == 2 )
                                    {
                                        InvitesSend.nameInvite2 = mensajeUser.name;
                                        InvitesSend.emailInvite2 = emailInvite;
                                        InvitesSend.statusInvite2 = 2;
                                        await Navigation.PopModalAsync();
                                    }
                                    if(inviteNumber == 3 )
                                    {
                                        InvitesSend.nameInvite3 = mensajeUser.name;
                                        InvitesSend.emailInvite3 = emailInvite;
                                        InvitesSend.statusInvite3 = 2;
                     	                await Navigation.PopModalAsync();
                                    }
                                    if(inviteNumber == 4 )
                                    {
                                        InvitesSend.nameInvite4 = mensajeUser.name;
                                        InvitesSend.emailInvite4 = emailInvite;
                                        InvitesSend.statusInvite4 = 2;
                                        await Navigation.PopModalAsync();
                                    }
                                    if(inviteNumber == 5 )
                                    {
                                        InvitesSend.nameInvite5 = mensajeUser.name;
                                        InvitesSend.emailInvite5 = emailInvite;
                                        InvitesSend.statusInvite5 = 2;
                                        await Navigation.PopModalAsync();
                                    }
                                    if(inviteNumber == 6 )
                                    {
                                        InvitesSend.nameInvite6 = mensajeUser.name;
                                        InvitesSend.emailInvite6 = emailInvite;
                                        InvitesSend.statusInvite6 = 2;
                                        await Navigation.PopModalAsync();
                                    }
                                    if(inviteNumber == 7 )
                                    {
                                        InvitesSend.nameInvite7 = mensajeUser.name;
                                        InvitesSend.emailInvite7 = emailInvite;
                                        InvitesSend.statusInvite7 = 2;
                                        await Navigation.PopModalAsync();
                                    }
                                    if(inviteNumber == 8 )
                                    {
                                        InvitesSend.nameInvite8 = mensajeUser.name;
                                        InvitesSend.emailInvite8 = emailInvite;
                                        InvitesSend.statusInvite8 = 2;
                                        await Navigation.PopModalAsync();
                                    }
                                    if(inviteNumber == 9 )
                                    {
                                        InvitesSend.nameInvite9 = mensajeUser.name;
                                        InvitesSend.emailInvite9 = emailInvite;
                                        InvitesSend.statusInvite9 = 2;
                                        await Navigation.PopModalAsync();
                                    }
                                }
                            }
                            mensajeUser = null;
                        }
                    }
                    else
                    {
                        // Any non-success status code removes the popup and shows the generic
                        // retry-later alert.
                        await Navigation.PopPopupAsync();
                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                    }
                    emailInvite = null;
                }
            }
            }
            catch
            {
                try
                {
                    await Navigation.PopPopupAsync();
                }
                catch
                {
                }
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Only calls the base implementation, so layout behaves as in TabbedPage.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }
    }
}
