/*
 * Builds the results page. It compares the current time with twenty round start times read from
 * Settings. For each round whose time has passed, it shows that round's button and wires the
 * button to show or hide a results area and fetch that round's matches. The constructor checks the
 * rounds from the last one (round 20) back to the first, and the shared actualJornada flag lets
 * only the first open round it finds load by itself; with ascending times, that is the latest open
 * round. Each open round also checks whether the round after it is still in the future and, if so,
 * shows that round's notice labels. Each fetch goes through one loader method per round: it posts
 * the round number to Settings.CALENDARIO with the shared clientResults, deserializes the JSON
 * into Matches and binds the list to that round's view, and empty catch blocks swallow every
 * failure.
 */
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class Results : ContentPage
    {

        public static string ITEM_LOCAL = "local";
        public static string ITEM_VISITANTE = "visitor";
        public static string ITEM_FECHA_Y_HORA = "schedule";
        public static string ITEM_LOCAL_IMAGE = "local_shield";
        public static string ITEM_VISITANTE_IMAGE = "visitor_shield";
        public static string ITEM_LOCAL_GOL = "local_goals";
        public static string ITEM_VISITANTE_GOL = "visitor_goals";
        /// <summary>
        /// All twenty loader methods share this client. It is created in the constructor before any
        /// loader can run, so the automatic load and every button handler find it set.
        /// </summary>
        HttpClient clientResults;
        /// <summary>
        /// Starts false and is set by the first open round the constructor reaches. Because rounds
        /// are checked from the final backwards, that round is the only one loaded without a click.
        /// Nothing resets it afterwards, and the click handlers never read it.
        /// </summary>
        bool actualJornada = false;
        int items = 0;

        /// <summary>
        /// All date checks run once, when the page is built. The visible rounds and notices do not
        /// change while this instance stays open, even if another round's time passes meanwhile.
        /// </summary>
        public Results()
        {

            InitializeComponent();
            try
            {
                // Spins while the dates are parsed and the sections are set up; it is stopped at
                // the end of the try block, or in the catch block if setup fails.
                loader.IsRunning = true;
                clientResults = new HttpClient();
                // Caps a buffered response body at 256000 bytes. A larger results payload makes
                // PostAsync throw, the loader's catch swallows it, and that round's list keeps
                // whatever it showed before.
                clientResults.MaxResponseContentBufferSize = 256000;

                //DATE VALIDATION
                string format = "HH:mm:ss MM/dd/yyyy";
                // ParseExact reads the ':' and '/' in the format using es-MX rules. The pattern
                // puts hours, minutes and seconds first, then month, day and a four-digit year.
                // Every Settings string must match it exactly, with two-digit 24-hour fields, or
                // parsing throws.
                CultureInfo provider = new CultureInfo("es-MX");
                DateTime fechaTime = DateTime.Now;
                // Formatting the current time and parsing it back drops the fractions of a second.
                // Every comparison below therefore works at whole-second precision, like the
                // configured times.
                DateTime fecha = DateTime.ParseExact(fechaTime.ToString(format, provider), format, provider);
                // Each Settings value is the moment a round opens. A string that fails to parse
                // throws here, and the outer catch stops the spinner and ends the constructor before any section
                // is shown.
                DateTime jornada1 = DateTime.ParseExact(Settings.fechaJornada1R, format, provider);
                DateTime jornada2 = DateTime.ParseExact(Settings.fechaJornada2R, format, provider);
                DateTime jornada3 = DateTime.ParseExact(Settings.fechaJornada3R, format, provider);
                DateTime jornada4 = DateTime.ParseExact(Settings.fechaJornada4R, format, provider);
                DateTime jornada5 = DateTime.ParseExact(Settings.fechaJornada5R, format, provider);
                DateTime jornada6 = DateTime.ParseExact(Settings.fechaJornada6R, format, provider);
                DateTime jornada7 = DateTime.ParseExact(Settings.fechaJornada7R, format, provider);
                DateTime jornada8 = DateTime.ParseExact(Settings.fechaJornada8R, format, provider);
                DateTime jornada9 = DateTime.ParseExact(Settings.fechaJornada9R, format, provider);
                DateTime jornada10 = DateTime.ParseExact(Settings.fechaJornada10R, format, provider);
                DateTime jornada11 = DateTime.ParseExact(Settings.fechaJornada11R, format, provider);
                DateTime jornada12 = DateTime.ParseExact(Settings.fechaJornada12R, format, provider);
                DateTime jornada13 = DateTime.ParseExact(Settings.fechaJornada13R, format, provider);
                DateTime jornada14 = DateTime.ParseExact(Settings.fechaJornada14R, format, provider);
                DateTime jornada15 = DateTime.ParseExact(Settings.fechaJornada15R, format, provider);
                DateTime octavos = DateTime.ParseExact(Settings.fechaOctavosR, format, provider);
                DateTime cuartos = DateTime.ParseExact(Settings.fechaCuartosR, format, provider);
                DateTime semifinales = DateTime.ParseExact(Settings.fechaSemifinalesR, format, provider);
                DateTime puesto = DateTime.ParseExact(Settings.fechaPuestoR, format, provider);
                DateTime final = DateTime.ParseExact(Settings.fechaFinalR, format, provider);

                // Rounds are tested from the latest to the earliest, so the first test that passes
                // claims actualJornada. A round counts as open only when its time is strictly
                // before now. At the exact same second it still counts as upcoming, which matches
                // the '>=' notice checks in the other blocks. The final has no round after it, so
                // this block never shows a notice.
                if (final < fecha)
                {

                    // Both the section and its button must be shown. The section alone is also
                    // shown, by the round 19 block, when the final is only upcoming.
                    slFinal.IsVisible = true;
                    btnFinal.IsVisible = true;

                    // A handler attached once for this page instance. It toggles the results area
                    // on its own and never touches actualJornada.
                    btnFinal.Clicked += delegate
                    {
                        // A visible results area means the round is expanded, so this click only
                        // hides it. The list already bound stays, but it is fetched again on the
                        // next expand.
                        if (slLoadFinal.IsVisible)
                        {
                            slLoadFinal.IsVisible = false;
                        }
                        else
                        {
                            slLoadFinal.IsVisible = true;
                            // Each expand fetches again instead of reusing the last list.
                            // loadCalendarFinal is async void, so the handler returns at once and
                            // the list fills when the response arrives.
                            loadCalendarFinal();
                        }
                    };

                    // This is true only for the first open round reached. Here, with the final
                    // itself passed, the final is what loads when the page opens.
                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadFinal.IsVisible = true;
                        loadCalendarFinal();
                    }
                }
                // Round 19 block. Besides opening its own section, it is the one that announces
                // the final while the final's time is still ahead.
                if (puesto < fecha)
                {

                    slPuesto.IsVisible = true;
                    btnPuesto.IsVisible = true;

                    btnPuesto.Clicked += delegate
                    {
                        if (slLoadPuesto.IsVisible)
                        {
                            slLoadPuesto.IsVisible = false;
                        }
                        else
                        {
                            slLoadPuesto.IsVisible = true;
                            loadCalendarPuesto();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadPuesto.IsVisible = true;
                        // Reached only when the final has not opened, so round 19 is then the
                        // latest open round.
                        loadCalendarPuesto();
                    }
                    // When the final has not opened yet, its section shows only lbFinal and
                    // lbAvisoFinal. btnFinal stays hidden, so there is nothing to expand or load.
                    if (final >= fecha)
                    {
                        slFinal.IsVisible = true;
                        lbFinal.IsVisible = true;
                        lbAvisoFinal.IsVisible = true;
                    }


                }
                // Round 18 follows the same steps: button, toggle handler, an automatic load if no
                // later round took the flag, and a notice for round 19 if that round has not
                // opened.
                if (semifinales < fecha)
                {

                    slSemifinales.IsVisible = true;
                    btnSemifinales.IsVisible = true;

                    btnSemifinales.Clicked += delegate
                    {
                        if (slLoadSemifinales.IsVisible)
                        {
                            slLoadSemifinales.IsVisible = false;
                        }
                        else
                        {
                            slLoadSemifinales.IsVisible = true;
                            loadCalendarSemifinales();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadSemifinales.IsVisible = true;
                        // Skipped whenever round 19 or round 20 has already opened, because one of
                        // those blocks set actualJornada first.
                        loadCalendarSemifinales();
                    }
                    if (puesto >= fecha)
                    {
                        slPuesto.IsVisible = true;
                        lbPuesto.IsVisible = true;
                        lbAvisoPuesto.IsVisible = true;
                    }


                }
                // Round 17. If a later round already set actualJornada, this block only shows the
                // button and wires its handler.
                if (cuartos < fecha)
                {

                    slCuartos.IsVisible = true;
                    btnCuartos.IsVisible = true;

                    btnCuartos.Clicked += delegate
                    {
                        if (slLoadCuartos.IsVisible)
                        {
                            slLoadCuartos.IsVisible = false;
                        }
                        else
                        {
                            slLoadCuartos.IsVisible = true;
                            loadCalendarCuartos();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadCuartos.IsVisible = true;
                        // With ascending times, this runs only while rounds 18 to 20 are all still
                        // ahead.
                        loadCalendarCuartos();
                    }
                    if (semifinales >= fecha)
                    {
                        slSemifinales.IsVisible = true;
                        lbSemifinales.IsVisible = true;
                        lbAvisoSemifinales.IsVisible = true;
                    }


                }
                // Round 16, the first knockout section. Its notice check points at round 17.
                if (octavos < fecha)
                {

                    slOctavos.IsVisible = true;
                    btnOctavos.IsVisible = true;

                    btnOctavos.Clicked += delegate
                    {
                        if (slLoadOctavos.IsVisible)
                        {
                            slLoadOctavos.IsVisible = false;
                        }
                        else
                        {
                            slLoadOctavos.IsVisible = true;
                            loadCalendarOctavos();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadOctavos.IsVisible = true;
                        loadCalendarOctavos();
                    }
                    if (cuartos >= fecha)
                    {
                        slCuartos.IsVisible = true;
                        lbCuartos.IsVisible = true;
                        lbAvisoCuartos.IsVisible = true;
                    }

                }
                // Round 15, the last group matchday. The round after it is round 16, so its
                // upcoming notice goes to the Octavos section, not to another matchday.
                if (jornada15 < fecha)
                {

                    slJ15.IsVisible = true;
                    btnJ15.IsVisible = true;

                    btnJ15.Clicked += delegate
                    {
                        if (slLoadJ15.IsVisible)
                        {
                            slLoadJ15.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ15.IsVisible = true;
                            loadCalendarJ15();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ15.IsVisible = true;
                        loadCalendarJ15();
                    }
                    // Worked case: round 15 is open and round 16 is not. Every knockout block
                    // above was skipped, round 15 loads by itself, and this shows lbOctavos and
                    // lbAvisoOctavos without btnOctavos.
                    if (octavos >= fecha)
                    {
                        slOctavos.IsVisible = true;
                        lbOctavos.IsVisible = true;
                        lbAvisoOctavos.IsVisible = true;
                    }


                }
                // Round 14. As in every block, the button becomes visible whether or not this
                // round is the one that loads automatically.
                if (jornada14 < fecha)
                {

                    slJ14.IsVisible = true;
                    btnJ14.IsVisible = true;

                    btnJ14.Clicked += delegate
                    {
                        if (slLoadJ14.IsVisible)
                        {
                            slLoadJ14.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ14.IsVisible = true;
                            loadCalendarJ14();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ14.IsVisible = true;
                        loadCalendarJ14();
                    }
                    // Only the next round's notice is shown. Rounds two or more ahead stay hidden.
                    if (jornada15 >= fecha)
                    {
                        slJ15.IsVisible = true;
                        lbJornada15.IsVisible = true;
                        lbAvisoJornada15.IsVisible = true;
                    }


                }
                // Round 13. No data is fetched for an upcoming round; its section shows labels
                // only.
                if (jornada13 < fecha)
                {

                    slJ13.IsVisible = true;
                    btnJ13.IsVisible = true;

                    btnJ13.Clicked += delegate
                    {
                        if (slLoadJ13.IsVisible)
                        {
                            slLoadJ13.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ13.IsVisible = true;
                            loadCalendarJ13();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ13.IsVisible = true;
                        loadCalendarJ13();
                    }
                    if (jornada14 >= fecha)
                    {
                        slJ14.IsVisible = true;
                        lbJornada14.IsVisible = true;
                        lbAvisoJornada14.IsVisible = true;
                    }


                }
                // Round 12. Handlers are added with +=, and the constructor runs once per page
                // instance, so each button gets exactly one handler.
                if (jornada12 < fecha)
                {

                    slJ12.IsVisible = true;
                    btnJ12.IsVisible = true;

                    btnJ12.Clicked += delegate
                    {
                        if (slLoadJ12.IsVisible)
                        {
                            slLoadJ12.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ12.IsVisible = true;
                            loadCalendarJ12();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ12.IsVisible = true;
                        loadCalendarJ12();
                    }
                    if (jornada13 >= fecha)
                    {
                        slJ13.IsVisible = true;
                        lbJornada13.IsVisible = true;
                        lbAvisoJornada13.IsVisible = true;
                    }


                }
                // Round 11. Each block compares only its own round and the next one, so configured
                // times out of ascending order could show more than one notice or more than one
                // gap.
                if (jornada11 < fecha)
                {

                    slJ11.IsVisible = true;
                    btnJ11.IsVisible = true;

                    btnJ11.Clicked += delegate
                    {
                        if (slLoadJ11.IsVisible)
                        {
                            slLoadJ11.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ11.IsVisible = true;
                            loadCalendarJ11();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ11.IsVisible = true;
                        loadCalendarJ11();
                    }
                    if (jornada12 >= fecha)
                    {
                        slJ12.IsVisible = true;
                        lbJornada12.IsVisible = true;
                        lbAvisoJornada12.IsVisible = true;
                    }


                }
                // Round 10. The button shows the round's results at any later time, even after
                // newer rounds have opened.
                if (jornada10 < fecha)
                {

                    slJ10.IsVisible = true;
                    btnJ10.IsVisible = true;

                    btnJ10.Clicked += delegate
                    {
                        if (slLoadJ10.IsVisible)
                        {
                            slLoadJ10.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ10.IsVisible = true;
                            loadCalendarJ10();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ10.IsVisible = true;
                        loadCalendarJ10();
                    }
                    if (jornada11 >= fecha)
                    {
                        slJ11.IsVisible = true;
                        lbJornada11.IsVisible = true;
                        lbAvisoJornada11.IsVisible = true;
                    }


                }
                // Round 9. The same pattern continues down to round 1; only the first block
                // reached that passes its date test fetches data at construction.
                if (jornada9 < fecha)
                {

                    slJ9.IsVisible = true;
                    btnJ9.IsVisible = true;

                    btnJ9.Clicked += delegate
                    {
                        if (slLoadJ9.IsVisible)
                        {
                            slLoadJ9.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ9.IsVisible = true;
                            loadCalendarJ9();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ9.IsVisible = true;
                        loadCalendarJ9();
                    }
                    if (jornada10 >= fecha)
                    {
                        slJ10.IsVisible = true;
                        lbJornada10.IsVisible = true;
                        lbAvisoJornada10.IsVisible = true;
                    }


                }
                // Round 8 block.
                if (jornada8 < fecha)
                {

                    slJ8.IsVisible = true;
                    btnJ8.IsVisible = true;

                    btnJ8.Clicked += delegate
                    {
                        if (slLoadJ8.IsVisible)
                        {
                            slLoadJ8.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ8.IsVisible = true;
                            loadCalendarJ8();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ8.IsVisible = true;
                        loadCalendarJ8();
                    }
                    if (jornada9 >= fecha)
                    {
                        slJ9.IsVisible = true;
                        lbJornada9.IsVisible = true;
                        lbAvisoJornada9.IsVisible = true;
                    }


                }
                // Round 7 block.
                if (jornada7 < fecha)
                {

                    slJ7.IsVisible = true;
                    btnJ7.IsVisible = true;

                    btnJ7.Clicked += delegate
                    {
                        if (slLoadJ7.IsVisible)
                        {
                            slLoadJ7.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ7.IsVisible = true;
                            loadCalendarJ7();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ7.IsVisible = true;
                        loadCalendarJ7();
                    }
                    if (jornada8 >= fecha)
                    {
                        slJ8.IsVisible = true;
                        lbJornada8.IsVisible = true;
                        lbAvisoJornada8.IsVisible = true;
                    }


                }
                // Round 6 block.
                if (jornada6 < fecha)
                {

                    slJ6.IsVisible = true;
                    btnJ6.IsVisible = true;

                    btnJ6.Clicked += delegate
                    {
                        if (slLoadJ6.IsVisible)
                        {
                            slLoadJ6.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ6.IsVisible = true;
                            loadCalendarJ6();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ6.IsVisible = true;
                        loadCalendarJ6();
                    }
                    if (jornada7 >= fecha)
                    {
                        slJ7.IsVisible = true;
                        lbJornada7.IsVisible = true;
                        lbAvisoJornada7.IsVisible = true;
                    }


                }
                // Round 5 block.
                if (jornada5 < fecha)
                {

                    slJ5.IsVisible = true;
                    btnJ5.IsVisible = true;

                    btnJ5.Clicked += delegate
                    {
                        if (slLoadJ5.IsVisible)
                        {
                            slLoadJ5.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ5.IsVisible = true;
                            loadCalendarJ5();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ5.IsVisible = true;
                        loadCalendarJ5();
                    }
                    if (jornada6 >= fecha)
                    {
                        slJ6.IsVisible = true;
                        lbJornada6.IsVisible = true;
                        lbAvisoJornada6.IsVisible = true;
                    }


                }
                // Round 4 block.
                if (jornada4 < fecha)
                {

                    slJ4.IsVisible = true;
                    btnJ4.IsVisible = true;

                    btnJ4.Clicked += delegate
                    {
                        if (slLoadJ4.IsVisible)
                        {
                            slLoadJ4.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ4.IsVisible = true;
                            loadCalendarJ4();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ4.IsVisible = true;
                        loadCalendarJ4();
                    }
                    if (jornada5 >= fecha)
                    {
                        slJ5.IsVisible = true;
                        lbJornada5.IsVisible = true;
                        lbAvisoJornada5.IsVisible = true;
                    }


                }
                // Worked trace: suppose now falls between the times of rounds 3 and 4. Every block
                // from the final down to round 4 is skipped. This block shows btnJ3, loads round 3
                // by itself and shows round 4's notice. Rounds 2 and 1 then show only their
                // buttons, because actualJornada is already true and their next rounds have
                // already opened.
                if (jornada3 < fecha)
                {

                    slJ3.IsVisible = true;
                    btnJ3.IsVisible = true;

                    btnJ3.Clicked += delegate
                    {
                        if (slLoadJ3.IsVisible)
                        {
                            slLoadJ3.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ3.IsVisible = true;
                            loadCalendarJ3();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ3.IsVisible = true;
                        loadCalendarJ3();
                    }
                    if (jornada4 >= fecha)
                    {
                        slJ4.IsVisible = true;
                        lbJornada4.IsVisible = true;
                        lbAvisoJornada4.IsVisible = true;
                    }


                }
                // Round 2 block. Its notice check shows round 3's labels only while round 3 is
                // still ahead.
                if (jornada2 < fecha)
                {

                    slJ2.IsVisible = true;
                    btnJ2.IsVisible = true;

                    btnJ2.Clicked += delegate
                    {
                        if (slLoadJ2.IsVisible)
                        {
                            slLoadJ2.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ2.IsVisible = true;
                            loadCalendarJ2();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ2.IsVisible = true;
                        loadCalendarJ2();
                    }
                    if (jornada3 >= fecha)
                    {
                        slJ3.IsVisible = true;
                        lbJornada3.IsVisible = true;
                        lbAvisoJornada3.IsVisible = true;
                    }


                }
                // Round 1 is the only block with an else branch. If round 1 has not opened and the
                // times are ascending, no round has opened, every earlier block was skipped and
                // nothing loads.
                if (jornada1 < fecha)
                {

                    slJ1.IsVisible = true;
                    btnJ1.IsVisible = true;

                    btnJ1.Clicked += delegate
                    {
                        if (slLoadJ1.IsVisible)
                        {
                            slLoadJ1.IsVisible = false;
                        }
                        else
                        {
                            slLoadJ1.IsVisible = true;
                            loadCalendarJ1();
                        }
                    };

                    if (!actualJornada)
                    {
                        actualJornada = true;
                        slLoadJ1.IsVisible = true;
                        loadCalendarJ1();
                    }
                    if (jornada2 >= fecha)
                    {
                        slJ2.IsVisible = true;
                        lbJornada2.IsVisible = true;
                        lbAvisoJornada2.IsVisible = true;
                    }
                }
                else
                {
                    // The notice shown before the first round opens. btnJ1 stays hidden, so round
                    // 1 cannot be expanded until a later page is built after its time.
                    slJ1.IsVisible = true;
                    lbJornada1.IsVisible = true;
                    lbAvisoJornada1.IsVisible = true;

                }

                // Stopped as soon as the sections are set up, not when the automatic fetch
                // finishes, because the loader methods return at their first await. The loader
                // therefore covers only the date checks and the setup.
                loader.IsRunning = false;
                loader.IsVisible = false;
            }
            catch
            {
                loader.IsRunning = false;
                loader.IsVisible = false;
            }

        }






        #region CALENDARIOS

        /// <summary>
        /// Loads round 1: it posts the form field round=1, deserializes the reply into Matches and
        /// binds its match collection to lvJ1. Being async void, it cannot be awaited and its
        /// errors never reach the caller. Network errors, the buffer limit, bad JSON and a null
        /// match list all end in the empty catch, and lvJ1 keeps its previous items.
        /// </summary>
        private async void loadCalendarJ1()
        {
            try
            {



                // An address that is not a valid absolute URI throws UriFormatException here,
                // which the catch below swallows.
                Uri uri = new Uri(Settings.CALENDARIO);
                // The service picks the round from this single form-encoded field. The other
                // loaders differ only in this value and the list they fill.
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "1"),
                });
                // The HTTP status is not checked, so whatever body comes back is passed on to the
                // deserializer.
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                // With PostAsync's default completion option the body is already buffered, so this
                // .Result reads the buffered content. A body that does not deserialize into
                // Matches throws and is caught.
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                // ToList builds a new List, so the view gets a fresh ItemsSource on every load. A
                // null match collection throws here and the view keeps its old items.
                lvJ1.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }

        /// <summary>
        /// Round 2, bound to lvJ2; same request and binding as loadCalendarJ1.
        /// </summary>
        private async void loadCalendarJ2()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "2"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                // Quick hide-and-show clicks start overlapping requests, and whichever response
                // finishes last sets this list.
                lvJ2.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }
        /// <summary>
        /// Round 3, bound to lvJ3.
        /// </summary>
        private async void loadCalendarJ3()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "3"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvJ3.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }
        /// <summary>
        /// Round 4, bound to lvJ4.
        /// </summary>
        private async void loadCalendarJ4()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "4"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvJ4.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }
        /// <summary>
        /// Round 5, bound to lvJ5.
        /// </summary>
        private async void loadCalendarJ5()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "5"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);
                lvJ5.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }
        /// <summary>
        /// Round 6, bound to lvJ6.
        /// </summary>
        private async void loadCalendarJ6()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "6"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvJ6.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }
        /// <summary>
        /// Round 7, bound to lvJ7.
        /// </summary>
        private async void loadCalendarJ7()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
    new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "7"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvJ7.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }
        /// <summary>
        /// Round 8, bound to lvJ8.
        /// </summary>
        private async void loadCalendarJ8()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "8"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvJ8.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }
        /// <summary>
        /// Round 9, bound to lvJ9.
        /// </summary>
        private async void loadCalendarJ9()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "9"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvJ9.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }
        /// <summary>
        /// Round 10, bound to lvJ10. The round value is sent as the decimal string "10", not
        /// padded.
        /// </summary>
        private async void loadCalendarJ10()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "10"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvJ10.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }
        /// <summary>
        /// Round 11, bound to lvJ11.
        /// </summary>
        private async void loadCalendarJ11()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "11"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvJ11.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }

        }
        /// <summary>
        /// Round 12, bound to lvJ12.
        /// </summary>
        private async void loadCalendarJ12()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "12"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvJ12.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }
        /// <summary>
        /// Round 13, bound to lvJ13.
        /// </summary>
        private async void loadCalendarJ13()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "13"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvJ13.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }

        }
        /// <summary>
        /// Round 14, bound to lvJ14.
        /// </summary>
        private async void loadCalendarJ14()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "14"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvJ14.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }

        }
        /// <summary>
        /// Round 15, the last matchday number, bound to lvJ15.
        /// </summary>
        private async void loadCalendarJ15()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "15"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvJ15.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }

        }
        /// <summary>
        /// Round 16 fills lvOctavos. The knockout loaders continue the round numbers after the
        /// fifteen matchdays instead of using names.
        /// </summary>
        private async void loadCalendarOctavos()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "16"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvOctavos.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }

        }
        /// <summary>
        /// Round 17 fills lvCuartos.
        /// </summary>
        private async void loadCalendarCuartos()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "17"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvCuartos.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }

        /// <summary>
        /// Round 18 fills lvSemifinales.
        /// </summary>
        private async void loadCalendarSemifinales()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "18"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvSemifinales.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }

        /// <summary>
        /// Round 19 fills lvPuesto. It loads by itself only when round 19 has opened and the final
        /// has not.
        /// </summary>
        private async void loadCalendarPuesto()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "19"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvPuesto.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }

        /// <summary>
        /// Round 20, the highest number sent, fills lvFinal. It is the round that loads by itself
        /// once the final's time has passed.
        /// </summary>
        private async void loadCalendarFinal()
        {
            try
            {

                Uri uri = new Uri(Settings.CALENDARIO);
                FormUrlEncodedContent content =
new FormUrlEncodedContent(
                new[]
                {
                             new KeyValuePair<string, string>("round", "20"),
                });
                HttpResponseMessage result = await clientResults.PostAsync(uri, content);
                Matches matches = JsonConvert.DeserializeObject<Matches>(result.Content.ReadAsStringAsync().Result);

                lvFinal.ItemsSource = matches.match.ToList<Match>();
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Adds nothing to the base layout pass. Sizing and orientation changes are left to
        /// Xamarin.Forms.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }

    }
}
