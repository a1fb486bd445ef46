/*
 * Lets the signed-in user pick friends from a searchable, paged list and invite them to a group
 * pool whose settings are held in the static CreatePPr members. The constructor reads the user's
 * id, name and email from the application properties, binds the list to a ListFriends instance and
 * wires the search bar, list and buttons. On send, the checked friends are built into a JSON array
 * and posted as a form together with the pool settings. When the server answers 1, friends with a
 * OneSignal id get a push notification and the modal page closes. A loading popup is pushed before
 * each slow step, and the alert and success paths pop it again.
 */
using belvivex.Controllers;
using belvivex.Models;
using Plugin.LocalNotifications;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Com.OneSignal;
using System.Net.Http.Headers;
using Plugin.Share;

namespace belvivex.Views
{
    public partial class CreatePoolsGroupFriends : ContentPage
    {
        int inviteNumber;
        ListFriends listFriends;
        /// <summary>
        /// Created on the first send and then reused for later sends from this page.
        /// </summary>
        HttpClient clientSendFriends;

        object user, email, name;
        /// <summary>
        /// id is the signed-in user's numeric id. It is checked against every selected friend and
        /// sent as the pool creator.
        /// </summary>
        int id, idUsuario_crear, prize, coins, room;
        string nameCreate, email2, namePools, prizeS;
        public CreatePoolsGroupFriends()
        {
            InitializeComponent();
            try
            {
                // A missing key makes the Properties indexer throw KeyNotFoundException, and the
                // catch turns that into a generic alert. Any handlers after the failing line are
                // then never attached.
                id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
                user = Application.Current.Properties[Settings.CUENTA_SHARED_PREF];
                name = Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];
                email = Application.Current.Properties[Settings.EMAIL_SHARED_PREF];

                listFriends = new ListFriends();
                // Binding has to happen before the events are wired, so the list already has a
                // source when the handlers first run.
                loadListFriends();

                sbFriends.TextChanged += SbFriends_TextChanged;
                lvListsFriends.Refreshing += LvListsFriends_Refreshing;
                lvListsFriends.ItemAppearing += LvListsFriends_ItemAppearing;
                btnSend.Clicked += BtnSend_Clicked;

                // Closes the page without sending anything.
                btnGoBack.Clicked += (s, e) =>
                {
                    Navigation.PopModalAsync();
                };
            }
            catch
            {
                DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }

        /// <summary>
        /// Binds the list to ItemsFriends first, then alerts when ListFriends reports msj == 1. On
        /// that error the list stays bound to whatever ItemsFriends holds.
        /// </summary>
        public async void loadListFriends()
        {
            lvListsFriends.ItemsSource = listFriends.ItemsFriends;
            if (listFriends.msj == 1)
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }

