/*
 * Loads the matchdays an invited player takes part in for one pool and fills the page's
 * per-matchday sections with team names and flag images. LoadJornadasData first parses the current
 * time and a set of per-matchday timestamps from Settings. It then posts two form requests to the
 * Settings.GROUP endpoint: one for every fixture and one for this guest's participation flags.
 * Next it walks each participation record against each fixture. For every flagged matchday it
 * reveals the section once, posts an existPoolsInvitado check, and starts result loading when that
 * matchday's result timestamp has passed. Any exception ends the load, and on Android the top
 * popup is popped whether the load finishes or fails.
 */
using System.Collections.Generic;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using belvivex.Models;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Plugin.Share;
using Plugin.FilePicker;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Plugin.LocalNotifications;
using Plugin.Connectivity;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Declared async void, so callers get no task to await and cannot tell when the sections
        /// are filled; every failure is absorbed by the catch at the end instead of reaching the
        /// caller. The fields idUsuario_invitado, room and idUsuario_crear supply the request
        /// parameters. The two decoded replies are stored in the fields loadJornadasMatches and
        /// loadJornadasStatus, where they stay after the method returns. Controls are updated piece
        /// by piece across several awaits rather than in one pass.
        /// </summary>
        public async void LoadJornadasData()
        {
            // One try covers parsing, every network call and every UI update. A single malformed
            // timestamp, failed request, non-numeric reply or null image value stops the whole
            // load at that point. Sections already revealed stay visible with whatever rows were
            // filled before the failure.
            try
            {
                // Shared pattern for the stored Settings timestamps and the current-time snapshot:
                // 24-hour time first, then month, day and four-digit year. Every stored value must
                // follow it exactly, because ParseExact accepts nothing else.
                var formato = "HH:mm:ss MM/dd/yyyy";
                // The es-MX culture supplies the separators that ParseExact expects for the ":"
                // and "/" placeholders. Every parse below uses it, so the stored strings and the
                // snapshot are read by the same rules.
                var culture = new System.Globalization.CultureInfo("es-MX");

                // Local device time. The parsed Settings values carry no offset, and DateTime
                // comparison only looks at ticks, so both sides are treated as the same local
                // clock.
                var date = DateTime.Now;
                // The pattern has no fractional-second field, so formatting drops milliseconds.
                // After the reparse on the next lines the snapshot has whole-second precision, the
                // same as the stored timestamps. Formatting here uses the same culture as the
                // parse.
                string fechaActual = date.ToString(formato, culture);

                // fechaJornada1 holds the current time, not a matchday timestamp, and is the
                // right-hand side of every result-time comparison in the loop. It is captured
                // once, before any request. A result time that passes during the network calls
                // below is only noticed the next time this method runs.
                DateTime fechaJornada1 = DateTime.ParseExact(fechaActual, formato, culture);

                // Each group of three lines reads the plain, FQ and R timestamps of one matchday.
                // Matchday 1's values go into the fechaJornada0 names because fechaJornada1
                // already holds the current time. ParseExact throws on a null or mismatched
                // string, which sends control to the catch before any request is made.
                DateTime fechaJornada0 = DateTime.ParseExact(Settings.fechaJornada1, formato, culture);
                DateTime fechaJornada0Fq = DateTime.ParseExact(Settings.fechaJornada1FQ, formato, culture);
                // fechaJornada0R is the value that gates jornada1_1_loadResult inside the loop.
                DateTime fechaJornada0R = DateTime.ParseExact(Settings.fechaJornada1R, formato, culture);

                // Matchday 2's group; fechaJornada2R gates jornada2_1_loadResult. All three values
                // of every group are parsed before the first request, so a bad value in any of
                // them ends the load.
                DateTime fechaJornada2 = DateTime.ParseExact(Settings.fechaJornada2, formato, culture);
                DateTime fechaJornada2Fq = DateTime.ParseExact(Settings.fechaJornada2FQ, formato, culture);
                DateTime fechaJornada2R = DateTime.ParseExact(Settings.fechaJornada2R, formato, culture);

                // Matchdays 3 through 15 follow the same layout. Later, each fechaJornadaNR is
                // compared against the current-time snapshot to decide whether that matchday's
                // results are loaded.
                DateTime fechaJornada3 = DateTime.ParseExact(Settings.fechaJornada3, formato, culture);
                DateTime fechaJornada3Fq = DateTime.ParseExact(Settings.fechaJornada3FQ, formato, culture);
                DateTime fechaJornada3R = DateTime.ParseExact(Settings.fechaJornada3R, formato, culture);

                DateTime fechaJornada4 = DateTime.ParseExact(Settings.fechaJornada4, formato, culture);
                DateTime fechaJornada4Fq = DateTime.ParseExact(Settings.fechaJornada4FQ, formato, culture);
                DateTime fechaJornada4R = DateTime.ParseExact(Settings.fechaJornada4R, formato, culture);

                DateTime fechaJornada5 = DateTime.ParseExact(Settings.fechaJornada5, formato, culture);
                DateTime fechaJornada5Fq = DateTime.ParseExact(Settings.fechaJornada5FQ, formato, culture);
                DateTime fechaJornada5R = DateTime.ParseExact(Settings.fechaJornada5R, formato, culture);

                DateTime fechaJornada6 = DateTime.ParseExact(Settings.fechaJornada6, formato, culture);
                DateTime fechaJornada6Fq = DateTime.ParseExact(Settings.fechaJornada6FQ, formato, culture);
                DateTime fechaJornada6R = DateTime.ParseExact(Settings.fechaJornada6R, formato, culture);

                DateTime fechaJornada7 = DateTime.ParseExact(Settings.fechaJornada7, formato, culture);
                DateTime fechaJornada7Fq = DateTime.ParseExact(Settings.fechaJornada7FQ, formato, culture);
                DateTime fechaJornada7R = DateTime.ParseExact(Settings.fechaJornada7R, formato, culture);

                DateTime fechaJornada8 = DateTime.ParseExact(Settings.fechaJornada8, formato, culture);
                DateTime fechaJornada8Fq = DateTime.ParseExact(Settings.fechaJornada8FQ, formato, culture);
                DateTime fechaJornada8R = DateTime.ParseExact(Settings.fechaJornada8R, formato, culture);

                DateTime fechaJornada9 = DateTime.ParseExact(Settings.fechaJornada9, formato, culture);
                DateTime fechaJornada9Fq = DateTime.ParseExact(Settings.fechaJornada9FQ, formato, culture);
                DateTime fechaJornada9R = DateTime.ParseExact(Settings.fechaJornada9R, formato, culture);

                // From matchday 10 the Settings names gain a second digit, but the scheme is
                // unchanged: fechaJornada10R pairs with jornada10_1_loadResult.
                DateTime fechaJornada10 = DateTime.ParseExact(Settings.fechaJornada10, formato, culture);
                DateTime fechaJornada10Fq = DateTime.ParseExact(Settings.fechaJornada10FQ, formato, culture);
                DateTime fechaJornada10R = DateTime.ParseExact(Settings.fechaJornada10R, formato, culture);

                DateTime fechaJornada11 = DateTime.ParseExact(Settings.fechaJornada11, formato, culture);
                DateTime fechaJornada11Fq = DateTime.ParseExact(Settings.fechaJornada11FQ, formato, culture);
                DateTime fechaJornada11R = DateTime.ParseExact(Settings.fechaJornada11R, formato, culture);

                DateTime fechaJornada12 = DateTime.ParseExact(Settings.fechaJornada12, formato, culture);
                DateTime fechaJornada12Fq = DateTime.ParseExact(Settings.fechaJornada12FQ, formato, culture);
                DateTime fechaJornada12R = DateTime.ParseExact(Settings.fechaJornada12R, formato, culture);

                DateTime fechaJornada13 = DateTime.ParseExact(Settings.fechaJornada13, formato, culture);
                DateTime fechaJornada13Fq = DateTime.ParseExact(Settings.fechaJornada13FQ, formato, culture);
                DateTime fechaJornada13R = DateTime.ParseExact(Settings.fechaJornada13R, formato, culture);

                DateTime fechaJornada14 = DateTime.ParseExact(Settings.fechaJornada14, formato, culture);
                DateTime fechaJornada14Fq = DateTime.ParseExact(Settings.fechaJornada14FQ, formato, culture);
                DateTime fechaJornada14R = DateTime.ParseExact(Settings.fechaJornada14R, formato, culture);

                // Last group with a matching section in the loop; the loop handles flags jornada1
                // through jornada15 only.
                DateTime fechaJornada15 = DateTime.ParseExact(Settings.fechaJornada15, formato, culture);
                DateTime fechaJornada15Fq = DateTime.ParseExact(Settings.fechaJornada15FQ, formato, culture);
                DateTime fechaJornada15R = DateTime.ParseExact(Settings.fechaJornada15R, formato, culture);

                // Timestamps for matchdays 18, 19 and 20 are parsed too. Their Settings values
                // must therefore be present and well formed for the load to proceed, even though
                // the loop has no sections for them. No groups exist for 16 or 17.
                DateTime fechaJornada18 = DateTime.ParseExact(Settings.fechaJornada18, formato, culture);
                DateTime fechaJornada18Fq = DateTime.ParseExact(Settings.fechaJornada18FQ, formato, culture);
                DateTime fechaJornada18R = DateTime.ParseExact(Settings.fechaJornada18R, formato, culture);

                DateTime fechaJornada19 = DateTime.ParseExact(Settings.fechaJornada19, formato, culture);
                DateTime fechaJornada19Fq = DateTime.ParseExact(Settings.fechaJornada19FQ, formato, culture);
                DateTime fechaJornada19R = DateTime.ParseExact(Settings.fechaJornada19R, formato, culture);

                DateTime fechaJornada20 = DateTime.ParseExact(Settings.fechaJornada20, formato, culture);
                DateTime fechaJornada20Fq = DateTime.ParseExact(Settings.fechaJornada20FQ, formato, culture);
                DateTime fechaJornada20R = DateTime.ParseExact(Settings.fechaJornada20R, formato, culture);

                // Every request in this method goes to this one endpoint. The server tells the
                // calls apart by a form field whose key and value are both the action name:
                // loadJornadasMatches, loadJornadasInvitado or existPoolsInvitado. The Uri
                // constructor throws if Settings.GROUP is not an absolute URI, and the catch
                // handles that.
                var uri = new Uri(Settings.GROUP);
                var json = new Uri(Settings.GROUP);

                // JORNADAS Y MATCHS
                var contentJorandasMatches = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("loadJornadasMatches", "loadJornadasMatches")
                });
            // First request: the form carries only the loadJornadasMatches action, with no user,
            // room or matchday fields, so the reply is the fixture list regardless of which guest
            // is viewing. A non-success status code does not throw here; its body goes straight to
            // the deserializer.
            var responseMatches = await clientLoadMatches.PostAsync(uri, contentJorandasMatches);
            // With HttpClient's default completion option, PostAsync finishes only after the
            // response body is buffered. The blocking .Result therefore reads content already in
            // memory.
            var contentResponseJornadasMatches = responseMatches.Content.ReadAsStringAsync().Result;
                // Kept in the loadJornadasMatches field; its partidos list drives the inner loop.
                // If the reply decodes to null, for example a JSON null, the inner foreach throws
                // and the catch ends the load.
                loadJornadasMatches = JsonConvert.DeserializeObject<LoadJornadasMatches>(contentResponseJornadasMatches);

            // JORNADAS INVITADO
            var contentExistPoolInvitado = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("loadJornadasInvitado", "loadJornadasInvitado"),
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString())
            });
                // Second request: sends the guest, room and pool-creator identifiers so the server
                // can answer which matchdays this guest belongs to. The three values are sent
                // through ToString, so the server receives their default text form.
                var responsePools = await clientLoadPools.PostAsync(uri, contentExistPoolInvitado);
                // Same buffering as the first request: the body is already read, so .Result does
                // not wait on the network.
                var contentResponseStatus = responsePools.Content.ReadAsStringAsync().Result;
                // loadJornadasStatus.jornadas drives the outer loop. Each record carries flags
                // jornada1 to jornada15, and a value of 1 marks a matchday the guest takes part
                // in; any other value hides that matchday.
                loadJornadasStatus = JsonConvert.DeserializeObject<LoadJornadasStatus>(contentResponseStatus);

            // Outer loop over participation records, inner loop over every fixture, so the body
            // runs records × fixtures times. With one record and 135 fixtures that is 135 passes,
            // each testing all fifteen flags. The once-only blocks keep the network calls from
            // repeating across passes, and repeated fixture copies overwrite the same controls
            // with the same values. With no records or no fixtures, nothing is shown.
            foreach (var jornadas in loadJornadasStatus.jornadas)
                {
                // Fixtures are tied to screen rows only by idPartido: matchday N, row k uses id
                // N*10 + k, with k from 1 to 9. For example, id 47 fills row 7 of matchday 4, and
                // id 123 fills row 3 of matchday 12. Ids outside these ranges, or ending in 0,
                // fill nothing.
                foreach (var partidos in loadJornadasMatches.partidos)
                {
                    // Everything for matchday 1 sits under this flag. A fixture in the 11–19 range
                    // is shown only when some record flags matchday 1.
                    if (jornadas.jornada1 == 1)
                    {
                        // Once-only guard: the section's own visibility records that matchday 1's
                        // setup has run. Visibility is set before the awaited request, so every
                        // later pass of either loop skips the block. A section that starts out
                        // visible would never get this setup.
                        if (!slJornada1.IsVisible)
                        {
                            slJornada1.IsVisible = true;
                            // Fixed announcement text, not built from fechaJornada0R. Changing a
                            // result time in Settings leaves this message as it is, so the two are
                            // kept in step by hand. The "\n" puts the title and the message on
                            // separate lines.
                            lbResultJ1.Text = "Resultado \n El resultado en 24 de Julio, lunes. ¡Suerte!";

                            // existPoolsInvitado check for matchday 1: the same guest, room and
                            // creator identifiers as the status request, plus idJornada "1". The
                            // idJornada value is the only field that differs between the fifteen
                            // matchday blocks.
                            var contentExistPoolInvitado1 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "1"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            // Awaited inside the loop, so the per-matchday checks run one after
                            // another in the order the flags are tested, never in parallel.
                            var responseExistPoolInvitado1 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado1);
                            var responseContentExist1 = responseExistPoolInvitado1.Content.ReadAsStringAsync().Result;

                            // The reply body is parsed as a 16-bit integer. "1" runs jornada1_1,
                            // and any other number skips it. Text that is not a number throws
                            // FormatException, a value beyond Int16 range throws
                            // OverflowException, and either one ends the whole load.
                            if (Convert.ToInt16(responseContentExist1) == 1)
                            {
                                // Because it sits inside the guard, this runs at most once per
                                // call of LoadJornadasData.
                                jornada1_1();
                            }

                            // Independent of the check above: results load whenever matchday 1's
                            // result time is strictly earlier than the snapshot, even if the
                            // server answered 0. Worked case: with fechaJornada0R at 12:00:00 and
                            // the snapshot also at 12:00:00 the call is skipped; at 12:00:01 it
                            // runs.
                            if (fechaJornada0R < fechaJornada1)
                            {
                                // Like jornada1_1, this runs at most once per load because of the
                                // guard around it.
                                jornada1_1_loadResult();
                            }
                        }

                        // Row 1 of matchday 1: 11 - 1*10 = 1. The four assignments copy the home
                        // flag, home name, away name and away flag into that row's controls.
                        if (partidos.idPartido == 11)
                        {
                            // ToString on a null LocalImagen throws, which ends the load at this
                            // row; otherwise the image text goes to the control's Source.
                            ivL1J1.Source = partidos.LocalImagen.ToString();
                            // Names are assigned as they come; a null name leaves the label blank
                            // instead of throwing.
                            lbL1J1.Text = partidos.Local;
                            lbV1J1.Text = partidos.Visitante;
                            ivV1J1.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 12)
                        {
                            ivL2J1.Source = partidos.LocalImagen.ToString();
                            lbL2J1.Text = partidos.Local;
                            lbV2J1.Text = partidos.Visitante;
                            ivV2J1.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 13)
                        {
                            ivL3J1.Source = partidos.LocalImagen.ToString();
                            lbL3J1.Text = partidos.Local;
                            lbV3J1.Text = partidos.Visitante;
                            ivV3J1.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 14)
                        {
                            ivL4J1.Source = partidos.LocalImagen.ToString();
                            lbL4J1.Text = partidos.Local;
                            lbV4J1.Text = partidos.Visitante;
                            ivV4J1.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 15)
                        {
                            ivL5J1.Source = partidos.LocalImagen.ToString();
                            lbL5J1.Text = partidos.Local;
                            lbV5J1.Text = partidos.Visitante;
                            ivV5J1.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 16)
                        {
                            ivL6J1.Source = partidos.LocalImagen.ToString();
                            lbL6J1.Text = partidos.Local;
                            lbV6J1.Text = partidos.Visitante;
                            ivV6J1.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 17)
                        {
                            ivL7J1.Source = partidos.LocalImagen.ToString();
                            lbL7J1.Text = partidos.Local;
                            lbV7J1.Text = partidos.Visitante;
                            ivV7J1.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 18)
                        {
                            ivL8J1.Source = partidos.LocalImagen.ToString();
                            lbL8J1.Text = partidos.Local;
                            lbV8J1.Text = partidos.Visitante;
                            ivV8J1.Source = partidos.VisitanteImagen.ToString();
                        }
                        // Row 9 is the last slot; a matchday's fixtures can fill at most nine
                        // rows, since id 20 would belong to no slot.
                        if (partidos.idPartido == 19)
                        {
                            ivL9J1.Source = partidos.LocalImagen.ToString();
                            lbL9J1.Text = partidos.Local;
                            lbV9J1.Text = partidos.Visitante;
                            ivV9J1.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 2 repeats matchday 1's steps with its own controls (suffix J2),
                    // idJornada "2", result time fechaJornada2R and fixtures 21–29.
                    if (jornadas.jornada2 == 1)
                    {
                        if (!slJornada2.IsVisible)
                        {
                            // Revealing the section first is what makes the block run only once,
                            // even though several awaits follow inside it.
                            slJornada2.IsVisible = true;
                            lbResultJ2.Text = "Resultado \n El resultado en 31 de Julio, lunes. ¡Suerte!";

                            var contentExistPoolInvitado2 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "2"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            // Runs only after matchday 1's block, if any, has finished its own
                            // awaits, because the flags are tested in sequence within each pass.
                            var responseExistPoolInvitado2 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado2);
                            var responseContentExist2 = responseExistPoolInvitado2.Content.ReadAsStringAsync().Result;

                            // Same rule as matchday 1: only a numeric reply of 1 calls jornada2_1,
                            // and a non-numeric reply ends the whole load, leaving later sections
                            // hidden.
                            if (Convert.ToInt16(responseContentExist2) == 1)
                            {
                                jornada2_1();
                            }

                            // From here each block compares its own like-numbered fechaJornadaNR;
                            // only matchday 1 uses a differently named variable, fechaJornada0R.
                            if (fechaJornada2R < fechaJornada1)
                            {
                                jornada2_1_loadResult();
                            }
                        }

                        // Id 21 gives row 21 - 2*10 = 1 of matchday 2.
                        if (partidos.idPartido == 21)
                        {
                            ivL1J2.Source = partidos.LocalImagen.ToString();
                            lbL1J2.Text = partidos.Local;
                            lbV1J2.Text = partidos.Visitante;
                            ivV1J2.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 22)
                        {
                            ivL2J2.Source = partidos.LocalImagen.ToString();
                            lbL2J2.Text = partidos.Local;
                            lbV2J2.Text = partidos.Visitante;
                            ivV2J2.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 23)
                        {
                            ivL3J2.Source = partidos.LocalImagen.ToString();
                            lbL3J2.Text = partidos.Local;
                            lbV3J2.Text = partidos.Visitante;
                            ivV3J2.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 24)
                        {
                            ivL4J2.Source = partidos.LocalImagen.ToString();
                            lbL4J2.Text = partidos.Local;
                            lbV4J2.Text = partidos.Visitante;
                            ivV4J2.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 25)
                        {
                            ivL5J2.Source = partidos.LocalImagen.ToString();
                            lbL5J2.Text = partidos.Local;
                            lbV5J2.Text = partidos.Visitante;
                            ivV5J2.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 26)
                        {
                            ivL6J2.Source = partidos.LocalImagen.ToString();
                            lbL6J2.Text = partidos.Local;
                            lbV6J2.Text = partidos.Visitante;
                            ivV6J2.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 27)
                        {
                            ivL7J2.Source = partidos.LocalImagen.ToString();
                            lbL7J2.Text = partidos.Local;
                            lbV7J2.Text = partidos.Visitante;
                            ivV7J2.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 28)
                        {
                            ivL8J2.Source = partidos.LocalImagen.ToString();
                            lbL8J2.Text = partidos.Local;
                            lbV8J2.Text = partidos.Visitante;
                            ivV8J2.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 29)
                        {
                            ivL9J2.Source = partidos.LocalImagen.ToString();
                            lbL9J2.Text = partidos.Local;
                            lbV9J2.Text = partidos.Visitante;
                            ivV9J2.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 3: controls suffixed J3, idJornada "3", result time fechaJornada3R,
                    // fixtures 31–39.
                    if (jornadas.jornada3 == 1)
                    {
                        if (!slJornada3.IsVisible)
                        {
                            slJornada3.IsVisible = true;
                            lbResultJ3.Text = "Resultado \n El resultado en 7 de Agosto, lunes. ¡Suerte!";

                            var contentExistPoolInvitado3 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "3"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            var responseExistPoolInvitado3 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado3);
                            var responseContentExist3 = responseExistPoolInvitado3.Content.ReadAsStringAsync().Result;

                            // jornada3_1 is skipped on any number other than 1, but the result
                            // check below still runs on its own condition.
                            if (Convert.ToInt16(responseContentExist3) == 1)
                            {
                                jornada3_1();
                            }

                            // Strictly earlier: a result time equal to the snapshot to the second
                            // does not yet load results.
                            if (fechaJornada3R < fechaJornada1)
                            {
                                jornada3_1_loadResult();
                            }
                        }

                        // Id 31 gives row 1 of matchday 3; id 39 gives row 9.
                        if (partidos.idPartido == 31)
                        {
                            ivL1J3.Source = partidos.LocalImagen.ToString();
                            lbL1J3.Text = partidos.Local;
                            lbV1J3.Text = partidos.Visitante;
                            ivV1J3.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 32)
                        {
                            ivL2J3.Source = partidos.LocalImagen.ToString();
                            lbL2J3.Text = partidos.Local;
                            lbV2J3.Text = partidos.Visitante;
                            ivV2J3.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 33)
                        {
                            ivL3J3.Source = partidos.LocalImagen.ToString();
                            lbL3J3.Text = partidos.Local;
                            lbV3J3.Text = partidos.Visitante;
                            ivV3J3.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 34)
                        {
                            ivL4J3.Source = partidos.LocalImagen.ToString();
                            lbL4J3.Text = partidos.Local;
                            lbV4J3.Text = partidos.Visitante;
                            ivV4J3.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 35)
                        {
                            ivL5J3.Source = partidos.LocalImagen.ToString();
                            lbL5J3.Text = partidos.Local;
                            lbV5J3.Text = partidos.Visitante;
                            ivV5J3.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 36)
                        {
                            ivL6J3.Source = partidos.LocalImagen.ToString();
                            lbL6J3.Text = partidos.Local;
                            lbV6J3.Text = partidos.Visitante;
                            ivV6J3.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 37)
                        {
                            ivL7J3.Source = partidos.LocalImagen.ToString();
                            lbL7J3.Text = partidos.Local;
                            lbV7J3.Text = partidos.Visitante;
                            ivV7J3.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 38)
                        {
                            ivL8J3.Source = partidos.LocalImagen.ToString();
                            lbL8J3.Text = partidos.Local;
                            lbV8J3.Text = partidos.Visitante;
                            ivV8J3.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 39)
                        {
                            ivL9J3.Source = partidos.LocalImagen.ToString();
                            lbL9J3.Text = partidos.Local;
                            lbV9J3.Text = partidos.Visitante;
                            ivV9J3.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 4: controls suffixed J4, idJornada "4", result time fechaJornada4R,
                    // fixtures 41–49.
                    if (jornadas.jornada4 == 1)
                    {
                        if (!slJornada4.IsVisible)
                        {
                            slJornada4.IsVisible = true;
                            lbResultJ4.Text = "Resultado \n El resultado en 14 de Agosto, lunes. ¡Suerte!";

                            var contentExistPoolInvitado4 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "4"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            // The fixture loop is paused at this await, so row controls for
                            // matchday 4 are filled only after this check and any result load
                            // start.
                            var responseExistPoolInvitado4 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado4);
                            var responseContentExist4 = responseExistPoolInvitado4.Content.ReadAsStringAsync().Result;

                            if (Convert.ToInt16(responseContentExist4) == 1)
                            {
                                jornada4_1();
                            }

                            // Uses the snapshot taken before any request, so a result time reached
                            // during the network calls is not counted.
                            if (fechaJornada4R < fechaJornada1)
                            {
                                jornada4_1_loadResult();
                            }
                        }

                        // Row index = idPartido - 40 here: id 44 fills row 4 (ivL4J4, lbL4J4,
                        // lbV4J4, ivV4J4).
                        if (partidos.idPartido == 41)
                        {
                            ivL1J4.Source = partidos.LocalImagen.ToString();
                            lbL1J4.Text = partidos.Local;
                            lbV1J4.Text = partidos.Visitante;
                            ivV1J4.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 42)
                        {
                            ivL2J4.Source = partidos.LocalImagen.ToString();
                            lbL2J4.Text = partidos.Local;
                            lbV2J4.Text = partidos.Visitante;
                            ivV2J4.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 43)
                        {
                            ivL3J4.Source = partidos.LocalImagen.ToString();
                            lbL3J4.Text = partidos.Local;
                            lbV3J4.Text = partidos.Visitante;
                            ivV3J4.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 44)
                        {
                            ivL4J4.Source = partidos.LocalImagen.ToString();
                            lbL4J4.Text = partidos.Local;
                            lbV4J4.Text = partidos.Visitante;
                            ivV4J4.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 45)
                        {
                            ivL5J4.Source = partidos.LocalImagen.ToString();
                            lbL5J4.Text = partidos.Local;
                            lbV5J4.Text = partidos.Visitante;
                            ivV5J4.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 46)
                        {
                            ivL6J4.Source = partidos.LocalImagen.ToString();
                            lbL6J4.Text = partidos.Local;
                            lbV6J4.Text = partidos.Visitante;
                            ivV6J4.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 47)
                        {
                            ivL7J4.Source = partidos.LocalImagen.ToString();
                            lbL7J4.Text = partidos.Local;
                            lbV7J4.Text = partidos.Visitante;
                            ivV7J4.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 48)
                        {
                            ivL8J4.Source = partidos.LocalImagen.ToString();
                            lbL8J4.Text = partidos.Local;
                            lbV8J4.Text = partidos.Visitante;
                            ivV8J4.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 49)
                        {
                            ivL9J4.Source = partidos.LocalImagen.ToString();
                            lbL9J4.Text = partidos.Local;
                            lbV9J4.Text = partidos.Visitante;
                            ivV9J4.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 5: controls suffixed J5, idJornada "5", result time fechaJornada5R,
                    // fixtures 51–59.
                    if (jornadas.jornada5 == 1)
                    {
                        if (!slJornada5.IsVisible)
                        {
                            slJornada5.IsVisible = true;
                            lbResultJ5.Text = "Resultado \n El resultado en 21 de Agosto, lunes. ¡Suerte!";

                            var contentExistPoolInvitado5 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "5"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            // One request per flagged matchday per load: a guest flagged for five
                            // matchdays causes five existPoolsInvitado posts after the two initial
                            // requests.
                            var responseExistPoolInvitado5 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado5);
                            var responseContentExist5 = responseExistPoolInvitado5.Content.ReadAsStringAsync().Result;

                            if (Convert.ToInt16(responseContentExist5) == 1)
                            {
                                jornada5_1();
                            }

                            // With fechaJornada5R in the past this runs on every load, so the
                            // results are requested each time the page loads, not just once.
                            if (fechaJornada5R < fechaJornada1)
                            {
                                jornada5_1_loadResult();
                            }
                        }

                        if (partidos.idPartido == 51)
                        {
                            ivL1J5.Source = partidos.LocalImagen.ToString();
                            lbL1J5.Text = partidos.Local;
                            lbV1J5.Text = partidos.Visitante;
                            ivV1J5.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 52)
                        {
                            ivL2J5.Source = partidos.LocalImagen.ToString();
                            lbL2J5.Text = partidos.Local;
                            lbV2J5.Text = partidos.Visitante;
                            ivV2J5.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 53)
                        {
                            ivL3J5.Source = partidos.LocalImagen.ToString();
                            lbL3J5.Text = partidos.Local;
                            lbV3J5.Text = partidos.Visitante;
                            ivV3J5.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 54)
                        {
                            ivL4J5.Source = partidos.LocalImagen.ToString();
                            lbL4J5.Text = partidos.Local;
                            lbV4J5.Text = partidos.Visitante;
                            ivV4J5.Source = partidos.VisitanteImagen.ToString();
                        }
                        // Id 55 lands in the fifth row of matchday 5: 55 - 5*10 = 5.
                        if (partidos.idPartido == 55)
                        {
                            ivL5J5.Source = partidos.LocalImagen.ToString();
                            lbL5J5.Text = partidos.Local;
                            lbV5J5.Text = partidos.Visitante;
                            ivV5J5.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 56)
                        {
                            ivL6J5.Source = partidos.LocalImagen.ToString();
                            lbL6J5.Text = partidos.Local;
                            lbV6J5.Text = partidos.Visitante;
                            ivV6J5.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 57)
                        {
                            ivL7J5.Source = partidos.LocalImagen.ToString();
                            lbL7J5.Text = partidos.Local;
                            lbV7J5.Text = partidos.Visitante;
                            ivV7J5.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 58)
                        {
                            ivL8J5.Source = partidos.LocalImagen.ToString();
                            lbL8J5.Text = partidos.Local;
                            lbV8J5.Text = partidos.Visitante;
                            ivV8J5.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 59)
                        {
                            ivL9J5.Source = partidos.LocalImagen.ToString();
                            lbL9J5.Text = partidos.Local;
                            lbV9J5.Text = partidos.Visitante;
                            ivV9J5.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 6: controls suffixed J6, idJornada "6", result time fechaJornada6R,
                    // fixtures 61–69.
                    if (jornadas.jornada6 == 1)
                    {
                        if (!slJornada6.IsVisible)
                        {
                            slJornada6.IsVisible = true;
                            // Its message differs in wording from the neighbouring matchdays, but
                            // it is still fixed text, unrelated to fechaJornada6R.
                            lbResultJ6.Text = "Resultado \n El resultado en 24 de Agosto, jueves. ¡Suerte!";

                            var contentExistPoolInvitado6 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "6"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            var responseExistPoolInvitado6 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado6);
                            var responseContentExist6 = responseExistPoolInvitado6.Content.ReadAsStringAsync().Result;

                            // A reply such as "1" followed by a line break still parses, since
                            // surrounding whitespace is allowed; "yes" or an HTML error page
                            // throws and ends the load.
                            if (Convert.ToInt16(responseContentExist6) == 1)
                            {
                                jornada6_1();
                            }

                            // Result loading for matchday 6 also depends on the matchday 6 flag
                            // being 1, since the whole block sits under that test.
                            if (fechaJornada6R < fechaJornada1)
                            {
                                jornada6_1_loadResult();
                            }
                        }

                        if (partidos.idPartido == 61)
                        {
                            ivL1J6.Source = partidos.LocalImagen.ToString();
                            lbL1J6.Text = partidos.Local;
                            lbV1J6.Text = partidos.Visitante;
                            ivV1J6.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 62)
                        {
                            ivL2J6.Source = partidos.LocalImagen.ToString();
                            lbL2J6.Text = partidos.Local;
                            lbV2J6.Text = partidos.Visitante;
                            ivV2J6.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 63)
                        {
                            ivL3J6.Source = partidos.LocalImagen.ToString();
                            lbL3J6.Text = partidos.Local;
                            lbV3J6.Text = partidos.Visitante;
                            ivV3J6.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 64)
                        {
                            ivL4J6.Source = partidos.LocalImagen.ToString();
                            lbL4J6.Text = partidos.Local;
                            lbV4J6.Text = partidos.Visitante;
                            ivV4J6.Source = partidos.VisitanteImagen.ToString();
                        }
                        // Id 65 gives row 5 of matchday 6.
                        if (partidos.idPartido == 65)
                        {
                            ivL5J6.Source = partidos.LocalImagen.ToString();
                            lbL5J6.Text = partidos.Local;
                            lbV5J6.Text = partidos.Visitante;
                            ivV5J6.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 66)
                        {
                            ivL6J6.Source = partidos.LocalImagen.ToString();
                            lbL6J6.Text = partidos.Local;
                            lbV6J6.Text = partidos.Visitante;
                            ivV6J6.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 67)
                        {
                            ivL7J6.Source = partidos.LocalImagen.ToString();
                            lbL7J6.Text = partidos.Local;
                            lbV7J6.Text = partidos.Visitante;
                            ivV7J6.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 68)
                        {
                            ivL8J6.Source = partidos.LocalImagen.ToString();
                            lbL8J6.Text = partidos.Local;
                            lbV8J6.Text = partidos.Visitante;
                            ivV8J6.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 69)
                        {
                            ivL9J6.Source = partidos.LocalImagen.ToString();
                            lbL9J6.Text = partidos.Local;
                            lbV9J6.Text = partidos.Visitante;
                            ivV9J6.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 7: controls suffixed J7, idJornada "7", result time fechaJornada7R,
                    // fixtures 71–79.
                    if (jornadas.jornada7 == 1)
                    {
                        if (!slJornada7.IsVisible)
                        {
                            slJornada7.IsVisible = true;
                            lbResultJ7.Text = "Resultado \n El resultado en 28 de Agosto, lunes. ¡Suerte!";

                            var contentExistPoolInvitado7 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "7"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            // The same client field and the same endpoint serve every matchday
                            // check; only the form content changes.
                            var responseExistPoolInvitado7 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado7);
                            var responseContentExist7 = responseExistPoolInvitado7.Content.ReadAsStringAsync().Result;

                            if (Convert.ToInt16(responseContentExist7) == 1)
                            {
                                jornada7_1();
                            }

                            // A flagged matchday whose result time is still ahead shows its teams
                            // and, when the server answers 1, runs jornada7_1, but does not load
                            // results.
                            if (fechaJornada7R < fechaJornada1)
                            {
                                jornada7_1_loadResult();
                            }
                        }

                        if (partidos.idPartido == 71)
                        {
                            ivL1J7.Source = partidos.LocalImagen.ToString();
                            lbL1J7.Text = partidos.Local;
                            lbV1J7.Text = partidos.Visitante;
                            ivV1J7.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 72)
                        {
                            ivL2J7.Source = partidos.LocalImagen.ToString();
                            lbL2J7.Text = partidos.Local;
                            lbV2J7.Text = partidos.Visitante;
                            ivV2J7.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 73)
                        {
                            ivL3J7.Source = partidos.LocalImagen.ToString();
                            lbL3J7.Text = partidos.Local;
                            lbV3J7.Text = partidos.Visitante;
                            ivV3J7.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 74)
                        {
                            ivL4J7.Source = partidos.LocalImagen.ToString();
                            lbL4J7.Text = partidos.Local;
                            lbV4J7.Text = partidos.Visitante;
                            ivV4J7.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 75)
                        {
                            ivL5J7.Source = partidos.LocalImagen.ToString();
                            lbL5J7.Text = partidos.Local;
                            lbV5J7.Text = partidos.Visitante;
                            ivV5J7.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 76)
                        {
                            ivL6J7.Source = partidos.LocalImagen.ToString();
                            lbL6J7.Text = partidos.Local;
                            lbV6J7.Text = partidos.Visitante;
                            ivV6J7.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 77)
                        {
                            ivL7J7.Source = partidos.LocalImagen.ToString();
                            lbL7J7.Text = partidos.Local;
                            lbV7J7.Text = partidos.Visitante;
                            ivV7J7.Source = partidos.VisitanteImagen.ToString();
                        }
                        // Id 78 gives row 8 of matchday 7.
                        if (partidos.idPartido == 78)
                        {
                            ivL8J7.Source = partidos.LocalImagen.ToString();
                            lbL8J7.Text = partidos.Local;
                            lbV8J7.Text = partidos.Visitante;
                            ivV8J7.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 79)
                        {
                            ivL9J7.Source = partidos.LocalImagen.ToString();
                            lbL9J7.Text = partidos.Local;
                            lbV9J7.Text = partidos.Visitante;
                            ivV9J7.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 8: controls suffixed J8, idJornada "8", result time fechaJornada8R,
                    // fixtures 81–89.
                    if (jornadas.jornada8 == 1)
                    {
                        if (!slJornada8.IsVisible)
                        {
                            slJornada8.IsVisible = true;
                            lbResultJ8.Text = "Resultado \n El resultado en 11 de Septiembre, lunes. ¡Suerte!";

                            var contentExistPoolInvitado8 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "8"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            var responseExistPoolInvitado8 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado8);
                            var responseContentExist8 = responseExistPoolInvitado8.Content.ReadAsStringAsync().Result;

                            // Because this block runs at most once per load, a reply that changes
                            // between loads is only seen the next time the method runs.
                            if (Convert.ToInt16(responseContentExist8) == 1)
                            {
                                jornada8_1();
                            }

                            // Matchday 8's result time comes from Settings.fechaJornada8R, parsed
                            // near the top; a bad value there would have ended the load before any
                            // section appeared.
                            if (fechaJornada8R < fechaJornada1)
                            {
                                jornada8_1_loadResult();
                            }
                        }

                        // Id 81 gives row 1 of matchday 8.
                        if (partidos.idPartido == 81)
                        {
                            ivL1J8.Source = partidos.LocalImagen.ToString();
                            lbL1J8.Text = partidos.Local;
                            lbV1J8.Text = partidos.Visitante;
                            ivV1J8.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 82)
                        {
                            ivL2J8.Source = partidos.LocalImagen.ToString();
                            lbL2J8.Text = partidos.Local;
                            lbV2J8.Text = partidos.Visitante;
                            ivV2J8.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 83)
                        {
                            ivL3J8.Source = partidos.LocalImagen.ToString();
                            lbL3J8.Text = partidos.Local;
                            lbV3J8.Text = partidos.Visitante;
                            ivV3J8.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 84)
                        {
                            ivL4J8.Source = partidos.LocalImagen.ToString();
                            lbL4J8.Text = partidos.Local;
                            lbV4J8.Text = partidos.Visitante;
                            ivV4J8.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 85)
                        {
                            ivL5J8.Source = partidos.LocalImagen.ToString();
                            lbL5J8.Text = partidos.Local;
                            lbV5J8.Text = partidos.Visitante;
                            ivV5J8.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 86)
                        {
                            ivL6J8.Source = partidos.LocalImagen.ToString();
                            lbL6J8.Text = partidos.Local;
                            lbV6J8.Text = partidos.Visitante;
                            ivV6J8.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 87)
                        {
                            ivL7J8.Source = partidos.LocalImagen.ToString();
                            lbL7J8.Text = partidos.Local;
                            lbV7J8.Text = partidos.Visitante;
                            ivV7J8.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 88)
                        {
                            ivL8J8.Source = partidos.LocalImagen.ToString();
                            lbL8J8.Text = partidos.Local;
                            lbV8J8.Text = partidos.Visitante;
                            ivV8J8.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 89)
                        {
                            ivL9J8.Source = partidos.LocalImagen.ToString();
                            lbL9J8.Text = partidos.Local;
                            lbV9J8.Text = partidos.Visitante;
                            ivV9J8.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 9: controls suffixed J9, idJornada "9", result time fechaJornada9R,
                    // fixtures 91–99, the last two-digit range.
                    if (jornadas.jornada9 == 1)
                    {
                        if (!slJornada9.IsVisible)
                        {
                            slJornada9.IsVisible = true;
                            lbResultJ9.Text = "Resultado \n El resultado en 18 de Septiembre, lunes. ¡Suerte!";

                            var contentExistPoolInvitado9 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "9"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            var responseExistPoolInvitado9 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado9);
                            var responseContentExist9 = responseExistPoolInvitado9.Content.ReadAsStringAsync().Result;

                            // Same parse rule: a reply of 1 calls jornada9_1, and 0 or any other
                            // number skips it silently.
                            if (Convert.ToInt16(responseContentExist9) == 1)
                            {
                                jornada9_1();
                            }

                            // Compared by ticks only; the timestamps carry no time zone, so both
                            // are read on the device's local clock.
                            if (fechaJornada9R < fechaJornada1)
                            {
                                jornada9_1_loadResult();
                            }
                        }

                        if (partidos.idPartido == 91)
                        {
                            ivL1J9.Source = partidos.LocalImagen.ToString();
                            lbL1J9.Text = partidos.Local;
                            lbV1J9.Text = partidos.Visitante;
                            ivV1J9.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 92)
                        {
                            ivL2J9.Source = partidos.LocalImagen.ToString();
                            lbL2J9.Text = partidos.Local;
                            lbV2J9.Text = partidos.Visitante;
                            ivV2J9.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 93)
                        {
                            ivL3J9.Source = partidos.LocalImagen.ToString();
                            lbL3J9.Text = partidos.Local;
                            lbV3J9.Text = partidos.Visitante;
                            ivV3J9.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 94)
                        {
                            ivL4J9.Source = partidos.LocalImagen.ToString();
                            lbL4J9.Text = partidos.Local;
                            lbV4J9.Text = partidos.Visitante;
                            ivV4J9.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 95)
                        {
                            ivL5J9.Source = partidos.LocalImagen.ToString();
                            lbL5J9.Text = partidos.Local;
                            lbV5J9.Text = partidos.Visitante;
                            ivV5J9.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 96)
                        {
                            ivL6J9.Source = partidos.LocalImagen.ToString();
                            lbL6J9.Text = partidos.Local;
                            lbV6J9.Text = partidos.Visitante;
                            ivV6J9.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 97)
                        {
                            ivL7J9.Source = partidos.LocalImagen.ToString();
                            lbL7J9.Text = partidos.Local;
                            lbV7J9.Text = partidos.Visitante;
                            ivV7J9.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 98)
                        {
                            ivL8J9.Source = partidos.LocalImagen.ToString();
                            lbL8J9.Text = partidos.Local;
                            lbV8J9.Text = partidos.Visitante;
                            ivV8J9.Source = partidos.VisitanteImagen.ToString();
                        }
                        // Id 99 gives row 9 of matchday 9 and is the highest two-digit fixture id
                        // that maps to a row.
                        if (partidos.idPartido == 99)
                        {
                            ivL9J9.Source = partidos.LocalImagen.ToString();
                            lbL9J9.Text = partidos.Local;
                            lbV9J9.Text = partidos.Visitante;
                            ivV9J9.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 10 is the first with three-digit fixture ids: 10*10 + k gives
                    // 101–109. Controls are suffixed J10, idJornada "10", result time
                    // fechaJornada10R.
                    if (jornadas.jornada10 == 1)
                    {
                        if (!slJornada10.IsVisible)
                        {
                            slJornada10.IsVisible = true;
                            lbResultJ10.Text = "Resultado \n El resultado en 25 de Septiembre, lunes. ¡Suerte!";

                            // idJornada is sent as the text "10"; the number is written as a
                            // literal in each block, not derived from the flag.
                            var contentExistPoolInvitado10 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "10"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            var responseExistPoolInvitado10 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado10);
                            var responseContentExist10 = responseExistPoolInvitado10.Content.ReadAsStringAsync().Result;

                            if (Convert.ToInt16(responseContentExist10) == 1)
                            {
                                jornada10_1();
                            }

                            // Same strict comparison against the snapshot taken at the start.
                            if (fechaJornada10R < fechaJornada1)
                            {
                                jornada10_1_loadResult();
                            }
                        }

                        // Id 101 gives row 101 - 10*10 = 1 of matchday 10; it does not collide
                        // with matchday 1's id 11.
                        if (partidos.idPartido == 101)
                        {
                            ivL1J10.Source = partidos.LocalImagen.ToString();
                            lbL1J10.Text = partidos.Local;
                            lbV1J10.Text = partidos.Visitante;
                            ivV1J10.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 102)
                        {
                            ivL2J10.Source = partidos.LocalImagen.ToString();
                            lbL2J10.Text = partidos.Local;
                            lbV2J10.Text = partidos.Visitante;
                            ivV2J10.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 103)
                        {
                            ivL3J10.Source = partidos.LocalImagen.ToString();
                            lbL3J10.Text = partidos.Local;
                            lbV3J10.Text = partidos.Visitante;
                            ivV3J10.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 104)
                        {
                            ivL4J10.Source = partidos.LocalImagen.ToString();
                            lbL4J10.Text = partidos.Local;
                            lbV4J10.Text = partidos.Visitante;
                            ivV4J10.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 105)
                        {
                            ivL5J10.Source = partidos.LocalImagen.ToString();
                            lbL5J10.Text = partidos.Local;
                            lbV5J10.Text = partidos.Visitante;
                            ivV5J10.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 106)
                        {
                            ivL6J10.Source = partidos.LocalImagen.ToString();
                            lbL6J10.Text = partidos.Local;
                            lbV6J10.Text = partidos.Visitante;
                            ivV6J10.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 107)
                        {
                            ivL7J10.Source = partidos.LocalImagen.ToString();
                            lbL7J10.Text = partidos.Local;
                            lbV7J10.Text = partidos.Visitante;
                            ivV7J10.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 108)
                        {
                            ivL8J10.Source = partidos.LocalImagen.ToString();
                            lbL8J10.Text = partidos.Local;
                            lbV8J10.Text = partidos.Visitante;
                            ivV8J10.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 109)
                        {
                            ivL9J10.Source = partidos.LocalImagen.ToString();
                            lbL9J10.Text = partidos.Local;
                            lbV9J10.Text = partidos.Visitante;
                            ivV9J10.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 11: controls suffixed J11, idJornada "11", result time
                    // fechaJornada11R, fixtures 111–119.
                    if (jornadas.jornada11 == 1)
                    {
                        if (!slJornada11.IsVisible)
                        {
                            slJornada11.IsVisible = true;
                            lbResultJ11.Text = "Resultado \n El resultado en 28 de Septiembre, jueves. ¡Suerte!";

                            var contentExistPoolInvitado11 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "11"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            var responseExistPoolInvitado11 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado11);
                            var responseContentExist11 = responseExistPoolInvitado11.Content.ReadAsStringAsync().Result;

                            // Same parse rule as the other matchdays; only a numeric 1 calls
                            // jornada11_1.
                            if (Convert.ToInt16(responseContentExist11) == 1)
                            {
                                jornada11_1();
                            }

                            // Like every block, result loading here is gated by the flag, the
                            // once-only guard and the time test together.
                            if (fechaJornada11R < fechaJornada1)
                            {
                                jornada11_1_loadResult();
                            }
                        }

                        // Id 111 is matchday 11, row 1; the one-digit-matchday range 11–19 belongs
                        // to matchday 1, so the two never overlap.
                        if (partidos.idPartido == 111)
                        {
                            ivL1J11.Source = partidos.LocalImagen.ToString();
                            lbL1J11.Text = partidos.Local;
                            lbV1J11.Text = partidos.Visitante;
                            ivV1J11.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 112)
                        {
                            ivL2J11.Source = partidos.LocalImagen.ToString();
                            lbL2J11.Text = partidos.Local;
                            lbV2J11.Text = partidos.Visitante;
                            ivV2J11.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 113)
                        {
                            ivL3J11.Source = partidos.LocalImagen.ToString();
                            lbL3J11.Text = partidos.Local;
                            lbV3J11.Text = partidos.Visitante;
                            ivV3J11.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 114)
                        {
                            ivL4J11.Source = partidos.LocalImagen.ToString();
                            lbL4J11.Text = partidos.Local;
                            lbV4J11.Text = partidos.Visitante;
                            ivV4J11.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 115)
                        {
                            ivL5J11.Source = partidos.LocalImagen.ToString();
                            lbL5J11.Text = partidos.Local;
                            lbV5J11.Text = partidos.Visitante;
                            ivV5J11.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 116)
                        {
                            ivL6J11.Source = partidos.LocalImagen.ToString();
                            lbL6J11.Text = partidos.Local;
                            lbV6J11.Text = partidos.Visitante;
                            ivV6J11.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 117)
                        {
                            ivL7J11.Source = partidos.LocalImagen.ToString();
                            lbL7J11.Text = partidos.Local;
                            lbV7J11.Text = partidos.Visitante;
                            ivV7J11.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 118)
                        {
                            ivL8J11.Source = partidos.LocalImagen.ToString();
                            lbL8J11.Text = partidos.Local;
                            lbV8J11.Text = partidos.Visitante;
                            ivV8J11.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 119)
                        {
                            ivL9J11.Source = partidos.LocalImagen.ToString();
                            lbL9J11.Text = partidos.Local;
                            lbV9J11.Text = partidos.Visitante;
                            ivV9J11.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 12: controls suffixed J12, idJornada "12", result time
                    // fechaJornada12R, fixtures 121–129.
                    if (jornadas.jornada12 == 1)
                    {
                        if (!slJornada12.IsVisible)
                        {
                            slJornada12.IsVisible = true;
                            lbResultJ12.Text = "Resultado \n El resultado en 2 de Octubre, lunes. ¡Suerte!";

                            var contentExistPoolInvitado12 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "12"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            var responseExistPoolInvitado12 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado12);
                            var responseContentExist12 = responseExistPoolInvitado12.Content.ReadAsStringAsync().Result;

                            // A failed request or non-numeric reply here leaves matchdays 1–11
                            // filled as far as they got and never reveals sections 12–15.
                            if (Convert.ToInt16(responseContentExist12) == 1)
                            {
                                jornada12_1();
                            }

                            // Result loading depends only on the time test; it does not wait for
                            // or depend on the outcome of jornada12_1.
                            if (fechaJornada12R < fechaJornada1)
                            {
                                jornada12_1_loadResult();
                            }
                        }

                        if (partidos.idPartido == 121)
                        {
                            ivL1J12.Source = partidos.LocalImagen.ToString();
                            lbL1J12.Text = partidos.Local;
                            lbV1J12.Text = partidos.Visitante;
                            ivV1J12.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 122)
                        {
                            ivL2J12.Source = partidos.LocalImagen.ToString();
                            lbL2J12.Text = partidos.Local;
                            lbV2J12.Text = partidos.Visitante;
                            ivV2J12.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 123)
                        {
                            ivL3J12.Source = partidos.LocalImagen.ToString();
                            lbL3J12.Text = partidos.Local;
                            lbV3J12.Text = partidos.Visitante;
                            ivV3J12.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 124)
                        {
                            ivL4J12.Source = partidos.LocalImagen.ToString();
                            lbL4J12.Text = partidos.Local;
                            lbV4J12.Text = partidos.Visitante;
                            ivV4J12.Source = partidos.VisitanteImagen.ToString();
                        }
                        // Id 125 gives row 5 of matchday 12.
                        if (partidos.idPartido == 125)
                        {
                            ivL5J12.Source = partidos.LocalImagen.ToString();
                            lbL5J12.Text = partidos.Local;
                            lbV5J12.Text = partidos.Visitante;
                            ivV5J12.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 126)
                        {
                            ivL6J12.Source = partidos.LocalImagen.ToString();
                            lbL6J12.Text = partidos.Local;
                            lbV6J12.Text = partidos.Visitante;
                            ivV6J12.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 127)
                        {
                            ivL7J12.Source = partidos.LocalImagen.ToString();
                            lbL7J12.Text = partidos.Local;
                            lbV7J12.Text = partidos.Visitante;
                            ivV7J12.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 128)
                        {
                            ivL8J12.Source = partidos.LocalImagen.ToString();
                            lbL8J12.Text = partidos.Local;
                            lbV8J12.Text = partidos.Visitante;
                            ivV8J12.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 129)
                        {
                            ivL9J12.Source = partidos.LocalImagen.ToString();
                            lbL9J12.Text = partidos.Local;
                            lbV9J12.Text = partidos.Visitante;
                            ivV9J12.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 13: controls suffixed J13, idJornada "13", result time
                    // fechaJornada13R, fixtures 131–139.
                    if (jornadas.jornada13 == 1)
                    {
                        if (!slJornada13.IsVisible)
                        {
                            slJornada13.IsVisible = true;
                            lbResultJ13.Text = "Resultado \n El resultado en 16 de Octubre, lunes. ¡Suerte!";

                            var contentExistPoolInvitado13 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "13"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            // Still inside the fixture loop: if the first fixture processed
                            // belongs to another matchday, this check runs during that fixture's
                            // pass anyway, because it depends only on the flag.
                            var responseExistPoolInvitado13 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado13);
                            var responseContentExist13 = responseExistPoolInvitado13.Content.ReadAsStringAsync().Result;

                            if (Convert.ToInt16(responseContentExist13) == 1)
                            {
                                jornada13_1();
                            }

                            // Uses the same snapshot as every other block, so all matchdays are
                            // judged against one instant.
                            if (fechaJornada13R < fechaJornada1)
                            {
                                jornada13_1_loadResult();
                            }
                        }

                        if (partidos.idPartido == 131)
                        {
                            ivL1J13.Source = partidos.LocalImagen.ToString();
                            lbL1J13.Text = partidos.Local;
                            lbV1J13.Text = partidos.Visitante;
                            ivV1J13.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 132)
                        {
                            ivL2J13.Source = partidos.LocalImagen.ToString();
                            lbL2J13.Text = partidos.Local;
                            lbV2J13.Text = partidos.Visitante;
                            ivV2J13.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 133)
                        {
                            ivL3J13.Source = partidos.LocalImagen.ToString();
                            lbL3J13.Text = partidos.Local;
                            lbV3J13.Text = partidos.Visitante;
                            ivV3J13.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 134)
                        {
                            ivL4J13.Source = partidos.LocalImagen.ToString();
                            lbL4J13.Text = partidos.Local;
                            lbV4J13.Text = partidos.Visitante;
                            ivV4J13.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 135)
                        {
                            ivL5J13.Source = partidos.LocalImagen.ToString();
                            lbL5J13.Text = partidos.Local;
                            lbV5J13.Text = partidos.Visitante;
                            ivV5J13.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 136)
                        {
                            ivL6J13.Source = partidos.LocalImagen.ToString();
                            lbL6J13.Text = partidos.Local;
                            lbV6J13.Text = partidos.Visitante;
                            ivV6J13.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 137)
                        {
                            ivL7J13.Source = partidos.LocalImagen.ToString();
                            lbL7J13.Text = partidos.Local;
                            lbV7J13.Text = partidos.Visitante;
                            ivV7J13.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 138)
                        {
                            ivL8J13.Source = partidos.LocalImagen.ToString();
                            lbL8J13.Text = partidos.Local;
                            lbV8J13.Text = partidos.Visitante;
                            ivV8J13.Source = partidos.VisitanteImagen.ToString();
                        }
                        // Id 139 gives row 9 of matchday 13.
                        if (partidos.idPartido == 139)
                        {
                            ivL9J13.Source = partidos.LocalImagen.ToString();
                            lbL9J13.Text = partidos.Local;
                            lbV9J13.Text = partidos.Visitante;
                            ivV9J13.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 14: controls suffixed J14, idJornada "14", result time
                    // fechaJornada14R, fixtures 141–149.
                    if (jornadas.jornada14 == 1)
                    {
                        if (!slJornada14.IsVisible)
                        {
                            slJornada14.IsVisible = true;
                            lbResultJ14.Text = "Resultado \n El resultado en 23 de Octubre, lunes. ¡Suerte!";

                            var contentExistPoolInvitado14 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "14"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            var responseExistPoolInvitado14 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado14);
                            var responseContentExist14 = responseExistPoolInvitado14.Content.ReadAsStringAsync().Result;

                            // Same parse rule; any non-numeric reply ends the load before matchday
                            // 15 is handled.
                            if (Convert.ToInt16(responseContentExist14) == 1)
                            {
                                jornada14_1();
                            }

                            // Strictly earlier than the snapshot; equality to the second does not
                            // count.
                            if (fechaJornada14R < fechaJornada1)
                            {
                                jornada14_1_loadResult();
                            }
                        }

                        if (partidos.idPartido == 141)
                        {
                            ivL1J14.Source = partidos.LocalImagen.ToString();
                            lbL1J14.Text = partidos.Local;
                            lbV1J14.Text = partidos.Visitante;
                            ivV1J14.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 142)
                        {
                            ivL2J14.Source = partidos.LocalImagen.ToString();
                            lbL2J14.Text = partidos.Local;
                            lbV2J14.Text = partidos.Visitante;
                            ivV2J14.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 143)
                        {
                            ivL3J14.Source = partidos.LocalImagen.ToString();
                            lbL3J14.Text = partidos.Local;
                            lbV3J14.Text = partidos.Visitante;
                            ivV3J14.Source = partidos.VisitanteImagen.ToString();
                        }
                        // Id 144 gives row 4 of matchday 14.
                        if (partidos.idPartido == 144)
                        {
                            ivL4J14.Source = partidos.LocalImagen.ToString();
                            lbL4J14.Text = partidos.Local;
                            lbV4J14.Text = partidos.Visitante;
                            ivV4J14.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 145)
                        {
                            ivL5J14.Source = partidos.LocalImagen.ToString();
                            lbL5J14.Text = partidos.Local;
                            lbV5J14.Text = partidos.Visitante;
                            ivV5J14.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 146)
                        {
                            ivL6J14.Source = partidos.LocalImagen.ToString();
                            lbL6J14.Text = partidos.Local;
                            lbV6J14.Text = partidos.Visitante;
                            ivV6J14.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 147)
                        {
                            ivL7J14.Source = partidos.LocalImagen.ToString();
                            lbL7J14.Text = partidos.Local;
                            lbV7J14.Text = partidos.Visitante;
                            ivV7J14.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 148)
                        {
                            ivL8J14.Source = partidos.LocalImagen.ToString();
                            lbL8J14.Text = partidos.Local;
                            lbV8J14.Text = partidos.Visitante;
                            ivV8J14.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 149)
                        {
                            ivL9J14.Source = partidos.LocalImagen.ToString();
                            lbL9J14.Text = partidos.Local;
                            lbV9J14.Text = partidos.Visitante;
                            ivV9J14.Source = partidos.VisitanteImagen.ToString();
                        }
                    }

                    // Matchday 15 is the last flag the loop tests: controls suffixed J15,
                    // idJornada "15", result time fechaJornada15R, fixtures 151–159.
                    if (jornadas.jornada15 == 1)
                    {
                        if (!slJornada15.IsVisible)
                        {
                            slJornada15.IsVisible = true;
                            lbResultJ15.Text = "Resultado \n El resultado en 30 de Octubre, lunes. ¡Suerte!";

                            var contentExistPoolInvitado15 = new FormUrlEncodedContent(new[]
                            {
                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "15"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado")
                            });
                            // After this, no further requests are made in this pass; later passes
                            // skip all guarded blocks and only rewrite row controls.
                            var responseExistPoolInvitado15 = await clientexistPoolsInvitado.PostAsync(uri, contentExistPoolInvitado15);
                            var responseContentExist15 = responseExistPoolInvitado15.Content.ReadAsStringAsync().Result;

                            if (Convert.ToInt16(responseContentExist15) == 1)
                            {
                                jornada15_1();
                            }

                            // Last result-time test; fechaJornada18R to fechaJornada20R, parsed
                            // above, are not compared anywhere in the loop.
                            if (fechaJornada15R < fechaJornada1)
                            {
                                jornada15_1_loadResult();
                            }
                        }

                        if (partidos.idPartido == 151)
                        {
                            ivL1J15.Source = partidos.LocalImagen.ToString();
                            lbL1J15.Text = partidos.Local;
                            lbV1J15.Text = partidos.Visitante;
                            ivV1J15.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 152)
                        {
                            ivL2J15.Source = partidos.LocalImagen.ToString();
                            lbL2J15.Text = partidos.Local;
                            lbV2J15.Text = partidos.Visitante;
                            ivV2J15.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 153)
                        {
                            ivL3J15.Source = partidos.LocalImagen.ToString();
                            lbL3J15.Text = partidos.Local;
                            lbV3J15.Text = partidos.Visitante;
                            ivV3J15.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 154)
                        {
                            ivL4J15.Source = partidos.LocalImagen.ToString();
                            lbL4J15.Text = partidos.Local;
                            lbV4J15.Text = partidos.Visitante;
                            ivV4J15.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 155)
                        {
                            ivL5J15.Source = partidos.LocalImagen.ToString();
                            lbL5J15.Text = partidos.Local;
                            lbV5J15.Text = partidos.Visitante;
                            ivV5J15.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 156)
                        {
                            ivL6J15.Source = partidos.LocalImagen.ToString();
                            lbL6J15.Text = partidos.Local;
                            lbV6J15.Text = partidos.Visitante;
                            ivV6J15.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 157)
                        {
                            ivL7J15.Source = partidos.LocalImagen.ToString();
                            lbL7J15.Text = partidos.Local;
                            lbV7J15.Text = partidos.Visitante;
                            ivV7J15.Source = partidos.VisitanteImagen.ToString();
                        }
                        if (partidos.idPartido == 158)
                        {
                            ivL8J15.Source = partidos.LocalImagen.ToString();
                            lbL8J15.Text = partidos.Local;
                            lbV8J15.Text = partidos.Visitante;
                            ivV8J15.Source = partidos.VisitanteImagen.ToString();
                        }
                        // Id 159 gives row 9 of matchday 15, the highest fixture id that maps to
                        // any row.
                        if (partidos.idPartido == 159)
                        {
                            ivL9J15.Source = partidos.LocalImagen.ToString();
                            lbL9J15.Text = partidos.Local;
                            lbV9J15.Text = partidos.Visitante;
                            ivV9J15.Source = partidos.VisitanteImagen.ToString();
                        }
                    }
                }
                }
            }
            catch
            {
                // The bare catch takes every exception from parsing, requests, deserialization,
                // number conversion and control updates, including any thrown synchronously by the
                // jornadaN_1 and result-loading calls. On Android it pops the top popup page; on
                // other platforms this method leaves popups untouched.
                if (Device.OS == TargetPlatform.Android)
                    await Navigation.PopPopupAsync(true);
                // Returning here keeps the pop after the try from running too, so Android gets a
                // single pop attempt on the failure path.
                return;
            }

            // Success path: the same Android-only pop as in the catch, so exactly one pop attempt
            // happens per call whichever way the try ends.
            if (Device.OS == TargetPlatform.Android)
                await Navigation.PopPopupAsync(true);
        }
    }
}
