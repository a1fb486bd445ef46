/*
 * Does for round 9 what the round 8 methods do, with match ids 91 through 98 mapped to slots 1
 * through 8 of the same page fields. jornada9_1 fetches the user's saved picks and marks each
 * slot's option image, bl flag and selectionPn. jornada9_0 and jornada9_1_update fetch the round's
 * match list to fill idPartidoP1..P8, then post those ids with the picks as a first save or as an
 * update. Because the slots are shared with round 8, anything a round 8 call left in a slot stays
 * there until a round 9 call overwrites it.
 */
using System.Threading.Tasks;
using System;
using System.Net.Http;
using System.Collections.Generic;
using belvivex.Controllers;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using belvivex.Models;

namespace belvivex.Views 
{
    public partial class PoolsIndividual : ContentPage 
    {        
		/// <summary>
		/// Saves round 9 picks as a new entry in two steps. It first fetches the match list to fill
		/// idPartidoP1..P8, then posts the ids and selectionP1..P8 to the pool endpoint with
		/// existe=1 and guardar.
		/// </summary>
		public async Task jornada9_0() 
		{
			// The Uri is built before the try. A malformed INDIVIDUAL_CARGAR_PARTIDOS therefore
			// throws a UriFormatException that faults the returned Task instead of showing the
			// toast.
			Uri requestUri3 = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
			try {
				var PostValues3 = new FormUrlEncodedContent (new[]
                {
                    new KeyValuePair<string, string>("idJornada", "9"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                });
                // Uses the shared clientPools. The body is then read by blocking on .Result, and
                // the text replaces pools.
                HttpResponseMessage response3 = await clientPools.PostAsync(requestUri3, PostValues3);
				pools = response3.Content.ReadAsStringAsync().Result; 
				// Malformed JSON throws here, and a reply with no partidos list makes the foreach
				// throw. Both go to the catch.
				var PoolsData = JsonConvert.DeserializeObject<LoadMatches>(pools);
                // Only ids 91 to 98 are kept, with the slot taken from the last digit. For
                // example, 96 becomes idPartidoP6 = "96". A slot with no matching id in the reply
                // keeps its earlier value.
                foreach (var p in PoolsData.partidos) {
                    if(p.idPartido == 91){
                    	idPartidoP1 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 92){
                    	idPartidoP2 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 93){
                    	idPartidoP3 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 94){
                    	idPartidoP4 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 95){
                    	idPartidoP5 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 96){
                    	idPartidoP6 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 97){
                    	idPartidoP7 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 98){
                    	idPartidoP8 = p.idPartido.ToString();
                    }
                }
                
				// A fresh client is created for the save. The shared clientPools is used only for
				// the match list.
				var clientPoolsSave = new HttpClient ();
				Uri requestUri = new Uri (Settings.INDIVIDUAL_QUINIELA);
				var PostValues = new FormUrlEncodedContent (new[]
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
					new KeyValuePair<string, string>("idJornada", "9"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("guardar", "guardar")
                });
				// The reply is read as text into poolsSave. The status code plays no part in the
				// check that follows.
				HttpResponseMessage response = await clientPoolsSave.PostAsync(requestUri, PostValues);
				poolsSave = response.Content.ReadAsStringAsync().Result;
				// Only the exact body "1" counts as success. Otherwise Android and iOS show the
				// toast, and other platforms show nothing.
				if (!poolsSave.Equals ("1")) {
					if (Device.OS == TargetPlatform.Android) {
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
					if (Device.OS == TargetPlatform.iOS) {
						DependencyService.Get<IMessage>().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
				}
			} catch {
				// Any exception inside the try ends here and is not rethrown, so an awaiting
				// caller sees a completed Task.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}

		/// <summary>
		/// Makes the same two posts as jornada9_0, for an entry that already exists. The Uri is
		/// again built outside the try and behaves the same way.
		/// </summary>
		public async Task jornada9_1_update() 
		{
			Uri requestUri3 = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
			try {
				var PostValues3 = new FormUrlEncodedContent (new[]
                {
                    new KeyValuePair<string, string>("idJornada", "9"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                });
                HttpResponseMessage response3 = await clientPools.PostAsync(requestUri3, PostValues3);
				pools = response3.Content.ReadAsStringAsync().Result; 
				var PoolsData = JsonConvert.DeserializeObject<LoadMatches>(pools);
                // Uses the same mapping, from 91 to slot 1 through 98 to slot 8.
                foreach (var p in PoolsData.partidos) {
                    if(p.idPartido == 91){
                    	idPartidoP1 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 92){
                    	idPartidoP2 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 93){
                    	idPartidoP3 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 94){
                    	idPartidoP4 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 95){
                    	idPartidoP5 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 96){
                    	idPartidoP6 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 97){
                    	idPartidoP7 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 98){
                    	idPartidoP8 = p.idPartido.ToString();
                    }
                }
                
				var clientPoolsSave = new HttpClient ();
				Uri requestUri = new Uri (Settings.INDIVIDUAL_QUINIELA);
				// actualizar replaces guardar and existe is left out. The remaining fields match
				// the first save.
				var PostValues = new FormUrlEncodedContent (new[]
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
					new KeyValuePair<string, string>("idJornada", "9"),
					new KeyValuePair<string, string>("numero", numero.ToString ()),
					new KeyValuePair<string, string>("actualizar", "actualizar")
                });
				HttpResponseMessage response = await clientPoolsSave.PostAsync(requestUri, PostValues);
				poolsSave = response.Content.ReadAsStringAsync().Result;
				if (!poolsSave.Equals ("1")) {
					if (Device.OS == TargetPlatform.Android) {
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
					if (Device.OS == TargetPlatform.iOS) {
						DependencyService.Get<IMessage>().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
				}
			} catch {
				// Errors end in the toast only and nothing reaches the caller.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}

		/// <summary>
		/// Loads the saved round 9 picks. Because it is async void, it cannot be awaited, so the
		/// picks set here may arrive after the code following the call has already run. Here the
		/// Uri is built inside the try, so a bad setting also ends in the toast.
		/// </summary>
		public async void jornada9_1() 
		{
			try {
				Uri requestUriLP = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				// User id, round 9, numero and the cargar flag request this user's stored picks
				// from the match-loading endpoint.
				FormUrlEncodedContent PostValuesLP = new FormUrlEncodedContent (new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "9"),
					new KeyValuePair<string, string>("numero", numero.ToString ()),
					new KeyValuePair<string, string>("cargar", "cargar")
                });
				// Uses the separate shared client clientPoolsLoad. The picks text overwrites
				// pools.
				HttpResponseMessage responseLP = await clientPoolsLoad.PostAsync(requestUriLP, PostValuesLP);
				pools = responseLP.Content.ReadAsStringAsync().Result;

				var PoolsData = JsonConvert.DeserializeObject<LoadPools>(pools);
                // Only entries for ids 91–98 whose valor is exactly local, empate or visitante are
                // applied. All other entries are skipped.
                foreach (var p in PoolsData.quiniela) {
					if(p.idPartido == 91) {
						if (p.valor == "local") {
							// Options are only marked, and no other option of the slot is cleared.
							// For example, two entries for match 91, local then visitante, leave
							// both images checked and selectionP1 as "visitante".
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (p.valor == "empate") {
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (p.valor == "visitante") {
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}
					}
					// Slots 2 to 8 repeat the same three-way check for ids 92 to 98.
					if(p.idPartido == 92) {
						if (p.valor == "local") {
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (p.valor == "empate") {
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (p.valor == "visitante") {
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}
					}
					if(p.idPartido == 93) {
						if (p.valor == "local") {
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (p.valor == "empate") {
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (p.valor == "visitante") {
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}
					}
					if(p.idPartido == 94) {
						if (p.valor == "local") {
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (p.valor == "empate") {
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (p.valor == "visitante") {
							blVP4 = true;
							visitanteP4.Source = "Checked.png";
							selectionP4 = "visitante";
						}
					}
					if(p.idPartido == 95) {
						if (p.valor == "local") {
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (p.valor == "empate") {
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (p.valor == "visitante") {
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}
					if(p.idPartido == 96) {
						if (p.valor == "local") {
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (p.valor == "empate") {
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (p.valor == "visitante") {
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}
					if(p.idPartido == 97) {
						if (p.valor == "local") {
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (p.valor == "empate") {
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (p.valor == "visitante") {
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}
					if(p.idPartido == 98) {
						if (p.valor == "local") {
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (p.valor == "empate") {
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (p.valor == "visitante") {
							blVP8 = true;
							visitanteP8.Source = "Checked.png";
							selectionP8 = "visitante";
						}
					}
				} 	
			} catch {
				// Catches failures in the request and the parse, as well as a reply with no
				// quiniela list, which makes the foreach throw.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}
    }
}
