/*
 * Fills eight match slots, numbered 1 to 8, through the same chain of web-service calls, and keeps
 * the visitor pick for match 8. For slot N, jornadaN_0 asks a check endpoint for an ack flag. When
 * ack is true it calls jornadaN_1, which writes the header times and works out the time left until
 * fechaEntera. When ack is false it hides loadMovieN and calls jornadaN_1_update, which reads one
 * match object into the teams, league, event, flags and dates controls suffixed N (slot 1's
 * controls carry no suffix). jornadaN_1_loadResult fills the same controls from a StaticFunctions
 * URL and a nested json string instead. Every failed step hides loadMovieN, awaits an alert, shows
 * loadMovieN again and calls a method again, with no count or delay, and slots share no state, so
 * one slot's failures never block another.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using belvivex;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;


namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {
        // One client serves every request made by this page.
        private static readonly HttpClient jornadaHttpClient = new HttpClient();

        #region Eventos
        /// <summary>
        /// Only pops this page off the navigation stack; nothing in this handler sends selectionP8
        /// or any other pick to the service.
        /// </summary>
        async void Save_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopAsync();
        }
        /// <summary>
        /// Starts slot 1's chain, and it ends in one of three ways. If ack is true it hands off to
        /// jornada1_1. If ack is false it hides loadMovie and hands off to jornada1_1_update. On
        /// any failure it alerts and calls itself again.
        /// </summary>
        async void jornada1_0()
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                // host is concatenated directly in front of the relative path; no separator is
                // added here, so host and the path must join into a valid URL on their own.
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/chequeaJornadaJuegoN");
                // IsSuccessStatusCode is true only for 200 to 299, so a 404 or 500 goes to the
                // else branch, while a network failure thrown by GetAsync goes to the catch.
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    // If ack is missing or not a boolean, the explicit JToken cast throws, and the
                    // catch turns that into an alert and a repeat of this same check.
                    bool version = (bool)content["ack"];
                    if (version)
                    {
                        // The call is not awaited: jornada1_1 is async void, so this method
                        // finishes at once, and errors inside jornada1_1 go to its own catch, not
                        // the one below. loadMovie keeps its current state on this branch.
                        jornada1_1();
                    }
                    else
                    {
                        // The indicator is hidden before the details load. If the update then
                        // fails, its own catch shows loadMovie again around the alert.
                        loadMovie.IsVisible = false;
                        jornada1_1_update();
                    }
                }
                else
                {
                    // Hiding the indicator before the alert and showing it again afterwards keeps
                    // it visible only while a request is running or about to be retried.
                    loadMovie.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie.IsVisible = true;
                    // Because the alert is awaited, the retry starts only after that task
                    // completes. The call comes after an await, so each attempt begins on a fresh
                    // continuation, and repeated failures don't make the call stack deeper.
                    jornada1_0();
                }
            }
            catch
            {
                // The bare catch also receives parse errors from JObject.Parse and exceptions
                // thrown by GetAsync, and treats them all like a failed status: alert, then repeat
                // the check.
                loadMovie.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Error", "Ocurrió un error al obtener la partida");
                loadMovie.IsVisible = true;
                jornada1_0();
            }
        }
        /// <summary>
        /// Writes slot 1's header from horaIni and horaFin, then compares fechaEntera with the
        /// device clock to get the time left, never less than zero.
        /// </summary>
        async void jornada1_1()
        {
            try
            {
                // ts, fechaE and endTime are locals, so every call, including each retry, starts
                // them from scratch.
                TimeSpan ts = default(TimeSpan);
                string fechaE = "";
                string endTime = "";

                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoN");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    JToken items = content["Respuesta"];

                    // Respuesta is walked as a list, and each item overwrites fechaE, endTime and
                    // title.Text, so with several items the last one wins. If Respuesta is absent,
                    // enumerating it throws; if it has no items, fechaE is never assigned and the
                    // parse below fails. Both cases end in the catch.
                    foreach (var item in items)
                    {
                        fechaE = (string)item["fechaEntera"];
                        endTime = (string)item["fechaInicio"];
                        // title shows horaIni and horaFin separated by three spaces; 10:00 and
                        // 12:00 give "10:00   12:00".
                        title.Text = (string)item["horaIni"] + "   " + (string)item["horaFin"];
                    }

                    // The current UTC time is converted to the device's local time so that it can
                    // be compared with fechaE, which is parsed without any time zone.
                    DateTime today = DateTime.UtcNow;
                    DateTime localTime = today.ToLocalTime();
                    // InvariantCulture makes the same server string parse the same way whatever
                    // the device language is. A string that does not parse throws FormatException
                    // into the catch.
                    DateTime endDT = DateTime.Parse(fechaE, System.Globalization.CultureInfo.InvariantCulture);
                    // Only the clock values are compared. With endDT at 18:00 and a local time of
                    // 17:30 on the same day, ts becomes 00:30:00; at 18:00 or later ts is set to
                    // zero instead of going negative.
                    if (localTime >= endDT)
                    {
                        ts = new TimeSpan(0, 0, 0);
                    }
                    else
                    {
                        ts = (endDT - localTime);
                    }
                }
                else
                {
                    // A non-success status gets the same hide, alert, show treatment as an
                    // exception; only the alert text differs.
                    loadMovie.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie.IsVisible = true;
                    // The retry calls this method again, not jornada1_0, so ack is not checked
                    // again before the next attempt.
                    jornada1_1();
                }

            }
            catch
            {
                loadMovie.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie.IsVisible = true;
                jornada1_1();
            }    
        }
        /// <summary>
        /// Fills slot 1 with a single match. Unlike jornada1_1, this method reads Respuesta as one
        /// object with named fields, not as a list.
        /// </summary>
        async void jornada1_1_update() //cargar resultado
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoAcG");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());

                    // Indexing Respuesta by name throws if it is an array. A missing field comes
                    // back as null, and ToString on it throws. Either way the catch below takes
                    // over.
                    var fechaEntera = content["Respuesta"]["fechaEntera"].ToString();
                    var fechaInicio = content["Respuesta"]["fechaInicio"].ToString();
                    // set1 gathers the response fields under fixed keys. Each key is added exactly
                    // once, so Add never meets a duplicate in a single call.
                    Dictionary<string, string> set1 = new Dictionary<string, string>();
                    set1.Add("ID_Juego", content["Respuesta"]["ID_Juego"].ToString());
                    set1.Add("Local", content["Respuesta"]["Local"].ToString());
                    set1.Add("Visitante", content["Respuesta"]["Visitante"].ToString());
                    set1.Add("liga", content["Respuesta"]["liga"].ToString());
                    set1.Add("evento", content["Respuesta"]["evento"].ToString());
                    set1.Add("LocalImg", content["Respuesta"]["LocalImg"].ToString());
                    set1.Add("VisitanteImg", content["Respuesta"]["VisitanteImg"].ToString());
                    // The two dates are stored under the shorter keys fechaE and fechaI, and those
                    // keys are what the date labels read below.
                    set1.Add("fechaE", fechaEntera);
                    set1.Add("fechaI", fechaInicio);


                    local.Text = (string)set1["Local"];
                    visitante.Text = (string)set1["Visitante"];
                    jor.Text = (string)set1["evento"];
                    liga.Text = (string)set1["liga"];

                    // The image paths from the service are appended to host, and the resulting
                    // string is assigned as the image source; a null field would already have
                    // thrown above.
                    local_i.Source = StaticFunctions.host + set1["LocalImg"];
                    visitante_i.Source = StaticFunctions.host + set1["VisitanteImg"];

                    // fromresult takes fechaEntera and toresult takes fechaInicio, both formatted
                    // by PickerDate.getDateNotation.
                    fromresult.Text = PickerDate.getDateNotation((string)set1["fechaE"]);
                    toresult.Text = PickerDate.getDateNotation((string)set1["fechaI"]);
                }
                else
                {
                    // A failed status retries this method, so the next attempt asks the match
                    // endpoint again.
                    loadMovie.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie.IsVisible = true;
                    jornada1_1_update();
                }
            }
            catch
            {
                loadMovie.IsVisible = false;
                // The alert includes title.Text as it stands at this moment: either what an
                // earlier jornada1_1 wrote there, or the label's initial text.
                await StaticFunctions.Unsuccessfullyalert(this, "Updating " + title.Text, "Error al actualizar la jornada " + title.Text);
                loadMovie.IsVisible = true;
                jornada1_1_update();
            }
        }

        //DINÁMICO
        public async void jornada1_1_loadResult()
        {
            // Fills slot 1 from StaticFunctions.URL_JORNADA1_0 instead of the fixed paths above. A
            // non-success status leaves every control unchanged and shows no alert, and loadMovie
            // is never touched.
            try
            {
                HttpClient httpClient = jornadaHttpClient;

                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.URL_JORNADA1_0);
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    JToken items = content["Respuesta"];
                    var json = "";

                    // Only the json field of the last item is kept. If Respuesta has no items, json
                    // keeps its initial value when it is passed to generarDatosDinamicos.
                    foreach (var item in items)
                    {
                        json = item["json"].ToString();
                    }

                    // The result is looked up by name below, so every key read here has to be present
                    // in what generarDatosDinamicos returns.
                    var datos = StaticFunctions.generarDatosDinamicos(json);


                    local.Text = datos["Local"];
                    visitante.Text = datos["Visitante"];
                    liga.Text = datos["liga"];
                    // This path writes the event into jornada, while jornada1_1_update writes it into
                    // jor.
                    jornada.Text = datos["evento"];
                    // Remove(0, 7) drops the first seven characters of each image value before host is
                    // added; for example "abcdefgimg/l.png" becomes "img/l.png". A value shorter than
                    // seven characters makes Remove throw ArgumentOutOfRangeException.
                    string l1 = datos["LocalImg"].Remove(0, 7);
                    string l2 = datos["VisitanteImg"].Remove(0, 7);
                    local_i.Source = StaticFunctions.host + l1;
                    visitante_i.Source = StaticFunctions.host + l2;

                    // This path reads fechaIni and fechaFin and formats them with GetDate rather than
                    // getDateNotation. The title becomes GetTime of fechaEntera plus status: "18:00"
                    // and "open" give "18:00 - open".
                    fromresult.Text = PickerDate.GetDate(datos["fechaIni"]);
                    toresult.Text = PickerDate.GetDate(datos["fechaFin"]);
                    string fecha = PickerDate.GetTime(datos["fechaEntera"]);
                    title.Text = fecha + " - " + datos["status"];

                }
            }
            catch
            {
                await StaticFunctions.Unsuccessfullyalert(this, "Error", "Ocurrió un error al obtener la partida");
            }
        }
        #endregion
        /// <summary>
        /// Slot 2 runs the same check as slot 1 against the N2 endpoint. It touches only loadMovie2
        /// and the controls suffixed 2, so a retry loop in another slot does not delay it.
        /// </summary>
        async void jornada2_0()
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/chequeaJornadaJuegoN2");
                if (response.IsSuccessStatusCode)
                {

                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    // ack is read again on every attempt, so a slot can take the header path on
                    // one attempt and the details path on the next.
                    bool version = (bool)content["ack"];
                    if (version)
                    {
                        // Not awaited. jornada2_1 keeps its own error handling, and loadMovie2
                        // keeps its current state on this branch.
                        jornada2_1();
                    }
                    else
                    {

                        // loadMovie2 is hidden before the details request starts. Only a failure
                        // inside jornada2_1_update shows it again.
                        loadMovie2.IsVisible = false;
                        jornada2_1_update();
                    }
                }
                else
                {
                    loadMovie2.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie2.IsVisible = true;
                    // The check is repeated right after the alert task completes, with nothing
                    // counting the attempts.
                    jornada2_0();
                }
            }
            catch
            {
                loadMovie2.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie2.IsVisible = true;
                jornada2_0();
            }
        }
        /// <summary>
        /// Writes title2 from the header endpoint for slot 2 and computes the time left until
        /// fechaEntera in ts, never below zero.
        /// </summary>
        async void jornada2_1()
        {
            try
            {
                TimeSpan ts = default(TimeSpan);
                string fechaE = "";
                string endTime = "";

                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoN2");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    JToken items = content["Respuesta"];
                    // The last item wins. If the items have horaIni 09:00 and then 11:00, title2
                    // ends up showing the second item's times.
                    foreach (var item in items)
                    {
                        fechaE = (string)item["fechaEntera"];
                        endTime = (string)item["fechaInicio"];
                        title2.Text = (string)item["horaIni"] + "   " + (string)item["horaFin"];
                    }

                    DateTime today = DateTime.UtcNow;
                    DateTime localTime = today.ToLocalTime();
                    // fechaEntera must be in a form that DateTime.Parse accepts under
                    // InvariantCulture; otherwise the catch alerts and this method runs again.
                    DateTime endDT = DateTime.Parse(fechaE, System.Globalization.CultureInfo.InvariantCulture);
                    // If the end time has already passed, ts is zero rather than a negative span.
                    if (localTime >= endDT)
                    {
                        ts = new TimeSpan(0, 0, 0);
                    }
                    else
                    {

                        ts = (endDT - localTime);
                    }
                }
                else
                {
                    loadMovie2.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie2.IsVisible = true;
                    // Repeats this same header request, not the ack check in jornada2_0.
                    jornada2_1();
                }

            }
            catch
            {
                loadMovie2.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie2.IsVisible = true;
                jornada2_1();
            }
        }
        /// <summary>
        /// Fills the slot 2 match from the AcG2 endpoint, which returns Respuesta as a single
        /// object with named fields.
        /// </summary>
        async void jornada2_1_update() //cargar resultado
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoAcG2");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());

                    // Both dates are read before set1 is built, so a missing date field throws
                    // before anything is added or shown.
                    var fechaEntera = content["Respuesta"]["fechaEntera"].ToString();
                    var fechaInicio = content["Respuesta"]["fechaInicio"].ToString();
                    Dictionary<string, string> set1 = new Dictionary<string, string>();
                    set1.Add("ID_Juego", content["Respuesta"]["ID_Juego"].ToString());
                    set1.Add("Local", content["Respuesta"]["Local"].ToString());
                    set1.Add("Visitante", content["Respuesta"]["Visitante"].ToString());
                    set1.Add("liga", content["Respuesta"]["liga"].ToString());
                    set1.Add("evento", content["Respuesta"]["evento"].ToString());
                    set1.Add("LocalImg", content["Respuesta"]["LocalImg"].ToString());
                    set1.Add("VisitanteImg", content["Respuesta"]["VisitanteImg"].ToString());
                    set1.Add("fechaE", fechaEntera);
                    set1.Add("fechaI", fechaInicio);


                    // The labels are written only after every field has been read, so a response
                    // missing any field leaves all of slot 2's labels unchanged.
                    local2.Text = (string)set1["Local"];
                    visitante2.Text = (string)set1["Visitante"];
                    jor2.Text = (string)set1["evento"];
                    liga2.Text = (string)set1["liga"];
                    local_i2.Source = StaticFunctions.host + set1["LocalImg"];
                    visitante_i2.Source = StaticFunctions.host + set1["VisitanteImg"];

                    // fromresult2 and toresult2 take fechaEntera and fechaInicio in that order,
                    // both through getDateNotation.
                    fromresult2.Text = PickerDate.getDateNotation((string)set1["fechaE"]);
                    toresult2.Text = PickerDate.getDateNotation((string)set1["fechaI"]);
                    local_i2.Source = StaticFunctions.host + set1["LocalImg"];
                    visitante_i2.Source = StaticFunctions.host + set1["VisitanteImg"];

                }
                else
                {
                    loadMovie2.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie2.IsVisible = true;
                    // A failed status requests the details again through this method.
                    jornada2_1_update();
                }
            }
            catch
            {
                loadMovie2.IsVisible = false;
                // Both the alert title and its message quote title2.Text as it stands now, so
                // their wording depends on what an earlier header call wrote.
                await StaticFunctions.Unsuccessfullyalert(this, "Updating " + title2.Text, "Error al actualizar la jornada " + title2.Text);
                loadMovie2.IsVisible = true;
                jornada2_1_update();
            }
        }

        //DINÁMICO
        public async void jornada2_1_loadResult()
        {
            // Fills slot 2 from StaticFunctions.URL_JORNADA2_0. A non-success status skips
            // everything, with no alert and no retry.
            HttpClient httpClient = jornadaHttpClient;

            HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.URL_JORNADA2_0);
            if (response.IsSuccessStatusCode)
            {
                JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                JToken items = content["Respuesta"];
                var json = "";

                // If Respuesta has several items, only the last one's json field is passed on.
                foreach (var item in items)
                {
                    json = item["json"].ToString();
                }

                var datos = StaticFunctions.generarDatosDinamicos(json);


                local2.Text = datos["Local"];
                visitante2.Text = datos["Visitante"];
                liga2.Text = datos["liga"];
                // The event goes into jornada2 here, while the update path writes it into jor2.
                jornada2.Text = datos["evento"];
                // Both image values lose their first seven characters before host is prepended, so
                // the service must send values at least that long.
                string l1 = datos["LocalImg"].Remove(0, 7);
                string l2 = datos["VisitanteImg"].Remove(0, 7);
                local_i2.Source = StaticFunctions.host + l1;
                visitante_i2.Source = StaticFunctions.host + l2;

                fromresult2.Text = PickerDate.GetDate(datos["fechaIni"]);
                toresult2.Text = PickerDate.GetDate(datos["fechaFin"]);
                string fecha = PickerDate.GetTime(datos["fechaEntera"]);
                // The title joins the GetTime result and status with " - "; "20:30" and "closed"
                // give "20:30 - closed".
                title2.Text = fecha + " - " + datos["status"];

            }
        }
        /// <summary>
        /// Slot 3 follows the same check, header and details chain against the N3 endpoints,
        /// driving loadMovie3 and the controls suffixed 3.
        /// </summary>
        async void jornada3_0()
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/chequeaJornadaJuegoN3");
                if (response.IsSuccessStatusCode)
                {

                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    // The cast needs a boolean ack. A null or text value throws, and the catch
                    // repeats this check.
                    bool version = (bool)content["ack"];
                    if (version)
                    {
                        jornada3_1();
                    }
                    else
                    {
                        // Hidden here because jornada3_1_update doesn't hide loadMovie3 when it
                        // succeeds.
                        loadMovie3.IsVisible = false;
                        jornada3_1_update();
                    }
                }
                else
                {
                    loadMovie3.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "Oops", "No hay conexión");
                    loadMovie3.IsVisible = true;
                    // A non-success status and an exception both lead back to this same check
                    // after the alert.
                    jornada3_0();
                }
            }
            catch
            {
                loadMovie3.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie3.IsVisible = true;
                jornada3_0();
            }
        }
        /// <summary>
        /// Writes slot 3's header and computes ts against the device's local time.
        /// </summary>
        async void jornada3_1()
        {
            try
            {
                TimeSpan ts = default(TimeSpan);
                string fechaE = "";
                string endTime = "";

                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoN3");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    JToken items = content["Respuesta"];
                    // Each pass overwrites title3, so the label shows only the last item's horaIni
                    // and horaFin.
                    foreach (var item in items)
                    {

                        fechaE = (string)item["fechaEntera"];
                        endTime = (string)item["fechaInicio"];
                        title3.Text = (string)item["horaIni"] + "   " + (string)item["horaFin"];
                    }

                    DateTime today = DateTime.UtcNow;
                    DateTime localTime = today.ToLocalTime();
                    // endDT has no time zone attached, and the comparison below uses the clock
                    // values as they are, so fechaEntera is treated as local time.
                    DateTime endDT = DateTime.Parse(fechaE, System.Globalization.CultureInfo.InvariantCulture);
                    // Example: with endDT at 21:00 and the device at 19:45, ts is 01:15:00; at
                    // 21:00 or later it is zero.
                    if (localTime >= endDT)
                    {
                        ts = new TimeSpan(0, 0, 0);
                    }
                    else
                    {

                        ts = (endDT - localTime);
                    }
                }
                else
                {
                    loadMovie3.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "Oops", "No hay conexión");
                    loadMovie3.IsVisible = true;
                    // Retries this header request itself; ack is not checked again.
                    jornada3_1();
                }

            }
            catch
            {
                loadMovie3.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie3.IsVisible = true;
                jornada3_1();
            }
        }
        /// <summary>
        /// Loads the slot 3 match from AcG3 and writes it into the controls suffixed 3.
        /// </summary>
        async void jornada3_1_update() //cargar resultado
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoAcG3");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());

                    // Respuesta must be an object here; if it is an array, as in the header
                    // endpoint, indexing it by name throws.
                    var fechaEntera = content["Respuesta"]["fechaEntera"].ToString();
                    var fechaInicio = content["Respuesta"]["fechaInicio"].ToString();
                    Dictionary<string, string> set1 = new Dictionary<string, string>();
                    set1.Add("ID_Juego", content["Respuesta"]["ID_Juego"].ToString());
                    set1.Add("Local", content["Respuesta"]["Local"].ToString());
                    set1.Add("Visitante", content["Respuesta"]["Visitante"].ToString());
                    set1.Add("liga", content["Respuesta"]["liga"].ToString());
                    set1.Add("evento", content["Respuesta"]["evento"].ToString());
                    set1.Add("LocalImg", content["Respuesta"]["LocalImg"].ToString());
                    set1.Add("VisitanteImg", content["Respuesta"]["VisitanteImg"].ToString());
                    set1.Add("fechaE", fechaEntera);
                    set1.Add("fechaI", fechaInicio);


                    // set1 only repackages the response, so each label gets exactly the text of
                    // its JSON field.
                    local3.Text = (string)set1["Local"];
                    visitante3.Text = (string)set1["Visitante"];
                    jor3.Text = (string)set1["evento"];
                    liga3.Text = (string)set1["liga"];
                    local_i3.Source = StaticFunctions.host + set1["LocalImg"];
                    visitante_i3.Source = StaticFunctions.host + set1["VisitanteImg"];

                    // fechaEntera goes to fromresult3 and fechaInicio to toresult3.
                    fromresult3.Text = PickerDate.getDateNotation((string)set1["fechaE"]);
                    toresult3.Text = PickerDate.getDateNotation((string)set1["fechaI"]);
                    local_i3.Source = StaticFunctions.host + set1["LocalImg"];
                    visitante_i3.Source = StaticFunctions.host + set1["VisitanteImg"];
                }
                else
                {
                    loadMovie3.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie3.IsVisible = true;
                    // A failed status repeats the details request.
                    jornada3_1_update();
                }
            }
            catch
            {
                loadMovie3.IsVisible = false;
                // The alert quotes title3.Text as it stands now, so its wording depends on what an
                // earlier header call wrote.
                await StaticFunctions.Unsuccessfullyalert(this, "Updating " + title3.Text, "Error al actualizar la jornada " + title3.Text);
                loadMovie3.IsVisible = true;
                jornada3_1_update();
            }
        }

        //DINÁMICO
        public async void jornada3_1_loadResult()
        {
            // Fills slot 3 from StaticFunctions.URL_JORNADA3_0. A non-success status leaves the
            // slot as it was, with no alert.
            HttpClient httpClient = jornadaHttpClient;

            HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.URL_JORNADA3_0);
            if (response.IsSuccessStatusCode)
            {
                JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                JToken items = content["Respuesta"];
                var json = "";

                // Only the last item's json field survives the loop.
                foreach (var item in items)
                {
                    json = item["json"].ToString();
                }

                var datos = StaticFunctions.generarDatosDinamicos(json);


                local3.Text = datos["Local"];
                visitante3.Text = datos["Visitante"];
                liga3.Text = datos["liga"];
                // The event goes into jornada3 on this path and into jor3 on the update path.
                jornada3.Text = datos["evento"];
                // For example, "abcdefgteam3.png" becomes "team3.png" before host is prepended.
                string l1 = datos["LocalImg"].Remove(0, 7);
                string l2 = datos["VisitanteImg"].Remove(0, 7);
                local_i3.Source = StaticFunctions.host + l1;
                visitante_i3.Source = StaticFunctions.host + l2;

                // This path shows fechaIni and fechaFin, while the update path shows fechaEntera
                // and fechaInicio in the same two labels.
                fromresult3.Text = PickerDate.GetDate(datos["fechaIni"]);
                toresult3.Text = PickerDate.GetDate(datos["fechaFin"]);
                string fecha = PickerDate.GetTime(datos["fechaEntera"]);
                title3.Text = fecha + " - " + datos["status"];

            }
        }
        /// <summary>
        /// Slot 4's check against the N4 endpoint, driving loadMovie4 and the controls suffixed 4.
        /// </summary>
        async void jornada4_0()
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/chequeaJornadaJuegoN4");
                if (response.IsSuccessStatusCode)
                {

                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    // A true ack sends slot 4 to the header path, and a false ack sends it to the
                    // details path.
                    bool version = (bool)content["ack"];
                    if (version)
                    {
                        jornada4_1();
                    }
                    else
                    {
                        loadMovie4.IsVisible = false;
                        jornada4_1_update();
                    }
                }
                else
                {
                    loadMovie4.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "Oops", "No hay conexión");
                    loadMovie4.IsVisible = true;
                    // Each failure shows one alert, and the next request goes out only after that
                    // alert task completes.
                    jornada4_0();
                }
            }
            catch
            {
                loadMovie4.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie4.IsVisible = true;
                jornada4_0();
            }
        }
        /// <summary>
        /// Writes title4 from the N4 header endpoint and computes ts until fechaEntera, never below
        /// zero.
        /// </summary>
        async void jornada4_1()
        {
            try
            {
                TimeSpan ts = default(TimeSpan);
                string fechaE = "";
                string endTime = "";

                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoN4");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    JToken items = content["Respuesta"];
                    // Later items overwrite earlier ones, so with three items only the third one's
                    // values are kept.
                    foreach (var item in items)
                    {

                        fechaE = (string)item["fechaEntera"];
                        endTime = (string)item["fechaInicio"];
                        title4.Text = (string)item["horaIni"] + "   " + (string)item["horaFin"];
                    }

                    DateTime today = DateTime.UtcNow;
                    DateTime localTime = today.ToLocalTime();
                    // A date string that does not parse under InvariantCulture throws into the
                    // catch, which alerts and calls this method again.
                    DateTime endDT = DateTime.Parse(fechaE, System.Globalization.CultureInfo.InvariantCulture);
                    if (localTime >= endDT)
                    {
                        ts = new TimeSpan(0, 0, 0);
                    }
                    else
                    {

                        ts = (endDT - localTime);
                    }
                }
                else
                {
                    loadMovie4.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie4.IsVisible = true;
                    // Repeats the header request; the ack check in jornada4_0 is not run again.
                    jornada4_1();
                }

            }
            catch
            {
                loadMovie4.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie4.IsVisible = true;
                jornada4_1();
            }
        }
        /// <summary>
        /// Loads slot 4's match details from AcG4 as a single Respuesta object.
        /// </summary>
        async void jornada4_1_update() //cargar resultado
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoAcG4");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());

                    // Every field is read with ToString, so a missing field throws
                    // NullReferenceException before any label changes.
                    var fechaEntera = content["Respuesta"]["fechaEntera"].ToString();
                    var fechaInicio = content["Respuesta"]["fechaInicio"].ToString();
                    Dictionary<string, string> set1 = new Dictionary<string, string>();
                    set1.Add("ID_Juego", content["Respuesta"]["ID_Juego"].ToString());
                    set1.Add("Local", content["Respuesta"]["Local"].ToString());
                    set1.Add("Visitante", content["Respuesta"]["Visitante"].ToString());
                    set1.Add("liga", content["Respuesta"]["liga"].ToString());
                    set1.Add("evento", content["Respuesta"]["evento"].ToString());
                    set1.Add("LocalImg", content["Respuesta"]["LocalImg"].ToString());
                    set1.Add("VisitanteImg", content["Respuesta"]["VisitanteImg"].ToString());
                    set1.Add("fechaE", fechaEntera);
                    set1.Add("fechaI", fechaInicio);

                    // In this slot the labels and dates are written before the two flag images.
                    local4.Text = (string)set1["Local"];
                    visitante4.Text = (string)set1["Visitante"];
                    jor4.Text = (string)set1["evento"];
                    liga4.Text = (string)set1["liga"];
                    fromresult4.Text = PickerDate.getDateNotation((string)set1["fechaE"]);
                    toresult4.Text = PickerDate.getDateNotation((string)set1["fechaI"]);
                    // Each flag image is host followed by the path from the service, with nothing
                    // stripped from the path.
                    local_i4.Source = StaticFunctions.host + set1["LocalImg"];
                    visitante_i4.Source = StaticFunctions.host + set1["VisitanteImg"];
                }
                else
                {
                    loadMovie4.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie4.IsVisible = true;
                    // A failed status repeats this method, so the next attempt asks the details
                    // endpoint.
                    jornada4_1_update();
                }
            }
            catch
            {
                loadMovie4.IsVisible = false;
                // Unlike the slot 1 to 3 update alerts, this one has an empty title and does not
                // quote title4.Text.
                await StaticFunctions.Unsuccessfullyalert(this, "", "Ocurrió un error al obtener la partida");
                loadMovie4.IsVisible = true;
                jornada4_1_update();
            }
        }

        //DINÁMICO
        public async void jornada4_1_loadResult()
        {
            // Fills slot 4 from StaticFunctions.URL_JORNADA4_0. A non-success status leaves the
            // slot untouched and shows no alert.
            HttpClient httpClient = jornadaHttpClient;

            HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.URL_JORNADA4_0);
            if (response.IsSuccessStatusCode)
            {
                JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                JToken items = content["Respuesta"];
                var json = "";

                foreach (var item in items)
                {
                    // The loop keeps only the json field of the last item.
                    json = item["json"].ToString();
                }

                var datos = StaticFunctions.generarDatosDinamicos(json);


                local4.Text = datos["Local"];
                visitante4.Text = datos["Visitante"];
                liga4.Text = datos["liga"];
                // The event goes into jornada4 here and into jor4 on the update path.
                jornada4.Text = datos["evento"];
                // The first seven characters of each image value are dropped before host is
                // prepended; a shorter value makes Remove throw.
                string l1 = datos["LocalImg"].Remove(0, 7);
                string l2 = datos["VisitanteImg"].Remove(0, 7);
                local_i4.Source = StaticFunctions.host + l1;
                visitante_i4.Source = StaticFunctions.host + l2;

                fromresult4.Text = PickerDate.GetDate(datos["fechaIni"]);
                toresult4.Text = PickerDate.GetDate(datos["fechaFin"]);
                string fecha = PickerDate.GetTime(datos["fechaEntera"]);
                // The title joins GetTime of fechaEntera with status, separated by " - ".
                title4.Text = fecha + " - " + datos["status"];

            }
        }
        /// <summary>
        /// Slot 5's check against the N5 endpoint, driving loadMovie5 and the controls suffixed 5.
        /// </summary>
        async void jornada5_0()
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/chequeaJornadaJuegoN5");
                if (response.IsSuccessStatusCode)
                {

                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    // Missing or non-boolean ack values throw in the cast and are retried through
                    // the catch.
                    bool version = (bool)content["ack"];
                    if (version)
                    {
                        jornada5_1();

                    }
                    else
                    {
                        loadMovie5.IsVisible = false;
                        // loadMovie5 stays hidden while the details load, unless the update fails
                        // and its catch shows it again.
                        jornada5_1_update();
                    }
                }
                else
                {
                    loadMovie5.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "Oops", "No hay conexión");
                    loadMovie5.IsVisible = true;
                    // Calls this check again with no upper limit, each time after the alert task
                    // completes.
                    jornada5_0();
                }
            }
            catch
            {
                loadMovie5.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie5.IsVisible = true;
                jornada5_0();
            }
        }
        /// <summary>
        /// Writes title5 from the N5 header endpoint and computes ts against the device's local
        /// time.
        /// </summary>
        async void jornada5_1()
        {
            try
            {
                TimeSpan ts = default(TimeSpan);
                string fechaE = "";
                string endTime = "";

                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoN5");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    JToken items = content["Respuesta"];
                    // Each item overwrites fechaE, endTime and title5, so only the last item's
                    // values count.
                    foreach (var item in items)
                    {

                        fechaE = (string)item["fechaEntera"];
                        endTime = (string)item["fechaInicio"];
                        title5.Text = (string)item["horaIni"] + "   " + (string)item["horaFin"];
                    }

                    DateTime today = DateTime.UtcNow;
                    DateTime localTime = today.ToLocalTime();
                    DateTime endDT = DateTime.Parse(fechaE, System.Globalization.CultureInfo.InvariantCulture);
                    // Example: with endDT at 16:10 and local time 16:00, ts is 00:10:00; from
                    // 16:10 on it is zero.
                    if (localTime >= endDT)
                    {
                        ts = new TimeSpan(0, 0, 0);
                    }
                    else
                    {

                        ts = (endDT - localTime);
                    }
                }
                else
                {
                    loadMovie5.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie5.IsVisible = true;
                    // Repeats this header request after the alert; the ack check is not repeated.
                    jornada5_1();
                }

            }
            catch
            {
                loadMovie5.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie5.IsVisible = true;
                jornada5_1();
            }
        }
        /// <summary>
        /// Loads slot 5's match details from AcG5 and writes the controls suffixed 5.
        /// </summary>
        async void jornada5_1_update() //cargar resultado
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoAcG5");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());

                    // Both dates are read first, so a response without them throws before set1
                    // exists.
                    var fechaEntera = content["Respuesta"]["fechaEntera"].ToString();
                    var fechaInicio = content["Respuesta"]["fechaInicio"].ToString();
                    Dictionary<string, string> set1 = new Dictionary<string, string>();
                    set1.Add("ID_Juego", content["Respuesta"]["ID_Juego"].ToString());
                    set1.Add("Local", content["Respuesta"]["Local"].ToString());
                    set1.Add("Visitante", content["Respuesta"]["Visitante"].ToString());
                    set1.Add("liga", content["Respuesta"]["liga"].ToString());
                    set1.Add("evento", content["Respuesta"]["evento"].ToString());
                    set1.Add("LocalImg", content["Respuesta"]["LocalImg"].ToString());
                    set1.Add("VisitanteImg", content["Respuesta"]["VisitanteImg"].ToString());
                    set1.Add("fechaE", fechaEntera);
                    set1.Add("fechaI", fechaInicio);

                    // Labels come straight from set1, so the text shown is exactly what the
                    // service sent.
                    local5.Text = (string)set1["Local"];
                    visitante5.Text = (string)set1["Visitante"];
                    jor5.Text = (string)set1["evento"];
                    liga5.Text = (string)set1["liga"];
                    // fromresult5 shows fechaEntera and toresult5 shows fechaInicio, both through
                    // getDateNotation.
                    fromresult5.Text = PickerDate.getDateNotation((string)set1["fechaE"]);
                    toresult5.Text = PickerDate.getDateNotation((string)set1["fechaI"]);
                    local_i5.Source = StaticFunctions.host + set1["LocalImg"];
                    visitante_i5.Source = StaticFunctions.host + set1["VisitanteImg"];
                }
                else
                {
                    loadMovie5.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie5.IsVisible = true;
                    // A failed status repeats the details request.
                    jornada5_1_update();
                }
            }
            catch
            {
                loadMovie5.IsVisible = false;
                // The message joins its text and title5.Text with no space in between, so a title
                // of "10:00   12:00" is appended directly after the last word.
                await StaticFunctions.Unsuccessfullyalert(this, "Updating " + title5.Text, "Error al actualizar la jornada" + title5.Text);
                loadMovie5.IsVisible = true;
                jornada5_1_update();
            }
        }

        //DINÁMICO
        public async void jornada5_1_loadResult()
        {
            // Fills slot 5 from StaticFunctions.URL_JORNADA5_0. A non-success status means nothing
            // changes and no alert appears.
            HttpClient httpClient = jornadaHttpClient;

            HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.URL_JORNADA5_0);
            if (response.IsSuccessStatusCode)
            {
                JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                JToken items = content["Respuesta"];
                var json = "";

                foreach (var item in items)
                {

                    // Only the final item's json field reaches generarDatosDinamicos.
                    json = item["json"].ToString();
                }

                var datos = StaticFunctions.generarDatosDinamicos(json);
                local5.Text = datos["Local"];
                visitante5.Text = datos["Visitante"];
                liga5.Text = datos["liga"];
                // On this path the event goes into jornada5, not jor5.
                jornada5.Text = datos["evento"];
                // Dropping the first seven characters turns "abcdefgflag5.png" into "flag5.png"
                // before host is prepended.
                string l1 = datos["LocalImg"].Remove(0, 7);
                string l2 = datos["VisitanteImg"].Remove(0, 7);
                local_i5.Source = StaticFunctions.host + l1;
                visitante_i5.Source = StaticFunctions.host + l2;

                // fechaIni and fechaFin go through GetDate here, not getDateNotation.
                fromresult5.Text = PickerDate.GetDate(datos["fechaIni"]);
                toresult5.Text = PickerDate.GetDate(datos["fechaFin"]);
                string fecha = PickerDate.GetTime(datos["fechaEntera"]);
                title5.Text = fecha + " - " + datos["status"];

            }
        }
        /// <summary>
        /// Slot 6's check against the N6 endpoint, driving loadMovie6 and the controls suffixed 6.
        /// </summary>
        async void jornada6_0()
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/chequeaJornadaJuegoN6");
                if (response.IsSuccessStatusCode)
                {

                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    bool version = (bool)content["ack"];
                    // ack alone chooses between the header path and the details path.
                    if (version)
                    {
                        jornada6_1();
                    }
                    else
                    {
                        loadMovie6.IsVisible = false;
                        jornada6_1_update();
                    }
                }
                else
                {
                    loadMovie6.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "Oops", "No hay conexión");
                    loadMovie6.IsVisible = true;
                    // After the alert completes the check runs again, and it keeps doing so while
                    // the request fails.
                    jornada6_0();
                }
            }
            catch
            {
                loadMovie6.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie6.IsVisible = true;
                jornada6_0();
            }
        }
        /// <summary>
        /// Writes title6 from the N6 header endpoint and computes ts until fechaEntera.
        /// </summary>
        async void jornada6_1()
        {
            try
            {
                TimeSpan ts = default(TimeSpan);
                string fechaE = "";
                string endTime = "";

                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoN6");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    JToken items = content["Respuesta"];
                    // If Respuesta is absent the enumeration throws, and if it is empty the parse
                    // below fails; both reach the catch.
                    foreach (var item in items)
                    {

                        fechaE = (string)item["fechaEntera"];
                        endTime = (string)item["fechaInicio"];
                        title6.Text = (string)item["horaIni"] + "   " + (string)item["horaFin"];
                    }

                    DateTime today = DateTime.UtcNow;
                    DateTime localTime = today.ToLocalTime();
                    DateTime endDT = DateTime.Parse(fechaE, System.Globalization.CultureInfo.InvariantCulture);
                    // Once the local time reaches endDT, ts is zero instead of a negative span.
                    if (localTime >= endDT)
                    {
                        ts = new TimeSpan(0, 0, 0);
                    }
                    else
                    {

                        ts = (endDT - localTime);
                    }
                }
                else
                {
                    loadMovie6.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "Oops", "No hay conexión");
                    loadMovie6.IsVisible = true;
                    // Retries this header request itself.
                    jornada6_1();
                }

            }
            catch
            {
                loadMovie6.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie6.IsVisible = true;
                jornada6_1();
            }
        }
        /// <summary>
        /// Loads slot 6's match details from AcG6 as a single object.
        /// </summary>
        async void jornada6_1_update() //cargar resultado
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoAcG6");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());

                    var fechaEntera = content["Respuesta"]["fechaEntera"].ToString();
                    var fechaInicio = content["Respuesta"]["fechaInicio"].ToString();
                    // Every key is added once per call, so Add cannot throw for duplicates here; a
                    // null field would already have thrown in ToString.
                    Dictionary<string, string> set1 = new Dictionary<string, string>();
                    set1.Add("ID_Juego", content["Respuesta"]["ID_Juego"].ToString());
                    set1.Add("Local", content["Respuesta"]["Local"].ToString());
                    set1.Add("Visitante", content["Respuesta"]["Visitante"].ToString());
                    set1.Add("liga", content["Respuesta"]["liga"].ToString());
                    set1.Add("evento", content["Respuesta"]["evento"].ToString());
                    set1.Add("LocalImg", content["Respuesta"]["LocalImg"].ToString());
                    set1.Add("VisitanteImg", content["Respuesta"]["VisitanteImg"].ToString());
                    set1.Add("fechaE", fechaEntera);
                    set1.Add("fechaI", fechaInicio);

                    local6.Text = (string)set1["Local"];
                    visitante6.Text = (string)set1["Visitante"];
                    jor6.Text = (string)set1["evento"];
                    liga6.Text = (string)set1["liga"];

                    // Dates are written before the flag images, and fechaEntera goes to
                    // fromresult6.
                    fromresult6.Text = PickerDate.getDateNotation((string)set1["fechaE"]);
                    toresult6.Text = PickerDate.getDateNotation((string)set1["fechaI"]);
                    local_i6.Source = StaticFunctions.host + set1["LocalImg"];
                    visitante_i6.Source = StaticFunctions.host + set1["VisitanteImg"];
                }
                else
                {
                    loadMovie6.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie6.IsVisible = true;
                    // A failed status repeats this request.
                    jornada6_1_update();
                }
            }
            catch
            {
                loadMovie6.IsVisible = false;
                // Neither part of the alert has a space before title6.Text; "Updating" is joined
                // directly to the title text.
                await StaticFunctions.Unsuccessfullyalert(this, "Updating" + title6.Text, "Error al actualizar la jornada" + title6.Text);
                loadMovie6.IsVisible = true;
                jornada6_1_update();
            }
        }

        //DINÁMICO
        public async void jornada6_1_loadResult()
        {
            // Fills slot 6 from StaticFunctions.URL_JORNADA6_0. A non-success status leaves the
            // slot as it was, with no alert.
            HttpClient httpClient = jornadaHttpClient;

            HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.URL_JORNADA6_0);
            if (response.IsSuccessStatusCode)
            {
                JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                JToken items = content["Respuesta"];
                var json = "";

                foreach (var item in items)
                {
                    // With several items only the last json string is used.
                    json = item["json"].ToString();
                }

                var datos = StaticFunctions.generarDatosDinamicos(json);


                local6.Text = datos["Local"];
                visitante6.Text = datos["Visitante"];
                liga6.Text = datos["liga"];
                // The event goes into jornada6 here and into jor6 on the update path.
                jornada6.Text = datos["evento"];
                // Each image value loses its first seven characters, so a value shorter than seven
                // characters throws ArgumentOutOfRangeException.
                string l1 = datos["LocalImg"].Remove(0, 7);
                string l2 = datos["VisitanteImg"].Remove(0, 7);
                local_i6.Source = StaticFunctions.host + l1;
                visitante_i6.Source = StaticFunctions.host + l2;

                fromresult6.Text = PickerDate.GetDate(datos["fechaIni"]);
                toresult6.Text = PickerDate.GetDate(datos["fechaFin"]);
                string fecha = PickerDate.GetTime(datos["fechaEntera"]);
                // title6 becomes the GetTime text, " - ", then status; "19:00" and "open" give
                // "19:00 - open".
                title6.Text = fecha + " - " + datos["status"];

            }
        }
        /// <summary>
        /// Slot 7's check against the N7 endpoint, driving loadMovie7 and the controls suffixed 7.
        /// </summary>
        async void jornada7_0()
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/chequeaJornadaJuegoN7");
                if (response.IsSuccessStatusCode)
                {

                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    // A true ack leads to the header path and a false ack to the details path.
                    bool version = (bool)content["ack"];
                    if (version)
                    {
                        jornada7_1();
                    }
                    else
                    {
                        loadMovie7.IsVisible = false;
                        jornada7_1_update();
                    }
                }
                else
                {
                    loadMovie7.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "Oops", "No hay conexión");
                    loadMovie7.IsVisible = true;
                    // The check repeats after every alert, with no count or delay.
                    jornada7_0();
                }
            }
            catch
            {
                loadMovie7.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie7.IsVisible = true;
                jornada7_0();
            }
        }
        /// <summary>
        /// Writes title7 from the N7 header endpoint and computes ts against the device clock.
        /// </summary>
        async void jornada7_1()
        {
            try
            {
                TimeSpan ts = default(TimeSpan);
                string fechaE = "";
                string endTime = "";

                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoN7");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    JToken items = content["Respuesta"];
                    // The last item wins for fechaE, endTime and title7.
                    foreach (var item in items)
                    {

                        fechaE = (string)item["fechaEntera"];
                        endTime = (string)item["fechaInicio"];
                        title7.Text = (string)item["horaIni"] + "   " + (string)item["horaFin"];
                    }

                    DateTime today = DateTime.UtcNow;
                    DateTime localTime = today.ToLocalTime();
                    // fechaEntera is parsed with InvariantCulture and no time zone, then compared
                    // with local time.
                    DateTime endDT = DateTime.Parse(fechaE, System.Globalization.CultureInfo.InvariantCulture);
                    // Example: with endDT at 22:00 and local time 20:30, ts is 01:30:00; from
                    // 22:00 on it stays zero.
                    if (localTime >= endDT)
                    {
                        ts = new TimeSpan(0, 0, 0);
                    }
                    else
                    {

                        ts = (endDT - localTime);
                    }
                }
                else
                {
                    loadMovie7.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "Oops", "No hay conexión");
                    loadMovie7.IsVisible = true;
                    // Repeats the header request; ack is not checked again.
                    jornada7_1();
                }

            }
            catch
            {
                loadMovie7.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie7.IsVisible = true;
                jornada7_1();
            }
        }
        /// <summary>
        /// Loads slot 7's match details from AcG7 and writes the controls suffixed 7.
        /// </summary>
        async void jornada7_1_update() //cargar resultado
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoAcG7");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());

                    // Respuesta has to be a single object carrying every field read below;
                    // otherwise this method goes to its catch.
                    var fechaEntera = content["Respuesta"]["fechaEntera"].ToString();
                    var fechaInicio = content["Respuesta"]["fechaInicio"].ToString();
                    Dictionary<string, string> set1 = new Dictionary<string, string>();
                    set1.Add("ID_Juego", content["Respuesta"]["ID_Juego"].ToString());
                    set1.Add("Local", content["Respuesta"]["Local"].ToString());
                    set1.Add("Visitante", content["Respuesta"]["Visitante"].ToString());
                    set1.Add("liga", content["Respuesta"]["liga"].ToString());
                    set1.Add("evento", content["Respuesta"]["evento"].ToString());
                    set1.Add("LocalImg", content["Respuesta"]["LocalImg"].ToString());
                    set1.Add("VisitanteImg", content["Respuesta"]["VisitanteImg"].ToString());
                    set1.Add("fechaE", fechaEntera);
                    set1.Add("fechaI", fechaInicio);

                    local7.Text = (string)set1["Local"];
                    visitante7.Text = (string)set1["Visitante"];
                    jor7.Text = (string)set1["evento"];
                    liga7.Text = (string)set1["liga"];
                    // fromresult7 gets fechaEntera and toresult7 gets fechaInicio.
                    fromresult7.Text = PickerDate.getDateNotation((string)set1["fechaE"]);
                    toresult7.Text = PickerDate.getDateNotation((string)set1["fechaI"]);
                    local_i7.Source = StaticFunctions.host + set1["LocalImg"];
                    visitante_i7.Source = StaticFunctions.host + set1["VisitanteImg"];
                }
                else
                {
                    loadMovie7.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie7.IsVisible = true;
                    // A failed status repeats the details request.
                    jornada7_1_update();
                }
            }
            catch
            {
                loadMovie7.IsVisible = false;
                // Both parts of the alert quote title7.Text as it stands now.
                await StaticFunctions.Unsuccessfullyalert(this, "Updating " + title7.Text, "Error al actualizar la jornada " + title7.Text);
                loadMovie7.IsVisible = true;
                jornada7_1_update();
            }
        }

        //DINÁMICO
        public async void jornada7_1_loadResult()
        {
            // Fills slot 7 from StaticFunctions.URL_JORNADA7_0. A non-success status leaves
            // everything unchanged and shows no alert.
            HttpClient httpClient = jornadaHttpClient;

            HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.URL_JORNADA7_0);
            if (response.IsSuccessStatusCode)
            {
                JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                JToken items = content["Respuesta"];
                var json = "";

                foreach (var item in items)
                {
                    // Only the last item's json field is kept.
                    json = item["json"].ToString();
                }

                var datos = StaticFunctions.generarDatosDinamicos(json);


                local7.Text = datos["Local"];
                visitante7.Text = datos["Visitante"];
                liga7.Text = datos["liga"];
                // The event goes into jornada7 here and into jor7 on the update path.
                jornada7.Text = datos["evento"];
                // The first seven characters of each image value are removed before host is
                // prepended.
                string l1 = datos["LocalImg"].Remove(0, 7);
                string l2 = datos["VisitanteImg"].Remove(0, 7);
                local_i7.Source = StaticFunctions.host + l1;
                visitante_i7.Source = StaticFunctions.host + l2;

                fromresult7.Text = PickerDate.GetDate(datos["fechaIni"]);
                toresult7.Text = PickerDate.GetDate(datos["fechaFin"]);
                string fecha = PickerDate.GetTime(datos["fechaEntera"]);
                // title7 joins GetTime of fechaEntera and status with " - ".
                title7.Text = fecha + " - " + datos["status"];

            }
        }
        /// <summary>
        /// Slot 8's check against the N8 endpoint, driving loadMovie8 and the controls suffixed 8;
        /// this is the same match whose visitor pick is held in selectionP8.
        /// </summary>
        async void jornada8_0()
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/chequeaJornadaJuegoN8");
                if (response.IsSuccessStatusCode)
                {

                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    // The cast throws on a missing or non-boolean ack, which leads to an alert and
                    // a repeat of this check.
                    bool version = (bool)content["ack"];
                    if (version)
                    {
                        jornada8_1();
                    }
                    else
                    {
                        loadMovie8.IsVisible = false;
                        jornada8_1_update();
                    }
                }
                else
                {
                    loadMovie8.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "Oops", "No hay conexión");
                    loadMovie8.IsVisible = true;
                    // Repeats the check after the alert task completes, with no limit on attempts.
                    jornada8_0();
                }
            }
            catch
            {
                loadMovie8.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie8.IsVisible = true;
                jornada8_0();
            }
        }
        /// <summary>
        /// Writes title8 from the N8 header endpoint and computes ts until fechaEntera, never below
        /// zero.
        /// </summary>
        async void jornada8_1()
        {
            try
            {
                TimeSpan ts = default(TimeSpan);
                string fechaE = "";
                string endTime = "";

                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoN8");
                if (response.IsSuccessStatusCode)
                {

                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                    JToken items = content["Respuesta"];

                    // Each item overwrites the header fields, so only the last one shows.
                    foreach (var item in items)
                    {

                        fechaE = (string)item["fechaEntera"];
                        endTime = (string)item["fechaInicio"];
                        title8.Text = (string)item["horaIni"] + "   " + (string)item["horaFin"];
                    }

                    DateTime today = DateTime.UtcNow;
                    DateTime localTime = today.ToLocalTime();
                    DateTime endDT = DateTime.Parse(fechaE, System.Globalization.CultureInfo.InvariantCulture);
                    // Example: with endDT at 13:00 and local time 12:45, ts is 00:15:00; at 13:00
                    // or later it is zero.
                    if (localTime >= endDT)
                    {
                        ts = new TimeSpan(0, 0, 0);
                    }
                    else
                    {

                        ts = (endDT - localTime);
                    }
                }
                else
                {
                    loadMovie8.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie8.IsVisible = true;
                    // Retries the header request directly rather than going back to jornada8_0.
                    jornada8_1();
                }

            }
            catch
            {
                loadMovie8.IsVisible = false;
                await StaticFunctions.Unsuccessfullyalert(this, "Oops", "Ocurrió un error al obtener la partida");
                loadMovie8.IsVisible = true;
                jornada8_1();
            }
        }
        /// <summary>
        /// Loads slot 8's match details from AcG8 as a single object.
        /// </summary>
        async void jornada8_1_update() //cargar resultado
        {
            try
            {
                HttpClient httpClient = jornadaHttpClient;
                HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.host + "index.php/api/web_service_cliente/tablaPosJuegoAcG8");
                if (response.IsSuccessStatusCode)
                {
                    JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());

                    // A missing date throws here, before set1 is built or any label is written.
                    var fechaEntera = content["Respuesta"]["fechaEntera"].ToString();
                    var fechaInicio = content["Respuesta"]["fechaInicio"].ToString();
                    Dictionary<string, string> set1 = new Dictionary<string, string>();
                    set1.Add("ID_Juego", content["Respuesta"]["ID_Juego"].ToString());
                    set1.Add("Local", content["Respuesta"]["Local"].ToString());
                    set1.Add("Visitante", content["Respuesta"]["Visitante"].ToString());
                    set1.Add("liga", content["Respuesta"]["liga"].ToString());
                    set1.Add("evento", content["Respuesta"]["evento"].ToString());
                    set1.Add("LocalImg", content["Respuesta"]["LocalImg"].ToString());
                    set1.Add("VisitanteImg", content["Respuesta"]["VisitanteImg"].ToString());
                    set1.Add("fechaE", fechaEntera);
                    set1.Add("fechaI", fechaInicio);

                    local8.Text = (string)set1["Local"];
                    visitante8.Text = (string)set1["Visitante"];
                    jor8.Text = (string)set1["evento"];
                    liga8.Text = (string)set1["liga"];
                    // fechaEntera goes to fromresult8 and fechaInicio to toresult8, both through
                    // getDateNotation.
                    fromresult8.Text = PickerDate.getDateNotation((string)set1["fechaE"]);
                    toresult8.Text = PickerDate.getDateNotation((string)set1["fechaI"]);
                    local_i8.Source = StaticFunctions.host + set1["LocalImg"];
                    visitante_i8.Source = StaticFunctions.host + set1["VisitanteImg"];
                }
                else
                {
                    loadMovie8.IsVisible = false;
                    await StaticFunctions.Unsuccessfullyalert(this, "", "No hay conexión");
                    loadMovie8.IsVisible = true;
                    // A failed status repeats this method, so the next attempt asks the details
                    // endpoint.
                    jornada8_1_update();
                }
            }
            catch
            {
                loadMovie8.IsVisible = false;
                // This alert uses fixed text and does not quote title8.Text.
                await StaticFunctions.Unsuccessfullyalert(this, "Updating", "Error al actualizar la jornada");
                loadMovie8.IsVisible = true;
                jornada8_1_update();
            }
        }

        //DINÁMICO
        public async void jornada8_1_loadResult()
        {
            // Fills slot 8 from StaticFunctions.URL_JORNADA8_0. A non-success status leaves the
            // slot untouched and shows no alert.
            HttpClient httpClient = jornadaHttpClient;

            HttpResponseMessage response = await httpClient.GetAsync(StaticFunctions.URL_JORNADA8_0);
            if (response.IsSuccessStatusCode)
            {
                JObject content = JObject.Parse(await response.Content.ReadAsStringAsync());
                JToken items = content["Respuesta"];
                var json = "";

                foreach (var item in items)
                {
                    // With several items, only the last json string is passed on.
                    json = item["json"].ToString();
                }

                var datos = StaticFunctions.generarDatosDinamicos(json);


                local8.Text = datos["Local"];
                visitante8.Text = datos["Visitante"];
                liga8.Text = datos["liga"];
                // The event goes into jornada8 here and into jor8 on the update path.
                jornada8.Text = datos["evento"];
                // For example, "abcdefgaway8.png" becomes "away8.png" before host is prepended; a
                // shorter value makes Remove throw.
                string l1 = datos["LocalImg"].Remove(0, 7);
                string l2 = datos["VisitanteImg"].Remove(0, 7);
                local_i8.Source = StaticFunctions.host + l1;
                visitante_i8.Source = StaticFunctions.host + l2;

                fromresult8.Text = PickerDate.GetDate(datos["fechaIni"]);
                toresult8.Text = PickerDate.GetDate(datos["fechaFin"]);
                string fecha = PickerDate.GetTime(datos["fechaEntera"]);
                // title8 becomes the GetTime text of fechaEntera, " - ", then status.
                title8.Text = fecha + " - " + datos["status"];

            }
        }

    }
}
