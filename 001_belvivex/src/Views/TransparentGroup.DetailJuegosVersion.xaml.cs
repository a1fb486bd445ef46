/*
 * Opens the pools screen for the first group in mg.grupos, passing the chosen user's id along with
 * the group's room, creator id and twenty jornada values. DetailJuegos reads the group on the
 * calling thread, then queues the navigation on the main thread: modal on Android, a normal stack
 * push on iOS.
 */
using System;
using FFImageLoading.Forms;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransparentGroup : ContentPage
    {

        private void DetailJuegos(UsuariosDB gf)
        {//muestra el juego con un popup


            // Only the entry at index 0 is used. It is read here on the calling thread, before any
            // UI work is queued.
            var group = mg.grupos[0];

            // Navigation has to run on the UI thread, so the push is queued there and the method
            // returns before the new page appears.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // On platforms other than Android and iOS, neither branch runs and no page is
                // opened.
                if (Device.OS == TargetPlatform.Android)
                {
                    // Each argument goes through Convert.ToInt16, so a numeric value outside
                    // -32768 to 32767 raises OverflowException inside the queued lambda and the
                    // page never opens. The argument order is room, creator id, the passed user's
                    // id, then jornada1 through jornada20.
                    await Navigation.PushModalAsync(new PoolsGroupLJ(System.Convert.ToInt16(group.room), System.Convert.ToInt16(group.idUsuario_crear), System.Convert.ToInt16(gf.idUsuario_id), System.Convert.ToInt16(group.jornada1), System.Convert.ToInt16(group.jornada2), System.Convert.ToInt16(group.jornada3), System.Convert.ToInt16(group.jornada4), System.Convert.ToInt16(group.jornada5), System.Convert.ToInt16(group.jornada6), System.Convert.ToInt16(group.jornada7), System.Convert.ToInt16(group.jornada8), System.Convert.ToInt16(group.jornada9), System.Convert.ToInt16(group.jornada10), System.Convert.ToInt16(group.jornada11), System.Convert.ToInt16(group.jornada12), System.Convert.ToInt16(group.jornada13), System.Convert.ToInt16(group.jornada14), System.Convert.ToInt16(group.jornada15), System.Convert.ToInt16(group.jornada16), System.Convert.ToInt16(group.jornada17), System.Convert.ToInt16(group.jornada18), System.Convert.ToInt16(group.jornada19), System.Convert.ToInt16(group.jornada20)));


                }else if (Device.OS == TargetPlatform.iOS)
                {
                    // The arguments match the Android call in the same order, so any change to the
                    // PoolsGroupLJ constructor must be made in both calls.
                    await Navigation.PushAsync(new PoolsGroupLJ(System.Convert.ToInt16(group.room), System.Convert.ToInt16(group.idUsuario_crear), System.Convert.ToInt16(gf.idUsuario_id), System.Convert.ToInt16(group.jornada1), System.Convert.ToInt16(group.jornada2), System.Convert.ToInt16(group.jornada3), System.Convert.ToInt16(group.jornada4), System.Convert.ToInt16(group.jornada5), System.Convert.ToInt16(group.jornada6), System.Convert.ToInt16(group.jornada7), System.Convert.ToInt16(group.jornada8), System.Convert.ToInt16(group.jornada9), System.Convert.ToInt16(group.jornada10), System.Convert.ToInt16(group.jornada11), System.Convert.ToInt16(group.jornada12), System.Convert.ToInt16(group.jornada13), System.Convert.ToInt16(group.jornada14), System.Convert.ToInt16(group.jornada15), System.Convert.ToInt16(group.jornada16), System.Convert.ToInt16(group.jornada17), System.Convert.ToInt16(group.jornada18), System.Convert.ToInt16(group.jornada19), System.Convert.ToInt16(group.jornada20)));

                }
            });



        }
    }
}
