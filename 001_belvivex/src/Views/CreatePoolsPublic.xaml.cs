/*
 * Runs the page where a user sets up a public pool by entering a name, picking one of three prize
 * images and choosing a coin amount. The amount starts at 100 and moves in steps of 10. The minus
 * and plus buttons, the amount entry's unfocus handler and the Next handler all share
 * `howManyCoins`, while the three tap handlers share `numPrize` and the `bImgW` flags. On Next the
 * page validates the input, posts the user id to the server to get the current coin balance, and
 * compares it with the amount plus `CreatePPu.buyPPu`. If the balance covers it, the choices are
 * written to `CreatePPu`'s static fields and the modal is replaced by `CreatePoolsPublicSJ`;
 * otherwise the user is offered the app store.
 */
using belvivex.Models;
using Plugin.Share;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Controllers;
using System.Net.Http;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreatePoolsPublic : ContentPage
    {
        /// <summary>
        /// Disposed and recreated on every Next press, so each balance request uses a fresh client.
        /// </summary>
        HttpClient clientCoins;

        /// <summary>
        /// User id read from the app's stored properties and sent as `idUsuario` in the balance
        /// request.
        /// </summary>
        int id;
        int coins;
        int totalCoins;
        /// <summary>
        /// Balance read from stored properties at startup; only shown in `lbMyCoins`, while the
        /// Next check uses the server's value.
        /// </summary>
        int myCoins;
        /// <summary>
        /// Coin amount for the pool. The buttons and the entry keep it a multiple of 10 that is at
        /// least 100.
        /// </summary>
        int howManyCoins = 100;
        /// <summary>
        /// Selected prize: 1, 2 or 3 for an image, or 0 when none is selected.
        /// </summary>
        int numPrize;
        /// <summary>
        /// Selection flags for the three prize images; the tap handlers keep at most one of them
        /// true.
        /// </summary>
        bool bImgW1;
        bool bImgW2;
        bool bImgW3;
        /// <summary>
        /// Raw response body of the last balance request.
        /// </summary>
        string result;

        public CreatePoolsPublic()
        {
            InitializeComponent();  

            try
            {
                // Clears the name and prize left in the shared static fields, so values from an
                // earlier visit are not carried into this one.
                CreatePPu.namePPu = "";
                CreatePPu.prizePPu = "";

                // Any exception in this block, such as a missing stored key, skips the remaining
                // handler wiring and shows the generic alert.
                id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);

                btnGoBack.Clicked += delegate
                {
                    Navigation.PopModalAsync();
                };

                LoadPrize();

                myCoins = Convert.ToInt16(Application.Current.Properties[Settings.COINS_SHARED_PREF]);
                // Typed amounts are normalised only when the entry loses focus, not on each
                // keystroke.
                lbCoins.Unfocused += LbCoins_Unfocused;
                lbMyCoins.Text = "Tienes " + myCoins + "c";
                btnMinus.Clicked += delegate
                {
                    // Going from 110 to 100 disables minus, so the buttons cannot take the amount
                    // below 100.
                    howManyCoins = howManyCoins - 10;
                    lbCoins.Text = howManyCoins.ToString();

                    if (howManyCoins == 100)
                    {
                        if (btnMinus.IsEnabled == true)
                            btnMinus.IsEnabled = false;
                    }
                };

                btnPlus.Clicked += delegate
                {
                    // Any press of plus leaves the amount above 100, so minus is turned back on.
                    howManyCoins = howManyCoins + 10;
                    lbCoins.Text = howManyCoins.ToString();

                    if (howManyCoins >= 100)
                    {
                        if (btnMinus.IsEnabled == false)
                            btnMinus.IsEnabled = true;
                    }
                };

                btnNext.Clicked += BtnNext_Clicked;

            }
            catch
            {
                DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }

        void LoadPrize()
        {
            #region w1
            // Tapping an unselected image selects it, dims it to 0.8 opacity and resets the other
            // two. Tapping it again clears `numPrize` to 0. The w2 and w3 regions repeat this with
            // their own numbers.
            var ImagenW1Pressed = new TapGestureRecognizer();
            ImagenW1Pressed.Tapped += delegate {
                if (bImgW1 == false)
                {
                    numPrize = 1;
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
            imgW1.GestureRecognizers.Add(ImagenW1Pressed);
            #endregion

            #region w2
            var ImagenW2Pressed = new TapGestureRecognizer();
            ImagenW2Pressed.Tapped += delegate
            {
                if (bImgW2 == false)
                {
                    numPrize = 2;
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
            imgW2.GestureRecognizers.Add(ImagenW2Pressed);
            #endregion


            #region w3
            var ImagenW3Pressed = new TapGestureRecognizer();
            ImagenW3Pressed.Tapped += delegate
            {
                if (bImgW3 == false)
                {
                    numPrize = 3;
                    imgW3.Opacity = 0.8;
                    bImgW3 = true;
                    imgW1.Opacity = 1;
                    bImgW1 = false;
                    imgW2.Opacity = 1;
                    bImgW2 = false;
                }
                else
                {
                    numPrize = 0;
                    imgW3.Opacity = 1;
                    bImgW3 = false;
                }
            };

            imgW3.GestureRecognizers.Add(ImagenW3Pressed);
            #endregion
        }


        /// <summary>
        /// Checks run in this order: a non-empty name, then a prize, then a name length of 4 to 20
        /// characters, then a prize number of 1 to 3. Only after all of them pass does the server
        /// call happen. The first failed check shows its alert and stops.
        /// </summary>
        async void BtnNext_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(eName.Text))
                {
                    if (numPrize != 0)
                    {
                        if (eName.Text.Length > 3)
                        {
                            if (eName.Text.Length < 21)
                            {
                                if (numPrize == 1 || numPrize == 2 || numPrize == 3)
                                {
                                    try
                                    {
                                        // Loading popup shown during the request; each path after
                                        // this pops it.
                                        await Navigation.PushPopupAsync(new TransparentLoading());
                                        clientCoins?.Dispose();
                                        clientCoins = new HttpClient();
                                        // A response body larger than 50000 bytes makes the
                                        // request throw, which lands in the inner catch.
                                        clientCoins.MaxResponseContentBufferSize = 50000;

                                        var uriCoins = new Uri(Settings.PUBLIC);

                                        //compara las monedas
                                        var formContentSectionC = new FormUrlEncodedContent(new[]
                                        {
                                            new KeyValuePair<string, string>("idUsuario", id.ToString()),
                                            new KeyValuePair<string, string>("thereAreCoins", "thereAreCoins"),
                                        });

                                        // Sends the form with the user id and a `thereAreCoins`
                                        // marker; the body of the reply is expected to be a plain
                                        // number.
                                        var responseCoins = await clientCoins.PostAsync(uriCoins, formContentSectionC);
                                        result = responseCoins.Content.ReadAsStringAsync().Result;
                                        responseCoins.Dispose();
                                        // A non-numeric body, or one outside the Int16 range,
                                        // throws and is handled by the inner catch.
                                        coins = Convert.ToInt16(result.ToString());

                                        // Required coins are the chosen amount plus `buyPPu`. For
                                        // example, 120 plus a `buyPPu` of 30 gives 150, so a
                                        // balance of 140 takes the else branch.
                                        totalCoins = howManyCoins + CreatePPu.buyPPu;

                                        if (coins >= totalCoins)
                                        {
                                            // The choices are left in `CreatePPu`'s static fields
                                            // for the page pushed below.
                                            CreatePPu.namePPu = eName.Text;
                                            CreatePPu.prizePPu = numPrize.ToString();
                                            CreatePPu.coinsPPu = howManyCoins;

                                            CreatePPu.totalCoinsPPu = totalCoins;
                                            // The loading popup is removed first, then this modal
                                            // is swapped for the next page.
                                            await Navigation.PopPopupAsync();
                                            Navigation.PopModalAsync();
                                            Navigation.PushModalAsync(new CreatePoolsPublicSJ());
                                        }
                                        else
                                        {

                                            // When the balance is short, a Yes answer opens the
                                            // app store page for the current platform. In either
                                            // case the loading popup is then removed.
                                            if (await DisplayAlert("Atención", "No tienes Kinis, si quieres seguir jugando por Kinis descarga la versión PRO en la tienda", "Ir a la tienda", "No"))
                                            {
                                                if (Device.OS == TargetPlatform.Android)
                                                {
                                                    Device.OpenUri(new Uri("https://play.google.com/store/apps/details?id=com.brinovik.vaxalmundialpro"));
                                                }

                                                if (Device.OS == TargetPlatform.iOS)
                                                {
                                                    Device.OpenUri(new Uri("https://itunes.apple.com/"));
                                                }
                                            }
                                            await Navigation.PopPopupAsync();

                                        }
                                    }
                                    catch
                                    {
                                        // Covers failures in the request, the response read or the
                                        // parsing; the popup is removed after the alert closes.
                                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                                        await Navigation.PopPopupAsync();
                                    }
                                }
                                else
                                {
                                    await DisplayAlert("Atención", "Debe de ingresar seleccion de recompensa", "Ok");
                                }
                            }
                            else
                            {
                                await DisplayAlert("Atención", "No se pueda 15 mas de las pablaras y es 15 maximo de las palabras", "Ok");
                                eName.Focus();
                            }
                        }
                        else
                        {
                            await DisplayAlert("Atención", "No se pueda 4 minimos y tienes que escribir 4 mas de las palabras", "Ok");
                            eName.Focus();
                        }
                    }
                    else
                    {
                        await DisplayAlert("Atención", "Debe de ingresar recompensa", "Ok");
                    }
                }
                else
                {
                    await DisplayAlert("Atención", "Debe de ingresar el nombre de quiniela", "Ok");
                    eName.Focus();
                }
            }
            catch { await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar"); }
        }

        /// <summary>
        /// Normalises a typed amount. Values under 100 reset to 100 with minus disabled. Larger
        /// values are rounded down to a multiple of 10: for 157 the residue is 7, giving 150 with
        /// minus enabled, and 100 stays 100 with minus disabled.
        /// </summary>
        async void LbCoins_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Convert.ToInt16(lbCoins.Text) < 100)
                {
                    if (btnMinus.IsEnabled == true)
                        btnMinus.IsEnabled = false;
                    howManyCoins = 100;
                    lbCoins.Text = howManyCoins.ToString();
                }
                else
                {
                    if (btnMinus.IsEnabled == false)
                        btnMinus.IsEnabled = true;

                    // `result` here is a local that hides the field of the same name; the field is
                    // not touched.
                    short value = Convert.ToInt16(lbCoins.Text);
                    int residue = value % 10;
                    int result = value - residue;

                    howManyCoins = result;
                    lbCoins.Text = result.ToString();
                    btnMinus.IsEnabled = howManyCoins > 100;
                }
            }
            catch
            {
                // Non-numeric text, or a number beyond Int16, throws in `Convert.ToInt16`. The
                // entry is then restored to the last valid `howManyCoins`.
                await DisplayAlert("Atención", "No se pueda usan ',' '.' '-' .", "Ok");
                lbCoins.Text = howManyCoins.ToString();
            }
        }

        /// <summary>
        /// On iOS, a width of 320 to 374 with a height of at least 500 switches the title to the
        /// small named font size. The Android branch changes nothing.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            Device.OnPlatform(iOS: () =>
            {
                if (width >= 320 && width < 375 && height >= 500)
                {
                    lbTitleCPP.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                }

            }, Android: () =>
            {


            });
        }
    }
}
