/*
 * Popup page that shows the privacy notice. Pressing close takes it off the popup stack.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Extensions;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransparentPrivacy : PopupPage
    {
        public TransparentPrivacy()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Removes the top popup from the stack, which is this page when its close button is
        /// pressed.
        /// </summary>
        private async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }
    }
}
