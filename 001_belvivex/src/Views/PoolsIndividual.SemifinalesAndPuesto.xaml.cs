/*
 * Loads and saves a user's picks for rounds 18 and 19, which hold matches 181 and 182, and match
 * 191. The load methods post a cargar request and mark each saved pick by setting its bl flag, its
 * Checked.png image and its selectionP field. The update and create methods fetch the round's
 * match list to fill the idPartidoP fields, then post all eight id and pick pairs to
 * INDIVIDUAL_QUINIELA and leave the reply in poolsSave. So the selectionP values that loading or
 * the user set are what the save methods send.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Acr.UserDialogs;
using belvivex.Models;
using belvivex.Controllers;
using Newtonsoft.Json;
using Plugin.LocalNotifications;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace belvivex.Views
{
	public partial class PoolsIndividual : ContentPage
	{
		/// <summary>
		/// async void, so callers cannot wait for the marks to appear. Failures are caught here and
		/// shown as one toast. It uses clientPoolsLoad, not clientPools.
		/// </summary>
		async void Semifinales_1()
		{
			try{
				var url = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				// The body fixes the round at 18 instead of reading the jornada field, so this
				// loader always reads round 18 picks for this user and numero.
				var content = new FormUrlEncodedContent (new[]  {
					new KeyValuePair<string, string> ("idUsuario", id.ToString() ),
					new KeyValuePair<string, string> ("idJornada", "18"),
					new KeyValuePair<string, string> ("numero", numero.ToString() ),
					new KeyValuePair<string, string> ("cargar", "cargar")
				});
				var response = await clientPoolsLoad.PostAsync (url, content);
				pools = response.Content.ReadAsStringAsync ().Result;
				// The reply must fit LoadPools; its quiniela list holds one entry per saved pick,
				// each with an idPartido and a valor text.
				var obj = JsonConvert.DeserializeObject<LoadPools>(pools);
				// Every item is tested against both ids, and other ids are skipped. Only the exact
				// texts "local", "empate" or "visitante" change anything, and they only turn marks
				// on, so a mark already on another option of the same match stays. For id 182 with
				// valor "empate", blEP2 becomes true, empateP2 shows Checked.png and selectionP2
				// becomes "empate".
				foreach(var item in obj.quiniela){
					if(item.idPartido == 181){
						if(item.valor == "local"){
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if(item.valor == "empate"){
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if(item.valor == "visitante"){
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}
					}
					if(item.idPartido == 182){
						if(item.valor == "local"){
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if(item.valor == "empate"){
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if(item.valor == "visitante"){
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}
					}
				}
			}
			catch{ DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde."); }
		}
		/// <summary>
		/// Returns Task so Pools_clicked can await it before reading poolsSave. Two requests run in
		/// order: the match list first, then the save.
		/// </summary>
		async Task Semifinales_1_update()
		{
			try{
				var url = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				// Carries only the round and a cargarPartidos flag. The reply is parsed as
				// LoadMatches, the round's match list, not as the user's picks.
				var content = new FormUrlEncodedContent (new[]  {
					new KeyValuePair<string, string> ("idJornada", "18"),
					new KeyValuePair<string, string> ("cargarPartidos", "cargarPartidos")
				});
				var response = await clientPools.PostAsync (url, content);
				pools = response.Content.ReadAsStringAsync ().Result;
				var obj = JsonConvert.DeserializeObject<LoadMatches>(pools);
				// An id is copied as text only when the reply contains it: 181 becomes "181" in
				// idPartidoP1. If an id is absent, its field keeps its earlier value.
				foreach(var item in obj.partidos){
					if(item.idPartido == 181){
						idPartidoP1 = item.idPartido.ToString();
					}
					if(item.idPartido == 182){
						idPartidoP2 = item.idPartido.ToString();
					}
				}
				// The save uses a new HttpClient, not the shared clients.
				var clientPoolsSave = new HttpClient ();
				var urlS = new Uri (Settings.INDIVIDUAL_QUINIELA);
				// All eight id and pick pairs are sent even though round 18 has two matches, so
				// pairs 3 to 8 carry whatever those fields hold now. The final pairs name round
				// 18, numero and the actualizar flag.
				var contentS = new FormUrlEncodedContent (new[]  {
					new KeyValuePair<string, string> ("idUsuario", id.ToString() ),
					new KeyValuePair<string, string> ("idPartidoP1", idPartidoP1),
					new KeyValuePair<string, string> ("selectionP1", selectionP1),
					new KeyValuePair<string, string> ("idPartidoP2", idPartidoP2),
					new KeyValuePair<string, string> ("selectionP2", selectionP2),
					new KeyValuePair<string, string> ("idPartidoP3", idPartidoP3),
					new KeyValuePair<string, string> ("selectionP3", selectionP3),
					new KeyValuePair<string, string> ("idPartidoP4", idPartidoP4),
					new KeyValuePair<string, string> ("selectionP4", selectionP4),
					new KeyValuePair<string, string> ("idPartidoP5", idPartidoP5),
					new KeyValuePair<string, string> ("selectionP5", selectionP5),
					new KeyValuePair<string, string> ("idPartidoP6", idPartidoP6),
					new KeyValuePair<string, string> ("selectionP6", selectionP6),
					new KeyValuePair<string, string> ("idPartidoP7", idPartidoP7),
					new KeyValuePair<string, string> ("selectionP7", selectionP7),
					new KeyValuePair<string, string> ("idPartidoP8", idPartidoP8),
					new KeyValuePair<string, string> ("selectionP8", selectionP8),
					new KeyValuePair<string, string> ("idJornada", "18"),
					new KeyValuePair<string, string> ("numero", numero.ToString()),
					new KeyValuePair<string, string> ("actualizar", "actualizar")
				});
				var responseS = await clientPoolsSave.PostAsync (urlS, contentS);
				// Only a reply of exactly "1" counts as saved. Any other text shows the error
				// toast, and Pools_clicked reads this same poolsSave to decide whether to close
				// the page.
				poolsSave = responseS.Content.ReadAsStringAsync ().Result;
				if (!poolsSave.Equals ("1")) {
					// The toast is shown only on Android and iOS.
					if (Device.OS == TargetPlatform.Android) {
						DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
					if (Device.OS == TargetPlatform.iOS) {
						DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
				}
			}
			catch
			{
				// An exception in either request or in parsing ends here with one toast. If it
				// happened before the save reply, poolsSave keeps its earlier value.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
			}
		}
		/// <summary>
		/// Works like Semifinales_1 but for round 19, which has one match, id 191, so only
		/// selectionP1, its flags and its images can change.
		/// </summary>
		async void Puesto_1(){
			try{
				var url = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				var content = new FormUrlEncodedContent (new[]  {
					new KeyValuePair<string, string> ("idUsuario", id.ToString() ),
					new KeyValuePair<string, string> ("idJornada", "19"),
					new KeyValuePair<string, string> ("numero", numero.ToString() ),
					new KeyValuePair<string, string> ("cargar", "cargar")
				});
				var response = await clientPoolsLoad.PostAsync (url, content);
				pools = response.Content.ReadAsStringAsync ().Result;
				var obj = JsonConvert.DeserializeObject<LoadPools>(pools);
				foreach(var item in obj.quiniela){
					if(item.idPartido == 191){
						if(item.valor == "local"){
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if(item.valor == "empate"){
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if(item.valor == "visitante"){
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}
					}
				}
			}
			catch{ DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde."); }
		}
		/// <summary>
		/// Round 19 update; only idPartidoP1 is refreshed from the match list before all eight
		/// pairs are posted.
		/// </summary>
		async Task Puesto_1_update(){
			try{
				var url = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				var content = new FormUrlEncodedContent (new[]  {
					new KeyValuePair<string, string> ("idJornada", "19"),
					new KeyValuePair<string, string> ("cargarPartidos", "cargarPartidos")
				});
				var response = await clientPools.PostAsync (url, content);
				pools = response.Content.ReadAsStringAsync ().Result;
				var obj = JsonConvert.DeserializeObject<LoadMatches>(pools);
				foreach(var item in obj.partidos){
					if(item.idPartido == 191){
						idPartidoP1 = item.idPartido.ToString();
					}
				}
				var clientPoolsSave = new HttpClient ();
				var urlS = new Uri (Settings.INDIVIDUAL_QUINIELA);
				var contentS = new FormUrlEncodedContent (new[]  {
					new KeyValuePair<string, string> ("idUsuario", id.ToString() ),
					new KeyValuePair<string, string> ("idPartidoP1", idPartidoP1),
					new KeyValuePair<string, string> ("selectionP1", selectionP1),
					new KeyValuePair<string, string> ("idPartidoP2", idPartidoP2),
					new KeyValuePair<string, string> ("selectionP2", selectionP2),
					new KeyValuePair<string, string> ("idPartidoP3", idPartidoP3),
					new KeyValuePair<string, string> ("selectionP3", selectionP3),
					new KeyValuePair<string, string> ("idPartidoP4", idPartidoP4),
					new KeyValuePair<string, string> ("selectionP4", selectionP4),
					new KeyValuePair<string, string> ("idPartidoP5", idPartidoP5),
					new KeyValuePair<string, string> ("selectionP5", selectionP5),
					new KeyValuePair<string, string> ("idPartidoP6", idPartidoP6),
					new KeyValuePair<string, string> ("selectionP6", selectionP6),
					new KeyValuePair<string, string> ("idPartidoP7", idPartidoP7),
					new KeyValuePair<string, string> ("selectionP7", selectionP7),
					new KeyValuePair<string, string> ("idPartidoP8", idPartidoP8),
					new KeyValuePair<string, string> ("selectionP8", selectionP8),
					new KeyValuePair<string, string> ("idJornada", "19"),
					new KeyValuePair<string, string> ("numero", numero.ToString()),
					new KeyValuePair<string, string> ("actualizar", "actualizar")
				});
				var responseS = await clientPoolsSave.PostAsync (urlS, contentS);
				poolsSave = responseS.Content.ReadAsStringAsync ().Result;
				if (!poolsSave.Equals ("1")) {
					if (Device.OS == TargetPlatform.Android) {
						DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
					if (Device.OS == TargetPlatform.iOS) {
						DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
				}
			}
			catch
			{
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
			}
		}
		/// <summary>
		/// Create path for round 19, which Pools_clicked runs when the existence check replied "0".
		/// It follows the same steps as Puesto_1_update.
		/// </summary>
		async Task Puesto_0(){
			try{
				var url = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				var content = new FormUrlEncodedContent (new[]  {
					new KeyValuePair<string, string> ("idJornada", "19"),
					new KeyValuePair<string, string> ("cargarPartidos", "cargarPartidos")
				});
				var response = await clientPools.PostAsync (url, content);
				pools = response.Content.ReadAsStringAsync ().Result;
				var obj = JsonConvert.DeserializeObject<LoadMatches>(pools);
				foreach(var item in obj.partidos){
					if(item.idPartido == 191){
						idPartidoP1 = item.idPartido.ToString();
					}
				}
				var clientPoolsSave = new HttpClient ();
				var urlS = new Uri (Settings.INDIVIDUAL_QUINIELA);
				// Differs from the update body only by an existe pair of "1" and a guardar flag in
				// place of actualizar.
				var contentS = new FormUrlEncodedContent (new[]  {
					new KeyValuePair<string, string> ("idUsuario", id.ToString() ),
					new KeyValuePair<string, string> ("idPartidoP1", idPartidoP1),
					new KeyValuePair<string, string> ("selectionP1", selectionP1),
					new KeyValuePair<string, string> ("idPartidoP2", idPartidoP2),
					new KeyValuePair<string, string> ("selectionP2", selectionP2),
					new KeyValuePair<string, string> ("idPartidoP3", idPartidoP3),
					new KeyValuePair<string, string> ("selectionP3", selectionP3),
					new KeyValuePair<string, string> ("idPartidoP4", idPartidoP4),
					new KeyValuePair<string, string> ("selectionP4", selectionP4),
					new KeyValuePair<string, string> ("idPartidoP5", idPartidoP5),
					new KeyValuePair<string, string> ("selectionP5", selectionP5),
					new KeyValuePair<string, string> ("idPartidoP6", idPartidoP6),
					new KeyValuePair<string, string> ("selectionP6", selectionP6),
					new KeyValuePair<string, string> ("idPartidoP7", idPartidoP7),
					new KeyValuePair<string, string> ("selectionP7", selectionP7),
					new KeyValuePair<string, string> ("idPartidoP8", idPartidoP8),
					new KeyValuePair<string, string> ("selectionP8", selectionP8),
					new KeyValuePair<string, string> ("existe", "1"),
					new KeyValuePair<string, string> ("idJornada", "19"),
					new KeyValuePair<string, string> ("numero", numero.ToString()),
					new KeyValuePair<string, string> ("guardar", "guardar")
				});
				var responseS = await clientPoolsSave.PostAsync (urlS, contentS);
				// Same success rule as the update: exactly "1" counts as saved.
				poolsSave = responseS.Content.ReadAsStringAsync ().Result;
				if (!poolsSave.Equals ("1")) {
					if (Device.OS == TargetPlatform.Android) {
						DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
					if (Device.OS == TargetPlatform.iOS) {
						DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
				}
			}
			catch
			{
				// One toast covers every failure in either request or the parse.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
			}
		}
	}
}
