/*
 * Toggles the page between an advertisement panel and a home panel, and opens a fast-menu popup.
 * The constructor wires three button handlers. The two tab handlers share goNumber, which records
 * the shown tab (1 for advertisement, 2 for home), so a click on the tab that is already active
 * does nothing. Otherwise each tab handler swaps the blue and white colors of both buttons and
 * flips the visibility of both panels together.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class HomePages : ContentPage
    {
        /// <summary>
        /// Starts at 1, so the advertisement tab counts as active at first and a first click on it
        /// changes nothing.
        /// </summary>
        int goNumber = 1;

        public HomePages()
        {
            try
            {
                InitializeComponent();

                // On Android only, the grid row height is fixed at 31 and both column widths at
                // 71.
                if (Device.OS == TargetPlatform.Android)
                {
                    gdRowH.Height = new GridLength(31);
                    gdColumnW1.Width = new GridLength(71);
                    gdColumnW2.Width = new GridLength(71);
                }
                btnAvertisement.Clicked += BtnAvertisement_Clicked;

                btnHome.Clicked += BtnHome_Clicked;

                btnFastMenu.Clicked += BtnFastMenu_Clicked;
            }
            catch { }
        }

        private void BtnAvertisement_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (goNumber != 1)
                {
                    btnAvertisement.TextColor = Color.White;
                    btnAvertisement.BackgroundColor = Color.FromHex("#253eba");
                    btnHome.TextColor = Color.FromHex("#253eba");
                    btnHome.BackgroundColor = Color.White;
                    slHome.IsVisible = false;
                    slAvertisement.IsVisible = true;
                    goNumber = 1;
                }
            }
            catch { }
        }

        private void BtnHome_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (goNumber != 2)
                {
                    btnHome.TextColor = Color.White;
                    btnHome.BackgroundColor = Color.FromHex("#253eba");
                    btnAvertisement.TextColor = Color.FromHex("#253eba");
                    btnAvertisement.BackgroundColor = Color.White;
                    slHome.IsVisible = true;
                    slAvertisement.IsVisible = false;
                    goNumber = 2;
                }
            }
            catch { }
        }

        private async void BtnFastMenu_Clicked(object sender, EventArgs e)
        {
           await Navigation.PushPopupAsync(new TransparentFastMenu());
        }
    }
}
