/*
 * Fetches the signed-in user's friends list from the app's server and pages it into a bound
 * collection. The constructor reads the stored token and starts LoadMyFriendsFacebook. That method
 * posts the token, keeps the raw reply in result, parses it into loadFriendsFacebook and copies
 * the first twenty friends into Items. Each later LoadListFriendsFacebook call copies the next
 * twenty, and index carries the read position across calls. Failures show only through msj: 0 when
 * the request fails, 1 when parsing or copying fails.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace belvivex.Models
{
    public class MyFriendsFacebookModel
    {
        public ObservableCollection<object> Items { get; set; }
        public ObservableCollection<object> SearchItems { get; set; }

        public LoadFriendsFacebook loadFriendsFacebook;

        /// <summary>
        /// Position in loadFriendsFacebook.friendsFacebook of the next friend to copy; it only ever
        /// grows.
        /// </summary>
        int index = 0;

        System.Net.Http.HttpClient clientFriends;

        public string result;

        object tokenFB;

        /// <summary>
        /// -1 until a load fails: 0 when the request fails, 1 when parsing or copying fails.
        /// </summary>
        public int msj = -1;

        /// <summary>
        /// The first load, started by the constructor; the page awaits it before reading msj.
        /// </summary>
        public Task loading;

        public MyFriendsFacebookModel()
        {
            clientFriends = new HttpClient();
            // Caps the buffered reply at 256000 bytes; a larger reply makes PostAsync throw, which
            // lands in the outer catch and sets msj to 0.
            clientFriends.MaxResponseContentBufferSize = 256000;

            tokenFB = Application.Current.Properties[Settings.TOKEN_FB_SHARED_PREF];

            Items = new ObservableCollection<object>();
            // This call is not awaited, so the constructor returns before Items fills, and
            // bindings see friends appear as they are added.
            loading = LoadMyFriendsFacebook();
        }

        /// <summary>
        /// Re-parses the stored result into loadFriendsFacebook without touching Items or index;
        /// parse errors are ignored.
        /// </summary>
        async public void LoadListFriendsFacebookSearch()
        {
            try
            {
                loadFriendsFacebook = JsonConvert.DeserializeObject<LoadFriendsFacebook>(result);
            }
            catch (Exception)
            {
            }
        }

        async public void LoadListFriendsFacebook()
        {
            try
            {
                // Example with 45 friends after the first load, when index is 20: this branch
                // copies friends 20 to 39 and leaves index at 40.
                if (loadFriendsFacebook.friendsFacebook.Count - index > 20)
                {
                    for (int i = 0; i < 20; i++)
                    {
                        Items.Add(loadFriendsFacebook.friendsFacebook[index]);
                        index++;
                    }
                }
                else
                {
                    for (int i = 0; index < loadFriendsFacebook.friendsFacebook.Count; i++)
                    {
                        Items.Add(loadFriendsFacebook.friendsFacebook[index]);
                        index++;
                    }
                }
            }
            catch (Exception)
            {
                msj = 1;
            }
        }

        async public Task LoadMyFriendsFacebook()
        {
            try
            {
                var uri = new Uri(Settings.MY_FRIENDS_FACEBOOK);

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("loadMyFriendsFacebook", "loadMyFriendsFacebook"),
                    new KeyValuePair<string, string>("tokenFB", tokenFB.ToString()),
                });

                var response = await clientFriends.PostAsync(uri, content);

                result = response.Content.ReadAsStringAsync().Result;

                try
                {
                    loadFriendsFacebook = JsonConvert.DeserializeObject<LoadFriendsFacebook>(result);

                    if (loadFriendsFacebook.friendsFacebook.Count > 20)
                    {
                        for (int i = 0; i < 20; i++)
                        {
                            Items.Add(loadFriendsFacebook.friendsFacebook[index]);
                            index++;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < loadFriendsFacebook.friendsFacebook.Count; i++)
                        {
                            Items.Add(loadFriendsFacebook.friendsFacebook[index]);
                            index++;
                        }
                    }
                }
                catch (Exception)
                {
                    msj = 1;
                }
            }
            catch (Exception)
            {
                msj = 0;
            }
        }
    }
}
