/*
 * Backs the sign-up page. The Registrar button's click handler checks the form fields in a fixed
 * order and, once they pass, hands a lowercased email to SendRegister. SendRegister posts the form
 * to the registration endpoint and turns the server's plain-text reply into navigation or an
 * on-page message. A loading popup is pushed before the request, and every exit path pops it
 * again. The constructor wires taps on the login link and terms label, plus the iOS-only back
 * button, to modal and popup navigation.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using Plugin.Toasts;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Register : ContentPage
    {

        /// <summary>
        /// Created once in the constructor and shared by every registration attempt from this page,
        /// so repeated taps reuse one client.
        /// </summary>
        HttpClient clientRegister;
        public Register()
        {
            InitializeComponent();

            clientRegister = new HttpClient();
            // Caps the buffered response at 256000 bytes; a larger reply makes PostAsync throw,
            // which lands in SendRegister's catch and shows the apology alert.
            clientRegister.MaxResponseContentBufferSize = 256000;

            TapGestureRecognizer tapGest = new TapGestureRecognizer();
            // Replaces this modal with the login page by popping the register page and pushing a
            // fresh Login; neither call is awaited, so both start at once.
            tapGest.Tapped += (s, e) => { Navigation.PopModalAsync(); Navigation.PushModalAsync(new Login()); };
            goLogin.GestureRecognizers.Add(tapGest);

            TapGestureRecognizer tapGestTAC = new TapGestureRecognizer();
            // Shows the terms as a popup layered over this page rather than navigating away from
            // it.
            tapGestTAC.Tapped += (s, e) => { Navigation.PushPopupAsync(new TransparentTermsAndConditions(), true); };
            lbTAC.GestureRecognizers.Add(tapGestTAC);

            btnGoBack.Clicked += (s, e) => { Navigation.PopModalAsync(); };




        }

        private async void btnRegister(object sender, EventArgs e)
        {
            // Hides any server message left from a previous attempt before checking again.
            lbMessage.IsVisible = false;
            // Checks stop at the first failure; each empty field raises an alert and then focuses
            // that entry once the alert is dismissed.
            if (string.IsNullOrEmpty(eEmail.Text))
            {
                await DisplayAlert("Atención", "Debe de ingresar el correo", "OK"); eEmail.Focus();
            }
            else if (string.IsNullOrEmpty(ePassword.Text))
            {
                await DisplayAlert("Atención", "Debe de ingresar la contraseña", "OK"); ePassword.Focus();
            }
            else if (string.IsNullOrEmpty(ePassword2.Text))
            {
                await DisplayAlert("Atención", "Debe de ingresar la confirmacioón", "OK"); ePassword2.Focus();
            }
            else if (string.IsNullOrEmpty(eName.Text))
            {
                await DisplayAlert("Atención", "Debe de ingresar el nombre", "OK"); eName.Focus();
            }
            else if (ePassword.Text == ePassword2.Text)
            {
                if (sTAC.IsToggled)
                {
                    string email = "";
                    var letters = eEmail.Text.ToCharArray();
                    for (int i = 0; i < letters.Length; i++)
                    {
                        letters[i] = char.ToLower(letters[i]);
                    }
                    email = new string(letters);
                    // Awaited so the click handler completes only after the server reply has been
                    // handled.
                    await SendRegister(email, ePassword.Text, ePassword2.Text, eName.Text);

                }
                else
                {
                    await DisplayAlert("Atención", "Acepta Términos y Condiciones", "OK");
                }

            }
            else
            {
                await DisplayAlert("Atención", "La contraseña confirmada no concuerda con la contraseña escrita", "OK");
            }
        }
        public async Task SendRegister(string email, string password, string password2, string name)
        {

            try
            {
                await Navigation.PushPopupAsync(new TransparentLoading(), true);
                var uri = new Uri(Settings.REGISTER_URL);
                var Javascript = string.Empty;
                // Sent as application/x-www-form-urlencoded; the "register" field always carries
                // the literal value "register".
                var httpContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("correo", email),
                    new KeyValuePair<string, string>("password", password),
                    new KeyValuePair<string, string>("nombre", name),
                     new KeyValuePair<string, string>("register", "register")
                });
                var post = await clientRegister.PostAsync(uri, httpContent);
                if (post.IsSuccessStatusCode)
                {
                    Javascript = await post.Content.ReadAsStringAsync();
                    // The body is compared exactly: "correcto" means the account was created,
                    // "incorrecto" means the address is already registered, and any other text
                    // counts as a server problem.
                    if (Javascript.ToString().Equals("correcto"))
                    {
                        // The popup is removed first so that the modal pop removes the register
                        // page itself, and Login is then pushed in its place.
                        await Navigation.PopPopupAsync(true);
                        await Navigation.PopModalAsync();
                        await Application.Current.MainPage.Navigation.PushModalAsync(new Login());

                        var toastNotificator = DependencyService.Get<IToastNotificator>();
                        var options = new NotificationOptions()
                        {
                            Title = "Exito",
                            Description = "Puedes entrar login",
                            IsClickable = true,
                        };
                        // The toast appears over the login page that was just pushed.
                        var result = await toastNotificator.Notify(options);
                    }
                    else if (Javascript.ToString().Equals("incorrecto"))
                    {
                        await Navigation.PopPopupAsync(true);
                        lbMessage.IsVisible = true;
                        lbMessage.Text = "Ya esta registrado correo";
                    }
                    else
                    {
                        await Navigation.PopPopupAsync(true);
                        lbMessage.IsVisible = true;
                        lbMessage.Text = "Un pequñeo problema, esperas mas tarde";
                    }

                    Javascript = null;
                }
                else
                {
                    // A non-2xx status, e.g. 500, shows the same generic message as an
                    // unrecognised body.
                    await Navigation.PopPopupAsync(true);
                    lbMessage.IsVisible = true;
                    lbMessage.Text = "Un pequñeo problema, esperas mas tarde";
                }
            }
            catch (Exception)
            {
                // Exceptions from the request or the navigation above end here; the loading popup
                // is popped before the alert is shown.
                await Navigation.PopPopupAsync(true);
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            // Only defers to the base layout; no size-dependent adjustments are made.
            base.OnSizeAllocated(width, height);
        }
    }

}
