/*
 * Shows a popup with a dimmed backdrop and a column of buttons that each switch the app to another
 * page. A button closes the popup first, then does one of three things: it sends a guest to Login,
 * pushes its page modally, or makes a fresh page the MasterDetailPage's detail.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace belvivex.Views
{
    /// <summary>
    /// Quick menu that the home tabs open: each entry opens its page and closes the popup.
    /// </summary>
    public class TransparentFastMenu : Rg.Plugins.Popup.Pages.PopupPage
    {
        public TransparentFastMenu()
        {
            // The leading 80 is the alpha of an ARGB hex color, so the screen behind stays partly
            // visible.
            BackgroundColor = Color.FromHex("#80000000");
            var btnClose = new Button { Text = "Cerrar" };
            btnClose.Clicked += async (s, e) => await Navigation.PopPopupAsync();
            Content = new StackLayout
            {
                Margin = 20, Padding = 20, BackgroundColor = Color.White, VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    Entry("Mis quinielas", () => new HomePoolsIndividual(), false, true),
                    Entry("Vaxal Grupal", () => new HomePoolsGroup(), false, true),
                    Entry("Vaxal Público", () => new HomePoolsPublic(), false, true),
                    Entry("Notificaciones", () => new NotificationsAll(), true, true),
                    Entry("Calendario", () => new Calendar(), false, false),
                    btnClose,
                },
            };
        }

        /// <summary>An entry: the page becomes the main page's detail (or is pushed modal); a guest goes to Login where it needs an account.</summary>
        Button Entry(string text, Func<Page> page, bool modal, bool account)
        {
            var button = new Button { Text = text };
            button.Clicked += async (s, e) =>
            {
                await Navigation.PopPopupAsync();
                var main = (MasterDetailPage)Application.Current.MainPage;
                // A missing IsLoggedIn key counts as a guest instead of throwing. Entries built
                // with account false, such as Calendar, skip this check.
                if (account && !(Application.Current.Properties.ContainsKey("IsLoggedIn") && (bool)Application.Current.Properties["IsLoggedIn"]))
                    await main.Navigation.PushModalAsync(new Login());
                else if (modal)
                    await main.Navigation.PushModalAsync(page());
                else
                {
                    // The page factory runs only on click, so each tap builds a new page.
                    // ON_BACK_PAGE is set only on this detail path.
                    main.Detail = new NavigationPage(page()) { BarTextColor = Color.White };
                    Settings.ON_BACK_PAGE = 1;
                }
            };
            return button;
        }
    }
}
