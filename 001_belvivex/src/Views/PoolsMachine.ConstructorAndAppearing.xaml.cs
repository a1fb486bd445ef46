/*
 * Builds the play-against-the-machine screen for one round. The constructor stores the round,
 * numero and the user id and sets the page title; everything else happens in
 * OnAppearing each time the page is shown. OnAppearing posts two form requests to the same uri.
 * The first returns the round's matches, which are deserialised into LoadMatches, reveal match
 * panels by count and fill team names and logos by idPartido. The second checks whether picks
 * exist for this user, round and numero, and its reply must be the number 1 before the round's
 * pick loader runs. Sixty deadline strings from Settings are then parsed; the round's FQ deadline
 * locks picking and its R deadline triggers the result loader, after which the spinner is replaced
 * by the content.
 */
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// jornada decides everything that depends on the round: the title here and, in
        /// OnAppearing, the branch, the Settings values read and the idPartido range. numero is
        /// only stored here and is later sent unchanged in the existence check. The constructor
        /// fetches only the pool's name and stake (LoadNamePools); the rest waits for OnAppearing.
        /// </summary>
        public PoolsMachine(int jornada, int numero)
        {
            // This must run before any named control is touched, because it creates lbJornadaG and
            // every other XAML element; using them earlier would throw NullReferenceException.
            InitializeComponent();

            // Back is called before the fields below are assigned, so while it runs jornada and
            // numero are still 0 and id is still null.
            Back();
            //Jornada
            this.jornada = jornada;
            // This value is passed through untouched and sent as the numero form field of the
            // second request in OnAppearing.
            this.numero = numero;

            // The signed-in user's id becomes id and is sent as idUsuario.
            this.id = Application.Current.Properties[Settings.ID_SHARED_PREF].ToString();
            uri = new Uri(Settings.PLAYVSMACHINE);
            LoadNamePools();
            btnDetail.Clicked += (s, e) => slPools.IsVisible = !slPools.IsVisible;

            //Verificación de nombre 
            switch (jornada)
            {
                // Rounds 1 to 15 are titled J followed by the number; for example, jornada 9 gives
                // J9. A value outside 1 to 20 matches no case, so the title stays as the XAML set
                // it.
                case 1:
                    lbJornadaG.Text = "J1";
                    break;
                case 2:
                    lbJornadaG.Text = "J2";
                    break;
                case 3:
                    lbJornadaG.Text = "J3";
                    break;
                case 4:
                    lbJornadaG.Text = "J4";
                    break;
                case 5:
                    lbJornadaG.Text = "J5";
                    break;
                case 6:
                    lbJornadaG.Text = "J6";
                    break;
                case 7:
                    lbJornadaG.Text = "J7";
                    break;
                case 8:
                    lbJornadaG.Text = "J8";
                    break;
                case 9:
                    lbJornadaG.Text = "J9";
                    break;
                case 10:
                    lbJornadaG.Text = "J10";
                    break;
                case 11:
                    lbJornadaG.Text = "J11";
                    break;
                case 12:
                    lbJornadaG.Text = "J12";
                    break;
                case 13:
                    lbJornadaG.Text = "J13";
                    break;
                case 14:
                    lbJornadaG.Text = "J14";
                    break;
                case 15:
                    lbJornadaG.Text = "J15";
                    break;
                case 16:
                    // From 16 upwards the title becomes a stage name. The same numbers 16 to 20
                    // later select the Octavos, Cuartos, Semifinales, Puesto and Final settings
                    // and the ids 161 to 201.
                    lbJornadaG.Text = "Octavos de Final";
                    break;
                case 17:
                    lbJornadaG.Text = "Cuartos de Final";
                    break;
                case 18:
                    lbJornadaG.Text = "Semifinales";
                    break;
                case 19:
                    lbJornadaG.Text = "Juego de Tercer Lugar";
                    break;
                case 20:
                    lbJornadaG.Text = "Final";
                    break;
            }
        }
        

        string up;
        /// <summary>
        /// This is the endpoint for both POSTs in OnAppearing; the two requests differ only in
        /// their form fields and in which client instance sends them.
        /// </summary>
        Uri uri;

        /// <summary>
        /// This holds the deserialised reply of the first request. Its partidos list drives panel
        /// visibility through its count and fills labels and logos through each entry's idPartido.
        /// </summary>
        LoadMatches loadMatches;
        /// <summary>
        /// This is the number of entries in loadMatches.partidos, taken once per appearance and
        /// used only to choose which panels become visible.
        /// </summary>
        int matches;
        /// <summary>
        /// This keeps the raw JSON text of the match reply exactly as received, before Json.NET
        /// turns it into loadMatches.
        /// </summary>
        string pools;
        /// <summary>
        /// This is the raw reply of the existence check. Each branch converts it with
        /// Convert.ToInt16 and calls the round's pick loader only when the result is 1. For
        /// example, "1" triggers the loader, "0" does not, and non-numeric text throws
        /// FormatException into the catch.
        /// </summary>
        string poolsExist;
        /// <summary>
        /// jornada runs from 1 to 20 and selects the round-specific branch; numero is only relayed
        /// to the server in the second request.
        /// </summary>
        int jornada, numero;
        /// <summary>
        /// This is the user id captured in the constructor and sent as idUsuario.
        /// </summary>
        string id;
        /// <summary>
        /// This holds the current round's FQ deadline rendered as weekday, day and month, and it is
        /// displayed in lbJornada.
        /// </summary>
        string dateNext;
        

        /// <summary>
        /// Xamarin.Forms calls this every time the page comes on screen, so both requests, all date
        /// parsing and every control update run again on each return. Because the method is async
        /// void, callers cannot await it. Exceptions are kept inside by the try below. This method
        /// only ever reveals panels, hides buttons and disables controls, so nothing here reverses
        /// a lock set on an earlier appearance.
        /// </summary>
        protected override async void OnAppearing()
        {
            // A single try covers the network calls, the deserialisation, the sixty ParseExact
            // calls and all branches, so the first failure anywhere skips every later step,
            // including hiding the spinner.
            try
            {
                // This is the first request body. idJornada carries the round as text (jornada 16
                // sends "16"), and the loadMatches field, whose value repeats its name, marks the
                // kind of request.
                var values = new[]
                {
                    new KeyValuePair<string, string>("idJornada", this.jornada.ToString()),
                    new KeyValuePair<string, string>("loadMatches", "loadMatches"),
                };

                // FormUrlEncodedContent encodes the pairs as an application/x-www-form-urlencoded
                // body, for example idJornada=16&loadMatches=loadMatches.
                var content = new FormUrlEncodedContent(values);
                // clientPools sends the first POST. The await resumes on the page's context, so
                // the control updates that follow run where Xamarin.Forms expects them. The status
                // code is not examined here, so whatever body comes back is passed on to the
                // deserialiser.
                var response = await clientPools.PostAsync(uri, content);

                // The body is read synchronously through .Result. A read failure arrives wrapped
                // in AggregateException, which the bare catch at the end also takes.
                this.pools = response.Content.ReadAsStringAsync().Result;
                // Json.NET maps the body onto LoadMatches. A body of null JSON yields a null
                // object, and the next line then throws NullReferenceException, ending in the
                // catch.
                this.loadMatches = JsonConvert.DeserializeObject<LoadMatches>(pools);

                // The count alone decides panel visibility. If the reply has no partidos array the
                // list is null and this line throws.
                this.matches = loadMatches.partidos.Count;

                // Panels are revealed only for counts 1, 2, 3, 4 and 8, each showing slP1 up to
                // slPn. For example, 4 matches show slP1 to slP4 and 2 matches show slP1 and slP2.
                // Any other count changes no panel here, and nothing in this method ever hides a
                // panel.
                if (matches == 1)
                {
                    slP1.IsVisible = true;
                }
                else if (matches == 2)
                {
                    // With two matches, the first two panels open; this suits the two-match stage
                    // that uses ids 181 and 182.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                }
                else if (matches == 3)
                {
                    // With three matches, three panels open; no branch below places more than its
                    // own id range, so the slot contents still come from idPartido.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                }
                else if (matches == 4)
                {
                    // Four panels open for four matches, which lines up with the four ids 171 to
                    // 174 placed in the Cuartos branch.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                    slP4.IsVisible = true;
                }
                else if (matches == 8)
                {
                    // Eight matches open every panel; regular rounds and Octavos place eight ids
                    // each, ending in the digits 1 to 8.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                    slP4.IsVisible = true;
                    slP5.IsVisible = true;
                    slP6.IsVisible = true;
                    slP7.IsVisible = true;
                    slP8.IsVisible = true;
                }

                // This is the second request body: user, round, numero and an existPlayVsMachine
                // field whose value repeats its name. It is built only after the first request has
                // completed, so the two calls always run one after the other.
                var values2 = new[]
                {
                    new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
                    new KeyValuePair<string, string>("idJornada", this.jornada.ToString()),
                    new KeyValuePair<string, string>("numero", this.numero.ToString()),
                    new KeyValuePair<string, string>("existPlayVsMachine", "existPlayVsMachine"),
                };

                // This is encoded the same way as the first body, for example
                // idUsuario=…&idJornada=3&numero=…&existPlayVsMachine=existPlayVsMachine.
                var content2 = new FormUrlEncodedContent(values2);
                // The same uri receives this request through a separate client instance,
                // clientPoolsExiste, and the await again resumes on the page's context.
                var response2 = await clientPoolsExiste.PostAsync(uri, content2);

                // The reply is stored as text and interpreted later, inside the single branch that
                // runs.
                this.poolsExist = response2.Content.ReadAsStringAsync().Result;

                // This one pattern is used both to format now and to parse every deadline. Hours
                // run from 00 to 23, so 6 pm appears as 18. The month comes before the day, so the
                // first two-digit date field is the month.
                var format = "HH:mm:ss MM/dd/yyyy";
                // es-MX supplies the culture-specific separators for parsing. With ParseExact, the
                // text must match the pattern field for field, including two-digit padding, or
                // FormatException is thrown.
                var culture = new CultureInfo("es-MX");

                // DateTime.Now is the device's local time, so deadlines in Settings are compared
                // as local times, not UTC.
                DateTime hoyP = DateTime.Now;
                // Formatting and parsing back drops everything below a second; for example,
                // 18:30:00.750 becomes 18:30:00. This puts now on the same whole-second footing as
                // the deadline strings.
                DateTime hoy = DateTime.ParseExact(hoyP.ToString(format, culture), format, culture);

                // All sixty deadline strings are parsed on every appearance, whatever the round,
                // three per round. A single null or off-pattern value throws, even one belonging
                // to another round, and the whole screen stops before any branch runs.
                DateTime dfechaJornada1 = DateTime.ParseExact(Settings.fechaJornada1, format, culture);
                // FQ values act as pick deadlines. Once an FQ value is passed, picking locks, and
                // the same value is what dateNext displays.
                DateTime dfechaJornada1FQ = DateTime.ParseExact(Settings.fechaJornada1FQ, format, culture);
                // R values act as result gates. Once an R value is passed, the round's result
                // loader is called.
                DateTime dfechaJornada1R = DateTime.ParseExact(Settings.fechaJornada1R, format, culture);
                DateTime dfechaJornada2 = DateTime.ParseExact(Settings.fechaJornada2, format, culture);
                DateTime dfechaJornada2FQ = DateTime.ParseExact(Settings.fechaJornada2FQ, format, culture);
                DateTime dfechaJornada2R = DateTime.ParseExact(Settings.fechaJornada2R, format, culture);
                DateTime dfechaJornada3 = DateTime.ParseExact(Settings.fechaJornada3, format, culture);
                DateTime dfechaJornada3FQ = DateTime.ParseExact(Settings.fechaJornada3FQ, format, culture);
                DateTime dfechaJornada3R = DateTime.ParseExact(Settings.fechaJornada3R, format, culture);
                DateTime dfechaJornada4 = DateTime.ParseExact(Settings.fechaJornada4, format, culture);
                DateTime dfechaJornada4FQ = DateTime.ParseExact(Settings.fechaJornada4FQ, format, culture);
                DateTime dfechaJornada4R = DateTime.ParseExact(Settings.fechaJornada4R, format, culture);
                DateTime dfechaJornada5 = DateTime.ParseExact(Settings.fechaJornada5, format, culture);
                DateTime dfechaJornada5FQ = DateTime.ParseExact(Settings.fechaJornada5FQ, format, culture);
                DateTime dfechaJornada5R = DateTime.ParseExact(Settings.fechaJornada5R, format, culture);
                DateTime dfechaJornada6 = DateTime.ParseExact(Settings.fechaJornada6, format, culture);
                DateTime dfechaJornada6FQ = DateTime.ParseExact(Settings.fechaJornada6FQ, format, culture);
                DateTime dfechaJornada6R = DateTime.ParseExact(Settings.fechaJornada6R, format, culture);
                DateTime dfechaJornada7 = DateTime.ParseExact(Settings.fechaJornada7, format, culture);
                DateTime dfechaJornada7FQ = DateTime.ParseExact(Settings.fechaJornada7FQ, format, culture);
                DateTime dfechaJornada7R = DateTime.ParseExact(Settings.fechaJornada7R, format, culture);
                DateTime dfechaJornada8 = DateTime.ParseExact(Settings.fechaJornada8, format, culture);
                DateTime dfechaJornada8FQ = DateTime.ParseExact(Settings.fechaJornada8FQ, format, culture);
                DateTime dfechaJornada8R = DateTime.ParseExact(Settings.fechaJornada8R, format, culture);
                DateTime dfechaJornada9 = DateTime.ParseExact(Settings.fechaJornada9, format, culture);
                DateTime dfechaJornada9FQ = DateTime.ParseExact(Settings.fechaJornada9FQ, format, culture);
                DateTime dfechaJornada9R = DateTime.ParseExact(Settings.fechaJornada9R, format, culture);
                DateTime dfechaJornada10 = DateTime.ParseExact(Settings.fechaJornada10, format, culture);
                DateTime dfechaJornada10FQ = DateTime.ParseExact(Settings.fechaJornada10FQ, format, culture);
                DateTime dfechaJornada10R = DateTime.ParseExact(Settings.fechaJornada10R, format, culture);
                DateTime dfechaJornada11 = DateTime.ParseExact(Settings.fechaJornada11, format, culture);
                DateTime dfechaJornada11FQ = DateTime.ParseExact(Settings.fechaJornada11FQ, format, culture);
                DateTime dfechaJornada11R = DateTime.ParseExact(Settings.fechaJornada11R, format, culture);
                DateTime dfechaJornada12 = DateTime.ParseExact(Settings.fechaJornada12, format, culture);
                DateTime dfechaJornada12FQ = DateTime.ParseExact(Settings.fechaJornada12FQ, format, culture);
                DateTime dfechaJornada12R = DateTime.ParseExact(Settings.fechaJornada12R, format, culture);
                DateTime dfechaJornada13 = DateTime.ParseExact(Settings.fechaJornada13, format, culture);
                DateTime dfechaJornada13FQ = DateTime.ParseExact(Settings.fechaJornada13FQ, format, culture);
                DateTime dfechaJornada13R = DateTime.ParseExact(Settings.fechaJornada13R, format, culture);
                DateTime dfechaJornada14 = DateTime.ParseExact(Settings.fechaJornada14, format, culture);
                DateTime dfechaJornada14FQ = DateTime.ParseExact(Settings.fechaJornada14FQ, format, culture);
                DateTime dfechaJornada14R = DateTime.ParseExact(Settings.fechaJornada14R, format, culture);
                DateTime dfechaJornada15 = DateTime.ParseExact(Settings.fechaJornada15, format, culture);
                DateTime dfechaJornada15FQ = DateTime.ParseExact(Settings.fechaJornada15FQ, format, culture);
                DateTime dfechaJornada15R = DateTime.ParseExact(Settings.fechaJornada15R, format, culture);
                // Rounds 16 to 20 read stage-named settings instead of numbered ones: Octavos for
                // 16, Cuartos for 17, Semifinales for 18, Puesto for 19 and Final for 20.
                DateTime dfechaOctavos = DateTime.ParseExact(Settings.fechaOctavos, format, culture);
                DateTime dfechaOctavosFQ = DateTime.ParseExact(Settings.fechaOctavosFQ, format, culture);
                DateTime dfechaOctavosR = DateTime.ParseExact(Settings.fechaOctavosR, format, culture);
                DateTime dfechaCuartos = DateTime.ParseExact(Settings.fechaCuartos, format, culture);
                DateTime dfechaCuartosFQ = DateTime.ParseExact(Settings.fechaCuartosFQ, format, culture);
                DateTime dfechaCuartosR = DateTime.ParseExact(Settings.fechaCuartosR, format, culture);
                DateTime dfechaSemifinales = DateTime.ParseExact(Settings.fechaSemifinales, format, culture);
                DateTime dfechaSemifinalesFQ = DateTime.ParseExact(Settings.fechaSemifinalesFQ, format, culture);
                DateTime dfechaSemifinalesR = DateTime.ParseExact(Settings.fechaSemifinalesR, format, culture);
                DateTime dfechaPuesto = DateTime.ParseExact(Settings.fechaPuesto, format, culture);
                DateTime dfechaPuestoFQ = DateTime.ParseExact(Settings.fechaPuestoFQ, format, culture);
                DateTime dfechaPuestoR = DateTime.ParseExact(Settings.fechaPuestoR, format, culture);
                DateTime dfechaFinal = DateTime.ParseExact(Settings.fechaFinal, format, culture);
                DateTime dfechaFinalFQ = DateTime.ParseExact(Settings.fechaFinalFQ, format, culture);
                DateTime dfechaFinalR = DateTime.ParseExact(Settings.fechaFinalR, format, culture);

                // This is the round 1 branch. Rounds are tested with separate if statements, not
                // else-if. Because jornada holds one value, at most one block runs. A value
                // outside 1 to 20 runs none, which leaves the spinner running and stackLayout
                // hidden.
                if (jornada == 1)
                {               
                    // This shows the pick deadline, not the result date. With no provider given,
                    // string.Format uses the current culture, producing the full weekday name, the
                    // day without a leading zero and the full month name, with no time or year.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada1FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ1 is displayed as stored text. Unlike the deadline strings it is
                    // never parsed, so its format is not constrained.
                    lbResult.Text = Settings.rFechaJ1;

                    // Matches are placed by idPartido, not by list position. Round n uses ids
                    // n×10+1 to n×10+8 for slots 1 to 8, so in round 1 id 13 fills ivL3, lbL3,
                    // lbV3 and ivV3. Ids outside 11 to 18 are ignored, and a repeated id
                    // overwrites the earlier slot.
                    foreach (var partido in loadMatches.partidos)
                    {
                        if (partido.idPartido == 11)
                        {
                            // ToString turns the logo value into text, which then converts
                            // implicitly to an ImageSource. A null LocalImagen throws
                            // NullReferenceException here and ends the screen in the catch.
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            // The visitor logo is set last, so if VisitanteImagen is null, this
                            // slot's labels are already filled when the exception leaves the loop.
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 12)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 13)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 14)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 15)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 16)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 17)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 18)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }

                    }
                    // CompareTo is negative only when the FQ deadline is strictly earlier than
                    // now. With a deadline of 18:00:00, picking stays open at 18:00:00 and locks
                    // from 18:00:01.
                    if (dfechaJornada1FQ.CompareTo(hoy) < 0)
                    {
                        // Hiding both buttons removes the save and remove actions. Nothing in this
                        // method sets them visible again, so the lock holds for the rest of the
                        // page's life.
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        // All eight slots are disabled regardless of how many matches the round
                        // has, three choices each: local, visitante and empate. The controls stay
                        // visible, so the fixtures can still be read.
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // This runs after the lock and before results. Convert.ToInt16 accepts
                    // surrounding spaces, so "1" and " 1 " both call jornada1_1, while "0" skips
                    // it. Non-numeric text throws FormatException, and "40000" exceeds Int16's
                    // 32767 and throws OverflowException; both end in the catch.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada1_1();
                    }               

                    // This check is separate from the pick deadline and from the existence reply.
                    // Once dfechaJornada1R is at least a second in the past, jornada1_1_loadResult
                    // is called even when the reply was not 1.
                    if (dfechaJornada1R.CompareTo(hoy) < 0)
                    {
                        jornada1_1_loadResult();
                    }

                    
                    // These three lines are the only place the spinner stops and the content
                    // appears, so they must stay the last steps of the branch. Any exception
                    // before them leaves the page showing the spinner.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;

                }

                // Round 2 repeats round 1's steps with ids 21 to 28 and the Jornada2 settings. A
                // change to one round's behaviour has to be repeated in every branch to keep the
                // rounds consistent.
                if (jornada == 2)
                {
                    // dfechaJornada2FQ is used twice: as the displayed date here and as the lock
                    // threshold below. The date the user sees is therefore the day picking closes.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada2FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ2 fills lbResult whether or not results are due yet; only the R
                    // deadline decides whether the result loader runs.
                    lbResult.Text = Settings.rFechaJ2;

                    // Loop order does not matter. With ids 21 to 28, id 26 always lands in slot 6,
                    // even if it is the first entry in partidos.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // Each id test is a separate if, so every partido is compared against all
                        // eight ids; at most one matches because the ids are distinct.
                        if (partido.idPartido == 21)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 22)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 23)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 24)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 25)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 26)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 27)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 28)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }

                    }
                    // The comparison works at whole seconds because hoy was truncated. A deadline
                    // parsed as 09:15:30 locks once the clock reads 09:15:31.
                    if (dfechaJornada2FQ.CompareTo(hoy) < 0)
                    {
                        // The buttons are hidden rather than disabled, so after the deadline
                        // neither action can be reached from this page.
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // This check is reached on every round 2 appearance, locked or not. The reply
                    // was fetched once before the branches and is converted here.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada2_1();
                    }

                    // valida la fecha
                    if (dfechaJornada2R.CompareTo(hoy) < 0)
                    {
                        // Round 2 results depend on dfechaJornada2R alone. The code does not
                        // require R to be later than FQ; each is tested on its own.
                        jornada2_1_loadResult();
                    }

                    // The content panel appears only after the slots are filled, the lock applied
                    // and both loaders called, so a half-built round is never shown.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;

                }

                // Round 3 branch, using ids 31 to 38 and the settings fechaJornada3FQ,
                // fechaJornada3R and rFechaJ3.
                if (jornada == 3)
                {
                    // The pattern has no year, so two deadlines in different years with the same
                    // weekday, day and month display identically.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada3FQ);
                    lbJornada.Text = dateNext;
                    // If rFechaJ3 is null, the label simply shows no text; nothing here checks the
                    // value.
                    lbResult.Text = Settings.rFechaJ3;

                    // Worked mapping for round 3: id 31 goes to slot 1 and id 38 to slot 8. Ids 30
                    // and 39 match nothing and are dropped without notice.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // In every slot, the controls starting with L take the Local side and
                        // those starting with V take the Visitante side, numbered by slot.
                        if (partido.idPartido == 31)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 32)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 33)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 34)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 35)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 36)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 37)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 38)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }
                       
                    }
                    // OnAppearing only ever sets IsEnabled to false, so a lock applied on one
                    // appearance remains on later appearances of the same page instance.
                    if (dfechaJornada3FQ.CompareTo(hoy) < 0)
                    {
                        // btnRemove is hidden together with btnSave, so after the deadline saved
                        // picks can neither be changed nor removed from this screen.
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // jornada3_1 is reached only when the reply converts to exactly 1. Replies
                    // such as "2" or "-1" convert without error but skip it.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada3_1();
                    }

                    // valida la fecha
                    if (dfechaJornada3R.CompareTo(hoy) < 0)
                    {
                        // While the R moment is still ahead, nothing result-related runs, and the
                        // round shows only fixtures, the lock state and whatever jornada3_1 set.
                        jornada3_1_loadResult();
                    }

                    // These lines come after both loader calls, so the content becomes visible
                    // only once those calls have returned.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;

                }

                // Round 4 branch with ids 41 to 48; apart from these numbers and the Jornada4
                // settings, its body matches every other round.
                if (jornada == 4)
                {
                    // The single d in the pattern prints day 3 as 3, not 03. dddd and MMMM spell
                    // out the weekday and month in the device language.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada4FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ4 is read from Settings on every appearance, so a changed setting
                    // shows the next time the page appears.
                    lbResult.Text = Settings.rFechaJ4;

                    // For round 4, id 41 maps to slot 1 and id 48 to slot 8. An id such as 14
                    // belongs to round 1 and is ignored here even if the server sends it.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // Only Local, Visitante, LocalImagen and VisitanteImagen feed the display;
                        // idPartido only selects the slot.
                        if (partido.idPartido == 41)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 42)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 43)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 44)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 45)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 46)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 47)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 48)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }

                    }
                    // The lock uses dfechaJornada4FQ. With hoy at 12:00:00 and the deadline at
                    // 11:59:59, CompareTo is negative and every step below runs.
                    if (dfechaJornada4FQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // poolsExist holds the same string for all branches; it is converted here, in
                    // the only branch that runs.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada4_1();
                    }

                    // valida la fecha
                    if (dfechaJornada4R.CompareTo(hoy) < 0)
                    {
                        // When both conditions hold, jornada4_1 is always called before
                        // jornada4_1_loadResult within the same appearance.
                        jornada4_1_loadResult();
                    }

                    // These lines are reached only if every step above in round 4 completed
                    // without an exception.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;

                }

                // Round 5 branch: ids 51 to 58, the Jornada5 settings, and the loaders jornada5_1
                // and jornada5_1_loadResult.
                if (jornada == 5)
                {
                    // dateNext is rewritten on every appearance with the same value, since it
                    // depends only on Settings.fechaJornada5FQ.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada5FQ);
                    lbJornada.Text = dateNext;
                    // The label text does not depend on the parsed dates, so rFechaJ5 and
                    // fechaJornada5R can differ without any check.
                    lbResult.Text = Settings.rFechaJ5;

                    // Slot filling does not depend on matches. If the count were 5, five slots
                    // would still get names and logos but stay hidden, because only counts 1 to 4
                    // and 8 reveal panels.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // The first slot's id follows from 5×10+1 = 51; the other seven ids step
                        // up by one.
                        if (partido.idPartido == 51)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 52)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 53)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 54)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 55)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 56)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 57)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 58)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }
                        
                    }
                    // The lock ignores poolsExist, so a user without saved picks is locked out
                    // after the deadline just the same.
                    if (dfechaJornada5FQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // jornada5_1 is called after the lock, so anything it applies to the pick
                    // controls lands on controls that may already be disabled.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada5_1();
                    }

                    // valida la fecha
                    if (dfechaJornada5R.CompareTo(hoy) < 0)
                    {
                        // Only dfechaJornada5R decides here. The result loader is called on every
                        // appearance after that moment, not just the first.
                        jornada5_1_loadResult();
                    }

                    // Because the spinner is hidden last, it stays on screen while the lock and
                    // both loader calls above are carried out.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;

                }

                // Round 6 branch, using ids 61 to 68 and the Jornada6 settings.
                if (jornada == 6)
                {
                    // The FQ value feeds both this label and the lock, so changing fechaJornada6FQ
                    // moves the displayed date and the closing moment together.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada6FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ6 appears in lbResult regardless of the lock state or the existence
                    // reply.
                    lbResult.Text = Settings.rFechaJ6;

                    // Example: if partidos holds ids 62 and 61 in that order, slot 2 fills first
                    // and slot 1 second; the final screen is the same as for the reverse order.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // A new ImageSource is produced on every assignment, so each appearance
                        // sets fresh logo sources for the slots it fills.
                        if (partido.idPartido == 61)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 62)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 63)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 64)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 65)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 66)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 67)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 68)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }
                        
                    }

                    // The test is strictly before, so a deadline equal to hoy leaves round 6 open
                    // for that second.
                    if (dfechaJornada6FQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // Only a reply of 1 triggers jornada6_1. An empty reply makes Convert.ToInt16
                    // throw FormatException, which ends in the catch.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada6_1();
                    }

                    // valida la fecha
                    if (dfechaJornada6R.CompareTo(hoy) < 0)
                    {
                        // Results for round 6 depend only on dfechaJornada6R, compared at whole
                        // seconds with the truncated now.
                        jornada6_1_loadResult();
                    }

                    // Which panels are visible was decided before the branches by the match count;
                    // this step only reveals the container that holds them.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;

                }

                // Round 7 branch with ids 71 to 78; its steps run in the same order as every other
                // round.
                if (jornada == 7)
                {
                    // No format provider is passed here, so weekday and month names follow
                    // CultureInfo.CurrentCulture, not the es-MX culture used for parsing.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada7FQ);
                    lbJornada.Text = dateNext;
                    // Round 7's result text comes directly from Settings; no request for it is
                    // made on this page.
                    lbResult.Text = Settings.rFechaJ7;

                    // For every round the last digit of the id is the slot number: 71 to 78 map to
                    // slots 1 to 8.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // Both labels take the team names as strings; a null name leaves the label
                        // empty instead of throwing, unlike a null logo.
                        if (partido.idPartido == 71)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 72)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 73)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 74)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 75)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 76)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 77)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 78)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }
                        
                    }
                    // When the deadline has passed, all 24 choice controls are disabled: three per
                    // slot across eight slots.
                    if (dfechaJornada7FQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // Each round has its own pick loader, chosen by this branch instead of
                    // receiving a round number.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada7_1();
                    }

                    // valida la fecha
                    if (dfechaJornada7R.CompareTo(hoy) < 0)
                    {
                        // dfechaJornada7R is compared with the truncated now; when the seconds are
                        // equal, the result loader is not called yet.
                        jornada7_1_loadResult();
                    }

                    // The loader lines run once per appearance, after the round's loader calls.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }

                // Round 8 branch, using ids 81 to 88 and the Jornada8 settings.
                if (jornada == 8)
                {
                    // For a deadline falling on the first of a month, the day prints as 1, between
                    // the weekday and the month names.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada8FQ);
                    lbJornada.Text = dateNext;
                    // lbResult is set before the slots are filled. A failure later in the branch
                    // leaves this text in place while the content stays hidden.
                    lbResult.Text = Settings.rFechaJ8;

                    // The last digit gives the slot, so id 84 fills slot 4.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // Slot 1 is tested first, but the order of these tests has no effect
                        // because at most one matches each partido.
                        if (partido.idPartido == 81)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 82)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 83)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 84)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 85)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 86)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 87)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 88)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }
                        
                    }
                    // The lock is recomputed from Settings and the clock on every appearance;
                    // nothing is cached between appearances.
                    if (dfechaJornada8FQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // Convert.ToInt16("01") also gives 1, so a reply with a leading zero still
                    // calls jornada8_1.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada8_1();
                    }

                    // valida la fecha
                    if (dfechaJornada8R.CompareTo(hoy) < 0)
                    {
                        // jornada8_1_loadResult can run without jornada8_1 having run, for example
                        // when the reply was 0 and the R deadline has passed.
                        jornada8_1_loadResult();
                    }

                    // The three closing lines repeat in every branch because each round's block
                    // finishes the page on its own.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;

                }

                // Round 9 branch: ids 91 to 98 and the Jornada9 settings.
                if (jornada == 9)
                {
                    // The weekday is computed from the parsed deadline. A setting that swaps month
                    // and day would still parse whenever both numbers are 12 or less, and would
                    // show a different weekday rather than fail.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada9FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ9 is copied into lbResult with no parsing or validation.
                    lbResult.Text = Settings.rFechaJ9;

                    // Example for round 9: id 91 goes to slot 1, 95 to slot 5 and 98 to slot 8.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // Setting a logo source does not block the loop; each slot's assignments
                        // complete immediately.
                        if (partido.idPartido == 91)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 92)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 93)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 94)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 95)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 96)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 97)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 98)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }
                        
                    }
                    // Example: if now is 23:59:59 and the deadline is 00:00:00 the next day,
                    // CompareTo is positive and picking stays open.
                    if (dfechaJornada9FQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // The check runs on every appearance, so jornada9_1 is called again each time
                    // the page returns, not only the first time.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada9_1();
                    }

                    // valida la fecha
                    if (dfechaJornada9R.CompareTo(hoy) < 0)
                    {
                        // Once the R moment has passed, jornada9_1_loadResult is called after
                        // jornada9_1 in the same pass.
                        jornada9_1_loadResult();
                    }

                    // If the R comparison or its loader throws, these lines are skipped and the
                    // spinner remains.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }

                // Round 10 is where ids become three digits: 10×10+1 = 101 up to 108.
                if(jornada == 10 )
                {
                    // dfechaJornada10FQ drives both this display and the lock below.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada10FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ10 is displayed as is; it never affects the control flow.
                    lbResult.Text = Settings.rFechaJ10;

                    // The slot is still the last digit: 105 fills slot 5. A two-digit id such as
                    // 15 matches nothing in this round.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // Text and image assignments for slot 1 happen together, so a slot is
                        // either fully refreshed or, if a logo is null, left partly updated.
                        if (partido.idPartido == 101)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 102)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 103)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 104)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 105)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 106)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 107)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 108)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }

                    }
                    // A lock applies to the whole round at once; there is no per-match deadline,
                    // since one FQ value covers all eight slots.
                    if (dfechaJornada10FQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // The numeric test is an exact comparison with 1; any other integer skips
                    // jornada10_1 without an error.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada10_1();
                    }

                    // valida la fecha
                    if (dfechaJornada10R.CompareTo(hoy) < 0)
                    {
                        // Results for round 10 are gated by dfechaJornada10R on its own.
                        jornada10_1_loadResult();
                    }

                    // The spinner is stopped and hidden in the same step that reveals stackLayout.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;


                }

                // Round 11 branch, using ids 111 to 118 and the Jornada11 settings.
                if (jornada == 11)
                {
                    // Because FQ is parsed with the exact pattern, a value that omits seconds
                    // would have failed earlier and this line would never run.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada11FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ11 is shown even when it is null or empty; the label only receives
                    // text.
                    lbResult.Text = Settings.rFechaJ11;

                    // For round 11, 11×10+1 = 111 goes to slot 1 and 118 to slot 8; the last digit
                    // again names the slot.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // Partidos whose id belongs to round 12, such as 121, are skipped by every
                        // test in this loop.
                        if (partido.idPartido == 111)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 112)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 113)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 114)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 115)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 116)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 117)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 118)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }
                        
                    }
                    // CompareTo uses the full date and time, so a deadline on an earlier day locks
                    // regardless of the clock time today.
                    if (dfechaJornada11FQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // jornada11_1 is reached only through this test; nothing else on the page
                    // calls it.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada11_1();
                    }

                    // valida la fecha
                    if (dfechaJornada11R.CompareTo(hoy) < 0)
                    {
                        // The R check runs even when the lock did not apply, so results can load
                        // while picks are still open if R is earlier than FQ.
                        jornada11_1_loadResult();
                    }

                    // Every branch ends identically, so the visible result of a successful
                    // appearance is the same shape for every round.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;


                }

                // Round 12 branch: ids 121 to 128 and the Jornada12 settings.
                if (jornada == 12)
                {
                    // The display uses the same DateTime that the lock uses, so the text and the
                    // lock cannot disagree about the day.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada12FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ12 text is fixed for the whole appearance; it is not refreshed when
                    // results load.
                    lbResult.Text = Settings.rFechaJ12;

                    // Example for round 12: ids 127 and 128 fill slots 7 and 8; if the count is 8,
                    // both panels are visible.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // The slot 1 labels and logos are overwritten on every appearance with the
                        // server's current values.
                        if (partido.idPartido == 121)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 122)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 123)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 124)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 125)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 126)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 127)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 128)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }
                        
                    }

                    // The lock is decided before the existence reply is looked at, so it does not
                    // depend on whether picks exist.
                    if (dfechaJornada12FQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // A reply containing surrounding newlines still converts, because
                    // Convert.ToInt16 allows leading and trailing white space.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada12_1();
                    }

                    // valida la fecha
                    if (dfechaJornada12R.CompareTo(hoy) < 0)
                    {
                        // dfechaJornada12R decides alone; the FQ lock and poolsExist have no
                        // effect on this call.
                        jornada12_1_loadResult();
                    }

                    // Reached after both possible loader calls for round 12; an exception in
                    // either skips these lines.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;


                }
                
                // Round 13 branch, using ids 131 to 138 and the Jornada13 settings.
                if (jornada == 13)
                {
                    // The culture at display time may differ from es-MX, so weekday and month
                    // names can appear in another language than the parsing culture.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada13FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ13 shows in lbResult before any result loader is called.
                    lbResult.Text = Settings.rFechaJ13;

                    // Example: id 134 fills ivL4, lbL4, lbV4 and ivV4; id 139 matches nothing.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // Each matching block replaces all four controls of its slot, so no slot
                        // mixes values from different partidos unless an id repeats.
                        if (partido.idPartido == 131)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 132)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 133)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 134)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 135)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 136)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 137)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 138)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }
                        
                    }
                    // Once hoy passes dfechaJornada13FQ by a second, every choice control is
                    // disabled and both buttons disappear.
                    if (dfechaJornada13FQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // jornada13_1 is called synchronously from this branch; the branch continues
                    // as soon as the call returns.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada13_1();
                    }

                    // valida la fecha
                    if (dfechaJornada13R.CompareTo(hoy) < 0)
                    {
                        // As in other rounds, the R gate is strictly before now, at whole-second
                        // precision.
                        jornada13_1_loadResult();
                    }

                    // The content becomes visible here and only here for round 13.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }

                // Round 14 branch with ids 141 to 148 and the Jornada14 settings.
                if (jornada == 14)
                {
                    // dateNext keeps the last formatted text until the next appearance overwrites
                    // it.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada14FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ14 goes into lbResult unchanged.
                    lbResult.Text = Settings.rFechaJ14;

                    // Example for round 14: 146 lands in slot 6; the list may arrive in any order.
                    foreach (var partido in loadMatches.partidos)
                    {

                        // Each comparison is against a constant, so the mapping does not depend on
                        // the order of the partidos list.
                        if (partido.idPartido == 141)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 142)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 143)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 144)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 145)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 146)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 147)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 148)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }
                        
                    }

                    // All choices are disabled even for slots whose panels are hidden; hidden
                    // controls are simply disabled as well.
                    if (dfechaJornada14FQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // If the existence request returned text that is not a number, this conversion
                    // is where the FormatException is thrown.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada14_1();
                    }

                    // valida la fecha
                    if (dfechaJornada14R.CompareTo(hoy) < 0)
                    {
                        // Results are independent of picks and of the lock; only dfechaJornada14R
                        // matters.
                        jornada14_1_loadResult();
                    }

                    // Appears only after round 14's loader calls have returned.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;

                }

                // Round 15 is the last numbered round: ids 151 to 158 and the Jornada15 settings.
                if (jornada == 15)
                {
                    // dfechaJornada15FQ provides the text shown in lbJornada.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaJornada15FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ15 is shown with no relation checked against fechaJornada15R.
                    lbResult.Text = Settings.rFechaJ15;

                    // Example: id 153 fills slot 3; 159 and 150 are outside the mapping.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // Logo strings become ImageSources implicitly, as in every slot.
                        if (partido.idPartido == 151)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 152)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 153)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 154)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 155)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 156)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 157)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 158)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }
                        
                    }
                    // The strict comparison means picking in round 15 stays open through the exact
                    // deadline second.
                    if (dfechaJornada15FQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // A reply of 1 calls jornada15_1; any other integer skips it without an error.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        jornada15_1();
                    }

                    // valida la fecha
                    if (dfechaJornada15R.CompareTo(hoy) < 0)
                    {
                        // Called on every appearance once dfechaJornada15R is in the past.
                        jornada15_1_loadResult();
                    }

                    // The same three closing steps as every round, run only when nothing above
                    // threw.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;

                }
                
                // Octavos branch (jornada 16). Settings switch to fechaOctavos, fechaOctavosFQ and
                // fechaOctavosR, and ids continue the same scheme as 161 to 168.
                if (jornada == 16)
                {
                    // dfechaOctavosFQ is both the displayed date and this stage's lock threshold.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaOctavosFQ);
                    lbJornada.Text = dateNext;
                    // rFechaOctavos fills lbResult as plain text.
                    lbResult.Text = Settings.rFechaOctavos;

                    // Eight matches, as in the regular rounds: 16×10+1 = 161 fills slot 1 and 168
                    // fills slot 8.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // A count of 8 earlier made all eight panels visible, so each filled slot
                        // shows.
                        if (partido.idPartido == 161)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 162)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 163)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 164)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 165)
                        {
                            ivL5.Source = partido.LocalImagen.ToString();
                            lbL5.Text = partido.Local;
                            lbV5.Text = partido.Visitante;
                            ivV5.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 166)
                        {
                            ivL6.Source = partido.LocalImagen.ToString();
                            lbL6.Text = partido.Local;
                            lbV6.Text = partido.Visitante;
                            ivV6.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 167)
                        {
                            ivL7.Source = partido.LocalImagen.ToString();
                            lbL7.Text = partido.Local;
                            lbV7.Text = partido.Visitante;
                            ivV7.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 168)
                        {
                            ivL8.Source = partido.LocalImagen.ToString();
                            lbL8.Text = partido.Local;
                            lbV8.Text = partido.Visitante;
                            ivV8.Source = partido.VisitanteImagen.ToString();
                        }
                        
                    }
                    // Locking here follows the same strictly-before rule as the numbered rounds.
                    if (dfechaOctavosFQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // Octavos_1 follows the same rule as the round loaders and is called only for
                    // a reply of 1.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        Octavos_1();
                    }

                    // valida la fecha
                    if (dfechaOctavosR.CompareTo(hoy) < 0)
                    {
                        // Octavos_1_loadResult runs once dfechaOctavosR has passed, regardless of
                        // the lock or the reply.
                        Octavos_1_loadResult();
                    }

                    // Closes the Octavos branch by hiding the spinner and showing the content.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }

                // Cuartos branch (jornada 17). Only ids 171 to 174 are placed, so slots 5 to 8
                // keep their XAML content.
                if (jornada == 17)
                {
                    // dfechaCuartosFQ serves as both the displayed date and the lock.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaCuartosFQ);
                    lbJornada.Text = dateNext;
                    // rFechaCuartos is shown as stored text.
                    lbResult.Text = Settings.rFechaCuartos;

                    // Four matches are expected here. A count of 4 revealed slP1 to slP4, matching
                    // the four ids this loop handles.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // Example: id 173 fills slot 3; an id such as 175 matches nothing in this
                        // stage.
                        if (partido.idPartido == 171)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 172)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 173)
                        {
                            ivL3.Source = partido.LocalImagen.ToString();
                            lbL3.Text = partido.Local;
                            lbV3.Text = partido.Visitante;
                            ivV3.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 174)
                        {
                            ivL4.Source = partido.LocalImagen.ToString();
                            lbL4.Text = partido.Local;
                            lbV4.Text = partido.Visitante;
                            ivV4.Source = partido.VisitanteImagen.ToString();
                        }
                        
                    }
                    // The lock still disables the controls in slots 5 to 8, even though this stage
                    // uses only four slots.
                    if (dfechaCuartosFQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // Cuartos_1 is called only when the reply converts to 1.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        Cuartos_1();
                    }

                    // valida la fecha
                    if (dfechaCuartosR.CompareTo(hoy) < 0)
                    {
                        // Cuartos_1_loadResult depends only on dfechaCuartosR having passed.
                        Cuartos_1_loadResult();
                    }

                    // This stage finishes the page the same way as the others.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }

                // Semifinales branch (jornada 18): two ids, 181 and 182, for slots 1 and 2.
                if (jornada == 18)
                {
                    // dfechaSemifinalesFQ provides the displayed date and the lock moment.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaSemifinalesFQ);
                    lbJornada.Text = dateNext;
                    // rFechaSemifinales goes into lbResult unchanged.
                    lbResult.Text = Settings.rFechaSemifinales;

                    // A count of 2 earlier revealed slP1 and slP2, matching the two slots filled
                    // here.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // Slot 1 takes id 181; any id from 183 upwards is ignored in this stage.
                        if (partido.idPartido == 181)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        if (partido.idPartido == 182)
                        {
                            ivL2.Source = partido.LocalImagen.ToString();
                            lbL2.Text = partido.Local;
                            lbV2.Text = partido.Visitante;
                            ivV2.Source = partido.VisitanteImagen.ToString();
                        }

                    }
                    // All eight slots are disabled after the deadline, including the six this
                    // stage does not use.
                    if (dfechaSemifinalesFQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // Semifinales_1 requires the reply to be exactly 1.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        Semifinales_1();
                    }

                    // valida la fecha
                    if (dfechaSemifinalesR.CompareTo(hoy) < 0)
                    {
                        // Semifinales_1_loadResult runs once dfechaSemifinalesR is a second or
                        // more in the past.
                        Semifinales_1_loadResult();
                    }

                    // The Semifinales branch ends by revealing the content.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }

                // Third-place branch (jornada 19): a single id, 191, for slot 1, with the
                // fechaPuesto settings.
                if (jornada == 19)
                {
                    // dfechaPuestoFQ is shown and used as the lock for this single match.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaPuestoFQ);
                    lbJornada.Text = dateNext;
                    // rFechaPuesto is displayed as stored.
                    lbResult.Text = Settings.rFechaPuesto;

                    // Only one match is expected; a count of 1 earlier revealed slP1 alone.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // Id 191 is 19×10+1, the first and only slot of this stage.
                        if (partido.idPartido == 191)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }

                    }
                    // Even with one match, the lock disables all 24 choice controls.
                    if (dfechaPuestoFQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // Puesto_1 follows the same reply-equals-1 rule.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        Puesto_1();
                    }

                    // valida la fecha
                    if (dfechaPuestoR.CompareTo(hoy) < 0)
                    {
                        // Puesto_1_loadResult is gated by dfechaPuestoR only.
                        Puesto_1_loadResult();
                    }

                    // The third-place branch finishes the page like the others.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }

                // Final branch (jornada 20): one id, 201, for slot 1, with the fechaFinal
                // settings.
                if (jornada == 20)
                {
                    // dfechaFinalFQ is formatted for display and reused below as the lock.
                    this.dateNext = string.Format("{0:dddd d MMMM}", dfechaFinalFQ);
                    lbJornada.Text = dateNext;
                    // rFechaFinal is shown as plain text.
                    lbResult.Text = Settings.rFechaFinal;

                    // Only one partido should match; any other id in the list is ignored.
                    foreach (var partido in loadMatches.partidos)
                    {
                        // 20×10+1 = 201, the only id this stage places.
                        if (partido.idPartido == 201)
                        {
                            ivL1.Source = partido.LocalImagen.ToString();
                            lbL1.Text = partido.Local;
                            lbV1.Text = partido.Visitante;
                            ivV1.Source = partido.VisitanteImagen.ToString();
                        }
                        

                    }
                    // After dfechaFinalFQ has passed, both buttons are hidden and every choice
                    // control is disabled.
                    if (dfechaFinalFQ.CompareTo(hoy) < 0)
                    {
                        btnSave.IsVisible = false;
                        btnRemove.IsVisible = false;

                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;

                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;

                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;

                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;

                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;

                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;

                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;

                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // Final_1 is called only when the existence reply converts to 1.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        Final_1();
                    }

                    // valida la fecha
                    if (dfechaFinalR.CompareTo(hoy) < 0)
                    {
                        // Final_1_loadResult runs once dfechaFinalR is in the past.
                        Final_1_loadResult();
                    }

                    // These are the last statements of the last branch; after them the try block
                    // ends.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
               
            }
            catch
            {
                var device = Device.OS;
                // Any exception from the requests, deserialising, parsing, converting or the
                // loader calls ends up here. The spinner is stopped and a message is shown, while
                // stackLayout stays hidden because the closing lines of the branch are skipped.
                loader.IsRunning = false;
                loader.IsVisible = false;
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                return;
            }

           
            var device2 = Device.OS;
        }
       
    }
}
