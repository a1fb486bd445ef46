/*
 * Popup page that shows the terms and conditions. Its close button removes the page from the popup
 * stack.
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
    public partial class TransparentTermsAndConditions : PopupPage
    {
        public TransparentTermsAndConditions()
        {
            InitializeComponent();
        }
        /// <summary>
        /// PopPopupAsync removes the topmost popup, which is this page while it is the one shown.
        /// </summary>
        private async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }
    }
}
