/*
 * Holds further menu actions. searchPlayer, loadSettings and loadCreditos push a page only when
 * click is 0 and then raise click, which none of them lowers. openSubmitFromHome shares the busy
 * gate and the login check with openViewFromHome but starts the pool flow in CreatePool_Pressed.
 */
using belvivex.Models;
using Plugin.LocalNotifications;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class MainPage : MasterDetailPage
    {
        #region Events
        #endregion
    
        private async void searchPlayer()
        {
            if (click == 0)
            {
                click = click + 1;
                Settings.MessageLoginName = "";

                UsersServices usersServices = new UsersServices();

               // KinisPlayers is called with Settings.UserID before Search opens, and nothing here
               // reads a result from it.
               usersServices.KinisPlayers(Settings.UserID);

                await this.Navigation.PushModalAsync(new Search());
            }

        }

        private async void loadSettings()
        {


            if (click == 0)
            {
                click = click + 1;
                await this.Navigation.PushAsync(new Settings());
            }

        }

        private async void loadCreditos()
        {


            if (click == 0)
            {
                click = click + 1;
                await this.Navigation.PushAsync(new Credits());
            }

        }



		private async void openSubmitFromHome()
		{
			if (isLoggedIn)
			{
				if (click == 0)
				{
					click++;
					CreatePool_Pressed(null, null);
					Settings.ON_BACK_PAGE = 1;
				}
				else
				{
					if (Device.OS == TargetPlatform.iOS)
						DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");

					if (Device.OS == TargetPlatform.Android)
						DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
				}
			}
			else
			{
				await Navigation.PushModalAsync(new Login());
			}
		}

}
}