        private async void SbFriends_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // An empty or whitespace query restores the full source. That source is the one
                // the paging check in ItemAppearing can index as a list.
                if (string.IsNullOrWhiteSpace(e.NewTextValue))
                {
                    lvListsFriends.ItemsSource = listFriends.ItemsFriends;
                }
                else
                {
                    // Matches a case-sensitive substring of name or idUsuario, so "An" matches
                    // "Ana" but not "ana". The result is a lazy LINQ sequence, not an IList, so
                    // ItemAppearing finds no last item and no further pages load while a filter is
                    // active. An exception thrown during evaluation lands in the catch below.
                    lvListsFriends.ItemsSource = (IEnumerable)listFriends.loadFriends.friends.Where(i => i.name.Contains(e.NewTextValue) || i.idUsuario.Contains(e.NewTextValue));
                }
                lvListsFriends.EndRefresh();
            }
            catch (Exception)
            {
                await DisplayAlert("Lo sentimos", "VAXAL Se ha detenido la aplicación", "Aceptar");
            }
        }

        /// <summary>
        /// Pull-to-refresh only stops the spinner. Nothing is reloaded here.
        /// </summary>
        void LvListsFriends_Refreshing(object sender, EventArgs e)
        {
            lvListsFriends.EndRefresh();
        }


        private async void LvListsFriends_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var items = lvListsFriends.ItemsSource as IList;
            // Fires only when the row that just appeared is the last one in the bound list. That
            // is the trigger for fetching more friends.
            if (items != null && e.Item == items[items.Count - 1])
            {
                await Navigation.PushPopupAsync(new TransparentLoading());
                // Asks ListFriends to load more while the transparent loading popup blocks input.
                listFriends.loadListFriends();
                await Navigation.PopPopupAsync();
            }
        }

        /// <summary>
        /// Validates the selection, posts the pool and its invitees, and then notifies the invitees
        /// who can receive push messages.
        /// </summary>
        private async void BtnSend_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new TransparentLoading());
            // Shadows the inviteNumber field. It counts positions filled in the parallel arrays
            // below.
            int inviteNumber = 0;
            // A lazy query, so each Count() call and the foreach read the current IsChecked state
            // again.
            IEnumerable<Friends> select = listFriends.loadFriends.friends.Where(i => i.IsChecked);
            if (select.Count() == 0)
            {
                await DisplayAlert("Atención", "Necesitas seleciona a una o mas", "Ok");
                await Navigation.PopPopupAsync();
            }
            else
            {
                // Index of the last selected friend. It decides which JSON object gets no trailing
                // comma.
                int lengFriends = select.Count() - 1;
                var idS = new string[select.Count()];
                var nameS = new string[select.Count()];
                var emailS = new string[select.Count()];
                var playIdS = new string[select.Count()];
                foreach (Friends friends in select)
                {
                    // Selecting your own account aborts the whole send before any request is made.
                    if (Convert.ToInt32(friends.idUsuario) == id)
                    {
                        await DisplayAlert("Atención", "No puedes seleccionar tu cuenta", "Ok");
                        await Navigation.PopPopupAsync();
                        return;
                    }
                    else
                    {
                        idS[inviteNumber] = friends.idUsuario;
                        nameS[inviteNumber] = friends.name;
                        emailS[inviteNumber] = friends.email;
                        playIdS[inviteNumber] = friends.idOnesignal;
                        inviteNumber++;
                    }

                }
                int inviteNotifications = 0;
                var playId = new string[select.Count()];
                string list = "";
                // Builds one object per friend and separates them with commas. For two friends the
                // result is {"idUsuario":"7","name":"A","email":"a@x"},{"idUsuario":"9",...} with
                // no comma after the last one.
                for (int i = 0; i <= lengFriends; i++)
                {
                    if (i != lengFriends)
                    {

                        list += "{";
                        list += string.Format("\"idUsuario\":\"{0}\",\"name\":\"{1}\",\"email\":\"{2}\"", JsonText.Escape(idS[i]), JsonText.Escape(nameS[i]), JsonText.Escape(emailS[i]));
                        list += "},";
                    }
                    else
                    {
                        list += "{";
                        list += string.Format("\"idUsuario\":\"{0}\",\"name\":\"{1}\",\"email\":\"{2}\"", JsonText.Escape(idS[i]), JsonText.Escape(nameS[i]), JsonText.Escape(emailS[i]));
                        list += "}";
                    }
                    // Only friends with a OneSignal id are counted. playId keeps the same
                    // positions, so slots for friends without an id stay null.
                    if (playIdS[i] != null)
                    {
                        inviteNotifications++;
                        playId[i] = playIdS[i];
                    }
                }
                // Wraps the objects as {"sendFriends":[...]}, which is sent in the "friends" form
                // field.
                string sendFriends = "{\"sendFriends\":[" + list + "]}";
                if (clientSendFriends == null)
                {
                    clientSendFriends = new HttpClient();
                    // Limits buffered response bodies to 256000 bytes.
                    clientSendFriends.MaxResponseContentBufferSize = 256000;
                }
                var uri = new Uri(Settings.GROUP);

                // Sends the action flag, the creator's id, name and email, the pool name, prize,
                // coins and buy settings, and twenty jornada values taken from CreatePPr, plus the
                // invitee JSON.
                HttpContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
                    new KeyValuePair<string, string>("idUsuario_crear", id.ToString()),
                    new KeyValuePair<string, string>("nameCreate", name.ToString()),
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
                    new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
                    new KeyValuePair<string, string>("coinsPPr", CreatePPr.coinsPPr.ToString()),
                    new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
                    new KeyValuePair<string, string>("jornada1", CreatePPr.jornada1PPr.ToString()),
                    new KeyValuePair<string, string>("jornada2", CreatePPr.jornada2PPr.ToString()),
                    new KeyValuePair<string, string>("jornada3", CreatePPr.jornada3PPr.ToString()),
                    new KeyValuePair<string, string>("jornada4", CreatePPr.jornada4PPr.ToString()),
                    new KeyValuePair<string, string>("jornada5", CreatePPr.jornada5PPr.ToString()),
                    new KeyValuePair<string, string>("jornada6", CreatePPr.jornada6PPr.ToString()),
                    new KeyValuePair<string, string>("jornada7", CreatePPr.jornada7PPr.ToString()),
                    new KeyValuePair<string, string>("jornada8", CreatePPr.jornada8PPr.ToString()),
                    new KeyValuePair<string, string>("jornada9", CreatePPr.jornada9PPr.ToString()),
                    new KeyValuePair<string, string>("jornada10", CreatePPr.jornada10PPr.ToString()),
                    new KeyValuePair<string, string>("jornada11", CreatePPr.jornada11PPr.ToString()),
                    new KeyValuePair<string, string>("jornada12", CreatePPr.jornada12PPr.ToString()),
                    new KeyValuePair<string, string>("jornada13", CreatePPr.jornada13PPr.ToString()),
                    new KeyValuePair<string, string>("jornada14", CreatePPr.jornada14PPr.ToString()),
                    new KeyValuePair<string, string>("jornada15", CreatePPr.jornada15PPr.ToString()),
                    new KeyValuePair<string, string>("jornada16", CreatePPr.jornada16PPr.ToString()),
                    new KeyValuePair<string, string>("jornada17", CreatePPr.jornada17PPr.ToString()),
                    new KeyValuePair<string, string>("jornada18", CreatePPr.jornada18PPr.ToString()),
                    new KeyValuePair<string, string>("jornada19", CreatePPr.jornada19PPr.ToString()),
                    new KeyValuePair<string, string>("jornada20", CreatePPr.jornada20PPr.ToString()),
                    new KeyValuePair<string, string>("friends", sendFriends),
                });
                try
                {
                var result = await clientSendFriends.PostAsync(uri, content);
                if (result.IsSuccessStatusCode)
                {
                    // The body must parse as an integer equal to 1 to count as success. A
                    // non-numeric body throws and is handled by the catch below.
                    if (Convert.ToInt16(result.Content.ReadAsStringAsync().Result) == 1)
                    {
                        // Both Android and iOS show the same toast. Other platforms show none.
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Ha enviado la invitación a sus amigos correctamente.");
                        }
                        else if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Ha enviado la invitación a sus amigos correctamente.");
                        }
                        // Skips the push call entirely when no selected friend has a OneSignal id.
                        if (inviteNotifications > 0)
                        {
                            var notificationObj = new Dictionary<string, object>();
                            notificationObj["headings"] = new Dictionary<string, string>() { { "en", "Vaxal" } };
                            notificationObj["contents"] = new Dictionary<string, string>() { { "en", name + " te invitó a jugar Vaxal en grupal" } };
                            // Targets the collected player ids, copying the whole playId array
                            // including any null slots.
                            notificationObj["include_player_ids"] = new List<string>(playId);
                            OneSignal.Current.PostNotification(notificationObj);
                        }
                        await Navigation.PopPopupAsync();
                        // The loading popup is removed before the modal page closes, so the popup
                        // does not stay on top of the previous page.
                        await Navigation.PopModalAsync();
                        
                    }
                    else
                    {
                        // The server answered something other than 1. The page stays open so the
                        // user can try again.
                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                        await Navigation.PopPopupAsync();
                    }
                }
                else
                {
                    // A non-success HTTP status is handled the same way as a rejected request.
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                    await Navigation.PopPopupAsync();
                }
                }
                catch (Exception)
                {
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                    await Navigation.PopPopupAsync();
                }
                // Drops the references to the per-send arrays once the request has finished.
                idS = null;
                nameS = null;
                emailS = null;
                playIdS = null;
                playId = null;
            }
        }
    }
}
