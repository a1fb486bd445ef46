/*
 * Shows the standings for eight groups, A to H, each behind a button that shows or hides a panel.
 * Each button handler flips its panel's visibility. Only when the panel opens does it call the
 * matching load method. That method shows the group's spinner, posts the group letter as a form
 * field through the one shared HttpClient, deserializes the JSON reply into TablePositions and
 * binds its positions to the group's list. The eight handlers and eight loaders differ only in
 * their letter and controls, so a change made to one usually belongs in all eight. Nothing is
 * cached, so every reopen fetches the table again.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using Xamarin.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;


using belvivex.Models;
namespace belvivex.Views
{
    public partial class Positions : ContentPage
    {
        /// <summary>
        /// All eight loaders share this one client. The settings made in the constructor apply to
        /// every request, and fetches for different groups can run on it at the same time.
        /// </summary>
        HttpClient clientPositions;
        /// <summary>
        /// Built once, when the page is created, from Settings.POSICIONES. Every group posts to
        /// this same address, and only the form body tells the groups apart.
        /// </summary>
        Uri uri = new Uri(Settings.POSICIONES);
        public Positions()
        {
            // Must run first, because it creates the named buttons, panels, spinners and lists
            // that the handlers and loaders below use.
            InitializeComponent();
            clientPositions = new HttpClient();
            // A response larger than 256000 bytes makes PostAsync throw. The loaders catch that,
            // so a table of that size never reaches its list.
            clientPositions.MaxResponseContentBufferSize = 256000;

            // The toggle rule is the same for every group. A visible panel is hidden and no
            // request is made; a hidden panel is shown and refilled. For example, the first tap on
            // A shows the panel and posts group=A, the second tap hides it, and the third tap
            // posts again.
            btnGroupA.Clicked += (object sender, EventArgs e) => {

                if (slLoadGroupA.IsVisible)
                {

                    slLoadGroupA.IsVisible = false;
                }
                else {

                    this.slLoadGroupA.IsVisible = true;

                    // This call is not awaited, so the handler returns once the request starts.
                    // Hiding and reopening before the reply arrives starts a second request, and
                    // whichever reply finishes last sets the list.
                    loadGroupA();
                }
            };
            // Same toggle as group A, using the B panel and loader.
            btnGroupB.Clicked += (object sender, EventArgs e) => {

                if (slLoadGroupB.IsVisible)
                {

                    slLoadGroupB.IsVisible = false;
                }
                else {

                    this.slLoadGroupB.IsVisible = true;

                    loadGroupB();
                }
            };
            btnGroupC.Clicked += (object sender, EventArgs e) => {

                if (slLoadGroupC.IsVisible)
                {

                    slLoadGroupC.IsVisible = false;
                }
                else {

                    this.slLoadGroupC.IsVisible = true;

                    loadGroupC();
                }
            };
            btnGroupD.Clicked += (object sender, EventArgs e) => {

                if (slLoadGroupD.IsVisible)
                {

                    slLoadGroupD.IsVisible = false;
                }
                else {

                    this.slLoadGroupD.IsVisible = true;

                    loadGroupD();
                }
            };
            btnGroupE.Clicked += (object sender, EventArgs e) => {

                if (slLoadGroupE.IsVisible)
                {

                    slLoadGroupE.IsVisible = false;
                }
                else {

                    this.slLoadGroupE.IsVisible = true;

                    loadGroupE();
                }
            };
            btnGroupF.Clicked += (object sender, EventArgs e) => {

                if (slLoadGroupF.IsVisible)
                {

                    slLoadGroupF.IsVisible = false;
                }
                else {

                    this.slLoadGroupF.IsVisible = true;

                    loadGroupF();
                }
            };
            btnGroupG.Clicked += (object sender, EventArgs e) => {

                if (slLoadGroupG.IsVisible)
                {

                    slLoadGroupG.IsVisible = false;
                }
                else {

                    this.slLoadGroupG.IsVisible = true;

                    loadGroupG();
                }
            };
            btnGroupH.Clicked += (object sender, EventArgs e) => {

                if (slLoadGroupH.IsVisible)
                {

                    slLoadGroupH.IsVisible = false;
                }
                else {

                    this.slLoadGroupH.IsVisible = true;

                    loadGroupH();
                }
            };
        }
        /// <summary>
        /// Fetches and binds group A. It is async void so the click handler can call it directly,
        /// and any exception on the way ends in the catch below.
        /// </summary>
        async void loadGroupA()
        {
            try
            {
                // The spinner is switched on before the request, so it shows for the whole wait.
                loaderGroupA.IsVisible = true;
                loaderGroupA.IsRunning = true;
                // Sends one form field, encoded as group=A in an application/x-www-form-urlencoded
                // body. The letter is the only input that picks which table comes back.
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("group", "A"),
                });
                // After this await the method resumes on the context it was called from, which is
                // the click handler's, so the control updates below run there.
                HttpResponseMessage response = await clientPositions.PostAsync(this.uri, content);
                // The whole body is read as one string and mapped onto TablePositions, whose
                // positions member supplies the rows.
                TablePositions res = JsonConvert.DeserializeObject<TablePositions>(response.Content.ReadAsStringAsync().Result);
                // Copies positions into a new list each time, replacing what the list showed
                // before. If positions is null, ToList throws, control moves to the catch, and the
                // old rows stay.
                this.lvGroupA.ItemsSource = res.positions.ToList<TablePosition>();
                // The spinner is stopped only after the rows are bound, so it disappears as the
                // new table appears.
                loaderGroupA.IsRunning = false;
                loaderGroupA.IsVisible = false;
            }
            catch (Exception ex)
            {
                loaderGroupA.IsRunning = false;
                loaderGroupA.IsVisible = false;
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                
            }
        }
        /// <summary>
        /// Same steps as loadGroupA, with the letter B and the B spinner and list.
        /// </summary>
        async void loadGroupB()
        {
            try
            {
                loaderGroupB.IsVisible = true;
                loaderGroupB.IsRunning = true;
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("group", "B"),
                });
                HttpResponseMessage response = await clientPositions.PostAsync(this.uri, content);
                // Any failure here or in the request skips the binding below, so lvGroupB keeps
                // its earlier rows.
                TablePositions res = JsonConvert.DeserializeObject<TablePositions>(response.Content.ReadAsStringAsync().Result);
                this.lvGroupB.ItemsSource = res.positions.ToList<TablePosition>();
                loaderGroupB.IsRunning = false;
                loaderGroupB.IsVisible = false;
            }
            catch (Exception ex) 
            {
                loaderGroupB.IsRunning = false;
                loaderGroupB.IsVisible = false;
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                
            }
        }
       
        /// <summary>
        /// Same steps as loadGroupA for group C.
        /// </summary>
        async void loadGroupC()
        {
            try
            {
                loaderGroupC.IsVisible = true;
                loaderGroupC.IsRunning = true;
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("group", "C"),
                });
                // Posts group=C to the shared address, so C's reply may arrive before or after the
                // other groups' replies.
                HttpResponseMessage response = await clientPositions.PostAsync(this.uri, content);
                TablePositions res = JsonConvert.DeserializeObject<TablePositions>(response.Content.ReadAsStringAsync().Result);
                this.lvGroupC.ItemsSource = res.positions.ToList<TablePosition>();
                loaderGroupC.IsRunning = false;
                loaderGroupC.IsVisible = false;
            }
            catch (Exception ex)
            {
                loaderGroupC.IsRunning = false;
                loaderGroupC.IsVisible = false;
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");

            }
        }
        /// <summary>
        /// Same steps as loadGroupA for group D.
        /// </summary>
        async void loadGroupD()
        {
            try
            {
                loaderGroupD.IsVisible = true;
                loaderGroupD.IsRunning = true;
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("group", "D"),
                });
                HttpResponseMessage response = await clientPositions.PostAsync(this.uri, content);
                TablePositions res = JsonConvert.DeserializeObject<TablePositions>(response.Content.ReadAsStringAsync().Result);
                this.lvGroupD.ItemsSource = res.positions.ToList<TablePosition>();
                loaderGroupD.IsRunning = false;
                loaderGroupD.IsVisible = false;
            }
            catch (Exception ex)
            {
                loaderGroupD.IsRunning = false;
                loaderGroupD.IsVisible = false;
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");

            }
        }
        /// <summary>
        /// Same steps as loadGroupA for group E.
        /// </summary>
        async void loadGroupE()
        {
            try
            {
                loaderGroupE.IsVisible = true;
                loaderGroupE.IsRunning = true;
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("group", "E"),
                });
                HttpResponseMessage response = await clientPositions.PostAsync(this.uri, content);
                TablePositions res = JsonConvert.DeserializeObject<TablePositions>(response.Content.ReadAsStringAsync().Result);
                this.lvGroupE.ItemsSource = res.positions.ToList<TablePosition>();
                loaderGroupE.IsRunning = false;
                loaderGroupE.IsVisible = false;
            }
            catch (Exception ex)
            {
                loaderGroupE.IsRunning = false;
                loaderGroupE.IsVisible = false;
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");

            }
        }
        /// <summary>
        /// Same steps as loadGroupA for group F.
        /// </summary>
        async void loadGroupF()
        {
            try
            {
                loaderGroupF.IsVisible = true;
                loaderGroupF.IsRunning = true;
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("group", "F"),
                });
                HttpResponseMessage response = await clientPositions.PostAsync(this.uri, content);
                TablePositions res = JsonConvert.DeserializeObject<TablePositions>(response.Content.ReadAsStringAsync().Result);
                this.lvGroupF.ItemsSource = res.positions.ToList<TablePosition>();
                loaderGroupF.IsRunning = false;
                loaderGroupF.IsVisible = false;
            }
            catch (Exception ex)
            {
                loaderGroupF.IsRunning = false;
                loaderGroupF.IsVisible = false;
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");

            }
        }
        /// <summary>
        /// Same steps as loadGroupA for group G.
        /// </summary>
        async void loadGroupG()
        {
            try
            {
                loaderGroupG.IsVisible = true;
                loaderGroupG.IsRunning = true;
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("group", "G"),
                });
                HttpResponseMessage response = await clientPositions.PostAsync(this.uri, content);
                TablePositions res = JsonConvert.DeserializeObject<TablePositions>(response.Content.ReadAsStringAsync().Result);
                this.lvGroupG.ItemsSource = res.positions.ToList<TablePosition>();
                loaderGroupG.IsRunning = false;
                loaderGroupG.IsVisible = false;
            }
            catch (Exception ex)
            {
                loaderGroupG.IsRunning = false;
                loaderGroupG.IsVisible = false;
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");

            }
        }
        /// <summary>
        /// Same steps as loadGroupA for group H, the last of the eight.
        /// </summary>
        async void loadGroupH()
        {
            try
            {
                loaderGroupH.IsVisible = true;
                loaderGroupH.IsRunning = true;
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("group", "H"),
                });
                HttpResponseMessage response = await clientPositions.PostAsync(this.uri, content);
                TablePositions res = JsonConvert.DeserializeObject<TablePositions>(response.Content.ReadAsStringAsync().Result);
                // Each open replaces lvGroupH's items with a freshly built list rather than adding
                // to the old one.
                this.lvGroupH.ItemsSource = res.positions.ToList<TablePosition>();
                loaderGroupH.IsRunning = false;
                loaderGroupH.IsVisible = false;
            }
            catch (Exception ex)
            {
                loaderGroupH.IsRunning = false;
                loaderGroupH.IsVisible = false;
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");

            }
        }
        /// <summary>
        /// Adds nothing beyond the base sizing step; the override only passes the new width and
        /// height on.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            
            // Calling the base method keeps the page's normal layout pass, which the lists and
            // panels depend on to be measured.
            base.OnSizeAllocated(width, height);

        }
    }
}
