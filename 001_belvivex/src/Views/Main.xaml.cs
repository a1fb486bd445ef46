/*
 * Sets up the start screen with a paged carousel of two tutorial images, a play button that
 * replaces the app's root page and a login button that opens a modal page. On appearing, it waits
 * one second, fades both buttons in together, and then keeps showing an alert while the device
 * reports no connection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XFPagedCarouselView;

namespace belvivex.Views
{
	public class ImagesTutorial : BasePageableItem
	{
		public string imageTutorial { get; set; }
	}

	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class Main : ContentPage
	{
		public Main ()
		{
			try
			{
				this.InitializeComponent ();
				btnPlay.Clicked += BtnPlay_Clicked;
				btnLogin.Clicked += BtnLogin_Clicked;
				cvPagesTutorial.ItemsSource = new List<ImagesTutorial>
				{
					new ImagesTutorial { imageTutorial = "http://images.example/tutorial/imagesNotifications/Tutorial1.png", CustomSelectedColor = Color.FromHex("#253eba"), CustomSize = new Size(10, 10) },
					new ImagesTutorial { imageTutorial = "http://images.example/tutorial/imagesNotifications/Tutorial2.png", CustomSelectedColor = Color.FromHex("#253eba"), CustomSize = new Size(10, 10) }
				};
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Assigning MainPage replaces the whole root rather than pushing a page, so there is no
		/// back navigation to this screen.
		/// </summary>
		private void BtnPlay_Clicked(object sender, EventArgs e)
		{
			(Application.Current).MainPage = new MainPage();
		}

		private void BtnLogin_Clicked(object sender, EventArgs e)
		{
			Navigation.PushModalAsync(new Login());
		}

		protected async override void OnAppearing()
		{
			base.OnAppearing();
			await Task.Delay(1000);
			await Task.WhenAll(this.btnPlay.FadeTo(1, 1000), this.btnLogin.FadeTo(1, 1000));
			// Connectivity is checked again only after each alert is dismissed, so the alert keeps
			// coming back until a connection exists.
			while (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
			{
				await DisplayAlert("Atención", "Necesitas conexión a internet para continuar", "OK");

			}
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			Device.OnPlatform(
				 () =>
				{
				}
					   );
		}
	}
}
