/*
 * Hooks page resizing: after the base layout runs, iOS sizes fall into width bands of 414, 375 and
 * 320 points, with a 500-point height check in the narrowest band, while Android has its own
 * branch.
 */
namespace belvivex.Views
{

    using Newtonsoft.Json;

    using Toasts.Forms.Plugin.Abstractions;
    using FFImageLoading.Forms;
    using Acr.UserDialogs;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class PoolsMachine : ContentPage
    {

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            Device.OnPlatform(iOS: () =>
            {
                // Bands are tested widest first, so a 414-point screen never reaches the 375 or
                // 320 branch.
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
