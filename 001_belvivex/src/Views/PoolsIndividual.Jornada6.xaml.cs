/*
 * Loads and saves one user's eight picks for idJornada 6 through form-encoded HTTP posts.
 * jornada6_1 sends a cargar request and copies the stored picks into the page's per-slot flags,
 * Checked.png images and selectionP1–selectionP8. jornada6_0 and jornada6_1_update each run two
 * requests in order. First they fetch the match list to fill idPartidoP1–idPartidoP8. Then they
 * post those ids with the current selections, jornada6_0 with guardar and existe,
 * jornada6_1_update with actualizar. All three share the page's pools, poolsSave, id and numero
 * fields, and report any failure only through the same long alert.
 */
using System.Threading.Tasks;
using System;
using Xamarin.Forms;
using Plugin.Share;
using belvivex.Controllers;
using Newtonsoft.Json;
using System.Net.Http;
using System.Collections.Generic;
using Plugin.Share.Abstractions;
using Plugin.Toasts;
using belvivex.Models;
using Rg.Plugins.Popup.Extensions;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
		/// <summary>
		/// Returns a Task so a caller can await the save. The second request posts whatever
		/// selectionP1–selectionP8 hold when it runs, for example values that jornada6_1 restored.
		/// An exception from either request or from the JSON parse lands in the catch below, which
		/// shows the alert and does not rethrow. A foreach over a null partidos list also throws
		/// and ends up there.
		/// </summary>
		private async Task jornada6_0()
		{
			try
			{
				// Same endpoint as the load in jornada6_1. This request sends only idJornada and
				// the cargarPartidos flag, and its reply is read as LoadMatches rather than
				// LoadPools.
				var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idJornada", "6"),
					new KeyValuePair<string, string>("cargarPartidos" , "cargarPartidos")
				});
				HttpResponseMessage response = await clientPools.PostAsync(uri, content);
				// pools is shared with the other load methods, so each call replaces the body the
				// last one stored.
				pools = response.Content.ReadAsStringAsync().Result;

				var obtener = JsonConvert.DeserializeObject<LoadMatches>(pools);
				// Ids 61 to 68 map to slots P1 to P8 (slot = id − 60, so 63 goes to idPartidoP3).
				// The slot receives the id's own text, so the loop only records which of the eight
				// ids came back. Other ids are ignored. A slot whose id is absent keeps the string
				// it already held, which may belong to another idJornada.
				foreach (var item in obtener.partidos)
				{
					if (item.idPartido == 61)
					{
						idPartidoP1 = item.idPartido.ToString();
					}
					if (item.idPartido == 62)
					{
						idPartidoP2 = item.idPartido.ToString();
					}
					if (item.idPartido == 63)
					{
						idPartidoP3 = item.idPartido.ToString();
					}
					if (item.idPartido == 64)
					{
						idPartidoP4 = item.idPartido.ToString();
					}
					if (item.idPartido == 65)
					{
						idPartidoP5 = item.idPartido.ToString();
					}
					if (item.idPartido == 66)
					{
						idPartidoP6 = item.idPartido.ToString();
					}
					if (item.idPartido == 67)
					{
						idPartidoP7 = item.idPartido.ToString();
					}
					if (item.idPartido == 68)
					{
						idPartidoP8 = item.idPartido.ToString();
					}
				}

				var clientSave = new HttpClient();
				var uriSave = new Uri(Settings.INDIVIDUAL_QUINIELA);
				// Sends the user id, each slot's match id paired with its selection, existe=1,
				// idJornada 6, numero and the guardar flag. jornada6_1_update sends the same pairs
				// without existe and with actualizar, so a change to this field list belongs in
				// both.
				var contentSave = new FormUrlEncodedContent(new[]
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
					new KeyValuePair<string, string>("existe", "1"),
					new KeyValuePair<string, string>("idJornada", "6"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("guardar" , "guardar")
				});
				HttpResponseMessage responseSave = await clientSave.PostAsync(uriSave, contentSave);
				poolsSave = responseSave.Content.ReadAsStringAsync().Result;
				// The save counts as successful only when the body is exactly "1". The HTTP status
				// code is not checked, and any other body, including an empty one, takes this
				// branch. The alert appears only on iOS and Android; on any other platform a
				// rejected save passes silently.
				if (!poolsSave.Equals("1"))
				{
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde."); ;
					}
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
				}
			}
			catch
			{
				// Network errors, malformed JSON and any other exception end here with the same
				// message as a rejected save. Nothing is rethrown, so callers cannot tell a
				// failure from success.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}

		/// <summary>
		/// Declared async void, so callers cannot await it or observe when the restore finishes.
		/// Its exceptions are handled in its own catch.
		/// </summary>
		private async void jornada6_1()
		{
			try
			{
				var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				// Unlike the match-list request, this one includes id and numero with the cargar
				// flag. The reply is read as LoadPools, whose quiniela entries carry idPartido and
				// valor.
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", "6"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("cargar" , "cargar")
				});
				HttpResponseMessage responsePoolsLoad = await clientPoolsLoad.PostAsync(uri, content);
				pools = responsePoolsLoad.Content.ReadAsStringAsync().Result;
				var obtener = JsonConvert.DeserializeObject<LoadPools>(pools);
				// Each entry updates at most one slot. idPartido 61–68 picks the slot (id − 60),
				// and valor "local", "empate" or "visitante" sets that slot's bl flag to true, its
				// image to Checked.png and selectionPn to the same text. For example, {idPartido:
				// 65, valor: "empate"} sets blEP5, empateP5.Source and selectionP5 = "empate". Any
				// other id or valor changes nothing.
				foreach (var item in obtener.quiniela)
				{
					// Flags and images are only ever set, never cleared. If two entries name the
					// same match, selectionPn keeps the later value, while both options stay
					// checked.
					if (item.idPartido == 61)
					{
						if (item.valor == "local")
						{
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (item.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}
					}
					if (item.idPartido == 62)
					{
						if (item.valor == "local")
						{
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (item.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}
					}
					if (item.idPartido == 63)
					{
						if (item.valor == "local")
						{
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (item.valor == "empate")
						{
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}
					}
					if (item.idPartido == 64)
					{
						if (item.valor == "local")
						{
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (item.valor == "empate")
						{
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP4 = true;
							visitanteP4.Source = "Checked.png";
							selectionP4 = "visitante";
						}
					}
					if (item.idPartido == 65)
					{
						if (item.valor == "local")
						{
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (item.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}
					if (item.idPartido == 66)
					{
						if (item.valor == "local")
						{
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (item.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}
					if (item.idPartido == 67)
					{
						if (item.valor == "local")
						{
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (item.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}
					if (item.idPartido == 68)
					{
						if (item.valor == "local")
						{
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (item.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP8 = true;
							visitanteP8.Source = "Checked.png";
							selectionP8 = "visitante";
						}
					}
				}
			}
			catch
			{
				// Slots filled before the exception stay filled. The alert here is shown on every
				// platform.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}
		
    	/// <summary>
    	/// Same two-step flow as jornada6_0: refresh idPartidoP1–idPartidoP8 from the match list,
    	/// then post the selections. The second request differs only in sending actualizar instead
    	/// of guardar and leaving out existe.
    	/// </summary>
    	private async Task jornada6_1_update()
		{
			try
			{
				var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idJornada", "6"),
					new KeyValuePair<string, string>("cargarPartidos" , "cargarPartidos")
				});
				HttpResponseMessage response = await clientPools.PostAsync(uri, content);
				pools = response.Content.ReadAsStringAsync().Result;

				var obtener = JsonConvert.DeserializeObject<LoadMatches>(pools);
				// Same 61–68 to P1–P8 mapping as jornada6_0; the two loops must change together.
				foreach (var item in obtener.partidos)
				{
					if (item.idPartido == 61)
					{
						idPartidoP1 = item.idPartido.ToString();
					}
					if (item.idPartido == 62)
					{
						idPartidoP2 = item.idPartido.ToString();
					}
					if (item.idPartido == 63)
					{
						idPartidoP3 = item.idPartido.ToString();
					}
					if (item.idPartido == 64)
					{
						idPartidoP4 = item.idPartido.ToString();
					}
					if (item.idPartido == 65)
					{
						idPartidoP5 = item.idPartido.ToString();
					}
					if (item.idPartido == 66)
					{
						idPartidoP6 = item.idPartido.ToString();
					}
					if (item.idPartido == 67)
					{
						idPartidoP7 = item.idPartido.ToString();
					}
					if (item.idPartido == 68)
					{
						idPartidoP8 = item.idPartido.ToString();
					}
				}

				var clientSave = new HttpClient();
				var uriSave = new Uri(Settings.INDIVIDUAL_QUINIELA);
				var contentSave = new FormUrlEncodedContent(new[]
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
					new KeyValuePair<string, string>("idJornada", "6"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("actualizar" , "actualizar")
				});
				HttpResponseMessage responseSave = await clientSave.PostAsync(uriSave, contentSave);
				poolsSave = responseSave.Content.ReadAsStringAsync().Result;
				// As in jornada6_0, only a body of exactly "1" counts as success, and only iOS and
				// Android show the alert.
				if (!poolsSave.Equals("1"))
				{
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde."); ;
					}
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
				}
			}
			catch
			{
				// Catches every exception from both requests and the parse, alerts on any platform
				// and does not rethrow.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}
    }
}
