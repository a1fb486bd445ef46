/*
 * Shows the details of one public invitation in a popup (pool name, reward, creator, coin cost and
 * which of seventeen jornadas are included) and lets the invited user accept or decline it. The
 * constructor copies its arguments into fields and fills the labels, and the two button handlers
 * later post those fields to Settings.PUBLIC as form data and branch on the numeric reply. Both
 * handlers share one HttpClient, created on the first click of either button. Navigation depends
 * on popup stack order: accepting first pushes a loading popup, so its later double pops remove
 * that loader and then this page.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class TransparentRIPublic : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// The ids are kept unchanged from the constructor so the click handlers can send them back
        /// to the server; idIPublico is the only value the decline request needs.
        /// </summary>
        int idIPublico;
        int idUsuario_crear;
        int idUsuario_invitado;
        int prize;
        int coins;
        int room;
        /// <summary>
        /// Each jornada flag only matters when it equals 1, which makes the matching label visible;
        /// all seventeen values are posted on accept whatever they hold.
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


        string namePools;
        string prizeS;
        string nameCreate;

        /// <summary>
        /// Both values are read from Application.Current.Properties once, at construction, and are
        /// later turned into text with ToString for the accept request.
        /// </summary>
        object nameUser, emailUser;
        /// <summary>
        /// Created lazily by whichever button is clicked first and then reused by both handlers.
        /// </summary>
        HttpClient clientRequest;
        public TransparentRIPublic(int idP, int idU_c, int idU_i, string nC, string nP, int p, string pS, int c, int r, int j1, int j2, int j3, int j4, int j5, int j6, int j7, int j8, int j9, int j10, int j11, int j12, int j13, int j14, int j15, int j16, int j17)
        {
            InitializeComponent();

            // Reading Properties with an indexer throws KeyNotFoundException if the key is absent,
            // so the stored name and email must exist before this popup is built.
            nameUser = Xamarin.Forms.Application.Current.Properties[Settings.NOMBRE_SHARED_PREF]; //controlador 

            emailUser = Xamarin.Forms.Application.Current.Properties[Settings.EMAIL_SHARED_PREF]; //controlador 

            // Going back closes only this popup and sends nothing to the server.
            btnGoBack.Clicked += (s, e) =>
            {

                Navigation.PopPopupAsync();

            };

            idIPublico = idP;
            idUsuario_crear = idU_c;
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

            lbNamePools.Text = namePools;
            // The label shows the text form prizeS, while the numeric prize is only sent in the
            // accept request.
            lbPrize.Text = "Recompensa: " + prizeS;
            lbNameCreate.Text = "Creador: " + nameCreate;
            lbCoins.Text = "Coins: " + coins;

            // The seventeen checks are independent, so any mix of jornadas can be shown; a value
            // of 0 or 2 leaves that label as the XAML defines it.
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

            // Handlers are attached after every field is assigned, so a click always sees the full
            // invitation data.
            btnYes.Clicked += BtnYes_Clicked;
            btnNo.Clicked += BtnNo_Clicked;

        }

        /// <summary>
        /// Accepts the invitation by posting every field plus the stored user name and email, then
        /// maps replies 1, 2 and 3 to distinct outcomes and treats anything else, a failed status
        /// or an exception as a generic error.
        /// </summary>
        private async void BtnYes_Clicked(object sender, EventArgs e)
        {

            // The loading popup sits above this page, which is why most branches below pop twice:
            // the first pop removes the loader, the second removes this page.
            await Navigation.PushPopupAsync(new TransparentLoading());

            // Create a New HttpClient object.       
            if (clientRequest == null)
            {
                // A response body larger than 256000 bytes makes PostAsync throw, which lands in
                // the catch block below.
                clientRequest = new HttpClient();

                // Setup the response...buffers...etc.   
                clientRequest.MaxResponseContentBufferSize = 256000;
            }

            try
            {

                //Response String a mostrar.
                string responseClient = string.Empty;

                // Setup the request...
                var uri = new Uri(Settings.PUBLIC);
                // The first pair uses the same text as key and value; the server tells the accept
                // request from the decline request by that key.
                var httpContent = new FormUrlEncodedContent(new[]
                {
                    //estos son los que se comopararan con la condicion en php y pues so datspost enviados de app aphp
                    new KeyValuePair<string, string>("RequestInviteAccept", "RequestInviteAccept"),
                    new KeyValuePair<string, string>("idIPublico", idIPublico.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    
                    new KeyValuePair<string, string>("nameUser", nameUser.ToString()),
                    new KeyValuePair<string, string>("emailUser", emailUser.ToString()),
                    new KeyValuePair<string, string>("namePools", namePools),
                    new KeyValuePair<string, string>("prize", prize.ToString()),

                    new KeyValuePair<string, string>("prizeS", prizeS), 
                    new KeyValuePair<string, string>("coins", coins.ToString()),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
                    new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
                    new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
                    new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
                    new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
                    new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
                    new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
                    new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
                    new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
                    new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
                    new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
                    new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
                    new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
                    new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
                    new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
                    new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
                    new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
                });

                //Mandamos la solicitud a PHP
                var responseMessage = await clientRequest.PostAsync(uri, httpContent);

                // Esta es la respuesta como tal StatusCode 200 ok
                if (responseMessage.IsSuccessStatusCode)
                {
                    //Obtenemos el resultado de php
                    responseClient = responseMessage.Content.ReadAsStringAsync().Result;


                    // Convert.ToInt16 allows surrounding whitespace, so a reply of "2\n" selects
                    // the second branch; a non-numeric reply such as "ok" throws FormatException
                    // and ends in the catch block's generic alert and double pop.
                    if (Convert.ToInt16(responseClient) == 1)
                    {
                        //para volver a la estructura inicial

                        await DisplayAlert("¡Lo sentimos!", "El creador ha eliminado la sala, buscas otra", "ok");

                        // Reply 1 closes both the loader and this page after the alert, returning
                        // to whatever was shown before the invitation.
                        await Navigation.PopPopupAsync();
                        await Navigation.PopPopupAsync();



                    }
                    else if (Convert.ToInt16(responseClient) == 2)
                    {
                        // Reply 2 is the success case: after both popups are closed, the top modal
                        // page is popped and the app's MainPage gets a new Detail rooted at
                        // HomePoolsPublic.
                        await Navigation.PopPopupAsync();
                        await Navigation.PopPopupAsync();
                        // The app and its MainPage are cast to App and MainPage; if either cast
                        // fails the exception is caught below.
                        var mainPage = Xamarin.Forms.Application.Current as App;
                        await Navigation.PopModalAsync();
                        ((MainPage)mainPage.MainPage).Detail = new NavigationPage(new HomePoolsPublic());
                    }
                    else if (Convert.ToInt16(responseClient) == 3)
                    {
                        // Reply 3 pops only the loader, so this invitation stays open and the user
                        // can still decline or go back.
                        await DisplayAlert("Disculpa", "No tienes coins", "Ok");
                        await Navigation.PopPopupAsync();
                        return;


                    }
                    else
                    {
                        // Any other number, for example 0 or 7, is treated as a server-side
                        // problem and closes both popups.
                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                        await Navigation.PopPopupAsync();
                        await Navigation.PopPopupAsync();

                    }
                }
                else
                {
                    // A non-success HTTP status gets the same message and double pop as an unknown
                    // reply.
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                    await Navigation.PopPopupAsync();
                    await Navigation.PopPopupAsync();

                }
                //VALUE = NULL
                responseClient = null;

            }
            catch
            {

                // Network errors, parse errors, the buffer limit and cast failures all end here,
                // closing the loader and this page.
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                await Navigation.PopPopupAsync();
                await Navigation.PopPopupAsync();




            }

        }

        /// <summary>
        /// Declines the invitation by posting only its id; no loading popup is pushed, so on
        /// failure this popup simply stays open behind the alert.
        /// </summary>
        private async void BtnNo_Clicked(object sender, EventArgs e)
        {
            // Create a New HttpClient object.       
            if (clientRequest == null)
            {
                clientRequest = new HttpClient();

                // Setup the response...buffers...etc.   
                clientRequest.MaxResponseContentBufferSize = 256000;
            }

            try
            {

                //Response String a mostrar.
                string responseClient = string.Empty;

                // Setup the request...
                var uri = new Uri(Settings.PUBLIC);
                // Only the request key and idIPublico are sent; the jornada flags and user data
                // are not needed to decline.
                var httpContent = new FormUrlEncodedContent(new[]
                {
                    //estos son los que se comopararan con la condicion en php y pues so datspost enviados de app aphp
                    new KeyValuePair<string, string>("RequestInviteNoAccept", "RequestInviteNoAccept"),
                    new KeyValuePair<string, string>("idIPublico", idIPublico.ToString())

                });

                //Mandamos la solicitud a PHP
                var responseMessage = await clientRequest.PostAsync(uri, httpContent);

                // Esta es la respuesta como tal StatusCode 200 ok
                if (responseMessage.IsSuccessStatusCode)
                {
                    //Obtenemos el resultado de php
                    responseClient = responseMessage.Content.ReadAsStringAsync().Result;


                    // Parsed with the same Convert.ToInt16 rules as the accept reply; only the
                    // value 1 counts as success.
                    if (Convert.ToInt16(responseClient) == 1)
                    {
                        //para volver a la estructura inicial
                        await Navigation.PopModalAsync();
                        // On success the top modal is closed first, then this popup, and a fresh
                        // RequestInvitePublic is opened as a modal.
                        await Navigation.PopPopupAsync();
                        await Navigation.PushModalAsync(new RequestInvitePublic());



                    }
                    else
                    {
                        // Any reply other than 1 shows the error and leaves every page in place,
                        // so the user can retry.
                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");

                    }
                }
                else
                {
                    // A failed status is handled the same way, without any navigation.
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");


                }
                //VALUE = NULL
                responseClient = null;

            }
            catch
            {

                // Exceptions, including a non-numeric reply, only show the alert and keep this
                // popup open.
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");




            }
        }

    }
}
