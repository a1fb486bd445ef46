/*
 * Loads and saves one user's picks for idJornada "2" with the same two Settings endpoints and
 * shared page fields as the other rounds. The match ids here are 21 to 28. jornada2_1 reads the
 * user's stored entries and, for each of the eight slots, ticks the local, empate or visitante
 * image and sets the matching flag and selection string. jornada2_0 and jornada2_1_update both
 * fetch the round's match list to fill idPartidoP1 to idPartidoP8 and then post those ids with the
 * current selections. jornada2_0 creates a record (guardar, existe=1) and jornada2_1_update
 * changes one (actualizar). Errors are shown with a generic LongAlert.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using belvivex.Models;
using Newtonsoft.Json;
using belvivex.Controllers;
using FFImageLoading;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
		/// <summary>
		/// Async void, so the caller continues as soon as the first request is in flight, and the
		/// slots are filled only once the reply arrives.
		/// </summary>
		private async void jornada2_1()
		{
			try
			{
				//service of load pool
				var urlPoolsLoad = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				// Sending idUsuario, numero and the cargar flag asks for this user's saved picks
				// rather than the plain match list.
				var contentPoolsLoad = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", "2"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("cargar", "cargar")
				});

				// Uses the shared clientPoolsLoad client. clientPools is the one used for match
				// lists.
				var responsePoolsLoad = await clientPoolsLoad.PostAsync(urlPoolsLoad, contentPoolsLoad);
				// This overwrites the shared pools field that the other load methods also use.
				pools = responsePoolsLoad.Content.ReadAsStringAsync().Result;
				//leer datos del servicio
				foreach (var data in Newtonsoft.Json.JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
				{
					// Ids map to slots by subtracting 20: id 21 goes to slot 1 and id 28 to slot
					// 8. For example, {idPartido 23, valor "visitante"} sets blVP3, visitanteP3
					// and selectionP3. Other ids are ignored.
					if (data.idPartido == 21)
					{
						if (data.valor == "local")
						{
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						// The comparison of valor is case-sensitive. A value outside the three
						// expected strings leaves the slot untouched, and flags or images set
						// earlier are never cleared.
						if (data.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (data.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
							selectionP1 = "visitante";
						}
					}

					// Slot 2 applies the same rule for match 22.
					if (data.idPartido == 22)
					{
						if (data.valor == "local")
						{
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (data.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (data.valor == "visitante")
						{
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}
					}

					// Slot 3, match 23.
					if (data.idPartido == 23)
					{
						if (data.valor == "local")
						{
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (data.valor == "empate")
						{
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (data.valor == "visitante")
						{
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}

					}

					// Slot 4, match 24.
					if (data.idPartido == 24)
					{
						if (data.valor == "local")
						{
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (data.valor == "empate")
						{
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (data.valor == "visitante")
						{
							blVP4 = true;
							visitanteP4.Source = "Checked.png";
							selectionP4 = "visitante";
						}
					}

					// Slot 5, match 25.
					if (data.idPartido == 25)
					{
						if (data.valor == "local")
						{
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (data.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (data.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}

					// Slot 6, match 26.
					if (data.idPartido == 26)
					{
						if (data.valor == "local")
						{
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (data.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (data.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}

					// Slot 7, match 27.
					if (data.idPartido == 27)
					{
						if (data.valor == "local")
						{
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (data.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (data.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}

					// Slot 8, match 28.
					if (data.idPartido == 28)
					{
						if (data.valor == "local")
						{
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (data.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (data.valor == "visitante")
						{
							blVP8 = true;
							visitanteP8.Source = "Checked.png";
							selectionP8 = "visitante";
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Every failure, including bad JSON or a missing quiniela array, ends in this
				// alert, and the exception is not used further.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}
		/// <summary>
		/// Creates the user's record for idJornada 2. The selectionP fields must already hold the
		/// picks, because they are posted exactly as found.
		/// </summary>
		private async Task jornada2_0()
		{

			try
			{
				//Conjunto de partidos
				//Service load match
				var urlPools = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				var contentPools = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idJornada", "2"),
					new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
				});

				// The reply is deserialized as LoadMatches. Ids from 21 to 28 fill the slot id
				// fields, and a missing id leaves that field at its earlier value.
				var responsePools = await clientPools.PostAsync(urlPools, contentPools);
				pools = responsePools.Content.ReadAsStringAsync().Result;

				//read data of service
				foreach (var data in Newtonsoft.Json.JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
				{
					// For example, a match with idPartido 25 sets idPartidoP5 to "25".
					if (data.idPartido == 21)
					{
						idPartidoP1 = data.idPartido.ToString();
					}
					if (data.idPartido == 22)
					{
						idPartidoP2 = data.idPartido.ToString();
					}
					if (data.idPartido == 23)
					{
						idPartidoP3 = data.idPartido.ToString();
					}
					if (data.idPartido == 24)
					{
						idPartidoP4 = data.idPartido.ToString();
					}
					if (data.idPartido == 25)
					{
						idPartidoP5 = data.idPartido.ToString();
					}
					if (data.idPartido == 26)
					{
						idPartidoP6 = data.idPartido.ToString();
					}
					if (data.idPartido == 27)
					{
						idPartidoP7 = data.idPartido.ToString();
					}
					if (data.idPartido == 28)
					{
						idPartidoP8 = data.idPartido.ToString();
					}
				}

				//Guardar
				//Service save quiniela
				HttpClient clientQuinielas = new HttpClient();
				// The POST goes to the pool endpoint, not to the match-loading endpoint used
				// above.
				var urlQuinielas = new Uri(Settings.INDIVIDUAL_QUINIELA);
				// The eight id/selection pairs are sent with existe=1 and guardar, which is the
				// same field set as the create call of the other rounds.
				var contentQuinielas = new FormUrlEncodedContent(new[]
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
					new KeyValuePair<string, string>("idJornada", "2"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("guardar", "guardar")
				});


				// The awaited POST result is read through Result and then judged only by its body
				// text.
				var responseQuinielas = await clientQuinielas.PostAsync(urlQuinielas, contentQuinielas);
				poolsSave = responseQuinielas.Content.ReadAsStringAsync().Result;
				// Only an exact "1" is treated as success. Any other text, including an empty
				// body, counts as failure.
				if (!poolsSave.Equals("1"))
				{
					// The alert appears on Android and iOS. Other platforms show nothing for a
					// rejected save.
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
				// This swallows any exception, so an awaiting caller sees the Task complete
				// normally.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}

		/// <summary>
		/// Updates an existing record for idJornada 2. It runs the same match-list refresh as
		/// jornada2_0 before posting.
		/// </summary>
		private async Task jornada2_1_update()
		{

			try
			{


				//Conjunto de partidos
				//Service load match
				var urlPools = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				var contentPools = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idJornada", "2"),
					new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
				});

				// This refreshes idPartidoP1 to idPartidoP8 so they match the ids used when
				// restoring picks.
				var responsePools = await clientPools.PostAsync(urlPools, contentPools);
				pools = responsePools.Content.ReadAsStringAsync().Result;

				//read data of service
				foreach (var data in Newtonsoft.Json.JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
				{
					if (data.idPartido == 21)
					{
						idPartidoP1 = data.idPartido.ToString();
					}
					if (data.idPartido == 22)
					{
						idPartidoP2 = data.idPartido.ToString();
					}
					if (data.idPartido == 23)
					{
						idPartidoP3 = data.idPartido.ToString();
					}
					if (data.idPartido == 24)
					{
						idPartidoP4 = data.idPartido.ToString();
					}
					if (data.idPartido == 25)
					{
						idPartidoP5 = data.idPartido.ToString();
					}
					if (data.idPartido == 26)
					{
						idPartidoP6 = data.idPartido.ToString();
					}
					if (data.idPartido == 27)
					{
						idPartidoP7 = data.idPartido.ToString();
					}
					if (data.idPartido == 28)
					{
						idPartidoP8 = data.idPartido.ToString();
					}
				}

				//Guardar
				//Service save quiniela
				HttpClient clientQuinielas = new HttpClient();
				var urlQuinielas = new Uri(Settings.INDIVIDUAL_QUINIELA);
				// This payload has no existe field and uses actualizar instead of guardar. That is
				// the only difference from the create request in jornada2_0.
				var contentQuinielas = new FormUrlEncodedContent(new[]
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


					new KeyValuePair<string, string>("idJornada", "2"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("actualizar", "actualizar")
				});


				var responseQuinielas = await clientQuinielas.PostAsync(urlQuinielas, contentQuinielas);
				poolsSave = responseQuinielas.Content.ReadAsStringAsync().Result;
				// Success is an exact "1" body. Any other reply shows the alert on Android or iOS
				// only.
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
				// All exceptions end here, and a caller awaiting the Task cannot tell that the
				// update failed.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}
    }
}
