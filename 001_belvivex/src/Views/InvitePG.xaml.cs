/*
 * A Xamarin.Forms page that manages nine invitation slots, each shown as a name label with an add
 * button and a remove button. The slot data lives in static fields of Models.InvitesSend, which
 * other pages share, and the page copies the nine names into its own invite fields and redraws the
 * slots each time it appears. Add buttons open SelectionSendPG as a modal, passing the slot
 * number. Remove buttons ask for confirmation and then clear that slot's stored name, email and
 * status. Next goes on to SelectionJornadasInvite only if at least one slot has a name, while the
 * back button and the hardware back key both return to CreatePoolsGroup.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;

using belvivex.Controllers;
using System.Net.Http;
using Newtonsoft.Json;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvitePG : ContentPage
    {
		/// <summary>
		/// Local copies of the nine slot names: OnAppearing reloads them from Models.InvitesSend,
		/// and removeInvite sets the matching one to an empty string.
		/// </summary>
		public string invite1;
		public string invite2;
		public string invite3;
		public string invite4;
		public string invite5;
		public string invite6;
		public string invite7;
		public string invite8;
		public string invite9;
		/// <summary>
		/// Created once in the constructor, with each response body capped at 256000 bytes in
		/// memory.
		/// </summary>
		HttpClient clientSendInvites;
		public InvitePG()
		{
			InitializeComponent();
			clientSendInvites = new HttpClient();
			clientSendInvites.MaxResponseContentBufferSize = 256000;
			var tapLbl1 = new TapGestureRecognizer();
			var tapLbl2 = new TapGestureRecognizer();
			var tapLbl3 = new TapGestureRecognizer();
			var tapLbl4 = new TapGestureRecognizer();
			var tapLbl5 = new TapGestureRecognizer();
			var tapLbl6 = new TapGestureRecognizer();
			var tapLbl7 = new TapGestureRecognizer();
			var tapLbl8 = new TapGestureRecognizer();
			var tapLbl9 = new TapGestureRecognizer();

			var tapAdd1 = new TapGestureRecognizer();
			var tapAdd2 = new TapGestureRecognizer();
			var tapAdd3 = new TapGestureRecognizer();
			var tapAdd4 = new TapGestureRecognizer();
			var tapAdd5 = new TapGestureRecognizer();
			var tapAdd6 = new TapGestureRecognizer();
			var tapAdd7 = new TapGestureRecognizer();
			var tapAdd8 = new TapGestureRecognizer();
			var tapAdd9 = new TapGestureRecognizer();

			// Each add button passes its own slot number, 1 to 9, to SelectionSendPG. The push is
			// not awaited, so the handler returns before the modal is shown.
			btnAdd1.Clicked += (s, e) =>
			{
				Navigation.PushModalAsync(new SelectionSendPG(1));
			};
			btnAdd2.Clicked += (s, e) =>
			{
				Navigation.PushModalAsync(new SelectionSendPG(2));
			};
			btnAdd3.Clicked += (s, e) =>
			{
				Navigation.PushModalAsync(new SelectionSendPG(3));
			};
			btnAdd4.Clicked += (s, e) =>
			{
				Navigation.PushModalAsync(new SelectionSendPG(4));
			};
			btnAdd5.Clicked += (s, e) =>
			{
				Navigation.PushModalAsync(new SelectionSendPG(5));
			};
			btnAdd6.Clicked += (s, e) =>
			{
				Navigation.PushModalAsync(new SelectionSendPG(6));
			};
			btnAdd7.Clicked += (s, e) =>
			{
				Navigation.PushModalAsync(new SelectionSendPG(7));
			};
			btnAdd8.Clicked += (s, e) =>
			{
				Navigation.PushModalAsync(new SelectionSendPG(8));
			};
			btnAdd9.Clicked += (s, e) =>
			{
				Navigation.PushModalAsync(new SelectionSendPG(9));
			};
			// Every remove button goes through removeInvite with its slot number, so the
			// confirmation and reset steps are the same for all nine slots.
			btnRevome1.Clicked += (s, e) =>
			{
				removeInvite(1);
			};
			btnRevome2.Clicked += (s, e) =>
			{
				removeInvite(2);
			};
			btnRevome3.Clicked += (s, e) =>
			{
				removeInvite(3);
			};
			btnRevome4.Clicked += (s, e) =>
			{
				removeInvite(4);
			};
			btnRevome5.Clicked += (s, e) =>
			{
				removeInvite(5);
			};
			btnRevome6.Clicked += (s, e) =>
			{
				removeInvite(6);
			};
			btnRevome7.Clicked += (s, e) =>
			{
				removeInvite(7);
			};
			btnRevome8.Clicked += (s, e) =>
			{
				removeInvite(8);
			};
			btnRevome9.Clicked += (s, e) =>
			{
				removeInvite(9);
			};

			// Pops this page and then starts pushing a new CreatePoolsGroup without awaiting
			// either call. OnBackButtonPressed runs the same pair of calls.
			btnGoBack.Clicked += (s, e) =>
			{
				Navigation.PopModalAsync();
				Navigation.PushModalAsync(new CreatePoolsGroup());
			};
		}

		/// <summary>
		/// Only the block whose number matches runs, so removeInvite(3) touches slot 3 alone, and
		/// any value outside 1 to 9 does nothing. Because the method is async void, callers cannot
		/// await it, and exceptions from it are not passed back to the click handler.
		/// </summary>
		public async void removeInvite(int removeNumber) {
			if (removeNumber == 1)
			{
				// The prompt shows the name stored in the model at that moment. Answering "No"
				// leaves the slot exactly as it was.
				var answer = await DisplayAlert("¿Eliminar?", "Esta seguro que desea eliminar este usuario: "+Models.InvitesSend.nameInvite1, "Si", "No");
				if (answer == true) { 
				// Clears the page copy, the shared email, name and status, and the label. The
				// label goes back to the underscore placeholder, and the buttons swap back to add.
				invite1 = "";
					Models.InvitesSend.emailInvite1 = "";
				Models.InvitesSend.nameInvite1 = "";
				Models.InvitesSend.statusInvite1 = 0;
				lbName1.Text = "________________";
				btnRevome1.IsVisible = false;
				btnAdd1.IsVisible = true;

			}
			}
			if (removeNumber == 2)
			{
				var answer = await DisplayAlert("¿Eliminar?", "Esta seguro que desea eliminar este usuario: " + Models.InvitesSend.nameInvite2, "Si", "No");
				if (answer == true)
				{
					invite2 = "";
					Models.InvitesSend.emailInvite2 = "";
					Models.InvitesSend.nameInvite2 = "";
					Models.InvitesSend.statusInvite2 = 0;
					lbName2.Text = "________________";
					btnRevome2.IsVisible = false;
					btnAdd2.IsVisible = true;

				}
			}
			if (removeNumber == 3)
			{
				var answer = await DisplayAlert("¿Eliminar?", "Esta seguro que desea eliminar este usuario: " + Models.InvitesSend.nameInvite3, "Si", "No");
				if (answer == true)
				{
					invite3 = "";
					Models.InvitesSend.emailInvite3 = "";
					Models.InvitesSend.nameInvite3 = "";
					Models.InvitesSend.statusInvite3 = 0;
					lbName3.Text = "________________";
					btnRevome3.IsVisible = false;
					btnAdd3.IsVisible = true;

				}
			}
			if (removeNumber == 4)
			{
				var answer = await DisplayAlert("¿Eliminar?", "Esta seguro que desea eliminar este usuario: " + Models.InvitesSend.nameInvite4, "Si", "No");
				if (answer == true)
				{
					invite4 = "";
					Models.InvitesSend.emailInvite4 = "";
					Models.InvitesSend.nameInvite4 = "";
					Models.InvitesSend.statusInvite4 = 0;
					lbName4.Text = "________________";
					btnRevome4.IsVisible = false;
					btnAdd4.IsVisible = true;

				}
			}
			if (removeNumber == 5)
			{
				var answer = await DisplayAlert("¿Eliminar?", "Esta seguro que desea eliminar este usuario: " + Models.InvitesSend.nameInvite5, "Si", "No");
				if (answer == true)
				{
					invite5 = "";
					Models.InvitesSend.emailInvite5 = "";
					Models.InvitesSend.nameInvite5 = "";
					Models.InvitesSend.statusInvite5 = 0;
					lbName5.Text = "________________";
					btnRevome5.IsVisible = false;
					btnAdd5.IsVisible = true;

				}
			}
			if (removeNumber == 6)
			{
				var answer = await DisplayAlert("¿Eliminar?", "Esta seguro que desea eliminar este usuario: " + Models.InvitesSend.nameInvite6, "Si", "No");
				if (answer == true)
				{
					invite6 = "";
					Models.InvitesSend.emailInvite6 = "";
					Models.InvitesSend.nameInvite6 = "";
					Models.InvitesSend.statusInvite6 = 0;
					lbName6.Text = "________________";
					btnRevome6.IsVisible = false;
					btnAdd6.IsVisible = true;

				}
			}
			if (removeNumber == 7)
			{
				var answer = await DisplayAlert("¿Eliminar?", "Esta seguro que desea eliminar este usuario: " + Models.InvitesSend.nameInvite7, "Si", "No");
				if (answer == true)
				{
					invite7 = "";
					Models.InvitesSend.emailInvite7 = "";
					Models.InvitesSend.nameInvite7 = "";
					Models.InvitesSend.statusInvite7 = 0;
					lbName7.Text = "________________";
					btnRevome7.IsVisible = false;
					btnAdd7.IsVisible = true;

				}
			}
			if (removeNumber == 8)
			{
				var answer = await DisplayAlert("¿Eliminar?", "Esta seguro que desea eliminar este usuario: " + Models.InvitesSend.nameInvite8, "Si", "No");
				if (answer == true)
				{
					invite8 = "";
					Models.InvitesSend.emailInvite8 = "";
					Models.InvitesSend.nameInvite8 = "";
					Models.InvitesSend.statusInvite8 = 0;
					lbName8.Text = "________________";
					btnRevome8.IsVisible = false;
					btnAdd8.IsVisible = true;

				}
			}
			if (removeNumber == 9)
			{
				var answer = await DisplayAlert("¿Eliminar?", "Esta seguro que desea eliminar este usuario: " + Models.InvitesSend.nameInvite9, "Si", "No");
				if (answer == true)
				{
					invite9 = "";
					Models.InvitesSend.emailInvite9 = "";
					Models.InvitesSend.nameInvite9 = "";
					Models.InvitesSend.statusInvite9 = 0;
					lbName9.Text = "________________";
					btnRevome9.IsVisible = false;
					btnAdd9.IsVisible = true;

				}
			}
		}
		/// <summary>
		/// Runs every time the page appears, so names stored in Models.InvitesSend while another
		/// page was on screen show up here.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			invite1 = Models.InvitesSend.nameInvite1;
			invite2 = Models.InvitesSend.nameInvite2;
			invite3 = Models.InvitesSend.nameInvite3;
			invite4 = Models.InvitesSend.nameInvite4;
			invite5 = Models.InvitesSend.nameInvite5;
			invite6 = Models.InvitesSend.nameInvite6;
			invite7 = Models.InvitesSend.nameInvite7;
			invite8 = Models.InvitesSend.nameInvite8;
			invite9 = Models.InvitesSend.nameInvite9;

			// Only a non-empty name changes the slot. An empty name leaves the label and buttons
			// in whatever state the XAML or an earlier removeInvite set. A null name does not
			// equal "", so it would set the label to null and show remove.
			if (invite1 != "")
			{
				lbName1.Text = invite1;
				btnAdd1.IsVisible = false;
				btnRevome1.IsVisible = true;
			}
			if (invite2 != "")
			{
				lbName2.Text = invite2;
				btnAdd2.IsVisible = false;
				btnRevome2.IsVisible = true;
			}
			if (invite3 != "")
			{
				lbName3.Text = invite3;
				btnAdd3.IsVisible = false;
				btnRevome3.IsVisible = true;
			}
			if (invite4 != "")
			{
				lbName4.Text = invite4;
				btnAdd4.IsVisible = false;
				btnRevome4.IsVisible = true;
			}
			if (invite5 != "")
			{
				lbName5.Text = invite5;
				btnAdd5.IsVisible = false;
				btnRevome5.IsVisible = true;
			}
			if (invite6 != "")
			{
				lbName6.Text = invite6;
				btnAdd6.IsVisible = false;
				btnRevome6.IsVisible = true;
			}
			if (invite7 != "")
			{
				lbName7.Text = invite7;
				btnAdd7.IsVisible = false;
				btnRevome7.IsVisible = true;
			}
			if (invite8 != "")
			{
				lbName8.Text = invite8;
				btnAdd8.IsVisible = false;
				btnRevome8.IsVisible = true;
			}
			if (invite9 != "")
			{
				lbName9.Text = invite9;
				btnAdd9.IsVisible = false;
				btnRevome9.IsVisible = true;
			}
		}

		/// <summary>
		/// Tests the shared static names, not the invite fields. For example, if only nameInvite4
		/// is non-empty, the condition is false and navigation goes ahead. A null name counts as
		/// filled, because only an exact "" counts as empty.
		/// </summary>
		void BtnNext_Clicked(object sender, EventArgs e)
		{
			if(Models.InvitesSend.nameInvite1 =="" && Models.InvitesSend.nameInvite2 == "" && Models.InvitesSend.nameInvite3 == "" && Models.InvitesSend.nameInvite4 == "" && Models.InvitesSend.nameInvite5 == "" && Models.InvitesSend.nameInvite6 == "" && Models.InvitesSend.nameInvite7 == "" && Models.InvitesSend.nameInvite8 == "" && Models.InvitesSend.nameInvite9 == "")
			{
				DisplayAlert("¡Lo sentimos!", "Debes invitar al menos un amigo para continuar", "OK");
			}
			else { 
			// The navigation calls are not awaited, so this catch only sees exceptions thrown
			// before each call returns its task. Failures inside the returned tasks do not reach
			// it.
			try
			{
				Navigation.PopModalAsync();
				Navigation.PushModalAsync(new SelectionJornadasInvite());
			}
			catch
			{
				DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
				// On failure, shows an alert and also pops the topmost Rg.Plugins.Popup popup from
				// this page's navigation.
				Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Navigation);
					}
		}
		}

		/// <summary>
		/// Returning true tells Xamarin.Forms the back press is handled, so its default pop does
		/// not happen. The pop-and-push to CreatePoolsGroup is posted to the main thread instead.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
            Device.BeginInvokeOnMainThread(() =>
            {
				Navigation.PopModalAsync();
				Navigation.PushModalAsync(new CreatePoolsGroup());
			});

            return true;

		}

		/// <summary>
		/// Can run many times, for example on rotation, and picks the background image again from
		/// the new size each time.
		/// </summary>
		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			var BackGroundImgName = "FondoRegister";
			Device.OnPlatform(
				iOS: () =>
				{
					if (width >= 414)
						BackgroundImage = BackGroundImgName + "-736@3x.png";
					else if (width >= 375)
						BackgroundImage = BackGroundImgName + "-667@2x.png";
					else if (width >= 320 && height >= 500)
						BackgroundImage = BackGroundImgName + "-568@2x.png";
					else if (width >= 320)
						BackgroundImage = BackGroundImgName + "-480@2x.png";
					else
						BackgroundImage = BackGroundImgName + "-480.png";
				},
				Android: () =>
				{
					// Android always uses the plain "FondoRegister.png". Other platforms get a
					// null action, so their background is not changed here.
					BackgroundImage = BackGroundImgName + ".png";
				},
				WinPhone: null,
				Default: null);
		}

	}
}
