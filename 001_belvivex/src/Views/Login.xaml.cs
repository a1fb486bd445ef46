/*
 * Signs a user in from a modal page in two ways: by email and password, or through a Facebook
 * popup whose result comes back as app-wide MessagingCenter messages. Each way makes two
 * form-encoded POSTs: one to check the login and one to fetch the user's profile. On success, the
 * profile values go into Application.Current.Properties, and the app's MainPage is replaced. The
 * two HttpClient fields and the user string are shared across these requests and live as long as
 * the page.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using belvivex.Models;
using Plugin.Connectivity;
using belvivex.Controllers;
using FFImageLoading.Forms;
using System.Threading.Tasks;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Login : ContentPage
	{
        /// <summary>
        /// Sends the first request of both login flows, and the profile request of the Facebook
        /// flow.
        /// </summary>
        HttpClient client;

        /// <summary>
        /// Used only for the profile request in the email flow.
        /// </summary>
        HttpClient clientUser;

        private const string CANCEL_TEXT = "Cancel";

        private const string CAMERA_TEXT = "Camera";

        private const string LIBRARY_TEXT = "Library";

        /// <summary>
        /// Holds the raw JSON text of the last profile response in the email flow and is
        /// overwritten on each successful login.
        /// </summary>
        private string user;
		public Login ()
		{
			InitializeComponent ();

            // Tapping the Facebook image only opens the popup; the outcome arrives later through
            // the GoLoginFacebook or GoCancelledFacebook messages subscribed below.
            TapGestureRecognizer tapImgFacebook = new TapGestureRecognizer();
            tapImgFacebook.Tapped += (s, e) =>
            {
                GoLoginFacebook();
            };
            imgFacebook.GestureRecognizers.Add(tapImgFacebook);

            // Each handler unsubscribes itself before doing its work, so each message is handled
            // at most once for this page instance. The success handler leaves the cancel
            // subscription in place, and the cancel handler leaves the success one in place.
            MessagingCenter.Subscribe<App>(Xamarin.Forms.Application.Current as App, "GoLoginFacebook", (sender) =>
            {
                MessagingCenter.Unsubscribe<App>(Xamarin.Forms.Application.Current as App, "GoLoginFacebook");
                FacebookData();
            });

            MessagingCenter.Subscribe<App>(Xamarin.Forms.Application.Current as App, "GoCancelledFacebook", (sender) =>
            {
                MessagingCenter.Unsubscribe<App>(Xamarin.Forms.Application.Current as App, "GoCancelledFacebook");
                FacebookCancelled();
            });

            // The page is expected to be on the modal stack, so going back pops the modal instead
            // of navigating within a stack.
            btnGoBack.Clicked += (s, e) =>
            {
                Navigation.PopModalAsync();
            };

            client = new HttpClient();

            // A response body larger than 256000 bytes makes the request throw instead of being
            // buffered.
            client.MaxResponseContentBufferSize = 256000;

            clientUser = new HttpClient();

            clientUser.MaxResponseContentBufferSize = 256000;

            TapGestureRecognizer tapGestureRecognizerForgotPassword = new TapGestureRecognizer();
            // Popping first means the forgot-password page replaces this page on the modal stack
            // instead of stacking on top of it.
            tapGestureRecognizerForgotPassword.Tapped += (s, e) =>
            {
                Navigation.PopModalAsync();
                Navigation.PushModalAsync(new ForgotPasswordSendEmail());
            };
            goForgotPassword.GestureRecognizers.Add(tapGestureRecognizerForgotPassword);

            TapGestureRecognizer tapGestureRecognizerGoRegister = new TapGestureRecognizer();
            // Same swap as above, but for the registration page.
            tapGestureRecognizerGoRegister.Tapped += (s, e) =>
            {
                Navigation.PopModalAsync();
                Navigation.PushModalAsync(new Register());
            };
            goRegister.GestureRecognizers.Add(tapGestureRecognizerGoRegister);
        }

        /// <summary>
        /// Shows the loading overlay, then the Facebook popup, and then removes the most recently
        /// pushed popup.
        /// </summary>
        async void GoLoginFacebook()
        {
            await Navigation.PushPopupAsync(new TransparentLoading(), true);
            await Navigation.PushPopupAsync(new LoginFacebook(), true);
            await Navigation.PopPopupAsync(true);
        }

        /// <summary>
        /// Only Android and iOS show the notice; any other platform gets no feedback.
        /// </summary>
        void FacebookCancelled()
        {
            if (Device.OS == TargetPlatform.Android)
            {
                DependencyService.Get<IMessage>().LongAlert("Usted ha cancelado tu Facebook");
            }
            if (Device.OS == TargetPlatform.iOS)
            {
                DependencyService.Get<IMessage>().LongAlert("Usted ha cancelado tu Facebook");
            }
        }

        /// <summary>
        /// Reads the values captured by FacebookSaveData and posts them to the Facebook endpoint,
        /// with the email in lowercase. A body of exactly "1" or "2" counts as accepted. Then the
        /// profile is fetched and stored, and the main page is shown. Any other body shows an
        /// alert. A non-success status code shows nothing at all.
        /// </summary>
        async void FacebookData()
		{
            var url = new Uri(Settings.FACEBOOK);

            string fldncio = string.Empty;

            string lower = "";
            foreach (char c in belvivex.Services.FacebookSaveData.fEmail.ToCharArray())
            {
                lower += Char.ToLower(c);
            }

            var content = new FormUrlEncodedContent(new[]
            {
                    new KeyValuePair<string, string>("name", belvivex.Services.FacebookSaveData.fFirstName),
                    new KeyValuePair<string, string>("email",lower),
                    new KeyValuePair<string, string>("idFacebook",belvivex.Services.FacebookSaveData.fId),
                    new KeyValuePair<string, string>("login","login")
            });

            var result = await client.PostAsync(url, content);
            if (result.IsSuccessStatusCode)
            {
                var fldnci = await result.Content.ReadAsStringAsync();
                fldncio = fldnci;

                // The check is exact string equality, so a body such as "1\n" or " 1" falls into
                // the error alert.
                if (fldncio.Equals("1") || fldncio.Equals("2"))
                {
                    var uri = new Uri(Settings.NICKNAME);
                    var s = string.Empty;

                    content = new FormUrlEncodedContent(new[]
                 {
                     new KeyValuePair<string, string>("email",belvivex.Services.FacebookSaveData.fEmail),
                     new KeyValuePair<string, string>("facebook","facebook")
                 });

                    result = await client.PostAsync(uri, content);
                    if (result.IsSuccessStatusCode)
                    {
                        // The profile JSON is read into UserId, which supplies the id, coins and
                        // OneSignal fields. The name, photo, email, token and Facebook id come
                        // from FacebookSaveData instead.
                        var resp = result.Content.ReadAsStringAsync().Result;
                        var user = JsonConvert.DeserializeObject<UserId>(resp);
                        Xamarin.Forms.Application.Current.Properties["IsLoggedIn"] = true;
                        Xamarin.Forms.Application.Current.Properties[Settings.ID_SHARED_PREF] = user.id;
                        Xamarin.Forms.Application.Current.Properties[Settings.COINS_SHARED_PREF] = user.coins;
                        Xamarin.Forms.Application.Current.Properties[Settings.EMAIL_SHARED_PREF] = belvivex.Services.FacebookSaveData.fEmail;
                        Xamarin.Forms.Application.Current.Properties[Settings.NOMBRE_SHARED_PREF] = belvivex.Services.FacebookSaveData.fFirstName;
                        Xamarin.Forms.Application.Current.Properties[Settings.FOTO_SHARED_PREF] = belvivex.Services.FacebookSaveData.fPhoto;
                        Xamarin.Forms.Application.Current.Properties[Settings.CUENTA_SHARED_PREF] = "facebook";
                        Xamarin.Forms.Application.Current.Properties[Settings.TOKEN_FB_SHARED_PREF] = belvivex.Services.FacebookSaveData.fToken;
                        Xamarin.Forms.Application.Current.Properties[Settings.ID_FACEBOOK_SHARED_PREF] = belvivex.Services.FacebookSaveData.fId;
                        Xamarin.Forms.Application.Current.Properties[Settings.ID_ONESIGNAL_SHARED_PREF] = user.idOnesignal;
                        // The OneSignal clone id is reset to an empty string on every login.
                        Xamarin.Forms.Application.Current.Properties[Settings.ID_ONESIGNAL_CLON_SHARED_PREF] = "";
                        Xamarin.Forms.Application.Current.Properties[Settings.STATUS_ONESIGNAL_SHARED_PREF] = user.statusOnesignal;

                        // Both "1" and "2" reach the main page, but only "1" gets the welcome
                        // toast first.
                        if (fldncio.Equals("1"))
                        {
                            await DependencyService.Get<Plugin.Toasts.IToastNotificator>().Notify(new Plugin.Toasts.NotificationOptions()
                            {
                                Title = "Exito",
                                Description = "Bienvenido a Belbenix",
                                IsClickable = true
                            });
                        }
                        
                        // Replacing MainPage discards this page and its modal stack, so no pop
                        // follows.
                        Xamarin.Forms.Application.Current.MainPage = new MainPage();
                    }
                }
                else
                {
                    await DisplayAlert("Atención", "Error inicio de sesión, intente más tarde", "Ok");
                }
            }
		}

        /// <summary>
        /// Shows the loading popup and posts the credentials. Only the exact body "Bienvenido"
        /// counts as success, which leads to a second POST that fetches the profile. Every path,
        /// including the catch, pops the popup exactly once, so the overlay never stays up. Any
        /// exception, such as no network or bad JSON, ends in the same generic alert.
        /// </summary>
        public async Task ShowLoadingDialog(string email, string password)
        {
            try
            {
                await Navigation.PushPopupAsync(new TransparentLoading(), true);

                var url = new Uri(Settings.LOGIN);
                var s = string.Empty;

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("correo", email),
                    new KeyValuePair<string, string>("password", password),
                    new KeyValuePair<string, string>("login", "login")
                });

                var result = await client.PostAsync(url, content);

                if (result.IsSuccessStatusCode)
                {
                    s = await result.Content.ReadAsStringAsync();

                    // Any other body is treated as the server's own explanation and shown as is in
                    // lbMessage.
                    if (s.ToString().Equals("Bienvenido"))
                    {
                        var uri = new Uri(Settings.NICKNAME);
                        var sq = string.Empty;

                        content = new FormUrlEncodedContent(new[]
                           {
                        new KeyValuePair<string, string>("email", email),
                        new KeyValuePair<string, string>("cuenta","cuenta")
                     });

                        // The profile request sends the already-lowercased email along with a
                        // "cuenta" marker, so the server knows this is an email account rather
                        // than a Facebook one.
                        result = await clientUser.PostAsync(uri, content);
                        if (result.IsSuccessStatusCode)
                        {
                            user = result.Content.ReadAsStringAsync().Result;

                            // Unlike the Facebook flow, the display name and photo come from the
                            // server's nickname and img fields.
                            var resp = JsonConvert.DeserializeObject<UserData>(user);
                            Xamarin.Forms.Application.Current.Properties["IsLoggedIn"] = true;
                            Xamarin.Forms.Application.Current.Properties[Settings.ID_SHARED_PREF] = resp.id;
                            Xamarin.Forms.Application.Current.Properties[Settings.NOMBRE_SHARED_PREF] = resp.nickname;
                            Xamarin.Forms.Application.Current.Properties[Settings.COINS_SHARED_PREF] = resp.coins;
                            Xamarin.Forms.Application.Current.Properties[Settings.EMAIL_SHARED_PREF] = email;
                            Xamarin.Forms.Application.Current.Properties[Settings.FOTO_SHARED_PREF] = resp.img;
                            Xamarin.Forms.Application.Current.Properties[Settings.CUENTA_SHARED_PREF] = "cuenta";
                            Xamarin.Forms.Application.Current.Properties[Settings.ID_ONESIGNAL_SHARED_PREF] = resp.idOnesignal;
                            Xamarin.Forms.Application.Current.Properties[Settings.ID_ONESIGNAL_CLON_SHARED_PREF] = "";
                            Xamarin.Forms.Application.Current.Properties[Settings.STATUS_ONESIGNAL_SHARED_PREF] = resp.statusOnesignal;
                            // MainPage is swapped before the popup is popped, so the loading
                            // overlay stays up until the new page is in place.
                            Xamarin.Forms.Application.Current.MainPage = new MainPage();


                            await Navigation.PopPopupAsync(true);
                        }
                        else
                        {
                            await Navigation.PopPopupAsync(true);
                            await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                        }

                    }
                    else
                    {
                        await Navigation.PopPopupAsync(true);
                        lbMessage.IsVisible = true;
                        lbMessage.Text = s.ToString();
                    }

                        s = null;
                }
                else
                {
                    // A non-success status code on the first request gets the same generic alert
                    // as a failed profile request.
                    await Navigation.PopPopupAsync(true);
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                await Navigation.PopPopupAsync(true);
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        /// <summary>
        /// The checks stop at the first empty field and focus it, so the email is checked before
        /// the password. The email is lowercased before sending, but the password is sent
        /// unchanged. lbMessage is hidden at the start so an old server message doesn't stay on
        /// screen.
        /// </summary>
        async void btnLogin(object sender, EventArgs e)
        {
            lbMessage.IsVisible = false;
            if (String.IsNullOrEmpty(eEmail.Text))
            {
                await DisplayAlert("Atención", "Debe ingresar un email", "Ok");
                eEmail.Focus();
            }
            else if (string.IsNullOrEmpty(ePassword.Text))
            {
                await DisplayAlert("Atención", "Debe ingresar una clave", "Ok");
                ePassword.Focus();
            }
            else
            {
                string lower = "";
                foreach (char c in eEmail.Text.ToCharArray())
                {
                    lower += Char.ToLower(c);
                }

                await ShowLoadingDialog(lower, ePassword.Text);
            }
        }

		/// <summary>
		/// The base call comes first so the page keeps its normal layout. The width checks run from
		/// widest to narrowest, so an iOS width of 414 matches only the first branch, and 375
		/// matches only the second.
		/// </summary>
		protected override void OnSizeAllocated (double width, double height)
		{
			base.OnSizeAllocated (width,height);
			Device.OnPlatform(
				iOS: () => {
					//Mobile Phones
					if(width>= 414){
					}
					else if(width >= 375){
					}
					else if(width >= 320 && height >= 500)
					{
					}
					else if(width>= 320 && height >= 400)
					{
					}
				},
				Android: () => {
					//Mobile Phones
					if(width>= 400 && height >=600){
					}
					else if(width >= 400 && height >=500){
					}
					else if(width >= 320){
					}
				}
			);
		}
}
}
