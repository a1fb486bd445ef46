/*
 * Loads the user's saved picks for jornada 10 and sends new or changed picks back, with match ids
 * 101 to 108 mapped to slots P1 to P8. The constructor stores the jornada, numero and user id,
 * creates the shared HTTP clients and then calls loadMatches. jornada10_1 posts a cargar request
 * and marks each saved pick by setting that slot's flag, image and selection string. jornada10_0
 * and jornada10_1_update first fetch the match list to fill the idPartido slots. They then post
 * all eight id/selection pairs, with guardar or actualizar, and show an alert unless the reply is
 * exactly "1".
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PoolsIndividual : ContentPage
	{	
		public PoolsIndividual (string jornada, string numero)
		{
			InitializeComponent ();
			// Convert.ToInt32 throws FormatException for text such as "10a", so the page is not
			// built; a null jornada converts to 0 instead.
			this.jornada = Convert.ToInt32 (jornada);
			this.numero = numero;
			// The key must already be in the application properties, because the dictionary
			// indexer throws for an absent key. The value stays an object and is sent later
			// through ToString().
			id = Application.Current.Properties [Settings.ID_SHARED_PREF];
			// The clients and id are assigned before loadMatches runs, so anything it starts finds
			// them set. In the methods below, clientPools serves match-list requests and
			// clientPoolsLoad serves the saved-pick request.
			clientPools = new HttpClient ();
			clientPoolsLoad = new HttpClient ();
			clientPoolsRemove = new HttpClient ();
			loadMatches ();
		}
		
		/// <summary>
		/// Saves a new set of picks. The save request marks existe as 1 and uses the guardar key,
		/// where jornada10_1_update uses actualizar instead.
		/// </summary>
		async Task jornada10_0() {
			
			try {

				var uri = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);

				// Only idJornada and cargarPartidos are sent; no user id or numero goes with the
				// match-list request.
				var content = new FormUrlEncodedContent (new[]
					{
						new KeyValuePair<string, string> ("idJornada","10"),
						new KeyValuePair<string, string> ("cargarPartidos","cargarPartidos")
					});
				var response = await clientPools.PostAsync (uri, content);
				pools = response.Content.ReadAsStringAsync ().Result;
				// A reply that is not valid JSON throws into the catch below. A null partidos list
				// makes the foreach throw there too.
				var partidos = JsonConvert.DeserializeObject<LoadMatches>(pools);
				// Maps each known match id to its slot and stores the id itself as text. For
				// example, a list with ids 101, 102 and 199 sets idPartidoP1 to "101" and
				// idPartidoP2 to "102", skips 199, and leaves P3 to P8 with whatever they held
				// before.
				foreach(var part in partidos.partidos){
					if (part.idPartido == 101) {
						idPartidoP1 = part.idPartido.ToString();
					}
					if (part.idPartido == 102) {
						idPartidoP2 = part.idPartido.ToString();
					}
					if (part.idPartido == 103) {
						idPartidoP3 = part.idPartido.ToString();
					}
					if (part.idPartido == 104) {
						idPartidoP4 = part.idPartido.ToString();
					}
					if (part.idPartido == 105) {
						idPartidoP5 = part.idPartido.ToString();
					}
					if (part.idPartido == 106) {
						idPartidoP6 = part.idPartido.ToString();
					}
					if (part.idPartido == 107) {
						idPartidoP7 = part.idPartido.ToString();
					}
					if (part.idPartido == 108) {
						idPartidoP8 = part.idPartido.ToString();
					}
				}

				HttpClient clientPoolsSave = new HttpClient ();

				var uriPoolsSave = new Uri (Settings.INDIVIDUAL_QUINIELA);

				// Sends all eight id and selection pairs in a fixed order. A field that was never
				// set is null, and FormUrlEncodedContent writes it as an empty value. The
				// selectionP values are read here, so they must already hold the picks to save,
				// including those jornada10_1 filled from the server.
				var contentPoolsSave = new FormUrlEncodedContent (new[]
					{
						new KeyValuePair<string, string> ("idUsuario", id.ToString()),
						new KeyValuePair<string, string> ("idPartidoP1", idPartidoP1),
						new KeyValuePair<string, string> ("selectionP1",selectionP1),
						new KeyValuePair<string, string> ("idPartidoP2", idPartidoP2),
						new KeyValuePair<string, string> ("selectionP2",selectionP2),
						new KeyValuePair<string, string> ("idPartidoP3", idPartidoP3),
						new KeyValuePair<string, string> ("selectionP3",selectionP3),
						new KeyValuePair<string, string> ("idPartidoP4", idPartidoP4),
						new KeyValuePair<string, string> ("selectionP4",selectionP4),
						new KeyValuePair<string, string> ("idPartidoP5", idPartidoP5),
						new KeyValuePair<string, string> ("selectionP5",selectionP5),
						new KeyValuePair<string, string> ("idPartidoP6", idPartidoP6),
						new KeyValuePair<string, string> ("selectionP6",selectionP6),
						new KeyValuePair<string, string> ("idPartidoP7", idPartidoP7),
						new KeyValuePair<string, string> ("selectionP7",selectionP7),
						new KeyValuePair<string, string> ("idPartidoP8", idPartidoP8),
						new KeyValuePair<string, string> ("selectionP8",selectionP8),
						new KeyValuePair<string, string> ("existe","1"),
						new KeyValuePair<string, string> ("idJornada","10"),
						new KeyValuePair<string, string> ("numero",numero.ToString()),
						new KeyValuePair<string, string> ("guardar","guardar")
					});

				var responseQuiniela = await clientPoolsSave.PostAsync (uriPoolsSave, contentPoolsSave);
				
				// The save counts as successful only when the body is exactly "1". Any other text
				// leads to the alert, including an empty body or "1" with a trailing newline.
				poolsSave = responseQuiniela.Content.ReadAsStringAsync ().Result;

				// The alert is shown only on Android or iOS; on any other platform a failed save
				// passes without a message.
				if (!poolsSave.Equals("1")) {
					if (Device.OS == TargetPlatform.Android) {
						DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
					if (Device.OS == TargetPlatform.iOS) {
						DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
				}
			} catch (Exception ex)
			{
				// A failure in either request, the JSON parsing or the id mapping ends here with
				// one alert. The steps after it do not run, and any idPartido slots set so far
				// keep their new values.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
			}
		}

		/// <summary>
		/// Being async void, it cannot be awaited, so callers cannot tell when the saved picks have
		/// been applied. Every exception is handled inside, so none reaches the caller.
		/// </summary>
		async void jornada10_1() {
			try {
				var uriPoolLoad = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);

				// Unlike the match-list request, this one sends the user id and numero along with
				// jornada 10 and the cargar key.
				var contentPoolLoad = new FormUrlEncodedContent (new[]
					{
						new KeyValuePair<string, string> ("idUsuario", id.ToString()),
						new KeyValuePair<string, string> ("idJornada","10"),
						new KeyValuePair<string, string> ("numero",numero.ToString()),
						new KeyValuePair<string, string> ("cargar","cargar")
					});
				var response = await clientPoolsLoad.PostAsync (uriPoolLoad, contentPoolLoad);
				pools = response.Content.ReadAsStringAsync ().Result;
				var quin = JsonConvert.DeserializeObject<LoadPools>(pools);
				// Each saved entry sets one flag, shows Checked.png on the matching image and
				// records the selection string. For example, {idPartido: 103, valor: "empate"}
				// sets blEP3, checks empateP3 and makes selectionP3 "empate". Flags and images are
				// never cleared here, so two entries for one match leave both marked while the
				// later selection wins. A valor other than local, empate or visitante changes
				// nothing.
				foreach(var q in quin.quiniela){
					if (q.idPartido == 101) {
						if (q.valor == "local") {
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (q.valor == "empate") {
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (q.valor == "visitante") {
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}
					}
					if (q.idPartido == 102) {
						if (q.valor == "local") {
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (q.valor == "empate") {
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (q.valor == "visitante") {
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}
					}
					if (q.idPartido == 103) {
						if (q.valor == "local") {
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (q.valor == "empate") {
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (q.valor == "visitante") {
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}
					}
					if (q.idPartido == 104) {
						if (q.valor == "local") {
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (q.valor == "empate") {
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (q.valor == "visitante") {
							blVP4 = true;
							visitanteP4.Source = "Checked.png";
							selectionP4 = "visitante";
						}
					}
					if (q.idPartido == 105) {
						if (q.valor == "local") {
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (q.valor == "empate") {
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (q.valor == "visitante") {
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}
					if (q.idPartido == 106) {
						if (q.valor == "local") {
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (q.valor == "empate") {
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (q.valor == "visitante") {
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}
					if (q.idPartido == 107) {
						if (q.valor == "local") {
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (q.valor == "empate") {
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (q.valor == "visitante") {
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}
					if (q.idPartido == 108) {
						if (q.valor == "local") {
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (q.valor == "empate") {
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (q.valor == "visitante") {
							blVP8 = true;
							visitanteP8.Source = "Checked.png";
							selectionP8 = "visitante";
						}
					}
				}
			} catch (Exception ex) {
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}

		/// <summary>
		/// Follows the same two steps as jornada10_0 but changes existing picks: the save request
		/// leaves out existe and sends actualizar instead of guardar.
		/// </summary>
		async Task jornada10_1_update() {

			try {

				var uriMatches = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);

				var contentMatches = new FormUrlEncodedContent (new[]
					{
						new KeyValuePair<string, string> ("idJornada","10"),
						new KeyValuePair<string, string> ("cargarPartidos","cargarPartidos")
					});
				var responseMatches = await clientPools.PostAsync (uriMatches, contentMatches);
				pools = responseMatches.Content.ReadAsStringAsync ().Result;
				// The idPartido slots are refilled on each call from the ids in this reply. A slot
				// whose id is absent from the reply keeps its earlier value.
				var listaPartidos = JsonConvert.DeserializeObject<LoadMatches>(pools);
				foreach(var partido in listaPartidos.partidos){
					if (partido.idPartido == 101) {
						idPartidoP1 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 102) {
						idPartidoP2 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 103) {
						idPartidoP3 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 104) {
						idPartidoP4 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 105) {
						idPartidoP5 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 106) {
						idPartidoP6 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 107) {
						idPartidoP7 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 108) {
						idPartidoP8 = partido.idPartido.ToString();
					}
				}

				HttpClient clientPoolsUpdate = new HttpClient ();

				var uriPoolsUpdate = new Uri (Settings.INDIVIDUAL_QUINIELA);

				// Sends the same eight pairs as the save. As there, the selectionP fields must
				// hold the current picks when this line runs.
				var contentPoolsUpdate = new FormUrlEncodedContent (new[]
					{
						new KeyValuePair<string, string> ("idUsuario", id.ToString()),
						new KeyValuePair<string, string> ("idPartidoP1", idPartidoP1),
						new KeyValuePair<string, string> ("selectionP1",selectionP1),
						new KeyValuePair<string, string> ("idPartidoP2", idPartidoP2),
						new KeyValuePair<string, string> ("selectionP2",selectionP2),
						new KeyValuePair<string, string> ("idPartidoP3", idPartidoP3),
						new KeyValuePair<string, string> ("selectionP3",selectionP3),
						new KeyValuePair<string, string> ("idPartidoP4", idPartidoP4),
						new KeyValuePair<string, string> ("selectionP4",selectionP4),
						new KeyValuePair<string, string> ("idPartidoP5", idPartidoP5),
						new KeyValuePair<string, string> ("selectionP5",selectionP5),
						new KeyValuePair<string, string> ("idPartidoP6", idPartidoP6),
						new KeyValuePair<string, string> ("selectionP6",selectionP6),
						new KeyValuePair<string, string> ("idPartidoP7", idPartidoP7),
						new KeyValuePair<string, string> ("selectionP7",selectionP7),
						new KeyValuePair<string, string> ("idPartidoP8", idPartidoP8),
						new KeyValuePair<string, string> ("selectionP8",selectionP8),
						new KeyValuePair<string, string> ("idJornada","10"),
						new KeyValuePair<string, string> ("numero",numero.ToString()),
						new KeyValuePair<string, string> ("actualizar","actualizar")
					});

				var responseUpdate = await clientPoolsUpdate.PostAsync (uriPoolsUpdate, contentPoolsUpdate);

				poolsSave = responseUpdate.Content.ReadAsStringAsync ().Result;

				// Uses the same exact-"1" success check as the save, and again shows the alert
				// only on Android and iOS.
				if (!poolsSave.Equals("1")) {
					if (Device.OS == TargetPlatform.Android) {
						DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
					if (Device.OS == TargetPlatform.iOS) {
						DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
					}
				}
			} catch (Exception ex)
			{
				// Network, parsing and mapping failures all end in this single alert, and nothing
				// is retried.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
			}
		}
	}
}
