/*
 * Popup that shows the image at the given URL full size and closes itself when its close button is
 * tapped. Errors during setup are ignored.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class TransparentImageFullSize : Rg.Plugins.Popup.Pages.PopupPage
    {
        public TransparentImageFullSize(string imgUrl)
        {
            try
            {
                InitializeComponent();

                imgFullSize.Source = imgUrl;

                btnClose.Clicked += async (s, e) =>
                {
                    await Navigation.PopPopupAsync();
                };
            }
            catch { }
        }
    }
}
