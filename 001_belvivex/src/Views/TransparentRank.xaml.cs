/*
 * Shows a ranking list in a popup: the constructor shows the caller's rank in a label and starts
 * loadRank without awaiting it. loadRank posts a rankAll form field to the scores endpoint,
 * deserializes the JSON reply and binds its rank entries to the list view, or shows an apology
 * alert on any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransparentRank : PopupPage
    {
        System.Net.Http.HttpClient clientRank = new System.Net.Http.HttpClient();

        public TransparentRank(int myRank )
        {
            InitializeComponent();
            // A reply larger than this many bytes makes PostAsync throw, which lands in the catch
            // and shows the alert.
            clientRank.MaxResponseContentBufferSize = 256000;
            // Runs asynchronously, so the label below is set before the list is filled.
            loadRank();
            lbMyRank.Text = myRank.ToString();

            btnGoBack.Clicked += (s, e) =>
            {
                Navigation.PopPopupAsync();
            };

        }

        async void loadRank(){
            try {
                var uri = new Uri(Settings.SCORES);

                var content = new System.Net.Http.FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("rankAll", "rankAll")
                });
                var response = await clientRank.PostAsync(uri, content);

                if (response.IsSuccessStatusCode)
                {     
                    // A missing rank array makes ToList throw, which the catch also turns into the
                    // alert.
                    var myRank = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.Ranks>(response.Content.ReadAsStringAsync().Result);
                    lvRank.ItemsSource = myRank.rank.ToList();

                }
                else
                {
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                }

            }
            catch( Exception )
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);


        }
    }
}
