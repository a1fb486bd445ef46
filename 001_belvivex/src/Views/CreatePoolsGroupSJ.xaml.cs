/*
 * Lets the user mark up to twenty match rounds as picked or not for a group pool, then hands that
 * selection to the friends-list step. The constructor reads the current user's stored properties
 * and wires a toggle handler to each round button. It then parses each round's stored date strings
 * and disables every button whose FQ date already lies before the current time. Each handler keeps
 * its round's 0/1 flag in a public field and shows it through the button colour. BtnNext_Clicked
 * checks those flags, copies them into CreatePPr and replaces this modal page with
 * TPListOfFriends. OnSizeAllocated shrinks the grid on narrow screens.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using belvivex.Controllers;
using belvivex.Models;
using System.Globalization;

namespace belvivex.Views
{
	[XamlCompilation(XamlCompilationOptions.Skip)]
	public partial class CreatePoolsGroupSJ : ContentPage
	{
		/// <summary>
		/// Selection flag for round 1: 0 means not picked and 1 means picked. Only the btnJ1
		/// handler changes it, and BtnNext_Clicked reads it. jornada2 to jornada20 follow the same
		/// rule for btnJ2 to btnJ20, and every flag starts at 0, so a new page begins with nothing
		/// picked.
		/// </summary>
		public int jornada1 = 0;
		public int jornada2 = 0;
		public int jornada3 = 0;
		public int jornada4 = 0;
		public int jornada5 = 0;
		public int jornada6 = 0;
		public int jornada7 = 0;
		public int jornada8 = 0;
		public int jornada9 = 0;
		public int jornada10 = 0;
		public int jornada11 = 0;
		public int jornada12 = 0;
		public int jornada13 = 0;
		public int jornada14 = 0;
		public int jornada15 = 0;
		public int jornada16 = 0;
		public int jornada17 = 0;
		public int jornada18 = 0;
		public int jornada19 = 0;
		public int jornada20 = 0;

		HttpClient clientSendInvites;
		HttpClient clientCreatePublic;

		public int room;
		object email, name, id;

		public CreatePoolsGroupSJ()
		{
			// Must run before anything else here, because it creates btnJ1…btnJ20, btnGoBack,
			// btnNext and the grid rows and columns that the rest of the class uses. With
			// XamlCompilationOptions.Skip the XAML is parsed at runtime, so markup errors surface
			// here rather than at build time.
			InitializeComponent();

			// One try block covers all setup, so any exception stops setup at that point. The page
			// is still shown with whatever was wired so far. For example, reading the user
			// properties uses the dictionary indexer, which throws if a key is absent; the alert
			// then appears, no button gets a handler, and no button is disabled.
			try
			{
				//Data of the current user
				name = Xamarin.Forms.Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];
				email = Xamarin.Forms.Application.Current.Properties[Settings.EMAIL_SHARED_PREF];
				id = Xamarin.Forms.Application.Current.Properties[Settings.ID_SHARED_PREF];

				// Each round handler flips its own flag and colour together. For example, the
				// first tap on btnJ1 turns it #3449b4 and sets jornada1 to 1, and a second tap
				// turns it gray and sets jornada1 back to 0. The handlers are attached before any
				// date is parsed, so a bad date string further down still leaves every button
				// toggling.
				btnJ1.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada1 == 0)
					{
						btnJ1.BackgroundColor = Color.FromHex("#3449b4");
						jornada1 = 1;
					}
					else
					{
						btnJ1.BackgroundColor = Color.Gray;
						jornada1 = 0;
					}
				};

				btnJ2.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada2 == 0)
					{
						btnJ2.BackgroundColor = Color.FromHex("#3449b4");
						jornada2 = 1;
					}
					else
					{
						btnJ2.BackgroundColor = Color.Gray;
						jornada2 = 0;
					}
				};

				btnJ3.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada3 == 0)
					{
						btnJ3.BackgroundColor = Color.FromHex("#3449b4");
						jornada3 = 1;
					}
					else
					{
						btnJ3.BackgroundColor = Color.Gray;
						jornada3 = 0;
					}
				};

				btnJ4.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada4 == 0)
					{
						btnJ4.BackgroundColor = Color.FromHex("#3449b4");
						jornada4 = 1;
					}
					else
					{
						btnJ4.BackgroundColor = Color.Gray;
						jornada4 = 0;
					}
				};

				btnJ5.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada5 == 0)
					{
						btnJ5.BackgroundColor = Color.FromHex("#3449b4");
						jornada5 = 1;
					}
					else
					{
						btnJ5.BackgroundColor = Color.Gray;
						jornada5 = 0;
					}
				};

				btnJ6.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada6 == 0)
					{
						btnJ6.BackgroundColor = Color.FromHex("#3449b4");
						jornada6 = 1;
					}
					else
					{
						btnJ6.BackgroundColor = Color.Gray;
						jornada6 = 0;
					}
				};

				btnJ7.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada7 == 0)
					{
						btnJ7.BackgroundColor = Color.FromHex("#3449b4");
						jornada7 = 1;
					}
					else
					{
						btnJ7.BackgroundColor = Color.Gray;
						jornada7 = 0;
					}
				};

				btnJ8.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada8 == 0)
					{
						btnJ8.BackgroundColor = Color.FromHex("#3449b4");
						jornada8 = 1;
					}
					else
					{
						btnJ8.BackgroundColor = Color.Gray;
						jornada8 = 0;
					}
				};

				btnJ9.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada9 == 0)
					{
						btnJ9.BackgroundColor = Color.FromHex("#3449b4");
						jornada9 = 1;
					}
					else
					{
						btnJ9.BackgroundColor = Color.Gray;
						jornada9 = 0;
					}
				};

				btnJ10.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada10 == 0)
					{
						btnJ10.BackgroundColor = Color.FromHex("#3449b4");
						jornada10 = 1;
					}
					else
					{
						btnJ10.BackgroundColor = Color.Gray;
						jornada10 = 0;
					}
				};

				btnJ11.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada11 == 0)
					{
						btnJ11.BackgroundColor = Color.FromHex("#3449b4");
						jornada11 = 1;
					}
					else
					{
						btnJ11.BackgroundColor = Color.Gray;
						jornada11 = 0;
					}
				};

				btnJ12.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada12 == 0)
					{
						btnJ12.BackgroundColor = Color.FromHex("#3449b4");
						jornada12 = 1;
					}
					else
					{
						btnJ12.BackgroundColor = Color.Gray;
						jornada12 = 0;
					}
				};

				btnJ13.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada13 == 0)
					{
						btnJ13.BackgroundColor = Color.FromHex("#3449b4");
						jornada13 = 1;
					}
					else
					{
						btnJ13.BackgroundColor = Color.Gray;
						jornada13 = 0;
					}
				};

				btnJ14.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada14 == 0)
					{
						btnJ14.BackgroundColor = Color.FromHex("#3449b4");
						jornada14 = 1;
					}
					else
					{
						btnJ14.BackgroundColor = Color.Gray;
						jornada14 = 0;
					}
				};

				btnJ15.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada15 == 0)
					{
						btnJ15.BackgroundColor = Color.FromHex("#3449b4");
						jornada15 = 1;
					}
					else
					{
						btnJ15.BackgroundColor = Color.Gray;
						jornada15 = 0;
					}
				};

				btnJ16.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada16 == 0)
					{
						btnJ16.BackgroundColor = Color.FromHex("#3449b4");
						jornada16 = 1;
					}
					else
					{
						btnJ16.BackgroundColor = Color.Gray;
						jornada16 = 0;
					}
				};

				btnJ17.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada17 == 0)
					{
						btnJ17.BackgroundColor = Color.FromHex("#3449b4");
						jornada17 = 1;
					}
					else
					{
						btnJ17.BackgroundColor = Color.Gray;
						jornada17 = 0;
					}
				};

				btnJ18.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada18 == 0)
					{
						btnJ18.BackgroundColor = Color.FromHex("#3449b4");
						jornada18 = 1;
					}
					else
					{
						btnJ18.BackgroundColor = Color.Gray;
						jornada18 = 0;
					}
				};

				btnJ19.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada19 == 0)
					{
						btnJ19.BackgroundColor = Color.FromHex("#3449b4");
						jornada19 = 1;
					}
					else
					{
						btnJ19.BackgroundColor = Color.Gray;
						jornada19 = 0;
					}
				};

				btnJ20.Clicked += (object sender, EventArgs e) =>
				{
					if (jornada20 == 0)
					{
						btnJ20.BackgroundColor = Color.FromHex("#3449b4");
						jornada20 = 1;
					}
					else
					{
						btnJ20.BackgroundColor = Color.Gray;
						jornada20 = 0;
					}
				};

				// PopModalAsync is not awaited, so the handler returns at once. Leaving this way
				// never copies the flags to CreatePPr.
				btnGoBack.Clicked += (s, e) =>
				{
					Navigation.PopModalAsync();
				};

				// Next is the only path that saves the selection; see BtnNext_Clicked.
				btnNext.Clicked += BtnNext_Clicked;

				// The same pattern formats the current time and parses every stored round date, so
				// both sides of each comparison have the same precision.
				String dateTimeFormat = "HH:mm:ss MM/dd/yyyy";

				CultureInfo culture;

				culture = new CultureInfo("es-MX");

				DateTime ayer = System.DateTime.Now;

				// Formatting and parsing the current time again drops everything below one second.
				// For example, 14:05:09.734 becomes 14:05:09.000, which keeps it in step with the
				// stored dates, since they carry no fractions.
				DateTime dateToday = DateTime.ParseExact(ayer.ToString(dateTimeFormat, culture), dateTimeFormat, culture);
				// ParseExact needs each Settings string to match the pattern exactly. A mismatch
				// throws FormatException and jumps to the catch, and no button is disabled because
				// the checks come after all of the parsing. Only the FQ values of rounds 1–15 are
				// compared below.
				DateTime dateJ1 = DateTime.ParseExact(Settings.fechaJornada1, dateTimeFormat, culture);
				DateTime dateJ1FQ = DateTime.ParseExact(Settings.fechaJornada1FQ, dateTimeFormat, culture);
				DateTime dateJ1R = DateTime.ParseExact(Settings.fechaJornada1R, dateTimeFormat, culture);
				DateTime dateJ2 = DateTime.ParseExact(Settings.fechaJornada2, dateTimeFormat, culture);
				DateTime dateJ2FQ = DateTime.ParseExact(Settings.fechaJornada2FQ, dateTimeFormat, culture);
				DateTime dateJ2R = DateTime.ParseExact(Settings.fechaJornada2R, dateTimeFormat, culture);
				DateTime dateJ3 = DateTime.ParseExact(Settings.fechaJornada3, dateTimeFormat, culture);
				DateTime dateJ3FQ = DateTime.ParseExact(Settings.fechaJornada3FQ, dateTimeFormat, culture);
				DateTime dateJ3R = DateTime.ParseExact(Settings.fechaJornada3R, dateTimeFormat, culture);
				DateTime dateJ4 = DateTime.ParseExact(Settings.fechaJornada4, dateTimeFormat, culture);
				DateTime dateJ4FQ = DateTime.ParseExact(Settings.fechaJornada4FQ, dateTimeFormat, culture);
				DateTime dateJ4R = DateTime.ParseExact(Settings.fechaJornada4R, dateTimeFormat, culture);
				DateTime dateJ5 = DateTime.ParseExact(Settings.fechaJornada5, dateTimeFormat, culture);
				DateTime dateJ5FQ = DateTime.ParseExact(Settings.fechaJornada5FQ, dateTimeFormat, culture);
				DateTime dateJ5R = DateTime.ParseExact(Settings.fechaJornada5R, dateTimeFormat, culture);
				DateTime dateJ6 = DateTime.ParseExact(Settings.fechaJornada6, dateTimeFormat, culture);
				DateTime dateJ6FQ = DateTime.ParseExact(Settings.fechaJornada6FQ, dateTimeFormat, culture);
				DateTime dateJ6R = DateTime.ParseExact(Settings.fechaJornada6R, dateTimeFormat, culture);
				DateTime dateJ7 = DateTime.ParseExact(Settings.fechaJornada7, dateTimeFormat, culture);
				DateTime dateJ7FQ = DateTime.ParseExact(Settings.fechaJornada7FQ, dateTimeFormat, culture);
				DateTime dateJ7R = DateTime.ParseExact(Settings.fechaJornada7R, dateTimeFormat, culture);
				DateTime dateJ8 = DateTime.ParseExact(Settings.fechaJornada8, dateTimeFormat, culture);
				DateTime dateJ8FQ = DateTime.ParseExact(Settings.fechaJornada8FQ, dateTimeFormat, culture);
				DateTime dateJ8R = DateTime.ParseExact(Settings.fechaJornada8R, dateTimeFormat, culture);
				DateTime dateJ9 = DateTime.ParseExact(Settings.fechaJornada9, dateTimeFormat, culture);
				DateTime dateJ9FQ = DateTime.ParseExact(Settings.fechaJornada9FQ, dateTimeFormat, culture);
				DateTime dateJ9R = DateTime.ParseExact(Settings.fechaJornada9R, dateTimeFormat, culture);
				DateTime dateJ10 = DateTime.ParseExact(Settings.fechaJornada10, dateTimeFormat, culture);
				DateTime dateJ10FQ = DateTime.ParseExact(Settings.fechaJornada10FQ, dateTimeFormat, culture);
				DateTime dateJ10R = DateTime.ParseExact(Settings.fechaJornada10R, dateTimeFormat, culture);
				DateTime dateJ11 = DateTime.ParseExact(Settings.fechaJornada11, dateTimeFormat, culture);
				DateTime dateJ11FQ = DateTime.ParseExact(Settings.fechaJornada11FQ, dateTimeFormat, culture);
				DateTime dateJ11R = DateTime.ParseExact(Settings.fechaJornada11R, dateTimeFormat, culture);
				DateTime dateJ12 = DateTime.ParseExact(Settings.fechaJornada12, dateTimeFormat, culture);
				DateTime dateJ12FQ = DateTime.ParseExact(Settings.fechaJornada12FQ, dateTimeFormat, culture);
				DateTime dateJ12R = DateTime.ParseExact(Settings.fechaJornada12R, dateTimeFormat, culture);
				DateTime dateJ13 = DateTime.ParseExact(Settings.fechaJornada13, dateTimeFormat, culture);
				DateTime dateJ13FQ = DateTime.ParseExact(Settings.fechaJornada13FQ, dateTimeFormat, culture);
				DateTime dateJ13R = DateTime.ParseExact(Settings.fechaJornada13R, dateTimeFormat, culture);
				DateTime dateJ14 = DateTime.ParseExact(Settings.fechaJornada14, dateTimeFormat, culture);
				DateTime dateJ14FQ = DateTime.ParseExact(Settings.fechaJornada14FQ, dateTimeFormat, culture);
				DateTime dateJ14R = DateTime.ParseExact(Settings.fechaJornada14R, dateTimeFormat, culture);
				DateTime dateJ15 = DateTime.ParseExact(Settings.fechaJornada15, dateTimeFormat, culture);
				DateTime dateJ15FQ = DateTime.ParseExact(Settings.fechaJornada15FQ, dateTimeFormat, culture);
				DateTime dateJ15R = DateTime.ParseExact(Settings.fechaJornada15R, dateTimeFormat, culture);
				// Rounds 16 to 20 take their dates from Settings fields with different names
				// (fechaOctavos, fechaCuartos, fechaSemifinales, fechaPuesto, fechaFinal), each
				// with its own FQ and R variants.
				DateTime dateJ16 = DateTime.ParseExact(Settings.fechaOctavos, dateTimeFormat, culture);
				DateTime dateJ16FQ = DateTime.ParseExact(Settings.fechaOctavosFQ, dateTimeFormat, culture);
				DateTime dateJ16R = DateTime.ParseExact(Settings.fechaOctavosR, dateTimeFormat, culture);
				DateTime dateJ17 = DateTime.ParseExact(Settings.fechaCuartos, dateTimeFormat, culture);
				DateTime dateJ17FQ = DateTime.ParseExact(Settings.fechaCuartosFQ, dateTimeFormat, culture);
				DateTime dateJ17R = DateTime.ParseExact(Settings.fechaCuartosR, dateTimeFormat, culture);
				DateTime dateJ18 = DateTime.ParseExact(Settings.fechaSemifinales, dateTimeFormat, culture);
				DateTime dateJ18FQ = DateTime.ParseExact(Settings.fechaSemifinalesFQ, dateTimeFormat, culture);
				DateTime dateJ18R = DateTime.ParseExact(Settings.fechaSemifinalesR, dateTimeFormat, culture);
				DateTime dateJ19 = DateTime.ParseExact(Settings.fechaPuesto, dateTimeFormat, culture);
				DateTime dateJ19FQ = DateTime.ParseExact(Settings.fechaPuestoFQ, dateTimeFormat, culture);
				DateTime dateJ19R = DateTime.ParseExact(Settings.fechaPuestoR, dateTimeFormat, culture);
				DateTime dateJ20 = DateTime.ParseExact(Settings.fechaFinal, dateTimeFormat, culture);
				DateTime dateJ20FQ = DateTime.ParseExact(Settings.fechaFinalFQ, dateTimeFormat, culture);
				DateTime dateJ20R = DateTime.ParseExact(Settings.fechaFinalR, dateTimeFormat, culture);

				// The comparison is strict, so a round whose FQ time equals the current second
				// stays enabled. A disabled button can no longer be tapped, so its flag stays at 0
				// and the round cannot be picked.
				if (dateJ1FQ < dateToday)
				{
					btnJ1.IsEnabled = false;
				}
				if (dateJ2FQ < dateToday)
				{
					btnJ2.IsEnabled = false;
				}
				if (dateJ3FQ < dateToday)
				{
					btnJ3.IsEnabled = false;
				}
				if (dateJ4FQ < dateToday)
				{
					btnJ4.IsEnabled = false;
				}
				if (dateJ5FQ < dateToday)
				{
					btnJ5.IsEnabled = false;
				}
				if (dateJ6FQ < dateToday)
				{
					btnJ6.IsEnabled = false;
				}
				if (dateJ7FQ < dateToday)
				{
					btnJ7.IsEnabled = false;
				}
				if (dateJ8FQ < dateToday)
				{
					btnJ8.IsEnabled = false;
				}
				if (dateJ9FQ < dateToday)
				{
					btnJ9.IsEnabled = false;
				}
				if (dateJ10FQ < dateToday)
				{
					btnJ10.IsEnabled = false;
				}
				if (dateJ11FQ < dateToday)
				{
					btnJ11.IsEnabled = false;
				}
				if (dateJ12FQ < dateToday)
				{
					btnJ12.IsEnabled = false;
				}
				if (dateJ13FQ < dateToday)
				{
					btnJ13.IsEnabled = false;
				}
				if (dateJ14FQ < dateToday)
				{
					btnJ14.IsEnabled = false;
				}
				if (dateJ15FQ < dateToday)
				{
					btnJ15.IsEnabled = false;
				}
				// For rounds 16–20, passing the plain date sets the button to enabled, and the FQ
				// check that follows can then disable it again. The FQ check must stay second so
				// that it wins. For example, if the round 16 date has passed but its FQ date has
				// not, btnJ16 ends up enabled. If both have passed, it ends up disabled.
				if (dateJ16 < dateToday)
				{
					btnJ16.IsEnabled = true;
				}
				if (dateJ16FQ < dateToday)
				{
					btnJ16.IsEnabled = false;
				}
				if (dateJ17 < dateToday)
				{
					btnJ17.IsEnabled = true;
				}
				if (dateJ17FQ < dateToday)
				{
					btnJ17.IsEnabled = false;
				}
				if (dateJ18 < dateToday)
				{
					btnJ18.IsEnabled = true;
				}
				if (dateJ18FQ < dateToday)
				{
					btnJ18.IsEnabled = false;
				}
				if (dateJ19 < dateToday)
				{
					btnJ19.IsEnabled = true;
				}
				if (dateJ19FQ < dateToday)
				{
					btnJ19.IsEnabled = false;
				}
				if (dateJ20 < dateToday)
				{
					btnJ20.IsEnabled = true;
				}
				if (dateJ20FQ < dateToday)
				{
					btnJ20.IsEnabled = false;
				}

			}
			catch
			{
				// Setup failures all show this same message. The call is not awaited, because a
				// constructor cannot await.
				DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
			}
		}

        /// <summary>
        /// Runs on every Next tap. The empty-selection check sits outside the try, so only the
        /// saving and navigation are guarded.
        /// </summary>
        async void BtnNext_Clicked(object sender, EventArgs e)
		{

			// The user can go on only if at least one of the twenty flags is 1. When all are 0,
			// the page shows a warning, stays open, and copies nothing.
			if (jornada1 == 0 && jornada2 == 0 && jornada3 == 0 && jornada4 == 0 && jornada5 == 0 && jornada6 == 0 && jornada7 == 0 && jornada8 == 0 && jornada9 == 0 && jornada10 == 0 && jornada11 == 0 &&
				jornada12 == 0 && jornada13 == 0 && jornada14 == 0 && jornada15 == 0 && jornada16 == 0 && jornada17 == 0 && jornada18 == 0 && jornada19 == 0 && jornada20 == 0)
			{
				await DisplayAlert("¡Lo sentimos!", "Debes selecciona al menos una jornada para continuar", "ok");
			}
			else
			{
				try
				{
					// whereGoFriends is set before the page changes, so the value is already in
					// place when TPListOfFriends is created.
					WhereGoFriends.whereGoFriends = 2;
					// The flags are copied through the CreatePPr type rather than an instance, so
					// they stay available after this page is popped. They are copied as they are,
					// 0 or 1, with one field for each round.
					CreatePPr.jornada1PPr = jornada1;
					CreatePPr.jornada2PPr = jornada2;
					CreatePPr.jornada3PPr = jornada3;
					CreatePPr.jornada4PPr = jornada4;
					CreatePPr.jornada5PPr = jornada5;
					CreatePPr.jornada6PPr = jornada6;
					CreatePPr.jornada7PPr = jornada7;
					CreatePPr.jornada8PPr = jornada8;
					CreatePPr.jornada9PPr = jornada9;
					CreatePPr.jornada10PPr = jornada10;
					CreatePPr.jornada11PPr = jornada11;
					CreatePPr.jornada12PPr = jornada12;
					CreatePPr.jornada13PPr = jornada13;
					CreatePPr.jornada14PPr = jornada14;
					CreatePPr.jornada15PPr = jornada15;
					CreatePPr.jornada16PPr = jornada16;
					CreatePPr.jornada17PPr = jornada17;
					CreatePPr.jornada18PPr = jornada18;
					CreatePPr.jornada19PPr = jornada19;
					CreatePPr.jornada20PPr = jornada20;
					// This modal is popped first and TPListOfFriends is then pushed. The pop is not
					// awaited (as in CreatePoolsGroup): once it ends this page is no longer in the
					// app's navigation, and a push from it would not show. The friends list
					// therefore takes the place of this page rather than stacking on top of it. If
					// either step throws, the catch shows the generic alert. The copied flags are
					// still kept, because they were set before navigation.
					Navigation.PopModalAsync();
					await Navigation.PushModalAsync(new TPListOfFriends());
				}
				catch
				{
					await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
				}
			}
		}

		/// <summary>
		/// Called on each layout pass, for example on first display or on rotation. The sizes it
		/// sets are never restored, so once a narrow size applies they stay in place for later
		/// passes. Device.OnPlatform runs only the action for the current platform.
		/// </summary>
		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);

			Device.OnPlatform(iOS: () =>
			{
				// The compact layout applies only when the width is at least 320 and below 375 and
				// the height is at least 500. For example, 360×640 gets 60-unit rows and columns,
				// while a width of 375 or a height of 480 leaves the XAML sizes unchanged.
				if (width < 375 && width >= 320)
				{
					if (height >= 500)
					{
						rHeight1.Height = 60;
						rHeight2.Height = 60;
						rHeight3.Height = 60;
						rHeight4.Height = 60;
						rHeight5.Height = 60;
						cWidth1.Width = 60;
						cWidth2.Width = 60;
						cWidth3.Width = 60;
						cWidth4.Width = 60;
						// Only the iOS branch also shrinks the title to the Medium named size.
						lbTitleSJ.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
					}
				}
			}, Android: () =>
			{
				// Same range and sizes as the iOS branch, but without the title font change.
				if (width < 375 && width >= 320)
				{
					if (height >= 500)
					{
						rHeight1.Height = 60;
						rHeight2.Height = 60;
						rHeight3.Height = 60;
						rHeight4.Height = 60;
						rHeight5.Height = 60;
						cWidth1.Width = 60;
						cWidth2.Width = 60;
						cWidth3.Width = 60;
						cWidth4.Width = 60;
					}
				}
			});
		}
	}
}
