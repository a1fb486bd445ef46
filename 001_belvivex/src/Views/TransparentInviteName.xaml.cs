/*
 * Popup page that records a name for one of four invite slots, chosen by the number passed to its
 * constructor. Saving writes the entered text and a status of 1 into the shared static fields of
 * Models.InvitesSend for that slot, then closes the popup and the modal page beneath it.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Extensions;

namespace belvivex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TransparentInviteName : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Slot number set once by the constructor and read only on save.
        /// </summary>
        int inviteNumber;

        public TransparentInviteName (int iN)
		{
			InitializeComponent ();
            this.inviteNumber = iN;
		}

        async void BtnSaveName_Clicked(object sender, EventArgs e)
        {
            // Null or empty text shows an alert and refocuses the entry, leaving stored invites
            // unchanged.
            if (string.IsNullOrEmpty(eName.Text))
            {
                await DisplayAlert("Error", "Debe ingresar un email", "Aceptar");
                eName.Focus();
            }
            else
            {
                // A number outside 1 to 4 matches no branch, so nothing is stored and the popup
                // stays open.
                if (this.inviteNumber == 1)
                {
                    Models.InvitesSend.nameInvite1 = this.eName.Text;
                    Models.InvitesSend.statusInvite1 = 1;

                    await Navigation.PopPopupAsync(true);
                    await Navigation.PopModalAsync();
                }
                if (this.inviteNumber == 2)
                {
                    Models.InvitesSend.nameInvite2 = this.eName.Text;
                    Models.InvitesSend.statusInvite2 = 1;

                    await Navigation.PopPopupAsync(true);
                    await Navigation.PopModalAsync();
                }
                if (this.inviteNumber == 3)
                {
                    Models.InvitesSend.nameInvite3 = this.eName.Text;
                    Models.InvitesSend.statusInvite3 = 1;

                    await Navigation.PopPopupAsync(true);
                    await Navigation.PopModalAsync();
                }
                if (this.inviteNumber == 4)
                {
                    Models.InvitesSend.nameInvite4 = this.eName.Text;
                    Models.InvitesSend.statusInvite4 = 1;

                    await Navigation.PopPopupAsync(true);
                    await Navigation.PopModalAsync();
                }
            }
        }

        /// <summary>
        /// Closes only the popup; the modal page and stored invite data stay as they were.
        /// </summary>
        async void BtnNo_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync(true);
        }
    }
}
