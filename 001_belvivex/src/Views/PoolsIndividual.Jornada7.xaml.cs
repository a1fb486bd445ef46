/*
 * Handles idJornada 7 with the same three operations as the idJornada 6 methods. jornada7_1 posts
 * a cargar request and restores stored picks for ids 71–78 into the per-slot flags, Checked.png
 * images and selectionP1–selectionP8. jornada7_0 (guardar, with existe) and jornada7_1_update
 * (actualizar) first re-read the match list to fill idPartidoP1–idPartidoP8, then post those ids
 * with the current selections. The slot fields, pools, poolsSave, id and numero are shared with
 * the idJornada 6 methods, so whichever method ran last decides what they hold. These methods are
 * public and dispose their save HttpClient in a using block.
 */
using System.Threading.Tasks;
using System;

using Xamarin.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using FFImageLoading.Forms;

using Newtonsoft.Json;
using System.Collections.Generic;
using belvivex.Models;
using belvivex.Controllers;
using Acr.UserDialogs;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
		/// <summary>
		/// Returns a Task so callers can await the save. The posted selections are whatever
		/// selectionP1–selectionP8 hold at that moment, for example values that jornada7_1
		/// restored. Errors end in an alert and are not rethrown.
		/// </summary>
		public async Task jornada7_0()
		{
			try {

				// Sends only idJornada 7 and the cargarPartidos flag. The reply is parsed as
				// LoadMatches.
				var res = await clientPools.PostAsync(new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS), new FormUrlEncodedContent(new[]{
					new KeyValuePair<string, string>("idJornada", "7"),
					new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
				}));

				// Overwrites the shared pools field with this reply.
				pools = res.Content.ReadAsStringAsync().Result;

				// Ids 71 to 78 fill slots P1 to P8 (slot = id − 70, so 74 goes to idPartidoP4). A
				// missing id leaves its slot unchanged. That slot may still hold an id such as
				// "61" if an idJornada 6 method ran earlier on this page.
				foreach (Partido par in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
				{
					if (par.idPartido == 71)
					{
						idPartidoP1 = par.idPartido.ToString();
					}
					if (par.idPartido == 72)
					{
						idPartidoP2 = par.idPartido.ToString();
					}
					if (par.idPartido == 73)
					{
						idPartidoP3 = par.idPartido.ToString();
					}
					if (par.idPartido == 74)
					{
						idPartidoP4 = par.idPartido.ToString();
					}
					if (par.idPartido == 75)
					{
						idPartidoP5 = par.idPartido.ToString();
					}
					if (par.idPartido == 76)
					{
						idPartidoP6 = par.idPartido.ToString();
					}
					if (par.idPartido == 77)
					{
						idPartidoP7 = par.idPartido.ToString();
					}
					if (par.idPartido == 78)
					{
						idPartidoP8 = par.idPartido.ToString();
					}
				}

				// The using block disposes this client once the body has been read. poolsSave is
				// assigned inside the block so the check after it can see the reply.
				using (var httpClient = new HttpClient())
				{
				// Posts the user id, each slot's id and selection, existe=1, idJornada 7, numero
				// and guardar. jornada7_1_update sends the same fields without existe and with
				// actualizar.
				var req = await httpClient.PostAsync(new Uri(Settings.INDIVIDUAL_QUINIELA), new FormUrlEncodedContent(new[]{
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
					new KeyValuePair<string, string>("idJornada", "7"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("guardar", "guardar")
				}));

				poolsSave = req.Content.ReadAsStringAsync().Result;
				}

				// Success is a body of exactly "1", whatever the HTTP status. Any other body shows
				// the alert on Android or iOS and does nothing on other platforms.
				if(!poolsSave.Equals("1"))
				{
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
				}

			}catch {
				// Exceptions from either request, the JSON parse or a null partidos list are
				// swallowed here. Unlike the catch in jornada7_1, this alert is limited to Android
				// and iOS.
				if (Device.OS == TargetPlatform.Android || Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				}
			}
		}

		/// <summary>
		/// async void, so callers cannot await the restore or catch its exceptions, which are
		/// handled inside.
		/// </summary>
		public async void jornada7_1()
		{
			try
			{
				// Sends id and numero with the cargar flag. The reply, parsed as LoadPools, lists
				// entries with idPartido and valor.
				var res = await clientPoolsLoad.PostAsync(new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS), new FormUrlEncodedContent(new[]{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", "7"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("cargar", "cargar")
				}));

				pools = res.Content.ReadAsStringAsync().Result;

				// For each entry, an idPartido of 71–78 picks slot id − 70. A valor of "local",
				// "empate" or "visitante" then sets that slot's bl flag, image and selection. For
				// example, {idPartido: 78, valor: "visitante"} sets blVP8, sets visitanteP8.Source
				// to Checked.png and sets selectionP8 = "visitante". Other ids or values change
				// nothing.
				foreach (Quiniela quin in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
				{
					// Flags and images are only set, never cleared. A later entry for the same
					// match overwrites selectionPn but leaves the earlier option's image checked.
					if (quin.idPartido == 71)
					{
						if (quin.valor == "local")
						{
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (quin.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (quin.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}
					}

					if (quin.idPartido == 72)
					{
						if (quin.valor == "local")
						{
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (quin.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (quin.valor == "visitante")
						{
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}
					}

					if (quin.idPartido == 73)
					{
						if (quin.valor == "local")
						{
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (quin.valor == "empate")
						{
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (quin.valor == "visitante")
						{
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}
					}

					if (quin.idPartido == 74)
					{
						if (quin.valor == "local")
						{
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (quin.valor == "empate")
						{
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (quin.valor == "visitante")
						{
							blVP4 = true;
							visitanteP4.Source = "Checked.png";
							selectionP4 = "visitante";
						}
					}

					if (quin.idPartido == 75)
					{
						if (quin.valor == "local")
						{
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (quin.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (quin.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}

					if (quin.idPartido == 76)
					{
						if (quin.valor == "local")
						{
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (quin.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (quin.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}

					if (quin.idPartido == 77)
					{
						if (quin.valor == "local")
						{
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (quin.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (quin.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}

					if (quin.idPartido == 78)
					{
						if (quin.valor == "local")
						{
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (quin.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (quin.valor == "visitante")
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
				// Slots updated before a failure stay updated. This alert is shown on every
				// platform.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}

		/// <summary>
		/// Mirrors jornada7_0, except the second request carries actualizar in place of guardar and
		/// has no existe field. The match-list step and the 71–78 slot mapping are identical, so
		/// change them together.
		/// </summary>
		public async Task jornada7_1_update()
		{
			try
			{
				var res = await clientPools.PostAsync(new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS), new FormUrlEncodedContent(new[]{
					new KeyValuePair<string, string>("idJornada", "7"),
					new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
				}));

				pools = res.Content.ReadAsStringAsync().Result;

				foreach (Partido par in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
				{
					if (par.idPartido == 71)
					{
						idPartidoP1 = par.idPartido.ToString();
					}
					if (par.idPartido == 72)
					{
						idPartidoP2 = par.idPartido.ToString();
					}
					if (par.idPartido == 73)
					{
						idPartidoP3 = par.idPartido.ToString();
					}
					if (par.idPartido == 74)
					{
						idPartidoP4 = par.idPartido.ToString();
					}
					if (par.idPartido == 75)
					{
						idPartidoP5 = par.idPartido.ToString();
					}
					if (par.idPartido == 76)
					{
						idPartidoP6 = par.idPartido.ToString();
					}
					if (par.idPartido == 77)
					{
						idPartidoP7 = par.idPartido.ToString();
					}
					if (par.idPartido == 78)
					{
						idPartidoP8 = par.idPartido.ToString();
					}
				}

				using (var httpClient = new HttpClient())
				{
				// Field list matches the save in jornada7_0 except for existe and the actualizar
				// flag.
				var req = await httpClient.PostAsync(new Uri(Settings.INDIVIDUAL_QUINIELA), new FormUrlEncodedContent(new[]{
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

					new KeyValuePair<string, string>("idJornada", "7"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("actualizar", "actualizar")
				}));

				poolsSave = req.Content.ReadAsStringAsync().Result;
				}

				// Same rule as jornada7_0: only a body of exactly "1" avoids the alert, which
				// appears only on Android and iOS.
				if (!poolsSave.Equals("1"))
				{
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
				}
			}
			catch
			{
				// Catch-all as in jornada7_0. Nothing is rethrown, and the alert appears only on
				// Android and iOS.
				if (Device.OS == TargetPlatform.Android || Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				}
			}
		}
    }
}
