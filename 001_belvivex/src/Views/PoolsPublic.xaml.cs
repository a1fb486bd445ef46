/*
 * Lets the user choose one of three outcomes ("local", "empate" or "visitante") for each of eight
 * matches in a pool room, and exchanges those picks and the round result with Settings.PUBLIC as
 * URL-encoded form posts. Two things write the shared selectionP1..P8 strings and blLP/blEP/blVP
 * flags: the tap handlers and the load of saved picks. The save methods then read these fields
 * into the form they post. Before posting, the save methods fill the idPartidoP1..P8 slots from
 * loadMatches.partidos, so loadMatches must already hold the round's matches. Failures in the
 * request methods are caught and shown as an apology toast on Android and iOS.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using System.Net.Http;
using Rg.Plugins.Popup.Services;
using belvivex.Models;
using Plugin.Toasts;
using Toasts.Forms.Plugin.Abstractions;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Plugin.LocalNotifications;
using Newtonsoft.Json;
using belvivex.Controllers;

namespace belvivex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PoolsPublic : ContentPage
	{
		/// <summary>
		/// id is the signed-in user read from app properties, and room and idUsuario_crear come
		/// from the constructor; all three are sent in every form this page posts.
		/// </summary>
		int id, room, idUsuario_crear, jornada, matches;
		HttpClient clientLoadMatches, clientExistPools, clientLoadResult;
		LoadMatches loadMatches;
		string poolsExist, dateNext, poolsSave;
		/// <summary>
		/// Slot n holds the match id posted as idPartidoPn; a slot keeps its previous value, null
		/// at first, when no loaded match has its id.
		/// </summary>
		string idPartidoP1, idPartidoP2, idPartidoP3, idPartidoP4, idPartidoP5, idPartidoP6, idPartidoP7, idPartidoP8;
		/// <summary>
		/// Each selection holds "local", "empate" or "visitante" once chosen, and stays null until
		/// a tap or a saved pick sets it.
		/// </summary>
		string selectionP1, selectionP2, selectionP3, selectionP4, selectionP5, selectionP6, selectionP7, selectionP8;
		/// <summary>
		/// After a tap, exactly one of the three flags for a match is true; loading saved picks
		/// only ever sets flags to true.
		/// </summary>
		bool blLP1, blEP1, blVP1, blLP2, blEP2, blVP2, blLP3, blEP3, blVP3, blLP4, blEP4, blVP4;
		bool blLP5, blEP5, blVP5, blLP6, blEP6, blVP6, blLP7, blEP7, blVP7, blLP8, blEP8, blVP8;

		public PoolsPublic(int idUsuario_crear, int room, int jornada)
		{
			InitializeComponent();

			// The stored property is an object, so Convert.ToInt32 turns a boxed number or numeric
			// string into the user id.
			id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
			this.idUsuario_crear = idUsuario_crear;
			this.room = room;
			this.jornada = jornada;

			clientLoadMatches = new HttpClient();
			clientExistPools = new HttpClient();
			clientLoadResult = new HttpClient();

			// Tap handlers are wired before PoolsLoad runs, so a saved pick that is shown later
			// can still be changed by tapping.
			btnSave.Clicked += Save_Clicked;

			// The lambda sets the selection and derives all three flags from it, so they cannot
			// disagree: tapping empateP3 gives selectionP3 "empate", blEP3 true and blLP3 and
			// blVP3 false.
			AddPicks(localP1, empateP1, visitanteP1, v => { selectionP1 = v; blLP1 = v == "local"; blEP1 = v == "empate"; blVP1 = v == "visitante"; });
			AddPicks(localP2, empateP2, visitanteP2, v => { selectionP2 = v; blLP2 = v == "local"; blEP2 = v == "empate"; blVP2 = v == "visitante"; });
			AddPicks(localP3, empateP3, visitanteP3, v => { selectionP3 = v; blLP3 = v == "local"; blEP3 = v == "empate"; blVP3 = v == "visitante"; });
			AddPicks(localP4, empateP4, visitanteP4, v => { selectionP4 = v; blLP4 = v == "local"; blEP4 = v == "empate"; blVP4 = v == "visitante"; });
			AddPicks(localP5, empateP5, visitanteP5, v => { selectionP5 = v; blLP5 = v == "local"; blEP5 = v == "empate"; blVP5 = v == "visitante"; });
			AddPicks(localP6, empateP6, visitanteP6, v => { selectionP6 = v; blLP6 = v == "local"; blEP6 = v == "empate"; blVP6 = v == "visitante"; });
			AddPicks(localP7, empateP7, visitanteP7, v => { selectionP7 = v; blLP7 = v == "local"; blEP7 = v == "empate"; blVP7 = v == "visitante"; });
			AddPicks(localP8, empateP8, visitanteP8, v => { selectionP8 = v; blLP8 = v == "local"; blEP8 = v == "empate"; blVP8 = v == "visitante"; });

			PoolsLoad();
		}

		// The three outcome images of a match work as a single-choice group: the tapped one shows
		// Checked.png and the other two Unchecked.png.
		void AddPicks(Image local, Image empate, Image visitante, Action<string> select)
		{
			// Pairing each image with its value in one anonymous array lets a single loop build
			// all three handlers; the foreach variable is fresh on each pass, so each handler
			// keeps its own value.
			foreach (var pick in new[] { new { image = local, value = "local" }, new { image = empate, value = "empate" }, new { image = visitante, value = "visitante" } })
			{
				var tap = new TapGestureRecognizer();
				tap.Tapped += (s, e) =>
				{
					select(pick.value);
					// All three sources are reset on every tap, which clears any image that a
					// previous tap or a saved pick had checked.
					local.Source = pick.value == "local" ? "Checked.png" : "Unchecked.png";
					empate.Source = pick.value == "empate" ? "Checked.png" : "Unchecked.png";
					visitante.Source = pick.value == "visitante" ? "Checked.png" : "Unchecked.png";
				};
				// Each image gets its own recognizer, because the handlers differ only by the
				// value they captured.
				pick.image.GestureRecognizers.Add(tap);
			}
		}

		// btnDetail appears once the round's result is loaded: it shows the results tab.
		void LoadDetailReferal(object sender, EventArgs e)
		{
			slResult.IsVisible = true;
			// SelectedIndex counts from zero, so 1 moves to the second tab.
			tabsPools.SelectedIndex = 1;
		}

		/// <summary>
		/// Saves the eight picks with idJornada "3" and the action key saveUpdatePoolsPublic. First
		/// it maps the loaded matches to slots by id, with 31 going to P1 up to 38 going to P8, so
		/// a match with idPartido 35 sets idPartidoP5 to "35". A null loadMatches throws inside the
		/// try and ends in the toast.
		/// </summary>
		private async Task jornada3_1_update()
		{
			try
			{
				foreach (Partido partido in loadMatches.partidos)
				{
					if (partido.idPartido == 31)
					{
						idPartidoP1 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 32)
					{
						idPartidoP2 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 33)
					{
						idPartidoP3 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 34)
					{
						idPartidoP4 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 35)
					{
						idPartidoP5 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 36)
					{
						idPartidoP6 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 37)
					{
						idPartidoP7 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 38)
					{
						idPartidoP8 = partido.idPartido.ToString();
					}
				}
				// This client lives only for this request. PostAsync buffers the response body by
				// default, so the content can still be read after Dispose.
				HttpClient client = new HttpClient();
				var uri = new Uri(Settings.PUBLIC);
				var nameValueCollection = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idPartidoP1", idPartidoP1),
					new KeyValuePair<string, string>("selectionP1", selectionP1),
					new KeyValuePair<string, string>("idPartidoP2", idPartidoP2),
					new KeyValuePair<string, string>("selectionP2", selectionP2),
					new KeyValuePair<string, string>("idPartidoP3", idPartidoP3),
					new KeyValuePair<string, string>("selectionP3", selectionP3),
					new KeyValuePair<string, string>("idPartidoP4", idPartidoP4),
					new KeyValuePair<string, string>("selectionP4", selectionP4),
					new KeyValuePair<string, string>("idPartidoP5", idPartidoP5),
					new KeyValuePair<string, string>("selectionP5", selectionP5),
					new KeyValuePair<string, string>("idPartidoP6", idPartidoP6),
					new KeyValuePair<string, string>("selectionP6", selectionP6),
					new KeyValuePair<string, string>("idPartidoP7", idPartidoP7),
					new KeyValuePair<string, string>("selectionP7", selectionP7),
					new KeyValuePair<string, string>("idPartidoP8", idPartidoP8),
					new KeyValuePair<string, string>("selectionP8", selectionP8),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("idJornada", "3"),
					new KeyValuePair<string, string>("saveUpdatePoolsPublic", "saveUpdatePoolsPublic"),
				});
				var response = await client.PostAsync(uri, nameValueCollection);
				client.Dispose();
				// The server's reply is compared as text, and only exactly "1" counts as saved;
				// any other reply, including an empty one, shows the toast.
				poolsSave = response.Content.ReadAsStringAsync().Result;
				if (poolsSave.Equals("1"))
				{

                }
                else
                {
					// The same message is shown on Android and iOS, and other platforms show
					// nothing.
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
				}

			}catch (Exception ex) {
				if (Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
				if (Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}
		}

		/// <summary>
		/// Loads the graded result for idJornada "3" and marks each of the eight indicators
		/// ivC1..ivC8 green for "acierto" and red for anything else. It is async void, so callers
		/// cannot await it, and its errors stay inside its own catch.
		/// </summary>
		private async void jornada3_1_loadResult()
		{
			try
			{
				// The view switches to the result layout before the request is sent, so the pick
				// layout stays hidden even when loading fails.
				btnDetail.IsVisible = true;
				slPools.IsVisible = false;
				var uri = new Uri(Settings.PUBLIC);
				var nameValueCollection = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", "3"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadResult", "loadResult")
				});
				// This uses the page's shared clientLoadResult, which is not disposed per call the
				// way the save methods' clients are.
				var response = await clientLoadResult.PostAsync(uri, nameValueCollection);
				var json = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);
				// Each entry overwrites the same eight colours and the label, so with several
				// entries only the last one shows; with none, nothing changes.
				foreach (Resultado result in json.resultado)
				{
					// A null partidoN makes Equals throw, and the catch turns that into the toast.
					if (result.partido1.Equals("acierto"))
					{
						ivC1.BackgroundColor = Color.Green;
					}
					else
					{
						ivC1.BackgroundColor = Color.Red;
					}
					if (result.partido2.Equals("acierto"))
					{
						ivC2.BackgroundColor = Color.Green;
					}
					else
					{
						ivC2.BackgroundColor = Color.Red;
					}
					if (result.partido3.Equals("acierto"))
					{
						ivC3.BackgroundColor = Color.Green;
					}
					else
					{
						ivC3.BackgroundColor = Color.Red;
					}
					if (result.partido4.Equals("acierto"))
					{
						ivC4.BackgroundColor = Color.Green;
					}
					else
					{
						ivC4.BackgroundColor = Color.Red;
					}
					if (result.partido5.Equals("acierto"))
					{
						ivC5.BackgroundColor = Color.Green;
					}
					else
					{
						ivC5.BackgroundColor = Color.Red;
					}
					if (result.partido6.Equals("acierto"))
					{
						ivC6.BackgroundColor = Color.Green;
					}
					else
					{
						ivC6.BackgroundColor = Color.Red;
					}
					if (result.partido7.Equals("acierto"))
					{
						ivC7.BackgroundColor = Color.Green;
					}
					else
					{
						ivC7.BackgroundColor = Color.Red;
					}
					if (result.partido8.Equals("acierto"))
					{
						ivC8.BackgroundColor = Color.Green;
					}
					else
					{
						ivC8.BackgroundColor = Color.Red;
					}
					// The label shows the entry's hit count, miss count and points on separate
					// lines; for example acierto 5, noacierto 3 and puntos 10 print as Aciertos:
					// 5, Fallos: 3, Puntos: 10.
					lbResult.Text = "Resultado \n Aciertos: " + result.acierto
						             + "\n Fallos: " + result.noacierto
						             + "\n Puntos: " + result.puntos;

                }
			}catch (Exception ex) {
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
			}
		}

		//----------JORNADA 4 INICIO

		private async Task jornada4_0()
		{
			// Does the same as the round-3 save, but maps match ids 41 to 48 onto slots P1 to P8
			// and posts idJornada "4" with the action key savePoolsPublic.
			try
			{
				foreach (Partido partido in loadMatches.partidos)
				{
					if (partido.idPartido == 41)
					{
						idPartidoP1 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 42)
					{
						idPartidoP2 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 43)
					{
						idPartidoP3 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 44)
					{
						idPartidoP4 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 45)
					{
						idPartidoP5 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 46)
					{
						idPartidoP6 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 47)
					{
						idPartidoP7 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 48)
					{
						idPartidoP8 = partido.idPartido.ToString();
					}
				}
				HttpClient client = new HttpClient();
				var uri = new Uri(Settings.PUBLIC);
				var nameValueCollection = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idPartidoP1", idPartidoP1),
					new KeyValuePair<string, string>("selectionP1", selectionP1),
					new KeyValuePair<string, string>("idPartidoP2", idPartidoP2),
					new KeyValuePair<string, string>("selectionP2", selectionP2),
					new KeyValuePair<string, string>("idPartidoP3", idPartidoP3),
					new KeyValuePair<string, string>("selectionP3", selectionP3),
					new KeyValuePair<string, string>("idPartidoP4", idPartidoP4),
					new KeyValuePair<string, string>("selectionP4", selectionP4),
					new KeyValuePair<string, string>("idPartidoP5", idPartidoP5),
					new KeyValuePair<string, string>("selectionP5", selectionP5),
					new KeyValuePair<string, string>("idPartidoP6", idPartidoP6),
					new KeyValuePair<string, string>("selectionP6", selectionP6),
					new KeyValuePair<string, string>("idPartidoP7", idPartidoP7),
					new KeyValuePair<string, string>("selectionP7", selectionP7),
					new KeyValuePair<string, string>("idPartidoP8", idPartidoP8),
					new KeyValuePair<string, string>("selectionP8", selectionP8),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("idJornada", "4"),
					new KeyValuePair<string, string>("savePoolsPublic", "savePoolsPublic"),
				});
				// The reply is handled as in the round-3 save: only "1" is silent, and anything
				// else raises the toast.
				var response = await client.PostAsync(uri, nameValueCollection);
				client.Dispose();
				poolsSave = response.Content.ReadAsStringAsync().Result;
				if (poolsSave.Equals("1"))
				{

                }
                else
                {
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
				}

			}catch (Exception ex) {
				if (Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
				if (Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}
		}

		/// <summary>
		/// Loads the user's saved picks for idJornada "4" and shows them. For each returned
		/// quiniela whose idPartido is between 41 and 48, it checks the image matching the saved
		/// value and sets that slot's flag and selection, so a later save resends the same picks.
		/// For example, idPartido 46 with valor "empate" checks empateP6 and sets selectionP6 to
		/// "empate".
		/// </summary>
		private async void jornada4_1()
		{
			try
			{
				var uri = new Uri(Settings.PUBLIC);
				var nameValueCollection = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", "4"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadPools", "loadPools"),
				});
				var response = await clientLoadPoolsExist.PostAsync(uri, nameValueCollection);
				// The response is read with .Result after the await, and the JSON is parsed into
				// LoadPools; a parse failure or a null quiniela list ends in the catch.
				var json = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);
				foreach (Quiniela quiniela in json.quiniela)
				{
					// Only the saved value's image is set to Checked.png here, and the other two
					// keep whatever source they already had.
					if (quiniela.idPartido == 41)
					{
						// A valor that is none of the three known strings leaves that match's
						// images, flags and selection unchanged.
						if (quiniela.valor == "local")
						{
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}
					}
					if (quiniela.idPartido == 42)
					{
						if (quiniela.valor == "local")
						{
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}
					}
					if (quiniela.idPartido == 43)
					{
						if (quiniela.valor == "local")
						{
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}
					}
					if (quiniela.idPartido == 44)
					{
						if (quiniela.valor == "local")
						{
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP4 = true;
							visitanteP4.Source = "Checked.png";
							selectionP4 = "visitante";
						}
					}
					if (quiniela.idPartido == 45)
					{
						if (quiniela.valor == "local")
						{
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}
					if (quiniela.idPartido == 46)
					{
						if (quiniela.valor == "local")
						{
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}
					if (quiniela.idPartido == 47)
					{
						if (quiniela.valor == "local")
						{
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}
					// Entries with any other idPartido match none of these branches and are
					// skipped.
					if (quiniela.idPartido == 48)
					{
						if (quiniela.valor == "local")
						{
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP8 = true;
							visitanteP8.Source = "Checked.png";
							selectionP8 = "visitante";
						}
					}
				}
			}catch (Exception ex) {
				if (Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
				if (Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}
		}
		//----------JORNADA 4 FIN
	}
}
