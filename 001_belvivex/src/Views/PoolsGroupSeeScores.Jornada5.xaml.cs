/*
 * Does for round 5 what the round 4 methods do, using the same Settings.GROUP endpoint and page
 * fields but with idJornada "5" and the J5 controls. jornada5_1 posts the loadPoolsInvitado marker
 * and ticks the stored pick for each match from 51 to 59. jornada5_1_loadResult posts
 * loadResultInvitado, paints rows 1 to 9 green or red, then writes the totals into lbResultJ5. The
 * two are independent async void calls that set different things on the row controls (Source
 * against BackgroundColor), so their completion order does not change the end result.
 */
using System;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Loads the round 5 picks. The await on PostAsync hands control back to the caller at
        /// once. Parsing and marking happen when the response arrives, and any exception from there
        /// on is handled by the catch below, not by the caller.
        /// </summary>
        private async void jornada5_1()
		{
			try
			{
				// A malformed Settings.GROUP throws here, and the catch turns it into the same
				// alert as any later failure.
				var uri = new Uri(Settings.GROUP);

				// These are the same five fields as the round 4 request, with idJornada fixed at
				// "5". The loadPoolsInvitado marker is what separates this request from the one in
				// jornada5_1_loadResult.
				var FormUrlEncodedContent = new FormUrlEncodedContent(new[]
				{
					new System.Collections.Generic.KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "5"),
					new System.Collections.Generic.KeyValuePair<string, string>("room", room.ToString()),
					new System.Collections.Generic.KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),	
					new System.Collections.Generic.KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado"),
				});

				// This is the same clientLoadPoolsExist client that jornada4_1 uses for its pick
				// request.
				var response = await clientLoadPoolsExist.PostAsync(uri, FormUrlEncodedContent);

				// Blocks on Result to read the body and deserializes it straight into LoadPools,
				// with no status check. A non-JSON body, a null handle or a null quiniela list
				// ends in the catch.
				var handle = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);

				// Ids 51 to 59 map to rows 1 to 9 by subtracting 50. For example, idPartido 57
				// with valor "visitante" sets blVP7J5, ticks visitanteP7J5 and stores "visitante"
				// in selectionP7J5. Every other id, including round 4's 41 to 49, is skipped.
				foreach (var resulst in handle.quiniela)
				{
					if (resulst.idPartido == 51){
						// Each test is an exact, case-sensitive comparison, written as a separate
						// if. Repeated entries for one match can therefore set more than one flag
						// and image, and the selection string keeps the value of the last entry
						// that matched.
						if (resulst.valor == "local"){
							blLP1J5 = true;
							localP1J5.Source = "Checked.png";
							selectionP1J5 = "local";
						}
						if (resulst.valor == "empate"){
							blEP1J5 = true;
							empateP1J5.Source = "Checked.png";
							selectionP1J5 = "empate";
						}
						if (resulst.valor == "visitante"){
							blVP1J5 = true;
							visitanteP1J5.Source = "Checked.png";
							selectionP1J5 = "visitante";
						}
					}
					if (resulst.idPartido == 52){
						if (resulst.valor == "local"){
							blLP2J5 = true;
							localP2J5.Source = "Checked.png";
							selectionP2J5 = "local";
						}
						if (resulst.valor == "empate"){
							blEP2J5 = true;
							empateP2J5.Source = "Checked.png";
							selectionP2J5 = "empate";
						}
						if (resulst.valor == "visitante"){
							blVP2J5 = true;
							visitanteP2J5.Source = "Checked.png";
							selectionP2J5 = "visitante";
						}
					}
					if (resulst.idPartido == 53){
						if (resulst.valor == "local"){
							blLP3J5 = true;
							localP3J5.Source = "Checked.png";
							selectionP3J5 = "local";
						}
						if (resulst.valor == "empate"){
							blEP3J5 = true;
							empateP3J5.Source = "Checked.png";
							selectionP3J5 = "empate";
						}
						if (resulst.valor == "visitante"){
							blVP3J5 = true;
							visitanteP3J5.Source = "Checked.png";
							selectionP3J5 = "visitante";
						}
					}
					if (resulst.idPartido == 54){
						if (resulst.valor == "local"){
							blLP4J5 = true;
							localP4J5.Source = "Checked.png";
							selectionP4J5 = "local";
						}
						if (resulst.valor == "empate"){
							blEP4J5 = true;
							empateP4J5.Source = "Checked.png";
							selectionP4J5 = "empate";
						}
						if (resulst.valor == "visitante"){
							blVP4J5 = true;
							visitanteP4J5.Source = "Checked.png";
							selectionP4J5 = "visitante";
						}
					}
					if (resulst.idPartido == 55){
						if (resulst.valor == "local"){
							blLP5J5 = true;
							localP5J5.Source = "Checked.png";
							selectionP5J5 = "local";
						}
						if (resulst.valor == "empate"){
							blEP5J5 = true;
							empateP5J5.Source = "Checked.png";
							selectionP5J5 = "empate";
						}
						if (resulst.valor == "visitante"){
							blVP5J5 = true;
							visitanteP5J5.Source = "Checked.png";
							selectionP5J5 = "visitante";
						}
					}
					if (resulst.idPartido == 56){
						if (resulst.valor == "local"){
							blLP6J5 = true;
							localP6J5.Source = "Checked.png";
							selectionP6J5 = "local";
						}
						if (resulst.valor == "empate"){
							blEP6J5 = true;
							empateP6J5.Source = "Checked.png";
							selectionP6J5 = "empate";
						}
						if (resulst.valor == "visitante"){
							blVP6J5 = true;
							visitanteP6J5.Source = "Checked.png";
							selectionP6J5 = "visitante";
						}
					}
					if (resulst.idPartido == 57){
						if (resulst.valor == "local"){
							blLP7J5 = true;
							localP7J5.Source = "Checked.png";
							selectionP7J5 = "local";
						}
						if (resulst.valor == "empate"){
							blEP7J5 = true;
							empateP7J5.Source = "Checked.png";
							selectionP7J5 = "empate";
						}
						if (resulst.valor == "visitante"){
							blVP7J5 = true;
							visitanteP7J5.Source = "Checked.png";
							selectionP7J5 = "visitante";
						}
					}
					if (resulst.idPartido == 58){
						if (resulst.valor == "local"){
							blLP8J5 = true;
							localP8J5.Source = "Checked.png";
							selectionP8J5 = "local";
						}
						if (resulst.valor == "empate"){
							blEP8J5 = true;
							empateP8J5.Source = "Checked.png";
							selectionP8J5 = "empate";
						}
						if (resulst.valor == "visitante"){
							blVP8J5 = true;
							visitanteP8J5.Source = "Checked.png";
							selectionP8J5 = "visitante";
						}
					}
					// Row 9 ends the mapping. Nothing in this method resets flags or images, so
					// calling jornada5_1 again can only add marks.
					if (resulst.idPartido == 59){
						if (resulst.valor == "local"){
							blLP9J5 = true;
							localP9J5.Source = "Checked.png";
							selectionP9J5 = "local";
						}
						if (resulst.valor == "empate"){
							blEP9J5 = true;
							empateP9J5.Source = "Checked.png";
							selectionP9J5 = "empate";
						}
						if (resulst.valor == "visitante"){
							blVP9J5 = true;
							visitanteP9J5.Source = "Checked.png";
							selectionP9J5 = "visitante";
						}
					}
				}
			}
			catch
			{
                // The alert is shown only on Android or iOS, so other targets fail silently. Rows
                // marked before the exception stay marked.
                if (Device.OS == TargetPlatform.Android){
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                if (Device.OS == TargetPlatform.iOS){
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
				
				return;
			}
		}
		/// <summary>
		/// Loads the round 5 grading through clientLoadResult with the loadResultInvitado marker,
		/// colours the nine J5 rows, then writes the totals to lbResultJ5.
		/// </summary>
		private async void jornada5_1_loadResult()
		{
			try
			{
				var uri = new Uri(Settings.GROUP);

				var FormUrlEncodedContent = new FormUrlEncodedContent(new[]
				{
					new System.Collections.Generic.KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "5"),
					new System.Collections.Generic.KeyValuePair<string, string>("room", room.ToString()),
					new System.Collections.Generic.KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),	
					new System.Collections.Generic.KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado"),
				});

				// The request and client are the same as in round 4 apart from idJornada, so the
				// two rounds are told apart only by that field.
				var response = await clientLoadResult.PostAsync(uri, FormUrlEncodedContent);

                // As in round 4, the body is read by blocking on Result and parsed as LoadResults
                // with no status check. An unparsable body or a null resultado list throws into
                // the catch.
                var handle = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

				// Each entry repaints every row and rewrites the label, so only the last entry's
				// values stay visible. An empty list leaves the earlier colours and text as they
				// were.
				foreach (var resulst in handle.resultado)
				{
					// Only "acierto" gives green; any other text gives red. A null partidoN throws
					// from Equals and jumps to the catch, leaving the earlier rows painted and the
					// later rows and the label unchanged.
					if (resulst.partido1.Equals("acierto"))
					{
                        // All five views of the row take the same colour: the lbL and lbV labels
                        // and the three choice images.
                        lbL1J5.BackgroundColor = Color.Green;
                        localP1J5.BackgroundColor = Color.Green;
                        empateP1J5.BackgroundColor = Color.Green;
                        visitanteP1J5.BackgroundColor = Color.Green;
                        lbV1J5.BackgroundColor = Color.Green;
					}
					else
					{
                        lbL1J5.BackgroundColor = Color.Red;
                        localP1J5.BackgroundColor = Color.Red;
                        empateP1J5.BackgroundColor = Color.Red;
                        visitanteP1J5.BackgroundColor = Color.Red;
                        lbV1J5.BackgroundColor = Color.Red;
					}

					if (resulst.partido2.Equals("acierto"))
					{
                        lbL2J5.BackgroundColor = Color.Green;
                        localP2J5.BackgroundColor = Color.Green;
                        empateP2J5.BackgroundColor = Color.Green;
                        visitanteP2J5.BackgroundColor = Color.Green;
                        lbV2J5.BackgroundColor = Color.Green;
					}
					else
					{
                        lbL2J5.BackgroundColor = Color.Red;
                        localP2J5.BackgroundColor = Color.Red;
                        empateP2J5.BackgroundColor = Color.Red;
                        visitanteP2J5.BackgroundColor = Color.Red;
                        lbV2J5.BackgroundColor = Color.Red;
					}

					if (resulst.partido3.Equals("acierto"))
					{
                        lbL3J5.BackgroundColor = Color.Green;
                        localP3J5.BackgroundColor = Color.Green;
                        empateP3J5.BackgroundColor = Color.Green;
                        visitanteP3J5.BackgroundColor = Color.Green;
                        lbV3J5.BackgroundColor = Color.Green;
					}
					else
					{
                        lbL3J5.BackgroundColor = Color.Red;
                        localP3J5.BackgroundColor = Color.Red;
                        empateP3J5.BackgroundColor = Color.Red;
                        visitanteP3J5.BackgroundColor = Color.Red;
                        lbV3J5.BackgroundColor = Color.Red;
					}

					if (resulst.partido4.Equals("acierto"))
					{
                        lbL4J5.BackgroundColor = Color.Green;
                        localP4J5.BackgroundColor = Color.Green;
                        empateP4J5.BackgroundColor = Color.Green;
                        visitanteP4J5.BackgroundColor = Color.Green;
                        lbV4J5.BackgroundColor = Color.Green;
					}
					else
					{
                        lbL4J5.BackgroundColor = Color.Red;
                        localP4J5.BackgroundColor = Color.Red;
                        empateP4J5.BackgroundColor = Color.Red;
                        visitanteP4J5.BackgroundColor = Color.Red;
                        lbV4J5.BackgroundColor = Color.Red;
					}

					if (resulst.partido5.Equals("acierto"))
					{
                        lbL5J5.BackgroundColor = Color.Green;
                        localP5J5.BackgroundColor = Color.Green;
                        empateP5J5.BackgroundColor = Color.Green;
                        visitanteP5J5.BackgroundColor = Color.Green;
                        lbV5J5.BackgroundColor = Color.Green;
					}
					else
					{
                        lbL5J5.BackgroundColor = Color.Red;
                        localP5J5.BackgroundColor = Color.Red;
                        empateP5J5.BackgroundColor = Color.Red;
                        visitanteP5J5.BackgroundColor = Color.Red;
                        lbV5J5.BackgroundColor = Color.Red;
					}

					if (resulst.partido6.Equals("acierto"))
					{
                        lbL6J5.BackgroundColor = Color.Green;
                        localP6J5.BackgroundColor = Color.Green;
                        empateP6J5.BackgroundColor = Color.Green;
                        visitanteP6J5.BackgroundColor = Color.Green;
                        lbV6J5.BackgroundColor = Color.Green;
					}
					else
					{
                        lbL6J5.BackgroundColor = Color.Red;
                        localP6J5.BackgroundColor = Color.Red;
                        empateP6J5.BackgroundColor = Color.Red;
                        visitanteP6J5.BackgroundColor = Color.Red;
                        lbV6J5.BackgroundColor = Color.Red;
					}

					if (resulst.partido7.Equals("acierto"))
					{
                        lbL7J5.BackgroundColor = Color.Green;
                        localP7J5.BackgroundColor = Color.Green;
                        empateP7J5.BackgroundColor = Color.Green;
                        visitanteP7J5.BackgroundColor = Color.Green;
                        lbV7J5.BackgroundColor = Color.Green;
					}
					else
					{
                        lbL7J5.BackgroundColor = Color.Red;
                        localP7J5.BackgroundColor = Color.Red;
                        empateP7J5.BackgroundColor = Color.Red;
                        visitanteP7J5.BackgroundColor = Color.Red;
                        lbV7J5.BackgroundColor = Color.Red;
					}

					if (resulst.partido8.Equals("acierto"))
					{
                        lbL8J5.BackgroundColor = Color.Green;
                        localP8J5.BackgroundColor = Color.Green;
                        empateP8J5.BackgroundColor = Color.Green;
                        visitanteP8J5.BackgroundColor = Color.Green;
                        lbV8J5.BackgroundColor = Color.Green;
					}
					else
					{
                        lbL8J5.BackgroundColor = Color.Red;
                        localP8J5.BackgroundColor = Color.Red;
                        empateP8J5.BackgroundColor = Color.Red;
                        visitanteP8J5.BackgroundColor = Color.Red;
                        lbV8J5.BackgroundColor = Color.Red;
					}

					if (resulst.partido9.Equals("acierto"))
					{
                        lbL9J5.BackgroundColor = Color.Green;
                        localP9J5.BackgroundColor = Color.Green;
                        empateP9J5.BackgroundColor = Color.Green;
                        visitanteP9J5.BackgroundColor = Color.Green;
                        lbV9J5.BackgroundColor = Color.Green;
					}
					else
					{
                        lbL9J5.BackgroundColor = Color.Red;
                        localP9J5.BackgroundColor = Color.Red;
                        empateP9J5.BackgroundColor = Color.Red;
                        visitanteP9J5.BackgroundColor = Color.Red;
                        lbV9J5.BackgroundColor = Color.Red;
					}
					// This runs only after all nine rows are painted. With acierto 7, noacierto 2
					// and puntos 14, the lines read "Resultado ", " Aciertos: 7", " Fallos: 2" and
					// " Puntos: 14".
					lbResultJ5.Text = "Resultado \n Aciertos: "+resulst.acierto + "\n Fallos: "+resulst.noacierto+"\n Puntos: "+resulst.puntos;
				}
			}
			catch
			{
				// This alert is shown on every platform, unlike the platform-checked alert in
				// jornada5_1.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}
    }
}
