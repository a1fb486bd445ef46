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
            BackgroundColor = Color.FromHex("#80000000");
            var btnClose = new Button { Text = "Cerrar" };
            btnClose.Clicked += async (s, e) => await Navigation.PopPopupAsync();
            Content = new StackLayout { Margin = 20, Padding = 20, BackgroundColor = Color.White, VerticalOptions = LayoutOptions.Center, Children = { btnClose } };
        }
    }
}
