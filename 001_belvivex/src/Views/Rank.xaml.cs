/*
 * Shows a ranking list on a modal page. Construction posts one form field to the scores endpoint,
 * deserializes the JSON reply into the Ranks model and binds its rank entries to the list view.
 * The back button pops the modal.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class Rank : ContentPage
    {
        HttpClient clientRank = new HttpClient();
        public Rank()
        {
            InitializeComponent();
            // Caps buffered response bodies at 256000 bytes, so a larger reply makes the post
            // throw, and the catch turns that into an alert.
            clientRank.MaxResponseContentBufferSize = 256000;
            loadRank();
            loadRank();
            btnGoBack.Clicked += (s, e) =>
            {
                Navigation.PopModalAsync();
            };
        }

        private async void loadRank()
        {
            try
            {
                var url = new Uri(Settings.SCORES);
                var nvc = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("rankAll", "rankAll"),
                });
                string resultGetRank = string.Empty;

                var result = await clientRank.PostAsync(url, nvc);

                // A non-success status leaves the list unchanged and shows no alert.
                if (result.IsSuccessStatusCode)
                {
                    var resultado = JsonConvert.DeserializeObject<Models.Ranks>(result.Content.ReadAsStringAsync().Result);


                    lvRank.ItemsSource = resultado.rank.ToList();

                }

            }
            catch (Exception)
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }
    }
}
