/*
 * Fills a page of up to eight football matches for one round, the one named by the jornada field,
 * and decides whether the user may still change their picks, using date strings kept in Settings.
 * PoolsLoad parses the current time and three date strings for each of the fifteen rounds. It then
 * posts two form requests to the same Settings.PUBLIC address: one fetches the round's matches,
 * the other asks whether this user already has picks stored. After that it runs the single branch
 * whose number equals jornada. That branch writes team names and logos into fixed slots 1 to 8,
 * hides the save button and disables every pick control once the round's deadline is earlier than
 * now, and calls the round's numbered helpers. Any exception anywhere ends the load in the catch
 * block, which hides the loader and tells the user, and on Android the top popup page is dismissed
 * whether the load finished or failed.
 */
using System.Net.Http;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Net.Http.Headers;
using Plugin.Connectivity;
using Newtonsoft.Json;
using belvivex.Models;
using Acr.UserDialogs;
using Toasts.Forms.Plugin.Abstractions;
using System.Globalization;
using Plugin.LocalNotifications;
using FFImageLoading.Transformations;
using Plugin.Share;
using Rg.Plugins.Popup.Extensions;

namespace belvivex.Views
{
    public partial class PoolsPublic : ContentPage
    {
        /// <summary>
        /// Being async void, the caller cannot await this method and carries on as soon as the
        /// first await yields. Every exception is caught below, so none reaches the caller. The
        /// method reads the fields jornada, id, room, idUsuario_crear, clientLoadMatches and
        /// clientExistPools. It writes loadMatches, matches, poolsExist and dateNext before and
        /// while it updates the controls, so anything reading those fields sees them only after the
        /// matching await has completed.
        /// </summary>
        async void PoolsLoad()
        {
            // Everything is inside one try, including the date parsing, both network calls, JSON
            // parsing and all control updates. A failure at any step skips the rest and falls into
            // the bare catch. That catch handles every exception type alike.
            try
            {

                // The pattern is a 24-hour time followed by month, day and a four-digit year. The
                // same pattern is used to write the current time, to read it back and to read
                // every Settings date, so all of them must be stored in exactly this order.
                string dateformat = "HH:mm:ss MM/dd/yyyy";
                // In a custom pattern, the slash and colon stand for the culture's date and time
                // separators. For es-MX these are the slash and the colon themselves, so the
                // Settings strings must use those characters.
                CultureInfo provider = new CultureInfo("es-MX");
                // Local device time is used with no time zone conversion, so deadlines are
                // compared in the device's own zone.
                var horaAndroid = DateTime.Now;
                // Written with es-MX as well, so the round trip below reads back the same
                // separators and calendar whatever the device culture is.
                string horax = horaAndroid.ToString(dateformat, provider);
                // The format and parse round trip drops the fraction of a second. A current time
                // of 18:00:05.730 becomes 18:00:05.000, so against a deadline of exactly 18:00:05
                // CompareTo returns 0 rather than a negative number, and picks are still open for
                // that second.
                DateTime dateNow = DateTime.ParseExact(horax, dateformat, provider);

                // A Settings.fechaJornada1 value that does not match dateformat makes ParseExact
                // throw, which ends the whole load in the catch block even when another round is
                // being shown. The same holds for every string parsed in this run of lines.
                DateTime.ParseExact(Settings.fechaJornada1, dateformat, provider);
                // fechaJ1 is the round 1 deadline: past it, the round 1 branch locks the picks. It
                // also supplies the day shown in lbJornada.
                DateTime fechaJ1 = DateTime.ParseExact(Settings.fechaJornada1FQ, dateformat, provider);
                // fechaJ1R is the round 1 results time. Once it is earlier than now, the round 1
                // branch calls jornada1_1_loadResult.
                DateTime fechaJ1R = DateTime.ParseExact(Settings.fechaJornada1R, dateformat, provider);

                // Each round from 2 to 15 follows the same three-string layout as round 1: a
                // parsed-only value, an FQ value held as the deadline fechaJn, and an R value held
                // as the results time fechaJnR.
                DateTime.ParseExact(Settings.fechaJornada2, dateformat, provider);
                DateTime fechaJ2 = DateTime.ParseExact(Settings.fechaJornada2FQ, dateformat, provider);
                DateTime fechaJ2R = DateTime.ParseExact(Settings.fechaJornada2R, dateformat, provider);

                DateTime.ParseExact(Settings.fechaJornada3, dateformat, provider);
                DateTime fechaJ3 = DateTime.ParseExact(Settings.fechaJornada3FQ, dateformat, provider);
                DateTime fechaJ3R = DateTime.ParseExact(Settings.fechaJornada3R, dateformat, provider);

                DateTime.ParseExact(Settings.fechaJornada4, dateformat, provider);
                DateTime fechaJ4 = DateTime.ParseExact(Settings.fechaJornada4FQ, dateformat, provider);
                DateTime fechaJ4R = DateTime.ParseExact(Settings.fechaJornada4R, dateformat, provider);

                DateTime.ParseExact(Settings.fechaJornada5, dateformat, provider);
                DateTime fechaJ5 = DateTime.ParseExact(Settings.fechaJornada5FQ, dateformat, provider);
                DateTime fechaJ5R = DateTime.ParseExact(Settings.fechaJornada5R, dateformat, provider);

                DateTime.ParseExact(Settings.fechaJornada6, dateformat, provider);
                DateTime fechaJ6 = DateTime.ParseExact(Settings.fechaJornada6FQ, dateformat, provider);
                DateTime fechaJ6R = DateTime.ParseExact(Settings.fechaJornada6R, dateformat, provider);

                DateTime.ParseExact(Settings.fechaJornada7, dateformat, provider);
                DateTime fechaJ7 = DateTime.ParseExact(Settings.fechaJornada7FQ, dateformat, provider);
                DateTime fechaJ7R = DateTime.ParseExact(Settings.fechaJornada7R, dateformat, provider);

                DateTime.ParseExact(Settings.fechaJornada8, dateformat, provider);
                DateTime fechaJ8 = DateTime.ParseExact(Settings.fechaJornada8FQ, dateformat, provider);
                DateTime fechaJ8R = DateTime.ParseExact(Settings.fechaJornada8R, dateformat, provider);

            
                // All forty-five strings are parsed on every load, whatever jornada is, so one
                // malformed date for any round stops the page for all rounds.
                DateTime.ParseExact(Settings.fechaJornada9, dateformat, provider);
                DateTime fechaJ9 = DateTime.ParseExact(Settings.fechaJornada9FQ, dateformat, provider);
                DateTime fechaJ9R = DateTime.ParseExact(Settings.fechaJornada9R, dateformat, provider);

                DateTime.ParseExact(Settings.fechaJornada10, dateformat, provider);
                DateTime fechaJ10 = DateTime.ParseExact(Settings.fechaJornada10FQ, dateformat, provider);
                DateTime fechaJ10R = DateTime.ParseExact(Settings.fechaJornada10R, dateformat, provider);

                DateTime.ParseExact(Settings.fechaJornada11, dateformat, provider);
                DateTime fechaJ11 = DateTime.ParseExact(Settings.fechaJornada11FQ, dateformat, provider);
                DateTime fechaJ11R = DateTime.ParseExact(Settings.fechaJornada11R, dateformat, provider);

                DateTime.ParseExact(Settings.fechaJornada12, dateformat, provider);
                DateTime fechaJ12 = DateTime.ParseExact(Settings.fechaJornada12FQ, dateformat, provider);
                DateTime fechaJ12R = DateTime.ParseExact(Settings.fechaJornada12R, dateformat, provider);

                DateTime.ParseExact(Settings.fechaJornada13, dateformat, provider);
                DateTime fechaJ13 = DateTime.ParseExact(Settings.fechaJornada13FQ, dateformat, provider);
                DateTime fechaJ13R = DateTime.ParseExact(Settings.fechaJornada13R, dateformat, provider);

                DateTime.ParseExact(Settings.fechaJornada14, dateformat, provider);
                DateTime fechaJ14 = DateTime.ParseExact(Settings.fechaJornada14FQ, dateformat, provider);
                DateTime fechaJ14R = DateTime.ParseExact(Settings.fechaJornada14R, dateformat, provider);

                DateTime.ParseExact(Settings.fechaJornada15, dateformat, provider);
                DateTime fechaJ15 = DateTime.ParseExact(Settings.fechaJornada15FQ, dateformat, provider);
                DateTime fechaJ15R = DateTime.ParseExact(Settings.fechaJornada15R, dateformat, provider);

                // The same address serves both requests below. The server is told which operation
                // is wanted by the extra form key, loadMatches here and existPools later, whose
                // value repeats the key name.
                var uriLoadMatches = new Uri(Settings.PUBLIC);
                // Sent as an application/x-www-form-urlencoded body. For jornada 3 the body is
                // idJornada=3&loadMatches=loadMatches.
                var contentLoadMatches = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", jornada.ToString()),
                    new KeyValuePair<string, string>("loadMatches", "loadMatches")
                });
                // This local shares its name with the loadMatches field, which is why the field is
                // reached through this.loadMatches two lines down. Any HTTP status is accepted:
                // PostAsync does not throw for an error status, so the body of an error reply goes
                // on to the deserializer.
                var loadMatches = await clientLoadMatches.PostAsync(uriLoadMatches, contentLoadMatches);
                // The body is read in full as a string before any parsing. A body that is not JSON
                // for LoadMatches makes DeserializeObject throw, which lands in the catch.
                var contLoadMatches = loadMatches.Content.ReadAsStringAsync().Result;
                // Clearing the local drops only the response reference. The body string already
                // read in contLoadMatches is what the following steps use.
                loadMatches = null;

