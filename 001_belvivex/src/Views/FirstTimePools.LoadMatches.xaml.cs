/*
 * Fetches the matches of one tournament round from the server and fills a fixed grid of up to
 * eight match rows with home and away team names and flag images. The constructor builds the XAML
 * controls, works out the round open for picks (jornada, dateNext) and then starts LoadMatches,
 * which touches the named controls InitializeComponent created. LoadMatches posts the round number held in jornada,
 * parses the JSON reply into a list of Partido objects, and reveals as many rows as there are
 * matches. It then picks one of twenty round blocks by jornada, writes the dates, routes each
 * match to its row by idPartido, and swaps the spinner for the content.
 */
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Connectivity.Abstractions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirstTimePools : ContentPage
    {
        /// <summary>
        /// Builds the page, picks the round open for picks and starts LoadMatches, which depends
        /// on the controls this constructor creates.
        /// </summary>
        public FirstTimePools()
        {
            // Creates the controls declared in the page's XAML and assigns the named ones
            // (slP1–slP8, lbL1, ivV1, loader, stackLayout and the rest) to their fields. Before
            // this call those fields are null, so nothing may touch them earlier.
            InitializeComponent();

            id = Application.Current.Properties[Settings.ID_SHARED_PREF];
            clientPools = new HttpClient();

            // The round MainPage checked before opening this page (its jornadaSiguiente): the last round
            // that has started, or the next one once its picks have closed; dateNext is when its picks close.
            string format = "HH:mm:ss MM/dd/yyyy";
            var ci = new System.Globalization.CultureInfo("es-MX");
            string[] fechas = { Settings.fechaJornada1, Settings.fechaJornada2, Settings.fechaJornada3, Settings.fechaJornada4, Settings.fechaJornada5,
                Settings.fechaJornada6, Settings.fechaJornada7, Settings.fechaJornada8, Settings.fechaJornada9, Settings.fechaJornada10,
                Settings.fechaJornada11, Settings.fechaJornada12, Settings.fechaJornada13, Settings.fechaJornada14, Settings.fechaJornada15,
                Settings.fechaOctavos, Settings.fechaCuartos, Settings.fechaSemifinales, Settings.fechaPuesto, Settings.fechaFinal };
            string[] fechasFQ = { Settings.fechaJornada1FQ, Settings.fechaJornada2FQ, Settings.fechaJornada3FQ, Settings.fechaJornada4FQ, Settings.fechaJornada5FQ,
                Settings.fechaJornada6FQ, Settings.fechaJornada7FQ, Settings.fechaJornada8FQ, Settings.fechaJornada9FQ, Settings.fechaJornada10FQ,
                Settings.fechaJornada11FQ, Settings.fechaJornada12FQ, Settings.fechaJornada13FQ, Settings.fechaJornada14FQ, Settings.fechaJornada15FQ,
                Settings.fechaOctavosFQ, Settings.fechaCuartosFQ, Settings.fechaSemifinalesFQ, Settings.fechaPuestoFQ, Settings.fechaFinalFQ };
            for (int n = 1; n <= fechas.Length; n++)
            {
                if (DateTime.ParseExact(fechas[n - 1], format, ci) < DateTime.Now)
                    jornada = DateTime.ParseExact(fechasFQ[n - 1], format, ci) < DateTime.Now ? n + 1 : n;
            }
            dateNext = string.Format("{0:dddd d MMMM}", DateTime.ParseExact(fechasFQ[jornada - 1], format, ci));

            LoadMatches();
        }

        /// <summary>
        /// Runs as async void, so a caller cannot await it or observe its exceptions; the outer
        /// try/catch is the only place failures are handled. It reads jornada, dateNext and
        /// clientPools from the page, and once it completes it leaves the raw reply in pools and
        /// the match count in matches.
        /// </summary>
        private async void LoadMatches()
        {
            // Everything from building the request to the last control update sits inside this one
            // try. A bad address, a network failure, unreadable JSON or a null field therefore all
            // end in the same alert instead of escaping the async void method.
            try
            {
                // The endpoint address comes from Settings.INDIVIDUAL_CARGAR_PARTIDOS. The Uri
                // constructor throws UriFormatException when that value is not an absolute URI,
                // and the catch below turns that into the alert like any other failure.
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // The body is sent as application/x-www-form-urlencoded with two fields: the round
                // number, and a fixed cargarPartidos flag whose value repeats its key. For jornada
                // 3 the encoded body is idJornada=3&cargarPartidos=cargarPartidos.
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", jornada.ToString()),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                });
                // Posts through the page's shared clientPools instance. When the method starts on
                // the UI thread, the code after this await resumes on that thread, which every
                // control update below requires. A failed connection throws here and jumps
                // straight to the catch, so no control is touched.
                var response = await clientPools.PostAsync(uri, content);
                // Waits for the reply body as text and stores it in the pools field. That string
                // is the only input to the JSON parse on the next line.
                pools = response.Content.ReadAsStringAsync().Result;

                // Maps the JSON onto Models.LoadMatches, whose partidos list holds one Partido per
                // match of the round. A reply consisting of the JSON literal null yields a null
                // result, so the Count access on the next line throws and the user sees the alert.
                var oResults = JsonConvert.DeserializeObject<Models.LoadMatches>(pools);

                // The number of matches in the reply decides how many of the row containers
                // slP1–slP8 become visible; the count is also kept in the matches field.
                matches = oResults.partidos.Count;

                // Reveals the first N rows for N matches, counting from slP1. For example, a reply
                // with 3 matches takes the third branch and shows slP1, slP2 and slP3. Rows are
                // only ever switched on here, never off. The 1, 2, 4 and 8 branches line up with
                // the rows the round blocks below fill: one for rounds 19 and 20, two for round
                // 18, four for round 17 and eight for rounds 1–16.
                if (matches == 1)
                {
                    slP1.IsVisible = true;
                }
                else if (matches == 2)
                {
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                }
                else if (matches == 3)
                {
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                }
                else if (matches == 4)
                {
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                    slP4.IsVisible = true;
                }
                else if (matches == 8)
                {
                    // Eight matches is the full grid: every row is shown, and the round block
                    // below then fills all of them, from id jornada*10+1 through jornada*10+8.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                    slP4.IsVisible = true;
                    slP5.IsVisible = true;
                    slP6.IsVisible = true;
                    slP7.IsVisible = true;
                    slP8.IsVisible = true;
                }

                // Only the block whose number equals jornada runs. The twenty checks are separate
                // ifs, but jornada holds a single value, so at most one of them matches. Inside
                // each block, grid slot k takes the match whose idPartido is jornada*10+k. In
                // round 1, id 11 fills row 1 and id 18 fills row 8. A jornada outside 1–20 matches
                // no block, so only the row visibility set above takes effect.
                if (jornada == 1)
                {
                    // lbJornada shows the dateNext field, not a round number. Every round block
                    // writes this same field here, so the result date below is the only label that
                    // differs between rounds.
                    lbJornada.Text = dateNext;
                    // The result date for round 1 comes from Settings.rFechaJ1. Rounds 1–15 each
                    // read their own numbered setting, rFechaJ1 through rFechaJ15, so changing the
                    // date shown for a round means changing that setting, not this code.
                    lbResult.Text = Settings.rFechaJ1;

                    // Every match in the reply is tested against all eight slot ids. List order
                    // does not matter, because placement goes by id and not by position. A match
                    // whose id falls outside 11–18 stays out of the grid. If two matches shared an
                    // id, the later one in the list would overwrite the earlier one's row.
                    foreach (Partido p in oResults.partidos)
                    {
                        // Id 11 is round 1, slot 1 (1*10+1), so this match fills the first row.
                        // Throughout the method, the slot is the id's last digit (id % 10).
                        if (p.idPartido == 11)
                        {
                            // The flag value is turned into a string and assigned to Source, where
                            // Xamarin.Forms converts it implicitly to an ImageSource. An absolute
                            // non-file URI is loaded from the web; anything else is treated as a
                            // file name.
                            ivL1.Source = p.LocalImagen.ToString();
                            // Local is the home team's name and Visitante the away team's. In
                            // every row, the home side goes to the L-suffixed controls (ivL, lbL)
                            // and the away side to the V-suffixed ones (lbV, ivV), so the two must
                            // not be swapped in any single block.
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 12 gives 12 % 10 = 2, so this match lands in row 2; the same
                        // four-control pattern repeats with suffix 2.
                        if (p.idPartido == 12)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 13)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 14 maps to row 4. That row is visible only if the match count above
                        // was 4 or 8, since the count branches are the only place rows are
                        // switched on.
                        if (p.idPartido == 14)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 15)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 16)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 17)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 18 fills the last row of round 1. It is written only when the reply
                        // contains that id; a row that gets no match keeps its previous text and
                        // image.
                        if (p.idPartido == 18)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        // These three lines sit inside the loop, so they run once per match rather
                        // than once per round. Setting the same values again changes nothing, so
                        // the spinner is stopped and hidden after the first match. Stopping
                        // IsRunning halts the ActivityIndicator animation, and clearing IsVisible
                        // removes it from view.
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        // Shows the container holding the match rows. Together with the two lines
                        // above, it swaps the loading state for the filled grid.
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 2 uses the same layout with ids 21–28. Id 21 fills row 1, and id 25 fills
                // row 5 (25 % 10 = 5).
                if (jornada == 2)
                {
                    lbJornada.Text = dateNext;
                    // Round 2's result date comes from rFechaJ2. Only this setting and the id
                    // range differ from the round 1 block.
                    lbResult.Text = Settings.rFechaJ2;

                    // An id from another round, such as 11 in a round 2 reply, matches none of the
                    // checks below and is skipped.
                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 21)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 22)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 23)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 24 is round 2, slot 4 (2*10+4), so it fills ivL4, lbL4, lbV4 and
                        // ivV4.
                        if (p.idPartido == 24)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 25)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 26)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 27)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 28)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        // As in every block, the loading state ends as soon as the first round 2
                        // match has been processed.
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 3 covers ids 31–38. For example, id 36 gives 36 - 30 = 6 and fills row 6
                // with ivL6, lbL6, lbV6 and ivV6.
                if (jornada == 3)
                {
                    lbJornada.Text = dateNext;
                    // The result date comes from rFechaJ3, the third of the numbered per-round
                    // settings.
                    lbResult.Text = Settings.rFechaJ3;

                    // Each round 3 match is checked against ids 31 through 38. Only the check
                    // equal to its id writes anything.
                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 31)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 32)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 33)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 34)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 35)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 36 is slot 6 of round 3 (3*10+6).
                        if (p.idPartido == 36)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 37)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 38)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 4 covers ids 41–48. Id 47 is 4*10+7, so it fills row 7.
                if (jornada == 4)
                {
                    lbJornada.Text = dateNext;
                    // Round 4's result date comes from rFechaJ4.
                    lbResult.Text = Settings.rFechaJ4;

                    // Matches are routed by id, not by their position in the list: a reply listing
                    // id 48 first still puts it in row 8.
                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 41)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 42)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 43)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 44)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 45)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 46)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 47 fills the ivL7/lbL7/lbV7/ivV7 row.
                        if (p.idPartido == 47)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 48)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 5 covers ids 51–58. For example, id 53 gives 53 % 10 = 3 and fills row 3.
                if (jornada == 5)
                {
                    lbJornada.Text = dateNext;
                    // Round 5's result date comes from rFechaJ5.
                    lbResult.Text = Settings.rFechaJ5;

                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 51)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 52)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 53 is slot 3 of round 5, so it writes the controls with suffix 3.
                        if (p.idPartido == 53)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 54)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 55)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 56)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 57)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 58)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 6 covers ids 61–68. Id 62 is 6*10+2 and fills row 2.
                if (jornada == 6)
                {
                    lbJornada.Text = dateNext;
                    // Round 6's result date comes from rFechaJ6.
                    lbResult.Text = Settings.rFechaJ6;

                    // Each match in the round 6 reply is tested against ids 61 through 68.
                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 61)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 62)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 63)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 64)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 65)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 66)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 67)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 68)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 7 covers ids 71–78. Id 78 is 7*10+8 and fills row 8, the last row of the
                // grid.
                if (jornada == 7)
                {
                    lbJornada.Text = dateNext;
                    // Round 7's result date comes from rFechaJ7.
                    lbResult.Text = Settings.rFechaJ7;

                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 71)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 72)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 73)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 74)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 75)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 76)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 77)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        // Row 8 receives id 78. If the reply held only seven matches, no count
                        // branch above would have shown slP8.
                        if (p.idPartido == 78)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 8 covers ids 81–88. Id 85 gives 85 - 80 = 5 and fills row 5.
                if (jornada == 8)
                {
                    lbJornada.Text = dateNext;
                    // Round 8's result date comes from rFechaJ8.
                    lbResult.Text = Settings.rFechaJ8;

                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 81)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 82)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 83)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 84)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 85 writes ivL5, lbL5, lbV5 and ivV5.
                        if (p.idPartido == 85)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 86)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 87)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 88)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 9 covers ids 91–98. It is the last round whose ids have two digits; from
                // round 10 on they have three.
                if (jornada == 9)
                {
                    lbJornada.Text = dateNext;
                    // Round 9's result date comes from rFechaJ9.
                    lbResult.Text = Settings.rFechaJ9;

                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 91)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 92)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 93)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 94)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 95)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 96)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 97)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 98)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 10 moves to three-digit ids, 101–108, and the same rule still holds:
                // 10*10+4 = 104 fills row 4, and the slot is still the last digit.
                if (jornada == 10)
                {
                    lbJornada.Text = dateNext;
                    // Round 10's result date comes from rFechaJ10.
                    lbResult.Text = Settings.rFechaJ10;

                    // Each round 10 match is compared with ids 101 through 108. An id such as 10
                    // or 1010 fits none of them and is skipped.
                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 101)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 102)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 103)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 104 is slot 4 of round 10.
                        if (p.idPartido == 104)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 105)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 106)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 107)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 108)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 11 covers ids 111–118. Id 116 is 11*10+6 and fills row 6.
                if (jornada == 11)
                {
                    lbJornada.Text = dateNext;
                    // Round 11's result date comes from rFechaJ11.
                    lbResult.Text = Settings.rFechaJ11;

                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 111)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 112)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 113)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 114)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 115)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 116 writes the controls with suffix 6.
                        if (p.idPartido == 116)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 117)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 118)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 12 covers ids 121–128. Id 127 is 12*10+7 and fills row 7.
                if (jornada == 12)
                {
                    lbJornada.Text = dateNext;
                    // Round 12's result date comes from rFechaJ12.
                    lbResult.Text = Settings.rFechaJ12;

                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 121)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 122)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 123)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 124)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 125)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 126)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 127 writes the controls with suffix 7.
                        if (p.idPartido == 127)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 128)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 13 covers ids 131–138. Id 133 is 13*10+3 and fills row 3.
                if (jornada == 13)
                {
                    lbJornada.Text = dateNext;
                    // Round 13's result date comes from rFechaJ13.
                    lbResult.Text = Settings.rFechaJ13;

                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 131)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 132)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 133)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 134)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 135)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 136)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 137)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 138)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 14 covers ids 141–148. Id 142 is 14*10+2 and fills row 2.
                if (jornada == 14)
                {
                    lbJornada.Text = dateNext;
                    // Round 14's result date comes from rFechaJ14.
                    lbResult.Text = Settings.rFechaJ14;

                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 141)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 142)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 143)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 144)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 145)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 146)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 147)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 148)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 15 covers ids 151–158 and is the last block that reads a numbered setting.
                // Id 158 is 15*10+8 and fills row 8.
                if (jornada == 15)
                {
                    lbJornada.Text = dateNext;
                    // Round 15's result date comes from rFechaJ15. Every later round reads a named
                    // setting instead.
                    lbResult.Text = Settings.rFechaJ15;

                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 151)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 152)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 153)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 154)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 155)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 156)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 157)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 158)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 16 still fills all eight rows, from ids 161–168. Id 165 is 16*10+5 and
                // fills row 5.
                if (jornada == 16)
                {
                    lbJornada.Text = dateNext;
                    // From here on, the result date is read from a named setting rather than a
                    // numbered one; round 16 uses rFechaOctavos.
                    lbResult.Text = Settings.rFechaOctavos;

                    // Each round 16 match is compared with ids 161 through 168, using the same
                    // routing as the numbered rounds.
                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 161)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 162)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 163)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 164)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 165)
                        {
                            ivL5.Source = p.LocalImagen.ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 166)
                        {
                            ivL6.Source = p.LocalImagen.ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 167)
                        {
                            ivL7.Source = p.LocalImagen.ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 168)
                        {
                            ivL8.Source = p.LocalImagen.ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 17 uses only ids 171–174, so only rows 1–4 are written. This lines up with
                // the four-match branch above, which shows slP1–slP4. Rows 5–8 are not touched by
                // this block.
                if (jornada == 17)
                {
                    lbJornada.Text = dateNext;
                    // Round 17's result date comes from rFechaCuartos.
                    lbResult.Text = Settings.rFechaCuartos;

                    // With four matches, the loop body runs four times; an id of 175 or above fits
                    // no check here.
                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 171)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 172)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        if (p.idPartido == 173)
                        {
                            ivL3.Source = p.LocalImagen.ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 174 is 17*10+4, the last slot this round fills.
                        if (p.idPartido == 174)
                        {
                            ivL4.Source = p.LocalImagen.ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = p.VisitanteImagen.ToString();
                        }
                        // The spinner is switched off on the first of the four matches, like in
                        // the eight-match rounds.
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 18 fills two rows, from ids 181 and 182. This lines up with the two-match
                // branch above, which shows slP1 and slP2.
                if (jornada == 18)
                {
                    lbJornada.Text = dateNext;
                    // Round 18's result date comes from rFechaSemifinales.
                    lbResult.Text = Settings.rFechaSemifinales;

                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 181)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        // Id 182 is 18*10+2 and fills row 2, the last row used in this round.
                        if (p.idPartido == 182)
                        {
                            ivL2.Source = p.LocalImagen.ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 19 fills a single row from id 191 (19*10+1). This lines up with the
                // one-match branch, which shows only slP1.
                if (jornada == 19)
                {
                    lbJornada.Text = dateNext;
                    // Round 19's result date comes from rFechaPuesto.
                    lbResult.Text = Settings.rFechaPuesto;

                    // Even with one expected match, every match in the reply is checked; only id
                    // 191 writes to row 1.
                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 191)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // Round 20 also fills a single row, from id 201 (20*10+1). Row 1 is the only row
                // that the one-match branch shows.
                if (jornada == 20)
                {
                    lbJornada.Text = dateNext;
                    // Round 20's result date comes from rFechaFinal.
                    lbResult.Text = Settings.rFechaFinal;

                    // Only id 201 is placed; any other id in a round 20 reply is skipped.
                    foreach (Partido p in oResults.partidos)
                    {
                        if (p.idPartido == 201)
                        {
                            ivL1.Source = p.LocalImagen.ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = p.VisitanteImagen.ToString();
                        }
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                loader.IsRunning = false;
                loader.IsVisible = false;
                stackLayout.IsVisible = true;
            }
            catch (Exception)
            {
                // Reached by any exception thrown in the try, whatever its cause, and always shows
                // the same message: no connection, try again later. The await keeps the method
                // waiting until the user taps Aceptar. Controls already updated before the
                // exception keep their new values.
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }
    }
}
