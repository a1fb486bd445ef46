/*
 * Saves the user's picks for jornadas 10, 11 and 12, each in two requests made in a fixed order. A
 * method first posts its jornada number to the match-loading service through the shared
 * clientPools, parses the reply as LoadMatches and copies the ids of the eight matches it expects
 * into the page fields idPartidoP1 to idPartidoP8. It then sends those ids to the save service,
 * paired with the selectionP1 to selectionP8 fields set elsewhere on the page and with the user
 * id. A reply of exactly "1" closes the modal page, and every exit path, the catch included, sets
 * click back to 0.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Controllers;
using belvivex.Models;
namespace belvivex.Views
{
	public partial class FirstTimePools : ContentPage
	{
		/// <summary>
		/// Declared async void, so the caller gets control back at the first await and can neither
		/// wait for the save nor see its exceptions; the try/catch here is the only handler for any
		/// failure along the way.
		/// </summary>
		private async void jornada10()
		{
			try
			{
				// The load request names the jornada in idJornada and carries a second pair whose
				// key and value are the same text.
				var json = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idJornada", "10"),
					new KeyValuePair<string, string>("cargarPartidos","cargarPartidos")
				});

				var response = await clientPools.PostAsync(Settings.INDIVIDUAL_CARGAR_PARTIDOS, json);
				// The body is read through .Result once the post has completed and is kept in the
				// pools field, which every jornada method overwrites with its own reply.
				pools = response.Content.ReadAsStringAsync().Result;
				// A body that is not valid JSON for LoadMatches throws here, and a reply with no
				// partidos list makes the foreach throw; either way control lands in the catch.
				var data1 = JsonConvert.DeserializeObject<LoadMatches>(pools);
				// The expected ids are the jornada times ten plus the slot, so 101 to 108 here: a
				// match with idPartido 105 sets idPartidoP5 to "105". Other ids are skipped, and a
				// slot whose id is absent from the reply keeps the value the field already held.
				foreach (Partido est in data1.partidos)
				{
					if (est.idPartido == 101)
					{
						// Concatenating with "" gives the same decimal text that ToString gives in
						// the other jornada methods.
						idPartidoP1 = "" + est.idPartido;
					}
					if (est.idPartido == 102)
					{
						idPartidoP2 = "" + est.idPartido;
					}
					if (est.idPartido == 103)
					{
						idPartidoP3 = "" + est.idPartido;
					}
					if (est.idPartido == 104)
					{
						idPartidoP4 = "" + est.idPartido;
					}
					if (est.idPartido == 105)
					{
						idPartidoP5 = "" + est.idPartido;
					}
					if (est.idPartido == 106)
					{
						idPartidoP6 = "" + est.idPartido;
					}
					if (est.idPartido == 107)
					{
						idPartidoP7 = "" + est.idPartido;
					}
					if (est.idPartido == 108)
					{
						idPartidoP8 = "" + est.idPartido;
					}
					
				}
				// The save goes through a new HttpClient created here, while the load used the
				// shared clientPools field.
				var client2 = new System.Net.Http.HttpClient();
				var uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);

				// FormUrlEncodedContent percent-encodes every key and value, so a selection
				// containing spaces or an ampersand still arrives as one field; existe is fixed at
				// 1, numero at 0, and idJornada repeats the jornada of the load request.
				var json2 = new FormUrlEncodedContent(new[]
					{
					new KeyValuePair<string, string>("idUsuario", ""+id),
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
					new KeyValuePair<string, string>("idJornada", "10"),
					new KeyValuePair<string, string>("numero", "0"),
					new KeyValuePair<string, string>("guardar","guardar")
				});
				var response2 = await client2.PostAsync(uri2, json2);
				poolsSave = response2.Content.ReadAsStringAsync().Result;
				// Success is a body equal to "1" character for character; a trailing newline,
				// surrounding spaces or any other text takes the error branch.
				if (poolsSave.Equals("1"))
				{
					// Both platform checks show the same text, so on a platform that is neither
					// iOS nor Android no alert appears but the page is still closed.
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
					}
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
					}
					// The pop is awaited before click is cleared; if it throws, the catch clears
					// click instead.
					await Navigation.PopModalAsync();
					click = 0;
				}
				else
				{
					// On a reply other than "1" the modal page stays open, with its selections and
					// the id fields as they are.
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}
					click = 0;
				}
			}
			catch
			{
				// Any exception from either request, the parsing or the navigation ends here, with
				// one message shown without a platform check.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				click = 0;
			}
		}

		/// <summary>
		/// Same load-then-save flow as jornada10, for jornada 11 and the ids 111 to 118.
		/// </summary>
		private async void jornada11()
		{
			try
			{
				var json = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idJornada", "11"),
					new KeyValuePair<string, string>("cargarPartidos","cargarPartidos")
				});

				var response = await clientPools.PostAsync(Settings.INDIVIDUAL_CARGAR_PARTIDOS, json);
				pools = response.Content.ReadAsStringAsync().Result;
				var data1 = JsonConvert.DeserializeObject<LoadMatches>(pools);
				foreach (Partido est in data1.partidos)
				{
					// For example, a reply holding 111 and 118 fills idPartidoP1 with "111" and
					// idPartidoP8 with "118"; the fields are not cleared before the loop, so slots
					// with no match keep what an earlier call left.
					if (est.idPartido == 111)
					{
						idPartidoP1 = "" + est.idPartido;
					}
					if (est.idPartido == 112)
					{
						idPartidoP2 = "" + est.idPartido;
					}
					if (est.idPartido == 113)
					{
						idPartidoP3 = "" + est.idPartido;
					}
					if (est.idPartido == 114)
					{
						idPartidoP4 = "" + est.idPartido;
					}
					if (est.idPartido == 115)
					{
						idPartidoP5 = "" + est.idPartido;
					}
					if (est.idPartido == 116)
					{
						idPartidoP6 = "" + est.idPartido;
					}
					if (est.idPartido == 117)
					{
						idPartidoP7 = "" + est.idPartido;
					}
					if (est.idPartido == 118)
					{
						idPartidoP8 = "" + est.idPartido;
					}
					
				}
				var client2 = new System.Net.Http.HttpClient();
				var uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);

				var json2 = new FormUrlEncodedContent(new[]
					{
					new KeyValuePair<string, string>("idUsuario", ""+id),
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
					new KeyValuePair<string, string>("idJornada", "11"),
					new KeyValuePair<string, string>("numero", "0"),
					new KeyValuePair<string, string>("guardar","guardar")
				});
				var response2 = await client2.PostAsync(uri2, json2);
				poolsSave = response2.Content.ReadAsStringAsync().Result;
				// poolsSave keeps the raw save reply of the most recent jornada call.
				if (poolsSave.Equals("1"))
				{
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
					}
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
					}
					await Navigation.PopModalAsync();
					click = 0;
				}
				else
				{
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}
					click = 0;
				}
			}
			catch
			{
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				click = 0;
			}
		}

		/// <summary>
		/// Same flow for jornada 12, with expected ids 121 to 128 and idJornada 12 in both
		/// requests.
		/// </summary>
		private async void jornada12()
		{
			try
			{
				var json = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idJornada", "12"),
					new KeyValuePair<string, string>("cargarPartidos","cargarPartidos")
				});

				var response = await clientPools.PostAsync(Settings.INDIVIDUAL_CARGAR_PARTIDOS, json);
				pools = response.Content.ReadAsStringAsync().Result;
				var data1 = JsonConvert.DeserializeObject<LoadMatches>(pools);
				foreach (Partido est in data1.partidos)
				{
					if (est.idPartido == 121)
					{
						idPartidoP1 = "" + est.idPartido;
					}
					if (est.idPartido == 122)
					{
						idPartidoP2 = "" + est.idPartido;
					}
					if (est.idPartido == 123)
					{
						idPartidoP3 = "" + est.idPartido;
					}
					if (est.idPartido == 124)
					{
						idPartidoP4 = "" + est.idPartido;
					}
					if (est.idPartido == 125)
					{
						idPartidoP5 = "" + est.idPartido;
					}
					if (est.idPartido == 126)
					{
						idPartidoP6 = "" + est.idPartido;
					}
					if (est.idPartido == 127)
					{
						idPartidoP7 = "" + est.idPartido;
					}
					if (est.idPartido == 128)
					{
						idPartidoP8 = "" + est.idPartido;
					}
					
				}
				var client2 = new System.Net.Http.HttpClient();
				var uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);

				var json2 = new FormUrlEncodedContent(new[]
					{
					new KeyValuePair<string, string>("idUsuario", ""+id),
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
					new KeyValuePair<string, string>("idJornada", "12"),
					new KeyValuePair<string, string>("numero", "0"),
					new KeyValuePair<string, string>("guardar","guardar")
				});
				var response2 = await client2.PostAsync(uri2, json2);
				poolsSave = response2.Content.ReadAsStringAsync().Result;
				// Only the body text decides the branch; the response status code is not read.
				if (poolsSave.Equals("1"))
				{
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
					}
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
					}
					await Navigation.PopModalAsync();
					click = 0;
				}
				else
				{
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}
					click = 0;
				}
			}
			catch
			{
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				click = 0;
			}
		}
	}
}
