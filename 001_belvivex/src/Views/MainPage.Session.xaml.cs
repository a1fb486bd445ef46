/*
 * Manages the session and the background refresh for MainPage. btnLogout_Clicked_Async confirms,
 * blanks the stored session keys in Application.Current.Properties and replaces the app's MainPage
 * with Main. For a logged-in user, OnAppearing loads the round dates, starts a 3-second poll,
 * registers the OneSignal id when needed, reloads a changed photo and insists on connectivity. The
 * poll refreshes the invitation badge and coin badge only while this page is still the app's
 * MainPage. GetJornadas stores the round dates on Settings and, when they have changed, calls
 * JornadasModel.DateConvertText.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;

using Com.OneSignal;
using Com.OneSignal.Abstractions;
using Plugin.LocalNotifications;
using Plugin.Connectivity;
using Newtonsoft.Json;

using belvivex.Models;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {
        public int numCoins;

        private async void btnLogout_Clicked_Async(object sender, EventArgs e)
        {
            if (isLoggedIn)
            {
                var answer = await DisplayAlert("Cerrar Sesión", "¿Estas seguro que deseas salir?", "Si", "No");

                if (answer == true)
                {
                    // Each session key is overwritten with an empty string rather than removed, so
                    // later lookups by key still find an entry.
                    Application.Current.Properties["IsLoggedIn"] = false;
                    Application.Current.Properties[Settings.ID_SHARED_PREF] = "";
                    Application.Current.Properties[Settings.EMAIL_SHARED_PREF] = "";
                    Application.Current.Properties[Settings.NOMBRE_SHARED_PREF] = "";
                    Application.Current.Properties[Settings.FOTO_SHARED_PREF] = "";
                    Application.Current.Properties[Settings.CUENTA_SHARED_PREF] = "";
                    Application.Current.Properties[Settings.TOKEN_FB_SHARED_PREF] = "";
                    Application.Current.Properties[Settings.NOTIFICY_SHARED_PREF] = "";
                    Application.Current.Properties[Settings.REQUESTNOTIFICY_SHARED_PREF] = "";

                    Application.Current.Properties[Settings.ID_FACEBOOK_SHARED_PREF] = "";
                    Application.Current.Properties[Settings.ID_ONESIGNAL_SHARED_PREF] = "";
                    Application.Current.Properties[Settings.ID_ONESIGNAL_CLON_SHARED_PREF] = "";
                    Application.Current.Properties[Settings.STATUS_ONESIGNAL_SHARED_PREF] = "";

                    // Replacing MainPage drops this page. On its next tick onNotificationsTimer
                    // sees MainPage is no longer this page and stops the poll.
                    Application.Current.MainPage = new Main();
                }
            }
            else
            {
                await Navigation.PushModalAsync(new Login());
            }
        }

        protected override async void OnAppearing()
        {

            base.OnAppearing();

            if(isLoggedIn)
            {
                // GetJornadas is async void and not awaited, so the steps below run while the
                // dates may still be loading.
                GetJornadas();

                try
                {
                    // pollStarted guards this call, so reappearing does not start a second timer.
                    startNotificationsTimer();

                    LoadLocalNotifications();
                    // A stored status of 0 means the device id has not been registered yet. A
                    // non-numeric value throws, and the catch then skips every remaining step of
                    // this block, including the photo reload and the connectivity check.
                    if (Convert.ToInt16(Application.Current.Properties[Settings.STATUS_ONESIGNAL_SHARED_PREF]) == 0)
                    {
                        registerOnesignal();
                    }
                    else
                    {
                        // When the stored clone id differs from the registered id, the
                        // IdsAvailable callback records the device's current id as the clone.
                        // Registration is repeated if the registered id does not match it.
                        if (Application.Current.Properties[Settings.ID_ONESIGNAL_CLON_SHARED_PREF].Equals(Application.Current.Properties[Settings.ID_ONESIGNAL_SHARED_PREF]) == false)
                        {
                            string idOnesignal = "";
                            OneSignal.Current.IdsAvailable((idUser, tokenOnesignal) =>
                            {
                                Application.Current.Properties[Settings.ID_ONESIGNAL_CLON_SHARED_PREF] = idUser;
                                idOnesignal = idUser;
                            });

                            if (Application.Current.Properties[Settings.ID_ONESIGNAL_SHARED_PREF].Equals(idOnesignal) == false)
                            {
                                registerOnesignal();
                            }
                        }
                    }

                    // When the static flag is 1, the stored photo URL is loaded into imgUser and
                    // the flag is reset to 0, so each raise causes one reload.
                    if (Models.UserImageActual.ifImageActual == 1)
                    {
                        imgUser.Source = Application.Current.Properties[Settings.FOTO_SHARED_PREF].ToString();
                        Models.UserImageActual.ifImageActual = 0;
                    }

                    // The alert repeats after each dismissal until the device reports a
                    // connection.
                    while (!CrossConnectivity.Current.IsConnected)
                    {
                        await DisplayAlert("Error", "Necesitas conectar a internet, por favor", "De acuerdo");
                    }
                }
                catch
                {
                }
            }
        }

        private async void startNotificationsTimer()
        {
            if (pollStarted) return;
            pollStarted = true;
            // Device.StartTimer calls onNotificationsTimer every 3 seconds until the callback
            // returns false.
            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(3), onNotificationsTimer);
        }

        protected bool onNotificationsTimer()
        {
            // Returning false stops the timer for good once this page is no longer the app's
            // MainPage.
            if (Application.Current.MainPage != this) return false;
            // The refresh is not awaited, so each tick starts new requests even if the previous
            // tick's requests are still running.
            loadNotificationsAndCoins();
            return true;
        }

        private async void loadNotificationsAndCoins()
        {
            try
            {
                clientNotification = new HttpClient();

                Uri uriNotifications = new Uri(Settings.NOTIFICATIONS_ALL);

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_id", id.ToString()),
                    new KeyValuePair<string, string>("howManyRequest", "howManyRequest")
                });

                var response = await clientNotification.PostAsync(uriNotifications, formContent);
                string jsonResult = response.Content.ReadAsStringAsync().Result;

                // The badge and the notification change only when the count differs from the
                // stored one. Example: stored "0" and reply "2" store "2", set the badge to "2"
                // and show "Tienes 2 invitaciones". A later reply of "2" changes nothing. A reply
                // of "1" uses the singular message, and "0" updates the badge silently.
                if (Convert.ToInt16(Application.Current.Properties[Settings.REQUESTNOTIFICY_SHARED_PREF].ToString()) != Convert.ToInt16(jsonResult))
                {

                    Application.Current.Properties[Settings.REQUESTNOTIFICY_SHARED_PREF] = jsonResult;

                    numNotificy = Convert.ToInt16(jsonResult);
                    btnHMRequest.Text = jsonResult;

                    if (Convert.ToInt16(jsonResult) == 1)
                    {
                        CrossLocalNotifications.Current.Show("Notificación Vaxal", "Tienes una invitación", 0);
                    }
                    else if (Convert.ToInt16(jsonResult) != 0)
                    {
                        CrossLocalNotifications.Current.Show("Notificación Vaxal", "Tienes " + jsonResult + " invitaciones", 0);
                    }
                }
                

                // The coin count comes from a second request with its own client, sent after the
                // invitation check in the same try block. An exception in the first request
                // therefore also skips this one.
                clientCoins = new HttpClient();

                Uri uriCoins = new Uri(Settings.PLAYVSMACHINE);

                var formContentCoin = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("thereAreCoins", "thereAreCoins")
                });

                var responseCoin = await clientCoins.PostAsync(uriCoins, formContentCoin);
                string jsonResultCoin = responseCoin.Content.ReadAsStringAsync().Result;

                // Coins are parsed as Int32, unlike the Int16 used for invitations, and the button
                // changes only when the count differs from the stored one.
                if(Convert.ToInt32(Application.Current.Properties[Settings.COINS_SHARED_PREF].ToString()) != Convert.ToInt32(jsonResultCoin))
                {
                    Application.Current.Properties[Settings.COINS_SHARED_PREF] = jsonResultCoin;
                    // The button width follows the number of digits. One digit gives 30. Otherwise
                    // it is 30 plus 4 per digit, so "25" gives 38 and "250" gives 42.
                    int wiseCoins = jsonResultCoin.Length;
                    if(wiseCoins == 1)
                    {
                        btnUserCoins.WidthRequest = 30;
                    }
                    else
                    {
                        int widthCoin = wiseCoins * 4;
                        btnUserCoins.WidthRequest = 30 + widthCoin;
                    }
                    btnUserCoins.Text = jsonResultCoin;
                }
            }
            catch
            {
            }
        }

        private async void GetJornadas()
        {
            try
            {
                HttpClient clientNotifications = new HttpClient();

                Uri uri = new Uri(Settings.TIME_JORNADAS);
                var response = await clientNotifications.GetAsync(uri);
                string jsonResult = response.Content.ReadAsStringAsync().Result;
                var timesJornadas = JsonConvert.DeserializeObject<TimeJornadas>(jsonResult);

                // IsWise becomes true when the id-0 entry brings a new or changed date compared
                // with Settings.fechaJornada0. Only then are the round dates written.
                Boolean IsWise = false;
                // Entries are handled in list order, so any entry that comes before the id-0 entry
                // is skipped, because IsWise is still false at that point.
                foreach (TimeJornada TJ in timesJornadas.timeJornadas)
                {
                    if (TJ.idJornada_id == 0)
                    {
                        // An empty fechaJornada0 means no dates have been stored yet, so the first
                        // load always counts as a change.
                        if (Settings.fechaJornada0.Equals(""))
                        {
                            Settings.fechaJornada0 = TJ.dateJornada;
                            IsWise = true;
                        }
                        else
                        {
                            if(!TJ.dateJornada.Equals(Settings.fechaJornada0))
                            {
                                Settings.fechaJornada0 = TJ.dateJornada;
                                IsWise = true;
                            }
                        }
                    }
                        
                    // Ids 1 to 15 fill fechaJornada1 to fechaJornada15. Each round stores three
                    // dates: dateJornada, dateJornadaFQ and dateJornadaR.
                    if (IsWise)
                    { 
                        if (TJ.idJornada_id == 1)
                        {
                            Settings.fechaJornada1 = TJ.dateJornada;
                            Settings.fechaJornada1FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada1R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 2)
                        {
                            Settings.fechaJornada2 = TJ.dateJornada;
                            Settings.fechaJornada2FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada2R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 3)
                        {
                            Settings.fechaJornada3 = TJ.dateJornada;
                            Settings.fechaJornada3FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada3R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 4)
                        {
                            Settings.fechaJornada4 = TJ.dateJornada;
                            Settings.fechaJornada4FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada4R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 5)
                        {
                            Settings.fechaJornada5 = TJ.dateJornada;
                            Settings.fechaJornada5FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada5R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 6)
                        {
                            Settings.fechaJornada6 = TJ.dateJornada;
                            Settings.fechaJornada6FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada6R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 7)
                        {
                            Settings.fechaJornada7 = TJ.dateJornada;
                            Settings.fechaJornada7FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada7R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 8)
                        {
                            Settings.fechaJornada8 = TJ.dateJornada;
                            Settings.fechaJornada8FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada8R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 9)
                        {
                            Settings.fechaJornada9 = TJ.dateJornada;
                            Settings.fechaJornada9FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada9R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 10)
                        {
                            Settings.fechaJornada10 = TJ.dateJornada;
                            Settings.fechaJornada10FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada10R = TJ.dateJornadaR;
                        }
                        if (TJ.idJornada_id == 11)
                        {
                            Settings.fechaJornada11 = TJ.dateJornada;
                            Settings.fechaJornada11FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada11R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 12)
                        {
                            Settings.fechaJornada12 = TJ.dateJornada;
                            Settings.fechaJornada12FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada12R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 13)
                        {
                            Settings.fechaJornada13 = TJ.dateJornada;
                            Settings.fechaJornada13FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada13R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 14)
                        {
                            Settings.fechaJornada14 = TJ.dateJornada;
                            Settings.fechaJornada14FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada14R = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 15)
                        {
                            Settings.fechaJornada15 = TJ.dateJornada;
                            Settings.fechaJornada15FQ = TJ.dateJornadaFQ;
                            Settings.fechaJornada15R = TJ.dateJornadaR;
                        }

                        // Ids 16 to 20 fill octavos, cuartos, semifinales, puesto and final in
                        // that order, the same numbering CreatePool_Pressed uses for
                        // jornadaSiguiente 16 to 20.
                        if (TJ.idJornada_id == 16)
                        {
                            Settings.fechaOctavos = TJ.dateJornada;
                            Settings.fechaOctavosFQ = TJ.dateJornadaFQ;
                            Settings.fechaOctavosR = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 17)
                        {
                            Settings.fechaCuartos = TJ.dateJornada;
                            Settings.fechaCuartosFQ = TJ.dateJornadaFQ;
                            Settings.fechaCuartosR = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 18)
                        {
                            Settings.fechaSemifinales = TJ.dateJornada;
                            Settings.fechaSemifinalesFQ = TJ.dateJornadaFQ;
                            Settings.fechaSemifinalesR = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 19)
                        {
                            Settings.fechaPuesto = TJ.dateJornada;
                            Settings.fechaPuestoFQ = TJ.dateJornadaFQ;
                            Settings.fechaPuestoR = TJ.dateJornadaR;
                        }

                        if (TJ.idJornada_id == 20)
                        {
                            Settings.fechaFinal = TJ.dateJornada;
                            Settings.fechaFinalFQ = TJ.dateJornadaFQ;
                            Settings.fechaFinalR = TJ.dateJornadaR;
                        }
                    }
                }

                // DateConvertText runs only when the id-0 date was new or changed, so an unchanged
                // schedule skips it.
                if(IsWise)
                {
                    JornadasModel DateTimes = new JornadasModel();
                    DateTimes.DateConvertText();
                }
            }
            catch(Exception timeE)
            {
            }
        }
        
        private async void registerOnesignal()
        {
            try
            {
                string idOnesignal = "";
                // The TaskCompletionSource turns the IdsAvailable callback into something
                // awaitable, and TrySetResult is harmless if the callback fires more than once.
                var idsAvailable = new System.Threading.Tasks.TaskCompletionSource<bool>();

                OneSignal.Current.IdsAvailable((idUser, tokenOnesignal) =>
                {
                    idOnesignal = idUser;
                    idsAvailable.TrySetResult(true);
                });
                await idsAvailable.Task;

                // Only ids longer than 8 characters are posted; an empty or shorter id ends the
                // method without sending anything.
                if (idOnesignal.Length > 8)
                {
                    HttpClient clientOneSignal = new HttpClient();

                    clientOneSignal.MaxResponseContentBufferSize = 256000;

                    Uri uriOneSignal = new Uri(Settings.ONESIGNAL);

                    string content = string.Empty;

                    var form = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("register", "register"),
                        new KeyValuePair<string, string>("idOnesignal", idOnesignal),
                        new KeyValuePair<string, string>("idUsuario", id.ToString())
                    });

                    var response = await clientOneSignal.PostAsync(uriOneSignal, form);
                    string jsonResult = response.Content.ReadAsStringAsync().Result;

                    // On reply 1 the id is stored and the status becomes "1", so the next
                    // OnAppearing takes the comparison branch instead of registering again.
                    if (Convert.ToInt16(jsonResult) == 1)
                    {
                        Application.Current.Properties[Settings.ID_ONESIGNAL_SHARED_PREF] = idOnesignal;
                        Application.Current.Properties[Settings.STATUS_ONESIGNAL_SHARED_PREF] = "1";
                    }
                }
            }
            catch
            {
            }
            
        }
    }
    
}
