/*
 * Declares the fields of the individual-pool page (the round and pool it shows, the picks and the
 * clients) and an override of the hook Xamarin.Forms calls when the page is given its width and
 * height. Each round's routines (suffixed _0 save, _1 load and _1_update) stand in the other pieces.
 */
using Xamarin.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;

using Toasts.Forms.Plugin.Abstractions;

using Rg.Plugins.Popup;

using Com.OneSignal;
using Com.OneSignal.Abstractions;

using System.Runtime.CompilerServices;

using XFPagedCarouselView;

using Acr.UserDialogs;

using Plugin.Share;

using FFImageLoading.Transformations;
using FFImageLoading.Forms;

using Plugin.LocalNotifications;

namespace belvivex.Views
{	
	public partial class PoolsIndividual : ContentPage
	{
        int jornada;
        int matches;
        string numero;
        object id;
        string dateNext;
        string pools;
        string poolsExiste;
        string poolsSave;
        string poolsRemove;
        HttpClient clientPools;
        HttpClient clientPoolsLoad;
        HttpClient clientPoolsRemove;
        string selectionP1, selectionP2, selectionP3, selectionP4, selectionP5, selectionP6, selectionP7, selectionP8;
        string idPartidoP1, idPartidoP2, idPartidoP3, idPartidoP4, idPartidoP5, idPartidoP6, idPartidoP7, idPartidoP8;
        bool blLP1, blLP2, blLP3, blLP4, blLP5, blLP6, blLP7, blLP8;
        bool blEP1, blEP2, blEP3, blEP4, blEP5, blEP6, blEP7, blEP8;
        bool blVP1, blVP2, blVP3, blVP4, blVP5, blVP6, blVP7, blVP8;

        /// <summary>
        /// Xamarin.Forms calls this each time the page is assigned a size, for example on first
        /// layout and again after a device rotation, so it can run several times, sometimes with
        /// the same width and height.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            // Passes the new size to the base page first, so the page's own size handling still
            // runs before any code added below.
            base.OnSizeAllocated(width, height);



          
        }
    }
}
