/*
 * A popup that shows a pool-group invitation and lets the invited user accept or decline it. The
 * constructor copies its arguments into fields, fills the labels and reveals each jornada label
 * whose flag is 1. Both buttons post a form to Settings.GROUP with the invitation ids and room;
 * the two forms differ in the action key, and only the accept form adds "accept" set to 1. A reply
 * body of exactly "1" closes this popup and the modal page beneath it, then shows a new
 * HomePoolsGroup as the main page's detail; any other reply, or an exception, shows the same
 * apology alert.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using System.Net.Http;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransparentSolicitud : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Sent unchanged in both the accept and the decline forms.
        /// </summary>
        int idInvitadoEU;

        /// <summary>
        /// The creator and invited user ids, posted by both handlers but never shown.
        /// </summary>
        int idUsuario_crear;
        int idUsuario_invitado;

        /// <summary>
        /// Only displayed, never posted.
        /// </summary>
        int coins;

        int room;

        /// <summary>
        /// Flags for the seventeen jornada labels: 1 makes the matching label visible, and any
        /// other value leaves its visibility as the XAML set it.
        /// </summary>
        int jornada1, jornada2, jornada3, jornada4, jornada5, jornada6, jornada7, jornada8, jornada9;
        int jornada10, jornada11, jornada12, jornada13, jornada14, jornada15, jornada16, jornada17;

        string namePools;
        string prize;
        string nameCreate;

        /// <summary>
        /// Null until the first Yes or No press, then reused by both handlers for later presses on
        /// this popup.
        /// </summary>
        HttpClient clientSolicitud;

        public TransparentSolicitud(int idIEU, string nP, string pe, string nC, int idU_c, int idU_i, int c, int rm,
                                   int j1, int j2, int j3, int j4, int j5, int j6, int j7, int j8, int j9,
                                   int j10, int j11, int j12, int j13, int j14, int j15, int j16, int j17)

        {
            // Must run before the try block, because the handlers and label writes below use the
            // controls it creates.
            InitializeComponent();

            // The catch is empty, so an exception here silently skips every later step, such as
            // the remaining jornada labels.
            try
            {
                btnGoBack.Clicked += (s, e) =>
                {
                    // Closes the popup without posting anything; the task is not awaited.
                    Navigation.PopPopupAsync(true);
                };

                btnYes.Clicked += BtnYes_Clicked;
                btnNo.Clicked += BtnNo_Clicked;

                //Pintar datos
                idInvitadoEU = idIEU;
                namePools = nP;
                prize = pe;
                nameCreate = nC;

                idUsuario_crear = idU_c;
                idUsuario_invitado = idU_i;

                coins = c;

                room = rm;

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


                lbNamePools.Text = namePools;
                // The prize string is appended as given, so a null prize yields just "Recompensa:
                // ".
                lbPrize.Text = "Recompensa: "+prize;
                // The int is formatted in place, so 50 coins shows "Coins: 50".
                lbCoins.Text = "Coins: " + coins;
                lbNameCreate.Text = "Creador: " + nameCreate;

                // Each flag is checked on its own: with j1 = 1, j2 = 0 and j3 = 1, only lbJornada1
                // and lbJornada3 are made visible.
                if (jornada1 == 1)
                {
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
            }
            catch
            {

            }
        }

        /// <summary>
        /// Accepts the invitation by posting it, then returns the user to the group home page if
        /// the server answers "1".
        /// </summary>
        async void BtnYes_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (clientSolicitud == null)
                {
                    clientSolicitud = new HttpClient();
                    // A response body above 256000 bytes makes the post throw, which lands in the
                    // catch and shows the alert.
                    clientSolicitud.MaxResponseContentBufferSize = 256000;
                }

                var urlAddress = Settings.GROUP;
                // Read on every press; an empty or malformed address throws here and is caught.
                var URI = new Uri(@urlAddress);

                // The action key and its value are the same string, and "accept" = 1 is sent only
                // on this path.
                FormUrlEncodedContent postData = new FormUrlEncodedContent(new[]{
                    new KeyValuePair< string, string >( "solicitudAccept", "solicitudAccept"),
                    new KeyValuePair<string, string>("idInvitadoEU", idInvitadoEU.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("accept", "1"),
                });

                var ResultPOST = await clientSolicitud.PostAsync(URI, postData);

                // A non-success status skips both branches, so no alert appears and the popup
                // stays open.
                if (ResultPOST.IsSuccessStatusCode)
                {

                    // Blocks until the body string is read; PostAsync has already buffered the
                    // content by default.
                    String Respuesta = ResultPOST.Content.ReadAsStringAsync().Result;

                    // The comparison is exact, so a reply such as "1\n" or " 1" takes the alert
                    // branch.
                    if (Respuesta.Equals("1"))
                    {
                        // The popup is removed first so the following PopModalAsync pops the modal
                        // page under it before the detail page is replaced.
                        await Navigation.PopPopupAsync(true);
                        await Navigation.PopModalAsync();
                        ((MainPage)Application.Current.MainPage).Detail = new NavigationPage(new HomePoolsGroup());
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


        /// <summary>
        /// Declines the invitation through the same request and navigation flow as BtnYes_Clicked.
        /// </summary>
        async void BtnNo_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (clientSolicitud == null)
                {
                    clientSolicitud = new HttpClient();
                    clientSolicitud.MaxResponseContentBufferSize = 256000;
                }

                var urlAddress = Settings.GROUP;
                var URI = new Uri(@urlAddress);

                // Differs from the accept form only in the action key and the missing "accept"
                // field.
                FormUrlEncodedContent postData = new FormUrlEncodedContent(new[]{
                    new KeyValuePair< string, string >( "solicitudNoAccept", "solicitudNoAccept"),
                    new KeyValuePair<string, string>("idInvitadoEU", idInvitadoEU.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("room", room.ToString()),
                });

                var ResultPOST = await clientSolicitud.PostAsync(URI, postData);

                if (ResultPOST.IsSuccessStatusCode)
                {

                    String Respuesta = ResultPOST.Content.ReadAsStringAsync().Result;

                    // A reply of "1" returns to the group home page exactly as acceptance does.
                    if (Respuesta.Equals("1"))
                    {
                        await Navigation.PopPopupAsync(true);
                        await Navigation.PopModalAsync();
                        ((MainPage)Application.Current.MainPage).Detail = new NavigationPage(new HomePoolsGroup());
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



        /// <summary>
        /// Only forwards to the base class; no layout is adjusted here.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }
    }
}
