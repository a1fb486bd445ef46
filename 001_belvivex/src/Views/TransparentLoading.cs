using Xamarin.Forms;

namespace belvivex.Views
{
    /// <summary>
    /// Loading popup that pages push before a request and pop after it.
    /// </summary>
    public class TransparentLoading : Rg.Plugins.Popup.Pages.PopupPage
    {
        public TransparentLoading()
        {
            BackgroundColor = Color.FromHex("#80000000");
            Content = new ActivityIndicator { IsRunning = true, Color = Color.White, VerticalOptions = LayoutOptions.Center };
        }
    }
}
