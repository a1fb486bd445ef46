/*
 * Loads the signed-in player's pool stats and shows them. The constructor reads the stored player
 * id and starts loading without waiting for it. The load posts the id as form data behind a
 * loading popup, fills the four labels from the JSON reply, and keeps the rank for the Rank
 * button's popup.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;

using Acr.UserDialogs;
using belvivex.Controllers;
using belvivex.Models;

using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

namespace belvivex.Views {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ScoresIndividual : global::Xamarin.Forms.ContentPage {
        
        object id;

        HttpClient client = new HttpClient();

        public int myRank;

        public ScoresIndividual () {

            InitializeComponent();

            // The Properties indexer throws if the key was never stored, which would abort page
            // construction.
            id = Application.Current.Properties[Settings.ID_SHARED_PREF];
            // A reply over 256000 bytes makes PostAsync throw, which ends in the catch below.
            client.MaxResponseContentBufferSize = 256000;

            // Labels show their XAML default "0" until the reply arrives.
            loadMyScore();
        }

        private async void loadMyScore() {
            await Navigation.PushPopupAsync(new TransparentLoading());

            try {
                var url = new Uri(Settings.SCORES);

                var values = new[ ] {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("myScore", "myScore")
                };

                var content = new FormUrlEncodedContent(values);

                var response = await client.PostAsync(url, content);

                if (response.IsSuccessStatusCode) {
                    MyScores MyScoresResult;

                    var jsonString = response.Content.ReadAsStringAsync().Result;
                    MyScoresResult = JsonConvert.DeserializeObject<MyScores>(jsonString);

                    // Each entry overwrites the labels, so the last entry wins. A null score list
                    // throws into the catch.
                    foreach (MyScore item in MyScoresResult.score) {
                        lbPoints.Text = item.points;
                        lbSuccess.Text = item.success;
                        lbFail.Text = item.fail;
                        lbRank.Text = item.rank;

                        // A non-numeric rank throws here after the labels are set, leaving myRank
                        // unchanged.
                        myRank = Convert.ToInt16(item.rank);
                    }
                }

                await Navigation.PopPopupAsync();
            } catch {
                // Both paths pop the loading popup, so it closes after a success, a non-success
                // status or an exception.
                await Navigation.PopPopupAsync();
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        private async void BtnRank_Clicked(object sender, EventArgs e) {
            // Passes 0 if the load has not finished or never set a rank.
            await Navigation.PushPopupAsync(new TransparentRank(myRank));
        }

        protected override void OnSizeAllocated(double width, double height) {
            base.OnSizeAllocated(width, height);
        }
    }
}
