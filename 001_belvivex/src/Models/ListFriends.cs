/*
 * Downloads the friend list from Settings.LISTFRIENDS and keeps the raw response in result and the
 * parsed list in loadFriends. It then pages that list into the bound ItemsFriends collection: ten
 * entries on the first load and twenty on each further call. index is the shared cursor into
 * loadFriends.friends, so the paging methods have to run only after the download has finished.
 * Failures are reported through msj instead of being thrown.
 */
using System;
using System.Net.Http;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Rg.Plugins.Popup.Services;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using System.Collections.Generic;
using static System.String;
using Xamarin.Forms;

namespace belvivex.Models
{
    public class ListFriends
    {
        /// <summary>
        /// Next position to copy from loadFriends.friends. It is never reset, so each load
        /// continues where the last one stopped.
        /// </summary>
        int index;
        public ObservableCollection<object> ItemsFriends { get; set; }
        public ObservableCollection<object> SearchItems { get; set; }
        
        HttpClient clientFriends;
        public string result;
        public LoadFriends loadFriends;
        public int msj;
        object token;
        /// <summary>
        /// Starts the download without awaiting it, so the collection is still empty when the
        /// constructor returns and fills in later.
        /// </summary>
        public ListFriends()
        {
            ItemsFriends = new ObservableCollection<object>();
            loadFriendsVaxal();
        }
        public async void loadFriendsVaxal()
        {
            try
            {
               clientFriends = new HttpClient();
               // A response larger than 256000 bytes makes GetAsync throw; that lands in the outer
               // catch and sets msj to 0.
               clientFriends.MaxResponseContentBufferSize = 256000;
               var uri = new Uri(Settings.LISTFRIENDS);
               var response = await clientFriends.GetAsync(uri);
               using (response)
                   result = response.Content.ReadAsStringAsync().Result;
               try
                {
                    loadFriends = JsonConvert.DeserializeObject<LoadFriends>(result);
                    ItemsFriends.Clear();
                    // With fewer than ten friends, the indexer throws once the list ends. Entries
                    // already added stay, and msj becomes 1.
                    for (int x = 0; x < 10; x++)
                    {
                        ItemsFriends.Add(loadFriends.friends[index]);
                        index = index + 1;
                    }
                }
               catch(Exception es)
               {
                   msj = 1;
               }
            }
            catch (Exception)
            {
                msj = 0;
            }
            finally
            {
                clientFriends?.Dispose();
            }
        }

        public async void loadListFriendsSearch()
        {
            try
            {
                // Parses the cached response text into loadFriends again; a parse failure returns
                // quietly and leaves loadFriends unchanged.
                loadFriends = JsonConvert.DeserializeObject<LoadFriends>(result);
            }
            catch (Exception)
            {

                return;
            }
        }
        public async void loadListFriends()
        {
            try
            {
                // Appends the next twenty entries from index; after the first load, for example,
                // it copies entries 10 to 29. Running off the end of the list, or a null
                // loadFriends, sets msj to 1 and keeps what was already added.
                for (int x = 0; x < 20; x++)
                {
                    ItemsFriends.Add(loadFriends.friends[index]);
                    index = index + 1;
                }
            }
            catch(Exception ex)
            {
                msj = 1;
                return;
            }
        }
    }

    public class Picture
    {
        public bool is_silhouette { get; set; }
        public string url { get; set; }
    }

    public class Friends : INotifyPropertyChanged
    {
        public string idUsuario { get; set; }
        public string name { get; set; }
        public string email { get; set; }

        bool _isChecked;
        /// <summary>
        /// Raises PropertyChanged so bound check boxes refresh; the other properties send no
        /// notification.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }
        public string idOnesignal { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class LoadFriends
    {
        public List<Friends> friends { get; set; }
    }
}
