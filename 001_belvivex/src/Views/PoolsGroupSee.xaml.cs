/*
 * Belongs to the ContentPage partial class that shows a group's pool, and declares one set of
 * methods for each later matchday and knockout stage. Every method body shown here is empty, so
 * any call returns at once without reading or changing page state. The methods share no fields,
 * and no call order among them matters.
 */
using Com.OneSignal;
using Com.OneSignal.Abstractions;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using belvivex.Class;
using Plugin.Connectivity;
using Plugin.FilePicker;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Toasts.Forms.Plugin.Abstractions;
using XFPagedCarouselView;
using Xamarin.Forms;
using Acr.UserDialogs;
using Plugin.LocalNotifications;

namespace belvivex.Views
{
    public partial class PoolsGroupSee : ContentPage
    {

        /// <summary>
        /// As an async void method with no awaits, it finishes during the call itself and gives
        /// callers no task to await or check.
        /// </summary>
        public async void jornada13_1_loadResult()
        {
        }

        private async void jornada14_1()
        {
            
        }
        public async void jornada14_1_loadResult()
        {
        }

        private async void jornada15_1()
        {
            
        }

        public async void jornada15_1_loadResult()
        {
        }



        /// <summary>
        /// The private entry and _update methods can be called only inside this class, while the
        /// public _loadResult methods can also be called from other classes.
        /// </summary>
        private async void Octavos_1()
        {
        }
        private async void Octavos_1_update()
        {
        }
        public async void Octavos_1_loadResult()
        {

        }

        private async void Cuartos_1()
        {
            
        }
        private async void Cuartos_1_update()
        {

        }
        public async void Cuartos_1_loadResult()
        {
        }


        private async void Semifinales_1()
        {
            
        }

        private async void Semifinales_1_update()
        {

        }

        public async void Semifinales_1_loadResult()
        {  }


        private async void Puesto_0()
        {
           
        }


        private async void Puesto_1()
        {
        }

        private async void Puesto_1_update()
        {

        }

        public async void Puesto_1_loadResult()
        {
            
        }
        private async void Final_1()
        {
        }
        private async void Final_1_update()
        {

        }
        public async void Final_1_loadResult()
        {
        }




        /// <summary>
        /// Xamarin.Forms calls this each time the page's size changes, for example on rotation.
        /// Calling the base method keeps the normal layout handling, and nothing else is done here.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            
        }


    }

}
