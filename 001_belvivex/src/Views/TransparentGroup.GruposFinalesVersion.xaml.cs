/*
 * Shows a page whose close-tap opens the group's pool view: the tap handler passes the group's
 * room, its creator id, the current user's id from global and the group's twenty jornada values to
 * PoolsGroupLJ, pushing it modally on Android and onto the navigation stack on iOS.
 */
using belvivex.ClaseGlobal;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TransparentGroup : ContentPage
	{
        
		/// <summary>
		/// group and global are captured by the tap closure, so their fields are read when the tap
		/// happens, not when the page is built.
		/// </summary>
		public TransparentGroup (Grupos_Finales group,global global)
		{
            // This must run before the handler is attached, because
            // CloseWindowsTapGestureRecognizer is created by loading the XAML.
            InitializeComponent ();

            CloseWindowsTapGestureRecognizer.Tapped += async (s, e) =>
            {
                // On any platform other than Android or iOS the tap does nothing.
                if (Device.OS == TargetPlatform.Android)
                {
                    // Each value goes through Convert.ToInt16, so anything outside -32768 to
                    // 32767, for example a room of 40000, throws OverflowException inside the
                    // async handler.
                    await Navigation.PushModalAsync(new PoolsGroupLJ(Convert.ToInt16(group.room), Convert.ToInt16(group.idUsuario_crear), Convert.ToInt16(global.idUsuario_id),Convert.ToInt16(group.jornada1), Convert.ToInt16(group.jornada2), Convert.ToInt16(group.jornada3), Convert.ToInt16(group.jornada4), Convert.ToInt16(group.jornada5), Convert.ToInt16(group.jornada6), Convert.ToInt16(group.jornada7), Convert.ToInt16(group.jornada8), Convert.ToInt16(group.jornada9), Convert.ToInt16(group.jornada10), Convert.ToInt16(group.jornada11), Convert.ToInt16(group.jornada12), Convert.ToInt16(group.jornada13), Convert.ToInt16(group.jornada14), Convert.ToInt16(group.jornada15), Convert.ToInt16(group.jornada16), Convert.ToInt16(group.jornada17), Convert.ToInt16(group.jornada18), Convert.ToInt16(group.jornada19), Convert.ToInt16(group.jornada20)));
                }
                else if (Device.OS == TargetPlatform.iOS)
                {
                    // PushAsync needs this page to sit inside a NavigationPage; the arguments
                    // match the Android branch one for one.
                    await Navigation.PushAsync(new PoolsGroupLJ(Convert.ToInt16(group.room), Convert.ToInt16(group.idUsuario_crear), Convert.ToInt16(global.idUsuario_id), Convert.ToInt16(group.jornada1), Convert.ToInt16(group.jornada2), Convert.ToInt16(group.jornada3), Convert.ToInt16(group.jornada4), Convert.ToInt16(group.jornada5), Convert.ToInt16(group.jornada6), Convert.ToInt16(group.jornada7), Convert.ToInt16(group.jornada8), Convert.ToInt16(group.jornada9), Convert.ToInt16(group.jornada10), Convert.ToInt16(group.jornada11), Convert.ToInt16(group.jornada12), Convert.ToInt16(group.jornada13), Convert.ToInt16(group.jornada14), Convert.ToInt16(group.jornada15), Convert.ToInt16(group.jornada16), Convert.ToInt16(group.jornada17), Convert.ToInt16(group.jornada18), Convert.ToInt16(group.jornada19), Convert.ToInt16(group.jornada20)));
                }

                

            };
        }
	}
}
