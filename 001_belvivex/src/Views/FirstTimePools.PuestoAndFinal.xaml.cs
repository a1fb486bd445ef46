/*
 * Submits the user's picks for two fixed rounds: Puesto sends them with idJornada "19" and Final
 * with idJornada "20". Each method first posts to the match-loading endpoint and scans the
 * returned LoadMatches.partidos for one specific idPartido, which it stores in idPartidoP1. It
 * then posts the user id and all eight idPartidoP/selectionP pairs to the pool-saving endpoint.
 * The page fields clientPools, pools, poolsSave, id, the eight pairs and the click flag are shared
 * with the rest of the partial class. Every outcome (saved, rejected by the server, or exception)
 * ends by setting click back to 0, so the triggering control can be used again.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.Connectivity;
using belvivex.Controllers;
using Xamarin.Forms;
using belvivex.Models;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	public partial class FirstTimePools : ContentPage
	{	
		
		/// <summary>
		/// Being async void, callers cannot await this method or see its exceptions, so the
		/// surrounding try/catch is where every failure is handled.
		/// </summary>
		async void Puesto()
		{
			try{
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				// The form body carries the round number and a cargarPartidos flag, and the reply
				// is deserialized as LoadMatches below.
				var parameters = new FormUrlEncodedContent(new[]{
					new KeyValuePair<string, string>("idJornada", "19"),
					new KeyValuePair<string,string>("cargarPartidos", "cargarPartidos")
				});

				var response = await clientPools.PostAsync(uri, parameters);
				// The body is read whatever the HTTP status, so an error page or other non-JSON
				// text makes the deserialization below throw into the catch.
				pools = response.Content.ReadAsStringAsync().Result;

				// Only a match whose idPartido equals 191 updates idPartidoP1, and if none
				// matches, idPartidoP1 keeps whatever value it already held. A JSON null reply or
				// a null partidos list throws here and lands in the catch.
				foreach (var pool in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos) { 
					if (pool.idPartido == 191)
					{
						idPartidoP1 = pool.idPartido.ToString();
					}
				}

				// A separate HttpClient sends the save. Its form lists slots P1 to P8 and adds
				// existe "1", numero "0" and the guardar flag next to the round number.
				var httpClient2 = new HttpClient(); 
				var uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);
				var parameters2 = new FormUrlEncodedContent(new[]{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idPartidoP1", idPartidoP1),
					new KeyValuePair<string,string>("selectionP1", selectionP1),
					new KeyValuePair<string, string>("idPartidoP2", idPartidoP2),
					new KeyValuePair<string,string>("selectionP2", selectionP2),
					new KeyValuePair<string, string>("idPartidoP3", idPartidoP3),
					new KeyValuePair<string,string>("selectionP3", selectionP3),
					new KeyValuePair<string, string>("idPartidoP4", idPartidoP4),
					new KeyValuePair<string,string>("selectionP4", selectionP4),
					new KeyValuePair<string, string>("idPartidoP5", idPartidoP5),
					new KeyValuePair<string,string>("selectionP5", selectionP5),
					new KeyValuePair<string, string>("idPartidoP6", idPartidoP6),
					new KeyValuePair<string,string>("selectionP6", selectionP6),
					new KeyValuePair<string, string>("idPartidoP7", idPartidoP7),
					new KeyValuePair<string,string>("selectionP7", selectionP7),
					new KeyValuePair<string, string>("idPartidoP8", idPartidoP8),
					new KeyValuePair<string,string>("selectionP8", selectionP8),
					new KeyValuePair<string,string>("existe", "1"),
					new KeyValuePair<string,string>("idJornada", "19"),
					new KeyValuePair<string,string>("numero", "0"),
					new KeyValuePair<string,string>("guardar", "guardar")
				});

				var response2 = await httpClient2.PostAsync(uri2, parameters2);
				poolsSave = response2.Content.ReadAsStringAsync().Result;

				// Only a body of exactly "1" counts as saved; any other text, including "1" with
				// surrounding whitespace, takes the error branch.
				if (poolsSave.Equals("1"))
				{
					// Android and iOS show the same toast, and on any other platform no message
					// appears, but the modal is still closed.
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
					}

					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
					}

					// The modal is closed before click is reset. If PopModalAsync throws, the
					// catch still resets click but shows the generic error even though the save
					// returned "1".
					await Navigation.PopModalAsync();
					click = 0;
				}
				else { 
					if (Device.OS == TargetPlatform.Android) {
						DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}

					if (Device.OS == TargetPlatform.iOS) {
						DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}

					click = 0;
				}
			}
			catch{
				// Any exception from either request, the JSON parsing or the navigation ends here,
				// and unlike the branches above this alert is shown without a platform check.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				click = 0;
			}
		}

		/// <summary>
		/// Same flow as Puesto, but for idJornada "20" and idPartido 201; the two methods differ
		/// only in those values, so a change to the request shape has to be made in both.
		/// </summary>
		async void Final()
		{
			try { 
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				var parameters = new FormUrlEncodedContent(new[]{
					new KeyValuePair<string, string>("idJornada", "20"),
					new KeyValuePair<string,string>("cargarPartidos", "cargarPartidos")
				});

				var response = await clientPools.PostAsync(uri, parameters);
				pools = response.Content.ReadAsStringAsync().Result;


				// As in Puesto, if no match 201 is found, idPartidoP1 is left as it was.
				foreach (var pool in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos) { 
					if (pool.idPartido == 201)
					{
						idPartidoP1 = pool.idPartido.ToString();
					}
				}

				var httpClient2 = new HttpClient(); 
				var uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);
				var parameters2 = new FormUrlEncodedContent(new[]{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idPartidoP1", idPartidoP1),
					new KeyValuePair<string,string>("selectionP1", selectionP1),
					new KeyValuePair<string, string>("idPartidoP2", idPartidoP2),
					new KeyValuePair<string,string>("selectionP2", selectionP2),
					new KeyValuePair<string, string>("idPartidoP3", idPartidoP3),
					new KeyValuePair<string,string>("selectionP3", selectionP3),
					new KeyValuePair<string, string>("idPartidoP4", idPartidoP4),
					new KeyValuePair<string,string>("selectionP4", selectionP4),
					new KeyValuePair<string, string>("idPartidoP5", idPartidoP5),
					new KeyValuePair<string,string>("selectionP5", selectionP5),
					new KeyValuePair<string, string>("idPartidoP6", idPartidoP6),
					new KeyValuePair<string,string>("selectionP6", selectionP6),
					new KeyValuePair<string, string>("idPartidoP7", idPartidoP7),
					new KeyValuePair<string,string>("selectionP7", selectionP7),
					new KeyValuePair<string, string>("idPartidoP8", idPartidoP8),
					new KeyValuePair<string,string>("selectionP8", selectionP8),
					new KeyValuePair<string,string>("existe", "1"),
					new KeyValuePair<string,string>("idJornada", "20"),
					new KeyValuePair<string,string>("numero", "0"),
					new KeyValuePair<string,string>("guardar", "guardar")
				});

				var response2 = await httpClient2.PostAsync(uri2, parameters2);
				poolsSave = response2.Content.ReadAsStringAsync().Result;

				// Success is again the literal body "1", compared exactly.
				if (poolsSave.Equals("1"))
				{
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
					}

					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
					}

					await Navigation.PopModalAsync();
					click = 0;
				}
				else
				{
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}

					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}

					click = 0;
				}
			}
			catch{
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				click = 0;
			}
		}
	}
}
