/*
 * Shows one public pool ("room") to the current user. The constructor fills labels from its
 * arguments and decides whether removal is still allowed. It then starts two form POSTs to
 * Settings.PUBLIC, which fill the participants list and the user's points label. Those calls, and
 * the removal handler, depend on id, room and idUsuario_crear, which the constructor sets before
 * starting them. All requests use that same endpoint and differ only in the first form pair, which
 * names the operation. The remove button takes one of two server paths, depending on whether the
 * current user created the room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using belvivex.Views;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views {
    public partial class HomePoolsPublicInfo : ContentPage {
        /// <summary>
        /// Each loader assigns a new client here on every call, so these fields only hold the most
        /// recent instance.
        /// </summary>
        HttpClient clientPeolpePointsPublic;
        HttpClient clientUserPoints;

        /// <summary>
        /// Coin balance, read from the app's persisted properties at construction time.
        /// </summary>
        int haveKinis;
        /// <summary>
        /// The room's coin amount (constructor argument c), sent with both kinds of removal
        /// request.
        /// </summary>
        int kinisForRoom;
        /// <summary>
        /// Per-round flags from the caller. TimeJornadas treats a value of 1 as the round that
        /// controls removal.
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

        /// <summary>
        /// id is the signed-in user from app properties and idUsuario_crear is the room's creator.
        /// BtnRemoveRoom_Clicked compares the two to choose its request.
        /// </summary>
        int id, room, idUsuario_crear;
        int items;

        /// <summary>
        /// The round flags j1 to j17 are kept in fields and also passed unchanged to PoolsPublicSJ
        /// when btnMyPools is tapped.
        /// </summary>
        public HomePoolsPublicInfo(int idU_c, string nP, int p, string pS, int r, int c, int tC, int j1, int j2, int j3, int j4, int j5, int j6, int j7, int j8, int j9, int j10, int j11, int j12, int j13, int j14, int j15, int j16, int j17) {
            InitializeComponent();
            try {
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
                lbNamePools.Text = nP;
                lbPrizeS.Text = pS;
                lbCoins.Text = c.ToString ();
                lbTotalCoins.Text = tC.ToString ();
                kinisForRoom = c;
                // Runs before the loaders start. If any configured round date fails to parse, the
                // catch below shows the alert and neither button handler is attached.
                TimeJornadas ();
                // If either key is missing from Application.Current.Properties, the lookup throws
                // and the catch below handles it.
                id = Convert.ToInt32 (Application.Current.Properties [Settings.ID_SHARED_PREF]);
                haveKinis = Convert.ToInt32 (Application.Current.Properties [Settings.COINS_SHARED_PREF]);
                idUsuario_crear = idU_c;
                room = r;
                // Both loaders are async void. They run concurrently, are not awaited, and each
                // reports its own errors.
                loadPeolpePointsPublic ();
                loadPoints ();
                btnMyPools.Clicked += async (sender, e) => {
                    await Navigation.PushAsync (new PoolsPublicSJ (idU_c,
                        nP,
                        p,
                        pS,
                        r,
                        c,
                        tC,
                        j1,
                        j2,
                        j3,
                        j4,
                        j5,
                        j6,
                        j7,
                        j8,
                        j9,
                        j10,
                        j11,
                        j12,
                        j13,
                        j14,
                        j15,
                        j16,
                        j17));
                };
                btnRemoveRoom.Clicked += BtnRemoveRoom_Clicked;
            } catch {
                // The alert is not awaited because a constructor cannot await.
                DisplayAlert ("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }

        async void loadPeolpePointsPublic() {
            try {
                clientPeolpePointsPublic = new HttpClient ();
                clientPeolpePointsPublic.MaxResponseContentBufferSize = 50000;
                // string.Format with an empty argument fills a {0} placeholder in Settings.PUBLIC,
                // if it has one. Otherwise the URL is left unchanged.
                var uri = new Uri (string.Format (Settings.PUBLIC, string.Empty));
                var values = new Dictionary<string, string>
                 {
                     {"loadPeolpePointsPublic","loadPeolpePointsPublic" },
                     {"idUsuario",id.ToString () },
                     {"idUsuario_crear",idUsuario_crear.ToString () },
                     {"room",room.ToString() }
                 };
                var encodedItems = new FormUrlEncodedContent (values);
                // Responses larger than the 50000-byte buffer limit make the read fail, which ends
                // in the catch alert.
                var response = await clientPeolpePointsPublic.PostAsync (uri, encodedItems);
                // When the status is not successful, nothing happens and the list keeps its
                // previous ItemsSource.
                if (response.IsSuccessStatusCode) {
                    var content = await response.Content.ReadAsStringAsync ();
                    var dataServer = JsonConvert.DeserializeObject<PublicPeoplePointss> (content);
                    // If the JSON lacks publicPeoplePoints, ToList throws on null and the user
                    // sees the alert.
                    lvPublicPeoplePoints.ItemsSource = dataServer.publicPeoplePoints.ToList ();
                }
            } catch {
                await DisplayAlert ("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }

        async void loadPoints() {
            try {
                clientUserPoints = new HttpClient ();
                clientUserPoints.MaxResponseContentBufferSize = 50000;
                var uri = new Uri (string.Format (Settings.PUBLIC, string.Empty));
                var values = new Dictionary<string, string>
                 {
                     {"loadUserPoints","loadUserPoints" },
                     {"idUsuario", id.ToString () },
                     {"room", room.ToString() }
                 };
                var encodedItems = new FormUrlEncodedContent (values);
                var response = await clientUserPoints.PostAsync (uri, encodedItems);
                if (response.IsSuccessStatusCode) {
                    var content = await response.Content.ReadAsStringAsync ();
                    var dataServer = JsonConvert.DeserializeObject<PublicUserPointss> (content);
                    // Each pass overwrites the label, so it ends up showing the last item's
                    // points. An empty list leaves the label's previous text.
                    foreach (var item in dataServer.publicUserPoints) {
                        lbPoints.Text = item.points.ToString ();
                    }
                }
            } catch {
                await DisplayAlert ("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }

        async void BtnRemoveRoom_Clicked(object sender, EventArgs e) {
            try {
            // The creator and other users hit different server operations, warning texts and
            // success checks.
            if (idUsuario_crear == id) {
                var adminAnswer = await DisplayAlert ("¿Estas seguro?", "Si eliminas la quiniela actual perderás el 50% de los Kinicoins apostado y 100% de regresan los Kinicoins a usuarios", "Si", "No");
                if (adminAnswer) {
                    // A loading popup covers the page during the request. Every path after this
                    // point pops it again.
                    await Navigation.PushPopupAsync (new TransparentLoading ());
                    var clientRemoveRoom = new HttpClient ();
                    clientRemoveRoom.MaxResponseContentBufferSize = 50000;
                    var uri = new Uri (Settings.PUBLIC);
                    var values = new Dictionary<string, string>
                    {
                        {"adminRemoveRoom","adminRemoveRoom" },
                        {"idUsuario", id.ToString () },
                        {"room", room.ToString() },
                        {"kinisForRoom",kinisForRoom.ToString() }
                    };
                    var encodedItems = new FormUrlEncodedContent (values);
                    var response = await clientRemoveRoom.PostAsync (uri, encodedItems);
                    var content = await response.Content.ReadAsStringAsync ();
                    // On the creator path only the body text is checked. The HTTP status is never
                    // examined.
                    if (content.Equals ("correctRemoveRoom")) {
                        // The iOS and Android branches show the same message. On any other
                        // platform no message appears.
                        if (Device.OS == TargetPlatform.iOS) {
                            DependencyService.Get<IMessage> ().LongAlert ("Se ha eliminado correctamente");
                        }
                        if (Device.OS == TargetPlatform.Android) {
                            DependencyService.Get<IMessage> ().LongAlert ("Se ha eliminado correctamente");
                        }
                        // The popup is dismissed before the page is popped, so the user returns to
                        // the previous page without the overlay.
                        await Navigation.PopPopupAsync ();
                        await Navigation.PopAsync ();
                    } else {
                        await DisplayAlert ("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                        await Navigation.PopPopupAsync ();
                    }
                }
            } else {
                var adminAnswer = await DisplayAlert ("¿Estas seguro?", "Si eliminas la quiniela actual perderás el 50% de los Kinicoins apostado", "Si", "No");
                if (adminAnswer) {
                    await Navigation.PushPopupAsync (new TransparentLoading ());
                    var clientRemoveRoom = new HttpClient ();
                    clientRemoveRoom.MaxResponseContentBufferSize = 50000;
                    var uri = new Uri (Settings.PUBLIC);
                    var values = new Dictionary<string, string>
                    {
                        {"userRemoveRoom","userRemoveRoom" },
                        {"idUsuario", id.ToString () },
                        {"room", room.ToString() },
                        {"kinisForRoom",kinisForRoom.ToString() }
                    };
                    var encodedItems = new FormUrlEncodedContent (values);
                    var response = await clientRemoveRoom.PostAsync (uri, encodedItems);
                    var content = await response.Content.ReadAsStringAsync ();
                    // On the non-creator path, success requires both a 2xx status and a body of
                    // exactly "1". Anything else shows the alert and leaves the page open.
                    if (!response.IsSuccessStatusCode || !content.Equals ("1")) {
                        await DisplayAlert ("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                        await Navigation.PopPopupAsync ();
                        return;
                    }
                    if (Device.OS == TargetPlatform.iOS) {
                        DependencyService.Get<IMessage> ().LongAlert ("Se ha eliminado correctamente");
                    }
                    if (Device.OS == TargetPlatform.Android) {
                        DependencyService.Get<IMessage> ().LongAlert ("Se ha eliminado correctamente");
                    }
                    await Navigation.PopPopupAsync ();
                    await Navigation.PopAsync ();
                }
            }
            } catch {
                // The pop is wrapped in its own try because the exception may have occurred before
                // the popup was pushed, for example while the confirmation was showing. A failed
                // pop must not stop the alert from showing.
                try { await Navigation.PopPopupAsync (); } catch { }
                await DisplayAlert ("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Disables btnRemoveRoom once the controlling round's configured start time has passed.
        /// Otherwise the button keeps its state from XAML.
        /// </summary>
        void TimeJornadas() {
            string format = "HH:mm:ss MM/dd/yyyy";
            var culture = new System.Globalization.CultureInfo ("es-MX");
            var currentDateTime = DateTime.Now;
            // Formatting now and parsing it back drops the sub-second part, so the comparison is
            // to the second. For example, 14:05:30.750 becomes 14:05:30.
            DateTime cDT = DateTime.ParseExact (currentDateTime.ToString (format, culture), format, culture);
            // All dates are parsed before any flag is checked, so one malformed Settings value
            // throws even when its round is not the selected one.
            DateTime dt1 = DateTime.ParseExact (Settings.fechaJornada1FQ, format, culture);
            DateTime dt2 = DateTime.ParseExact (Settings.fechaJornada2FQ, format, culture);
            DateTime dt3 = DateTime.ParseExact (Settings.fechaJornada3FQ, format, culture);
            DateTime dt4 = DateTime.ParseExact (Settings.fechaJornada4FQ, format, culture);
            DateTime dt5 = DateTime.ParseExact (Settings.fechaJornada5FQ, format, culture);
            DateTime dt6 = DateTime.ParseExact (Settings.fechaJornada6FQ, format, culture);
            DateTime dt7 = DateTime.ParseExact (Settings.fechaJornada7FQ, format, culture);
            DateTime dt8 = DateTime.ParseExact (Settings.fechaJornada8FQ, format, culture);
            DateTime dt9 = DateTime.ParseExact (Settings.fechaJornada9FQ, format, culture);
            DateTime dt10 = DateTime.ParseExact (Settings.fechaJornada10FQ, format, culture);
            DateTime dt11 = DateTime.ParseExact (Settings.fechaJornada11FQ, format, culture);
            DateTime dt12 = DateTime.ParseExact (Settings.fechaJornada12FQ, format, culture);
            DateTime dt13 = DateTime.ParseExact (Settings.fechaJornada13FQ, format, culture);
            DateTime dt14 = DateTime.ParseExact (Settings.fechaJornada14FQ, format, culture);
            DateTime dt15 = DateTime.ParseExact (Settings.fechaJornada15FQ, format, culture);

            // The else-if chain uses only the first flag equal to 1, in round order. If j3 and j5
            // are both 1, only dt3 is compared. If no flag is 1, nothing changes.
            if (jornada1 == 1) {
                // CompareTo below zero means the round date is earlier than now. A date equal to
                // the current second leaves the button enabled.
                if (dt1.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada2 == 1) {
                if (dt2.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada3 == 1) {
                if (dt3.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada4 == 1) {
                if (dt4.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada5 == 1) {
                if (dt5.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada6 == 1) {
                if (dt6.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada7 == 1) {
                if (dt7.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada8 == 1) {
                if (dt8.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada9 == 1) {
                if (dt9.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada10 == 1) {
                if (dt10.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada11 == 1) {
                if (dt11.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada12 == 1) {
                if (dt12.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada13 == 1) {
                if (dt13.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada14 == 1) {
                if (dt14.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            } else if (jornada15 == 1) {
                if (dt15.CompareTo (cDT) < 0) {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
        }
    }
}
