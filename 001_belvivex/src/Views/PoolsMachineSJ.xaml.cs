/*
 * A modal page lets the user open one of twenty rounds of a pool played against the machine. The
 * constructor reads the user id and wires the back button. It then starts an asynchronous request
 * and sets the round label from the clock. loadExistPoolsMachine posts the user id to the server
 * and reads back a list of entries. For each entry it attaches a click handler to each of btnJ1 to
 * btnJ20. Each handler checks a date from Settings and the entry's per-round value, then either
 * swaps the master page's Detail to HomePoolsMachineSJ for that round or shows a toast.
 * TimeJornadas picks the label text from the latest passed round date, and OnSizeAllocated shrinks
 * the grid on narrow screens.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Models;
using belvivex.Controllers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;

namespace belvivex.Views {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PoolsMachineSJ : ContentPage {

		int jornadaActual;
		/// <summary>
		/// User id read once in the constructor and sent as the idUsuario form field of the
		/// request.
		/// </summary>
		int id;
		/// <summary>
		/// Replaced with a new instance on every call of loadExistPoolsMachine; nothing else in the
		/// page reads it.
		/// </summary>
		HttpClient clientEPM;

		/// <summary>
		/// The argument j is the round number the page is opened with; it is kept in jornadaActual.
		/// </summary>
		public PoolsMachineSJ (int j) {
			InitializeComponent ();

			// The Properties indexer throws if the key is absent, so the user id must be stored
			// before this page is built. A stored null converts to 0.
			id = Convert.ToInt32 (App.Current.Properties [Settings.ID_SHARED_PREF]);
			jornadaActual = j;

			// Closes this modal page. The returned task is not awaited, so the handler returns at
			// once.
			btnGoBack.Clicked += delegate {
				Navigation.PopModalAsync ();
			};

			// This is async void, so the constructor goes on to TimeJornadas before the response
			// arrives. Until then the round buttons have no handlers and clicks do nothing.
			// Failures during setup are caught inside the method, not here.
			loadExistPoolsMachine ();
			TimeJornadas ();
		}

		/// <summary>
		/// Fetches the user's entries, then binds each round button to them. Dates and the current
		/// time are parsed once here and captured by the handlers. A click therefore compares
		/// against the time this method ran, not the time of the click.
		/// </summary>
		public async void loadExistPoolsMachine()
		{
			try {
				
				clientEPM = new HttpClient ();
				// Caps the buffered response at 256000 bytes. A longer body makes the request
				// throw, which lands in the catch below and leaves every button without a handler.
				clientEPM.MaxResponseContentBufferSize = 256000;

				// Same format and culture as the date strings in Settings, so all compared values
				// are parsed the same way.
				string format = "HH:mm:ss MM/dd/yyyy";
				var culture = new CultureInfo ("es-MX");
				var fechaActual = DateTime.Now;
				// Formatting and reparsing drops sub-second precision, so comparisons use whole
				// seconds. For example, 14:05:33.789 on 03/10/2018 becomes 14:05:33.000 on the
				// same day.
				var stringF = fechaActual.ToString (format, culture);
				fechaActual = DateTime.ParseExact (stringF, format, culture);

				// Each R date string in Settings must match the format exactly, hour first and
				// month before day. A mismatch throws FormatException, which goes to the catch and
				// leaves all buttons unbound. These R dates gate the buttons; TimeJornadas reads a
				// separate set without the R suffix.
				var fechaJornada1R = DateTime.ParseExact (Settings.fechaJornada1R, format, culture);
				var fechaJornada2R = DateTime.ParseExact (Settings.fechaJornada2R, format, culture);
				var fechaJornada3R = DateTime.ParseExact (Settings.fechaJornada3R, format, culture);
				var fechaJornada4R = DateTime.ParseExact (Settings.fechaJornada4R, format, culture);
				var fechaJornada5R = DateTime.ParseExact (Settings.fechaJornada5R, format, culture);
				var fechaJornada6R = DateTime.ParseExact (Settings.fechaJornada6R, format, culture);
				var fechaJornada7R = DateTime.ParseExact (Settings.fechaJornada7R, format, culture);
				var fechaJornada8R = DateTime.ParseExact (Settings.fechaJornada8R, format, culture);
				var fechaJornada9R = DateTime.ParseExact (Settings.fechaJornada9R, format, culture);
				var fechaJornada10R = DateTime.ParseExact (Settings.fechaJornada10R, format, culture);
				var fechaJornada11R = DateTime.ParseExact (Settings.fechaJornada11R, format, culture);
				var fechaJornada12R = DateTime.ParseExact (Settings.fechaJornada12R, format, culture);
				var fechaJornada13R = DateTime.ParseExact (Settings.fechaJornada13R, format, culture);
				var fechaJornada14R = DateTime.ParseExact (Settings.fechaJornada14R, format, culture);
				var fechaJornada15R = DateTime.ParseExact (Settings.fechaJornada15R, format, culture);
				// Rounds 16 to 20 use named stage dates instead of numbered round dates; the
				// buttons map them in the order octavos, cuartos, semifinales, puesto, final.
				var fechaOctavosR = DateTime.ParseExact (Settings.fechaOctavosR, format, culture);
				var fechaCuartosR = DateTime.ParseExact (Settings.fechaCuartosR, format, culture);
				var fechaSemifinalesR = DateTime.ParseExact (Settings.fechaSemifinalesR, format, culture);
				var fechaPuestoR = DateTime.ParseExact (Settings.fechaPuestoR, format, culture);
				var fechaFinalR = DateTime.ParseExact (Settings.fechaFinalR, format, culture);

				var url = new Uri (Settings.PLAYVSMACHINE);
				// The form carries the user id plus a field whose key and value are both
				// loadExistPoolsMachine.
				var values = new List<KeyValuePair<string, string>>
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("loadExistPoolsMachine", "loadExistPoolsMachine"),
				};

				var content = new FormUrlEncodedContent(values);

				// The body below is read without a check of the status code first.
				var response = await clientEPM.PostAsync(url,content);

				// Result blocks until the body is read. A body that does not match
				// ExistPoolsMachines throws during deserialization and reaches the catch. If the
				// list property comes back null, the foreach throws NullReferenceException, which
				// also reaches the catch.
				var ExistPoolsMachinesJ = JsonConvert.DeserializeObject<ExistPoolsMachines>(response.Content.ReadAsStringAsync().Result);

				// Handlers are added once per entry. With two entries, one click runs two handlers
				// and can navigate or toast twice. With an empty list no handler is attached and
				// the buttons stay inert.
				foreach (var existPoolsMachine in ExistPoolsMachinesJ.existPoolsMachines)
				{
					// Each handler runs after this method has returned, so exceptions inside it
					// are not covered by the try below. Trace for round 1: if fechaJornada1R is
					// before the load time and jornada1 is nonzero, round 1 opens. If jornada1 is
					// 0, the toast says there is nothing. If the date has not passed, the toast
					// shows Settings.r2FechaJ1.
					btnJ1.Clicked += delegate {
						if(fechaJornada1R < fechaActual) {
							if(existPoolsMachine.jornada1 != 0) {
								// Closes this modal without awaiting, then replaces the Detail of
								// the root master page.
								Navigation.PopModalAsync ();
								// Assumes the application's MainPage is a MainPage instance; any
								// other root page throws InvalidCastException inside the click
								// handler.
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								// A new NavigationPage with white bar text hosts
								// HomePoolsMachineSJ for round 1, replacing whatever Detail was
								// shown.
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (1)) { BarTextColor = Color.White };
								// Hides the master pane so the new Detail is visible.
								master.IsPresented = false;
							} else {
								// Both platform checks show the same toast. On a platform other
								// than Android or iOS this branch shows nothing.
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							// Message to show while round 1 has not yet opened, taken from
							// Settings.
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ1);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ1);
							}
						}
					};

					// Same logic as btnJ1, using fechaJornada2R, jornada2 and Settings.r2FechaJ2,
					// and opening round 2.
					btnJ2.Clicked += delegate {
						if(fechaJornada2R < fechaActual) {
							if(existPoolsMachine.jornada2 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (2)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ2);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ2);
							}
						}
					};

					// Round 3 uses fechaJornada3R, jornada3 and r2FechaJ3.
					btnJ3.Clicked += delegate {
						if(fechaJornada3R < fechaActual) {
							if(existPoolsMachine.jornada3 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (3)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ3);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ3);
							}
						}
					};

					// Round 4 uses fechaJornada4R, jornada4 and r2FechaJ4.
					btnJ4.Clicked += delegate {
						if(fechaJornada4R < fechaActual) {
							if(existPoolsMachine.jornada4 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (4)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ4);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ4);
							}
						}
					};

					// Round 5 uses fechaJornada5R, jornada5 and r2FechaJ5.
					btnJ5.Clicked += delegate {
						if(fechaJornada5R < fechaActual) {
							if(existPoolsMachine.jornada5 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (5)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ5);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ5);
							}
						}
					};

					// Round 6 uses fechaJornada6R, jornada6 and r2FechaJ6.
					btnJ6.Clicked += delegate {
						if(fechaJornada6R < fechaActual) {
							if(existPoolsMachine.jornada6 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (6)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ6);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ6);
							}
						}
					};

					// Round 7 uses fechaJornada7R, jornada7 and r2FechaJ7.
					btnJ7.Clicked += delegate {
						if(fechaJornada7R < fechaActual) {
							if(existPoolsMachine.jornada7 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (7)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ7);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ7);
							}
						}
					};

					// Round 8 uses fechaJornada8R, jornada8 and r2FechaJ8.
					btnJ8.Clicked += delegate {
						if(fechaJornada8R < fechaActual) {
							if(existPoolsMachine.jornada8 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (8)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ8);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ8);
							}
						}
					};

					// Round 9 uses fechaJornada9R, jornada9 and r2FechaJ9.
					btnJ9.Clicked += delegate {
						if(fechaJornada9R < fechaActual) {
							if(existPoolsMachine.jornada9 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (9)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ9);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ9);
							}
						}
					};

					// Round 10 uses fechaJornada10R, jornada10 and r2FechaJ10.
					btnJ10.Clicked += delegate {
						if(fechaJornada10R < fechaActual) {
							if(existPoolsMachine.jornada10 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (10)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ10);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ10);
							}
						}
					};

					// Round 11 uses fechaJornada11R, jornada11 and r2FechaJ11.
					btnJ11.Clicked += delegate {
						if(fechaJornada11R < fechaActual) {
							if(existPoolsMachine.jornada11 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (11)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ11);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ11);
							}
						}
					};

					// Round 12 uses fechaJornada12R, jornada12 and r2FechaJ12.
					btnJ12.Clicked += delegate {
						if(fechaJornada12R < fechaActual) {
							if(existPoolsMachine.jornada12 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (12)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ12);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ12);
							}
						}
					};

					// Round 13 uses fechaJornada13R, jornada13 and r2FechaJ13.
					btnJ13.Clicked += delegate {
						if(fechaJornada13R < fechaActual) {
							if(existPoolsMachine.jornada13 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (13)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ13);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ13);
							}
						}
					};

					// Round 14 uses fechaJornada14R, jornada14 and r2FechaJ14.
					btnJ14.Clicked += delegate {
						if(fechaJornada14R < fechaActual) {
							if(existPoolsMachine.jornada14 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (14)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ14);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ14);
							}
						}
					};

					// Round 15 is the last numbered round date; the buttons after it switch to
					// stage dates.
					btnJ15.Clicked += delegate {
						if(fechaJornada15R < fechaActual) {
							if(existPoolsMachine.jornada15 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (15)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ15);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaJ15);
							}
						}
					};

					// Button 16 is gated by the octavos date but checks jornada16 and opens round
					// 16.
					btnJ16.Clicked += delegate {
						if(fechaOctavosR < fechaActual) {
							if(existPoolsMachine.jornada16 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (16)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaOctavos);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaOctavos);
							}
						}
					};

					// Button 17 is gated by the cuartos date and checks jornada17.
					btnJ17.Clicked += delegate {
						if(fechaCuartosR < fechaActual) {
							if(existPoolsMachine.jornada17 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (17)) { BarTextColor = Color.White };
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaCuartos);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaCuartos);
							}
						}
					};

					// Button 18 is gated by the semifinales date and checks jornada18.
					btnJ18.Clicked += delegate {
						if(fechaSemifinalesR < fechaActual) {
							if(existPoolsMachine.jornada18 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								// This NavigationPage sets no BarTextColor, unlike rounds 1 to 17,
								// so it keeps the default bar text color.
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (18));
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaSemifinales);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaSemifinales);
							}
						}
					};

					// Button 19 is gated by the puesto date and checks jornada19; its
					// NavigationPage also keeps the default bar text color.
					btnJ19.Clicked += delegate {
						if(fechaPuestoR < fechaActual) {
							if(existPoolsMachine.jornada19 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (19));
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaPuesto);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaPuesto);
							}
						}
					};

					// Button 20 is gated by the final date and checks jornada20.
					btnJ20.Clicked += delegate {
						if(fechaFinalR < fechaActual) {
							if(existPoolsMachine.jornada20 != 0) {
								Navigation.PopModalAsync ();
								var master = (MainPage)((App)Xamarin.Forms.Application.Current).MainPage;
								master.Detail = new NavigationPage (new HomePoolsMachineSJ (20));
								master.IsPresented = false;
							} else {
								if(Device.OS == TargetPlatform.Android) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
								if(Device.OS == TargetPlatform.iOS) {
									DependencyService.Get<IMessage>().LongAlert("No hay nada");
								}
							}
						} else {
							if(Device.OS == TargetPlatform.Android) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaFinal);
							}
							if(Device.OS == TargetPlatform.iOS) {
								DependencyService.Get<IMessage>().LongAlert(Settings.r2FechaFinal);
							}
						}
					};
				}
			} catch (Exception) {
				// Reached for request, parsing or deserialization failures during setup only. It
				// is not wrapped in a platform check, so it calls IMessage on any platform.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
			}
		}

		/// <summary>
		/// Sets lbJornada to the text of the latest round whose start date has passed. It walks the
		/// dates in order and stops at the first that has not passed, even if a later one has.
		/// Trace: if rounds 1 to 3 have passed and round 4 has not, the label ends as pFechaJ3. If
		/// round 1 has not passed, the label keeps its XAML value. There is no try here, so a bad
		/// date string throws out of the constructor.
		/// </summary>
		private void TimeJornadas()
		{
			string format = "HH:mm:ss MM/dd/yyyy";
			var culture = new CultureInfo ("es-MX");
			// Same second-level truncation as in loadExistPoolsMachine, computed separately at
			// construction time.
			var fechaActual = DateTime.Now;
			var stringF = fechaActual.ToString (format, culture);
			fechaActual = DateTime.ParseExact (stringF, format, culture);

			// These dates without the R suffix drive only the label. The button gates use the R
			// variants.
			var fechaJornada1 = DateTime.ParseExact (Settings.fechaJornada1, format, culture);
			var fechaJornada2 = DateTime.ParseExact (Settings.fechaJornada2, format, culture);
			var fechaJornada3 = DateTime.ParseExact (Settings.fechaJornada3, format, culture);
			var fechaJornada4 = DateTime.ParseExact (Settings.fechaJornada4, format, culture);
			var fechaJornada5 = DateTime.ParseExact (Settings.fechaJornada5, format, culture);
			var fechaJornada6 = DateTime.ParseExact (Settings.fechaJornada6, format, culture);
			var fechaJornada7 = DateTime.ParseExact (Settings.fechaJornada7, format, culture);
			var fechaJornada8 = DateTime.ParseExact (Settings.fechaJornada8, format, culture);
			var fechaJornada9 = DateTime.ParseExact (Settings.fechaJornada9, format, culture);
			var fechaJornada10 = DateTime.ParseExact (Settings.fechaJornada10, format, culture);
			var fechaJornada11 = DateTime.ParseExact (Settings.fechaJornada11, format, culture);
			var fechaJornada12 = DateTime.ParseExact (Settings.fechaJornada12, format, culture);
			var fechaJornada13 = DateTime.ParseExact (Settings.fechaJornada13, format, culture);
			var fechaJornada14 = DateTime.ParseExact (Settings.fechaJornada14, format, culture);
			var fechaJornada15 = DateTime.ParseExact (Settings.fechaJornada15, format, culture);
			var fechaOctavos = DateTime.ParseExact (Settings.fechaOctavos, format, culture);
			var fechaCuartos = DateTime.ParseExact (Settings.fechaCuartos, format, culture);
			var fechaSemifinales = DateTime.ParseExact (Settings.fechaSemifinales, format, culture);
			var fechaPuesto = DateTime.ParseExact (Settings.fechaPuesto, format, culture);
			var fechaFinal = DateTime.ParseExact (Settings.fechaFinal, format, culture);
			var fechaFinalR = DateTime.ParseExact (Settings.fechaFinalR, format, culture);

			// Each nested level overwrites the label only when its date is strictly earlier than
			// now. A date equal to the current second counts as not yet passed.
			if (fechaJornada1 < fechaActual) {
				lbJornada.Text = Settings.pFechaJ1;
				if (fechaJornada2 < fechaActual) {
					lbJornada.Text = Settings.pFechaJ2;
					if (fechaJornada3 < fechaActual) {
						lbJornada.Text = Settings.pFechaJ3;
						if (fechaJornada4 < fechaActual) {
							lbJornada.Text = Settings.pFechaJ4;
							if (fechaJornada5 < fechaActual) {
								lbJornada.Text = Settings.pFechaJ5;
								if (fechaJornada6 < fechaActual) {
									lbJornada.Text = Settings.pFechaJ6;
									if (fechaJornada7 < fechaActual) {
										lbJornada.Text = Settings.pFechaJ7;
										if (fechaJornada8 < fechaActual) {
											lbJornada.Text = Settings.pFechaJ8;
											if (fechaJornada9 < fechaActual) {
												lbJornada.Text = Settings.pFechaJ9;
												if (fechaJornada10 < fechaActual) {
													lbJornada.Text = Settings.pFechaJ10;
													if (fechaJornada11 < fechaActual) {
														lbJornada.Text = Settings.pFechaJ11;
														if (fechaJornada12 < fechaActual) {
															lbJornada.Text = Settings.pFechaJ12;
															if (fechaJornada13 < fechaActual) {
																lbJornada.Text = Settings.pFechaJ13;
																if (fechaJornada14 < fechaActual) {
																	lbJornada.Text = Settings.pFechaJ14;
																	if (fechaJornada15 < fechaActual) {
																		lbJornada.Text = Settings.pFechaJ15;
																		// After round 15 the chain continues through the
																		// stage dates in the same order the buttons use.
																		if (fechaOctavos < fechaActual) {
																			lbJornada.Text = Settings.pFechaOctavos;
																			if (fechaCuartos < fechaActual) {
																				lbJornada.Text = Settings.pFechaCuartos;
																				if (fechaSemifinales < fechaActual) {
																					lbJornada.Text = Settings.pFechaSemifinales;
																					if (fechaPuesto < fechaActual) {
																						lbJornada.Text = Settings.pFechaPuesto;
																						if (fechaFinal < fechaActual) {
																							lbJornada.Text = Settings.pFechaFinal;
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs on every layout pass, including rotation. The values set here are never restored,
		/// so the grid stays compact once a qualifying size is seen.
		/// </summary>
		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated (width, height);

			// Only the action for the running platform executes; other platforms change nothing.
			Device.OnPlatform(
				iOS: () => {
					// The two upper bounds reduce to width < 375, so the rule applies for 320 <=
					// width < 375 with height >= 500. For example, 320 by 568 qualifies; 375 by
					// 667 does not.
					if(width < 414 && width < 375 && width >= 320 && height >= 500) 
					{
						// These assume the XAML grid names rHeight1 to rHeight5 and cWidth1 to
						// cWidth4; each becomes 60 units.
						rHeight1.Height = 60;
						rHeight2.Height = 60;
						rHeight3.Height = 60;
						rHeight4.Height = 60;
						rHeight5.Height = 60;
						cWidth1.Width = 60;
						cWidth2.Width = 60;
						cWidth3.Width = 60;
						cWidth4.Width = 60;
						// Only the iOS branch changes the title size, dropping it to the
						// platform's Medium label size.
						lbTitleSJ.FontSize = Device.GetNamedSize (NamedSize.Medium, typeof(Label));
					}
				},
				Android: () => {
					// On Android any width of at least 320 applies, so nearly every phone gets the
					// compact grid; the title size is left unchanged.
					if(width >= 320)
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
			);
		}
	}
}
