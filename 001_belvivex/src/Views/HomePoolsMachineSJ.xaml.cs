/*
 * Loads and shows the current user's pools-machine entries for one jornada. The constructor stores
 * the jornada, reads the user id from application properties and starts the asynchronous load. The
 * load posts both ids to Settings.PLAYVSMACHINE, binds the JSON reply to the list view, sizes the
 * list and stores the count in PlayVsMachine.HHavePM. A row button opens a PoolsMachine page for
 * that jornada and the button's number.
 */
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePoolsMachineSJ : ContentPage
    {

        HttpClient clientPoolsMachine;
        int items, id, jornada;
        public HomePoolsMachineSJ(int j)
        {
            InitializeComponent();

            try
            {
                jornada = j;
                // Any exception here, such as a missing or non-numeric stored id, is swallowed,
                // and the load never starts.
                id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
                // Because loadMyPoolsMachine is async void, the constructor returns before the
                // request completes.
                loadMyPoolsMachine();
            }
            catch
            {

            }
        }

        async void loadMyPoolsMachine()
        {
           try
           {
               clientPoolsMachine = new HttpClient();
                clientPoolsMachine.MaxResponseContentBufferSize = 256000;
                var uri = new Uri(Settings.PLAYVSMACHINE);

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", jornada.ToString()),
                    new KeyValuePair<string, string>("loadListPoolsMachine", "loadListPoolsMachine")
                   });

                HttpResponseMessage response = await clientPoolsMachine.PostAsync(uri, content);

                // On a non-success status, the list, items and HHavePM keep their previous values.
                if (response.IsSuccessStatusCode)
                {
                    var respuesta = response.Content.ReadAsStringAsync().Result;
                    JObject respJson = JObject.Parse(respuesta);

                    ListPoolsMachines listPM = JsonConvert.DeserializeObject<ListPoolsMachines>(respuesta);
                    lvListPoolsMachine.ItemsSource = listPM.listPoolsMachine.ToList<ListPoolsMachine>();
                    items = listPM.listPoolsMachine.Count<ListPoolsMachine>();
                    // Each row gets 50 units of height, so 3 items give 40*3 + 10*3 = 150.
                    lvListPoolsMachine.HeightRequest = (40 * items) + 10 * items;

                    PlayVsMachine.HHavePM = items;
                }
                // The loader is hidden whether or not the status was successful.
                loader.IsRunning = false;
                loader.IsVisible = false;

            }
            catch
           {
                // The loader is also hidden when parsing or the request throws.
                loader.IsRunning = false;
                loader.IsVisible = false;
            }
        }
        
        async void btnPoolsMachine_Clicked(object sender, EventArgs e)
        {
            // CommandParameter must be a string holding a number that fits in Int16, or
            // Convert.ToInt16 throws.
            string numero = (string)((Button)sender).CommandParameter;
            await Navigation.PushModalAsync(new PoolsMachine(jornada,Convert.ToInt16(numero)));
        }
    }
}
