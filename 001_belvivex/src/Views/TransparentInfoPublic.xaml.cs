/*
 * Shows a popup with the details of a public pool and lets the signed-in user buy into it. The
 * constructor reads the user's id, name and email from the application properties, fills the
 * labels, stores every argument in fields, and then starts a request for how many people have
 * joined. The buy button posts the user's identity and all stored fields to the same endpoint,
 * `Settings.PUBLIC`. It reads the numeric reply to pick a message and decide which popups to
 * close. Both requests are form-encoded POSTs, and the first field names the server action.
 */
using System;
using System.Collections.Generic;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransparentInfoPublic : PopupPage
    {     
        /// <summary>
        /// Current user's id, read from the application properties in the constructor and sent as
        /// idUsuario when buying.
        /// </summary>
        int id;
        /// <summary>
        /// Constructor arguments are kept here so BtnBuy_Clicked can send them back unchanged;
        /// idUsuario_crear and room also key the people-count request.
        /// </summary>
        int idUsuario_crear, prize, coins, room, jornada1, jornada2, jornada3, jornada4, jornada5, jornada6, jornada7, jornada8, jornada9, jornada10, jornada11, jornada12, jornada13, jornada14, jornada15, jornada16, jornada17;
        string emailCreate, nameCreate, namePools, prizeS;
        /// <summary>
        /// Kept as plain objects and turned into strings only when the buy request is built, so a
        /// null stored value throws there and ends in that handler's catch.
        /// </summary>
        object myName, myEmail;

        public TransparentInfoPublic(int idU_c, string eC, string nC, string nP, int p, string pS, int c, int r,
            int j1, int j2, int j3, int j4, int j5, int j6, int j7, int j8, int j9, int j10, int j11, int j12, int j13, int j14, int j15, int j16, int j17)
        {
            InitializeComponent();
            try
            {
                // If any of these three property keys is absent, the dictionary indexer throws and
                // the empty catch skips the rest of the constructor: no button handlers, no
                // labels, no stored fields and no count request.
                id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
                myName = Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];
                myEmail = Application.Current.Properties[Settings.EMAIL_SHARED_PREF];

                // Closes this popup; the task returned by PopPopupAsync is not awaited.
                btnNo.Clicked += (sender, ee) => Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Navigation);
                btnBuy.Clicked += BtnBuy_Clicked;

                lbNameCreate.Text = nC;
                lbPrizeS.Text = pS;
                lbCoins.Text = c.ToString();
                // Each round label is made visible only when its value is nonzero; a zero leaves
                // the visibility set in XAML.
                if (j1 != 0) { lbJ1.IsVisible = true; }
                if (j2 != 0) { lbJ2.IsVisible = true; }
                if (j3 != 0) { lbJ3.IsVisible = true; }
                if (j4 != 0) { lbJ4.IsVisible = true; }
                if (j5 != 0) { lbJ5.IsVisible = true; }
                if (j6 != 0) { lbJ6.IsVisible = true; }
                if (j7 != 0) { lbJ7.IsVisible = true; }
                if (j8 != 0) { lbJ8.IsVisible = true; }
                if (j9 != 0) { lbJ9.IsVisible = true; }
                if (j10 != 0) { lbJ10.IsVisible = true; }
                if (j11 != 0) { lbJ11.IsVisible = true; }
                if (j12 != 0) { lbJ12.IsVisible = true; }
                if (j13 != 0) { lbJ13.IsVisible = true; }
                if (j14 != 0) { lbJ14.IsVisible = true; }
                if (j15 != 0) { lbJ15.IsVisible = true; }
                if (j16 != 0) { lbJ16.IsVisible = true; }
                if (j17 != 0) { lbJ17.IsVisible = true; }

                // The fields must be assigned before LoadHowManyPeople runs, because that method
                // reads idUsuario_crear and room.
                this.idUsuario_crear = idU_c;
                this.emailCreate = eC;
                this.nameCreate = nC;
                this.namePools = nP;
                this.prize = p;
                this.prizeS = pS;
                this.coins = c;
                this.room = r;
                this.jornada1 = j1;
                this.jornada2 = j2;
                this.jornada3 = j3;
                this.jornada4 = j4;
                this.jornada5 = j5;
                this.jornada6 = j6;
                this.jornada7 = j7;
                this.jornada8 = j8;
                this.jornada9 = j9;
                this.jornada10 = j10;
                this.jornada11 = j11;
                this.jornada12 = j12;
                this.jornada13 = j13;
                this.jornada14 = j14;
                this.jornada15 = j15;
                this.jornada16 = j16;
                this.jornada17 = j17;

                // Runs without being awaited, so the constructor returns before the count arrives;
                // errors are handled inside the method.
                LoadHowManyPeople();
            }
            catch { }
        }

        /// <summary>
        /// Asks the server for the participant count of this creator and room and shows the raw
        /// reply body on btnPeople. Any failure, including a non-success status, only shows an
        /// alert.
        /// </summary>
        async void LoadHowManyPeople() {
            try
            {
                var httpClient = new System.Net.Http.HttpClient();
                var uri = new Uri(Settings.PUBLIC);

                var response = string.Empty;

                var parameters = new List<KeyValuePair<string, string>> {
                                new KeyValuePair<string, string> ("loadHowManyPeople", "loadHowManyPeople"),
                                new KeyValuePair<string, string> ("idUsuario_crear",idUsuario_crear.ToString()),
                                new KeyValuePair<string, string> ("room", room.ToString()),
                            };
                var content = new System.Net.Http.FormUrlEncodedContent(parameters);
                var responseFromServer = await httpClient.PostAsync(uri, content);

                if (responseFromServer.IsSuccessStatusCode)
                {
                    response = responseFromServer.Content.ReadAsStringAsync().Result;
                    // The body is shown as sent by the server, without parsing; for example, a
                    // reply of "12" shows "Personas: 12".
                    btnPeople.Text = "Personas: " + response;
                }
                else
                {
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                }
            }
            catch
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Shows a loading popup, then sends the purchase request. The number of pops that follow
        /// decides which popups close: one pop removes only the loading popup, and a second pop
        /// also closes this page.
        /// </summary>
        async void BtnBuy_Clicked(object sender, EventArgs e)
        {
            // Pushed before the request so the user cannot act while it runs; every exit path
            // below pops at least once to remove it.
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, new TransparentLoading());
            try
            {
                var httpClient = new System.Net.Http.HttpClient();
                // Replies larger than 50000 bytes make the read fail, which sends control to the
                // catch block.
                httpClient.MaxResponseContentBufferSize = 50000;
                var uri = new Uri(Settings.PUBLIC);

                var response = string.Empty;

                var parameters = new List<KeyValuePair<string, string>> {
                                new KeyValuePair<string, string> ("buyPoolsPublic","buyPoolsPublic"),
                                new KeyValuePair<string, string> ("idUsuario",id.ToString()),
                                new KeyValuePair<string, string> ("myName",myName.ToString()),
                                new KeyValuePair<string, string> ("myEmail",myEmail.ToString()),
                                new KeyValuePair<string, string> ("idUsuario_crear",idUsuario_crear.ToString()),
                                new KeyValuePair<string, string> ("namePools",namePools),
                                new KeyValuePair<string, string> ("prize", prize.ToString()),
                                new KeyValuePair<string, string> ("prizeS", prizeS),
                                new KeyValuePair<string, string> ("coins", coins.ToString()),
                                new KeyValuePair<string, string> ("room", room.ToString()),
                                new KeyValuePair<string, string> ("jornada1", jornada1.ToString()),
                                new KeyValuePair<string, string> ("jornada2", jornada2.ToString()),
                                new KeyValuePair<string, string> ("jornada3", jornada3.ToString()),
                                new KeyValuePair<string, string> ("jornada4", jornada4.ToString()),
                                new KeyValuePair<string, string> ("jornada5", jornada5.ToString()),
                                new KeyValuePair<string, string> ("jornada6", jornada6.ToString()),
                                new KeyValuePair<string, string> ("jornada7", jornada7.ToString()),
                                new KeyValuePair<string, string> ("jornada8", jornada8.ToString()),
                                new KeyValuePair<string, string> ("jornada9", jornada9.ToString()),
                                new KeyValuePair<string, string> ("jornada10", jornada10.ToString()),
                                new KeyValuePair<string, string> ("jornada11", jornada11.ToString()),
                                new KeyValuePair<string, string> ("jornada12", jornada12.ToString()),
                                new KeyValuePair<string, string> ("jornada13", jornada13.ToString()),
                                new KeyValuePair<string, string> ("jornada14", jornada14.ToString()),
                                new KeyValuePair<string, string> ("jornada15", jornada15.ToString()),
                                new KeyValuePair<string, string> ("jornada16", jornada16.ToString()),
                                new KeyValuePair<string, string> ("jornada17", jornada17.ToString())
                            };
                var content = new System.Net.Http.FormUrlEncodedContent(parameters);
                var responseFromServer = await httpClient.PostAsync(uri, content);

                if (responseFromServer.IsSuccessStatusCode)
                {
                    response = responseFromServer.Content.ReadAsStringAsync().Result;
                    // The reply must parse as a 16-bit integer; non-numeric text throws
                    // FormatException and ends in the catch. A number other than 0, 1 or 2 matches
                    // no branch and falls through to the single pop after the if block.
                    if (Convert.ToInt16(response) == 0)
                    {
                        await DisplayAlert("Disculpa", "No tienes coins", "Ok");
                        // Removes only the loading popup and returns, so this page stays open
                        // after the "no coins" message.
                        await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Navigation);
                        return;
                    }
                    else if (Convert.ToInt16(response) == 1)
                    {
                        await DisplayAlert("Disculpa", "Ya tienes de esto, esta en tu publico", "Ok");
                        // As with reply 0, only the loading popup is removed and this page stays
                        // open.
                        await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Navigation);
                        return;
                    }
                    else if (Convert.ToInt16(response) == 2)
                    {
                        // DisplayAlert returns true for "Ir a mi publico" and false for the other
                        // button.
                        var answer = await DisplayAlert("¡Exito!", "Has comprado la quiniela de publico, buena suerte", "Ir a mi publico", "Sigues a buscar publico");
                        if (answer)
                        {
                            // First pop removes the loading popup. This branch has no return, so
                            // the pop after the if block then closes this page as well.
                            await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Navigation);
                            // The flag is set before the new page is built, so it is already true
                            // when TPPoolsPublic is constructed.
                            belvivex.Models.GoHomePoolsPublic.goHPP = true;
                            (App.Current.MainPage as MainPage).Detail = new NavigationPage(new TPPoolsPublic())
                            {
                                BarTextColor = Color.White
                            };
                        }
                        else {
                            // Removes the loading popup; the later pop then closes this page. For
                            // reply "2" with either choice, both popups end up closed.
                            await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Navigation);
                        }
                    }
                }
                else
                {
                    // A non-success status reaches only the single pop below, so this page stays
                    // open behind the alert.
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                }
                // Reached after replies 2 or unmatched numbers and after a failed status, but not
                // after replies 0 or 1, which return early.
                await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Navigation);
            }
            catch
            {
                // Catches network errors, oversized or unparsable replies, and a main page that is
                // not a MainPage, because the `as` cast then yields null.
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                // Pops once, which removes the loading popup if it is still on top.
                await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Navigation);
            }
        }
    }
}
