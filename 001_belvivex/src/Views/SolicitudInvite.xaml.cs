/*
 * Loads the pool invitations for the signed-in user and shows them in lvSolicitud. It posts the
 * user's stored id to the group endpoint and binds the deserialized list. Selecting a row clears
 * the selection and opens a popup built from that row's fields.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using belvivex.Models;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SolicitudInvite : ContentPage
    {
        HttpClient clientSolicitud;
        int id;
        
        public SolicitudInvite()
        {
            InitializeComponent();

            // The Properties indexer throws when the key is absent, so the id must be saved before
            // this page is created.
            id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);

            clientSolicitud = new HttpClient();
            clientSolicitud.MaxResponseContentBufferSize = 256000;
            
            // Not awaited: the constructor returns at once, and the list stays empty until the
            // response is bound.
            loadSolicitudInvite();

            btnGoBack.Clicked += (s, e) =>
            {
                Navigation.PopModalAsync();
            };
        }

        private async void loadSolicitudInvite()
        {
            try
            {
                string result = string.Empty;
                Uri geturl = new Uri(Settings.GROUP);
                // The server reads the "solicitudInvite" field as the action name and the invited
                // user's id as its argument.
                var contentLoadSolicitud = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("solicitudInvite", "solicitudInvite"),
                    new KeyValuePair<string, string>("idUsuario_invitado", this.id.ToString())
                });
                HttpResponseMessage responseLoadSolicitud = await clientSolicitud.PostAsync(geturl, contentLoadSolicitud);
                // A non-success status skips binding, and any exception shows an alert, so on
                // failure the list stays empty.
                if (responseLoadSolicitud.IsSuccessStatusCode)
                {
                    var datos = JsonConvert.DeserializeObject<LoadSolicitud>(responseLoadSolicitud.Content.ReadAsStringAsync().Result);

                    lvSolicitud.ItemsSource = datos.solicitud;
                }
            }
            catch
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        async void LvSolicitud_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if(e.SelectedItem != null)
            {
                // Clearing the selection lets the same row be tapped again; that reset fires this
                // handler with null, which the check above ignores.
                this.lvSolicitud.SelectedItem = null;

                var data = e.SelectedItem as Solicitud;
                // The second argument, true, animates the popup.
                await Navigation.PushPopupAsync(new TransparentSolicitud(data.idInvitadoEU, data.namePools, data.prize, data.nameCreate, data.idUsuario_crear, data.idUsuario_invitado, data.coins, data.room, data.jornada1, data.jornada2, data.jornada3, data.jornada4, data.jornada5, data.jornada6, data.jornada7, data.jornada8, data.jornada9, data.jornada10, data.jornada11, data.jornada12, data.jornada13, data.jornada14, data.jornada15, data.jornada16, data.jornada17), true);
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }
    }
}
