/*
 * Fills one round's match page from two form-encoded POST requests. The first request returns the
 * round's matches as JSON; their count decides how many of eight fixed rows are shown, and each
 * match id picks the row that gets its team names and crest images. Between the two requests,
 * sixty date strings from Settings are parsed and the round's three are chosen: one becomes the
 * heading, and another, compared with the current time, decides whether loadResult runs or the
 * page is revealed at once. The second request asks whether the user has a saved pool for the
 * round and, unless the reply is exactly "0", calls that round's pick-loading method. The round
 * number in jornada drives every branch, so it and the user fields must be set before
 * cargarPartidos runs, and any exception ends the method with one error alert.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;
using System.Collections.Generic;
using belvivex.Models;
using Acr.UserDialogs;
using Plugin.LocalNotifications;

namespace belvivex.Views
{
    public partial class PoolsIndividualResult : ContentPage
    {
        /// <summary>
        /// Declared async void, so callers cannot await it or observe its failures, and every error
        /// is handled by the catch at its end. It reads the fields jornada, id and numero and the
        /// shared clientPools client. It writes pools, matches, dateNext and poolsExiste as it
        /// goes, so after a run those fields hold values from the latest call, or from the step
        /// where it stopped.
        /// </summary>
        public async void cargarPartidos()
        {
            // One try covers both requests, the JSON parse, all sixty date parses and every
            // control update. A failure at any step skips everything after it, including the pool
            // check, and leaves the page in whatever partial state it had reached when the
            // exception was thrown.
            try
            {
                // Settings.INDIVIDUAL_CARGAR_PARTIDOS must hold an absolute URI string. The Uri
                // constructor throws on a relative or malformed value, and that lands in the catch
                // before any request is sent.
                var LocalUri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // The form body has two pairs: the round number as decimal text under idJornada,
                // and a fixed flag whose key and value are the same word. For round 7 the encoded
                // body is idJornada=7&cargarPartidos=cargarPartidos, sent as
                // application/x-www-form-urlencoded.
                var LocalContentgrupos = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada",jornada.ToString()),
                    new KeyValuePair<string, string>("cargarPartidos","cargarPartidos"),
                });
                // The await yields until the POST completes and then resumes on the captured
                // context, so the control updates below run on the thread that started the call.
                // The response status code is not checked, so the body of an error response still
                // goes on to the JSON parse and fails there.
                var ResponsegrupoRequest = await clientPools.PostAsync(LocalUri, LocalContentgrupos);

                // The whole response body is read as a string and stored in the pools field, which
                // is then parsed on the next line.
                pools = ResponsegrupoRequest.Content.ReadAsStringAsync().Result;

                // Deserializes the text into LoadMatches, whose partidos list is walked by every
                // round branch below. Text that does not fit that shape makes Newtonsoft throw,
                // which goes to the catch. A body of the JSON literal null yields a null object,
                // and reading partidos from it then throws a NullReferenceException that also ends
                // in the catch.
                var resultgrupos = JsonConvert.DeserializeObject<LoadMatches>(pools);
                // matches stores how many matches came back. It only decides which rows become
                // visible; the rows are filled by match id further down, independently of this
                // count.
                matches = resultgrupos.partidos.Count;
                // Rows are revealed cumulatively: a count of n turns on slP1 through slPn. Only
                // the counts 1, 2, 3, 4 and 8 are handled, and any other count, zero included,
                // changes no row's visibility here. This method only ever sets rows visible and
                // never hides one.
                if (matches == 1)
                {
                    // A single match needs only the first row. This matches rounds 19 and 20,
                    // whose branches below fill only row 1.
                    slP1.IsVisible = true;
                }
                else if (matches == 2)
                {
                    // Two matches fit round 18, whose branch fills rows 1 and 2 from ids 181 and
                    // 182.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                }
                else if (matches == 3)
                {
                    // A three-match reply shows rows 1 to 3. Which of those rows receive names
                    // depends on whether the match ids fit the branch of the current round.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                }
                else if (matches == 4)
                {
                    // Four matches fit round 17, whose branch fills rows 1 to 4 from ids 171 to
                    // 174.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                    slP4.IsVisible = true;
                }
                else if (matches == 8)
                {
                    // Eight matches show the whole grid. This fits rounds 1 to 16, each of which
                    // maps ids ending in 1 to 8 onto rows 1 to 8.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                    slP4.IsVisible = true;
                    slP5.IsVisible = true;
                    slP6.IsVisible = true;
                    slP7.IsVisible = true;
                    slP8.IsVisible = true;
                }
               
                // The pattern puts 24-hour time first, then month, day and a four-digit year.
                // Every Settings date string below must follow it exactly, because ParseExact
                // accepts no other layout and throws FormatException otherwise.
                var format = "HH:mm:ss MM/dd/yyyy";
                // es-MX supplies the date separator that "/" stands for while parsing. Creating
                // the culture requires it to be available on the device; if it is not, the
                // constructor throws and the method goes to the catch.
                var culture = new System.Globalization.CultureInfo("es-MX");
                // Local wall-clock time. The Settings values parsed below carry no time zone, and
                // CompareTo compares ticks only, so both sides are treated as plain local clock
                // readings.
                var actuallyDateTime = DateTime.Now;

                // Formatting and then reparsing drops everything below one second, so hoy has the
                // same precision as the Settings dates. A clock reading of 14:05:09.734 becomes
                // 14:05:09.000 on the same day. The formatting and the parsing both use es-MX, so
                // the round trip does not depend on the device's separator and digits.
                DateTime hoy = DateTime.ParseExact(actuallyDateTime.ToString(format, culture), format, culture);

                // All sixty parses run on every call, whatever the current round. A single
                // malformed string for any round therefore throws FormatException and aborts the
                // page for every round. Of each round's three strings, the branches below display
                // the FQ value and compare the R value with now.
                DateTime fechaJ1 = DateTime.ParseExact(Settings.fechaJornada1, format, culture);
                DateTime fechaJ1FQ = DateTime.ParseExact(Settings.fechaJornada1FQ, format, culture);
                DateTime fechaJ1R = DateTime.ParseExact(Settings.fechaJornada1R, format, culture);

                // Rounds 2 to 15 use the same naming: the Settings strings fechaJornadaN with FQ
                // and R suffixes feed the locals fechaJN, fechaJNFQ and fechaJNR.
                DateTime fechaJ2 = DateTime.ParseExact(Settings.fechaJornada2, format, culture);
                DateTime fechaJ2FQ = DateTime.ParseExact(Settings.fechaJornada2FQ, format, culture);
                DateTime fechaJ2R = DateTime.ParseExact(Settings.fechaJornada2R, format, culture);

                DateTime fechaJ3 = DateTime.ParseExact(Settings.fechaJornada3, format, culture);
                DateTime fechaJ3FQ = DateTime.ParseExact(Settings.fechaJornada3FQ, format, culture);
                DateTime fechaJ3R = DateTime.ParseExact(Settings.fechaJornada3R, format, culture);

                DateTime fechaJ4 = DateTime.ParseExact(Settings.fechaJornada4, format, culture);
                DateTime fechaJ4FQ = DateTime.ParseExact(Settings.fechaJornada4FQ, format, culture);
                DateTime fechaJ4R = DateTime.ParseExact(Settings.fechaJornada4R, format, culture);

                DateTime fechaJ5 = DateTime.ParseExact(Settings.fechaJornada5, format, culture);
                DateTime fechaJ5FQ = DateTime.ParseExact(Settings.fechaJornada5FQ, format, culture);
                DateTime fechaJ5R = DateTime.ParseExact(Settings.fechaJornada5R, format, culture);

                DateTime fechaJ6 = DateTime.ParseExact(Settings.fechaJornada6, format, culture);
                DateTime fechaJ6FQ = DateTime.ParseExact(Settings.fechaJornada6FQ, format, culture);
                DateTime fechaJ6R = DateTime.ParseExact(Settings.fechaJornada6R, format, culture);

                DateTime fechaJ7 = DateTime.ParseExact(Settings.fechaJornada7, format, culture);
                DateTime fechaJ7FQ = DateTime.ParseExact(Settings.fechaJornada7FQ, format, culture);
                DateTime fechaJ7R = DateTime.ParseExact(Settings.fechaJornada7R, format, culture);

                DateTime fechaJ8 = DateTime.ParseExact(Settings.fechaJornada8, format, culture);
                DateTime fechaJ8FQ = DateTime.ParseExact(Settings.fechaJornada8FQ, format, culture);
                DateTime fechaJ8R = DateTime.ParseExact(Settings.fechaJornada8R, format, culture);

                DateTime fechaJ9 = DateTime.ParseExact(Settings.fechaJornada9, format, culture);
                DateTime fechaJ9FQ = DateTime.ParseExact(Settings.fechaJornada9FQ, format, culture);
                DateTime fechaJ9R = DateTime.ParseExact(Settings.fechaJornada9R, format, culture);

                DateTime fechaJ10 = DateTime.ParseExact(Settings.fechaJornada10, format, culture);
                DateTime fechaJ10FQ = DateTime.ParseExact(Settings.fechaJornada10FQ, format, culture);
                DateTime fechaJ10R = DateTime.ParseExact(Settings.fechaJornada10R, format, culture);

                DateTime fechaJ11 = DateTime.ParseExact(Settings.fechaJornada11, format, culture);
                DateTime fechaJ11FQ = DateTime.ParseExact(Settings.fechaJornada11FQ, format, culture);
                DateTime fechaJ11R = DateTime.ParseExact(Settings.fechaJornada11R, format, culture);

                DateTime fechaJ12 = DateTime.ParseExact(Settings.fechaJornada12, format, culture);
                DateTime fechaJ12FQ = DateTime.ParseExact(Settings.fechaJornada12FQ, format, culture);
                DateTime fechaJ12R = DateTime.ParseExact(Settings.fechaJornada12R, format, culture);

                DateTime fechaJ13 = DateTime.ParseExact(Settings.fechaJornada13, format, culture);
                DateTime fechaJ13FQ = DateTime.ParseExact(Settings.fechaJornada13FQ, format, culture);
                DateTime fechaJ13R = DateTime.ParseExact(Settings.fechaJornada13R, format, culture);

                DateTime fechaJ14 = DateTime.ParseExact(Settings.fechaJornada14, format, culture);
                DateTime fechaJ14FQ = DateTime.ParseExact(Settings.fechaJornada14FQ, format, culture);
                DateTime fechaJ14R = DateTime.ParseExact(Settings.fechaJornada14R, format, culture);

                DateTime fechaJ15 = DateTime.ParseExact(Settings.fechaJornada15, format, culture);
                DateTime fechaJ15FQ = DateTime.ParseExact(Settings.fechaJornada15FQ, format, culture);
                DateTime fechaJ15R = DateTime.ParseExact(Settings.fechaJornada15R, format, culture);

                // From here the Settings names switch to stage names, while the locals keep
                // counting. Round 16 reads the fechaOctavos strings, round 17 reads fechaCuartos,
                // round 18 fechaSemifinales, round 19 fechaPuesto and round 20 fechaFinal.
                DateTime fechaJ16 = DateTime.ParseExact(Settings.fechaOctavos, format, culture);
                DateTime fechaJ16FQ = DateTime.ParseExact(Settings.fechaOctavosFQ, format, culture);
                DateTime fechaJ16R = DateTime.ParseExact(Settings.fechaOctavosR, format, culture);

                DateTime fechaJ17 = DateTime.ParseExact(Settings.fechaCuartos, format, culture);
                DateTime fechaJ17FQ = DateTime.ParseExact(Settings.fechaCuartosFQ, format, culture);
                DateTime fechaJ17R = DateTime.ParseExact(Settings.fechaCuartosR, format, culture);

                DateTime fechaJ18 = DateTime.ParseExact(Settings.fechaSemifinales, format, culture);
                DateTime fechaJ18FQ = DateTime.ParseExact(Settings.fechaSemifinalesFQ, format, culture);
                DateTime fechaJ18R = DateTime.ParseExact(Settings.fechaSemifinalesR, format, culture);

                DateTime fechaJ19 = DateTime.ParseExact(Settings.fechaPuesto, format, culture);
                DateTime fechaJ19FQ = DateTime.ParseExact(Settings.fechaPuestoFQ, format, culture);
                DateTime fechaJ19R = DateTime.ParseExact(Settings.fechaPuestoR, format, culture);

                // Round 20 is the last one. For a jornada outside 1 to 20, all these dates are
                // still parsed, but no branch below matches. No labels are set, the loader is not
                // dismissed, and the pool check still runs afterwards.
                DateTime fechaJ20 = DateTime.ParseExact(Settings.fechaFinal, format, culture);
                DateTime fechaJ20FQ = DateTime.ParseExact(Settings.fechaFinalFQ, format, culture);
                DateTime fechaJ20R = DateTime.ParseExact(Settings.fechaFinalR, format, culture);

                // Each round branch does four things in this order: shows its FQ date in
                // lbJornada, copies its result text into lbResult, fills rows by match id, and
                // then either calls loadResult or reveals the page. The branches are separate ifs,
                // and jornada is not assigned anywhere in this method, so at most one of them
                // runs.
                if (jornada == 1)
                {
                    // The pattern gives the full weekday name, the day without a leading zero and
                    // the full month name, with no year or time. No format provider is passed, so
                    // the names come from the current culture, not from es-MX. The same text is
                    // also kept in the dateNext field.
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ1FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ1 is shown exactly as stored. It is not parsed like the dates, and
                    // lbResult receives it whether or not the round's results are due to load.
                    lbResult.Text = Settings.rFechaJ1;
                    // Round 1 ids run from 11 to 18, that is, round times ten plus the row, so id
                    // 13 fills row 3. Every item is tested against all eight ids. An item with an
                    // id outside this range changes nothing, and if two items share an id, the
                    // later one in the list overwrites the earlier.
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 11)
                        {
                            // Each row receives four values: home crest, home name, away name and
                            // away crest. The crest is turned into a string with ToString and
                            // assigned to Source, which relies on the Xamarin.Forms implicit
                            // conversion from string to ImageSource. A null crest makes ToString
                            // throw a NullReferenceException, which aborts into the catch.
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 12)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 13)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 14)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 15)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 16)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 17)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 18)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }

                    }

                    // If fechaJ1R is strictly earlier than hoy, to the second, the round counts as
                    // over and loadResult is called. An R time equal to now still counts as not
                    // over. On the loadResult path this method leaves the loader and stackLayout
                    // as they were; only the else path changes them.
                    if (fechaJ1R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {                     
                        // Stopping the spinner and hiding it are separate properties, so both are
                        // set. stackLayout holds the page content and is made visible only after
                        // the heading, result text and rows have been filled.
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 2 maps ids 21 to 28 onto rows 1 to 8 and takes its heading from fechaJ2FQ.
                // For example, id 26 lands in row 6.
                if (jornada == 2)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ2FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ2 is free text. Unlike the Settings dates it is never parsed, so any
                    // value is shown without error.
                    lbResult.Text = Settings.rFechaJ2;
                    // Filling does not depend on the list order: the server may return the round's
                    // matches in any sequence, and each still reaches the row given by its id.
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 21)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 22)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 23)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 24)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 25)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 26)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 27)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 28)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // This is the same rule as round 1, keyed on fechaJ2R: results load only once
                    // that moment has passed; before then, the filled rows are revealed
                    // immediately.
                    if (fechaJ2R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 3 shows fechaJ3FQ as its heading and rFechaJ3 as its result text, then
                // places ids 31 to 38 into rows 1 to 8.
                if (jornada == 3)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ3FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ3;
                    // The loop never stops early. Every item is scanned, so any match from another
                    // round that appears in the reply is skipped simply because its id fits none
                    // of the eight tests.
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 31)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 32)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 33)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 34)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 35)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 36)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 37)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 38)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // fechaJ3R decides what comes next. Before that moment, the page appears at
                    // once with names and crests; after it, loadResult is called and the loader is
                    // left running.
                    if (fechaJ3R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 4 uses ids 41 to 48, the heading from fechaJ4FQ and the result text
                // rFechaJ4.
                if (jornada == 4)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ4FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ4;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        // Id 41 always goes to row 1. The mapping depends only on the id, not on
                        // the item's position in the list.
                        if (item.idPartido == 41)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 42)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 43)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 44)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 45)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 46)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 47)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 48)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // Results for round 4 load once fechaJ4R is earlier than hoy. Otherwise the
                    // spinner is stopped and the content is shown.
                    if (fechaJ4R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 5 maps ids 51 to 58. When the reply holds eight matches, every row filled
                // here was already made visible by the count check above.
                if (jornada == 5)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ5FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ5 replaces whatever lbResult showed before, so a repeated call always
                    // leaves the current round's text in place.
                    lbResult.Text = Settings.rFechaJ5;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 51)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 52)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 53)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 54)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 55)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 56)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 57)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 58)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // fechaJ5R is compared to the second. With fechaJ5R at 18:00:00, a call at
                    // 17:59:59 still reveals the page, and a call at 18:00:01 calls loadResult.
                    if (fechaJ5R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 6 is filled from ids 61 to 68, and its heading comes from fechaJ6FQ.
                if (jornada == 6)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ6FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ6;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        // Id 61 goes to row 1, because 6 times 10 plus 1 is 61; id 68 goes to row
                        // 8 in the same way.
                        if (item.idPartido == 61)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 62)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 63)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 64)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 65)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 66)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 67)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 68)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // The page is revealed right away unless fechaJ6R has already passed, in which
                    // case loadResult is called instead.
                    if (fechaJ6R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 7 uses ids 71 to 78, the heading from fechaJ7FQ and the result text
                // rFechaJ7.
                if (jornada == 7)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ7FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ7;
                    // Rows whose id is missing from the reply are not cleared. If the reply omits
                    // id 74, row 4 keeps whatever text and image it held before this call.
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 71)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 72)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 73)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 74)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 75)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 76)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 77)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 78)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // fechaJ7R is the switch point. On or before it, the content shows
                    // immediately; after it, loadResult is called.
                    if (fechaJ7R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 8 places ids 81 to 88 and shows fechaJ8FQ as its heading.
                if (jornada == 8)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ8FQ);
                    lbJornada.Text = dateNext;
                    // The result text rFechaJ8 is set before the rows are filled, so it is already
                    // in place even if a crest conversion below throws.
                    lbResult.Text = Settings.rFechaJ8;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 81)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 82)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 83)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 84)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 85)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 86)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 87)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 88)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // Round 8 follows the same rule, using fechaJ8R.
                    if (fechaJ8R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 9 maps ids 91 to 98 and shows fechaJ9FQ, with rFechaJ9 as the result text.
                if (jornada == 9)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ9FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ9;
                    // Each match can satisfy at most one of the eight tests, because the ids in
                    // each test differ.
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 91)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 92)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 93)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 94)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 95)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 96)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 97)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 98)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // fechaJ9R is compared with hoy, which was reduced to whole seconds, so the
                    // two are compared at the same precision.
                    if (fechaJ9R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // From round 10 onwards, the ids have three digits, but the rule stays the same:
                // 10 times 10 plus the row gives ids 101 to 108.
                if (jornada == 10)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ10FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ10;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        // Id 101 fills row 1. An id of 11 in a round 10 reply would match nothing
                        // here, since each branch tests only its own ids.
                        if (item.idPartido == 101)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 102)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 103)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 104)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 105)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 106)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 107)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 108)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // Round 10 results load after fechaJ10R; before it, the loader is hidden and
                    // stackLayout is shown.
                    if (fechaJ10R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 11 uses ids 111 to 118, the heading from fechaJ11FQ and the result text
                // rFechaJ11.
                if (jornada == 11)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ11FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ11;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 111)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 112)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 113)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 114)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 115)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 116)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 117)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 118)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // The same timing rule applies, checked against fechaJ11R.
                    if (fechaJ11R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 12 takes ids 121 to 128. For example, id 125 is 12 times 10 plus 5, so it
                // fills row 5: ivL5, lbL5, lbV5 and ivV5.
                if (jornada == 12)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ12FQ);
                    lbJornada.Text = dateNext;
                    // rFechaJ12 is copied into lbResult without any check.
                    lbResult.Text = Settings.rFechaJ12;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 121)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 122)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 123)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 124)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 125)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 126)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 127)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 128)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // Once fechaJ12R has passed, loadResult is called; otherwise the page content
                    // is revealed directly.
                    if (fechaJ12R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 13 maps ids 131 to 138 and shows fechaJ13FQ.
                if (jornada == 13)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ13FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ13;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 131)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 132)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 133)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 134)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 135)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 136)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 137)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 138)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // fechaJ13R decides between loading results and showing the page at once.
                    if (fechaJ13R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 14 fills ids 141 to 148, with fechaJ14FQ as the heading and rFechaJ14 as
                // the result text.
                if (jornada == 14)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ14FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ14;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 141)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 142)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 143)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 144)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 145)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 146)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 147)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 148)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // Same timing rule, keyed on fechaJ14R.
                    if (fechaJ14R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 15 is the last round read from the numbered fechaJornada and rFechaJ
                // settings. It uses ids 151 to 158.
                if (jornada == 15)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ15FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ15;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 151)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 152)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 153)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 154)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 155)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 156)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 157)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 158)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // Round 15 results load after fechaJ15R.
                    if (fechaJ15R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 16 is the first round read from stage-named settings, fechaOctavos and
                // rFechaOctavos. It still fills all eight rows, from ids 161 to 168.
                if (jornada == 16)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ16FQ);
                    lbJornada.Text = dateNext;
                    // The result text here comes from rFechaOctavos, not from a numbered
                    // rFechaJ16.
                    lbResult.Text = Settings.rFechaOctavos;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 161)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 162)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 163)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 164)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 165)
                        {
                            ivL5.Source = item.LocalImagen.ToString();
                            lbL5.Text = item.Local;
                            lbV5.Text = item.Visitante;
                            ivV5.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 166)
                        {
                            ivL6.Source = item.LocalImagen.ToString();
                            lbL6.Text = item.Local;
                            lbV6.Text = item.Visitante;
                            ivV6.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 167)
                        {
                            ivL7.Source = item.LocalImagen.ToString();
                            lbL7.Text = item.Local;
                            lbV7.Text = item.Visitante;
                            ivV7.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 168)
                        {
                            ivL8.Source = item.LocalImagen.ToString();
                            lbL8.Text = item.Local;
                            lbV8.Text = item.Visitante;
                            ivV8.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // fechaJ16R, parsed from fechaOctavosR, decides whether loadResult runs.
                    if (fechaJ16R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 17 fills only rows 1 to 4, from ids 171 to 174. Rows 5 to 8 are never
                // written for this round, so they keep whatever they held; with four matches, only
                // rows 1 to 4 were made visible by the count check.
                if (jornada == 17)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ17FQ);
                    lbJornada.Text = dateNext;
                    // The result text comes from rFechaCuartos, and the heading date from
                    // fechaCuartosFQ through fechaJ17FQ.
                    lbResult.Text = Settings.rFechaCuartos;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 171)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 172)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 173)
                        {
                            ivL3.Source = item.LocalImagen.ToString();
                            lbL3.Text = item.Local;
                            lbV3.Text = item.Visitante;
                            ivV3.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 174)
                        {
                            ivL4.Source = item.LocalImagen.ToString();
                            lbL4.Text = item.Local;
                            lbV4.Text = item.Visitante;
                            ivV4.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // fechaJ17R, parsed from fechaCuartosR, gates loadResult.
                    if (fechaJ17R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 18 fills rows 1 and 2 from ids 181 and 182. This fits the two-match case
                // of the count check.
                if (jornada == 18)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ18FQ);
                    lbJornada.Text = dateNext;
                    // The result text comes from rFechaSemifinales.
                    lbResult.Text = Settings.rFechaSemifinales;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 181)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                        if (item.idPartido == 182)
                        {
                            ivL2.Source = item.LocalImagen.ToString();
                            lbL2.Text = item.Local;
                            lbV2.Text = item.Visitante;
                            ivV2.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // loadResult runs once fechaJ18R, parsed from fechaSemifinalesR, has passed.
                    if (fechaJ18R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 19 has a single row, filled from id 191, with rFechaPuesto as its result
                // text.
                if (jornada == 19)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ19FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaPuesto;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 191)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // fechaJ19R comes from fechaPuestoR and is compared with hoy in the same way
                    // as in every other round.
                    if (fechaJ19R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Round 20 also fills only row 1, from id 201. Its heading comes from
                // fechaFinalFQ.
                if (jornada == 20)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ20FQ);
                    lbJornada.Text = dateNext;
                    // rFechaFinal is the result text for this last round.
                    lbResult.Text = Settings.rFechaFinal;
                    foreach (Partido item in resultgrupos.partidos)
                    {
                        if (item.idPartido == 201)
                        {
                            ivL1.Source = item.LocalImagen.ToString();
                            lbL1.Text = item.Local;
                            lbV1.Text = item.Visitante;
                            ivV1.Source = item.VisitanteImagen.ToString();
                        }
                    }

                    // After fechaJ20R, parsed from fechaFinalR, loadResult is called; otherwise
                    // the content is revealed.
                    if (fechaJ20R.CompareTo(hoy) < 0)
                    {
                        loadResult();
                    }
                    else
                    {
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                //la quiniela
                var LocalUriQuiniela = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // The pool check reuses clientPools and sends four pairs: the user id, the round,
                // numero and a fixed existeQuiniela flag. It runs on every path that got this far,
                // including the paths where loadResult was called. loadResult is not awaited
                // above, so this method does not fix the order between its work and this request.
                var LocalContentQuiniela = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario",id.ToString()),
                    new KeyValuePair<string, string>("idJornada",jornada.ToString()),
                    new KeyValuePair<string, string>("numero",numero.ToString()),
                    new KeyValuePair<string, string>("existeQuiniela","existeQuiniela"),
                });
                // Awaited like the first request. If it fails, the rows, heading and result text
                // filled above stay on screen, and the catch shows the error alert.
                var ResponseQuinielaRequest = await clientPools.PostAsync(LocalUriQuiniela, LocalContentQuiniela);

                // The reply is kept as raw text in poolsExiste and is not parsed as JSON.
                poolsExiste = ResponseQuinielaRequest.Content.ReadAsStringAsync().Result;

                // Only a body of exactly "0" means there is no saved pool. The comparison is
                // ordinal and exact, so "0" with trailing whitespace, an empty body or any other
                // text all go on to load picks.
                if (!poolsExiste.Equals("0"))
                {
                    // The same round number selects the pick loader: rounds 1 to 15 call
                    // jornadaN_1, and rounds 16 to 20 call the stage-named methods. These are
                    // separate ifs, so only the one matching jornada runs, and a round outside 1
                    // to 20 calls none.
                    if (jornada == 1)
                    {
                        jornada1_1();
                    }
                    if (jornada == 2)
                    {
                        jornada2_1();
                    }
                    if (jornada == 3)
                    {
                        jornada3_1();
                    }
                    if (jornada == 4)
                    {
                        jornada4_1();
                    }
                    if (jornada == 5)
                    {
                        jornada5_1();
                    }
                    if (jornada == 6)
                    {
                        jornada6_1();
                    }
                    if (jornada == 7)
                    {
                        jornada7_1();
                    }
                    if (jornada == 8)
                    {
                        jornada8_1();
                    }
                    if (jornada == 9)
                    {
                        jornada9_1();
                    }
                    if (jornada == 10)
                    {
                        jornada10_1();
                    }
                    if (jornada == 11)
                    {
                        jornada11_1();
                    }
                    if (jornada == 12)
                    {
                        jornada12_1();
                    }
                    if (jornada == 13)
                    {
                        jornada13_1();
                    }
                    if (jornada == 14)
                    {
                        jornada14_1();
                    }
                    if (jornada == 15)
                    {
                        jornada15_1();
                    }
                    if (jornada == 16)
                    {
                        // Round 16 pairs with Octavos_1, just as its match branch read the
                        // fechaOctavos dates and the rFechaOctavos text.
                        Octavos_1();
                    }
                    if (jornada == 17)
                    {
                        // Round 17 pairs with Cuartos_1, following the fechaCuartos naming used
                        // above.
                        Cuartos_1();
                    }
                    if (jornada == 18)
                    {
                        // Round 18 pairs with Semifinales_1.
                        Semifinales_1();
                    }
                    if (jornada == 19)
                    {
                        // Round 19 pairs with Puesto_1, following the fechaPuesto and rFechaPuesto
                        // names.
                        Puesto_1();
                    }
                    if (jornada == 20)
                    {
                        // Round 20 pairs with Final_1, the last of the stage-named loaders.
                        Final_1();
                    }
                }
                //fin de la quiniela

            }
            catch (Exception e)
            {
                // One fixed alert covers every failure: either request, JSON parsing, date
                // parsing, crest conversion or a control update. The exception's details are not
                // shown. Awaiting inside a catch requires C# 6 or later, and the method returns
                // once the user dismisses the alert.
                await DisplayAlert("Error", "Error en el servidor de Belbenix, intente mas tarde", "De acuerdo");
            }
        }
    }
}
