/*
 * Handles taps on a list of groups by summing the tapped group's twenty jornada values and
 * comparing that sum with its totalUsuarios. If totalUsuarios is below the sum, the user is asked
 * to join: a GrupoUsuario with zeroed jornadas is sent through GrupoService, then PoolsGroupLJ
 * opens for the room. Otherwise the group's creator may open Pool for the room, and anyone else
 * only sees an alert.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Model;
using belvivex.Services.API;
using belvivex.Services;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransparentGroup : ContentPage
    {
        readonly Grupo groupLocal1 = new Grupo();
        /// <summary>
        /// Service that sends the join request in OnSelection.
        /// </summary>
        readonly GrupoService api = new GrupoService();
        /// <summary>
        /// Supplies the current user, both as a fetched object and as a numeric id for the creator
        /// check.
        /// </summary>
        readonly AuthService authService = new AuthService();

        public TransparentGroup()
        {
            InitializeComponent();



        }

        /// <summary>
        /// Event handler for a ListView's item selection, so it is async void to match the event
        /// signature.
        /// </summary>
        public async void OnSelection(object sender, SelectedItemChangedEventArgs e)
        {



            // Clearing the selection below raises this event again with a null item, and this
            // return ends that second call.
            if (e.SelectedItem == null)
            {
                return; //ItemSelected is called on deselection, which results in SelectedItem being set to null
            }

            // Every list item must be a GrupoItemViewModel, because any other type throws
            // InvalidCastException here.
            var dbs = (GrupoItemViewModel)e.SelectedItem;



            ((ListView)sender).SelectedItem = null;
            // A null value converts to 0, and a non-numeric string throws. For example, jornada1 =
            // 1, jornada2 = 1 and the rest 0 give size 2. With totalUsuarios = 1, 1 < 2 takes the
            // join branch.
            var size = Convert.ToInt32(dbs.grupo.jornada1) + Convert.ToInt32(dbs.grupo.jornada2) + Convert.ToInt32(dbs.grupo.jornada3) + Convert.ToInt32(dbs.grupo.jornada4) + Convert.ToInt32(dbs.grupo.jornada5) + Convert.ToInt32(dbs.grupo.jornada6) + Convert.ToInt32(dbs.grupo.jornada7) + Convert.ToInt32(dbs.grupo.jornada8) + Convert.ToInt32(dbs.grupo.jornada9) + Convert.ToInt32(dbs.grupo.jornada10) + Convert.ToInt32(dbs.grupo.jornada11) + Convert.ToInt32(dbs.grupo.jornada12) + Convert.ToInt32(dbs.grupo.jornada13) + Convert.ToInt32(dbs.grupo.jornada14) + Convert.ToInt32(dbs.grupo.jornada15) + Convert.ToInt32(dbs.grupo.jornada16) + Convert.ToInt32(dbs.grupo.jornada17) + Convert.ToInt32(dbs.grupo.jornada18) + Convert.ToInt32(dbs.grupo.jornada19) + Convert.ToInt32(dbs.grupo.jornada20);
            if (Convert.ToInt32(dbs.grupo.totalUsuarios) < size)
            {

                var buttonPressed = await DisplayAlert("Belvivex", "Quieres Jugar esta Belvivex !", "Jugar!", "Cancelar");

                // The user is fetched before the answer is checked, so this call runs even when
                // the user cancels.
                var gf = await authService.GetUserAsync();
                // idusuariogrupo is not set, so the request below sends that property's default
                // value.
                var group = new GrupoUsuario()
                {
                    room = dbs.grupo.room,
                    idUsuario_crear = dbs.grupo.idUsuario_crear,
                    idUsuario_id = gf.idUsuario_id,
                    jornada1 = 0,
                    jornada2 = 0,
                    jornada3 = 0,
                    jornada4 = 0,
                    jornada5 = 0,
                    jornada6 = 0,
                    jornada7 = 0,
                    jornada8 = 0,
                    jornada9 = 0,
                    jornada10 = 0,
                    jornada11 = 0,
                    jornada12 = 0,
                    jornada13 = 0,
                    jornada14 = 0,
                    jornada15 = 0,
                    jornada16 = 0,
                    jornada17 = 0,
                    jornada18 = 0,
                    jornada19 = 0,
                    jornada20 = 0

                };

                if (buttonPressed)
                {
                    var r = await api.CreateTransparenGroup(group.room, group.idUsuario_crear, group.idUsuario_id, group.idusuariogrupo, group.jornada1, group.jornada2, group.jornada3, group.jornada4, group.jornada5, group.jornada6, group.jornada7, group.jornada8, group.jornada9, group.jornada10, group.jornada11, group.jornada12, group.jornada13, group.jornada14, group.jornada15, group.jornada16, group.jornada17, group.jornada18, group.jornada19, group.jornada20);

                    // Only iOS and Android are handled: iOS gets a modal page and Android a pushed
                    // page. On any other platform the request is still sent but no page opens.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        // The page receives the group's own jornada values, not the zeroed ones
                        // just sent. Each Convert.ToInt16 throws OverflowException for values
                        // outside −32768..32767.
                        await Navigation.PushModalAsync(new PoolsGroupLJ(Convert.ToInt16(dbs.grupo.room), Convert.ToInt16(dbs.grupo.idUsuario_crear), Convert.ToInt16(gf.idUsuario_id), Convert.ToInt16(dbs.grupo.jornada1), Convert.ToInt16(dbs.grupo.jornada2), Convert.ToInt16(dbs.grupo.jornada3), Convert.ToInt16(dbs.grupo.jornada4), Convert.ToInt16(dbs.grupo.jornada5), Convert.ToInt16(dbs.grupo.jornada6), Convert.ToInt16(dbs.grupo.jornada7), Convert.ToInt16(dbs.grupo.jornada8), Convert.ToInt16(dbs.grupo.jornada9), Convert.ToInt16(dbs.grupo.jornada10), Convert.ToInt16(dbs.grupo.jornada11), Convert.ToInt16(dbs.grupo.jornada12), Convert.ToInt16(dbs.grupo.jornada13), Convert.ToInt16(dbs.grupo.jornada14), Convert.ToInt16(dbs.grupo.jornada15), Convert.ToInt16(dbs.grupo.jornada16), Convert.ToInt16(dbs.grupo.jornada17), Convert.ToInt16(dbs.grupo.jornada18), Convert.ToInt16(dbs.grupo.jornada19), Convert.ToInt16(dbs.grupo.jornada20)));
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        await Navigation.PushAsync(new PoolsGroupLJ(Convert.ToInt16(dbs.grupo.room), Convert.ToInt16(dbs.grupo.idUsuario_crear), Convert.ToInt16(gf.idUsuario_id), Convert.ToInt16(dbs.grupo.jornada1), Convert.ToInt16(dbs.grupo.jornada2), Convert.ToInt16(dbs.grupo.jornada3), Convert.ToInt16(dbs.grupo.jornada4), Convert.ToInt16(dbs.grupo.jornada5), Convert.ToInt16(dbs.grupo.jornada6), Convert.ToInt16(dbs.grupo.jornada7), Convert.ToInt16(dbs.grupo.jornada8), Convert.ToInt16(dbs.grupo.jornada9), Convert.ToInt16(dbs.grupo.jornada10), Convert.ToInt16(dbs.grupo.jornada11), Convert.ToInt16(dbs.grupo.jornada12), Convert.ToInt16(dbs.grupo.jornada13), Convert.ToInt16(dbs.grupo.jornada14), Convert.ToInt16(dbs.grupo.jornada15), Convert.ToInt16(dbs.grupo.jornada16), Convert.ToInt16(dbs.grupo.jornada17), Convert.ToInt16(dbs.grupo.jornada18), Convert.ToInt16(dbs.grupo.jornada19), Convert.ToInt16(dbs.grupo.jornada20)));
                    }
                }
            }
            else
            {
                // Reached when totalUsuarios is at or above the sum. Only the creator, matched by
                // id, is offered the Pool page.
                if (Convert.ToInt32(dbs.grupo.idUsuario_crear) == authService.getUserId())
                {
                    var answer = await DisplayAlert("Belvivex", "Esta Kininela esta compeltada,  Quieres agregar un Usuario Facil?", "Yes", "No");
                    if (answer)
                    {
                        await Navigation.PushModalAsync(new Pool(Convert.ToInt16(dbs.grupo.room)));
                    }
                }
                else
                {
                    // Non-creators get this alert with the group's totalUsuarios, and nothing else
                    // happens.
                    await DisplayAlert("Belvivex", "Esta Belvivex ya esta llena: Intenta otra vez: Total de jornadas: " + dbs.grupo.totalUsuarios, "OK!");
                }

            }
        }

    }
}
