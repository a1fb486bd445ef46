/*
 * Sets up the app at launch. It starts a version check, initializes OneSignal, and makes the
 * progress-bar page the first screen. The version check gets the installed version from a platform
 * service and posts a platform code to Settings.APP_VERSION. It then compares the server's reply
 * with the local value. If they differ, it asks the user whether to open the store page for the
 * current platform. Errors inside the queued check are caught and dropped, so they raise no alert.
 */
using Com.OneSignal;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;

namespace belvivex
{
    public class App : Application
    {
        public App()
        {
            // Called before MainPage is set. It only reads the local version and queues the
            // network check on the main thread, so the constructor goes on without waiting for the
            // server.
            VersionBelbenix();
            OneSignal.Current.StartInit("YOUR_ONESIGNAL_APP_ID").EndInit();
            MainPage = new Views.MainProgessBar();
        }

        async void VersionBelbenix()
        {
            // The version is read once, outside the try, and the queued lambda captures it.
            var appVersion = DependencyService.Get<Controllers.IAppVersion>().GetVersion();

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The platform code is "1" on Android and "2" on iOS. Any other platform posts
                    // an empty string.
                    string device = "";

                    if (Device.OS == TargetPlatform.Android)
                    {
                        device = "1";
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        device = "2";
                    }

                    string verifyProcess;
                    using (var client = new HttpClient())
                    {
                    var content2 = new FormUrlEncodedContent(new[]
                    {
                    new KeyValuePair<string, string>("platforms", device)
                });

                    // The HTTP status is not checked, so the body of an error response is compared
                    // like a version string.
                    using (HttpResponseMessage result = await client.PostAsync(new Uri(Settings.APP_VERSION), content2))
                    {
                    verifyProcess = result.Content.ReadAsStringAsync().Result;
                    }
                    }

                    // This is an exact ordinal string comparison with no ordering of versions. Any
                    // difference triggers the prompt: an older value, a trailing newline, or a
                    // null local version.
                    if (!verifyProcess.Equals(appVersion))
                    {
                        // DisplayAlert returns true for the first (accept) button and false for
                        // the second.
                        var resp = await MainPage.DisplayAlert("Versión Belbenix", "Necesitas descargar la nueva versión de Belbenix, es posible seguir con la versión anterior pero puede que existan problemas de funcionamiento.", "Ir a la tienda", " No, continuar con la versión anterior");

                        // Declining does nothing further, and the app keeps running the installed
                        // version.
                        if (resp)
                        {
                            if (Device.OS == TargetPlatform.Android)
                            {
                                Device.OpenUri(new Uri("https://play.google.com/store/apps/details?id=com.example.mundialpro"));
                            }

                            if (Device.OS == TargetPlatform.iOS)
                            {
                                Device.OpenUri(new Uri("https://itunes.apple.com/us/app/mundial/idYOUR_APP_STORE_ID?l=es"));
                            }
                        }
                    }
                }
                catch
                {

                }


            });

        }

        protected override async void OnStart()
        {
            try
            {
            }
            catch { }
        }

        protected override void OnSleep()
        {
            try
            {
                
            }
            catch { }
        }

        protected override void OnResume()
        {
            try
            {
              
            }
            catch { }
        }
    }
}
