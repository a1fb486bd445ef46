/*
 * Shows the season's fixtures as one list per round, taking each round's matches from a web
 * service. The constructor reads fixed date settings, compares them with the current time, and
 * decides which round sections to show. Each visible round's loader method then posts that round's
 * number and binds the returned matches to its list. All loaders share one HttpClient and one
 * loading indicator, and they start without being awaited, so they run at the same time and fill
 * their lists in whatever order the responses arrive. Every loader catches its own failures, so
 * one bad round does not stop the others.
 */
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
    public partial class Calendar : ContentPage

    {
        /// <summary>
        /// Shared string keys for a match's fields: teams, schedule, shield images and goals. They
        /// are static but not readonly, so an assignment anywhere changes the value for every
        /// reader.
        /// </summary>
        public static String ITEM_LOCAL = "local";
        public static String ITEM_VISITANTE = "visitor";
        public static String ITEM_FECHA_Y_HORA = "schedule";
        public static String ITEM_LOCAL_IMAGE = "local_shield";
        public static String ITEM_VISITANTE_IMAGE = "visitor_shield";
        public static String ITEM_LOCAL_GOL = "local_goals";
        public static String ITEM_VISITANTE_GOL = "visitor_goals";
        /// <summary>
        /// The one HttpClient all loaders post through. The constructor creates it before any
        /// loader is called, and every loadCalendar method needs it to be set already.
        /// </summary>
        HttpClient clientResults;

        /// <summary>
        /// Order matters here: the controls must exist, then the client, then every date must be
        /// parsed, and only then does the cascade choose sections and start the loads. Any
        /// exception thrown before the loads start goes to the catch at the bottom, and then no
        /// round is shown or requested.
        /// </summary>
        public Calendar()
        {
            // This must run first because it creates the named elements used below (searchScroll,
            // loader, fJ1 and the rest); before it they are null.
            InitializeComponent();
            try
            {
                // Starts an animated scroll that brings the first round's section to the start of
                // the view. The call is not awaited, so the code below runs while it animates.
                searchScroll.ScrollToAsync(fJ1, ScrollToPosition.Start, true);
                clientResults = new HttpClient();
                // The limit is 256000 bytes. A response body larger than this makes PostAsync
                // throw while buffering, and the calling loader's outer catch handles it.
                clientResults.MaxResponseContentBufferSize = 256000;
                // The spinner starts here; a successful loader stops and hides it later.
                loader.IsRunning = true;
                // Every date setting has to match this exact pattern: 24-hour time with seconds, a
                // space, then month/day/year with a four-digit year.
                string dateFormat = "HH:mm:ss MM/dd/yyyy";
                // In a custom format, '/' and ':' stand for the date and time separators of the
                // culture passed in. The culture used here is es-MX, so the setting text has to
                // use that culture's separators.
                CultureInfo enUS = new CultureInfo("es-MX");
                DateTime local = DateTime.Now;
                // Formatting the current time and parsing it back drops fractions of a second. The
                // result is that "now" and the settings are compared at one-second resolution.
                DateTime now = DateTime.ParseExact(local.ToString(dateFormat, enUS), dateFormat, enUS);

                // Each ParseExact throws ArgumentNullException when its setting is null and
                // FormatException when the text does not fit the pattern. All parsing is done
                // before any section changes, so a single bad setting stops the whole page and
                // lands in the catch.
                DateTime f1 = DateTime.ParseExact(Settings.fechaJornada1, dateFormat, enUS);
                DateTime f2 = DateTime.ParseExact(Settings.fechaJornada2, dateFormat, enUS);
                DateTime f3 = DateTime.ParseExact(Settings.fechaJornada3, dateFormat, enUS);
                DateTime f4 = DateTime.ParseExact(Settings.fechaJornada4, dateFormat, enUS);
                DateTime f5 = DateTime.ParseExact(Settings.fechaJornada5, dateFormat, enUS);
                DateTime f6 = DateTime.ParseExact(Settings.fechaJornada6, dateFormat, enUS);
                DateTime f7 = DateTime.ParseExact(Settings.fechaJornada7, dateFormat, enUS);
                DateTime f8 = DateTime.ParseExact(Settings.fechaJornada8, dateFormat, enUS);
                DateTime f9 = DateTime.ParseExact(Settings.fechaJornada9, dateFormat, enUS);
                DateTime f10 = DateTime.ParseExact(Settings.fechaJornada10, dateFormat, enUS);
                DateTime f11 = DateTime.ParseExact(Settings.fechaJornada11, dateFormat, enUS);
                DateTime f12 = DateTime.ParseExact(Settings.fechaJornada12, dateFormat, enUS);
                DateTime f13 = DateTime.ParseExact(Settings.fechaJornada13, dateFormat, enUS);
                DateTime f14 = DateTime.ParseExact(Settings.fechaJornada14, dateFormat, enUS);
                DateTime f15 = DateTime.ParseExact(Settings.fechaJornada15, dateFormat, enUS);

                // Knockout-stage dates. Each one is checked only after every earlier date has
                // passed, because of the nesting below.
                DateTime dOctavos = DateTime.ParseExact(Settings.fechaOctavos, dateFormat, enUS);
                DateTime dCuartos = DateTime.ParseExact(Settings.fechaCuartos, dateFormat, enUS);
                DateTime fSemis = DateTime.ParseExact(Settings.fechaSemifinales, dateFormat, enUS);
                DateTime dPuesto = DateTime.ParseExact(Settings.fechaPuesto, dateFormat, enUS);
                DateTime fFinalP = DateTime.ParseExact(Settings.fechaFinal, dateFormat, enUS);
                DateTime fFinalR = DateTime.ParseExact(Settings.fechaFinalR, dateFormat, enUS);
                // This setting is parsed like the others, so it must also hold valid text, or the
                // constructor falls into the catch.
                DateTime f18 = DateTime.ParseExact(Settings.fechaJornada18, dateFormat, enUS);

                // The comparison is strict: if the first date equals "now" to the second, the
                // season counts as not started. Once it has started, all fifteen regular rounds
                // are shown and requested before any of them is hidden.
                if (f1 < now)
                {


                    // Each loader is fired and not awaited. Its request runs in the background and
                    // fills its list when the response arrives, even if the cascade below hides
                    // its section at once.
                    fJ1.IsVisible = true;
                    loadCalendarJ1();

                    fJ2.IsVisible = true;
                    loadCalendarJ2();

                    fJ3.IsVisible = true;
                    loadCalendarJ3();

                    fJ4.IsVisible = true;
                    loadCalendarJ4();

                    fJ5.IsVisible = true;
                    loadCalendarJ5();

                    fJ6.IsVisible = true;
                    loadCalendarJ6();

                    fJ7.IsVisible = true;
                    loadCalendarJ7();

                    fJ8.IsVisible = true;
                    loadCalendarJ8();

                    fJ9.IsVisible = true;
                    loadCalendarJ9();

                    fJ10.IsVisible = true;
                    loadCalendarJ10();

                    fJ11.IsVisible = true;
                    loadCalendarJ11();

                    fJ12.IsVisible = true;
                    loadCalendarJ12();

                    fJ13.IsVisible = true;
                    loadCalendarJ13();

                    fJ14.IsVisible = true;
                    loadCalendarJ14();

                    fJ15.IsVisible = true;
                    loadCalendarJ15();



                    // The nested cascade hides round k once the date of round k+1 has passed.
                    // Example: if "now" falls between f3 and f4, the checks f2 and f3 pass and f4
                    // fails, so fJ1 and fJ2 are hidden and rounds 3 to 15 stay visible. A later
                    // date is never checked while an earlier one is still in the future.
                    if (f2 < now)
                    {
                        fJ1.IsVisible = false;

                        if (f3 < now)
                        {
                            fJ2.IsVisible = false;

                            if (f4 < now)
                            {
                                fJ3.IsVisible = false;

                                if (f5 < now)
                                {
                                    fJ4.IsVisible = false;

                                    if (f6 < now)
                                    {
                                        fJ5.IsVisible = false;

                                        if (f7 < now)
                                        {
                                            fJ6.IsVisible = false;

                                            if (f8 < now)
                                            {
                                                fJ7.IsVisible = false;

                                                if (f9 < now)
                                                {
                                                    fJ8.IsVisible = false;

                                                    if (f10 < now)
                                                    {
                                                        fJ9.IsVisible = false;

                                                        if (f11 < now)
                                                        {
                                                            fJ10.IsVisible = false;

                                                            if (f12 < now)
                                                            {
                                                                fJ11.IsVisible = false;

                                                                if (f13 < now)
                                                                {
                                                                    fJ12.IsVisible = false;

                                                                    if (f14 < now)
                                                                    {
                                                                        fJ13.IsVisible = false;

                                                                        if (f15 < now)
                                                                        {
                                                                            fJ14.IsVisible = false;

                                                                            // Once the round-of-sixteen date has passed, round
                                                                            // 15 is hidden and the knockout sections take over.
                                                                            // Each stage is shown and requested only when its
                                                                            // own date has passed, and the stage before it is
                                                                            // hidden at the same time.
                                                                            if (dOctavos < now)
                                                                            {
                                                                                fJ15.IsVisible = false;

                                                                                fOctavos.IsVisible = true;
                                                                                loadCalendarOctavos();

                                                                                if (dCuartos < now)
                                                                                {
                                                                                    fOctavos.IsVisible = false;

                                                                                    fCuartos.IsVisible = true;
                                                                                    loadCalendarCuartos();

                                                                                    if (fSemis < now)
                                                                                    {
                                                                                        fCuartos.IsVisible = false;

                                                                                        fSemifinales.IsVisible = true;
                                                                                        loadCalendarSemifinales();

                                                                                        // After this date both the placement match and the
                                                                                        // final are shown and loaded together, and the
                                                                                        // semifinals are hidden.
                                                                                        if (dPuesto < now)
                                                                                        {
                                                                                            fSemifinales.IsVisible = false;

                                                                                            fPuesto.IsVisible = true;
                                                                                            loadCalendarPuesto();

                                                                                            fFinal.IsVisible = true;
                                                                                            loadCalendarFinal();

                                                                                            // The placement section disappears first. The final
                                                                                            // section disappears only once fFinalR has also
                                                                                            // passed, which is checked only inside this branch.
                                                                                            if (fFinalP < now)
                                                                                            {
                                                                                                fPuesto.IsVisible = false;

                                                                                                if (fFinalR < now)
                                                                                                {
                                                                                                    fFinal.IsVisible = false;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No loader runs in this branch, so nothing else would stop the spinner; it is
                    // stopped and hidden here.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    // The first round's section is reused only to carry the "coming soon" message
                    // in lbJornada1, and its list is never filled.
                    fJ1.IsVisible = true;
                    lbJornada1.Text = "Proximamente, hasta que la temporada nueva para poder ver los calendarios";
                }
            }
            catch
            {
                // The alert is not awaited because a constructor cannot await. This catch only
                // covers the synchronous setup; failures inside the loaders are handled in the
                // loaders themselves.
                loader.IsRunning = false;
                DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Requests round 1 and binds the result to lvJ1. The steps are the same in every loader:
        /// post a form with the round number to Settings.CALENDARIO, read the body, deserialize it
        /// into Matches, and list its match collection. Any failure here stops the spinner
        /// animation and shows the connection alert.
        /// </summary>
        public async void loadCalendarJ1()
        {
            try
            {
                // new Uri needs an absolute URI string. A null or relative setting throws here,
                // inside the try.
                Uri webService = new Uri(Settings.CALENDARIO);
                // The body is sent as application/x-www-form-urlencoded with the single field
                // round=1. The round number is the only thing that tells the loaders apart on the
                // server side.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("round", "1")
                });
                // Any status code is accepted here. Success is decided by whether the body
                // deserializes into Matches.
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                // PostAsync buffers the content by default, so reading it with .Result takes it
                // from memory that is already filled.
                String jsonResult = response.Content.ReadAsStringAsync().Result;
                // If the body is the JSON literal null, this returns null, and the next line
                // throws NullReferenceException. The same happens if the match member is missing;
                // both cases go to the catch.
                var match = JsonConvert.DeserializeObject<Matches>(jsonResult);
                // ToList copies the matches into a List, so the ListView gets its own snapshot of
                // them.
                lvJ1.ItemsSource = match.match.ToList();
                // Whichever loader succeeds first stops and hides the shared spinner; the loaders
                // that finish later set the same values again.
                loader.IsRunning = false;
                loader.IsVisible = false;
            }
            catch (Exception)
            {
                // The spinner stops and the connection alert is shown.
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }

        }
        /// <summary>
        /// Requests round 2 for lvJ2. Any exception stops the spinner and shows a connection alert,
        /// and the list stays empty.
        /// </summary>
        public async void loadCalendarJ2()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
             new KeyValuePair<string, string>("round", "2")
            });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;
                var match = JsonConvert.DeserializeObject<Matches>(jsonResult);
                lvJ2.ItemsSource = match.match.ToList();
                loader.IsRunning = false;
                loader.IsVisible = false;
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }
        /// <summary>
        /// Requests round 3 for lvJ3. Network errors and bad bodies both stop the spinner and show
        /// an alert.
        /// </summary>
        public async void loadCalendarJ3()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "3")
            });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;

                // The inner try separates deserialization and binding errors from request errors;
                // each kind gets its own alert.
                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvJ3.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }
        /// <summary>
        /// Requests round 4 for lvJ4. A body that cannot be read as Matches shows a server-error
        /// alert, while a request failure stops the spinner and shows a connection alert.
        /// </summary>
        public async void loadCalendarJ4()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "4")
            });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;

                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvJ4.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    // This catch shows the alert but does not stop the spinner. If no other loader
                    // succeeds, the spinner keeps turning.
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }
        /// <summary>
        /// Requests round 5 for lvJ5. It handles errors the same way as round 4: a server-error
        /// alert for bad bodies that leaves the spinner running, and a connection alert that stops
        /// it for request failures.
        /// </summary>
        public async void loadCalendarJ5()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "5")
            });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;

                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvJ5.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }
        /// <summary>
        /// Requests round 6 for lvJ6. Its error handling matches rounds 4 and 5.
        /// </summary>
        public async void loadCalendarJ6()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "6")
            });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;

                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvJ6.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }
        /// <summary>
        /// Requests round 7 for lvJ7. There is no inner try, so request and deserialization
        /// failures both end in the outer catch, which stops the spinner and shows an alert.
        /// </summary>
        public async void loadCalendarJ7()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "7")
            });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;
                // A null result or a missing match member throws on the next line and is handled
                // by the outer catch.
                var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                lvJ7.ItemsSource = match.match.ToList();
                loader.IsRunning = false;
                loader.IsVisible = false;
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }
        /// <summary>
        /// Requests round 8 for lvJ8. This loader and every later one handle both kinds of failure:
        /// they stop the spinner and tell the user.
        /// </summary>
        public async void loadCalendarJ8()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("round", "8")
                });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;
                // Errors from this point on come from the body, not the connection, and they get
                // the server-error message instead of the no-connection one.
                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvJ8.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    // The spinner is stopped but not hidden, and the alert is awaited, so the rest
                    // of the method waits until the user closes it.
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                // This catches failures from building the URI, from the request itself and from a
                // body over the buffer limit, and reports all of them as no connection.
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }
        /// <summary>
        /// Requests round 9 for lvJ9. It uses the two-level handling of round 8: a server alert for
        /// bad bodies and a connection alert for request failures.
        /// </summary>
        public async void loadCalendarJ9()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "9")
            });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;
                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvJ9.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Requests round 10 for lvJ10. Its error handling is the same as rounds 8 and 9.
        /// </summary>
        public async void loadCalendarJ10()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "10")
            });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;

                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvJ10.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Requests round 11 for lvJ11. Its error handling is the same as round 8.
        /// </summary>
        public async void loadCalendarJ11()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "11")
            });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;

                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvJ11.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }
        /// <summary>
        /// Requests round 12 for lvJ12. Its error handling is the same as round 8.
        /// </summary>
        public async void loadCalendarJ12()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                 new KeyValuePair<string, string>("round", "12")
                });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;

                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvJ12.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }
        /// <summary>
        /// Requests round 13 for lvJ13. Its error handling is the same as round 8.
        /// </summary>
        public async void loadCalendarJ13()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "13")
            });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;
                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvJ13.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Requests round 14 for lvJ14. Its error handling is the same as round 8.
        /// </summary>
        public async void loadCalendarJ14()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
             new KeyValuePair<string, string>("round", "14")
            });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;
                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvJ14.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Requests round 15, the last regular round, for lvJ15. Its section stays visible until
        /// the round-of-sixteen date passes.
        /// </summary>
        public async void loadCalendarJ15()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "15")
                 });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;

                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvJ15.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Requests round 16 for lvOctavos. It is called only once the round-of-sixteen date has
        /// passed. The knockout stages go on counting after the fifteen regular rounds.
        /// </summary>
        public async void loadCalendarOctavos()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                 new KeyValuePair<string, string>("round", "16")
                });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;

                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvOctavos.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Requests round 17 for lvCuartos. It is called only after the quarterfinal date, when the
        /// round-of-sixteen section is hidden.
        /// </summary>
        public async void loadCalendarCuartos()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "17")
                });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;

                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvCuartos.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Requests round 18 for lvSemifinales. It is called only after the semifinal date has
        /// passed.
        /// </summary>
        public async void loadCalendarSemifinales()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "18")
                            });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;

                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvSemifinales.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }


        /// <summary>
        /// Requests round 19 for lvPuesto. The constructor calls it right before loadCalendarFinal,
        /// so these two requests run at the same time.
        /// </summary>
        public async void loadCalendarPuesto()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "19")
                });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;

                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvPuesto.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }
        /// <summary>
        /// Requests round 20, the highest round number asked for, and binds it to lvFinal. Its
        /// section is hidden only after fFinalR passes.
        /// </summary>
        public async void loadCalendarFinal()
        {
            try
            {
                Uri webService = new Uri(Settings.CALENDARIO);
                var formContent = new FormUrlEncodedContent(new[]
                {
                     new KeyValuePair<string, string>("round", "20")
                 });
                HttpResponseMessage response = await clientResults.PostAsync(webService, formContent);
                String jsonResult = response.Content.ReadAsStringAsync().Result;
                try
                {
                    var match = JsonConvert.DeserializeObject<Matches>(jsonResult);

                    lvFinal.ItemsSource = match.match.ToList();
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                catch
                {
                    loader.IsRunning = false;
                    await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Aceptar");
                }
            }
            catch (Exception)
            {
                loader.IsRunning = false;
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Only defers to the base page, so layout behaves exactly as it would without this
        /// override.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }
    }
}
