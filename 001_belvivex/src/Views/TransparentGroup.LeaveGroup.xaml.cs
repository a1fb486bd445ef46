/*
 * Removes a user from a group room by posting a form to Settings.GROUP through the class's
 * clientRemoveRoom. A response body of "1" shows a notice, closes the page and replaces the main
 * page's Detail with a new HomePoolsGroup. Any other body, or a thrown exception, shows an error
 * alert.
 */
using System;

using Xamarin.Forms;
using System.Net.Http;
using System.Collections.Generic;
using belvivex.Controllers;
using Newtonsoft.Json;
using belvivex.Models;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransparentGroup : ContentPage
    {
        /// <summary>
        /// The method is async void, so callers cannot await it or observe failures, and every
        /// error is handled inside.
        /// </summary>
        public async void salirDelGrupo(int idU_c, int rm)
        {
            try{
                var uri = new Uri(Settings.GROUP);
                string strjorn = string.Empty;
                var values = new Dictionary<string, string>
                {
                   { "removeRoomClient", "removeRoomClient" },
                   { "idUsuario_invitado", idU_c.ToString() },
                { "room", rm.ToString() }
                };
                var content = new FormUrlEncodedContent(values);

                var r = await clientRemoveRoom.PostAsync(uri, content);

                // A non-success status skips both branches, so the user sees no message.
                if (r.IsSuccessStatusCode)
                {
                    var contenido = await r.Content.ReadAsStringAsync();
                    // The body must match "1" exactly, so surrounding whitespace falls to the
                    // error alert.
                    if (contenido.Equals("1"))
                    {
                        // Android closes a modal page and iOS pops the navigation stack. On any
                        // other platform neither runs, but Detail is still replaced.
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Ya saliste de grupo");
                            await Navigation.PopModalAsync();
                        }
                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Ya saliste de grupo");
                            await Navigation.PopAsync();
                        }
                        ((MainPage)(App.Current as App).MainPage).Detail = new NavigationPage(new HomePoolsGroup());
                    }
                    else
                    {
                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                    }

                }

            }
            catch
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }

        }
    }
}
