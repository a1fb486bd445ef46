namespace belvivex.Views
{
    using belvivex.Common;
    using belvivex.Core;
    using belvivex.Model;
    using belvivex.Resources;
    using belvivex.Services;
    using belvivex.ViewModel;

    using Newtonsoft.Json;

    using Toasts.Forms.Plugin.Abstractions;
    using FFImageLoading.Forms;
    using Acr.UserDialogs;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PoolsMachine : ContentPage
    {

        #region Octavos

        private async void Octavos_0()
        {
        }

        private async void Octavos_1()
        {
        }

        private async void Octavos_1_update()
        {
        }

        public async void Octavos_1_loadResult()
        {

        }

        #endregion

        #region Cuartos

        private async void Cuartos_0()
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
        #endregion

        #region Semifinales

        private async void Semifinales_0()
        {
        }

        private async void Semifinales_1()
        {
        }

        private async void Semifinales_1_update()
        {
        }


        public async void Semifinales_1_loadResult()
        {

        }
        #endregion

        #region Puesto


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
        #endregion

        #region Final


        private async void Final_0()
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
        #endregion

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            Device.OnPlatform(iOS: () =>
            {
                if (width >= 414)
                {
                }
                else if (width >= 375)
                {

                }
                else if (width >= 320)
                {
                    if (height >= 500)
                    {
                    }
                }
            }, Android: () =>
            {
            });
        }
    }
}
