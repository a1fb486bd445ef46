/*
 * Fetches a user's social-network friends through the web service and pages them into a bindable
 * list. The constructor reads a token saved in the application's Properties and sends it in a form
 * POST. The JSON reply is kept in result, parsed into loadFriendsOfFacebook, and its first twenty
 * friends are added to Items. LoadListFriendsOfFacebook then adds twenty more per call, continuing
 * from the shared index. msj is 0 when the request fails and 1 when parsing or paging fails.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace belvivex.Models

{
    public class PruebaModel
    {
        private int index;

        HttpClient clientFriends;

        public string result;

        LoadFriendsOfFacebook loadFriendsOfFacebook;

        public int msj;

        object token;

        public ObservableCollection<object> Items { get; set; }
        public ObservableCollection<object> SearchItems { get; set; }

        public PruebaModel()
        {
            clientFriends = new HttpClient();
            // The Properties indexer throws if the key is absent. This runs in the constructor,
            // outside any try, so the model cannot be built before the token has been saved.
            token = Xamarin.Forms.Application.Current.Properties[Settings.TOKEN_FB_SHARED_PREF];

            clientFriends.MaxResponseContentBufferSize = 256000;
            Items = new ObservableCollection<object>();

            // Not awaited, so Items fills after the constructor has returned.
            loadApiFacebookFriends();
        }

        public async void loadApiFacebookFriends()
        {
            try
            {

                // The endpoint is written here rather than taken from Settings. Formatting with
                // string.Empty changes nothing, since the string has no placeholder.
                var uri = new Uri(string.Format("https://pools-api.example/api/facebookApi.php", string.Empty));

                var values = new[] {

                    new KeyValuePair<string,string>("token",token.ToString()),

                };

                var content = new FormUrlEncodedContent(values);
                var response = await clientFriends.PostAsync(uri, content);
                result = response.Content.ReadAsStringAsync().Result;

                try
                {
                    loadFriendsOfFacebook = JsonConvert.DeserializeObject<LoadFriendsOfFacebook>(result);

                    // The first page here is twenty entries, not ten as in MyfriendsModel. With
                    // fewer friends, the indexer throws after the available ones are added, and
                    // msj becomes 1.
                    for (int i = 0; i < 20; i++)
                    {
                        Items.Add(loadFriendsOfFacebook.friends[index]);
                        index = index + 1;
                    }


                }
                catch
                {
                    //Error al Convertir Json
                    msj = 1;
                }
            }
            catch (Exception)
            {
                //No Hay Conexión
                msj = 0;
            }
        }


        public async void loadListFriendsSearch()
        {
            try
            {

                // Re-parses the saved result without a network call and ignores any exception,
                // keeping the earlier list.
                loadFriendsOfFacebook = JsonConvert.DeserializeObject<LoadFriendsOfFacebook>(result);

            }
            catch (Exception)
            {

            }
        }

        public async void LoadListFriendsOfFacebook()
        {
            try
            {
                // Continues from index; after the first page, for example, this adds friends 20 to
                // 39. Once the list runs out, each call throws at once and sets msj to 1.
                for (int i = 0; i < 20; i++)
                {
                    Items.Add(loadFriendsOfFacebook.friends[index]);
                    index = index + 1;
                }

            }
            catch (Exception)
            {
                msj = 1;
            }
        }
    }

    public class PictureOfFacebook
    {
        public bool is_silhouette { get; set; }
        public string url { get; set; }

    }

    public class FriendsOfFacebook
    {
        public string name { get; set; }

        public Picture picture { get; set; }

        public string id { get; set; }
    }


    public class LoadFriendsOfFacebook
    {
        public List<FriendsOfFacebook> friends { get; set; }
    }
}
