/*
 * Builds the app's side-menu shell page and, in its constructor, prepares everything the menu
 * needs. The XAML is loaded first, then the round dates, then platform-specific tweaks. The user
 * header is filled from values saved in Application.Current.Properties: a profile for a logged-in
 * user, or a guest header otherwise. Each menu row or info button is then bound to a handler, and
 * those handlers read the isLoggedIn field when tapped. Any exception while this runs is caught
 * and shown to the user as a generic alert.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Net.Http;
using FFImageLoading.Transformations;
using FFImageLoading;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Plugin.Connectivity;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Acr.UserDialogs;
using Plugin.Toasts;
using Com.OneSignal;
using Com.OneSignal.Abstractions;
using Plugin.FilePicker;
using Plugin.LocalNotifications;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class MainPage : MasterDetailPage
    {
        /// <summary>
        /// Only clientQuiniela is created for every user, and clientChangeName is created only for
        /// the "cuenta" account type; the other clients are not assigned in this constructor.
        /// </summary>
        HttpClient clientQuiniela;
        HttpClient clientChangeName;
        HttpClient clientChangeImage;
        HttpClient clientNotification;
        HttpClient clientPlayVsMachine;
        HttpClient clientCoins;

        /// <summary>
        /// Static, so every MainPage instance shares one token source.
        /// </summary>
        public static CancellationTokenSource CancellationToken { get; set; }
        /// <summary>
        /// Gives other code access to the avatar Image declared in XAML.
        /// </summary>
        public Image ImageImgUser { get { return imgUser; } }

        string jornadaSiguiente;
        /// <summary>
        /// These are typed object because they hold raw values from the Properties dictionary; the
        /// code uses them only through ToString, Equals or string concatenation.
        /// </summary>
        object id;
        object email;
        object photo;
        object name;
        object user;
        object coins;
        /// <summary>
        /// Set once in the constructor; the tap handlers read the field when they run, not a copy
        /// taken at wiring time.
        /// </summary>
        bool isLoggedIn;
        bool pollStarted;

        public string jornada;
        int click;
        int numNotificy;
        int numRequestNotificy;

        public DateTime fechaAhora;

        public DateTime fechaActual;
        public DateTime fechaJornadaInicio;

        /// <summary>
        /// Rounds 1 to 15 each have a base, FQ and R field; the knockout stages further down have
        /// only a base and FQ field.
        /// </summary>
        public DateTime fechaJornada1;
        public DateTime fechaJornada1FQ;
        public DateTime fechaJornada1R;

        public DateTime fechaJornada2;
        public DateTime fechaJornada2FQ;
        public DateTime fechaJornada2R;

        public DateTime fechaJornada3;
        public DateTime fechaJornada3FQ;
        public DateTime fechaJornada3R;

        public DateTime fechaJornada4;
        public DateTime fechaJornada4FQ;
        public DateTime fechaJornada4R;

        public DateTime fechaJornada5;
        public DateTime fechaJornada5FQ;
        public DateTime fechaJornada5R;

        public DateTime fechaJornada6;
        public DateTime fechaJornada6FQ;
        public DateTime fechaJornada6R;

        public DateTime fechaJornada7;
        public DateTime fechaJornada7FQ;
        public DateTime fechaJornada7R;

        public DateTime fechaJornada8;
        public DateTime fechaJornada8FQ;
        public DateTime fechaJornada8R;

        public DateTime fechaJornada9;
        public DateTime fechaJornada9FQ;
        public DateTime fechaJornada9R;

        public DateTime fechaJornada10;
        public DateTime fechaJornada10FQ;
        public DateTime fechaJornada10R;

        public DateTime fechaJornada11;
        public DateTime fechaJornada11FQ;
        public DateTime fechaJornada11R;

        public DateTime fechaJornada12;
        public DateTime fechaJornada12FQ;
        public DateTime fechaJornada12R;

        public DateTime fechaJornada13;
        public DateTime fechaJornada13FQ;
        public DateTime fechaJornada13R;

        public DateTime fechaJornada14;
        public DateTime fechaJornada14FQ;
        public DateTime fechaJornada14R;

        public DateTime fechaJornada15;
        public DateTime fechaJornada15FQ;
        public DateTime fechaJornada15R;

        public DateTime fechaOctavos;
        public DateTime fechaOctavosFQ;

        public DateTime fechaCuartos;
        public DateTime fechaCuartosFQ;

        public DateTime fechaSemifinales;
        public DateTime fechaSemifinalesFQ;

        public DateTime fechaPuesto;
        public DateTime fechaPuestoFQ;

        public DateTime fechaFinal;
        public DateTime fechaFinalFQ;

        public MainPage()
        {
            // Any exception below lands in the single catch, so a failure partway through leaves
            // the rest of the menu unwired.
            try
            {

                // Must run first: the named XAML controls used below are null until
                // InitializeComponent creates them.
                InitializeComponent();

                // LoadTimeJornadas runs before DayJornada, and both run before any header or menu
                // setup.
                LoadTimeJornadas();
                DayJornada();

                // The iOS branch sets the master page icon, and the Android branch shrinks the two
                // header buttons' fonts to 9.
                if (Device.OS == TargetPlatform.iOS)
                    cpMaster.Icon = "Menu.png";

                if (Device.OS == TargetPlatform.Android)
                {
                    btnHMRequest.FontSize = 9;
                    btnUserCoins.FontSize = 9;
                }

                // The stored value is written as "0" just before it is read back, so
                // numRequestNotificy is always 0 after construction; Convert.ToInt16 parses the
                // string, and the result is widened to int.
                Application.Current.Properties[Settings.REQUESTNOTIFICY_SHARED_PREF] = "0";
                numRequestNotificy = Convert.ToInt16(Application.Current.Properties[Settings.REQUESTNOTIFICY_SHARED_PREF]);

                clientQuiniela = new HttpClient();
                // Caps a buffered response at 256000 bytes; HttpClient fails any request whose
                // content exceeds this.
                clientQuiniela.MaxResponseContentBufferSize = 256000;

                // A missing key means guest; a stored value that is not a bool makes the cast
                // throw, which the outer catch handles.
                isLoggedIn = Application.Current.Properties.ContainsKey("IsLoggedIn") ? (bool)Application.Current.Properties["IsLoggedIn"] : false;

                if (isLoggedIn)
                {
                    alNotifications.IsVisible = true;
                    alUserCoins.IsVisible = true;

                    var gestureSolicitudes = new TapGestureRecognizer();
                    gestureSolicitudes.Tapped += (s, e) =>
                    {
                        BtnSolicitud_Clicked();
                    };

                    btnSolicitud.GestureRecognizers.Add(gestureSolicitudes);

                    // All six keys must exist when the user is logged in; the indexer throws
                    // KeyNotFoundException for a missing one, and then none of the menu handlers
                    // get wired.
                    id = Application.Current.Properties[Settings.ID_SHARED_PREF];
                    name = Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];
                    coins = Application.Current.Properties[Settings.COINS_SHARED_PREF];
                    email = Application.Current.Properties[Settings.EMAIL_SHARED_PREF];
                    photo = Application.Current.Properties[Settings.FOTO_SHARED_PREF];
                    user = Application.Current.Properties[Settings.CUENTA_SHARED_PREF];

                    // Runs before the header labels and avatar are filled in.
                    paymyAccountOnTap();

                    imgUser.Source = photo.ToString();
                    lbUserName.Text = name.ToString();

                    // The coin button widens with the digit count: "7" (length 1) gets 30, while
                    // "1500" (length 4) gets 30 + 4*4 = 46. A single digit therefore gets 30, not
                    // the 34 the general formula would give.
                    int num = coins.ToString().Length;

                    if (num == 1)
                        btnUserCoins.WidthRequest = 30;
                    else
                    {
                        int calculate = num * 4;
                        btnUserCoins.WidthRequest = 30 + calculate;
                    }

                    btnUserCoins.Text = coins.ToString();
                    lbUserId.Text = "ID: " + id;
                    lbUserEmail.Text = email.ToString();

                    // object.Equals is dispatched to the stored value, so a string "cuenta"
                    // matches by content. Only this account type can edit its avatar and name by
                    // tapping them.
                    if (user.Equals("cuenta"))
                    {
                        clientChangeName = new HttpClient();
                        clientChangeName.MaxResponseContentBufferSize = 256000;

                        var gestureImage = new TapGestureRecognizer();
                        gestureImage.Tapped += (s, e) =>
                        {
                            ChangeImage();
                        };

                        imgUser.GestureRecognizers.Add(gestureImage);

                        var gestureLbName = new TapGestureRecognizer();
                        gestureLbName.Tapped += (s, e) =>
                        {
                            ChangeName();
                        };

                        lbUserName.GestureRecognizers.Add(gestureLbName);
                    }
                }
                else
                {
                    // Guest header: the ID label and coin button are hidden, and the email label
                    // stays visible even though its text is not set here.
                    imgUser.Source = "http://sportsapp.example/profiles/imagesRandom/Invite.png";

                    lbUserName.Text = "Invitado";

                    lbUserId.IsVisible = false;
                    lbUserEmail.IsVisible = true;

                    btnUserCoins.IsVisible = false;
                }

                // From here down each menu row gets a TapGestureRecognizer and each info button a
                // Clicked handler; every one delegates to a separate method, apart from the two
                // inline pool handlers.
                tbiSetting.Clicked += (s, e) =>
                {
                    Settings_Activated();
                };

                var gHome = new TapGestureRecognizer();
                gHome.Tapped += (s, e) =>
                {
                    homeOnTap();
                };

                slHome.GestureRecognizers.Add(gHome);

                btnInfoHome.Clicked += (s, e) =>
                {
                    proMessage();
                };

                var gLigaMx = new TapGestureRecognizer();
                gLigaMx.Tapped += (s, e) =>
                {
                    ligaMxOnTap();
                };

                slLigaMx.GestureRecognizers.Add(gLigaMx);

                var gSubLigaMxCalendar = new TapGestureRecognizer();
                gSubLigaMxCalendar.Tapped += (s, e) =>
                {
                    statusModeOnTap();
                };

                slSubLigaMxCalendar.GestureRecognizers.Add(gSubLigaMxCalendar);

                var gSubLigaMxResults = new TapGestureRecognizer();
                gSubLigaMxResults.Tapped += (s, e) =>
                {
                    proResultsOnTap();
                };

                slSubLigaMxResults.GestureRecognizers.Add(gSubLigaMxResults);

                var gSubLigaMxPositions = new TapGestureRecognizer();
                gSubLigaMxPositions.Tapped += (s, e) =>
                {
                    payModeOnTap();
                };

                slSubLigaMxPositions.GestureRecognizers.Add(gSubLigaMxPositions);

                btnInfoLigaMx.Clicked += (s, e) =>
                {
                    mundialProOnTap();
                };

                var gBelbenixFree = new TapGestureRecognizer();
                gBelbenixFree.Tapped += (s, e) =>
                {
                    porrasFreeOnTap();
                };

                slBelbenixFree.GestureRecognizers.Add(gBelbenixFree);

                var gSubBelbenixFreeMyPools = new TapGestureRecognizer();
                // Async lambda so the guest branch can await the modal Login page.
                gSubBelbenixFreeMyPools.Tapped += async (s, e) =>
                {
                    if (isLoggedIn)
                    {
                        // Replaces the whole detail stack with a fresh NavigationPage rather than
                        // pushing onto the current one.
                        Detail = new NavigationPage(new HomePoolsIndividual()) { BarTextColor = Color.White };
                        // Set together with Detail, so code checking ON_BACK_PAGE can tell that a
                        // menu page is showing.
                        Settings.ON_BACK_PAGE = 1;
                        // Closes the side menu after switching pages.
                        IsPresented = false;
                    }
                    else
                        await Navigation.PushModalAsync(new Login());
                };

                slSubBelbenixFreeMyPools.GestureRecognizers.Add(gSubBelbenixFreeMyPools);

                var gSubBelbenixFreeMyResults = new TapGestureRecognizer();
                gSubBelbenixFreeMyResults.Tapped += (s, e) =>
                {
                    openViewFromHome();
                };

                slSubBelbenixFreeMyResults.GestureRecognizers.Add(gSubBelbenixFreeMyResults);

                var gSubBelbenixFreeMyScore = new TapGestureRecognizer();
                gSubBelbenixFreeMyScore.Tapped += (s, e) =>
                {
                    Scores();
                };

                slSubBelbenixFreeMyScore.GestureRecognizers.Add(gSubBelbenixFreeMyScore);

                btnInfoBelbenixFree.Clicked += (s, e) =>
                {
                    InfoIndividual();
                };

                btnInfoBelbenix.Clicked += (s, e) =>
                {
                    InfoPlay();
                };

                var gPlayVsBelbenix = new TapGestureRecognizer();
                gPlayVsBelbenix.Tapped += (s, e) =>
                {
                    PlayMachine();
                };

                slSubBelbenixPlayVsBelbenix.GestureRecognizers.Add(gPlayVsBelbenix);

                var gBelbenixResults = new TapGestureRecognizer();
                gBelbenixResults.Tapped += (s, e) =>
                {
                    DisablePool();
                };

                slSubBelbenixResults.GestureRecognizers.Add(gBelbenixResults);

                var gBelbenixGroup = new TapGestureRecognizer();
                gBelbenixGroup.Tapped += (s, e) =>
                {
                    Pools();
                };

                slBelbenixGroup.GestureRecognizers.Add(gBelbenixGroup);

                btnInfoBelbenixGroup.Clicked += (s, e) =>
                {
                    InfoGroup();
                };

                var gBelbenixPublic = new TapGestureRecognizer();
                // Same navigation pattern as the pools handler above, written as an early return:
                // guests get the Login modal and nothing else changes.
                gBelbenixPublic.Tapped += async (s, e) =>
                {
                    if (!isLoggedIn)
                    {
                        await Navigation.PushModalAsync(new Login());
                        return;
                    }
                    // Like the handler above, it swaps Detail, sets ON_BACK_PAGE to 1 and closes
                    // the menu.
                    Detail = new NavigationPage(new TPPoolsPublic()) { BarTextColor = Color.White };
                    Settings.ON_BACK_PAGE = 1;
                    IsPresented = false;
                };

                slBelbenixPublic.GestureRecognizers.Add(gBelbenixPublic);

                var gFaceook = new TapGestureRecognizer();
                gFaceook.Tapped += (s, e) =>
                {
                    onShareFacebook();
                };

                slFacebook.GestureRecognizers.Add(gFaceook);

            }
            catch (Exception)
            {
                // The alert task is not awaited, so the constructor returns right away and the
                // page is shown in whatever state it reached.
                DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }
    }
}
