/*
 * Shows a popup where the user picks a coin amount from 100 to 1000 in steps of 10 and then buys
 * entries against the machine for the round passed in. The constructor reads the user id and the
 * cached coin balance from the application properties. It then asks the server for the current
 * entry count and sets a title from the schedule dates that have already passed. The confirm
 * button checks the live balance with the server, posts the purchase, and on success closes the
 * popups, opens the entries page and replaces the main page's detail. Every request goes to the
 * same endpoint, and a marker form field tells the server which kind of request it is.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransparentPVM : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Each request kind has its own client, created just before that request is posted.
        /// </summary>
        HttpClient clientCoins;
        HttpClient clientBuy;
        HttpClient clientPoolsMachine;
        HttpClient clientBNP;

        int id;
        /// <summary>
        /// Amount to spend. The buttons and the text field keep it between 100 and 1000, and any
        /// value the field accepts is rounded down to a multiple of 10.
        /// </summary>
        int howManyCoins = 100;
        /// <summary>
        /// Live balance returned by the server on confirm. haveCoins is the cached balance and is
        /// only shown in a label.
        /// </summary>
        int coins;
        int haveCoins;
        /// <summary>
        /// Round identifier passed to the constructor and sent with the purchase and count
        /// requests.
        /// </summary>
        int jornada;

        string result;
        string resultBuy;
        string resultPM;
        string resultBNP;
        public TransparentPVM(int j)
        {
            InitializeComponent();
            try{
                jornada = j;

				// Both property keys must already exist. A missing key throws here and the catch
				// at the end of the constructor handles it.
				id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
				haveCoins = Convert.ToInt32(Application.Current.Properties[Settings.COINS_SHARED_PREF]);

				// id and jornada must be set before this call because the request reads them. The
				// method is async void, so the label fills in later, and its errors are handled
				// inside it rather than by this try.
				loadNumberPools();
				TimeJornadas();

				// When the text field loses focus, the handler checks, clamps and rounds whatever
				// the user typed.
				lbCoins.Unfocused += LbCoins_Unfocused;

				btnMinus.Clicked += (sender, e) => 
				{
					// Example: 110 becomes 100 and the minus button is disabled. After any
					// decrement the value is 990 or less, so the plus button is always re-enabled.
					howManyCoins = Math.Max(100, howManyCoins - 10);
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

				btnPlus.Clicked += (sender, e) => 
				{
					// There is no upper clamp here. The limit comes from disabling the plus button
					// at 1000, for example 990 becomes 1000 and plus is turned off.
					howManyCoins = howManyCoins + 10;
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

				btnYes.Clicked += async (sender, e) => 
				{
					Uri uri;
					// The loading popup is pushed first. The success paths pop twice to remove it
					// and this page, while the failure paths pop once.
					await Navigation.PushPopupAsync(new TransparentLoading());
					try{
					clientCoins = new HttpClient();
					clientCoins.MaxResponseContentBufferSize = 50000;

					uri = new Uri(Settings.PLAYVSMACHINE);
					var content = new FormUrlEncodedContent(new[]{
						new KeyValuePair<string, string>("idUsuario", id.ToString()),
						new KeyValuePair<string, string>("thereAreCoins", "thereAreCoins")
					});
					// The server replies with the balance as plain integer text. A non-numeric
					// reply throws in the conversion and ends up in the catch.
					var response = await clientCoins.PostAsync(uri, content);
					result = response.Content.ReadAsStringAsync().Result;
					coins = Convert.ToInt32(result.ToString());
					// The check uses the balance just returned by the server, not the cached
					// haveCoins.
					if(coins >= howManyCoins){
						clientBuy = new HttpClient();
						clientBuy.MaxResponseContentBufferSize = 256000;

						// Sends both the live balance and the requested amount. Only the exact
						// reply "1" counts as success.
						var contentClientBuy = new FormUrlEncodedContent(new[]{
							new KeyValuePair<string, string>("idUsuario", id.ToString()),
							new KeyValuePair<string, string>("idJornada", jornada.ToString()),
							new KeyValuePair<string, string>("coins", coins.ToString()),
							new KeyValuePair<string, string>("howManyCoins", howManyCoins.ToString()),
							new KeyValuePair<string, string>("buyPools", "buyPools")
						});
						var responseClientBuy = await clientBuy.PostAsync(uri, contentClientBuy);
						resultBuy = responseClientBuy.Content.ReadAsStringAsync().Result;

						if (resultBuy.Equals("1")){
							var a = Xamarin.Forms.Application.Current as App;
							MainPage mp = (MainPage)a.MainPage;

							// existPM is a static flag shared across the app. At 0 it is set to 1
							// and the entries page opens with a count of 0. Otherwise the count is
							// fetched from the server first.
							if(Models.PlayVsMachine.existPM == 0){
								Models.PlayVsMachine.existPM = 1;

								await Navigation.PopPopupAsync(true);
								await Navigation.PopPopupAsync(true);
								// The popups are closed before the modal page is pushed, so the
								// modal page appears over the main page.
								await Navigation.PushModalAsync(new PoolsMachine(jornada, 0));
								mp.IsPresented = false;
								mp.Detail = new NavigationPage(new HomePoolsMachine()) { BarTextColor = Color.White };

							}else{
								clientPoolsMachine = new HttpClient();
								clientPoolsMachine.MaxResponseContentBufferSize = 256000;

								var contentPoolsMachine = new FormUrlEncodedContent(new[]{
									new KeyValuePair<string, string>("idUsuario", id.ToString()),
									new KeyValuePair<string, string>("idJornada", jornada.ToString()),
									new KeyValuePair<string, string>("NumberPoolsMachine", "NumberPoolsMachine")
								});

								var responseclientPoolsMachine = await clientPoolsMachine.PostAsync(uri, contentPoolsMachine);
								resultPM = responseclientPoolsMachine.Content.ReadAsStringAsync().Result;
								await Navigation.PopPopupAsync(true);
								await Navigation.PopPopupAsync(true);
								// The server's count reply is parsed as a 16-bit integer and
								// passed to the entries page.
								await Navigation.PushModalAsync(new PoolsMachine(jornada, Convert.ToInt16(resultPM)));
								mp = (MainPage)a.MainPage;
								mp.Detail = new NavigationPage(new HomePoolsMachine()) { BarTextColor = Color.White };
							}
							a = null;
							mp = null;
						}else{
							await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
							await Navigation.PopPopupAsync(true);
						}
					}else{
						// The balance is below the chosen amount. Whatever the answer, only one
						// pop follows, which removes the loading popup and leaves this page open.
						bool answer = await DisplayAlert("Atención", "No tienes Kinis, si quieres seguir jugando por Kinis descarga la versión PRO en la tienda", "Ir a la tienda", "No");

						if (answer)
						{
							// Picks the store link by platform. On any other platform nothing is
							// opened.
							if (Device.OS == TargetPlatform.Android)
							{
								Device.OpenUri(new Uri("https://play.google.com/store/apps/details?id=com.brinovik.vaxalmundialpro"));
							}

							if (Device.OS == TargetPlatform.iOS)
							{
								Device.OpenUri(new Uri("https://itunes.apple.com/"));
							}
						}
						await Navigation.PopPopupAsync(true);
					}
					}catch{
						await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
						await Navigation.PopPopupAsync(true);
					}finally{
						// The null-conditional calls are needed because clientBuy and
						// clientPoolsMachine are only created on some paths.
						clientCoins?.Dispose();
						clientBuy?.Dispose();
						clientPoolsMachine?.Dispose();
					}
				};

				btnCancel.Clicked += async (sender, e) => 
				{
					await Navigation.PopPopupAsync(true);
				};

            }catch{
                // A constructor cannot await, so the alert and the pop run without being awaited.
                DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                Navigation.PopPopupAsync(true);
            }
        }

		/// <summary>
		/// Checks the typed amount and enforces the limits. Text that is empty, null or not an
		/// integer throws and goes to the catch. Examples: "347" becomes 340, "50" becomes 100, and
		/// "1200" shows an alert and becomes 1000.
		/// </summary>
		async void LbCoins_Unfocused(object sender, FocusEventArgs e)
		{
			try
			{
				// The length test runs first, so text longer than five characters goes to the
				// over-limit branch without being parsed.
				if (lbCoins.Text.Length <= 5 && Convert.ToInt32(lbCoins.Text) <= 1000)
				{
					if (Convert.ToInt32(lbCoins.Text) < 100)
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

                    	int numero = Convert.ToInt32(lbCoins.Text);
						// Rounds down to a multiple of 10, for example 347 % 10 = 7, giving 340.
						int modulo = numero % 10;
						int redondeado = numero - modulo;
						howManyCoins = redondeado;
						lbCoins.Text = redondeado.ToString();
						// Exactly 1000 disables plus, the same as reaching it with the button.
						btnPlus.IsEnabled = redondeado < 1000;
					}
				}
				else
				{
					// Handles values over 1000 and text longer than five characters by setting the
					// maximum.
					await DisplayAlert("Atención", "No se pueda mas de 1000Kinis", "Ok");
					btnPlus.IsEnabled = false;
					btnMinus.IsEnabled = true;
					howManyCoins = 1000;
					lbCoins.Text = howManyCoins.ToString();
				}
			}catch
			{
				await DisplayAlert("Atención", "No se pueda usan ',' '.' '-' .", "Ok");
				// Puts back the last accepted amount.
				lbCoins.Text = howManyCoins.ToString();
			}
		}

		/// <summary>
		/// Posts a count request for this user and round. Both labels are set only on a success
		/// status; any other status leaves them as they are, with no message.
		/// </summary>
		async void loadNumberPools()
		{
			try
			{
				Uri uri;
				clientBNP = new HttpClient();
				clientBNP.MaxResponseContentBufferSize = 256000;

				uri = new Uri(Settings.PLAYVSMACHINE);
				var content = new FormUrlEncodedContent(new[]{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", jornada.ToString()),
					new KeyValuePair<string, string>("loadNumberPools", "loadNumberPools")
				});
				var response = await clientBNP.PostAsync(uri, content);

				if (response.IsSuccessStatusCode)
				{
					resultBNP = response.Content.ReadAsStringAsync().Result;
					lbNumberPools.Text = resultBNP;
					lbHaveCoins.Text = "Kinicoins: " + haveCoins.ToString();
				}
			}
			catch
			{
				await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
			}
		}

		/// <summary>
		/// Sets lbTitleCJ from a fixed, ordered list of schedule dates. Each date already passed
		/// replaces the text with that stage's text, and the first date not yet passed stops the
		/// chain. If the first date has not passed, the label is left unchanged.
		/// </summary>
		void TimeJornadas(){
			string format = "HH:mm:ss MM/dd/yyyy";
			var culture = new System.Globalization.CultureInfo("es-MX");

			var dateAndTimeLocal = DateTime.Now;
			// Formatting and parsing the current time drops the sub-second part, so comparisons
			// work to the second. Each Settings date must match this exact month-first format, or
			// ParseExact throws into the constructor's catch.
			var dateTimeLocal = DateTime.ParseExact(dateAndTimeLocal.ToString(format, culture), format, culture);

			var dateTimeUty1 = DateTime.ParseExact(Settings.fechaJornada1, format, culture);
			var dateTimeUty2 = DateTime.ParseExact(Settings.fechaJornada2, format, culture);
			var dateTimeUty3 = DateTime.ParseExact(Settings.fechaJornada3, format, culture);
			var dateTimeUty4 = DateTime.ParseExact(Settings.fechaJornada4, format, culture);
			var dateTimeUty5 = DateTime.ParseExact(Settings.fechaJornada5, format, culture);
			var dateTimeUty6 = DateTime.ParseExact(Settings.fechaJornada6, format, culture);
			var dateTimeUty7 = DateTime.ParseExact(Settings.fechaJornada7, format, culture);
			var dateTimeUty8 = DateTime.ParseExact(Settings.fechaJornada8, format, culture);
			var dateTimeUty9 = DateTime.ParseExact(Settings.fechaJornada9, format, culture);
			var dateTimeUty10 = DateTime.ParseExact(Settings.fechaJornada10, format, culture);
			var dateTimeUty11 = DateTime.ParseExact(Settings.fechaJornada11, format, culture);
			var dateTimeUty12 = DateTime.ParseExact(Settings.fechaJornada12, format, culture);
			var dateTimeUty13 = DateTime.ParseExact(Settings.fechaJornada13, format, culture);
			var dateTimeUty14 = DateTime.ParseExact(Settings.fechaJornada14, format, culture);
			var dateTimeUty15 = DateTime.ParseExact(Settings.fechaJornada15, format, culture);

			var dateTimeUtyOctavos = DateTime.ParseExact(Settings.fechaOctavos, format, culture);
			var dateTimeUtycuartos = DateTime.ParseExact(Settings.fechaCuartos, format, culture);
			var dateTimeUtysemifinales = DateTime.ParseExact(Settings.fechaSemifinales, format, culture);
			var dateTimeUtyPuesto = DateTime.ParseExact(Settings.fechaPuesto, format, culture);
			var dateTimeUtyFinal = DateTime.ParseExact(Settings.fechaFinal, format, culture);
			var dateTimeUtyFinalR = DateTime.ParseExact(Settings.fechaFinalR, format, culture);

			// Example: if stages 1 to 3 have passed but stage 4 has not, the label ends on
			// pFechaJ3. The result is the latest passed stage only while the Settings dates are in
			// ascending order.
			if (dateTimeUty1 < dateTimeLocal)
			{
				lbTitleCJ.Text = Settings.pFechaJ1;
				if (dateTimeUty2 < dateTimeLocal)
				{
					lbTitleCJ.Text = Settings.pFechaJ2;
					if (dateTimeUty3 < dateTimeLocal)
					{
						lbTitleCJ.Text = Settings.pFechaJ3;
						if (dateTimeUty4 < dateTimeLocal)
						{
							lbTitleCJ.Text = Settings.pFechaJ4;
							if (dateTimeUty5 < dateTimeLocal)
							{
								lbTitleCJ.Text = Settings.pFechaJ5;
								if (dateTimeUty6 < dateTimeLocal)
								{
									lbTitleCJ.Text = Settings.pFechaJ6;
									if (dateTimeUty7 < dateTimeLocal)
									{
										lbTitleCJ.Text = Settings.pFechaJ7;
										if (dateTimeUty8 < dateTimeLocal)
										{
											lbTitleCJ.Text = Settings.pFechaJ8;
											if (dateTimeUty9 < dateTimeLocal)
											{
												lbTitleCJ.Text = Settings.pFechaJ9;
												if (dateTimeUty10 < dateTimeLocal)
												{
													lbTitleCJ.Text = Settings.pFechaJ10;
													if (dateTimeUty11 < dateTimeLocal)
													{
														lbTitleCJ.Text = Settings.pFechaJ11;
														if (dateTimeUty12 < dateTimeLocal)
														{
															lbTitleCJ.Text = Settings.pFechaJ12;
															if (dateTimeUty13 < dateTimeLocal)
															{
																lbTitleCJ.Text = Settings.pFechaJ13;
																if (dateTimeUty14 < dateTimeLocal)
																{
																	lbTitleCJ.Text = Settings.pFechaJ14;
																	if (dateTimeUty15 < dateTimeLocal)
																	{
																		lbTitleCJ.Text = Settings.pFechaJ15;
																		if (dateTimeUtyOctavos < dateTimeLocal)
																		{
																			lbTitleCJ.Text = Settings.pFechaOctavos;
																			if (dateTimeUtycuartos < dateTimeLocal)
																			{
																				lbTitleCJ.Text = Settings.pFechaCuartos;
																				if (dateTimeUtysemifinales < dateTimeLocal)
																				{
																					lbTitleCJ.Text = Settings.pFechaSemifinales;
																					if (dateTimeUtyPuesto < dateTimeLocal)
																					{
																						lbTitleCJ.Text = Settings.pFechaPuesto;
																						if (dateTimeUtyFinal < dateTimeLocal)
																						{
																							lbTitleCJ.Text = Settings.pFechaFinal;
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
    }
}
