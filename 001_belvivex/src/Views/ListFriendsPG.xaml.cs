using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using belvivex.Models;
using Newtonsoft.Json;

namespace belvivex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListFriendsPG : ContentPage
    {
        /// <summary>
        /// Holds the parsed friend data used for search filtering; it is refilled from
        /// pruebaModel.result on every keystroke, while the unfiltered list comes from
        /// pruebaModel.Items instead.
        /// </summary>
        private LoadFriendsOfFacebook loadFriendsOfFacebook;
        private PruebaModel pruebaModel = new PruebaModel();

        public ListFriendsPG()
		{
            InitializeComponent();
            // Called without await because a constructor cannot await, so any alert it raises
            // appears after the page is built.
            loadListFriends();
        }

        public async void loadListFriends()
        {
            // The list is bound to the model's items before the status check, so it shows whatever
            // Items holds even when an alert follows.
            lvListsFriends.ItemsSource = pruebaModel.Items;

            // msj values 0 and 1 both show the same alert; any other value shows none.
            if(pruebaModel.msj == 0)
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
            else if(pruebaModel.msj == 1)
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        async void SearchFriends_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Parses again on each text change; a parse failure drops into the catch and shows
                // the alert instead of filtering.
                loadFriendsOfFacebook = JsonConvert.DeserializeObject<LoadFriendsOfFacebook>(pruebaModel.result);

                if (string.IsNullOrWhiteSpace(e.NewTextValue))
                {
                    lvListsFriends.ItemsSource = pruebaModel.Items;
                }
                else
                {
                    // Contains is case-sensitive, so typing "ana" does not match "Ana".
                    lvListsFriends.ItemsSource = loadFriendsOfFacebook.friends.Where(i => i.name.Contains(e.NewTextValue));
                }

                lvListsFriends.EndRefresh();
            }
            catch (Exception)
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        void ListsFriends_Refreshing(object sender, EventArgs e)
        {
            // Stops the pull-to-refresh spinner at once without reloading anything.
            lvListsFriends.EndRefresh();
        }

        void ListsFriends_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            
        }

        async void ListsFriends_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // While a search filter is active the source is a LINQ query rather than an IList, so
            // this cast yields null and loading more is skipped.
            var invites = lvListsFriends.ItemsSource as System.Collections.IList;
            if (invites != null && e.Item == invites[invites.Count - 1])
            {
                await Navigation.PushPopupAsync(new TransparentLoading());
                // Runs synchronously between push and pop, so the loading popup stays up only for
                // this call.
                pruebaModel.LoadListFriendsOfFacebook();
                await Navigation.PopPopupAsync();
            }
        }

        void ListsFriends_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                Friends item = e.SelectedItem as Friends;

                DisplayAlert("Tu selecciona", item.name, "OK");
            }
        }
    }
}
