/*
 * Popup that waits for a Facebook login outcome sent through the app's MessagingCenter, then
 * closes itself and relays that outcome.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;

namespace belvivex.Views
{
    public class LoginFacebook : Rg.Plugins.Popup.Pages.PopupPage
    {
        public LoginFacebook()
        {
            // Each handler unsubscribes only its own message, so the other subscription stays
            // registered after one outcome. The relay message is sent without waiting for the pop
            // to finish.
            MessagingCenter.Subscribe<App>((App)Application.Current, "SuccessFacebook", (sender) => { 
                Navigation.PopPopupAsync();
                MessagingCenter.Unsubscribe<App>((App)Application.Current, "SuccessFacebook");
                MessagingCenter.Send<App>((App)Application.Current, "GoLoginFacebook");
            });
            MessagingCenter.Subscribe<App>((App)Application.Current, "CancelledFacebook", (sender) => { 
                Navigation.PopPopupAsync();
                MessagingCenter.Unsubscribe<App>((App)Application.Current, "CancelledFacebook");
                MessagingCenter.Send<App>((App)Application.Current, "GoCancelledFacebook");
            });
        }
    }
}
