/*
 * Other versions of SelectionJornadasInvite's members, from other apps and another backend (a JSON
 * invitation service, a BelvivexWithPencil page): kept out of the build, as the README says. This
 * app's constructor is in SelectionJornadasInvite.xaml.cs and its finish button in SelectionJornadasInvite.BtnNext.xaml.cs.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class SelectionJornadasInvite : ContentPage
    {
		/// <summary>
		/// Only builds the page from its markup and sends no request. The jornada values, id, name,
		/// email and room are read later, in OnAppearing, so they can still be assigned after
		/// construction and before the page appears.
		/// </summary>
		public SelectionJornadasInvite ()
		{
			// The class has XamlCompilation set to Compile, so the markup is compiled at build
			// time and InitializeComponent builds the page's elements from it.
			InitializeComponent ();
		}

        public SelectionJornadasInvite()
        {
            InitializeComponent();
        }

        async void BtnNext_Clicked(object sender, EventArgs e)
        {
            var isConnected = CrossConnectivity.Current.IsConnected;

            if (isConnected)
            {
                // Setting MainPage swaps the app's root page, so this page is discarded instead of
                // staying on a navigation stack.
                Application.Current.MainPage = new BelvivexWithPencil();
                await Task.Delay(100);
            }
            else
            {

                var toastConfig = new ToastConfig("Verifique su conexión a internet");
                // The duration is in milliseconds, so the toast stays for 1.5 seconds.
                toastConfig.SetDuration(1500);
                toastConfig.SetPosition(ToastPosition.Bottom);
                UserDialogs.Instance.Toast(toastConfig);
            }
        }

        /// <summary>
        /// Next-button handler. As an async void handler, any exception that escapes would not
        /// reach the caller; the surrounding try/catch turns every failure into a toast and a debug
        /// log. The flow is: selection check, then push identity, then invitation post, then
        /// per-matchday posts, then navigation, each step awaited in turn.
        /// </summary>
        async void BtnNext_Clicked(object sender, EventArgs e)
        {//url para crear room user

            try
            {

                // At least one of the seventeen flags must be 1 before any network call is made;
                // otherwise only the error toast in the else branch is shown.
                if (jornada1 == 1 ||
                    jornada2 == 1 ||
                    jornada3 == 1 ||
                    jornada4 == 1 ||
                    jornada5 == 1 ||
                    jornada6 == 1 ||
                    jornada7 == 1 ||
                    jornada8 == 1 ||
                    jornada9 == 1 ||
                    jornada10 == 1 ||
                    jornada11 == 1 ||
                    jornada12 == 1 ||
                    jornada13 == 1 ||
                    jornada14 == 1 ||
                    jornada15 == 1 ||
                    jornada16 == 1 ||
                    jornada17 == 1)
                {

                    string playerId;

                    // Reads the OneSignal subscription state of this device. Its userId is sent as
                    // playerId in the invitation.
                    var profile = await OneSignal.Current.GetPermissionSubscriptionStateAsync();
                    playerId = profile.subscriptionStatus.userId;

                    // This local shadows the name field but reads the same stored property, so the
                    // sender name in the message is the stored display name.
                    var name = Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];
                    string urLogo;
                    // A stored LogoPath is used when present. The as-cast yields null for a
                    // non-string value, and null concatenates as empty text in the message.
                    // Without the key, a fixed default logo address is used.
                    if (Application.Current.Properties.ContainsKey("LogoPath"))
                    {
                        urLogo = Application.Current.Properties["LogoPath"] as string;
                    }
                    else
                    {
                        urLogo = "https://belvivex.example/belvivex2018/img_users/logo_vacio.png";
                    }
                    // Invitation text built from the sender name, the two store links from
                    // Settings, fixed sponsor and promoter lines, and the logo address at the end,
                    // joined with newline characters.
                    var messageInvite = name + " Te ha creado una invitación de juego " + "\n" + "Descarga el Juego Gratis: " + "\n" + "Android" + " " + Settings.urlAppD + "\n" + "iOS" + " " + Settings.urlAppIOS + "\n" + "Busca a tu Sponsor: " + "\n" + "www.belvivex.example/belvivex2018/restart_pass.jsp" + "\n" + "Códigos Promotor: " + "\n" + "Pedro Alvarez: 796334 " + "\n" + "Luis Torres: 498392" + "\n" + "Juego de Viernes: " + urLogo;
                    // Request body for the invitation: roomId, message, senderUser (the stored
                    // user id) and playerId, assembled by string concatenation with each value
                    // wrapped in quotes.
                    string dataInvites = "{\"roomId\":\"" + room + "\",\"message\":\"" + messageInvite + "\",\"senderUser\":\"" + id + "\",\"playerId\":\"" + playerId + "\"}";
                    // string.Format with string.Empty fills a {0} placeholder in the configured
                    // URL with nothing; a URL with no placeholder is used as it is.
                    var uriInvites = new Uri(string.Format(Settings.urlSendInvites, string.Empty));
                    // Posts the invitation and reads the reply body as text. The reply decides the
                    // next branch, so it is read in full before any room-user record is sent.
                    string mesagePre = await clientSendInvites.PostAsync(uriInvites, new StringContent(dataInvites, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                    // The raw reply is written to the debug output so a failed invitation can be
                    // traced when the branch below is skipped.
                    System.Diagnostics.Debug.WriteLine("mesagePre" + mesagePre);
                    // Only the exact body "true" continues. Any other reply, such as "false",
                    // empty text or a JSON object, ends the handler with no records posted, no
                    // navigation and no toast.
                    if (mesagePre == "true")
                    {
                        #region crear creacion de jornadas por pool con un HTTP
                        // One room-user post per chosen matchday, sent one after another in order
                        // 1 to 15. An exception in the middle skips the rest, so earlier matchdays
                        // may already be registered when the catch toast appears.
                        if (jornada1 != 0)
                        {
                            // jornadaEnable carries the flag value, which the toggles leave at 1
                            // in this branch. Matchday 1 is tagged currentJornada "J1FQ", while
                            // matchdays 2–15 use plain "J2" to "J15".
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada1 + "\",\"currentJornada\":\"J1FQ\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            // The reply body is read into m and not inspected, so a rejected
                            // record does not stop the remaining posts or the navigation.
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        // Matchday 2 record, built like the one above with the tag "J2".
                        if (jornada2 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada2 + "\",\"currentJornada\":\"J2\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        if (jornada3 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada3 + "\",\"currentJornada\":\"J3\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        if (jornada4 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada4 + "\",\"currentJornada\":\"J4\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        if (jornada5 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada5 + "\",\"currentJornada\":\"J5\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        if (jornada6 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada6 + "\",\"currentJornada\":\"J6\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        if (jornada7 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada7 + "\",\"currentJornada\":\"J7\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        if (jornada8 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada8 + "\",\"currentJornada\":\"J8\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        if (jornada9 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada9 + "\",\"currentJornada\":\"J9\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        if (jornada10 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada10 + "\",\"currentJornada\":\"J10\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        if (jornada11 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada11 + "\",\"currentJornada\":\"J11\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        if (jornada12 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada12 + "\",\"currentJornada\":\"J12\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        if (jornada13 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada13 + "\",\"currentJornada\":\"J13\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        if (jornada14 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada14 + "\",\"currentJornada\":\"J14\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        // Last record posted in this sequence, for matchday 15 with tag "J15".
                        if (jornada15 != 0)
                        {
                            string roomUser2 = "{\"idUser\":\"" + id + "\",\"idRoom\":\"" + room + "\",\"jornadaEnable\":\"" + jornada15 + "\",\"currentJornada\":\"J15\"}";
                            var uriCreateRoom = new Uri(string.Format(Settings.urlCreateRoomUser, string.Empty));
                            string m = await clientCreateRoomUser.PostAsync(uriCreateRoom, new StringContent(roomUser2, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                        }
                        #endregion

                        // Closes this modal and waits for it to finish before homePoolsGroup
                        // changes the rest of the navigation stack.
                        await Navigation.PopModalAsync();
                        // Runs only after a "true" invitation reply and all the per-matchday posts
                        // have completed.
                        homePoolsGroup();
                    }

                }
                else
                {

                    // No matchday chosen: a three-second error toast asks for at least one
                    // matchday, and nothing is sent.
                    var toast = DependencyService.Get<IToastService>();
                    toast.Notify(ToastConfig.CreateError("Debes Selecionar al menos una jornada para crear el Pozo!!", TimeSpan.FromSeconds(3))
                    );

                }
            }
            catch (Exception error)
            {
                // Any failure in the try block, whether from OneSignal, a post, a response over
                // the buffer cap or navigation, ends here. The user sees a three-second toast and
                // the exception goes to debug output.
                var toast = DependencyService.Get<IToastService>();
                toast.Notify(ToastConfig.CreateSuccess("No se pudo definir la jornada segura vuelva a intentarlo", TimeSpan.FromSeconds(3)));
                System.Diagnostics.Debug.WriteLine(error);

            }
        }
    }
}
