using FFImageLoading.Forms;
using belvivex.Controllers;
using belvivex.Models;
using belvivex.Services;
using belvivex.Views;
using Newtonsoft.Json;
using Plugin.FilePicker.Abstractions;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class MainPage : MasterDetailPage
    {
        private async void onLogout()
        {

            if (click == 0)
            {
                click = click + 1;

                await this.Navigation.PushModalAsync(new Login());

            }

        }

        private async void onLogin()
        {

            if (click == 0)
            {
                click = click + 1;

                this.Detail = new NavigationPage(new HomePages()) { BarTextColor = Color.White };
                this.IsPresented = false;
               await this.Navigation.PushModalAsync(new Login());

            }

        }

        private async void Scores()
        {

            if (isLoggedIn)
            {
                this.Detail = new NavigationPage(new ScoresIndividual()) { BarTextColor = Color.White };
                Settings.ON_BACK_PAGE = 1;
                this.IsPresented = false;
            }
            else
            {
                await this.Navigation.PushModalAsync(new Login());
            }

        }

        private async void InfoIndividual()
        {
            await DisplayAlert("1 jugador", "Juega y demuestra que tan aficionado eres, crea quinielas individuales y descubre que tan fan eres del mundial, ve tus resultados y la posición de tus quinielas.", "Ok");
        }

        private async void InfoPlay()
        {
            await DisplayAlert("Vaxal Play", "Haz crecer tus kinis jugando con VAXAL PLAY, pronostica que equipos ganarán creando quinielas y demuestra tu pasión por el fútbol.", "Ok");
        }

        private async void Pools()
        {

            if (isLoggedIn)
            {

                if (click == 0)
                {
                    click = click + 1;
                    this.Detail = new NavigationPage(new HomePoolsGroup()) { BarTextColor = Color.White };
                    this.IsPresented = false;
                    Settings.ON_BACK_PAGE = 1;
                    click = 0;
                }
                else
                {
                    if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                }

            }
            else
            {
                await this.Navigation.PushModalAsync(new Login());
            }


        }

        private async void InfoGroup()
        {
            await DisplayAlert("Vaxal Grupal", "No esperes más y comparte con tus amigos, la pasión del fútbol pronosticando que equipo ganara, comparte y comienza a jugar.", "Ok");
        }

        private async void onShareFacebook()
        {
            slFacebook.Opacity = 0.6;
            if (isLoggedIn)
            {

                if (user.Equals("facebook"))
                {

                    if (click == 0)
                    {
                        click = click + 1;

                        await DisplayAlert("Atención", "Proximamente", "Ok");

                        click = 0;

                    }
                    else
                    {
                        if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                        if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                }
                else
                {
                    await DisplayAlert("Inicio sesiòn", "Necesitas ingresar Facebook", "Ok");

                }

            }
            else
            {
                this.Navigation.PushModalAsync(new Login());
            }

            slFacebook.Opacity = 1;
        }

        async void IconMenu(System.Object sender, System.EventArgs e)
        {
            if (slVaxal.Opacity == 1)
            {
                slVaxal.Opacity = 0.6;
                slSubVaxal.IsVisible = true;
                await Task.WhenAll(slSubVaxal.FadeTo(1, 200));
            }
            else
            {
                slVaxal.Opacity = 1;
                await Task.WhenAll(slSubVaxal.FadeTo(0, 200));
                slSubVaxal.IsVisible = false;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            OnAppExit();
            return true;

        }

        async void OnAppExit()
        {

            if (Settings.ON_BACK_PAGE == 0)
            {
                var result = await DisplayAlert("Salir de Vaxal", "Estas seguro que desea salir", "Si", "No");

                if (result && Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<ICloseApp>().CloseApp();

                }
            }
            else
            {
                this.Detail = new NavigationPage(new HomePages()) { BarTextColor = Color.White };
                Settings.ON_BACK_PAGE = 0;
            }

        }

    }
}
