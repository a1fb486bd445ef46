/*
 * Shows the signed-in user's friend groups, fetched from a server, and lets the user create a new
 * group folder. The constructor reads the stored user id, wires the back button and the add-image
 * tap, and then starts the first load. LoadMyFriends posts that id to the friends endpoint and
 * binds the deserialized list to the list view. AddGroup prompts for a name, checks it, posts it
 * to the same endpoint, and reloads the list when the server replies 1. A row button opens
 * MyGroupFriends for the id carried in its CommandParameter.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Models;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class MyFriends : ContentPage
    {
        HttpClient clientMyFriends;
        HttpClient clientAddGroup;
        /// <summary>
        /// Signed-in user's id, set once in the constructor and sent as idUsuario by both requests.
        /// </summary>
        int id;
        public MyFriends()
        {
            InitializeComponent();

            // The stored property must exist, because the dictionary indexer throws for a missing
            // key and the page cannot be built.
            id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);

            btnGoBack.Clicked += (s, e) => Navigation.PopModalAsync();
            var tapAdd = new TapGestureRecognizer();
            tapAdd.Tapped += (s, e) => AddGroup();
            imgAdd.GestureRecognizers.Add(tapAdd);

            // The load is async void, so the constructor returns before data arrives and the
            // loader keeps spinning until LoadMyFriends ends.
            LoadMyFriends();
        }

        async void LoadMyFriends()
        {

            try
            {
                clientMyFriends = new HttpClient();
                // A response over 50000 bytes makes the request throw, which lands in the catch
                // block's alert.
                clientMyFriends.MaxResponseContentBufferSize = 50000;

                var uri = new Uri(Settings.MY_FRIENDS);

                string Jsonresult = string.Empty;

                // Both actions post to one endpoint, and the action key, sent with itself as the
                // value, tells the server which one is meant.
                var values = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("loadMyFriends", "loadMyFriends"), new KeyValuePair<string, string>("idUsuario", id.ToString()) });
                var responseString = await clientMyFriends.PostAsync(uri, values);

                // A non-success status leaves the list as it was and shows no alert, but still
                // hides the loader below.
                if (responseString.IsSuccessStatusCode)
                {
                    var jLoadMyFriends = Newtonsoft.Json.JsonConvert.DeserializeObject<belvivex.Models.LoadMyFriends>(responseString.Content.ReadAsStringAsync().Result);

                    lvMyFriends.ItemsSource = jLoadMyFriends.myFriends.ToList();
                }

                // The loader is hidden on both the success and failure paths, so the spinner never
                // stays after a load ends.
                loader.IsRunning = false;
                loader.IsVisible = false;
            }
            catch
            {
                loader.IsRunning = false;
                loader.IsVisible = false;
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        async void AddGroup()
        {
            try
            {
                var nameGroup = await Acr.UserDialogs.UserDialogs.Instance.PromptAsync(new Acr.UserDialogs.PromptConfig
                {
                    InputType = Acr.UserDialogs.InputType.Name,
                    MaxLength = 15,
                    IsCancellable = true,
                    Message = "¿Nombre para crear la carpeta de grupo?"
                });

                if (nameGroup.Ok)
                {
                    if (string.IsNullOrEmpty(nameGroup.Text))
                    {
                        await DisplayAlert("Atención", "Debe de ingresar el nombre de la carpeta de grupo", "OK");
                    }
                    else
                    {
                        // Names of three or fewer characters are refused, so "abc" fails and
                        // "abcd" passes; the prompt caps input at 15.
                        if (nameGroup.Text.Length <= 3)
                        {
                            await DisplayAlert("Atención", "Debe de ingresar 4 o mas cadenas", "OK");
                        }
                        else
                        {
                            string Nombre = nameGroup.Text;

                            clientAddGroup = new HttpClient();
                            clientAddGroup.MaxResponseContentBufferSize = 50000;

                            var uri = new Uri(Settings.MY_FRIENDS);

                            string Jsonresult = string.Empty;

                            var values = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("addGroup", "addGroup"), new KeyValuePair<string, string>("idUsuario", id.ToString()), new KeyValuePair<string, string>("nameGroup", Nombre) });
                            var responseString = await clientAddGroup.PostAsync(uri, values);

                            if (responseString.IsSuccessStatusCode)
                            {

                                // The body must be numeric text: "1" gives 1, while non-numeric or
                                // out-of-range text throws into the catch alert.
                                int add = Convert.ToInt16(responseString.Content.ReadAsStringAsync().Result);

                                if (add == 1)
                                {
                                    // The loader is shown again because LoadMyFriends hides it
                                    // when done; the reload is not awaited, so the toast appears
                                    // during loading.
                                    loader.IsRunning = true;
                                    loader.IsVisible = true;
                                    LoadMyFriends();

                                    if (Device.OS == TargetPlatform.iOS)
                                    {
                                        DependencyService.Get<IMessage>().LongAlert("¡Fue exito crea la carpeta de Grupo!");
                                    }
                                    else if (Device.OS == TargetPlatform.Android)
                                    {
                                        DependencyService.Get<IMessage>().LongAlert("¡Fue exito crea la carpeta de Grupo!");
                                    }
                                }
                                else
                                {
                                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                                }
                            }
                        }
                    }
                }

                nameGroup = null;
            }
            catch
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }

        }

        private async void BtnNext_Clicked(object sender, EventArgs e)
        {

            var mygroup = (Button)sender;
            // CommandParameter must hold a boxed int group id, or the unboxing cast throws.
            int itemSelected = (int)mygroup.CommandParameter;

            // On platforms other than iOS and Android, the tap does nothing.
            if (Device.OS == TargetPlatform.iOS)
            {
                await Navigation.PushModalAsync(new MyGroupFriends(itemSelected));
            }
            else if(Device.OS == TargetPlatform.Android)
            {
                await Navigation.PushModalAsync(new MyGroupFriends(itemSelected));
            }
        }
    }
}
