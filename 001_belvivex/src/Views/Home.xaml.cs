/*
 * Builds a scrolling home view that works out, from a fixed table of round dates in Settings,
 * which round of the season is current. It then shows either a "coming soon" message or the list
 * of the day's matches. The constructor inflates the XAML and calls LoadDayJornada, which compares
 * the current time with the stored dates, fills the jornada and dateNext fields and sets the
 * header label. Once the season has started, it calls loadMatchesDay, which downloads JSON from
 * Settings.PARTIDO_DIA, binds the matches to the list view and sizes the list to fit. Both methods
 * hide the loader on any exception, and OnSizeAllocated enlarges two labels on Android.
 */
using FFImageLoading.Forms;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home : ScrollView
    {
        
        /// <summary>
        /// Created anew on every loadMatchesDay call and stored here, replacing whatever instance
        /// an earlier call left.
        /// </summary>
        HttpClient clientMatchesDay;
        IList<IDictionary<string, object>> Item_List;
        /// <summary>
        /// Holds the round number as text, "1" to "15" for regular rounds and "16" to "20" for the
        /// knockout stages; dateNext holds the formatted date shown after "Próxima ".
        /// </summary>
        string jornada;
        string dateNext;
        /// <summary>
        /// Public static key names for match fields such as the two teams, schedule, shields and
        /// goals.
        /// </summary>
        public static string ITEM_LOCAL   = "local";
        public static string ITEM_VISITANTE   = "visitor";
        public static string ITEM_FECHA_Y_HORA  = "schedule";
        public static string ITEM_LOCAL_IMAGE  = "local_shield";
        public static string ITEM_VISITANTE_IMAGE  = "visitor_shield";
        public static string ITEM_LOCAL_GOL = "local_goals";
        public static string ITEM_VISITANTE_GOL = "visitor_goals";
        public Home()
        {
            // Must run before LoadDayJornada, which reads loader, lbJornada and
            // matchesDayListView, all created by the XAML.
            InitializeComponent();
            LoadDayJornada();
        }
        private void LoadDayJornada()
        {
            try
            {
                // Every date string in Settings must match this pattern exactly, time first and
                // then month/day/year; a single mismatch makes ParseExact throw and sends control
                // to the catch block, skipping the match download.
                var format = "HH:mm:ss MM/dd/yyyy";
                CultureInfo provider = new CultureInfo("es-MX");

                DateTime datetime2 = DateTime.Now;
                // Formatting now with the pattern and parsing it back drops the fractional
                // seconds, so today is a whole-second time comparable with the parsed Settings
                // dates.
                DateTime today = DateTime.ParseExact(datetime2.ToString(format, provider), format, provider);
                DateTime fechaInicio = DateTime.ParseExact(Settings.fechaJornadaInicio, format, provider);
                DateTime fechaJornada1 = DateTime.ParseExact(Settings.fechaJornada1, format, provider);
                DateTime fechaJornada1FQ = DateTime.ParseExact(Settings.fechaJornada1FQ, format, provider);
                DateTime fechaJornada2 = DateTime.ParseExact(Settings.fechaJornada2, format, provider);
                DateTime fechaJornada2FQ = DateTime.ParseExact(Settings.fechaJornada2FQ, format, provider);
                DateTime fechaJornada3 = DateTime.ParseExact(Settings.fechaJornada3, format, provider);
                DateTime fechaJornada3FQ = DateTime.ParseExact(Settings.fechaJornada3FQ, format, provider);
                DateTime fechaJornada4 = DateTime.ParseExact(Settings.fechaJornada4, format, provider);
                DateTime fechaJornada4FQ = DateTime.ParseExact(Settings.fechaJornada4FQ, format, provider);
                DateTime fechaJornada5 = DateTime.ParseExact(Settings.fechaJornada5, format, provider);
                DateTime fechaJornada5FQ = DateTime.ParseExact(Settings.fechaJornada5FQ, format, provider);
                DateTime fechaJornada6 = DateTime.ParseExact(Settings.fechaJornada6, format, provider);
                DateTime fechaJornada6FQ = DateTime.ParseExact(Settings.fechaJornada6FQ, format, provider);
                DateTime fechaJornada7 = DateTime.ParseExact(Settings.fechaJornada7, format, provider);
                DateTime fechaJornada7FQ = DateTime.ParseExact(Settings.fechaJornada7FQ, format, provider);
                DateTime fechaJornada8 = DateTime.ParseExact(Settings.fechaJornada8, format, provider);
                DateTime fechaJornada8FQ = DateTime.ParseExact(Settings.fechaJornada8FQ, format, provider);
                DateTime fechaJornada9 = DateTime.ParseExact(Settings.fechaJornada9, format, provider);
                DateTime fechaJornada9FQ = DateTime.ParseExact(Settings.fechaJornada9FQ, format, provider);
                DateTime fechaJornada10 = DateTime.ParseExact(Settings.fechaJornada10, format, provider);
                DateTime fechaJornada10FQ = DateTime.ParseExact(Settings.fechaJornada10FQ, format, provider);
                DateTime fechaJornada11 = DateTime.ParseExact(Settings.fechaJornada11, format, provider);
                DateTime fechaJornada11FQ = DateTime.ParseExact(Settings.fechaJornada11FQ, format, provider);
                DateTime fechaJornada12 = DateTime.ParseExact(Settings.fechaJornada12, format, provider);
                DateTime fechaJornada12FQ = DateTime.ParseExact(Settings.fechaJornada12FQ, format, provider);
                DateTime fechaJornada13 = DateTime.ParseExact(Settings.fechaJornada13, format, provider);
                DateTime fechaJornada13FQ = DateTime.ParseExact(Settings.fechaJornada13FQ, format, provider);
                DateTime fechaJornada14 = DateTime.ParseExact(Settings.fechaJornada14, format, provider);
                DateTime fechaJornada14FQ = DateTime.ParseExact(Settings.fechaJornada14FQ, format, provider);
                DateTime fechaJornada15 = DateTime.ParseExact(Settings.fechaJornada15, format, provider);
                DateTime fechaJornada15FQ = DateTime.ParseExact(Settings.fechaJornada15FQ, format, provider);
                DateTime fechaOctavos = DateTime.ParseExact(Settings.fechaOctavos, format, provider);
                DateTime fechaOctavosFQ = DateTime.ParseExact(Settings.fechaOctavosFQ, format, provider);
                DateTime fechaCuartos = DateTime.ParseExact(Settings.fechaCuartos, format, provider);
                DateTime fechaCuartosFQ = DateTime.ParseExact(Settings.fechaCuartosFQ, format, provider);
                DateTime fechaSemifinales = DateTime.ParseExact(Settings.fechaSemifinales, format, provider);
                DateTime fechaSemifinalesFQ = DateTime.ParseExact(Settings.fechaSemifinalesFQ, format, provider);
                DateTime fechaPuesto = DateTime.ParseExact(Settings.fechaPuesto, format, provider);
                DateTime fechaPuestoFQ = DateTime.ParseExact(Settings.fechaPuestoFQ, format, provider);
                DateTime fechaFinal = DateTime.ParseExact(Settings.fechaFinal, format, provider);
                DateTime fechaFinalFQ = DateTime.ParseExact(Settings.fechaFinalFQ, format, provider);

                // These are independent ifs, not else-ifs, so each later date that has passed
                // overwrites the earlier result; the final values come from the last check in the
                // chain whose date is before today. For example, with rounds 1 to 3 in the past
                // and round 4 ahead, rounds 1, 2 and 3 assign in turn and jornada ends as "3" with
                // dateNext from fechaJornada3FQ. The "{0:dddd d MMMM}" format uses the current
                // culture for day and month names, not the es-MX provider.
                if(fechaJornada1 < today)
                { jornada = "1"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada1FQ); }
                if(fechaJornada2< today)
                { jornada = "2"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada2FQ); }
                if(fechaJornada3 < today)
                { jornada = "3"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada3FQ); }
                if(fechaJornada4 < today)
                { jornada = "4"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada4FQ); }
                if(fechaJornada5 < today)
                { jornada = "5"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada5FQ); }
                if(fechaJornada6 < today)
                { jornada = "6"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada6FQ); }
                if(fechaJornada7 < today)
                { jornada = "7"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada7FQ); }
                if(fechaJornada8 < today)
                { jornada = "8"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada8FQ); }
                if(fechaJornada9 < today)
                { jornada = "9"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada9FQ); }
                if(fechaJornada10 < today)
                { jornada = "10"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada10FQ); }
                if(fechaJornada11 < today)
                { jornada = "11"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada11FQ); }
                if(fechaJornada12 < today)
                { jornada = "12"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada12FQ); }
                if(fechaJornada13 < today)
                { jornada = "13"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada13FQ); }
                if(fechaJornada14 < today)
                { jornada = "14"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada14FQ); }
                if(fechaJornada15 < today)
                { jornada = "15"; dateNext = string.Format("{0:dddd d MMMM}", fechaJornada15FQ); }
                // Knockout stages continue the numbering after round 15: octavos 16, cuartos 17,
                // semifinales 18, puesto 19, final 20.
                if(fechaOctavos < today)
                { jornada = "16"; dateNext = string.Format("{0:dddd d MMMM}", fechaOctavosFQ); }
                if(fechaCuartos < today)
                { jornada = "17"; dateNext = string.Format("{0:dddd d MMMM}", fechaCuartosFQ); }
                if(fechaSemifinales < today)
                { jornada = "18"; dateNext = string.Format("{0:dddd d MMMM}", fechaSemifinalesFQ); }
                if(fechaPuesto < today)
                { jornada = "19"; dateNext = string.Format("{0:dddd d MMMM}", fechaPuestoFQ); }
                if(fechaFinal < today)
                { jornada = "20"; dateNext = string.Format("{0:dddd d MMMM}", fechaFinalFQ); }

                // Checked after the date chain, so when the season start is still ahead the
                // computed round is ignored and both list and loader are hidden; loader.IsRunning
                // is left as it was.
                if (fechaInicio > today)
                {
                    loader.IsVisible = false;
                    matchesDayListView.IsVisible = false;
                    lbJornada.Text = "Proximamente, hasta que la temporada nueva";
                }
                else
                {
                    // If no round date has passed, dateNext keeps its previous value, null on
                    // first load, and the label reads just "Próxima ".
                    lbJornada.Text = "Próxima " + dateNext;
                    // loadMatchesDay is async void, so this call returns at its first await and
                    // LoadDayJornada finishes before the matches arrive; failures inside it are
                    // handled by its own catch, not the one below.
                    loadMatchesDay();
                }
            }
            catch (Exception) {
                // A failed parse of any Settings date lands here: the loader stops and hides,
                // lbJornada keeps its XAML text and no matches are loaded.
                loader.IsRunning = false;
                loader.IsVisible = false;
            }
        }

        async void loadMatchesDay()
        {
            clientMatchesDay = new HttpClient();
            // Caps the buffered response at 256,000 bytes; a larger body makes GetAsync throw,
            // which the catch below handles.
            clientMatchesDay.MaxResponseContentBufferSize = 256000;
            loader.IsRunning = true;
            try
            {
                var uri = new Uri(Settings.PARTIDO_DIA);
                var response = await clientMatchesDay.GetAsync(uri);
                // Reading the body through .Result blocks until the content is read; a body that
                // does not deserialize, or a null match list, throws into the catch.
                Matches matches = JsonConvert.DeserializeObject<Matches>(response.Content.ReadAsStringAsync().Result);
                matchesDayListView.ItemsSource =  matches.match.ToList();
                var countMatches = matches.match.Count();
                // Gives each match 70 units of height so the list fits inside the outer ScrollView
                // at full length; for example, 9 matches give 630.
                matchesDayListView.HeightRequest = 70 * countMatches;
                loader.IsRunning = false;
                loader.IsVisible = false;
            }
            catch(Exception)
            {
                // On a network or parse failure the loader hides and the list keeps whatever
                // ItemsSource it had before.
                loader.IsRunning = false;
                loader.IsVisible = false;
            }
        }
        /// <summary>
        /// On any selection, casts the application to App and its main page to MainPage and sets
        /// IsPresented to true; if the main page is of another type the cast throws.
        /// </summary>
        private void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((MainPage)(((App)Application.Current).MainPage)).IsPresented = true;
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height); //must be called

            // The Android action runs only on Android, and other platforms keep their XAML font
            // sizes. The sizes are set on every allocation at widths of 320 or more; smaller
            // widths leave earlier sizes in place, and nothing restores them if the width later
            // shrinks.
            Device.OnPlatform(Android: () =>
            {
                if (width >= 320)
                {
                    lbL.FontSize = 29;
                    lbJornada.FontSize = 29;
                }
            });
        }
    }
}