                // A body of the JSON literal null yields a null object here, and a body without
                // partidos leaves that list null. Either way the next line throws a
                // NullReferenceException and the load ends in the catch.
                this.loadMatches = JsonConvert.DeserializeObject<LoadMatches>(contLoadMatches);
                // The number of matches returned decides how many match rows are made visible
                // below. It is stored on the page in the matches field.
                this.matches = this.loadMatches.partidos.Count;

                // These checks only ever set rows visible and never hide one, so a row's
                // visibility otherwise keeps its earlier state. Each count from 1 to 8 shows
                // that many rows; a count of 0 leaves every row as it was.
                if (this.matches >= 1)
                {
                    this.slP1.IsVisible = true;
                }

                if (this.matches >= 2)
                {
                    this.slP1.IsVisible = true;
                    this.slP2.IsVisible = true;
                }

                if (this.matches >= 3)
                {
                    this.slP1.IsVisible = true;
                    this.slP2.IsVisible = true;
                    this.slP3.IsVisible = true;
                }

                if (this.matches >= 4)
                {
                    this.slP1.IsVisible = true;
                    this.slP2.IsVisible = true;
                    this.slP3.IsVisible = true;
                    this.slP4.IsVisible = true;
                }

                // From 5 matches on, rows 5 to 8 follow the count, up to the eight slots the
                // round branches fill.
                if (this.matches >= 5)
                {
                    this.slP1.IsVisible = true;
                    this.slP2.IsVisible = true;
                    this.slP3.IsVisible = true;
                    this.slP4.IsVisible = true;
                    this.slP5.IsVisible = true;
                    this.slP6.IsVisible = this.matches >= 6;
                    this.slP7.IsVisible = this.matches >= 7;
                    this.slP8.IsVisible = this.matches >= 8;
                }

