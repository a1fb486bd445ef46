/*
 * Builds the page for a room number, reading the user's id from the saved application properties,
 * creating two HTTP clients, then calling get_myGroup.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class TransparentGroup : ContentPage
    {
        int id, room;
        HttpClient clientGroup, clientRemoveRoom;

        public TransparentGroup(int r)
        {
            InitializeComponent();

            // The Properties indexer throws if this key was never saved.
            id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
            room = r;
            clientGroup = new HttpClient();
            clientRemoveRoom = new HttpClient();

            get_myGroup();
        }
    }
}
