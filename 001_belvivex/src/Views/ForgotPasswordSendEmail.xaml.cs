/*
 * Handles a password-reset request from this page. It checks that an email, a new password and a
 * matching confirmation were entered, then posts twice to the form endpoint: first to verify the
 * email and, only if the server answers "1", to submit the new password. A transparent loading
 * popup is pushed at the start of the send handler and popped on every exit path, so any new
 * branch must keep that pairing. The page background is picked from its allocated size.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using Newtonsoft.Json;

using Rg.Plugins.Popup.Extensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	public partial class ForgotPasswordSendEmail : ContentPage
	{
		string newPassword;
		string confirmNewPassword;
        HttpClient clientSendEFP;
        HttpClient clientVerifyEmail;
        /// <summary>
        /// A single static client is shared by all instances of this page, and both request fields
        /// point to it; response bodies are limited to 256000 bytes.
        /// </summary>
        static readonly HttpClient sharedClient = new HttpClient { MaxResponseContentBufferSize = 256000 };

        public ForgotPasswordSendEmail ()
		{
			InitializeComponent ();

            clientSendEFP = sharedClient;

            clientVerifyEmail = sharedClient;

			// These navigation calls are not awaited, so the Login modal is pushed without waiting
			// for this page's pop to finish.
			btnGoBack.Clicked += (s, e) => { 
				Navigation.PopModalAsync();
				Navigation.PushModalAsync(new Login());
			};
		}

		async void BtnSend_Clicked(System.Object sender, System.EventArgs e)
		{
            await Navigation.PushPopupAsync(new TransparentLoading()); //lanzando loading
            if (string.IsNullOrEmpty(eEmail.Text))
            {
                await DisplayAlert("Atención", "Debe de ingresar el correo", "De acuerdo");
                await Navigation.PopPopupAsync();
                eEmail.Focus();
            }
            else if (string.IsNullOrEmpty(eNewPassword.Text))
            {
                await DisplayAlert("Atención", "Debe de ingresar la contraseña", "De acuerdo");
                await Navigation.PopPopupAsync();
                eNewPassword.Focus();
            }
            else if (string.IsNullOrEmpty(eConfirmNewPassword.Text))
            {
                await DisplayAlert("Atención", "Debe de ingresar la confirmaciòn", "De acuerdo");
                await Navigation.PopPopupAsync();
                eConfirmNewPassword.Focus();
                
            }

            else if (eNewPassword.Text == eConfirmNewPassword.Text)
			{
                String currentEMail = "";
                char[] array = eEmail.Text.ToCharArray();
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = Char.ToLower(array[i]);
                }
                currentEMail = new String(array);


				newPassword = eNewPassword.Text;
				confirmNewPassword = eConfirmNewPassword.Text;
				
				try
				{
					var url= new Uri( Settings.LOGIN);
					string responseTextView;


					var formContent1 = new FormUrlEncodedContent(new[] {
						new KeyValuePair<string, string>("email", currentEMail),
						new KeyValuePair<string, string>("verifyEmail", "verifyEmail")
					});

					// The first post sends only the email and a verifyEmail marker; any response
					// body other than exactly "1" is shown as an unregistered email.
					var response1 = await clientVerifyEmail.PostAsync(url, formContent1);

					if (response1.IsSuccessStatusCode) {
						responseTextView = await response1.Content.ReadAsStringAsync();

						if (responseTextView.Equals("1")) {

							var formContent2 = new FormUrlEncodedContent(new[] {
								new KeyValuePair<string, string>("email", currentEMail),
								new KeyValuePair<string, string>("newPassword", newPassword),
								new KeyValuePair<string, string>("forgotPassword", "forgotPassword")
							});

							// The second post uses the same URL, and its forgotPassword field
							// tells it apart from the verification request.
							var response2 = await clientSendEFP.PostAsync(url, formContent2);
							if (response2.IsSuccessStatusCode) {
								responseTextView = await response2.Content.ReadAsStringAsync();

								if (responseTextView.Equals("1")) {
									await DisplayAlert("Correcto", "Ya envio, revisas tu correo y aceptas para poder entrar inicio de sesiòn", "De acuerdo");
									await Navigation.PopPopupAsync();
									// On success the loading popup is closed first, then this
									// modal page itself.
									await Navigation.PopModalAsync();
								} else {
									await DisplayAlert ("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
									await Navigation.PopPopupAsync();
								}
							} else {
								await DisplayAlert ("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
								await Navigation.PopPopupAsync();
							}

						} else {
							await DisplayAlert ("Disculpe", "Tu correo no esta registrado en belbenix", "OK");
							await Navigation.PopPopupAsync();
							eEmail.Focus ();
						}
					} else {
						await DisplayAlert ("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
						await Navigation.PopPopupAsync();
					}
				} catch 
				{
					// Any exception, from building the Uri or from either request, ends here with
					// the generic error, and the loading popup is still closed.
					await DisplayAlert ("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
					await Navigation.PopPopupAsync();
				}
				currentEMail = null;
			} else
			{
				await DisplayAlert("Atención","La contraseña confirmada no concuerda con la contraseña escrita","OK");
				await Navigation.PopPopupAsync();
				eNewPassword.Focus();
			}
		}

		protected override void OnSizeAllocated (double width, double height)
		{
			base.OnSizeAllocated(width, height);
			string BackGroundImgName = "FondoRegister";
			Device.OnPlatform (
				iOS: () =>
				{
					// Widths are tested from largest down: 375x667 gives "-667@2x", 320x568 gives
					// "-568@2x", 320x480 gives "-480@2x", and anything under 320 wide gives
					// "-480.png".
					if (width >= 414) // ahora es iPhone 6 Plus Grande 414x736
					{
						this.BackgroundImage = BackGroundImgName+"-736@3x.png";
					}
					else if (width >= 375) // ahora es iPhone 6-6s grande 375x667
					{
						this.BackgroundImage = BackGroundImgName+"-667@2x.png";
					}
					else if (width >= 320 && height >= 500) // ahora es iPhone 5-5c-5s 320x568
					{
						this.BackgroundImage = BackGroundImgName+"-568@2x.png";
					}
					else if (width >= 320) // ahora es iPhone 4-4s-5-5c-5s 320x480
					{
						this.BackgroundImage = BackGroundImgName+"-480@2x.png";
					}
					else // ahora es iPhone 4-4s-5-5c-5s 320x480
					{
						this.BackgroundImage = BackGroundImgName+"-480.png";
					}
				},
				Android: () =>
				{
					// Android uses the base image name with no size suffix, whatever the
					// dimensions.
					this.BackgroundImage = BackGroundImgName+".png";
				}
			);
		}
	}
}