                // The second request identifies the user, the round, the room and the
                // idUsuario_crear value. With id 7 and jornada 2 the body starts
                // idUsuario=7&idJornada=2 and ends with existPools=existPools. It is sent to the
                // same URI as the matches request, through the second HttpClient field.
                var contentExistPools = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
                    new KeyValuePair<string, string>("idJornada", this.jornada.ToString()),
                    new KeyValuePair<string, string>("room", this.room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", this.idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("existPools", "existPools")
                });
                // The matches are already parsed before this call, so a failure here leaves the
                // rows made visible above but no team names filled in.
                var existPools = await clientExistPools.PostAsync(uriLoadMatches, contentExistPools);
                // The raw reply text is kept as is. Each round branch converts it with
                // Convert.ToInt16 and treats only the value 1 as a sign that saved picks exist.
                this.poolsExist = existPools.Content.ReadAsStringAsync().Result;

                // The fifteen round branches are separate if statements rather than an else chain.
                // jornada can equal only one of them, so exactly one branch runs for values 1 to
                // 15 and none for any other value. In that case the loader is never hidden, while
                // the popup is still dismissed at the end.
                if (this.jornada == 1)
                {
                    // Formatted with the current device culture, so the weekday and month names
                    // follow the device language. The pattern gives the full weekday name, the day
                    // number without a leading zero and the full month name. Only the date part of
                    // the deadline is shown; its time of day is not.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ1);
                    lbJornada.Text = this.dateNext;
                    // The results text is copied straight from Settings without parsing, unlike
                    // fechaJ1R, which is the parsed value used for the results check below.
                    lbResult.Text = Settings.rFechaJ1;

                    // Each match is placed by its idPartido, not by its position in the list, so
                    // the server may return the matches in any order. For round n, slot k expects
                    // id n times 10 plus k. For round 1, slot 1 expects 11 and slot 8 expects 18.
                    // An id outside 11 to 18 is skipped, and if two entries share an id, the later
                    // one overwrites the earlier in the same slot.
                    foreach (var lm in this.loadMatches.partidos)
                    {
                        // Match 11 goes to slot 1: home logo ivL1, home name lbL1, away name lbV1
                        // and away logo ivV1.
                        if (lm.idPartido == 11)
                        {
                            // Assigning a string to an image Source goes through the Xamarin.Forms
                            // implicit conversion: an absolute URL with a scheme other than file
                            // becomes a URI source, and anything else becomes a file source. A
                            // null LocalImagen throws at ToString and ends the load in the catch,
                            // after the earlier slots have already been filled.
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        // Ids 12 to 18 fill slots 2 to 8 in the same way. Only the last digit
                        // picks the slot, and each slot uses its own numbered set of two images
                        // and two labels.
                        if (lm.idPartido == 12)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 13)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 14)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 15)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 16)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 17)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 18)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // CompareTo is negative when fechaJ1 is earlier than dateNow, that is, when
                    // the round 1 deadline has passed. With a deadline of 18:00:00 and a current
                    // time of 18:00:01 the same day, the result is negative and the picks lock. At
                    // exactly 18:00:00 the result is 0 and they stay open.
                    if (fechaJ1.CompareTo(dateNow) < 0)
                    {
                        // All eight rows' controls are locked, including rows hidden because the
                        // round has fewer matches. The method contains no code path that enables
                        // them again or shows btnSave again.
                        this.btnSave.IsVisible = false;
                        // Each row has three pick controls: localP, visitanteP and empateP,
                        // numbered 1 to 8 to match the slot numbers used for the team labels.
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // The reply text is parsed as a 16-bit integer with the current culture.
                    // Surrounding white space is allowed, so a reply of 1 followed by a line break
                    // still counts as 1. Text that is not an integer, or one outside the Int16
                    // range, throws. The load then ends in the catch after the lock above has
                    // already been applied and before the loader is hidden.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        // jornada1_1 is called only when the server answered 1, and only after the
                        // team names and the deadline lock above are in place. It is called
                        // without await.
                        jornada1_1();
                    }

                    // The results check is separate from the deadline check and uses the R date. A
                    // results time in the past calls jornada1_1_loadResult whether or not saved
                    // picks were found above.
                    if (fechaJ1R.CompareTo(dateNow) < 0)
                    {
                        // Called without await, after any call to jornada1_1 in this same branch.
                        jornada1_1_loadResult();
                    }
                    // The loader is stopped and hidden only at the end of a round branch that
                    // completed. After an exception earlier in the branch, the catch hides it.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 2 repeats the round 1 steps with its own dates, Settings text and helpers.
                if (this.jornada == 2)
                {
                    // The day shown comes from fechaJ2, the round 2 deadline, and is formatted
                    // with the device culture.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ2);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ2;

                    // Round 2 ids are 21 to 28. For example, a match with id 25 lands in slot 5.
                    foreach (var lm in this.loadMatches.partidos)
                    {
                        // Id 21 fills slot 1. Other ids are placed independently of list order.
                        if (lm.idPartido == 21)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 22)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 23)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 24)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 25)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 26)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 27)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 28)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Locks round 2 picks once fechaJ2 is earlier than dateNow. It uses the same
                    // strict less-than test, so equal times stay open.
                    if (fechaJ2.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // Only a reply that parses to 1 loads round 2 picks. A non-numeric reply
                    // throws here and ends the load.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada2_1();

                    }


                    // Round 2 results load once fechaJ2R has passed, independently of whether
                    // picks were found.
                    if (fechaJ2R.CompareTo(dateNow) < 0)
                    {
                        jornada2_1_loadResult();
                    }
                    // Reached only when every step of the round 2 branch succeeded.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 3 follows the same sequence as round 1.
                if (this.jornada == 3)
                {
                    // The header shows the round 3 deadline day from fechaJ3.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ3);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ3;

                    // Round 3 ids are 31 to 38. The slot number is the id minus 30, so 34 goes to
                    // slot 4.
                    foreach (var lm in this.loadMatches.partidos)
                    {
                        // Id 31 fills the first row of logos and names.
                        if (lm.idPartido == 31)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 32)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 33)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 34)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 35)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 36)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 37)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 38)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Once the round 3 deadline is earlier than now, the save button is hidden and
                    // all 24 pick controls are disabled.
                    if (fechaJ3.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // Saved picks for round 3 are loaded only when the existPools reply is 1.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada3_1();

                    }

                    // Results for round 3 depend only on fechaJ3R and the current time.
                    if (fechaJ3R.CompareTo(dateNow) < 0)
                    {
                        jornada3_1_loadResult();
                    }
                    // Hides the loader for round 3; no other branch runs after this one for the
                    // same jornada.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 4 follows the same sequence as round 1.
                if (this.jornada == 4)
                {
                    // The header day comes from fechaJ4.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ4);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ4;

                    // Round 4 ids run from 41 to 48. An id such as 40 or 49 matches no slot and is
                    // ignored.
                    foreach (var lm in this.loadMatches.partidos)
                    {

                        // Id 41 fills slot 1.
                        if (lm.idPartido == 41)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 42)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 43)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 44)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 45)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 46)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 47)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 48)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Deadline check for round 4. A time earlier than now locks every row, visible
                    // or not.
                    if (fechaJ4.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // jornada4_1 runs only for a reply of 1.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada4_1();

                    }

                    // jornada4_1_loadResult runs once the round 4 results time is earlier than
                    // now.
                    if (fechaJ4R.CompareTo(dateNow) < 0)
                    {
                        jornada4_1_loadResult();
                    }
                    // Loader hidden after a complete round 4 load.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 5 follows the same sequence as round 1.
                if (this.jornada == 5)
                {
                    // The header day comes from fechaJ5, the round 5 deadline.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ5);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ5;

                    // Round 5 ids are 51 to 58, one per slot in order.
                    foreach (var lm in this.loadMatches.partidos)
                    {

                        // Id 51 fills slot 1.
                        if (lm.idPartido == 51)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 52)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 53)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 54)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 55)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 56)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 57)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 58)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Locks round 5 picks after its deadline by the same negative CompareTo test.
                    if (fechaJ5.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // A reply of 1 loads saved round 5 picks. Any other integer skips the call.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada5_1();

                    }

                    // Round 5 results are requested once fechaJ5R is in the past.
                    if (fechaJ5R.CompareTo(dateNow) < 0)
                    {
                        jornada5_1_loadResult();
                    }
                    // Loader hidden after a complete round 5 load.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 6 follows the same sequence as round 1.
                if (this.jornada == 6)
                {
                    // The header day comes from fechaJ6.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ6);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ6;

                    // Round 6 ids are 61 to 68. Slot k takes id 60 plus k.
                    foreach (var lm in this.loadMatches.partidos)
                    {

                        // Id 61 fills slot 1.
                        if (lm.idPartido == 61)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 62)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 63)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 64)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 65)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 66)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 67)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 68)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Once fechaJ6 is earlier than dateNow, the round 6 picks can no longer be
                    // changed on this page.
                    if (fechaJ6.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // Calls the round 6 picks helper only when the reply parses to 1.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada6_1();

                    }

                    // Calls the round 6 results helper after fechaJ6R.
                    if (fechaJ6R.CompareTo(dateNow) < 0)
                    {
                        jornada6_1_loadResult();
                    }
                    // Loader hidden after a complete round 6 load.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 7 follows the same sequence as round 1.
                if (this.jornada == 7)
                {
                    // The header day comes from fechaJ7.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ7);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ7;

                    // Round 7 ids are 71 to 78.
                    foreach (var lm in this.loadMatches.partidos)
                    {

                        // Id 71 fills slot 1. Later ids fill slots 2 to 8 by their last digit.
                        if (lm.idPartido == 71)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 72)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 73)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 74)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 75)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 76)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 77)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 78)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Locks round 7 picks when its deadline has passed.
                    if (fechaJ7.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // Loads saved round 7 picks for a reply of 1.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada7_1();

                    }

                    // Loads round 7 results once their time has passed.
                    if (fechaJ7R.CompareTo(dateNow) < 0)
                    {
                        jornada7_1_loadResult();
                    }
                    // Loader hidden after a complete round 7 load.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 8 follows the same sequence as round 1.
                if (this.jornada == 8)
                {
                    // The header day comes from fechaJ8.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ8);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ8;

                    // Round 8 ids are 81 to 88.
                    foreach (var lm in this.loadMatches.partidos)
                    {

                        // Id 81 fills slot 1.
                        if (lm.idPartido == 81)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 82)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 83)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 84)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 85)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 86)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 87)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 88)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Round 8 lock: the save button is hidden and all three choices in each of the
                    // eight rows are disabled.
                    if (fechaJ8.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // Saved round 8 picks are loaded only when the reply is 1.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada8_1();

                    }

                    // Round 8 results are loaded after fechaJ8R.
                    if (fechaJ8R.CompareTo(dateNow) < 0)
                    {
                        jornada8_1_loadResult();
                    }
                    // Loader hidden after a complete round 8 load.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 9 follows the same sequence as round 1.
                if (this.jornada == 9)
                {
                    // The header day comes from fechaJ9.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ9);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ9;

                    // Round 9 ids are 91 to 98, the last two-digit group before ids grow to three
                    // digits for round 10.
                    foreach (var lm in this.loadMatches.partidos)
                    {

                        // Id 91 fills slot 1.
                        if (lm.idPartido == 91)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 92)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 93)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 94)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 95)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 96)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 97)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 98)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Round 9 lock once fechaJ9 is earlier than now.
                    if (fechaJ9.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // A reply of 1 loads round 9 picks.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada9_1();
                    }

                    // Round 9 results load after fechaJ9R.
                    if (fechaJ9R.CompareTo(dateNow) < 0)
                    {
                        jornada9_1_loadResult();
                    }
                    // Loader hidden after a complete round 9 load.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 10 follows the same sequence as round 1.
                if (this.jornada == 10)
                {
                    // The header day comes from fechaJ10.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ10);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ10;

                    foreach (var lm in this.loadMatches.partidos)
                    {

                        // Round 10 ids are 101 to 108, since 10 times 10 plus the slot gives a
                        // three-digit id. Slot 1 takes 101.
                        if (lm.idPartido == 101)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 102)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 103)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 104)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 105)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 106)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 107)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 108)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Round 10 lock once its deadline is earlier than now.
                    if (fechaJ10.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // Loads saved round 10 picks only for a reply of 1.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada10_1();

                    }

                    // Loads round 10 results after fechaJ10R.
                    if (fechaJ10R.CompareTo(dateNow) < 0)
                    {
                        jornada10_1_loadResult();
                    }
                    // Loader hidden after a complete round 10 load.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 11 follows the same sequence as round 1.
                if (this.jornada == 11)
                {
                    // The header day comes from fechaJ11.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ11);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ11;

                    foreach (var lm in this.loadMatches.partidos)
                    {

                        // Round 11 ids are 111 to 118. Id 111 fills slot 1.
                        if (lm.idPartido == 111)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 112)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 113)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 114)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 115)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 116)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 117)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 118)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Round 11 lock once fechaJ11 has passed.
                    if (fechaJ11.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // A reply of 1 loads round 11 picks.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada11_1();
                    }

                    // Round 11 results load after fechaJ11R.
                    if (fechaJ11R.CompareTo(dateNow) < 0)
                    {
                        jornada11_1_loadResult();
                    }
                    // Loader hidden after a complete round 11 load.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 12 follows the same sequence as round 1.
                if (this.jornada == 12)
                {
                    // The header day comes from fechaJ12.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ12);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ12;

                    foreach (var lm in this.loadMatches.partidos)
                    {

                        // Round 12 ids are 121 to 128. For example, 123 lands in slot 3.
                        if (lm.idPartido == 121)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 122)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 123)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 124)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 125)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 126)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 127)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 128)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Round 12 lock once fechaJ12 is earlier than now.
                    if (fechaJ12.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // Loads saved round 12 picks for a reply of 1.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada12_1();

                    }

                    // Loads round 12 results after fechaJ12R.
                    if (fechaJ12R.CompareTo(dateNow) < 0)
                    {
                        jornada12_1_loadResult();
                    }
                    // Loader hidden after a complete round 12 load.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 13 follows the same sequence as round 1.
                if (this.jornada == 13)
                {
                    // The header day comes from fechaJ13.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ13);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ13;

                    foreach (var lm in this.loadMatches.partidos)
                    {

                        // Round 13 ids are 131 to 138. Id 131 fills slot 1.
                        if (lm.idPartido == 131)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 132)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 133)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 134)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 135)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 136)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 137)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 138)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Round 13 lock once its deadline has passed.
                    if (fechaJ13.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // Round 13 picks load only for a reply of 1.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada13_1();

                    }

                    // Round 13 results load after fechaJ13R.
                    if (fechaJ13R.CompareTo(dateNow) < 0)
                    {
                        jornada13_1_loadResult();
                    }
                    // Loader hidden after a complete round 13 load.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 14 follows the same sequence as round 1.
                if (this.jornada == 14)
                {
                    // The header day comes from fechaJ14.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ14);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ14;

                    foreach (var lm in this.loadMatches.partidos)
                    {

                        // Round 14 ids are 141 to 148. Id 141 fills slot 1.
                        if (lm.idPartido == 141)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 142)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 143)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 144)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 145)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 146)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 147)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 148)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Round 14 lock once fechaJ14 is earlier than now.
                    if (fechaJ14.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // Round 14 picks load only for a reply of 1.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada14_1();

                    }

                    // Round 14 results load after fechaJ14R.
                    if (fechaJ14R.CompareTo(dateNow) < 0)
                    {
                        jornada14_1_loadResult();
                    }
                    // Loader hidden after a complete round 14 load.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Round 15 is the last branch. A jornada of 16 or more, or of 0 or less, reaches
                // none of them.
                if (this.jornada == 15)
                {
                    // The header day comes from fechaJ15.
                    this.dateNext = string.Format("{0:dddd d MMMM}", fechaJ15);
                    lbJornada.Text = this.dateNext;
                    lbResult.Text = Settings.rFechaJ15;

                    foreach (var lm in this.loadMatches.partidos)
                    {

                        // Round 15 ids are 151 to 158. Id 151 fills slot 1 and 158 fills slot 8.
                        if (lm.idPartido == 151)
                        {
                            this.ivL1.Source = lm.LocalImagen.ToString ();
                            this.lbL1.Text = lm.Local;
                            this.lbV1.Text = lm.Visitante;
                            this.ivV1.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 152)
                        {
                            this.ivL2.Source = lm.LocalImagen.ToString();
                            this.lbL2.Text = lm.Local;
                            this.lbV2.Text = lm.Visitante;
                            this.ivV2.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 153)
                        {
                            this.ivL3.Source = lm.LocalImagen.ToString();
                            this.lbL3.Text = lm.Local;
                            this.lbV3.Text = lm.Visitante;
                            this.ivV3.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 154)
                        {
                            this.ivL4.Source = lm.LocalImagen.ToString();
                            this.lbL4.Text = lm.Local;
                            this.lbV4.Text = lm.Visitante;
                            this.ivV4.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 155)
                        {
                            this.ivL5.Source = lm.LocalImagen.ToString();
                            this.lbL5.Text = lm.Local;
                            this.lbV5.Text = lm.Visitante;
                            this.ivV5.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 156)
                        {
                            this.ivL6.Source = lm.LocalImagen.ToString();
                            this.lbL6.Text = lm.Local;
                            this.lbV6.Text = lm.Visitante;
                            this.ivV6.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 157)
                        {
                            this.ivL7.Source = lm.LocalImagen.ToString();
                            this.lbL7.Text = lm.Local;
                            this.lbV7.Text = lm.Visitante;
                            this.ivV7.Source = lm.VisitanteImagen.ToString();
                        }
                        if (lm.idPartido == 158)
                        {
                            this.ivL8.Source = lm.LocalImagen.ToString();
                            this.lbL8.Text = lm.Local;
                            this.lbV8.Text = lm.Visitante;
                            this.ivV8.Source = lm.VisitanteImagen.ToString();
                        }
                    }

                    // Round 15 lock once fechaJ15 has passed.
                    if (fechaJ15.CompareTo(dateNow) < 0)
                    {
                        this.btnSave.IsVisible = false;
                        this.localP1.IsEnabled = false;
                        this.visitanteP1.IsEnabled = false;
                        this.empateP1.IsEnabled = false;
                        this.localP2.IsEnabled = false;
                        this.visitanteP2.IsEnabled = false;
                        this.empateP2.IsEnabled = false;
                        this.localP3.IsEnabled = false;
                        this.visitanteP3.IsEnabled = false;
                        this.empateP3.IsEnabled = false;
                        this.localP4.IsEnabled = false;
                        this.visitanteP4.IsEnabled = false;
                        this.empateP4.IsEnabled = false;
                        this.localP5.IsEnabled = false;
                        this.visitanteP5.IsEnabled = false;
                        this.empateP5.IsEnabled = false;
                        this.localP6.IsEnabled = false;
                        this.visitanteP6.IsEnabled = false;
                        this.empateP6.IsEnabled = false;
                        this.localP7.IsEnabled = false;
                        this.visitanteP7.IsEnabled = false;
                        this.empateP7.IsEnabled = false;
                        this.localP8.IsEnabled = false;
                        this.visitanteP8.IsEnabled = false;
                        this.empateP8.IsEnabled = false;
                    }

                    // Round 15 picks load only for a reply of 1.
                    if (Convert.ToInt16(this.poolsExist) == 1)
                    {
                        jornada15_1();

                    }

                    // Round 15 results load after fechaJ15R.
                    if (fechaJ15R.CompareTo(dateNow) < 0)
                    {
                        jornada15_1_loadResult();
                    }
                    // Loader hidden after a complete round 15 load.
                    this.loader.IsRunning = false;
                    this.loader.IsVisible = false;
                }

                // Reached only when every step above succeeded. Control then leaves the try and
                // goes to the popup dismissal after it.
                uriLoadMatches = null;
            }
            catch
            {
                // On failure the loader is hidden and the popup is dismissed only on Android; the
                // page keeps whatever the failed step had filled, and the user is told.
                loader.IsRunning = false;
                loader.IsVisible = false;
                if (Device.OS == TargetPlatform.Android)
                {
                    // PopPopupAsync is the Rg.Plugins.Popup extension on the page's Navigation and
                    // removes the top popup page.
                    await Navigation.PopPopupAsync();
                }
                await DisplayAlert("Error", "No se pudieron cargar los partidos.", "OK");
                // Returning here keeps the Android popup from being popped a second time by the
                // block that follows the try.
                return;
            }

            // The success path mirrors the catch: the popup is dismissed on Android only, after
            // the round's branch has finished its calls.
            if (Device.OS == TargetPlatform.Android)
            {
                await Navigation.PopPopupAsync();
            }
        }
    }
}
