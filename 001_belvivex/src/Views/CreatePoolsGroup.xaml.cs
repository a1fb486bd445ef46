/*
 * Lets the user set up a group pool's name, prize split and coin stake, then asks the server
 * whether their balance covers it before moving to the next page. Tapping one of three images
 * picks a one-, two- or three-winner split and clears the other two. The stake is changed by the
 * plus and minus buttons or by typing, and is clamped and rounded when the field loses focus. The
 * accepted values go into static CreatePPr fields, which the next page, CreatePoolsGroupSJ, can
 * read.
 */
using belvivex.Controllers;
using belvivex.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreatePoolsGroup : ContentPage
    {
        /// <summary>
        /// Created per Continue press and used for the balance request.
        /// </summary>
        HttpClient clientCoins;
        int id;
        /// <summary>
        /// Balance returned by the server, parsed from the response body.
        /// </summary>
        int coins;
        /// <summary>
        /// Stake plus CreatePPr.buyPPr, the amount the balance must cover.
        /// </summary>
        int totalCoins;
        /// <summary>
        /// Locally stored balance, used only for the "Tienes" label; the real check uses the server
        /// value.
        /// </summary>
        int coinsUser;
        /// <summary>
        /// Chosen split: 0 means none, while 1, 2 or 3 is the number of winners and the index of
        /// the selected image.
        /// </summary>
        int numPrize;
        /// <summary>
        /// Stake in coins, kept between 100 and 1000 by the buttons and the unfocus handler.
        /// </summary>
        int howManyCoins;
        string prizeS;
        /// <summary>
        /// Selection flags, one per prize image; at most one is true after any tap.
        /// </summary>
        bool bImgW1;
        bool bImgW2;
        bool bImgW3;

        public CreatePoolsGroup()
        {
            InitializeComponent();
            id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
            LoadPrize();
            // Starts from the stake saved earlier, so returning to this page keeps the previous
            // amount.
            howManyCoins = CreatePPr.coinsPPr;
            // Each time the page is built, all twenty round selections held in CreatePPr are
            // cleared, so the rounds are chosen again after this page.
            CreatePPr.jornada1PPr = 0;
            CreatePPr.jornada2PPr = 0;
            CreatePPr.jornada3PPr = 0;
            CreatePPr.jornada4PPr = 0;
            CreatePPr.jornada5PPr = 0;
            CreatePPr.jornada6PPr = 0;
            CreatePPr.jornada7PPr = 0;
            CreatePPr.jornada8PPr = 0;
            CreatePPr.jornada9PPr = 0;
            CreatePPr.jornada10PPr = 0;
            CreatePPr.jornada11PPr = 0;
            CreatePPr.jornada12PPr = 0;
            CreatePPr.jornada13PPr = 0;
            CreatePPr.jornada14PPr = 0;
            CreatePPr.jornada15PPr = 0;
            CreatePPr.jornada16PPr = 0;
            CreatePPr.jornada17PPr = 0;
            CreatePPr.jornada18PPr = 0;
            CreatePPr.jornada19PPr = 0;
            CreatePPr.jornada20PPr = 0;

            // namePPr is filled only when Continue succeeds, so a non-empty value means the form
            // is being reopened and its name and stake are restored.
            if (CreatePPr.namePPr != "") {
                ePools.Text = CreatePPr.namePPr;
                lbCoins.Text = CreatePPr.coinsPPr.ToString();
            }
            coinsUser = Convert.ToInt32(Application.Current.Properties[Settings.COINS_SHARED_PREF]);
            lbCoins.Unfocused += LbCoins_Unfocused;

            lbCoinsUser.Text = "Tienes "+coinsUser+"Kini";

            // Steps down by 10; going from 110 to 100 disables minus, and any value up to 1000
            // enables plus again.
            btnMinus.Clicked += delegate {
                howManyCoins -= 10;
                lbCoins.Text = howManyCoins.ToString();
                
                if (howManyCoins == 100)
                {
                    if (btnMinus.IsEnabled)
                    {
                        btnMinus.IsEnabled = false;
                    }
                }
                    
                if (howManyCoins <= 1000)
                {
                    if (!btnPlus.IsEnabled)
                    {
                        btnPlus.IsEnabled = true;
                    }
                }
            };

            // Steps up by 10; going from 990 to 1000 disables plus, and any value of 100 or more
            // enables minus.
            btnPlus.Clicked += delegate {
                howManyCoins += 10;
                lbCoins.Text = howManyCoins.ToString();

                if (howManyCoins >= 100)
                {
                    if (!btnMinus.IsEnabled)
                    {
                        btnMinus.IsEnabled = true;
                    }
                }
                if (howManyCoins >= 1000)
                {
                    if (btnPlus.IsEnabled)
                    {
                        btnPlus.IsEnabled = false;
                    }
                }
            };

            btnGoBack.Clicked += (s, e) => Navigation.PopModalAsync();
        }

        /// <summary>
        /// Attaches one tap handler per prize image. Tapping an unselected image selects it, dims
        /// it to 0.8 opacity and deselects the other two; tapping the selected image again clears
        /// it and resets numPrize to 0.
        /// </summary>
        void LoadPrize() {
            TapGestureRecognizer imgW1T = new TapGestureRecognizer();
            imgW1T.Tapped += (sender, e) => {
                if (!bImgW1)
                {
                    numPrize = 1;
                    // Display text for the split, stored in CreatePPr.prizeSPPr on success.
                    prizeS = "1er = 100%";
                    imgW1.Opacity = 0.8;
                    bImgW1 = true;

                    imgW2.Opacity = 1;
                    bImgW2 = false;

                    bImgW3 = false;
                    imgW3.Opacity = 1;
                }
                else
                {
                    numPrize = 0;
                    imgW1.Opacity = 1;
                    bImgW1 = false;
                }

            };
            imgW1.GestureRecognizers.Add(imgW1T);
            

            TapGestureRecognizer imgW2T = new TapGestureRecognizer();
            imgW2T.Tapped += (sender, e) => {
                if (!bImgW2)
                {
                    numPrize = 2;
                    prizeS = "1er = 80% y 2do = 20%";
                    imgW2.Opacity = 0.8;
                    bImgW2 = true;

                    imgW1.Opacity = 1;
                    bImgW1 = false;

                    imgW3.Opacity = 1;
                    bImgW3 = false;
                }
                else
                {
                    numPrize = 0;
                    imgW2.Opacity = 1;
                    bImgW2 = false;
                }
            };
            imgW2.GestureRecognizers.Add(imgW2T);
            

            TapGestureRecognizer imgW3T = new TapGestureRecognizer();
            imgW3T.Tapped += (sender, e) =>
            {
                if (!bImgW3)
                {
                    numPrize = 3;
                    prizeS = "1er = 60%, 2do = 30% y 3ro = 10%";
                    imgW3.Opacity = 0.8;
                    bImgW3 = true;

                    imgW1.Opacity = 1;
                    bImgW1 = false;

                    imgW2.Opacity = 1;
                    bImgW2 = false;
                }
                else {
                    numPrize = 0;
                    imgW3.Opacity = 1;
                    bImgW3 = false;
                }
                
            };
            imgW3.GestureRecognizers.Add(imgW3T);
        }

        /// <summary>
        /// Checks the form in order: name present, prize chosen, and name length between 4 and 20
        /// characters (3 is rejected, 21 is rejected). Only after all checks pass does it query the
        /// server.
        /// </summary>
        private async void btnNext_Clicked(object sender, EventArgs e)
        {
            bool failed = false;
            try
            {
                if (string.IsNullOrEmpty(ePools.Text))
                {
                    await this.DisplayAlert("Atención", "Debe de ingresar el nombre de quiniela", "Aceptar");
                    ePools.Focus();
                }
                else if (numPrize == 0)
                {
                    await this.DisplayAlert("Atención", "Debe de ingresar recompensa", "Ok");
                }
                else if (ePools.Text.Length <= 3)
                {
                    await this.DisplayAlert("Atención", "No se pueda 4 minimos y tienes que escribir 4 mas de las palabras", "Ok");
                    ePools.Focus();
                }
                else if (ePools.Text.Length >= 21)
                {
                    await this.DisplayAlert("Atención", "No se pueda 15 mas de las pablaras y es 15 maximo de las palabras", "Ok");
                    ePools.Focus();
                }
                else if (numPrize == 1 || numPrize == 2 || numPrize == 3)
                {
                    bool error = false;
                    try
                    {
                        // The loading popup must be dismissed on every path below, which is why
                        // each branch and the catch call PopPopupAsync.
                        await Navigation.PushPopupAsync(new TransparentLoading());

                        clientCoins = new HttpClient();
                        // Responses larger than 50000 bytes make the request throw, which leads to
                        // the error alert.
                        clientCoins.MaxResponseContentBufferSize = 50000;
                        Uri uri = new Uri(Settings.GROUP);
                        // Form-encoded body with the user id and a thereAreCoins flag; the reply
                        // is read as a plain integer balance.
                        HttpContent content = new FormUrlEncodedContent(new[]
                        {
                            new KeyValuePair<string, string>("idUsuario", id.ToString()),
                            new KeyValuePair<string, string>("thereAreCoins", "thereAreCoins")
                        });
                        string s = (await clientCoins.PostAsync(uri, content)).Content.ReadAsStringAsync().Result;
                        // A non-numeric reply throws here and ends in the error alert.
                        coins = Convert.ToInt32(s);
                        // Example: a stake of 150 with buyPPr of 50 gives 200, so a balance of 180
                        // shows "No tienes coins".
                        totalCoins = howManyCoins + CreatePPr.buyPPr;
                        
                        if (coins >= totalCoins)
                        {
                            // Saved only on success; this also makes the constructor restore these
                            // values if the page is opened again.
                            CreatePPr.namePPr = ePools.Text;
                            CreatePPr.prizePPr = numPrize.ToString();
                            CreatePPr.prizeSPPr = prizeS;
                            CreatePPr.coinsPPr = howManyCoins;
                            CreatePPr.totalCoinsPPr = totalCoins;
                            await Navigation.PopPopupAsync();

                            // Closes this modal and opens the round selection page in its place.
                            Navigation.PopModalAsync();
                            Navigation.PushModalAsync(new CreatePoolsGroupSJ());
                        }
                        else {
                            await this.DisplayAlert("Disculpa", "No tienes coins", "Ok");
                            await Navigation.PopPopupAsync();
                        }
                    }
                    catch (Exception)
                    {
                        error = true;
                    }
                    if (error)
                    {
                        await this.DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                        await Navigation.PopPopupAsync();
                    }
                }
                else {
                    await this.DisplayAlert("Atención", "Debe de ingresar seleccion de recompensa", "Ok");
                }
            }
            catch (Exception)
            {
                failed = true;
            }
            if (failed)
            {
                await this.DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                await Navigation.PopPopupAsync();
            }
        }

        /// <summary>
        /// Closes this modal page, the same action as btnGoBack.
        /// </summary>
        void btnBack_Clicked(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }

        /// <summary>
        /// Normalizes a typed stake when the field loses focus. Values of 1000 or less with up to 5
        /// characters are kept: below 100 becomes 100 and disables minus, otherwise the value is
        /// rounded down to a multiple of 10 (257 has remainder 7 and becomes 250). Larger values
        /// show an alert and are set to 1000 with plus disabled.
        /// </summary>
        async void LbCoins_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                // The length test runs first, so a long entry skips Convert and goes to the
                // over-1000 branch.
                if (lbCoins.Text.Length <= 5 && Convert.ToInt32(lbCoins.Text)<=1000)
                {
                    if (Convert.ToInt32(lbCoins.Text)<100)
                    {
                        if (btnMinus.IsEnabled)
                        {
                            btnMinus.IsEnabled = false;
                        }
                        howManyCoins = 100;
                        btnPlus.IsEnabled = true;
                        lbCoins.Text = howManyCoins.ToString();
                    }
                    else
                    {
                        if (!btnMinus.IsEnabled)
                        {
                            btnMinus.IsEnabled = true;
                        }
                        Int32 a = Convert.ToInt32(lbCoins.Text);
                        Int32 residue = a % 10;
                        Int32 result = a - residue;
                        howManyCoins = result;
                        lbCoins.Text = result.ToString();
                        btnPlus.IsEnabled = result < 1000;
                        btnMinus.IsEnabled = result > 100;
                    }
                    
                }
                else
                {
                    await this.DisplayAlert("Atención", "No se pueda mas de 1000Kini", "Ok");
                    btnPlus.IsEnabled = false;
                    btnMinus.IsEnabled = true;
                    howManyCoins = 1000;
                    lbCoins.Text = howManyCoins.ToString();
                }
            }
            catch (Exception)
            {
                await this.DisplayAlert("Atención", "No se pueda usan ',' '.' '-' .", "Ok");
                lbCoins.Text = howManyCoins.ToString();
            }
        }
        /// <summary>
        /// Only defers to the base layout, adding no sizing of its own.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }
    }
}
