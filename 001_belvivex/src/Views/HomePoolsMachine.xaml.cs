/*
 * Shows the signed-in user's pools against the machine for the current round, and opens one when
 * it is tapped. The constructor parses the stored round dates and walks them in order to pick the
 * round number. It then reads the user id from application properties and starts
 * loadMyPoolsMachine, which posts both values to the PLAYVSMACHINE endpoint and binds the returned
 * list. The round number stays on the page and is passed to each page or popup opened here, so it
 * must be set before the load starts. A failure while setting up or loading hides the loader and
 * shows a generic error alert.
 */
using Acr.UserDialogs;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Share;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePoolsMachine : ContentPage
    {
        //HttpClient
        HttpClient clientPoolsMachine;
        /// <summary>
        /// Row count from the last successful load; it sizes the list view and is published to
        /// PlayVsMachine.HHavePM.
        /// </summary>
        int items;
        /// <summary>
        /// id is the user id read from application properties. jornada is the round number chosen
        /// in the constructor; it stays 0 if no stage start has passed yet, because int fields
        /// default to 0.
        /// </summary>
        int id, jornada;

        public HomePoolsMachine()
        {
            InitializeComponent();

            clientPoolsMachine = new HttpClient();
            // The response is buffered, so a body larger than 256000 bytes makes PostAsync throw,
            // and loadMyPoolsMachine ends in its catch.
            clientPoolsMachine.MaxResponseContentBufferSize = 256000;

            try
            {
                // The same format and culture are used to format the current time and to parse
                // every stored date. Each Settings string must match this pattern exactly, or
                // ParseExact throws and the constructor jumps to its catch, skipping both the load
                // and the selection handler.
                string format = "HH:mm:ss MM/dd/yyyy";
                CultureInfo provider = new CultureInfo("es-MX");

                var fechaActual = DateTime.Now;

                // Formatting and reparsing drops fractional seconds, so the comparisons below work
                // at whole-second precision, like the stored dates.
                DateTime dtActual = DateTime.ParseExact(fechaActual.ToString(format, provider), format, provider);

                // Each stage has three stored dates: a start, an FQ and an R. All three are
                // parsed, so a malformed value in any of them aborts setup, although the
                // comparisons below read only the start and FQ values.
                DateTime dtJornada1 = DateTime.ParseExact(Settings.fechaJornada1, format, provider);
                DateTime dtJornada1FQ = DateTime.ParseExact(Settings.fechaJornada1FQ, format, provider);
                DateTime dtJornada1R = DateTime.ParseExact(Settings.fechaJornada1R, format, provider);

                DateTime dtJornada2 = DateTime.ParseExact(Settings.fechaJornada2, format, provider);
                DateTime dtJornada2FQ = DateTime.ParseExact(Settings.fechaJornada2FQ, format, provider);
                DateTime dtJornada2R = DateTime.ParseExact(Settings.fechaJornada2R, format, provider);

                DateTime dtJornada3 = DateTime.ParseExact(Settings.fechaJornada3, format, provider);
                DateTime dtJornada3FQ = DateTime.ParseExact(Settings.fechaJornada3FQ, format, provider);
                DateTime dtJornada3R = DateTime.ParseExact(Settings.fechaJornada3R, format, provider);

                DateTime dtJornada4 = DateTime.ParseExact(Settings.fechaJornada4, format, provider);
                DateTime dtJornada4FQ = DateTime.ParseExact(Settings.fechaJornada4FQ, format, provider);
                DateTime dtJornada4R = DateTime.ParseExact(Settings.fechaJornada4R, format, provider);

                DateTime dtJornada5 = DateTime.ParseExact(Settings.fechaJornada5, format, provider);
                DateTime dtJornada5FQ = DateTime.ParseExact(Settings.fechaJornada5FQ, format, provider);
                DateTime dtJornada5R = DateTime.ParseExact(Settings.fechaJornada5R, format, provider);

                DateTime dtJornada6 = DateTime.ParseExact(Settings.fechaJornada6, format, provider);
                DateTime dtJornada6FQ = DateTime.ParseExact(Settings.fechaJornada6FQ, format, provider);
                DateTime dtJornada6R = DateTime.ParseExact(Settings.fechaJornada6R, format, provider);

                DateTime dtJornada7 = DateTime.ParseExact(Settings.fechaJornada7, format, provider);
                DateTime dtJornada7FQ = DateTime.ParseExact(Settings.fechaJornada7FQ, format, provider);
                DateTime dtJornada7R = DateTime.ParseExact(Settings.fechaJornada7R, format, provider);

                DateTime dtJornada8 = DateTime.ParseExact(Settings.fechaJornada8, format, provider);
                DateTime dtJornada8FQ = DateTime.ParseExact(Settings.fechaJornada8FQ, format, provider);
                DateTime dtJornada8R = DateTime.ParseExact(Settings.fechaJornada8R, format, provider);

                DateTime dtJornada9 = DateTime.ParseExact(Settings.fechaJornada9, format, provider);
                DateTime dtJornada9FQ = DateTime.ParseExact(Settings.fechaJornada9FQ, format, provider);
                DateTime dtJornada9R = DateTime.ParseExact(Settings.fechaJornada9R, format, provider);

                DateTime dtJornada10 = DateTime.ParseExact(Settings.fechaJornada10, format, provider);
                DateTime dtJornada10FQ = DateTime.ParseExact(Settings.fechaJornada10FQ, format, provider);
                DateTime dtJornada10R = DateTime.ParseExact(Settings.fechaJornada10R, format, provider);

                DateTime dtJornada11 = DateTime.ParseExact(Settings.fechaJornada11, format, provider);
                DateTime dtJornada11FQ = DateTime.ParseExact(Settings.fechaJornada11FQ, format, provider);
                DateTime dtJornada11R = DateTime.ParseExact(Settings.fechaJornada11R, format, provider);

                DateTime dtJornada12 = DateTime.ParseExact(Settings.fechaJornada12, format, provider);
                DateTime dtJornada12FQ = DateTime.ParseExact(Settings.fechaJornada12FQ, format, provider);
                DateTime dtJornada12R = DateTime.ParseExact(Settings.fechaJornada12R, format, provider);

                DateTime dtJornada13 = DateTime.ParseExact(Settings.fechaJornada13, format, provider);
                DateTime dtJornada13FQ = DateTime.ParseExact(Settings.fechaJornada13FQ, format, provider);
                DateTime dtJornada13R = DateTime.ParseExact(Settings.fechaJornada13R, format, provider);

                DateTime dtJornada14 = DateTime.ParseExact(Settings.fechaJornada14, format, provider);
                DateTime dtJornada14FQ = DateTime.ParseExact(Settings.fechaJornada14FQ, format, provider);
                DateTime dtJornada14R = DateTime.ParseExact(Settings.fechaJornada14R, format, provider);

                DateTime dtJornada15 = DateTime.ParseExact(Settings.fechaJornada15, format, provider);
                DateTime dtJornada15FQ = DateTime.ParseExact(Settings.fechaJornada15FQ, format, provider);
                DateTime dtJornada15R = DateTime.ParseExact(Settings.fechaJornada15R, format, provider);

                // The knockout stages continue the numbering after round 15: octavos maps to 16,
                // cuartos to 17, semifinales to 18, puesto to 19 and final to 20.
                DateTime dtOctavos = DateTime.ParseExact(Settings.fechaOctavos, format, provider);
                DateTime dtOctavosFQ = DateTime.ParseExact(Settings.fechaOctavosFQ, format, provider);
                DateTime dtOctavosR = DateTime.ParseExact(Settings.fechaOctavosR, format, provider);

                DateTime dtCuartos = DateTime.ParseExact(Settings.fechaCuartos, format, provider);
                DateTime dtCuartosFQ = DateTime.ParseExact(Settings.fechaCuartosFQ, format, provider);
                DateTime dtCuartosR = DateTime.ParseExact(Settings.fechaCuartosR, format, provider);

                DateTime dtSemifinales = DateTime.ParseExact(Settings.fechaSemifinales, format, provider);
                DateTime dtSemifinalesFQ = DateTime.ParseExact(Settings.fechaSemifinalesFQ, format, provider);
                DateTime dtSemifinalesR = DateTime.ParseExact(Settings.fechaSemifinalesR, format, provider);

                DateTime dtPuesto = DateTime.ParseExact(Settings.fechaPuesto, format, provider);
                DateTime dtPuestoFQ = DateTime.ParseExact(Settings.fechaPuestoFQ, format, provider);
                DateTime dtPuestoR = DateTime.ParseExact(Settings.fechaPuestoR, format, provider);

                DateTime dtFinal = DateTime.ParseExact(Settings.fechaFinal, format, provider);
                DateTime dtFinalFQ = DateTime.ParseExact(Settings.fechaFinalFQ, format, provider);
                DateTime dtFinalR = DateTime.ParseExact(Settings.fechaFinalR, format, provider);

                // The ifs all run in sequence, and each one that matches overwrites jornada, so
                // the last stage in code order whose start has passed wins. Example: now is after
                // jornada 3's start but before its FQ, and jornada 4 has not started. Stages 1 and
                // 2 set 2 and then 3, and stage 3 resets it to 3, giving 3. Once jornada 3's FQ
                // passes, the result becomes 4.
                if (dtJornada1 < dtActual)
                {
                    jornada = 1;
                    // Passing a stage's FQ date moves on to the next number, even before that next
                    // stage's own start date.
                    if (dtJornada1FQ < dtActual)
                    {
                        jornada = 2;
                    }
                }
                if (dtJornada2 < dtActual)
                {
                    jornada = 2;
                    if (dtJornada2FQ < dtActual)
                    {
                        jornada = 3;
                    }
                }
                if (dtJornada3 < dtActual)
                {
                    jornada = 3;
                    if (dtJornada3FQ < dtActual)
                    {
                        jornada = 4;
                    }
                }
                if (dtJornada4 < dtActual)
                {
                    jornada = 4;
                    if (dtJornada4FQ < dtActual)
                    {
                        jornada = 5;
                    }
                }
                if (dtJornada5 < dtActual)
                {
                    jornada = 5;
                    if (dtJornada5FQ < dtActual)
                    {
                        jornada = 6;
                    }
                }
                if (dtJornada6 < dtActual)
                {
                    jornada = 6;
                    if (dtJornada6FQ < dtActual)
                    {
                        jornada = 7;
                    }
                }
                if (dtJornada7 < dtActual)
                {
                    jornada = 7;
                    if (dtJornada7FQ < dtActual)
                    {
                        jornada = 8;
                    }
                }
                if (dtJornada8 < dtActual)
                {
                    jornada = 8;
                    if (dtJornada8FQ < dtActual)
                    {
                        jornada = 9;
                    }
                }
                if (dtJornada9 < dtActual)
                {
                    jornada = 9;
                    if (dtJornada9FQ < dtActual)
                    {
                        jornada = 10;
                    }
                }
                if (dtJornada10 < dtActual)
                {
                    jornada = 10;
                    if (dtJornada10FQ < dtActual)
                    {
                        jornada = 11;
                    }
                }
                if (dtJornada11 < dtActual)
                {
                    jornada = 11;
                    if (dtJornada11FQ < dtActual)
                    {
                        jornada = 12;
                    }
                }
                if (dtJornada12 < dtActual)
                {
                    jornada = 12;
                    if (dtJornada12FQ < dtActual)
                    {
                        jornada = 13;
                    }
                }
                if (dtJornada13 < dtActual)
                {
                    jornada = 13;
                    if (dtJornada13FQ < dtActual)
                    {
                        jornada = 14;
                    }
                }
                if (dtJornada14 < dtActual)
                {
                    jornada = 14;
                    if (dtJornada14FQ < dtActual)
                    {
                        jornada = 15;
                    }
                }
                if (dtJornada15 < dtActual)
                {
                    jornada = 15;
                    if (dtJornada15FQ < dtActual)
                    {
                        jornada = 16;
                    }
                }
                // From here the knockout stages follow the same start/FQ pattern, with start
                // giving the stage's number and FQ giving the next one.
                if (dtOctavos < dtActual)
                {
                    jornada = 16;
                    if (dtOctavosFQ < dtActual)
                    {
                        jornada = 17;
                    }
                }
                if (dtCuartos < dtActual)
                {
                    jornada = 17;
                    if (dtCuartosFQ < dtActual)
                    {
                        jornada = 18;
                    }
                }
                if (dtSemifinales < dtActual)
                {
                    jornada = 18;
                    if (dtSemifinalesFQ < dtActual)
                    {
                        jornada = 19;
                    }
                }
                if (dtPuesto < dtActual)
                {
                    jornada = 19;
                    if (dtPuestoFQ < dtActual)
                    {
                        jornada = 20;
                    }
                }
                // There is no number above 20. After the final's FQ date only an alert is shown,
                // and it is not awaited, so construction continues and the load still runs with
                // jornada 20.
                if (dtFinal < dtActual)
                {
                    jornada = 20;
                    if (dtFinalFQ < dtActual)
                    {
                        DisplayAlert("Fin", "No hay partidos, proxima 2019", "Ok");
                    }
                }

                // A missing property key throws here and sends control to the catch. This must run
                // before the load, which sends id.
                id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);

                // The async void call is not awaited. The constructor attaches the selection
                // handler at once, possibly before the list arrives, and errors inside the load
                // are handled there.
                loadMyPoolsMachine();
                lvListPoolsMachine.ItemSelected += LvListPoolsMachine_ItemSelected;
            }
            catch
            {
                loader.IsRunning = false;
                loader.IsVisible = false;
                DisplayAlert("Error", "No se pudo cargar la información", "Ok");
            }
            
        }

        //loadMyPoolsMachine
        async void loadMyPoolsMachine()
        {
            try
            {
                // The request goes to the PLAYVSMACHINE endpoint as a form post carrying the user
                // id, the round number and a flag naming the list operation.
                Uri CreateUser = new Uri(Settings.PLAYVSMACHINE);
                string createUser = string.Empty;

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string> ("idUsuario", id.ToString()),
                    new KeyValuePair<string, string> ("idJornada", jornada.ToString()),
                    new KeyValuePair<string, string> ("loadListPoolsMachine", "loadListPoolsMachine")
                });

                // Uses the id and jornada values the constructor set, which is why the load is
                // started only after both are assigned.
                HttpResponseMessage response = await clientPoolsMachine.PostAsync(CreateUser, content);

                if (response.IsSuccessStatusCode)
                {
                    // The status check comes first; .Result then blocks until the body has been
                    // read.
                    string responsecreateUser = response.Content.ReadAsStringAsync().Result;
                    // A body that is not valid JSON throws here, before anything is bound, and
                    // lands in the catch.
                    JObject jobjectListPoolsMachine = JObject.Parse(responsecreateUser);

                    var listpoolsmachines = JsonConvert.DeserializeObject<ListPoolsMachines>(responsecreateUser);

                    // If listPoolsMachine comes back null, ToList throws and the user sees the
                    // error alert instead of an empty list.
                    lvListPoolsMachine.ItemsSource = listpoolsmachines.listPoolsMachine.ToList();
                    items = listpoolsmachines.listPoolsMachine.Count();


                    // Each row gets 60 units plus 10 of spacing. Example: 3 pools give 180 + 30 =
                    // 210.
                    lvListPoolsMachine.HeightRequest = (60 * items) + (10 * items);

                    // Publishes the count on PlayVsMachine as static state, so other pages can
                    // read how many pools this user has.
                    PlayVsMachine.HHavePM = items;
                }
                
                // Reached for both success and non-success status codes. A non-success response
                // leaves the list unchanged and shows no alert.
                loader.IsRunning = false;
                loader.IsVisible = false;
                
            }
            catch
            {
                // The loader is hidden before the alert, so the spinner never stays on behind the
                // message.
                loader.IsRunning = false;
                loader.IsVisible = false;
                await DisplayAlert("Error", "No se pudo cargar la información", "Ok");
            }
        }

        //LvListPoolsMachine_ItemSelected
        async void LvListPoolsMachine_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // The as-cast yields null when there is no selection or the item is of another
                // type.
                var item = e.SelectedItem as ListPoolsMachine;

                // Opens the chosen pool for the current round; item.numero is converted to Int16
                // for the PoolsMachine constructor.
                await Navigation.PushModalAsync(new PoolsMachine(jornada, Convert.ToInt16(item.numero)));
                // Clearing the selection lets the same row be tapped again. It also raises
                // ItemSelected again with a null item, whose dereference throws and is absorbed by
                // the empty catch.
                lvListPoolsMachine.SelectedItem = null;
            }
            catch { }
        }

        async void btnPoolsMachine_Clicked(object sender, EventArgs e)
        {
            // The button's CommandParameter carries the pool number as text; the cast throws if it
            // holds any other type.
            string numeroPolla = (string)((ButtonNormal)sender).CommandParameter;

            // Same destination as a row tap, with the current round and the pool number parsed to
            // Int16.
            await Navigation.PushModalAsync(new PoolsMachine(jornada, Convert.ToInt16(numeroPolla)));
        }

        //btnAddPoolsMachine_Clicked
        async void btnAddPoolsMachine_Clicked(object sender, EventArgs e)
        {
            // Opens the TransparentPVM popup for the current round, animated.
            await Navigation.PushPopupAsync(new TransparentPVM(jornada), true);
        }
    }
}
