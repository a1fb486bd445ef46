/*
 * Downloads the round dates from the online source that Settings.TIME_JORNADAS points to and saves
 * them into Settings while a loader image is on screen. Then it swaps the app's root page. The
 * constructor starts LoadDataDateJornadas without awaiting it, so the page appears first and the
 * swap happens once the download ends. The round with id 0 acts as a change marker: all the other
 * dates are rewritten, and then converted by JornadasModel, only when its date differs from the
 * saved one. On any error the user sees an alert and the app is closed through the ICloseApp
 * dependency service.
 */
using System;
using Xamarin.Forms;
using belvivex.Models;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace belvivex.Views
{
    public partial class MainProgessBar : ContentPage
    {
        /// <summary>
        /// Loads the XAML, picks a background image by platform and starts the download. Because
        /// LoadDataDateJornadas is async void, the constructor returns before the data arrives.
        /// Errors raised after the first await are handled inside that method, not by this catch.
        /// </summary>
        public MainProgessBar()
        {
            try
            {
                InitializeComponent();

                // Only iOS and Android set a background here; on any other platform
                // BackgroundImage keeps its default.
                if (Device.OS == TargetPlatform.iOS)
                {
                    this.BackgroundImage = "FondoSplash";
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    this.BackgroundImage = "FondoSplashFull";
                }

                LoadDataDateJornadas();
            }
            catch { }
        }

        /// <summary>
        /// Reads the date list, updates Settings when the id 0 date has changed, and then replaces
        /// Application.Current.MainPage. Nothing awaits this method, so the catch below is the only
        /// place its errors are handled.
        /// </summary>
        private async void LoadDataDateJornadas()
        {
            try
            {
                HttpClient client = new HttpClient();
                var uri = new Uri(Settings.TIME_JORNADAS);
                var response = await client.GetAsync(Settings.TIME_JORNADAS);   //Obtiene las fechas de las jornadas de la DB online
                // The body is deserialized whatever the HTTP status is. If it does not parse into
                // TimeJornadas, or timeJornadas comes back null, the exception goes to the catch
                // below.
                var dataString = JsonConvert.DeserializeObject<TimeJornadas>(response.Content.ReadAsStringAsync().Result);
                // Set only by the id 0 entry. Once true it stays true for every later entry in the
                // loop and for the conversion step after it.
                bool validateChangesJornadas = false;

                foreach (TimeJornada item in dataString.timeJornadas)
                {

                    // Example: the saved date is "" and the item brings X, so X is saved and the
                    // flag becomes true. If the saved date is already X and the item brings X, the
                    // flag stays false, and the stored dates and their conversion are left as they
                    // are.
                    if (item.idJornada_id == 0)  //Id de la jornada administrativa o cuando se obtiene la fecha 10 minutos antes del inicio de las jornadas
                    {
                        if (Settings.fechaJornada0.Equals(""))  //Es la primera vez
                        {
                            Settings.fechaJornada0 = item.dateJornada;
                            validateChangesJornadas = true;
                        }
                        else if (!item.dateJornada.Equals(Settings.fechaJornada0))  //Si es diferente las fechas, el cliente debe volver a cargar la tabla fechas de jornadas
                        {
                            Settings.fechaJornada0 = item.dateJornada;      //Coloca la fecha de la jornada administrativa o cuando se obtiene la fecha 10 minutos antes del inicio de las jornadas
                            validateChangesJornadas = true;
                        }
                    }

                    // The flag is tested per item, so only entries that come after the id 0 entry
                    // in the list are stored. Any entry ahead of it is passed over while the flag
                    // is still false, so the list is expected to start with id 0.
                    if (validateChangesJornadas) //Solo si la fecha de la jornada 0 es diferente a la fecha guardada, entonces captura todas las fechas
                    {
                        // Ids 1 to 15 go to the numbered round settings. Each one stores three
                        // strings: dateJornada, dateJornadaFQ and dateJornadaR. Ids outside 0 to
                        // 20 match no branch and are ignored.
                        if (item.idJornada_id == 1)
                        {
                            Settings.fechaJornada1 = item.dateJornada;
                            Settings.fechaJornada1FQ = item.dateJornadaFQ;
                            Settings.fechaJornada1R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 2)
                        {
                            Settings.fechaJornada2 = item.dateJornada;
                            Settings.fechaJornada2FQ = item.dateJornadaFQ;
                            Settings.fechaJornada2R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 3)
                        {
                            Settings.fechaJornada3 = item.dateJornada;
                            Settings.fechaJornada3FQ = item.dateJornadaFQ;
                            Settings.fechaJornada3R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 4)
                        {
                            Settings.fechaJornada4 = item.dateJornada;
                            Settings.fechaJornada4FQ = item.dateJornadaFQ;
                            Settings.fechaJornada4R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 5)
                        {
                            Settings.fechaJornada5 = item.dateJornada;
                            Settings.fechaJornada5FQ = item.dateJornadaFQ;
                            Settings.fechaJornada5R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 6)
                        {
                            Settings.fechaJornada6 = item.dateJornada;
                            Settings.fechaJornada6FQ = item.dateJornadaFQ;
                            Settings.fechaJornada6R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 7)
                        {
                            Settings.fechaJornada7 = item.dateJornada;
                            Settings.fechaJornada7FQ = item.dateJornadaFQ;
                            Settings.fechaJornada7R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 8)
                        {
                            Settings.fechaJornada8 = item.dateJornada;
                            Settings.fechaJornada8FQ = item.dateJornadaFQ;
                            Settings.fechaJornada8R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 9)
                        {
                            Settings.fechaJornada9 = item.dateJornada;
                            Settings.fechaJornada9FQ = item.dateJornadaFQ;
                            Settings.fechaJornada9R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 10)
                        {
                            Settings.fechaJornada10 = item.dateJornada;
                            Settings.fechaJornada10FQ = item.dateJornadaFQ;
                            Settings.fechaJornada10R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 11)
                        {
                            Settings.fechaJornada11 = item.dateJornada;
                            Settings.fechaJornada11FQ = item.dateJornadaFQ;
                            Settings.fechaJornada11R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 12)
                        {
                            Settings.fechaJornada12 = item.dateJornada;
                            Settings.fechaJornada12FQ = item.dateJornadaFQ;
                            Settings.fechaJornada12R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 13)
                        {
                            Settings.fechaJornada13 = item.dateJornada;
                            Settings.fechaJornada13FQ = item.dateJornadaFQ;
                            Settings.fechaJornada13R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 14)
                        {
                            Settings.fechaJornada14 = item.dateJornada;
                            Settings.fechaJornada14FQ = item.dateJornadaFQ;
                            Settings.fechaJornada14R = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 15)
                        {
                            Settings.fechaJornada15 = item.dateJornada;
                            Settings.fechaJornada15FQ = item.dateJornadaFQ;
                            Settings.fechaJornada15R = item.dateJornadaR;
                        }

                        // Ids 16 to 20 fill named settings instead of numbered ones, while keeping
                        // the same three-field pattern.
                        if (item.idJornada_id == 16)
                        {
                            Settings.fechaOctavos = item.dateJornada;
                            Settings.fechaOctavosFQ = item.dateJornadaFQ;
                            Settings.fechaOctavosR = item.dateJornadaR;
                        }

                        if (item.idJornada_id == 17)
                        {
                            Settings.fechaCuartos = item.dateJornada;
                            Settings.fechaCuartosFQ = item.dateJornadaFQ;
                            Settings.fechaCuartosR = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 18)
                        {
                            Settings.fechaSemifinales = item.dateJornada;
                            Settings.fechaSemifinalesFQ = item.dateJornadaFQ;
                            Settings.fechaSemifinalesR = item.dateJornadaR;
                        }
                        if (item.idJornada_id == 19)
                        {
                            Settings.fechaPuesto = item.dateJornada;
                            Settings.fechaPuestoFQ = item.dateJornadaFQ;
                            Settings.fechaPuestoR = item.dateJornadaR;
                        }

                        if (item.idJornada_id == 20)
                        {
                            Settings.fechaFinal = item.dateJornada;
                            Settings.fechaFinalFQ = item.dateJornadaFQ;
                            Settings.fechaFinalR = item.dateJornadaR;
                        }
                    }
                }

                // The conversion runs only when this pass rewrote the stored dates. When the id 0
                // date is unchanged, the work is skipped.
                if (validateChangesJornadas)
                {
                    JornadasModel jornadas = new JornadasModel();
                    jornadas.DateConvertText();
                }

                // The loader is hidden on success and also in the catch, so neither path leaves it
                // visible.
                imgLoader.IsVisible = false;

                // ContainsKey comes first, so a fresh install without the key does not throw. The
                // stored value is cast to bool, so it must have been saved as a bool. A missing or
                // false value sends the user to Main.
                if (Application.Current.Properties.ContainsKey("IsLoggedIn") && ((bool)Application.Current.Properties["IsLoggedIn"]))
                {
                    Application.Current.MainPage = new MainPage();
                }
                else
                {
                    Application.Current.MainPage = new Main();
                }
            }
            catch (Exception ex)
            {

                // Any failure in the download, parsing, saving or page swap ends here. The alert
                // is awaited, so the app closes only after the user dismisses it.
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                imgLoader.IsVisible = false;
                DependencyService.Get<ICloseApp>().CloseApp();
            }
        }
    }
}
