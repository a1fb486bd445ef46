/*
 * Works out which round is current from the device clock and a table of date strings in Settings,
 * and handles parts of the side menu: the play-against-machine page, the notifications page, a
 * polling timer for rounds and menu sizing per screen. DayJornada parses every start date and FQ
 * date into page fields and sets jornada. The handlers in the MainPage menu-actions file read
 * those same fields, so DayJornada has to run before them or they compare against unset values.
 * The click field is a shared busy flag that loadPlayVsMachine clears once its page is shown.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;

using FFImageLoading.Forms;
using FFImageLoading.Transformations;

using Plugin.LocalNotifications;
using Acr.UserDialogs;
using Plugin.Connectivity;

using System.Collections.Generic;

using Newtonsoft.Json;

using System.Linq;

using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Plugin.Toasts;

using Com.OneSignal;

using belvivex.Controllers;
using belvivex.Views;
using belvivex.Models;
using System.Globalization;

namespace belvivex.Views
{
    public partial class MainPage : MasterDetailPage
    {

        /// <summary>
        /// Sets jornada to the number of the latest round whose start time has passed. jornada is
        /// later read by DisablePool, and the season-start and FQ dates parsed here are read by
        /// CreatePoolVsMachine_Pressed.
        /// </summary>
        public void DayJornada()
        {

            // Formatting and parsing both use this pattern with the es-MX culture, so the
            // separators written are the ones read back. Every Settings date string must follow it
            // exactly: 24-hour hours, minutes and seconds, then month/day/year.
            string dateFormat = "HH:mm:ss MM/dd/yyyy";
            var dateInfo = new CultureInfo("es-MX");

            //Para obtener la Fecha y Hora del dispositivo y asignarla a la variable FechaAhora
            fechaAhora = DateTime.Now;
            // Round-tripping the clock through a string drops fractional seconds: 14:05:09.734
            // becomes 14:05:09, so fechaActual has whole-second precision like the Settings dates.
            string fechaAhoraParse = fechaAhora.ToString(dateFormat, dateInfo);

            fechaActual = DateTime.ParseExact(fechaAhoraParse, dateFormat, dateInfo);

            //Posibles Fechas de las Jornadas
            fechaJornadaInicio = DateTime.ParseExact(Settings.fechaJornadaInicio, dateFormat, dateInfo);
            // ParseExact throws FormatException on any Settings value that does not match
            // dateFormat. Nothing in this method catches it, so one malformed entry stops the
            // method before jornada is updated.
            fechaJornada1 = DateTime.ParseExact(Settings.fechaJornada1, dateFormat, dateInfo);
            fechaJornada1FQ = DateTime.ParseExact(Settings.fechaJornada1FQ, dateFormat, dateInfo);
            fechaJornada2 = DateTime.ParseExact(Settings.fechaJornada2, dateFormat, dateInfo);
            fechaJornada2FQ = DateTime.ParseExact(Settings.fechaJornada2FQ, dateFormat, dateInfo);
            fechaJornada3 = DateTime.ParseExact(Settings.fechaJornada3, dateFormat, dateInfo);
            fechaJornada3FQ = DateTime.ParseExact(Settings.fechaJornada3FQ, dateFormat, dateInfo);
            fechaJornada4 = DateTime.ParseExact(Settings.fechaJornada4, dateFormat, dateInfo);
            fechaJornada4FQ = DateTime.ParseExact(Settings.fechaJornada4FQ, dateFormat, dateInfo);
            fechaJornada5 = DateTime.ParseExact(Settings.fechaJornada5, dateFormat, dateInfo);
            fechaJornada5FQ = DateTime.ParseExact(Settings.fechaJornada5FQ, dateFormat, dateInfo);
            fechaJornada6 = DateTime.ParseExact(Settings.fechaJornada6, dateFormat, dateInfo);
            fechaJornada6FQ = DateTime.ParseExact(Settings.fechaJornada6FQ, dateFormat, dateInfo);
            fechaJornada7 = DateTime.ParseExact(Settings.fechaJornada7, dateFormat, dateInfo);
            fechaJornada7FQ = DateTime.ParseExact(Settings.fechaJornada7FQ, dateFormat, dateInfo);
            fechaJornada8 = DateTime.ParseExact(Settings.fechaJornada8, dateFormat, dateInfo);
            fechaJornada8FQ = DateTime.ParseExact(Settings.fechaJornada8FQ, dateFormat, dateInfo);
            fechaJornada9 = DateTime.ParseExact(Settings.fechaJornada9, dateFormat, dateInfo);
            fechaJornada9FQ = DateTime.ParseExact(Settings.fechaJornada9FQ, dateFormat, dateInfo);
            fechaJornada10 = DateTime.ParseExact(Settings.fechaJornada10, dateFormat, dateInfo);
            fechaJornada10FQ = DateTime.ParseExact(Settings.fechaJornada10FQ, dateFormat, dateInfo);
            fechaJornada11 = DateTime.ParseExact(Settings.fechaJornada11, dateFormat, dateInfo);
            fechaJornada11FQ = DateTime.ParseExact(Settings.fechaJornada11FQ, dateFormat, dateInfo);
            fechaJornada12 = DateTime.ParseExact(Settings.fechaJornada12, dateFormat, dateInfo);
            fechaJornada12FQ = DateTime.ParseExact(Settings.fechaJornada12FQ, dateFormat, dateInfo);
            fechaJornada13 = DateTime.ParseExact(Settings.fechaJornada13, dateFormat, dateInfo);
            fechaJornada13FQ = DateTime.ParseExact(Settings.fechaJornada13FQ, dateFormat, dateInfo);
            fechaJornada14 = DateTime.ParseExact(Settings.fechaJornada14, dateFormat, dateInfo);
            fechaJornada14FQ = DateTime.ParseExact(Settings.fechaJornada14FQ, dateFormat, dateInfo);
            fechaJornada15 = DateTime.ParseExact(Settings.fechaJornada15, dateFormat, dateInfo);
            fechaJornada15FQ = DateTime.ParseExact(Settings.fechaJornada15FQ, dateFormat, dateInfo);

            fechaOctavos = DateTime.ParseExact(Settings.fechaOctavos, dateFormat, dateInfo);
            fechaOctavosFQ = DateTime.ParseExact(Settings.fechaOctavosFQ, dateFormat, dateInfo);
            fechaCuartos = DateTime.ParseExact(Settings.fechaCuartos, dateFormat, dateInfo);
            fechaCuartosFQ = DateTime.ParseExact(Settings.fechaCuartosFQ, dateFormat, dateInfo);
            fechaSemifinales = DateTime.ParseExact(Settings.fechaSemifinales, dateFormat, dateInfo);
            fechaSemifinalesFQ = DateTime.ParseExact(Settings.fechaSemifinalesFQ, dateFormat, dateInfo);
            fechaPuesto = DateTime.ParseExact(Settings.fechaPuesto, dateFormat, dateInfo);
            fechaPuestoFQ = DateTime.ParseExact(Settings.fechaPuestoFQ, dateFormat, dateInfo);
            fechaFinal = DateTime.ParseExact(Settings.fechaFinal, dateFormat, dateInfo);
            fechaFinalFQ = DateTime.ParseExact(Settings.fechaFinalFQ, dateFormat, dateInfo);

            //Validamos la Jornada Activa de acuerdo a la fecha

            if (fechaJornada1 < fechaActual) jornada = "1";

            // The checks are independent ifs rather than else-ifs, so the last true one wins,
            // which with ascending dates is the latest started round. Example: rounds 1 to 4 have
            // started and round 5 has not, so jornada goes "1", "2", "3", "4" and stays "4". The
            // comparison is strict, so a round starting exactly at fechaActual is not yet active,
            // and if no round has started, jornada keeps its previous value.
            if (fechaJornada2 < fechaActual) jornada = "2";

            if (fechaJornada3 < fechaActual) jornada = "3";

            if (fechaJornada4 < fechaActual) jornada = "4";

            if (fechaJornada5 < fechaActual) jornada = "5";

            if (fechaJornada6 < fechaActual) jornada = "6";

            if (fechaJornada7 < fechaActual) jornada = "7";

            if (fechaJornada8 < fechaActual) jornada = "8";

            if (fechaJornada9 < fechaActual) jornada = "9";

            if (fechaJornada10 < fechaActual) jornada = "10";

            if (fechaJornada11 < fechaActual) jornada = "11";

            if (fechaJornada12 < fechaActual) jornada = "12";

            if (fechaJornada13 < fechaActual) jornada = "13";

            if (fechaJornada14 < fechaActual) jornada = "14";

            if (fechaJornada15 < fechaActual) jornada = "15";

            // The knockout stages continue the numbering: Octavos is 16, Cuartos 17, Semifinales
            // 18, Puesto 19 and Final 20, and the last two match the idJornada values sent by the
            // FirstTimePools methods.
            if (fechaOctavos < fechaActual) jornada = "16";

            if (fechaCuartos < fechaActual) jornada = "17";

            if (fechaSemifinales < fechaActual) jornada = "18";

            if (fechaPuesto < fechaActual) jornada = "19";

            if (fechaFinal < fechaActual) jornada = "20";
        }

        /// <summary>
        /// Opens HomePoolsMachine modally through the application's main page and closes the menu.
        /// click is reset only after the push finishes, so the busy flag raised by PlayMachine
        /// stays up during the transition.
        /// </summary>
        private async void loadPlayVsMachine()
        {
            await App.Current.MainPage.Navigation.PushModalAsync(new Views.HomePoolsMachine());
            this.IsPresented = false;
            click = 0;
        }

        private void BtnSolicitud_Clicked()
        {

            // When numNotificy is 0, only a toast is shown, on Android and iOS. Any other value,
            // negatives included, closes the menu and opens NotificationsAll.
            if (numNotificy == 0)
            {

                if (Device.OS == TargetPlatform.Android)
                {
                    Xamarin.Forms.DependencyService.Get<Controllers.IMessage>().LongAlert("No hay solicitud");
                }

                if (Device.OS == TargetPlatform.iOS)
                {
                    Xamarin.Forms.DependencyService.Get<Controllers.IMessage>().LongAlert("No hay solicitud");

                    return;
                }
            }
            else
            {
                // The push that follows is not awaited, so the method returns before the
                // notifications page appears.
                this.IsPresented = false;

                // Open page
                Navigation.PushModalAsync(new Views.NotificationsAll());
            }

        }

        void LoadLocalNotifications()
        {
        }

        /// <summary>
        /// Runs GetJornadas every 30 seconds, with the first run 30 seconds after this call. The
        /// callback always returns true, so the timer never stops itself.
        /// </summary>
        private void LoadTimeJornadas()
        {
            Device.StartTimer(TimeSpan.FromSeconds(30), () =>
            {
                    GetJornadas();
            
                return true;
            });
        }

        /// <summary>
        /// Runs on every layout pass, including rotations. It records the page size in the static
        /// Models.SizeDisplay fields and then adjusts the menu for the current platform.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {

            base.OnSizeAllocated(width, height);

            Models.SizeDisplay.width = width;
            Models.SizeDisplay.height = height;

            // Device.OnPlatform runs only the delegate for the current platform. Inside it, the
            // width tests form an else-if chain from widest down, so the first match wins: on iOS
            // a width of 390 fails 414, passes 375 and gets row height 76. Empty branches change
            // nothing, and sizes set on an earlier pass stay in place when a later size falls into
            // an empty branch.
            Device.OnPlatform
                    (
                        iOS: () =>
                        {

                            if (width >= 414)
                            {
                                slHome.HeightRequest = 93;
                                slLigaMx.HeightRequest = 93;
                                slBelbenixFree.HeightRequest = 93;
                                slBelbenix.HeightRequest = 93;
                                slBelbenixGroup.HeightRequest = 93;
                                slFacebook.HeightRequest = 93;
                            }
                            else if (width >= 375)
                            {
                                slHome.HeightRequest = 76;
                                slLigaMx.HeightRequest = 76;
                                slBelbenixFree.HeightRequest = 76;
                                slBelbenix.HeightRequest = 76;
                                slBelbenixGroup.HeightRequest = 76;
                                slFacebook.HeightRequest = 76;
                            }
                            else if ((width >= 320) && (height >= 500))
                            {
                                // Screens at least 320 wide and 500 tall shrink the avatar to 80
                                // by 80 and pull the notification and coin indicators closer.
                                // Shorter 320-wide screens fall to the next branch, which is
                                // empty.
                                imgUser.WidthRequest = 80;
                                imgUser.HeightRequest = 80;

                                alNotifications.Margin = new Thickness(6, 10, 0, 0);
                                alUserCoins.Margin = new Thickness(3, 10, 0, 0);
                            }
                            else if (width >= 320)
                            {
                            }

                        },
                        Android: () =>
                        {

                            if (width >= 414)
                            {
                            }
                            else if (width >= 375)
                            {
                            }
                            else if ((width >= 320) && (height >= 500))
                            {
                                // On Android, wider screens keep their sizes and only this case
                                // changes the layout. The negative top margins of -6 pull the
                                // secondary request and coin rows up under their indicators.
                                imgUser.WidthRequest = 80;
                                imgUser.HeightRequest = 80;

                                alNotifications.Margin = new Thickness(20, 0, 0, 0);
                                slHMRequest.Margin = new Thickness(20, -6, 0, 5);

                                alUserCoins.Margin = new Thickness(10, 0, 0, 0);
                                slUserCoins2.Margin = new Thickness(20, -6, 0, 5);
                            }
                            else if (width >= 320)
                            {
                            }
                        }
                    );
        }
    }
}
