/*
 * Shows a grid of twenty round buttons and opens the matching PoolsIndividualResult modal page
 * only when that round's date from Settings is earlier than the current time. Otherwise it shows
 * that round's Settings message as a toast. The constructor reads the clock and parses all twenty
 * dates once, and every click handler compares against those captured values. OnSizeAllocated
 * shrinks the grid's rows and columns to fixed sizes on narrower screens.
 */
using Acr.UserDialogs;
using belvivex.Controllers;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class SelectionDayIndividual : ContentPage
    {
        /// <summary>
        /// Builds the page and attaches every click handler. All date checks made later by the
        /// handlers use values computed here, so the constructor's clock reading and parsing decide
        /// which buttons open for the life of this page instance.
        /// </summary>
        public SelectionDayIndividual(string jornadaActual)
        {
            // Must run before anything else, because btnGoBack, btnJ1 to btnJ20 and the row and
            // column definitions are created from the XAML here, and attaching a handler to any of
            // them before this call would find no element.
            InitializeComponent();

            // Any exception in this block is caught by the empty catch at the end and ignored.
            // Handlers attached before the failing statement stay attached and later ones are
            // never attached. A date string that doesn't parse therefore leaves the back button
            // working while every round button does nothing.
            try
            {
                btnGoBack.Clicked += delegate {
                    // Closes this page, which is expected to have been pushed modally. The
                    // returned task is not awaited.
                    Navigation.PopModalAsync();
                };

                //*VERIFICAR FECHA SYSTEMA POR LAS JORNADAS-----------------------------------------------------*

                string format = "HH:mm:ss MM/dd/yyyy";
                // ParseExact and ToString both use this culture. In a custom format, '/' and ':'
                // are replaced by the culture's date and time separators, so every Settings date
                // string must use the separators of es-MX.
                CultureInfo culture = new CultureInfo("es-MX");

                // Read the current local time once. Every handler compares against this single
                // value, so a round whose date passes while the page stays open remains locked
                // until the page is created again.
                DateTime oDate = DateTime.Now;
                string textoFechaActual = oDate.ToString(format, culture);
                // Formatting and parsing back with the same pattern drops everything below whole
                // seconds. For example, 14:05:09.734 becomes 14:05:09, which gives the same
                // precision as the Settings dates.
                DateTime fechaActual = DateTime.ParseExact(textoFechaActual, format, culture); /// ---> Fecha Actual

                //jornadas RIVAL

                DateTime fechaJornada1R = DateTime.ParseExact(Settings.fechaJornada1R, format, culture); /// ---> Jornada1
                // Every Settings date here and below must exactly match the form HH:mm:ss
                // MM/dd/yyyy: two-digit 24-hour time, a space, then month, day and four-digit
                // year. Any other text, or a null, throws and skips straight to the catch.
                DateTime fechaJornada2R = DateTime.ParseExact(Settings.fechaJornada2R, format, culture); /// ---> Jornada2
                DateTime fechaJornada3R = DateTime.ParseExact(Settings.fechaJornada3R, format, culture); /// ---> Jornada3
                DateTime fechaJornada4R = DateTime.ParseExact(Settings.fechaJornada4R, format, culture); /// ---> Jornada4
                DateTime fechaJornada5R = DateTime.ParseExact(Settings.fechaJornada5R, format, culture); /// ---> Jornada5
                DateTime fechaJornada6R = DateTime.ParseExact(Settings.fechaJornada6R, format, culture); /// ---> Jornada6
                DateTime fechaJornada7R = DateTime.ParseExact(Settings.fechaJornada7R, format, culture); /// ---> Jornada7
                DateTime fechaJornada8R = DateTime.ParseExact(Settings.fechaJornada8R, format, culture); /// ---> Jornada8
                DateTime fechaJornada9R = DateTime.ParseExact(Settings.fechaJornada9R, format, culture); /// ---> Jornada9
                DateTime fechaJornada10R = DateTime.ParseExact(Settings.fechaJornada10R, format, culture); /// ---> Jornada10
                DateTime fechaJornada11R = DateTime.ParseExact(Settings.fechaJornada11R, format, culture); /// ---> Jornada11
                DateTime fechaJornada12R = DateTime.ParseExact(Settings.fechaJornada12R, format, culture); /// ---> Jornada12
                DateTime fechaJornada13R = DateTime.ParseExact(Settings.fechaJornada13R, format, culture); /// ---> Jornada13
                DateTime fechaJornada14R = DateTime.ParseExact(Settings.fechaJornada14R, format, culture); /// ---> Jornada14
                DateTime fechaJornada15R = DateTime.ParseExact(Settings.fechaJornada15R, format, culture); /// ---> Jornada15
                // The five knockout dates below are read by buttons 16 to 20 in this order:
                // Octavos, Cuartos, Semifinales, Puesto and Final.
                DateTime fechaOctavosR = DateTime.ParseExact(Settings.fechaOctavosR, format, culture); /// ---> Octavos
                DateTime fechaCuartosR = DateTime.ParseExact(Settings.fechaCuartosR, format, culture); /// ---> Cuartos
                DateTime fechaSemifinalesR = DateTime.ParseExact(Settings.fechaSemifinalesR, format, culture); /// ---> Semifinales
                DateTime fechaPuestoR = DateTime.ParseExact(Settings.fechaPuestoR, format, culture); /// ---> Tercero-Cuarto
                DateTime fechaFinalR = DateTime.ParseExact(Settings.fechaFinalR, format, culture); /// ---> Final

                //--------------------------------------------------------------------------------------*


                btnJ1.Clicked += delegate {
                    // A strict comparison, so a round whose date equals the captured time, to the
                    // second, is still treated as closed. A date one second earlier opens it.
                    if(fechaJornada1R < fechaActual)
                    {
                        // The round is passed as a string. The second argument is "0" for every
                        // button on this page.
                        var numJornada = "1";
                        // Opens the results page modally on top of this one, without awaiting the
                        // task.
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada,"0"));

                    } else
                    {
                        // The Android and iOS checks show the same message. On any other platform,
                        // a click before the date shows nothing.
                        if (Device.OS == TargetPlatform.Android)
                        {
                            // IMessage is resolved through DependencyService on every click.
                            // LongAlert is the platform implementation registered for that
                            // interface, and it receives the round's text from Settings.
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ1);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ1);
                        }

                    }

                    


                };

                // Each of the handlers for buttons 2 to 15 repeats the button 1 pattern. It checks
                // its own fechaJornadaNR, sends its own number as the round and shows its own
                // r2FechaJN message.
                btnJ2.Clicked += delegate {


                    // Compares the round 2 date against the time captured in the constructor, not
                    // against the time of the click.
                    if (fechaJornada2R < fechaActual)
                        {

                        var numJornada = "2";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ2);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ2);
                        }

                    }


                };

                // Round 3 follows the same rule: it opens only when its parsed date is strictly
                // before the captured time.
                btnJ3.Clicked += delegate {


                    if (fechaJornada3R < fechaActual)
                        {

                        var numJornada = "3";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ3);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ3);
                        }

                    }


                };

                // Round 4. A failure to parse any earlier date means this handler is never
                // attached.
                btnJ4.Clicked += delegate {


                    if (fechaJornada4R < fechaActual)
                        {

                        var numJornada = "4";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ4);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ4);
                        }

                    }


                };

                // Round 5 uses fechaJornada5R and r2FechaJ5.
                btnJ5.Clicked += delegate {


                    if (fechaJornada5R < fechaActual)
                        {

                        var numJornada = "5";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ5);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ5);
                        }

                    }


                };

                // Round 6 uses fechaJornada6R and r2FechaJ6.
                btnJ6.Clicked += delegate {


                    if (fechaJornada6R < fechaActual)
                        {

                        var numJornada = "6";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ6);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ6);
                        }

                    }


                };

                // Round 7 uses fechaJornada7R and r2FechaJ7.
                btnJ7.Clicked += delegate {


                    if (fechaJornada7R < fechaActual)
                        {

                        var numJornada = "7";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ7);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ7);
                        }

                    }


                };

                // Round 8 uses fechaJornada8R and r2FechaJ8.
                btnJ8.Clicked += delegate {


                    if (fechaJornada8R < fechaActual)
                        {

                        var numJornada = "8";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ8);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ8);
                        }

                    }


                };

                // Round 9 uses fechaJornada9R and r2FechaJ9.
                btnJ9.Clicked += delegate {


                    if (fechaJornada9R < fechaActual)
                        {

                        var numJornada = "9";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ9);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ9);
                        }

                    }


                };

                // Round 10. From here on the round string has two digits, but it is still passed
                // as text.
                btnJ10.Clicked += delegate {


                    if (fechaJornada10R < fechaActual)
                        {

                        var numJornada = "10";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ10);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ10);
                        }

                    }


                };

                // Round 11 uses fechaJornada11R and r2FechaJ11.
                btnJ11.Clicked += delegate {


                    if (fechaJornada11R < fechaActual)
                        {

                        var numJornada = "11";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ11);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ11);
                        }

                    }


                };

                // Round 12 uses fechaJornada12R and r2FechaJ12.
                btnJ12.Clicked += delegate {


                    if (fechaJornada12R < fechaActual)
                        {

                        var numJornada = "12";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ12);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ12);
                        }

                    }


                };

                // Round 13 uses fechaJornada13R and r2FechaJ13.
                btnJ13.Clicked += delegate {


                    if (fechaJornada13R < fechaActual)
                        {

                        var numJornada = "13";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ13);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ13);
                        }

                    }


                };

                // Round 14 uses fechaJornada14R and r2FechaJ14.
                btnJ14.Clicked += delegate {


                    if (fechaJornada14R < fechaActual)
                        {

                        var numJornada = "14";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ14);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ14);
                        }

                    }


                };

                // Round 15 is the last one that uses a numbered fechaJornada date.
                btnJ15.Clicked += delegate {


                    if (fechaJornada15R < fechaActual)
                        {

                        var numJornada = "15";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    } else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ15);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ15);
                        }

                    }


                };

                // Button 16 is checked against the Octavos date rather than a numbered round date.
                // It still sends "16" as the round number.
                btnJ16.Clicked += delegate {


                    // The Octavos date opens this button. Its message comes from r2FechaOctavos
                    // instead of an r2FechaJ field.
                    if (fechaOctavosR < fechaActual)
                    {

                        var numJornada = "16";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    }
                    else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaOctavos);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaOctavos);
                        }

                    }


                };

                // Button 17 sends round "17" and is opened by the Cuartos date.
                btnJ17.Clicked += delegate {


                    if (fechaCuartosR < fechaActual)
                    {

                        var numJornada = "17";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    }
                    else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaCuartos);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaCuartos);
                        }

                    }


                };

                // Button 18 sends round "18" and is opened by the Semifinales date.
                btnJ18.Clicked += delegate {


                    if (fechaSemifinalesR < fechaActual)
                    {

                        var numJornada = "18";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    }
                    else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaSemifinales);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaSemifinales);
                        }

                    }


                };

                // Button 19 sends round "19" and is opened by the Puesto date.
                btnJ19.Clicked += delegate {


                    if (fechaPuestoR < fechaActual)
                    {

                        var numJornada = "19";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    }
                    else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaPuesto);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaPuesto);
                        }

                    }


                };

                // Button 20 sends round "20" and is opened by the Final date, the last one parsed
                // in the constructor.
                btnJ20.Clicked += delegate {


                    if (fechaFinalR < fechaActual)
                    {

                        var numJornada = "20";
                        Navigation.PushModalAsync(new PoolsIndividualResult(numJornada, "0"));

                    }
                    else
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaFinal);
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaFinal);
                        }

                    }


                };

            } catch (Exception)
            {

            }

        }






        /// <summary>
        /// Runs whenever the page receives a size, for example on first layout or on rotation. The
        /// base call comes first so the normal layout work happens before the grid definitions are
        /// changed.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Device.OnPlatform runs only the lambda for the current platform. The iOS and Android
            // lambdas hold the same checks, and other platforms change nothing.
            Device.OnPlatform(iOS: () =>
            {
                // Both conditions together reduce to width >= 375. At that width or wider, the
                // sizes from the XAML are kept. For example, a width of 360 and a height of 640
                // reach the next branch. A width of 320 and a height of 480, or any width below
                // 320, change nothing.
                if (width >= 414 || width >= 375)
                {
                }
                else if (width >= 320 && height >= 500)
                {
                    // Sets five rows and four columns to 60 layout units each. No branch restores
                    // the XAML values, so after this runs the sizes stay at 60 even if a later
                    // size allocation is 375 or wider.
                    rHeight1.Height = 60;
                    rHeight2.Height = 60;
                    rHeight3.Height = 60;
                    rHeight4.Height = 60;
                    rHeight5.Height = 60;

                    cWidth1.Width = 60;
                    cWidth2.Width = 60;
                    cWidth3.Width = 60;
                    cWidth4.Width = 60;
                }
            },
           Android: () => {
               // The Android lambda uses the same thresholds as iOS: no change at 375 or wider,
               // and the 60-unit sizes from 320 wide when the height is at least 500.
               if (width >= 414 || width >= 375)
               {
               } else if (width >= 320 && height >= 500)
               {
                   // Same 60-unit rows and columns as the iOS branch. As there, these values are
                   // left in place after later size changes.
                   rHeight1.Height = 60;
                   rHeight2.Height = 60;
                   rHeight3.Height = 60;
                   rHeight4.Height = 60;
                   rHeight5.Height = 60;

                   cWidth1.Width = 60;
                   cWidth2.Width = 60;
                   cWidth3.Width = 60;
                   cWidth4.Width = 60;
               }
           });
        }

    }
}
