/*
 * Fills a prediction-pool page with the fixtures of one jornada, then checks whether the user
 * already has a sheet for it. loadMatches posts the jornada to the match endpoint and deserializes
 * the reply into LoadMatches. It switches on as many slP panels as there are matches, parses every
 * stage date from Settings, and writes crests, team names, a formatted date and a result note into
 * eight fixed slots chosen by each match's idPartido. A second post with the user id, jornada and
 * numero asks the server about the sheet, and any reply other than "0" runs the jornada-specific
 * loader method. Every failure along the way ends in the same single alert.
 */
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using belvivex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
        /// <summary>
        /// Reads the fields jornada, id and numero and writes the fields pools, matches, dateNext
        /// and poolsExiste, so those fields keep the values of the last run afterwards. The steps
        /// run strictly in order. The sheet request starts only after the match reply has been
        /// parsed and the controls filled, and the sheet loader runs only after the sheet reply has
        /// arrived. Results show up only in the page's controls; the returned task carries no
        /// value. Exceptions raised in the body never leave the method, because the whole body sits
        /// in one try block whose handler shows an alert.
        /// </summary>
        public async Task loadMatches()
        {
            // Network errors, non-JSON replies, a null deserialized object, a malformed date
            // setting and a null image value all land in the same catch below and get the same
            // message. Work done before the failure stays on screen. For example, if a date
            // setting fails to parse, the panels made visible just before stay visible, the labels
            // keep their earlier text, and the loader is never hidden.
            try
            {
                // The match endpoint address comes from Settings.INDIVIDUAL_CARGAR_PARTIDOS. The
                // Uri constructor throws if that setting is not an absolute address, and that
                // exception is also caught below.
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                // The body is sent as application/x-www-form-urlencoded with two pairs. idJornada
                // carries the current jornada as decimal text, for example "16" for the Octavos
                // stage. cargarPartidos is sent with its own name as its value, the same pattern
                // the second request uses with existeQuiniela. FormUrlEncodedContent escapes both
                // keys and values.
                var form = new FormUrlEncodedContent(new[]
                   {
                        new KeyValuePair<string, string>("idJornada", jornada.ToString()),
                        new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                    });

                // clientPools is the client field used for both requests of this method. The
                // response's status code is never checked, so whatever body the server sends,
                // including an error page, flows on into the JSON parsing below.
                var response = await clientPools.PostAsync(uri, form);
                // The whole response body is kept as text in the pools field and parsed on the
                // next line. It is expected to be a JSON object whose partidos member is a list of
                // matches.
                pools = response.Content.ReadAsStringAsync().Result;

                // Newtonsoft maps the JSON onto LoadMatches by member name. A body of literal null
                // yields a null object, and the Count on the next line then throws
                // NullReferenceException, which the catch turns into the alert. Text that is not
                // JSON at all, such as an HTML page, throws a JsonReaderException here instead,
                // with the same outcome.
                var loadpartidos = JsonConvert.DeserializeObject<LoadMatches>(pools);
                // matches is the number of entries the server returned, not the number of slots
                // this jornada fills. It only decides panel visibility below; the slot content is
                // chosen separately by each entry's idPartido.
                matches = loadpartidos.partidos.Count;

                // Panels slP1 to slPn are made visible for n = 1, 2, 3, 4 or 8. Any other count,
                // including 0 and 5 to 7, changes no panel, so the panels keep whatever visibility
                // they already had. Panels are only ever switched on here, never off. For example,
                // a reply with four entries shows slP1 to slP4, and a reply with eight shows all
                // of them.
                if (matches == 1)
                {
                    // A single entry shows only slP1, the one slot the Puesto and Final blocks
                    // fill.
                    slP1.IsVisible = true;
                }
                else if (matches == 2)
                {
                    // Two entries show slP1 and slP2, the two slots the Semifinales block fills.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                }
                else if (matches == 3)
                {
                    // Three entries reveal slP1 to slP3. No block below fills exactly three slots,
                    // so what appears depends on which ids the reply carries.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                }
                else if (matches == 4)
                {
                    // Four entries show slP1 to slP4, the same four slots the Cuartos block fills.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                    slP4.IsVisible = true;
                }
                else if (matches == 8)
                {
                    // The eight-panel case turns on slP1 to slP8, matching the eight slots that
                    // the blocks for jornada 1 to 16 fill below.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                    slP4.IsVisible = true;
                    slP5.IsVisible = true;
                    slP6.IsVisible = true;
                    slP7.IsVisible = true;
                    slP8.IsVisible = true;
                }

                // fecha holds the single pattern used by every ParseExact call, and ci holds the
                // culture those calls take their separators from. Both are assigned a few lines
                // further down.
                string fecha;
                CultureInfo ci;
                // Each stage has three DateTime values filled from three Settings strings: a plain
                // one, an FQ one and an R one. For example, fechaJ1, fechaJ1FQ and fechaJ1Res are
                // filled from fechaJornada1, fechaJornada1FQ and fechaJornada1R. The FQ value of
                // the chosen jornada is the one formatted into lbJornada below.
                DateTime fechaActual, fechaJ1, fechaJ1FQ, fechaJ1Res,
                    fechaJ2, fechaJ2FQ, fechaJ2Res,
                    fechaJ3, fechaJ3FQ, fechaJ3Res,
                    fechaJ4, fechaJ4FQ, fechaJ4Res,
                    fechaJ5, fechaJ5FQ, fechaJ5Res,
                    fechaJ6, fechaJ6FQ, fechaJ6Res,
                    fechaJ7, fechaJ7FQ, fechaJ7Res,
                    fechaJ8, fechaJ8FQ, fechaJ8Res,
                    fechaJ9, fechaJ9FQ, fechaJ9Res,
                    fechaJ10, fechaJ10FQ, fechaJ10Res,
                    fechaJ11, fechaJ11FQ, fechaJ11Res,
                    fechaJ12, fechaJ12FQ, fechaJ12Res,
                    fechaJ13, fechaJ13FQ, fechaJ13Res,
                    fechaJ14, fechaJ14FQ, fechaJ14Res,
                    fechaJ15, fechaJ15FQ, fechaJ15Res,
                    fechaOctavos, fechaOctavosFQ, fechaOctavosRes,
                    fechaCuartos, fechaCuartosFQ, fechaCuartosRes,
                    fechaSemifinales, fechaSemifinalesFQ, fechaSemifinalesRes,
                    fechaPuesto, fechaPuestoFQ, fechaPuestoRes,
                    fechaFinal, fechaFinalFQ, fechaFinalRes;

                // The pattern is 24-hour time first, then month, day and four-digit year, with a
                // space between the two parts. In a .NET format string ":" and "/" stand for the
                // culture's time and date separators. The Settings strings must therefore use ci's
                // separators and keep every field in exactly this order, or ParseExact throws.
                fecha = "HH:mm:ss MM/dd/yyyy";
                // es-MX only supplies separators and parsing rules here. Because the pattern is
                // all numeric, no month or day names are read through this culture.
                ci = new CultureInfo("es-MX");
                fechaActual = DateTime.Now;
                var fAc = DateTime.ParseExact(fechaActual.ToString(fecha, ci), fecha, ci);

                // Every stage's dates are parsed on each call, whatever jornada is selected. A
                // single malformed or null string in any of the sixty settings throws a
                // FormatException or ArgumentNullException and sends the whole load into the
                // catch, even for a jornada whose own dates are fine. Parsing happens after the
                // panels have been made visible but before any label is written.
                fechaJ1 = DateTime.ParseExact(Settings.fechaJornada1, fecha, ci);
                // The FQ string of each stage is the one shown to the user. Its parsed value is
                // formatted into lbJornada in the matching jornada block.
                fechaJ1FQ = DateTime.ParseExact(Settings.fechaJornada1FQ, fecha, ci);
                fechaJ1Res = DateTime.ParseExact(Settings.fechaJornada1R, fecha, ci);
                fechaJ2 = DateTime.ParseExact(Settings.fechaJornada2, fecha, ci);
                fechaJ2FQ = DateTime.ParseExact(Settings.fechaJornada2FQ, fecha, ci);
                fechaJ2Res = DateTime.ParseExact(Settings.fechaJornada2R, fecha, ci);
                fechaJ3 = DateTime.ParseExact(Settings.fechaJornada3, fecha, ci);
                fechaJ3FQ = DateTime.ParseExact(Settings.fechaJornada3FQ, fecha, ci);
                fechaJ3Res = DateTime.ParseExact(Settings.fechaJornada3R, fecha, ci);
                fechaJ4 = DateTime.ParseExact(Settings.fechaJornada4, fecha, ci);
                fechaJ4FQ = DateTime.ParseExact(Settings.fechaJornada4FQ, fecha, ci);
                fechaJ4Res = DateTime.ParseExact(Settings.fechaJornada4R, fecha, ci);
                fechaJ5 = DateTime.ParseExact(Settings.fechaJornada5, fecha, ci);
                fechaJ5FQ = DateTime.ParseExact(Settings.fechaJornada5FQ, fecha, ci);
                fechaJ5Res = DateTime.ParseExact(Settings.fechaJornada5R, fecha, ci);
                fechaJ6 = DateTime.ParseExact(Settings.fechaJornada6, fecha, ci);
                fechaJ6FQ = DateTime.ParseExact(Settings.fechaJornada6FQ, fecha, ci);
                fechaJ6Res = DateTime.ParseExact(Settings.fechaJornada6R, fecha, ci);
                fechaJ7 = DateTime.ParseExact(Settings.fechaJornada7, fecha, ci);
                fechaJ7FQ = DateTime.ParseExact(Settings.fechaJornada7FQ, fecha, ci);
                fechaJ7Res = DateTime.ParseExact(Settings.fechaJornada7R, fecha, ci);
                fechaJ8 = DateTime.ParseExact(Settings.fechaJornada8, fecha, ci);
                fechaJ8FQ = DateTime.ParseExact(Settings.fechaJornada8FQ, fecha, ci);
                fechaJ8Res = DateTime.ParseExact(Settings.fechaJornada8R, fecha, ci);
                fechaJ9 = DateTime.ParseExact(Settings.fechaJornada9, fecha, ci);
                fechaJ9FQ = DateTime.ParseExact(Settings.fechaJornada9FQ, fecha, ci);
                fechaJ9Res = DateTime.ParseExact(Settings.fechaJornada9R, fecha, ci);
                fechaJ10 = DateTime.ParseExact(Settings.fechaJornada10, fecha, ci);
                fechaJ10FQ = DateTime.ParseExact(Settings.fechaJornada10FQ, fecha, ci);
                fechaJ10Res = DateTime.ParseExact(Settings.fechaJornada10R, fecha, ci);
                fechaJ11 = DateTime.ParseExact(Settings.fechaJornada11, fecha, ci);
                fechaJ11FQ = DateTime.ParseExact(Settings.fechaJornada11FQ, fecha, ci);
                fechaJ11Res = DateTime.ParseExact(Settings.fechaJornada11R, fecha, ci);
                fechaJ12 = DateTime.ParseExact(Settings.fechaJornada12, fecha, ci);
                fechaJ12FQ = DateTime.ParseExact(Settings.fechaJornada12FQ, fecha, ci);
                fechaJ12Res = DateTime.ParseExact(Settings.fechaJornada12R, fecha, ci);
                fechaJ13 = DateTime.ParseExact(Settings.fechaJornada13, fecha, ci);
                fechaJ13FQ = DateTime.ParseExact(Settings.fechaJornada13FQ, fecha, ci);
                fechaJ13Res = DateTime.ParseExact(Settings.fechaJornada13R, fecha, ci);
                fechaJ14 = DateTime.ParseExact(Settings.fechaJornada14, fecha, ci);
                fechaJ14FQ = DateTime.ParseExact(Settings.fechaJornada14FQ, fecha, ci);
                fechaJ14Res = DateTime.ParseExact(Settings.fechaJornada14R, fecha, ci);
                fechaJ15 = DateTime.ParseExact(Settings.fechaJornada15, fecha, ci);
                fechaJ15FQ = DateTime.ParseExact(Settings.fechaJornada15FQ, fecha, ci);
                fechaJ15Res = DateTime.ParseExact(Settings.fechaJornada15R, fecha, ci);
                // From here the stages are named rather than numbered. In the blocks below they
                // pair with jornada values in this order: Octavos 16, Cuartos 17, Semifinales 18,
                // Puesto 19, Final 20.
                fechaOctavos = DateTime.ParseExact(Settings.fechaOctavos, fecha, ci);
                fechaOctavosFQ = DateTime.ParseExact(Settings.fechaOctavosFQ, fecha, ci);
                fechaOctavosRes = DateTime.ParseExact(Settings.fechaOctavosR, fecha, ci);
                fechaCuartos = DateTime.ParseExact(Settings.fechaCuartos, fecha, ci);
                fechaCuartosFQ = DateTime.ParseExact(Settings.fechaCuartosFQ, fecha, ci);
                fechaCuartosRes = DateTime.ParseExact(Settings.fechaCuartosR, fecha, ci);
                fechaSemifinales = DateTime.ParseExact(Settings.fechaSemifinales, fecha, ci);
                fechaSemifinalesFQ = DateTime.ParseExact(Settings.fechaSemifinalesFQ, fecha, ci);
                fechaSemifinalesRes = DateTime.ParseExact(Settings.fechaSemifinalesR, fecha, ci);
                fechaPuesto = DateTime.ParseExact(Settings.fechaPuesto, fecha, ci);
                fechaPuestoFQ = DateTime.ParseExact(Settings.fechaPuestoFQ, fecha, ci);
                fechaPuestoRes = DateTime.ParseExact(Settings.fechaPuestoR, fecha, ci);
                // The Final triple is the last of the sixty parses. Once it succeeds, nothing
                // later in the method reads date settings again.
                fechaFinal = DateTime.ParseExact(Settings.fechaFinal, fecha, ci);
                fechaFinalFQ = DateTime.ParseExact(Settings.fechaFinalFQ, fecha, ci);
                fechaFinalRes = DateTime.ParseExact(Settings.fechaFinalR, fecha, ci);

                // At most one of the twenty blocks below runs, chosen by jornada; they are
                // separate if statements, but their conditions cannot overlap. A jornada outside 1
                // to 20 runs none of them, so no label is written and the loader is not hidden,
                // yet the sheet request after them is still sent. Each block writes the date text,
                // the result note and the match slots, then hides the loader and shows
                // stackLayout.
                if (jornada == 1)
                {
                    // string.Format without a provider formats with the thread's current culture,
                    // not with ci, so the weekday and month names follow the device language.
                    // "dddd" is the full weekday name, "d" the day of the month without a leading
                    // zero, and "MMMM" the full month name; the time part parsed from the setting
                    // is dropped. The text is kept in the dateNext field as well as shown.
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ1FQ);
                    lbJornada.Text = dateNext;
                    // The result note is copied verbatim from Settings.rFechaJ1; nothing in this
                    // method builds or checks it.
                    lbResult.Text = Settings.rFechaJ1;
                    // Each returned entry is tested against all eight ids of this jornada. The ids
                    // follow the rule jornada times ten plus the slot number, so id 11 goes to
                    // slot 1 and id 18 to slot 8. An id outside 11 to 18 is ignored. If two
                    // entries share an id, the later one in the list overwrites the earlier one in
                    // that slot. The loop does not look at matches, so a slot can be filled while
                    // its panel stays hidden.
                    foreach (var jor1 in loadpartidos.partidos)
                    {
                        if (jor1.idPartido == 11)
                        {
                            // Every slot is written in the same order: local crest, local name,
                            // visiting name, visiting crest. The crest value is turned into text
                            // with ToString and assigned to Source. A null LocalImagen or
                            // VisitanteImagen throws at this point, leaving the slot half written
                            // and sending control to the catch.
                            ivL1.Source = jor1.LocalImagen.ToString();
                            lbL1.Text = jor1.Local;
                            lbV1.Text = jor1.Visitante;
                            ivV1.Source = jor1.VisitanteImagen.ToString();
                        }
                        // The if statements are not chained with else, so each entry is compared
                        // with every remaining id even after one has matched. Because the ids
                        // within a block are distinct, at most one branch fires per entry.
                        if (jor1.idPartido == 12)
                        {
                            ivL2.Source = jor1.LocalImagen.ToString();
                            lbL2.Text = jor1.Local;
                            lbV2.Text = jor1.Visitante;
                            ivV2.Source = jor1.VisitanteImagen.ToString();
                        }
                        if (jor1.idPartido == 13)
                        {
                            ivL3.Source = jor1.LocalImagen.ToString();
                            lbL3.Text = jor1.Local;
                            lbV3.Text = jor1.Visitante;
                            ivV3.Source = jor1.VisitanteImagen.ToString();
                        }
                        if (jor1.idPartido == 14)
                        {
                            ivL4.Source = jor1.LocalImagen.ToString();
                            lbL4.Text = jor1.Local;
                            lbV4.Text = jor1.Visitante;
                            ivV4.Source = jor1.VisitanteImagen.ToString();
                        }
                        if (jor1.idPartido == 15)
                        {
                            ivL5.Source = jor1.LocalImagen.ToString();
                            lbL5.Text = jor1.Local;
                            lbV5.Text = jor1.Visitante;
                            ivV5.Source = jor1.VisitanteImagen.ToString();
                        }
                        if (jor1.idPartido == 16)
                        {
                            ivL6.Source = jor1.LocalImagen.ToString();
                            lbL6.Text = jor1.Local;
                            lbV6.Text = jor1.Visitante;
                            ivV6.Source = jor1.VisitanteImagen.ToString();
                        }
                        if (jor1.idPartido == 17)
                        {
                            ivL7.Source = jor1.LocalImagen.ToString();
                            lbL7.Text = jor1.Local;
                            lbV7.Text = jor1.Visitante;
                            ivV7.Source = jor1.VisitanteImagen.ToString();
                        }
                        if (jor1.idPartido == 18)
                        {
                            ivL8.Source = jor1.LocalImagen.ToString();
                            lbL8.Text = jor1.Local;
                            lbV8.Text = jor1.Visitante;
                            ivV8.Source = jor1.VisitanteImagen.ToString();
                        }
                    }
                    // The loader is switched off and the content shown only after the loop has
                    // gone through every entry, so the slots are already filled when stackLayout
                    // appears. An empty list still reaches these lines and shows stackLayout with
                    // whatever the slots held before.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Same steps as jornada 1, using the second set of settings: the date from
                // fechaJ2FQ, the note from rFechaJ2, and ids 21 to 28. For example, id 25 fills
                // slot 5 (ivL5, lbL5, lbV5, ivV5).
                if (jornada == 2)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ2FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ2;
                    foreach (var jor2 in loadpartidos.partidos)
                    {
                        if (jor2.idPartido == 21)
                        {
                            ivL1.Source = jor2.LocalImagen.ToString();
                            lbL1.Text = jor2.Local;
                            lbV1.Text = jor2.Visitante;
                            ivV1.Source = jor2.VisitanteImagen.ToString();
                        }
                        if (jor2.idPartido == 22)
                        {
                            ivL2.Source = jor2.LocalImagen.ToString();
                            lbL2.Text = jor2.Local;
                            lbV2.Text = jor2.Visitante;
                            ivV2.Source = jor2.VisitanteImagen.ToString();
                        }
                        if (jor2.idPartido == 23)
                        {
                            ivL3.Source = jor2.LocalImagen.ToString();
                            lbL3.Text = jor2.Local;
                            lbV3.Text = jor2.Visitante;
                            ivV3.Source = jor2.VisitanteImagen.ToString();
                        }
                        if (jor2.idPartido == 24)
                        {
                            ivL4.Source = jor2.LocalImagen.ToString();
                            lbL4.Text = jor2.Local;
                            lbV4.Text = jor2.Visitante;
                            ivV4.Source = jor2.VisitanteImagen.ToString();
                        }
                        if (jor2.idPartido == 25)
                        {
                            ivL5.Source = jor2.LocalImagen.ToString();
                            lbL5.Text = jor2.Local;
                            lbV5.Text = jor2.Visitante;
                            ivV5.Source = jor2.VisitanteImagen.ToString();
                        }
                        if (jor2.idPartido == 26)
                        {
                            ivL6.Source = jor2.LocalImagen.ToString();
                            lbL6.Text = jor2.Local;
                            lbV6.Text = jor2.Visitante;
                            ivV6.Source = jor2.VisitanteImagen.ToString();
                        }
                        if (jor2.idPartido == 27)
                        {
                            ivL7.Source = jor2.LocalImagen.ToString();
                            lbL7.Text = jor2.Local;
                            lbV7.Text = jor2.Visitante;
                            ivV7.Source = jor2.VisitanteImagen.ToString();
                        }
                        if (jor2.idPartido == 28)
                        {
                            ivL8.Source = jor2.LocalImagen.ToString();
                            lbL8.Text = jor2.Local;
                            lbV8.Text = jor2.Visitante;
                            ivV8.Source = jor2.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 3 reads ids 31 to 38; for example, id 34 is 3 × 10 + 4 and fills slot 4.
                // That slot's panel is visible only if matches was 4 or 8 when visibility was
                // decided above.
                if (jornada == 3)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ3FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ3;
                    foreach (var jor3 in loadpartidos.partidos)
                    {
                        if (jor3.idPartido == 31)
                        {
                            ivL1.Source = jor3.LocalImagen.ToString();
                            lbL1.Text = jor3.Local;
                            lbV1.Text = jor3.Visitante;
                            ivV1.Source = jor3.VisitanteImagen.ToString();
                        }
                        if (jor3.idPartido == 32)
                        {
                            ivL2.Source = jor3.LocalImagen.ToString();
                            lbL2.Text = jor3.Local;
                            lbV2.Text = jor3.Visitante;
                            ivV2.Source = jor3.VisitanteImagen.ToString();
                        }
                        if (jor3.idPartido == 33)
                        {
                            ivL3.Source = jor3.LocalImagen.ToString();
                            lbL3.Text = jor3.Local;
                            lbV3.Text = jor3.Visitante;
                            ivV3.Source = jor3.VisitanteImagen.ToString();
                        }
                        if (jor3.idPartido == 34)
                        {
                            ivL4.Source = jor3.LocalImagen.ToString();
                            lbL4.Text = jor3.Local;
                            lbV4.Text = jor3.Visitante;
                            ivV4.Source = jor3.VisitanteImagen.ToString();
                        }
                        if (jor3.idPartido == 35)
                        {
                            ivL5.Source = jor3.LocalImagen.ToString();
                            lbL5.Text = jor3.Local;
                            lbV5.Text = jor3.Visitante;
                            ivV5.Source = jor3.VisitanteImagen.ToString();
                        }
                        if (jor3.idPartido == 36)
                        {
                            ivL6.Source = jor3.LocalImagen.ToString();
                            lbL6.Text = jor3.Local;
                            lbV6.Text = jor3.Visitante;
                            ivV6.Source = jor3.VisitanteImagen.ToString();
                        }
                        if (jor3.idPartido == 37)
                        {
                            ivL7.Source = jor3.LocalImagen.ToString();
                            lbL7.Text = jor3.Local;
                            lbV7.Text = jor3.Visitante;
                            ivV7.Source = jor3.VisitanteImagen.ToString();
                        }
                        if (jor3.idPartido == 38)
                        {
                            ivL8.Source = jor3.LocalImagen.ToString();
                            lbL8.Text = jor3.Local;
                            lbV8.Text = jor3.Visitante;
                            ivV8.Source = jor3.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 4 uses fechaJ4FQ, rFechaJ4 and ids 41 to 48. A reply holding ids from
                // another jornada, such as 31, matches none of these and writes no slot, while the
                // date and note still change.
                if (jornada == 4)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ4FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ4;
                    foreach (var jor4 in loadpartidos.partidos)
                    {
                        if (jor4.idPartido == 41)
                        {
                            ivL1.Source = jor4.LocalImagen.ToString();
                            lbL1.Text = jor4.Local;
                            lbV1.Text = jor4.Visitante;
                            ivV1.Source = jor4.VisitanteImagen.ToString();
                        }
                        if (jor4.idPartido == 42)
                        {
                            ivL2.Source = jor4.LocalImagen.ToString();
                            lbL2.Text = jor4.Local;
                            lbV2.Text = jor4.Visitante;
                            ivV2.Source = jor4.VisitanteImagen.ToString();
                        }
                        if (jor4.idPartido == 43)
                        {
                            ivL3.Source = jor4.LocalImagen.ToString();
                            lbL3.Text = jor4.Local;
                            lbV3.Text = jor4.Visitante;
                            ivV3.Source = jor4.VisitanteImagen.ToString();
                        }
                        if (jor4.idPartido == 44)
                        {
                            ivL4.Source = jor4.LocalImagen.ToString();
                            lbL4.Text = jor4.Local;
                            lbV4.Text = jor4.Visitante;
                            ivV4.Source = jor4.VisitanteImagen.ToString();
                        }
                        if (jor4.idPartido == 45)
                        {
                            ivL5.Source = jor4.LocalImagen.ToString();
                            lbL5.Text = jor4.Local;
                            lbV5.Text = jor4.Visitante;
                            ivV5.Source = jor4.VisitanteImagen.ToString();
                        }
                        if (jor4.idPartido == 46)
                        {
                            ivL6.Source = jor4.LocalImagen.ToString();
                            lbL6.Text = jor4.Local;
                            lbV6.Text = jor4.Visitante;
                            ivV6.Source = jor4.VisitanteImagen.ToString();
                        }
                        if (jor4.idPartido == 47)
                        {
                            ivL7.Source = jor4.LocalImagen.ToString();
                            lbL7.Text = jor4.Local;
                            lbV7.Text = jor4.Visitante;
                            ivV7.Source = jor4.VisitanteImagen.ToString();
                        }
                        if (jor4.idPartido == 48)
                        {
                            ivL8.Source = jor4.LocalImagen.ToString();
                            lbL8.Text = jor4.Local;
                            lbV8.Text = jor4.Visitante;
                            ivV8.Source = jor4.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 5 uses ids 51 to 58. The slots reuse the same eight sets of controls as
                // every other block, so values from an earlier load on this page stay in any slot
                // this reply does not touch.
                if (jornada == 5)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ5FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ5;
                    foreach (var jor5 in loadpartidos.partidos)
                    {
                        if (jor5.idPartido == 51)
                        {
                            ivL1.Source = jor5.LocalImagen.ToString();
                            lbL1.Text = jor5.Local;
                            lbV1.Text = jor5.Visitante;
                            ivV1.Source = jor5.VisitanteImagen.ToString();
                        }
                        if (jor5.idPartido == 52)
                        {
                            ivL2.Source = jor5.LocalImagen.ToString();
                            lbL2.Text = jor5.Local;
                            lbV2.Text = jor5.Visitante;
                            ivV2.Source = jor5.VisitanteImagen.ToString();
                        }
                        if (jor5.idPartido == 53)
                        {
                            ivL3.Source = jor5.LocalImagen.ToString();
                            lbL3.Text = jor5.Local;
                            lbV3.Text = jor5.Visitante;
                            ivV3.Source = jor5.VisitanteImagen.ToString();
                        }
                        if (jor5.idPartido == 54)
                        {
                            ivL4.Source = jor5.LocalImagen.ToString();
                            lbL4.Text = jor5.Local;
                            lbV4.Text = jor5.Visitante;
                            ivV4.Source = jor5.VisitanteImagen.ToString();
                        }
                        if (jor5.idPartido == 55)
                        {
                            ivL5.Source = jor5.LocalImagen.ToString();
                            lbL5.Text = jor5.Local;
                            lbV5.Text = jor5.Visitante;
                            ivV5.Source = jor5.VisitanteImagen.ToString();
                        }
                        if (jor5.idPartido == 56)
                        {
                            ivL6.Source = jor5.LocalImagen.ToString();
                            lbL6.Text = jor5.Local;
                            lbV6.Text = jor5.Visitante;
                            ivV6.Source = jor5.VisitanteImagen.ToString();
                        }
                        if (jor5.idPartido == 57)
                        {
                            ivL7.Source = jor5.LocalImagen.ToString();
                            lbL7.Text = jor5.Local;
                            lbV7.Text = jor5.Visitante;
                            ivV7.Source = jor5.VisitanteImagen.ToString();
                        }
                        if (jor5.idPartido == 58)
                        {
                            ivL8.Source = jor5.LocalImagen.ToString();
                            lbL8.Text = jor5.Local;
                            lbV8.Text = jor5.Visitante;
                            ivV8.Source = jor5.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 6 takes its date from fechaJ6FQ and its note from rFechaJ6, with ids 61
                // to 68. Because the labels are written before the loop, a null crest inside the
                // loop still leaves the new date and note on screen beside partly updated slots.
                if (jornada == 6)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ6FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ6;
                    foreach (var jor6 in loadpartidos.partidos)
                    {
                        if (jor6.idPartido == 61)
                        {
                            ivL1.Source = jor6.LocalImagen.ToString();
                            lbL1.Text = jor6.Local;
                            lbV1.Text = jor6.Visitante;
                            ivV1.Source = jor6.VisitanteImagen.ToString();
                        }
                        if (jor6.idPartido == 62)
                        {
                            ivL2.Source = jor6.LocalImagen.ToString();
                            lbL2.Text = jor6.Local;
                            lbV2.Text = jor6.Visitante;
                            ivV2.Source = jor6.VisitanteImagen.ToString();
                        }
                        if (jor6.idPartido == 63)
                        {
                            ivL3.Source = jor6.LocalImagen.ToString();
                            lbL3.Text = jor6.Local;
                            lbV3.Text = jor6.Visitante;
                            ivV3.Source = jor6.VisitanteImagen.ToString();
                        }
                        if (jor6.idPartido == 64)
                        {
                            ivL4.Source = jor6.LocalImagen.ToString();
                            lbL4.Text = jor6.Local;
                            lbV4.Text = jor6.Visitante;
                            ivV4.Source = jor6.VisitanteImagen.ToString();
                        }
                        if (jor6.idPartido == 65)
                        {
                            ivL5.Source = jor6.LocalImagen.ToString();
                            lbL5.Text = jor6.Local;
                            lbV5.Text = jor6.Visitante;
                            ivV5.Source = jor6.VisitanteImagen.ToString();
                        }
                        if (jor6.idPartido == 66)
                        {
                            ivL6.Source = jor6.LocalImagen.ToString();
                            lbL6.Text = jor6.Local;
                            lbV6.Text = jor6.Visitante;
                            ivV6.Source = jor6.VisitanteImagen.ToString();
                        }
                        if (jor6.idPartido == 67)
                        {
                            ivL7.Source = jor6.LocalImagen.ToString();
                            lbL7.Text = jor6.Local;
                            lbV7.Text = jor6.Visitante;
                            ivV7.Source = jor6.VisitanteImagen.ToString();
                        }
                        if (jor6.idPartido == 68)
                        {
                            ivL8.Source = jor6.LocalImagen.ToString();
                            lbL8.Text = jor6.Local;
                            lbV8.Text = jor6.Visitante;
                            ivV8.Source = jor6.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 7 uses ids 71 to 78. With eight matching entries in the reply, matches
                // is 8, so all eight slots of this block are both filled and visible.
                if (jornada == 7)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ7FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ7;
                    foreach (var jor7 in loadpartidos.partidos)
                    {
                        if (jor7.idPartido == 71)
                        {
                            ivL1.Source = jor7.LocalImagen.ToString();
                            lbL1.Text = jor7.Local;
                            lbV1.Text = jor7.Visitante;
                            ivV1.Source = jor7.VisitanteImagen.ToString();
                        }
                        if (jor7.idPartido == 72)
                        {
                            ivL2.Source = jor7.LocalImagen.ToString();
                            lbL2.Text = jor7.Local;
                            lbV2.Text = jor7.Visitante;
                            ivV2.Source = jor7.VisitanteImagen.ToString();
                        }
                        if (jor7.idPartido == 73)
                        {
                            ivL3.Source = jor7.LocalImagen.ToString();
                            lbL3.Text = jor7.Local;
                            lbV3.Text = jor7.Visitante;
                            ivV3.Source = jor7.VisitanteImagen.ToString();
                        }
                        if (jor7.idPartido == 74)
                        {
                            ivL4.Source = jor7.LocalImagen.ToString();
                            lbL4.Text = jor7.Local;
                            lbV4.Text = jor7.Visitante;
                            ivV4.Source = jor7.VisitanteImagen.ToString();
                        }
                        if (jor7.idPartido == 75)
                        {
                            ivL5.Source = jor7.LocalImagen.ToString();
                            lbL5.Text = jor7.Local;
                            lbV5.Text = jor7.Visitante;
                            ivV5.Source = jor7.VisitanteImagen.ToString();
                        }
                        if (jor7.idPartido == 76)
                        {
                            ivL6.Source = jor7.LocalImagen.ToString();
                            lbL6.Text = jor7.Local;
                            lbV6.Text = jor7.Visitante;
                            ivV6.Source = jor7.VisitanteImagen.ToString();
                        }
                        if (jor7.idPartido == 77)
                        {
                            ivL7.Source = jor7.LocalImagen.ToString();
                            lbL7.Text = jor7.Local;
                            lbV7.Text = jor7.Visitante;
                            ivV7.Source = jor7.VisitanteImagen.ToString();
                        }
                        if (jor7.idPartido == 78)
                        {
                            ivL8.Source = jor7.LocalImagen.ToString();
                            lbL8.Text = jor7.Local;
                            lbV8.Text = jor7.Visitante;
                            ivV8.Source = jor7.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 8 uses fechaJ8FQ, rFechaJ8 and ids 81 to 88. Only content is written
                // here; which slP panels show was settled earlier from the entry count.
                if (jornada == 8)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ8FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ8;
                    foreach (var jor8 in loadpartidos.partidos)
                    {
                        if (jor8.idPartido == 81)
                        {
                            ivL1.Source = jor8.LocalImagen.ToString();
                            lbL1.Text = jor8.Local;
                            lbV1.Text = jor8.Visitante;
                            ivV1.Source = jor8.VisitanteImagen.ToString();
                        }
                        if (jor8.idPartido == 82)
                        {
                            ivL2.Source = jor8.LocalImagen.ToString();
                            lbL2.Text = jor8.Local;
                            lbV2.Text = jor8.Visitante;
                            ivV2.Source = jor8.VisitanteImagen.ToString();
                        }
                        if (jor8.idPartido == 83)
                        {
                            ivL3.Source = jor8.LocalImagen.ToString();
                            lbL3.Text = jor8.Local;
                            lbV3.Text = jor8.Visitante;
                            ivV3.Source = jor8.VisitanteImagen.ToString();
                        }
                        if (jor8.idPartido == 84)
                        {
                            ivL4.Source = jor8.LocalImagen.ToString();
                            lbL4.Text = jor8.Local;
                            lbV4.Text = jor8.Visitante;
                            ivV4.Source = jor8.VisitanteImagen.ToString();
                        }
                        if (jor8.idPartido == 85)
                        {
                            ivL5.Source = jor8.LocalImagen.ToString();
                            lbL5.Text = jor8.Local;
                            lbV5.Text = jor8.Visitante;
                            ivV5.Source = jor8.VisitanteImagen.ToString();
                        }
                        if (jor8.idPartido == 86)
                        {
                            ivL6.Source = jor8.LocalImagen.ToString();
                            lbL6.Text = jor8.Local;
                            lbV6.Text = jor8.Visitante;
                            ivV6.Source = jor8.VisitanteImagen.ToString();
                        }
                        if (jor8.idPartido == 87)
                        {
                            ivL7.Source = jor8.LocalImagen.ToString();
                            lbL7.Text = jor8.Local;
                            lbV7.Text = jor8.Visitante;
                            ivV7.Source = jor8.VisitanteImagen.ToString();
                        }
                        if (jor8.idPartido == 88)
                        {
                            ivL8.Source = jor8.LocalImagen.ToString();
                            lbL8.Text = jor8.Local;
                            lbV8.Text = jor8.Visitante;
                            ivV8.Source = jor8.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 9 uses ids 91 to 98, the last two-digit ids. From jornada 10 onward, the
                // same rule yields three-digit ids.
                if (jornada == 9)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ9FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ9;
                    foreach (var jor9 in loadpartidos.partidos)
                    {
                        if (jor9.idPartido == 91)
                        {
                            ivL1.Source = jor9.LocalImagen.ToString();
                            lbL1.Text = jor9.Local;
                            lbV1.Text = jor9.Visitante;
                            ivV1.Source = jor9.VisitanteImagen.ToString();
                        }
                        if (jor9.idPartido == 92)
                        {
                            ivL2.Source = jor9.LocalImagen.ToString();
                            lbL2.Text = jor9.Local;
                            lbV2.Text = jor9.Visitante;
                            ivV2.Source = jor9.VisitanteImagen.ToString();
                        }
                        if (jor9.idPartido == 93)
                        {
                            ivL3.Source = jor9.LocalImagen.ToString();
                            lbL3.Text = jor9.Local;
                            lbV3.Text = jor9.Visitante;
                            ivV3.Source = jor9.VisitanteImagen.ToString();
                        }
                        if (jor9.idPartido == 94)
                        {
                            ivL4.Source = jor9.LocalImagen.ToString();
                            lbL4.Text = jor9.Local;
                            lbV4.Text = jor9.Visitante;
                            ivV4.Source = jor9.VisitanteImagen.ToString();
                        }
                        if (jor9.idPartido == 95)
                        {
                            ivL5.Source = jor9.LocalImagen.ToString();
                            lbL5.Text = jor9.Local;
                            lbV5.Text = jor9.Visitante;
                            ivV5.Source = jor9.VisitanteImagen.ToString();
                        }
                        if (jor9.idPartido == 96)
                        {
                            ivL6.Source = jor9.LocalImagen.ToString();
                            lbL6.Text = jor9.Local;
                            lbV6.Text = jor9.Visitante;
                            ivV6.Source = jor9.VisitanteImagen.ToString();
                        }
                        if (jor9.idPartido == 97)
                        {
                            ivL7.Source = jor9.LocalImagen.ToString();
                            lbL7.Text = jor9.Local;
                            lbV7.Text = jor9.Visitante;
                            ivV7.Source = jor9.VisitanteImagen.ToString();
                        }
                        if (jor9.idPartido == 98)
                        {
                            ivL8.Source = jor9.LocalImagen.ToString();
                            lbL8.Text = jor9.Local;
                            lbV8.Text = jor9.Visitante;
                            ivV8.Source = jor9.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 10 keeps the rule but the ids grow to three digits: 10 × 10 + 1 = 101
                // through 108. For example, id 104 fills slot 4.
                if (jornada == 10)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ10FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ10;
                    foreach (var jor10 in loadpartidos.partidos)
                    {
                        if (jor10.idPartido == 101)
                        {
                            ivL1.Source = jor10.LocalImagen.ToString();
                            lbL1.Text = jor10.Local;
                            lbV1.Text = jor10.Visitante;
                            ivV1.Source = jor10.VisitanteImagen.ToString();
                        }
                        if (jor10.idPartido == 102)
                        {
                            ivL2.Source = jor10.LocalImagen.ToString();
                            lbL2.Text = jor10.Local;
                            lbV2.Text = jor10.Visitante;
                            ivV2.Source = jor10.VisitanteImagen.ToString();
                        }
                        if (jor10.idPartido == 103)
                        {
                            ivL3.Source = jor10.LocalImagen.ToString();
                            lbL3.Text = jor10.Local;
                            lbV3.Text = jor10.Visitante;
                            ivV3.Source = jor10.VisitanteImagen.ToString();
                        }
                        if (jor10.idPartido == 104)
                        {
                            ivL4.Source = jor10.LocalImagen.ToString();
                            lbL4.Text = jor10.Local;
                            lbV4.Text = jor10.Visitante;
                            ivV4.Source = jor10.VisitanteImagen.ToString();
                        }
                        if (jor10.idPartido == 105)
                        {
                            ivL5.Source = jor10.LocalImagen.ToString();
                            lbL5.Text = jor10.Local;
                            lbV5.Text = jor10.Visitante;
                            ivV5.Source = jor10.VisitanteImagen.ToString();
                        }
                        if (jor10.idPartido == 106)
                        {
                            ivL6.Source = jor10.LocalImagen.ToString();
                            lbL6.Text = jor10.Local;
                            lbV6.Text = jor10.Visitante;
                            ivV6.Source = jor10.VisitanteImagen.ToString();
                        }
                        if (jor10.idPartido == 107)
                        {
                            ivL7.Source = jor10.LocalImagen.ToString();
                            lbL7.Text = jor10.Local;
                            lbV7.Text = jor10.Visitante;
                            ivV7.Source = jor10.VisitanteImagen.ToString();
                        }
                        if (jor10.idPartido == 108)
                        {
                            ivL8.Source = jor10.LocalImagen.ToString();
                            lbL8.Text = jor10.Local;
                            lbV8.Text = jor10.Visitante;
                            ivV8.Source = jor10.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 11 uses ids 111 to 118; for example, id 117 is 11 × 10 + 7 and fills
                // slot 7. The note comes from rFechaJ11.
                if (jornada == 11)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ11FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ11;
                    foreach (var jor11 in loadpartidos.partidos)
                    {
                        if (jor11.idPartido == 111)
                        {
                            ivL1.Source = jor11.LocalImagen.ToString();
                            lbL1.Text = jor11.Local;
                            lbV1.Text = jor11.Visitante;
                            ivV1.Source = jor11.VisitanteImagen.ToString();
                        }
                        if (jor11.idPartido == 112)
                        {
                            ivL2.Source = jor11.LocalImagen.ToString();
                            lbL2.Text = jor11.Local;
                            lbV2.Text = jor11.Visitante;
                            ivV2.Source = jor11.VisitanteImagen.ToString();
                        }
                        if (jor11.idPartido == 113)
                        {
                            ivL3.Source = jor11.LocalImagen.ToString();
                            lbL3.Text = jor11.Local;
                            lbV3.Text = jor11.Visitante;
                            ivV3.Source = jor11.VisitanteImagen.ToString();
                        }
                        if (jor11.idPartido == 114)
                        {
                            ivL4.Source = jor11.LocalImagen.ToString();
                            lbL4.Text = jor11.Local;
                            lbV4.Text = jor11.Visitante;
                            ivV4.Source = jor11.VisitanteImagen.ToString();
                        }
                        if (jor11.idPartido == 115)
                        {
                            ivL5.Source = jor11.LocalImagen.ToString();
                            lbL5.Text = jor11.Local;
                            lbV5.Text = jor11.Visitante;
                            ivV5.Source = jor11.VisitanteImagen.ToString();
                        }
                        if (jor11.idPartido == 116)
                        {
                            ivL6.Source = jor11.LocalImagen.ToString();
                            lbL6.Text = jor11.Local;
                            lbV6.Text = jor11.Visitante;
                            ivV6.Source = jor11.VisitanteImagen.ToString();
                        }
                        if (jor11.idPartido == 117)
                        {
                            ivL7.Source = jor11.LocalImagen.ToString();
                            lbL7.Text = jor11.Local;
                            lbV7.Text = jor11.Visitante;
                            ivV7.Source = jor11.VisitanteImagen.ToString();
                        }
                        if (jor11.idPartido == 118)
                        {
                            ivL8.Source = jor11.LocalImagen.ToString();
                            lbL8.Text = jor11.Local;
                            lbV8.Text = jor11.Visitante;
                            ivV8.Source = jor11.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 12 uses ids 121 to 128 with fechaJ12FQ and rFechaJ12. For example, id
                // 128 fills the last slot: ivL8, lbL8, lbV8 and ivV8.
                if (jornada == 12)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ12FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ12;
                    foreach (var jor12 in loadpartidos.partidos)
                    {
                        if (jor12.idPartido == 121)
                        {
                            ivL1.Source = jor12.LocalImagen.ToString();
                            lbL1.Text = jor12.Local;
                            lbV1.Text = jor12.Visitante;
                            ivV1.Source = jor12.VisitanteImagen.ToString();
                        }
                        if (jor12.idPartido == 122)
                        {
                            ivL2.Source = jor12.LocalImagen.ToString();
                            lbL2.Text = jor12.Local;
                            lbV2.Text = jor12.Visitante;
                            ivV2.Source = jor12.VisitanteImagen.ToString();
                        }
                        if (jor12.idPartido == 123)
                        {
                            ivL3.Source = jor12.LocalImagen.ToString();
                            lbL3.Text = jor12.Local;
                            lbV3.Text = jor12.Visitante;
                            ivV3.Source = jor12.VisitanteImagen.ToString();
                        }
                        if (jor12.idPartido == 124)
                        {
                            ivL4.Source = jor12.LocalImagen.ToString();
                            lbL4.Text = jor12.Local;
                            lbV4.Text = jor12.Visitante;
                            ivV4.Source = jor12.VisitanteImagen.ToString();
                        }
                        if (jor12.idPartido == 125)
                        {
                            ivL5.Source = jor12.LocalImagen.ToString();
                            lbL5.Text = jor12.Local;
                            lbV5.Text = jor12.Visitante;
                            ivV5.Source = jor12.VisitanteImagen.ToString();
                        }
                        if (jor12.idPartido == 126)
                        {
                            ivL6.Source = jor12.LocalImagen.ToString();
                            lbL6.Text = jor12.Local;
                            lbV6.Text = jor12.Visitante;
                            ivV6.Source = jor12.VisitanteImagen.ToString();
                        }
                        if (jor12.idPartido == 127)
                        {
                            ivL7.Source = jor12.LocalImagen.ToString();
                            lbL7.Text = jor12.Local;
                            lbV7.Text = jor12.Visitante;
                            ivV7.Source = jor12.VisitanteImagen.ToString();
                        }
                        if (jor12.idPartido == 128)
                        {
                            ivL8.Source = jor12.LocalImagen.ToString();
                            lbL8.Text = jor12.Local;
                            lbV8.Text = jor12.Visitante;
                            ivV8.Source = jor12.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 13 uses ids 131 to 138. Its date comes from fechaJ13FQ, parsed above
                // with the same pattern as every other stage.
                if (jornada == 13)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ13FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ13;
                    foreach (var jor13 in loadpartidos.partidos)
                    {
                        if (jor13.idPartido == 131)
                        {
                            ivL1.Source = jor13.LocalImagen.ToString();
                            lbL1.Text = jor13.Local;
                            lbV1.Text = jor13.Visitante;
                            ivV1.Source = jor13.VisitanteImagen.ToString();
                        }
                        if (jor13.idPartido == 132)
                        {
                            ivL2.Source = jor13.LocalImagen.ToString();
                            lbL2.Text = jor13.Local;
                            lbV2.Text = jor13.Visitante;
                            ivV2.Source = jor13.VisitanteImagen.ToString();
                        }
                        if (jor13.idPartido == 133)
                        {
                            ivL3.Source = jor13.LocalImagen.ToString();
                            lbL3.Text = jor13.Local;
                            lbV3.Text = jor13.Visitante;
                            ivV3.Source = jor13.VisitanteImagen.ToString();
                        }
                        if (jor13.idPartido == 134)
                        {
                            ivL4.Source = jor13.LocalImagen.ToString();
                            lbL4.Text = jor13.Local;
                            lbV4.Text = jor13.Visitante;
                            ivV4.Source = jor13.VisitanteImagen.ToString();
                        }
                        if (jor13.idPartido == 135)
                        {
                            ivL5.Source = jor13.LocalImagen.ToString();
                            lbL5.Text = jor13.Local;
                            lbV5.Text = jor13.Visitante;
                            ivV5.Source = jor13.VisitanteImagen.ToString();
                        }
                        if (jor13.idPartido == 136)
                        {
                            ivL6.Source = jor13.LocalImagen.ToString();
                            lbL6.Text = jor13.Local;
                            lbV6.Text = jor13.Visitante;
                            ivV6.Source = jor13.VisitanteImagen.ToString();
                        }
                        if (jor13.idPartido == 137)
                        {
                            ivL7.Source = jor13.LocalImagen.ToString();
                            lbL7.Text = jor13.Local;
                            lbV7.Text = jor13.Visitante;
                            ivV7.Source = jor13.VisitanteImagen.ToString();
                        }
                        if (jor13.idPartido == 138)
                        {
                            ivL8.Source = jor13.LocalImagen.ToString();
                            lbL8.Text = jor13.Local;
                            lbV8.Text = jor13.Visitante;
                            ivV8.Source = jor13.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 14 uses ids 141 to 148 and the rFechaJ14 note. An id such as 140 or 149
                // falls outside the block and is skipped.
                if (jornada == 14)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ14FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ14;
                    foreach (var jor14 in loadpartidos.partidos)
                    {
                        if (jor14.idPartido == 141)
                        {
                            ivL1.Source = jor14.LocalImagen.ToString();
                            lbL1.Text = jor14.Local;
                            lbV1.Text = jor14.Visitante;
                            ivV1.Source = jor14.VisitanteImagen.ToString();
                        }
                        if (jor14.idPartido == 142)
                        {
                            ivL2.Source = jor14.LocalImagen.ToString();
                            lbL2.Text = jor14.Local;
                            lbV2.Text = jor14.Visitante;
                            ivV2.Source = jor14.VisitanteImagen.ToString();
                        }
                        if (jor14.idPartido == 143)
                        {
                            ivL3.Source = jor14.LocalImagen.ToString();
                            lbL3.Text = jor14.Local;
                            lbV3.Text = jor14.Visitante;
                            ivV3.Source = jor14.VisitanteImagen.ToString();
                        }
                        if (jor14.idPartido == 144)
                        {
                            ivL4.Source = jor14.LocalImagen.ToString();
                            lbL4.Text = jor14.Local;
                            lbV4.Text = jor14.Visitante;
                            ivV4.Source = jor14.VisitanteImagen.ToString();
                        }
                        if (jor14.idPartido == 145)
                        {
                            ivL5.Source = jor14.LocalImagen.ToString();
                            lbL5.Text = jor14.Local;
                            lbV5.Text = jor14.Visitante;
                            ivV5.Source = jor14.VisitanteImagen.ToString();
                        }
                        if (jor14.idPartido == 146)
                        {
                            ivL6.Source = jor14.LocalImagen.ToString();
                            lbL6.Text = jor14.Local;
                            lbV6.Text = jor14.Visitante;
                            ivV6.Source = jor14.VisitanteImagen.ToString();
                        }
                        if (jor14.idPartido == 147)
                        {
                            ivL7.Source = jor14.LocalImagen.ToString();
                            lbL7.Text = jor14.Local;
                            lbV7.Text = jor14.Visitante;
                            ivV7.Source = jor14.VisitanteImagen.ToString();
                        }
                        if (jor14.idPartido == 148)
                        {
                            ivL8.Source = jor14.LocalImagen.ToString();
                            lbL8.Text = jor14.Local;
                            lbV8.Text = jor14.Visitante;
                            ivV8.Source = jor14.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 15 is the last numbered group, with fechaJ15FQ, rFechaJ15 and ids 151 to
                // 158. After it, the jornada values continue with the named stages.
                if (jornada == 15)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaJ15FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ15;
                    foreach (var jor15 in loadpartidos.partidos)
                    {
                        if (jor15.idPartido == 151)
                        {
                            ivL1.Source = jor15.LocalImagen.ToString();
                            lbL1.Text = jor15.Local;
                            lbV1.Text = jor15.Visitante;
                            ivV1.Source = jor15.VisitanteImagen.ToString();
                        }
                        if (jor15.idPartido == 152)
                        {
                            ivL2.Source = jor15.LocalImagen.ToString();
                            lbL2.Text = jor15.Local;
                            lbV2.Text = jor15.Visitante;
                            ivV2.Source = jor15.VisitanteImagen.ToString();
                        }
                        if (jor15.idPartido == 153)
                        {
                            ivL3.Source = jor15.LocalImagen.ToString();
                            lbL3.Text = jor15.Local;
                            lbV3.Text = jor15.Visitante;
                            ivV3.Source = jor15.VisitanteImagen.ToString();
                        }
                        if (jor15.idPartido == 154)
                        {
                            ivL4.Source = jor15.LocalImagen.ToString();
                            lbL4.Text = jor15.Local;
                            lbV4.Text = jor15.Visitante;
                            ivV4.Source = jor15.VisitanteImagen.ToString();
                        }
                        if (jor15.idPartido == 155)
                        {
                            ivL5.Source = jor15.LocalImagen.ToString();
                            lbL5.Text = jor15.Local;
                            lbV5.Text = jor15.Visitante;
                            ivV5.Source = jor15.VisitanteImagen.ToString();
                        }
                        if (jor15.idPartido == 156)
                        {
                            ivL6.Source = jor15.LocalImagen.ToString();
                            lbL6.Text = jor15.Local;
                            lbV6.Text = jor15.Visitante;
                            ivV6.Source = jor15.VisitanteImagen.ToString();
                        }
                        if (jor15.idPartido == 157)
                        {
                            ivL7.Source = jor15.LocalImagen.ToString();
                            lbL7.Text = jor15.Local;
                            lbV7.Text = jor15.Visitante;
                            ivV7.Source = jor15.VisitanteImagen.ToString();
                        }
                        if (jor15.idPartido == 158)
                        {
                            ivL8.Source = jor15.LocalImagen.ToString();
                            lbL8.Text = jor15.Local;
                            lbV8.Text = jor15.Visitante;
                            ivV8.Source = jor15.VisitanteImagen.ToString();
                        }
                    }
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    stackLayout.IsVisible = true;
                }
                // Jornada 16 takes its date from fechaOctavosFQ and its note from rFechaOctavos.
                // It still fills eight slots, with ids 161 to 168 (16 × 10 + slot).
                if (jornada == 16)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaOctavosFQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaOctavos;
                    foreach (var oct in loadpartidos.partidos)
                    {
                        if (oct.idPartido == 161)
                        {
                            ivL1.Source = oct.LocalImagen.ToString();
                            lbL1.Text = oct.Local;
                            lbV1.Text = oct.Visitante;
                            ivV1.Source = oct.VisitanteImagen.ToString();
                        }
                        if (oct.idPartido == 162)
                        {
                            ivL2.Source = oct.LocalImagen.ToString();
                            lbL2.Text = oct.Local;
                            lbV2.Text = oct.Visitante;
                            ivV2.Source = oct.VisitanteImagen.ToString();
                        }
                        if (oct.idPartido == 163)
                        {
                            ivL3.Source = oct.LocalImagen.ToString();
                            lbL3.Text = oct.Local;
                            lbV3.Text = oct.Visitante;
                            ivV3.Source = oct.VisitanteImagen.ToString();
                        }
                        if (oct.idPartido == 164)
                        {
                            ivL4.Source = oct.LocalImagen.ToString();
                            lbL4.Text = oct.Local;
                            lbV4.Text = oct.Visitante;
                            ivV4.Source = oct.VisitanteImagen.ToString();
                        }
                        if (oct.idPartido == 165)
                        {
                            ivL5.Source = oct.LocalImagen.ToString();
                            lbL5.Text = oct.Local;
                            lbV5.Text = oct.Visitante;
                            ivV5.Source = oct.VisitanteImagen.ToString();
                        }
                        if (oct.idPartido == 166)
                        {
                            ivL6.Source = oct.LocalImagen.ToString();
                            lbL6.Text = oct.Local;
                            lbV6.Text = oct.Visitante;
                            ivV6.Source = oct.VisitanteImagen.ToString();
                        }
                        if (oct.idPartido == 167)
                        {
                            ivL7.Source = oct.LocalImagen.ToString();
                            lbL7.Text = oct.Local;
                            lbV7.Text = oct.Visitante;
                            ivV7.Source = oct.VisitanteImagen.ToString();
                        }
                        if (oct.idPartido == 168)
                        {
                            ivL8.Source = oct.LocalImagen.ToString();
                            lbL8.Text = oct.Local;
                            lbV8.Text = oct.Visitante;
                            ivV8.Source = oct.VisitanteImagen.ToString();
                        }

                        // In this block and the next four, the loader is hidden and stackLayout
                        // shown inside the loop, once per entry. With at least one entry the end
                        // state matches the group blocks; with no entries these lines never run
                        // and the loader stays as it was.
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Jornada 17 (Cuartos) fills only slots 1 to 4, with ids 171 to 174. Slots 5 to 8
                // are not written, so their controls keep whatever they held, and their panels
                // show only if matches is 8.
                if (jornada == 17)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaCuartosFQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaCuartos;
                    foreach (var cua in loadpartidos.partidos)
                    {
                        if (cua.idPartido == 171)
                        {
                            ivL1.Source = cua.LocalImagen.ToString();
                            lbL1.Text = cua.Local;
                            lbV1.Text = cua.Visitante;
                            ivV1.Source = cua.VisitanteImagen.ToString();
                        }
                        if (cua.idPartido == 172)
                        {
                            ivL2.Source = cua.LocalImagen.ToString();
                            lbL2.Text = cua.Local;
                            lbV2.Text = cua.Visitante;
                            ivV2.Source = cua.VisitanteImagen.ToString();
                        }
                        if (cua.idPartido == 173)
                        {
                            ivL3.Source = cua.LocalImagen.ToString();
                            lbL3.Text = cua.Local;
                            lbV3.Text = cua.Visitante;
                            ivV3.Source = cua.VisitanteImagen.ToString();
                        }
                        if (cua.idPartido == 174)
                        {
                            ivL4.Source = cua.LocalImagen.ToString();
                            lbL4.Text = cua.Local;
                            lbV4.Text = cua.Visitante;
                            ivV4.Source = cua.VisitanteImagen.ToString();
                        }

                        // These three assignments repeat for each of the entries; repeating them
                        // sets the same values again and changes nothing further.
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Jornada 18 (Semifinales) uses fechaSemifinalesFQ, rFechaSemifinales and two
                // slots, with ids 181 and 182 (18 × 10 + 1 and 18 × 10 + 2).
                if (jornada == 18)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaSemifinalesFQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaSemifinales;
                    foreach (var semi in loadpartidos.partidos)
                    {
                        if (semi.idPartido == 181)
                        {
                            ivL1.Source = semi.LocalImagen.ToString();
                            lbL1.Text = semi.Local;
                            lbV1.Text = semi.Visitante;
                            ivV1.Source = semi.VisitanteImagen.ToString();
                        }
                        if (semi.idPartido == 182)
                        {
                            ivL2.Source = semi.LocalImagen.ToString();
                            lbL2.Text = semi.Local;
                            lbV2.Text = semi.Visitante;
                            ivV2.Source = semi.VisitanteImagen.ToString();
                        }

                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Jornada 19 (Puesto) has one slot, id 191, with its date from fechaPuestoFQ and
                // its note from rFechaPuesto. Any other returned id leaves slot 1 unchanged but
                // still reaches the loader lines in the loop.
                if (jornada == 19)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaPuestoFQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaPuesto;
                    foreach (var pue in loadpartidos.partidos)
                    {
                        if (pue.idPartido == 191)
                        {
                            ivL1.Source = pue.LocalImagen.ToString();
                            lbL1.Text = pue.Local;
                            lbV1.Text = pue.Visitante;
                            ivV1.Source = pue.VisitanteImagen.ToString();
                        }
                        
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }
                // Jornada 20 (Final) mirrors the Puesto block: one slot with id 201, the date from
                // fechaFinalFQ and the note from rFechaFinal.
                if (jornada == 20)
                {
                    dateNext = string.Format("{0:dddd d MMMM}", fechaFinalFQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaFinal;
                    foreach (var fin in loadpartidos.partidos)
                    {
                        if (fin.idPartido == 201)
                        {
                            ivL1.Source = fin.LocalImagen.ToString();
                            lbL1.Text = fin.Local;
                            lbV1.Text = fin.Visitante;
                            ivV1.Source = fin.VisitanteImagen.ToString();
                        }
                        
                        loader.IsRunning = false;
                        loader.IsVisible = false;
                        stackLayout.IsVisible = true;
                    }
                }

                // The second request goes to Settings.INDIVIDUAL_QUINIELA. It is made only after
                // the match reply has been parsed and shown; any exception above skips it
                // entirely.
                var uriPools = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // The form identifies the sheet by three values sent as their ToString text:
                // idUsuario from the id field, idJornada from jornada, and numero from the numero
                // field. existeQuiniela is sent with its own name as its value, like
                // cargarPartidos in the first request.
                var formPools = new FormUrlEncodedContent(new[]
                   {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new KeyValuePair<string, string>("idJornada", jornada.ToString()),
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("existeQuiniela", "existeQuiniela"),
                    });

                // Uses the same client as the first request. Again the status code is not
                // examined, so the body is read whatever the server answers.
                var responsePools = await clientPools.PostAsync(uriPools, formPools);
                // poolsExiste keeps the raw reply text, which is compared as a whole on the next
                // line.
                poolsExiste = responsePools.Content.ReadAsStringAsync().Result;

                // The reply is compared with "0" by exact ordinal equality, so only a body that is
                // precisely that one character skips loading. Any other text, such as another
                // number, an error message or "0" followed by a newline, counts as an existing
                // sheet and runs the loader for this jornada.
                if (!poolsExiste.Equals("0"))
                {
                    // The dispatch follows the display blocks: for jornada n from 1 to 15 it calls
                    // jornadan_1, so jornada 7 calls jornada7_1. These calls carry no await, and a
                    // jornada outside 1 to 20 calls nothing.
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
                    // The named stages follow the same order as the display blocks: 16 calls
                    // Octavos_1, 17 Cuartos_1, 18 Semifinales_1, 19 Puesto_1 and 20 Final_1.
                    if (jornada == 16)
                    {
                        Octavos_1();
                    }

                    if (jornada == 17)
                    {
                        Cuartos_1();
                    }

                    if (jornada == 18)
                    {
                        Semifinales_1();
                    }

                    if (jornada == 19)
                    {
                        Puesto_1();
                    }

                    if (jornada == 20)
                    {
                        Final_1();
                    }
                }
            }

            catch (Exception)
            {
                // Every exception from the try block ends up here, including JSON, null and
                // date-format errors as well as network ones, yet the message always speaks of a
                // missing connection. The exception object is discarded. Because the alert is
                // awaited, the method's task completes only once the user taps Aceptar, and the
                // controls keep whatever state the failed run left.
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }
        }
    }
}
