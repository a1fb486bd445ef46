/*
 * Declares a Xamarin.Forms content page with three parameterless async void routines for each
 * round (suffixed _0, _1 and _1_update) and an override of the hook Xamarin.Forms calls when the
 * page is given its width and height.
 */
using Xamarin.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;

using Toasts.Forms.Plugin.Abstractions;

using belvivex.Dependencies;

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
        async void jornada2_1()
        {
               
        }

        async void jornada2_1_update()
        {
     

        }



      

        async void jornada3_0()
        {
          

        }

        async void jornada3_1()
        {
            
        }

        async void jornada3_1_update()
        {
            

        }

        async void jornada4_0()
        {


        }

        async void jornada4_1()
        {
         
        }

        async void jornada4_1_update()
        {
          

        }

        async void jornada5_0()
        {
           

        }

        async void jornada5_1()
        {
         

        }

        async void jornada5_1_update()
        {
           
        }

        async void jornada6_0()
        {
          

        }

        async void jornada6_1()
        {
            

        }

        async void jornada6_1_update()
        {
           

        }

        async void jornada7_0()
        {
           

        }

        async void jornada7_1()
        {
          
        }

        async void jornada7_1_update()
        {
            

        }

        async void jornada8_0()
        {
           
        }

        async void jornada8_1()
        {
           
        }

        async void jornada8_1_update()
        {
           

        }

        async void jornada9_0()
        {
           

        }

        async void jornada9_1()
        {
          

        }

        async void jornada9_1_update()
        {
           

        }

        async void jornada10_0()
        {
           

        }

        async void jornada10_1()
        {
      

        }

        async void jornada10_1_update()
        {
           

        }

        async void jornada11_0()
        {
           

        }

        async void jornada11_1()
        {
           

        }

        async void jornada11_1_update()
        {
          

        }

        async void jornada12_0()
        {
            

        }

        async void jornada12_1()
        {
          

        }

        async void jornada12_1_update()
        {
           

        }

        async void jornada13_0()
        {
          

        }

        async void jornada13_1()
        {
        

        }

        async void jornada13_1_update()
        {
          

        }

        async void jornada14_0()
        {
            

        }

        async void jornada14_1()
        {
         

        }

        async void jornada14_1_update()
        {
          

        }

        async void jornada15_0()
        {
          

        }

        async void jornada15_1()
        {
           

        }

        async void jornada15_1_update()
        {
           
        }


        async void Octavos_0()
        {
           
        }

        async void Octavos_1()
        {
         

        }

        async void Octavos_1_update()
        {
           

        }

        async void Cuartos_0()
        {
            

        }

        async void Cuartos_1()
        {
         

        }

        async void Cuartos_1_update()
        {
            

        }

        async void Semifinales_0()
        {
           

        }

        async void Semifinales_1()
        {
           
        }

        async void Semifinales_1_update()
        {
         

        }

        async void Puesto_0()
        {
          
        }

        async void Puesto_1()
        {
           
        }

        async void Puesto_1_update()
        {
           

        }

        async void Final_0()
        {
           
        }

        async void Final_1()
        {
           
        }

        async void Final_1_update()
        {
         

        }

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
