/*
 * Picks the page's background image file from the size the page is given, overriding the XAML
 * default.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
 
namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MailPG : ContentPage
    {
        public MailPG()
        {
            InitializeComponent();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height); //must be called
			string BackGroundImgName = "FondoRegister";
			Device.OnPlatform(
				iOS: () =>
				{
					//iphone 6 plus 
					if (width >= 414)
							this.BackgroundImage = BackGroundImgName + "-736@3x.png";
					else if (width >= 375)
							this.BackgroundImage = BackGroundImgName + "-667@2x.png";
					else //4s, 5s
						{
							// At width 320, height separates 568 (-568@2x) from 480 (-480@2x).
							if (width >= 320 && height >= 500)
									this.BackgroundImage = BackGroundImgName + "-568@2x.png";
							else if (width >= 320)
									this.BackgroundImage = BackGroundImgName + "-480@2x.png";
							else
									this.BackgroundImage = BackGroundImgName + "-480.png";
						}
				},
				Android: () =>
				{
						// Matches the XAML default; other platforms keep that default.
						this.BackgroundImage = BackGroundImgName + ".png";
				});
        }
    }
}
