/*
 * Shows the signed-in user's group scores. The constructor reads the stored name, email and id,
 * then starts a background POST of the id to the scores endpoint. When the reply arrives, it is
 * deserialized into a list that is bound to the list view, and the list replaces the note label
 * once it has entries. Tapping a score button opens that score's details modally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;

using belvivex.Models;
using Acr.UserDialogs;
using Xamarin.Forms.PlatformConfiguration;
using Rg.Plugins.Popup.Services;


namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoresGroup : ContentPage
    {
        HttpClient clientGroup;
        HttpClient clientRemoveRoom;
        HttpClient clientSolicitud;
        private int button;

        int id;
        object email;
        object name;
        public bool slScoreIsVisible { get; set; }

        int items;

        bool score = true;
        bool score1 = true;
        bool score2 = true;
        bool score3 = true;
        bool score4 = true; bool score5 = true;

        public ScoresGroup()
        {
            InitializeComponent();

            slScoreIsVisible = false;

            name = Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];
            email = Application.Current.Properties[Settings.EMAIL_SHARED_PREF];
            // All three keys must already be in the app properties, or the indexer throws. The id
            // goes through a 16-bit conversion, so a stored value above 32767 throws an
            // OverflowException.
            id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);

            // Because of the 256000-byte cap, a scores reply larger than that makes PostAsync
            // throw, which lands in the load method's catch.
            clientGroup = new HttpClient();
            clientGroup.MaxResponseContentBufferSize = 256000;

            clientRemoveRoom = new HttpClient();
            clientRemoveRoom.MaxResponseContentBufferSize = 256000;

            clientSolicitud = new HttpClient();
            clientSolicitud.MaxResponseContentBufferSize = 256000;
            button = 1;

            // This call is not awaited. The method returns at its first await, so the constructor
            // finishes and the list fills in later on the UI context.
            loadListScoresGroup();

        }

        /// <summary>
        /// As an async void method, its errors cannot reach the caller, so every failure has to be
        /// handled by its own catch.
        /// </summary>
        private async void loadListScoresGroup()
        {
            try
            {
                var url = new Uri(Settings.SCORES);
                // The server receives a form body with a fixed listScoreGroup field and the user's
                // id as idUsuario.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string,string>("listScoreGroup","litsScoreGroup"),
                    new KeyValuePair<string,string>("idUsuario",id.ToString())
                });
                var response = await clientGroup.PostAsync(url, formContent);
                // A non-success status code skips all parsing and leaves the page as it was.
                if (response.IsSuccessStatusCode)
                {
                    var json = response.Content.ReadAsStringAsync().Result;
                    var jsonObject = JObject.Parse(json);
                    var item = JsonConvert.DeserializeObject<ListScoresGroup>(json);
                    // ToList copies the collection, so the view binds to a snapshot taken at this
                    // moment.
                    lvListScoresGroup.ItemsSource = item.listScoreGroup.ToList();
                    items = item.listScoreGroup.Count();

                    // With zero entries, the note label and the list keep their XAML visibility.
                    // For example, a reply with three scores hides the note and shows the list.
                    if (items != 0)
                    {
                        lbNote.IsVisible = false;
                        lvListScoresGroup.IsVisible = true;
                    }

                }
            }
            catch { }
        }

        private async void btnScore_Clicked(object sender, EventArgs e)
        {
            // The button's CommandParameter must be a string or null. Any other type makes this
            // cast throw.
            string url1 = (string)((Button)sender).CommandParameter;
            // The modal push places the details page over this one, and this page stays underneath
            // until the details page is removed.
            await Navigation.PushModalAsync(new TransparentScoresGroup(url1));
        }

        private void btnScore1_Clicked(object sender, EventArgs e)
        {
        }

        private void btnScore2_Clicked(object sender, EventArgs e)
        {
        }

        private void btnScore3_Clicked(object sender, EventArgs e)
        {
        }

        private void btnScore4_Clicked(object sender, EventArgs e)
        {
        }

        private void btnScore5_Clicked(object sender, EventArgs e)
        {
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }
    }
}
