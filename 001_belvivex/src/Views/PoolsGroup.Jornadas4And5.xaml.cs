/*
 * Covers rounds 4 and 5 of the group pool page: it saves the eight picks of a round, shows a
 * round's graded results and restores a round's stored picks. Every request is a form POST to
 * Settings.GROUP that carries email, room and idUsuario_crear. An action key tells the server what
 * is wanted. The methods share page fields: idPartidoP1..P8 and selectionP1..P8 link the save
 * methods to jornada5_1, which fills the selections. poolsSave keeps the last save reply. The save
 * methods send whatever the selectionPn fields hold at call time, so those must be set first, for
 * example by jornada5_1.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace belvivex.Views
{
	public partial class PoolsGroup : ContentPage
	{
		/// <summary>
		/// Saves the round 4 picks with the action key "saveUpdateGroupPools". It returns Task, so
		/// a caller can await it and then read poolsSave. The only error signal is the alert;
		/// nothing is thrown.
		/// </summary>
		async Task jornada4_1_update()
		{
			try
			{
				// Puts the match ids 41 to 48 into slots P1 to P8: for example, idPartido 43 sets
				// idPartidoP3 to "43". If an id is not in loadMatches.partidos, its slot keeps the
				// value it already had.
				foreach (belvivex.Models.Partido item in loadMatches.partidos)
				{
					if (item.idPartido == 41) {idPartidoP1 = item.idPartido.ToString();};
					if (item.idPartido == 42) {idPartidoP2 = item.idPartido.ToString();};
					if (item.idPartido == 43) {idPartidoP3 = item.idPartido.ToString();};
					if (item.idPartido == 44) {idPartidoP4 = item.idPartido.ToString();};
					if (item.idPartido == 45) {idPartidoP5 = item.idPartido.ToString();};
					if (item.idPartido == 46) {idPartidoP6 = item.idPartido.ToString();};
					if (item.idPartido == 47) {idPartidoP7 = item.idPartido.ToString();};
					if (item.idPartido == 48) {idPartidoP8 = item.idPartido.ToString();};
				}
				// A new client is built for each save. The load methods below use the page's
				// shared clientLoadResult and clientLoadPoolsExist instead.
				HttpClient client = new HttpClient();
				var uri = new Uri (Settings.GROUP);
				// The form holds 21 pairs: email, the eight id/selection pairs, room, creator id,
				// round "4", and an action pair whose key and value are the same. Slot n of
				// idPartidoPn goes with selectionPn, so the two field lists must stay in step.
				var pairS =  new FormUrlEncodedContent (new[]
				{
					new KeyValuePair<string, string>("email", email.ToString()),  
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
					new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools")
				});
				HttpResponseMessage result = await client.PostAsync (uri, pairS);
				// The body is read by blocking on .Result after the post has been awaited.
				// Non-success HTTP statuses are not checked apart from what the body says.
				string convert = result.Content.ReadAsStringAsync().Result;
				// Keeps the raw reply for other code on the page, whether or not it means success.
				poolsSave = convert;
				// Only an exact "1" counts as success. An empty body, "0" or "1" with a trailing
				// newline all trigger the alert.
				if (!convert.Equals("1")){
					// Both platform branches show the same message. On any other platform a failed
					// save shows nothing.
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
				}
			}
			catch
			{
				// Any exception is swallowed here, such as a network failure or a null email, room
				// or idUsuario_crear. If it is thrown before the reply is read, poolsSave keeps
				// its old value.
				if (Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
				if (Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}
		}

		/// <summary>
		/// Does the same as jornada4_1_update, but for round 5. It maps ids 51 to 58, sends
		/// idJornada "5" and uses the action key "saveGroupPools".
		/// </summary>
		async Task jornada5_0()
		{
			try
			{
				// For example, idPartido 55 sets idPartidoP5 to "55". Ids outside 51 to 58 are
				// ignored.
				foreach (belvivex.Models.Partido item in loadMatches.partidos)
				{
					if (item.idPartido == 51) {idPartidoP1 = item.idPartido.ToString();};
					if (item.idPartido == 52) {idPartidoP2 = item.idPartido.ToString();};
					if (item.idPartido == 53) {idPartidoP3 = item.idPartido.ToString();};
					if (item.idPartido == 54) {idPartidoP4 = item.idPartido.ToString();};
					if (item.idPartido == 55) {idPartidoP5 = item.idPartido.ToString();};
					if (item.idPartido == 56) {idPartidoP6 = item.idPartido.ToString();};
					if (item.idPartido == 57) {idPartidoP7 = item.idPartido.ToString();};
					if (item.idPartido == 58) {idPartidoP8 = item.idPartido.ToString();};
				}
				HttpClient client = new HttpClient();
				var uri = new Uri (Settings.GROUP);
				var pairS =  new FormUrlEncodedContent (new[]
				{
					new KeyValuePair<string, string>("email", email.ToString()),  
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
					new KeyValuePair<string, string>("idJornada", "5"),   
					new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools")
				});
				HttpResponseMessage result = await client.PostAsync (uri, pairS);
				string convert = result.Content.ReadAsStringAsync().Result;
				// Overwrites the round 4 reply if both saves run one after the other on the same
				// page.
				poolsSave = convert;
				if (!convert.Equals("1")){
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
				}
			}
			catch
			{
				if (Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
				if (Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}
		}

		/// <summary>
		/// Fetches the graded round 4 picks and shows them. Because it is async void, callers
		/// cannot await it; they return at the first await, and every failure ends in the catch
		/// alert.
		/// </summary>
		async void jornada4_1_loadResult()
		{
			try
			{
				// The view switches before the request starts. A failed request still leaves the
				// detail button showing and the pool grid hidden.
				btnDetail.IsVisible = true;
				slPools.IsVisible = false;

				var uri = new Uri (Settings.GROUP);
				var pairS =  new FormUrlEncodedContent (new[]
				{
					new KeyValuePair<string, string>("email", email.ToString()),  
					new KeyValuePair<string, string>("idJornada", "4"),
					new KeyValuePair<string, string>("room", room.ToString()),   
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),                 
					new KeyValuePair<string, string>("loadResult", "loadResult")
				});
				HttpResponseMessage result = await clientLoadResult.PostAsync (uri, pairS);
				string convert = result.Content.ReadAsStringAsync().Result;
				// The JSON must hold a resultado list. Each entry carries partido1..partido8
				// strings plus acierto, noacierto and puntos.
				belvivex.Models.LoadResults m = JsonConvert.DeserializeObject<belvivex.Models.LoadResults> (convert);
				// Each entry overwrites the same eight indicators and the label, so with several
				// entries the last one wins. An empty list leaves the indicators and label as they
				// were.
				foreach (belvivex.Models.Resultado item in m.resultado)
				{
					// Only the exact string "acierto" turns a box green; any other value turns it
					// red. A null partidoN throws, which jumps to the alert and leaves the boxes
					// colored so far as they are.
					if (item.partido1.Equals("acierto")){
						ivC1.BackgroundColor = Color.Green;
					}else{
						ivC1.BackgroundColor = Color.Red;
					}
					if (item.partido2.Equals("acierto")){
						ivC2.BackgroundColor = Color.Green;
					}else{
						ivC2.BackgroundColor = Color.Red;
					}
					if (item.partido3.Equals("acierto")){
						ivC3.BackgroundColor = Color.Green;
					}else{
						ivC3.BackgroundColor = Color.Red;
					}
					if (item.partido4.Equals("acierto")){
						ivC4.BackgroundColor = Color.Green;
					}else{
						ivC4.BackgroundColor = Color.Red;
					}
					if (item.partido5.Equals("acierto")){
						ivC5.BackgroundColor = Color.Green;
					}else{
						ivC5.BackgroundColor = Color.Red;
					}
					if (item.partido6.Equals("acierto")){
						ivC6.BackgroundColor = Color.Green;
					}else{
						ivC6.BackgroundColor = Color.Red;
					}
					if (item.partido7.Equals("acierto")){
						ivC7.BackgroundColor = Color.Green;
					}else{
						ivC7.BackgroundColor = Color.Red;
					}
					if (item.partido8.Equals("acierto")){
						ivC8.BackgroundColor = Color.Green;
					}else{
						ivC8.BackgroundColor = Color.Red;
					}

					// For example, acierto 5, noacierto 3 and puntos 10 give "Resultado \n
					// Aciertos: 5\n Fallos: 3\n Puntos: 10", with a space after the first line
					// break.
					lbResult.Text = "Resultado \n Aciertos: "+item.acierto+ "\n Fallos: "+item.noacierto +"\n Puntos: "+item.puntos;
				}
			}
			catch
			{
				if (Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
				if (Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}
		}

		/// <summary>
		/// Restores the user's stored round 5 picks through the "loadPools" action. For each stored
		/// pick it sets the matching flag, checkmark image and selectionPn, so a later jornada5_0
		/// call resends them. It is async void, so callers cannot await it.
		/// </summary>
		async void jornada5_1()
		{
			try
			{
				var uri = new Uri (Settings.GROUP);
				var pairS =  new FormUrlEncodedContent (new[]
				{
					new KeyValuePair<string, string>("email", email.ToString()),  
					new KeyValuePair<string, string>("idJornada", "5"),
					new KeyValuePair<string, string>("room", room.ToString()),   
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),                 
					new KeyValuePair<string, string>("loadPools", "loadPools")
				});
				HttpResponseMessage result = await clientLoadPoolsExist.PostAsync (uri, pairS);
				string convert = result.Content.ReadAsStringAsync().Result;
				belvivex.Models.LoadPools m = JsonConvert.DeserializeObject<belvivex.Models.LoadPools> (convert);
				// Only sets state and never clears it. Flags and checkmarks set earlier for other
				// options stay on. If two entries name the same match, both options show as
				// checked and selectionPn keeps the last one.
				foreach (belvivex.Models.Quiniela item in m.quiniela)
				{
					// For example, {idPartido: 53, valor: "empate"} leads, in the block for 53, to
					// blEP3 = true, empateP3 showing Checked.png and selectionP3 = "empate".
					// Entries with other ids, or with a valor other than local, empate or
					// visitante, change nothing.
					if(item.idPartido == 51){
						if (item.valor == "local"){
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (item.valor == "empate"){
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (item.valor == "visitante"){
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}
					}
					if(item.idPartido == 52){
						if (item.valor == "local"){
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (item.valor == "empate"){
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (item.valor == "visitante"){
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}
					}
					if(item.idPartido == 53){
						if (item.valor == "local"){
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (item.valor == "empate"){
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (item.valor == "visitante"){
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}
					}
					if(item.idPartido == 54){
						if (item.valor == "local"){
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (item.valor == "empate"){
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (item.valor == "visitante"){
							blVP4 = true;
							visitanteP4.Source = "Checked.png";
							selectionP4 = "visitante";
						}
					}
					if(item.idPartido == 55){
						if (item.valor == "local"){
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (item.valor == "empate"){
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (item.valor == "visitante"){
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}
					if(item.idPartido == 56){
						if (item.valor == "local"){
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (item.valor == "empate"){
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (item.valor == "visitante"){
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}
					if(item.idPartido == 57){
						if (item.valor == "local"){
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (item.valor == "empate"){
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (item.valor == "visitante"){
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}
					// Match 58 is the last slot (P8). Round 5 uses ids 51 to 58, the same as
					// jornada5_0 sends.
					if(item.idPartido == 58){
						if (item.valor == "local"){
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (item.valor == "empate"){
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (item.valor == "visitante"){
							blVP8 = true;
							visitanteP8.Source = "Checked.png";
							selectionP8 = "visitante";
						}
					}
				}
			}
			catch
			{
				// Bad JSON, a null quiniela list or a network error all end here. Any picks
				// already restored before the failure stay on screen.
				if (Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
				if (Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}
		}

	}
}
