/*
 * Loads the members of one friend group from the web service and feeds them to a bindable list in
 * pages. The constructor starts a form POST with the group id; the JSON reply is kept in result,
 * parsed into loadMyGroupFriends, and its first ten members are added to Items. index is shared by
 * the loaders, so each later call to LoadListOFFriends resumes where the last page stopped. msj
 * records the outcome: 0 when the request fails, 1 when parsing or paging fails.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace belvivex.Models

{
    public class MyfriendsModel
    {
        /// <summary>
        /// Position of the next member to add. It only grows and is never reset.
        /// </summary>
        private int index;

        HttpClient clientFriends;

        public string result;

        public LoadMyGroupFriends loadMyGroupFriends;

        /// <summary>
        /// Starts at 0, the same value set when the request throws. So 0 alone can't tell a failure
        /// from a success or from a load still running.
        /// </summary>
        public int msj;

        object token;

        public ObservableCollection<object> Items { get; set; }
        public ObservableCollection<object> SearchItems { get; set; }

        public MyfriendsModel(int idG)
        {
            Items = new ObservableCollection<object>();
            // Not awaited: the constructor returns while the request runs, and Items fills in
            // later, which the ObservableCollection announces to bound views.
            MyListOfFriendsBelbenix(idG);
        }
        public async void MyListOfFriendsBelbenix(int idG)
        {
            try
            {

                clientFriends = new HttpClient();
                // Caps the buffered reply at 256,000 bytes. A larger body makes PostAsync throw,
                // which lands in the outer catch with msj 0.
                clientFriends.MaxResponseContentBufferSize = 256000;

                // Formatting with string.Empty fills any {0} placeholder in the setting with
                // nothing; without a placeholder the setting is used as is.
                var uri = new Uri(string.Format(Settings.MY_FRIENDS, string.Empty));

                // Sends a fixed myGroupFriends marker and the group id as text; for example, idG 7
                // goes out as idGroupFriend=7.
                var values = new[] {

                    new KeyValuePair<string,string>("myGroupFriends","myGroupFriends"),

                    new KeyValuePair<string,string>("idGroupFriend",Convert.ToString(idG)),
                };

                var content = new FormUrlEncodedContent(values);
                using (var response = await clientFriends.PostAsync(uri, content))
                    result = response.Content.ReadAsStringAsync().Result;

                try
                {
                    loadMyGroupFriends = JsonConvert.DeserializeObject<LoadMyGroupFriends>(result);

                    // Adds exactly ten members. If there are fewer, the indexer throws once index
                    // passes the end: the members already added stay in Items and the inner catch
                    // sets msj to 1. A null list throws at the first add in the same way.
                    for (int i = 0; i < 10; i++)
                    {
                        Items.Add(loadMyGroupFriends.myGroupFriends[index]);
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
            finally
            {
                clientFriends?.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds loadMyGroupFriends from the saved result string without a new request. Any
        /// exception is dropped, so a bad or null result leaves the earlier list in place.
        /// </summary>
        public async void LoadListOFFriendsSearch()
        {
            try
            {

                loadMyGroupFriends = JsonConvert.DeserializeObject<LoadMyGroupFriends>(result);

            }
            catch (Exception)
            {

            }
        }

        public async void LoadListOFFriends()
        {
            try
            {
                // Adds twenty more from index; after the first ten, for example, this adds entries
                // 10 to 29. A short tail is added up to the end, and later calls add nothing.
                for (int i = 0; i < 20 && index < loadMyGroupFriends.myGroupFriends.Count; i++)
                {
                    Items.Add(loadMyGroupFriends.myGroupFriends[index]);
                    index = index + 1;
                }

            }
            catch (Exception)
            {
                msj = 1;
            }
        }

    }

    public class MyFriendsPicture
    {
        public bool is_silhouette { get; set; }
        public string url { get; set; }

    }

    public class MyGroupFriends :  INotifyPropertyChanged
    {
        private bool _isChecked;

        public string idUsuario { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // Raises PropertyChanged on every set, even when the value is unchanged. The other
                // properties raise nothing.
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public string idOnesignal { get; set; }
    }


    public class LoadMyGroupFriends
    {
        public List<MyGroupFriends> myGroupFriends { get; set; }
    }


    public class MyFriends
    {
        public int idGroupFriend { get; set; }
        public string nameGroup { get; set; }
    }

    public class LoadMyFriends
    {
        public List<MyFriends> myFriends { get; set; }
    }

    public static class WhereGoFriends
    {
        public static int whereGoFriends = 0;
    }
}
