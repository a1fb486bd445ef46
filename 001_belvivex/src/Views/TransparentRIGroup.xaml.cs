/*
 * Shows an invitation to a group pool as a popup and lets the invited user accept or decline it.
 * The constructor copies its arguments into fields, fills the labels and reveals one label per
 * round whose flag is 1, then wires the two answer buttons. Accepting posts the invitation ids,
 * coins and room to Settings.GROUP and branches on the numeric code the server returns; declining
 * posts a smaller form to the same address. Both handlers share one HttpClient held in a field,
 * created by whichever button is tapped first.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class TransparentRIGroup : PopupPage
    {
        /// <summary>
        /// Id of the invitation record (constructor argument idP); both handlers send it as
        /// idInvitadoEU.
        /// </summary>
        int idInvitadoEU;
        /// <summary>
        /// Comes from idU_c and is sent only when accepting.
        /// </summary>
        int idUsuario_id;
        /// <summary>
        /// Comes from idU_i and is sent by both handlers under the key idUsuario, not under its own
        /// field name.
        /// </summary>
        int idUsuario_invitado;
        int prize;
        int coins;
        int room;
        /// <summary>
        /// Round flags j1 to j20; only the value 1 changes anything, making the matching lbJornadaN
        /// label visible.
        /// </summary>
        int jornada1;
        int jornada2;
        int jornada3;
        int jornada4;
        int jornada5;
        int jornada6;
        int jornada7;
        int jornada8;
        int jornada9;
        int jornada10;
        int jornada11;
        int jornada12;
        int jornada13;
        int jornada14;
        int jornada15;
        int jornada16;
        int jornada17;
        int jornada18;
        int jornada19;
        int jornada20;
        string namePools;
        string prizeS;
        string nameCreate;
        object nameUser;
        object emailUser;

        /// <summary>
        /// Stays null until the first button tap, then is reused by both handlers for every later
        /// request from this page.
        /// </summary>
        HttpClient clientRequest;

        public TransparentRIGroup(int idP, int idU_c, int idU_i, string nC, string nP, int p, string pS, int c, int r, int j1, int j2, int j3, int j4, int j5, int j6, int j7, int j8, int j9, int j10, int j11, int j12, int j13, int j14, int j15, int j16, int j17, int j18, int j19, int j20)
        {
            // Any exception here is swallowed by the empty catch, and every step after the failing
            // one is skipped.
            try
            {
                InitializeComponent();

                // The Properties indexer throws when the key is absent; the empty catch then
                // leaves the labels unfilled and btnYes and btnNo without handlers.
                nameUser = Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];
                emailUser = Application.Current.Properties[Settings.EMAIL_SHARED_PREF];

                //Boton para regresar
                btnGoBack.Clicked += (s, e) =>
                {
                    // The pop is not awaited, so the handler returns before the closing animation
                    // finishes.
                    Navigation.PopPopupAsync(true);
                };

                idInvitadoEU = idP;
                idUsuario_id = idU_c;
                idUsuario_invitado = idU_i;
                nameCreate = nC;
                namePools = nP;
                prize = p;
                prizeS = pS;
                coins = c;
                room = r;
                jornada1 = j1;
                jornada2 = j2;
                jornada3 = j3;
                jornada4 = j4;
                jornada5 = j5;
                jornada6 = j6;
                jornada7 = j7;
                jornada8 = j8;
                jornada9 = j9;
                jornada10 = j10;
                jornada11 = j11;
                jornada12 = j12;
                jornada13 = j13;
                jornada14 = j14;
                jornada15 = j15;
                jornada16 = j16;
                jornada17 = j17;
                jornada18 = j18;
                jornada19 = j19;
                jornada20 = j20;

                lbNamePools.Text = namePools;
                // The label shows the text form prizeS, not the integer prize.
                lbPrize.Text = "Recompensa: " + prizeS;
                lbNameCreate.Text = "Creador: " + nameCreate;
                lbCoins.Text = "Coins: " + coins;

                //////////////////////////////Validaciones de jornadas
                if (jornada1 == 1)
                {
                    // A flag of 1 shows the label; any other value, for example 0 or 2, leaves it
                    // at its XAML visibility.
                    lbJornada1.IsVisible = true;
                }

                if (jornada2 == 1)
                {
                    lbJornada2.IsVisible = true;
                }

                if (jornada3 == 1)
                {
                    lbJornada3.IsVisible = true;
                }

                if (jornada4 == 1)
                {
                    lbJornada4.IsVisible = true;
                }

                if (jornada5 == 1)
                {
                    lbJornada5.IsVisible = true;
                }

                if (jornada6 == 1)
                {
                    lbJornada6.IsVisible = true;
                }

                if (jornada7 == 1)
                {
                    lbJornada7.IsVisible = true;
                }

                if (jornada8 == 1)
                {
                    lbJornada8.IsVisible = true;
                }

                if (jornada9 == 1)
                {
                    lbJornada9.IsVisible = true;
                }

                if (jornada10 == 1)
                {
                    lbJornada10.IsVisible = true;
                }

                if (jornada11 == 1)
                {
                    lbJornada11.IsVisible = true;
                }

                if (jornada12 == 1)
                {
                    lbJornada12.IsVisible = true;
                }

                if (jornada13 == 1)
                {
                    lbJornada13.IsVisible = true;
                }

                if (jornada14 == 1)
                {
                    lbJornada14.IsVisible = true;
                }

                if (jornada15 == 1)
                {
                    lbJornada15.IsVisible = true;
                }

                if (jornada16 == 1)
                {
                    lbJornada16.IsVisible = true;
                }

                if (jornada17 == 1)
                {
                    lbJornada17.IsVisible = true;
                }

                if (jornada18 == 1)
                {
                    lbJornada18.IsVisible = true;
                }

                if (jornada19 == 1)
                {
                    lbJornada19.IsVisible = true;
                }

                if (jornada20 == 1)
                {
                    lbJornada20.IsVisible = true;
                }
                //////////////////////////////Terminan validaciones de jornadas
                //Creamos un evento de touch en el boton ACEPTAR
                btnYes.Clicked += BtnYes_Clicked;
                //Creamos un evento de touch en el boton CANCELAR
                btnNo.Clicked += BtnNo_Clicked;
            }
            catch
            {
            }
        }

        private async void BtnYes_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The loading popup goes on top first, so later in this handler the first
                // PopPopupAsync removes the loading popup and a second one removes this page.
                await Navigation.PushPopupAsync(new TransparentLoading());
                if (clientRequest == null)
                {
                    clientRequest = new HttpClient();
                    // A response body larger than 256000 bytes makes the request fail, which ends
                    // in the catch below.
                    clientRequest.MaxResponseContentBufferSize = 256000;
                }

                string estado = string.Empty;

                Uri uri = new Uri(Settings.GROUP);

                // The first pair has the same text as key and value, as the decline handler does
                // with its own name, so one address receives both kinds of request.
                var values = new[]
                {
                    new KeyValuePair<string, string>("RequestInviteAccept","RequestInviteAccept"),
                    new KeyValuePair<string, string>("idInvitadoEU", idInvitadoEU.ToString()),
                    new KeyValuePair<string, string>("idUsuario_id", idUsuario_id.ToString()),
                    new KeyValuePair<string, string>("idUsuario", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("coins", coins.ToString()),
                    new KeyValuePair<string, string>("room", room.ToString())
                };

                var content = new FormUrlEncodedContent(values);

                // The form is sent URL-encoded as the POST body.
                var response = await clientRequest.PostAsync(uri, content);

                if (response.IsSuccessStatusCode)
                {
                    // .Result blocks until the body is read; Convert.ToInt16 then throws on a body
                    // that is not a number, and the catch handles it.
                    estado = response.Content.ReadAsStringAsync().Result;

                    // Code 1: the room is gone; after the alert, two pops remove the loading popup
                    // and then this invitation.
                    if (Convert.ToInt16(estado) == 1)
                    {
                        await DisplayAlert("¡Lo sentimos!", "El creador ha eliminado la sala, buscas otra", "ok");
                        await Navigation.PopPopupAsync(true);
                        await Navigation.PopPopupAsync(true);
                    }
                    else if (Convert.ToInt16(estado) == 2)
                    {
                        // Code 2: both popups and the modal beneath them close, then MainPage's
                        // Detail is replaced by a new HomePoolsGroup page; the cast throws if the
                        // application's MainPage is not a MainPage.
                        await Navigation.PopPopupAsync(true);
                        await Navigation.PopPopupAsync(true);
                        await Navigation.PopModalAsync();
                        ((MainPage)(Application.Current as App).MainPage).Detail = new NavigationPage(new HomePoolsGroup()) { BarTextColor = Color.White };
                    }
                    else if (Convert.ToInt16(estado) == 3)
                    {
                        // Code 3: not enough coins; only the loading popup is removed, so this
                        // invitation stays on screen and can be answered again.
                        await DisplayAlert("Disculpa", "No tienes coins", "Ok");
                        await Navigation.PopPopupAsync(true);
                        return;
                    }
                    else
                    {
                        // Any other code removes only the loading popup and leaves this page open.
                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                        await Navigation.PopPopupAsync(true);
                    }
                }
                else
                {
                    // A non-success HTTP status is handled the same way as an unknown code.
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                    await Navigation.PopPopupAsync(true);
                }
                estado = null;
            }
            catch
            {
                // A failure after the loading popup was pushed removes it here; this invitation
                // remains open.
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                await Navigation.PopPopupAsync(true);
            }
        }

        private async void BtnNo_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Declining pushes no loading popup, so the pops below remove this page itself,
                // not a loading layer.
                if (clientRequest == null)
                {
                    clientRequest = new HttpClient();
                    clientRequest.MaxResponseContentBufferSize = 256000;
                }

                string estado = string.Empty;

                Uri uri = new Uri(Settings.GROUP);

                // Declining sends only the invitation and the invited user, with no coins or room.
                var values = new[]
                {
                    new KeyValuePair<string, string>("RequestInviteNoAccept","RequestInviteNoAccept"),
                    new KeyValuePair<string, string>("idInvitadoEU", idInvitadoEU.ToString()),
                    new KeyValuePair<string, string>("idUsuario", idUsuario_invitado.ToString())
                };

                var content = new FormUrlEncodedContent(values);

                var response = await clientRequest.PostAsync(uri, content);

                if (response.IsSuccessStatusCode)
                {
                    // Same parsing as in BtnYes_Clicked: a non-numeric body throws and reaches the
                    // catch.
                    estado = response.Content.ReadAsStringAsync().Result;

                    if (Convert.ToInt16(estado) == 1)
                    {
                        // Code 1: the modal beneath closes first, then this popup, and a new
                        // RequestInviteGroup modal opens in its place.
                        await Navigation.PopModalAsync();
                        await Navigation.PopPopupAsync(true);
                        await Navigation.PushModalAsync(new RequestInviteGroup());
                    }
                    else
                    {
                        // Any other code shows the alert and leaves every page where it was.
                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                    }
                }
                else
                {
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                }
            }
            catch
            {
                // Network or parsing failures only show the alert; nothing is popped, so the user
                // can tap again.
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }
    }
}
