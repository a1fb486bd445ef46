/*
 * Handles the side-menu actions of MainPage: logging in and out, switching the detail page, the
 * Facebook entry, the Vaxal submenu toggle, the back button and games against the machine. Several
 * handlers share the click field as a busy flag: they act only when it is 0 and set it to 1 first,
 * and those with an else branch answer a second tap with a wait toast. isLoggedIn gates most
 * features and sends guests to the Login modal. Settings.ON_BACK_PAGE is 0 when the home page is
 * shown and 1 otherwise, which decides what the back button does.
 */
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
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class MainPage : MasterDetailPage
    {
        /// <summary>
        /// Opens the Login modal once. This method leaves click at 1, so other guarded actions on
        /// this page refuse until click is set back to 0.
        /// </summary>
        private async void onLogout()
        {

            if (click == 0)
            {
                click = click + 1;

                await this.Navigation.PushModalAsync(new Login());

            }

        }

        /// <summary>
        /// Resets the detail area to HomePages and closes the menu before showing Login, so the
        /// home page sits behind the login modal; click is left at 1 as in onLogout.
        /// </summary>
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

        /// <summary>
        /// Not click-guarded. A logged-in user gets ScoresIndividual as the detail page, and
        /// ON_BACK_PAGE 1 makes the next back press return home instead of offering to exit.
        /// </summary>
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

        /// <summary>
        /// The Info handlers only show a fixed description dialog and touch no shared state.
        /// </summary>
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

                // click is set and cleared inside one synchronous block, so the else branch is
                // reached only while another guarded action holds the flag, for example
                // PlayMachine while its page is being pushed.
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

        /// <summary>
        /// slFacebook is dimmed to 0.6 while the handler runs and restored to 1 at the end, after
        /// any awaited dialog closes. The Login push for guests is not awaited, so in that case the
        /// dimming is undone almost at once.
        /// </summary>
        private async void onShareFacebook()
        {
            slFacebook.Opacity = 0.6;
            if (isLoggedIn)
            {

                // Only a user value equal to "facebook" passes this check, compared ordinally and
                // case-sensitively; any other login type gets the notice to sign in with Facebook.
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

        /// <summary>
        /// slVaxal's opacity doubles as the submenu state: 1 means closed. Opening makes slSubVaxal
        /// visible before the 200 ms fade-in so the animation can be seen, and closing fades out
        /// first and hides afterwards. Reversing either order would make the submenu pop instead of
        /// fade.
        /// </summary>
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

        /// <summary>
        /// Returning true consumes the hardware back press, so the page never pops itself.
        /// OnAppExit is async void and decides afterwards whether to go home or offer to quit.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            OnAppExit();
            return true;

        }

        async void OnAppExit()
        {

            // On the home page the user is asked to confirm, and only Android closes the app
            // through ICloseApp; on iOS a "Si" answer changes nothing.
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
                // From any other page, back returns to HomePages and marks home as current, so a
                // second back press reaches the exit prompt.
                this.Detail = new NavigationPage(new HomePages()) { BarTextColor = Color.White };
                Settings.ON_BACK_PAGE = 0;
            }

        }


        private async void PlayMachine()
        {

            if (isLoggedIn)
            {

                if (click == 0)
                {
                    // click stays at 1 after this branch because loadPlayVsMachine clears it only
                    // once HomePoolsMachine has been pushed. That call is not awaited, so
                    // ON_BACK_PAGE is set before the push completes.
                    click = click + 1;
                    loadPlayVsMachine();
                    Settings.ON_BACK_PAGE = 1;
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

        private async void DisablePool()
        {

            if (isLoggedIn)
            {


                if (click == 0)
                {
                    click = click + 1;
                    // jornada is the string set by DayJornada, converted to a short for
                    // PoolsMachineSJ, so "17" becomes 17 and a null string becomes 0. click is
                    // cleared only after the modal push finishes.
                    await this.Navigation.PushModalAsync(new PoolsMachineSJ(Convert.ToInt16(jornada)));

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

        /// <summary>
        /// Picks the round a game against the machine belongs to, then either starts a new game or
        /// opens the existing one. It reads fechaActual and the season-start, start and FQ dates
        /// that DayJornada stored.
        /// </summary>
        private async void CreatePoolVsMachine_Pressed(object sender, EventArgs e)
        {
            try
            {
                // Before the season start, the only result is an informational alert.
                if (fechaJornadaInicio > fechaActual)
                {
                    await this.DisplayAlert("Proximamente", "Hasta que la temporada nueva para poder empezar la quiniela", "De acuerdo");
                    click = 0;
                }
                else
                {
                    // For each round whose start has passed, jornadaSiguiente becomes that round,
                    // or the next one if the round's FQ time has also passed; as in DayJornada the
                    // last true block wins. Example: round 3 start and FQ passed, round 4 not
                    // started, so the round 3 block sets "4" and no later block matches. If round
                    // 3's FQ had not passed, the result would be "3". If no round has started yet,
                    // jornadaSiguiente keeps its previous value.
                    if (fechaJornada1 < fechaActual) 
                    {
                        jornadaSiguiente = "1";
                        if (fechaJornada1FQ < fechaActual)
                            jornadaSiguiente = "2";
                    }
                    if (fechaJornada2 < fechaActual)
                    {
                        jornadaSiguiente = "2";
                        if (fechaJornada2FQ < fechaActual)
                            jornadaSiguiente = "3";
                    }
                     if (fechaJornada3 < fechaActual)
                    {
                        jornadaSiguiente = "3";
                        if (fechaJornada3FQ < fechaActual)
                            jornadaSiguiente = "4";
                    }
                     if (fechaJornada4 < fechaActual)
                    {
                        jornadaSiguiente = "4";
                        if (fechaJornada4FQ < fechaActual)
                            jornadaSiguiente = "5";
                    }
                     if (fechaJornada5 < fechaActual)
                    {
                        jornadaSiguiente = "5";
                        if (fechaJornada5FQ < fechaActual)
                            jornadaSiguiente = "6";
                    }
                     if (fechaJornada6 < fechaActual)
                    {
                        jornadaSiguiente = "6";
                        if (fechaJornada6FQ < fechaActual)
                            jornadaSiguiente = "7";
                    }
                     if (fechaJornada7 < fechaActual)
                    {
                        jornadaSiguiente = "7";
                        if (fechaJornada7FQ < fechaActual)
                            jornadaSiguiente = "8";
                    }
                     if (fechaJornada8 < fechaActual)
                    {
                        jornadaSiguiente = "8";
                        if (fechaJornada8FQ < fechaActual)
                            jornadaSiguiente = "9";
                    }
                     if (fechaJornada9 < fechaActual)
                    {
                        jornadaSiguiente = "9";
                        if (fechaJornada9FQ < fechaActual)
                            jornadaSiguiente = "10";
                    }
                     if (fechaJornada10 < fechaActual)
                    {
                        jornadaSiguiente = "10";
                        if (fechaJornada10FQ < fechaActual)
                            jornadaSiguiente = "11";
                    }
                     if (fechaJornada11 < fechaActual)
                    {
                        jornadaSiguiente = "11";
                        if (fechaJornada11FQ < fechaActual)
                            jornadaSiguiente = "12";
                    }
                     if (fechaJornada12 < fechaActual)
                    {
                        jornadaSiguiente = "12";
                        if (fechaJornada12FQ < fechaActual)
                            jornadaSiguiente = "13";
                    }
                     if (fechaJornada13 < fechaActual)
                    {
                        jornadaSiguiente = "13";
                        if (fechaJornada13FQ < fechaActual)
                            jornadaSiguiente = "14";
                    }
                     if (fechaJornada14 < fechaActual)
                    {
                        jornadaSiguiente = "14";
                        if (fechaJornada14FQ < fechaActual)
                            jornadaSiguiente = "15";
                    }
                     if (fechaJornada15 < fechaActual)
                    {
                        jornadaSiguiente = "15";
                        if (fechaJornada15FQ < fechaActual)
                            jornadaSiguiente = "16";
                    }
                     if (fechaOctavos < fechaActual)
                    {
                        jornadaSiguiente = "16";
                        if (fechaOctavosFQ < fechaActual)
                            jornadaSiguiente = "17";
                    }
                     if (fechaCuartos < fechaActual)
                    {
                        jornadaSiguiente = "17";
                        if (fechaCuartosFQ < fechaActual)
                            jornadaSiguiente = "18";
                    }
                     if (fechaSemifinales < fechaActual)
                    {
                        jornadaSiguiente = "18";
                        if (fechaSemifinalesFQ < fechaActual)
                            jornadaSiguiente = "19";
                    }
                     if (fechaPuesto < fechaActual)
                    {
                        jornadaSiguiente = "19";
                        if (fechaPuestoFQ < fechaActual)
                            jornadaSiguiente = "20";
                    }
                    // The final is handled separately because no round follows it: once
                    // fechaFinalFQ has passed, no request is sent and only the end-of-season alert
                    // appears.
                    if (fechaFinal < fechaActual)
                    {
                        jornadaSiguiente = "20";
                        if (fechaFinalFQ < fechaActual)
                        {
                            await this.DisplayAlert("Fin", "No hay partidos, hasta proxima 2019", "Ok");
                        }
                        else
                        {
                            // A fresh HttpClient is stored in clientPlayVsMachine, and a response
                            // larger than 256000 bytes makes PostAsync throw, which ends in the
                            // catch.
                            clientPlayVsMachine = new HttpClient();
                            clientPlayVsMachine.MaxResponseContentBufferSize = 256000;
                            var uri2 = new Uri(Settings.PLAYVSMACHINE);
                            var formContent2 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario", id.ToString()),
                            new KeyValuePair<string, string>("idJornada", jornadaSiguiente),
                            new KeyValuePair<string, string>("existPlayVsMachine", "existPlayVsMachine"),
                        });

                            var response2 = await clientPlayVsMachine.PostAsync(uri2, formContent2);
                            string responseString2 = response2.Content.ReadAsStringAsync().Result;
                            // The body must be a number: it is stored in PlayVsMachine.existPM,
                            // and a non-numeric body throws FormatException into the catch. A body
                            // of "0" opens the TransparentPVM popup for jornadaSiguiente, and any
                            // other body shows HomePoolsMachine as the detail page and closes the
                            // menu.
                            PlayVsMachine.existPM = Convert.ToInt16(responseString2);
                            if (responseString2.Equals("0"))
                            {
                                await this.Navigation.PushPopupAsync(new TransparentPVM(Convert.ToInt16(jornadaSiguiente)));
                                click = 0;
                            }
                            else 
                            {
                                // Activator.CreateInstance uses HomePoolsMachine's parameterless
                                // constructor, giving the same page as new HomePoolsMachine().
                                this.Detail = new NavigationPage(Activator.CreateInstance(typeof(HomePoolsMachine)) as Page) { BarTextColor = Color.White };
                                IsPresented = false;
                                click = 0;
                            }
                        }
                    }
                    else
                    {
                        // Before the final has started, the same existence check and branching run
                        // with the round chosen above.
                        clientPlayVsMachine = new HttpClient();
                        clientPlayVsMachine.MaxResponseContentBufferSize = 256000;
                        var uri2 = new Uri(Settings.PLAYVSMACHINE);
                        var formContent2 = new FormUrlEncodedContent(new[]
                        {
                            new KeyValuePair<string, string>("idUsuario", id.ToString()),
                            new KeyValuePair<string, string>("idJornada", jornadaSiguiente),
                            new KeyValuePair<string, string>("existPlayVsMachine", "existPlayVsMachine"),
                        });

                        var response2 = await clientPlayVsMachine.PostAsync(uri2, formContent2);
                        string responseString2 = response2.Content.ReadAsStringAsync().Result;
                        PlayVsMachine.existPM = Convert.ToInt16(responseString2);
                        if (responseString2.Equals("0"))
                        {
                            await this.Navigation.PushPopupAsync(new TransparentPVM(Convert.ToInt16(jornadaSiguiente)));
                            click = 0;
                        }
                        else
                        {

                            this.Detail = new NavigationPage(Activator.CreateInstance(typeof(HomePoolsMachine)) as Page) { BarTextColor = Color.White };
                            IsPresented = false;
                            click = 0;
                        }
                    }
                }
            }
            catch
            {
                // Any exception, whether network, response size or number parsing, shows this
                // alert and releases click.
                await this.DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                click = 0;
            }
        }
    }
}
