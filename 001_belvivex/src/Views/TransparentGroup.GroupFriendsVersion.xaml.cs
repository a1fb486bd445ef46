namespace belvivex.Views
{
    using Controllers;
    using FFImageLoading.Forms;
    using Models;
    using Plugin.Connectivity;
    using Plugin.Share;
    using Rg.Plugins.Popup.Extensions;
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using Toasts.Forms.Plugin.Abstractions;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Clase para crear una instancia de la vista grupo transparente
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransparentGroup : ContentPage
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="group">Objeto con la información del grupo actual</param>
        /// <param name="groupFriends">Lista de amigos del grupo actual</param>
        public TransparentGroup(Group group, ObservableCollection<GroupFriends> groupFriends)
        {
            this.InitializeComponent();
            this.group = group;
            this.idGroup = Convert.ToInt16(group.id);
            this.friendsGroup = groupFriends;
            this.name = this.group.name;
            this.emoji = this.group.emoji;
            this.lbNamePools.Text = this.name + " " + this.emoji;
            this.showLoading();            
        }
        #endregion

        #region MÉTODO DE CLICK PARA MOSTRAR PERFIL
        /// <summary>
        /// Método para abrir modal de perfil
        /// </summary>
        /// <param name="sender">Objeto que invoca el método</param>
        /// <param name="e">Evento del método</param>
        public async void btnProfileClick(object sender, EventArgs e)
        {
            var dataMenu = sender as AutoLabel;
            string usuario = dataMenu.StyleId;
            int user;
            if (usuario != "")
            {
                user = Convert.ToInt16(usuario);
                if (user == this.id)
                {
                    await Application.Current.MainPage.Navigation.PushAsync(new ProfilePlayer(user, -1));
                }
                else if (dataMenu.ClassId == "No")
                {
                    await Application.Current.MainPage.Navigation.PushAsync(new ProfilePlayer(user, 2));
                }
                else
                {
                    await Application.Current.MainPage.Navigation.PushAsync(new ProfilePlayer(user, 0));
                }
            }            
        }
        #endregion

        #region MÉTODO PARA MOSTRAR MARCADORES
        /// <summary>
        /// Método para mostrar listado de marcadores
        /// </summary>
        /// <param name="sender">Objeto que invoca el método</param>
        /// <param name="e">Evento del método</param>
        public async void showScoreBoard(object sender, EventArgs e)
        {
            if (this.rank1 != -1)
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Application.Current.MainPage.Navigation.PushPopupAsync(new ScoreBoard(true));
                }
                else
                {
                    ToastNotificationType type = ToastNotificationType.Error;
                    string title = "Error";
                    string message = "Sin conexión";
                    TimeSpan duration = TimeSpan.FromSeconds(2);
                    string icon = "no_internet.png";
                    this.showNotifications(type, title, message, duration, icon);
                }
            }
        }
        #endregion

        #region MÉTODO PARA SALIR DE GRUPO
        /// <summary>
        /// Método para salir de grupo
        /// </summary>
        /// <param name="group">Información del grupo en el que se encuentra</param>
        /// <returns>Tarea de la operación</returns>
        public async Task exitGroup(Group group)
        {
            bool answer = await DisplayAlert("Salir de grupo", "¿Estas seguro de que deseas salir de grupo?", "Si", "No");
            if (answer)
            {
                this.removeRoomClient(this.id, Convert.ToInt16(group.room));
            }
        }
        #endregion

        #region MÉTODO PARA ELIMIMAR GRUPO
        /// <summary>
        /// Método para eliminar grupo
        /// </summary>
        /// <param name="group">Información del grupo que se quiere eliminar</param>
        /// <returns>Tarea de la operación</returns>
        public async Task removeGroup(Group group)
        {
            bool answer = await DisplayAlert("Eliminar la sala", "¿Estas seguro de que deseas eliminar la sala donde estan tus amigos?", "Si", "No");
            if (answer)
            {
                this.removeRoomCreate(this.id, Convert.ToInt16(group.room));
            }
        }
        #endregion
    }
}
