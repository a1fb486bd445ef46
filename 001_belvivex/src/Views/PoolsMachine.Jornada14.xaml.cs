/*
 * Loads, saves and updates a user's picks for round 14 (idJornada "14"), whose eight matches carry
 * ids 141 to 148, and shows how those picks scored. Every request is a form-encoded POST to the
 * shared uri, tagged with id and numero plus one action key. jornada14_1 turns stored picks into
 * the per-match flags, checkmark images and selectionP1..selectionP8 fields. jornada14_0 and
 * jornada14_1_update send those selection fields back, so they rely on that state and on
 * loadMatches being filled first. reload and jornada14_1_loadResult fetch graded results and paint
 * the eight result views green or red.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Net.Http;
using belvivex.Models;
using Newtonsoft.Json;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
		/// <summary>
		/// Event handler that refreshes the graded results in place; unlike jornada14_1_loadResult
		/// it leaves btnDetail and slPools as they are.
		/// </summary>
		async void reload(object sender, EventArgs e)
		{
			try
			{
				var clienteS = new HttpClient();
				// The loadResultPoolsMachine key, with its own name as value, tells the server
				// which action to run; the other fields pick the user, round and numero.
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", "14"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine"),
				});


				// Posts through the shared clientPoolsResult, so the local clienteS above plays no
				// part in the request.
				HttpResponseMessage messageS = await clientPoolsResult.PostAsync(uri, content);
				// The body is read by blocking on Result after the awaited post; a non-JSON or
				// error body makes the deserializer throw, which lands in the catch.
				string readS = messageS.Content.ReadAsStringAsync().Result;
				var roots = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(readS);

				// Every entry in result repaints the same eight views and label, so with several
				// entries the last one decides what is shown; with none, nothing changes.
				foreach (ResultPoolsMachine rt in roots.result)
				{
					// Only the exact, case-sensitive string "acierto" counts as a hit; any other
					// value paints red. A null partidoN throws here, jumping to the catch and
					// leaving the later views unchanged.
					if (rt.partido1.Equals("acierto"))
					{
						ivC1.BackgroundColor = Color.Green;
					}
					else
					{
						ivC1.BackgroundColor = Color.Red;
					}
					if (rt.partido2.Equals("acierto"))
					{
						ivC2.BackgroundColor = Color.Green;
					}
					else
					{
						ivC2.BackgroundColor = Color.Red;
					}
					if (rt.partido3.Equals("acierto"))
					{
						ivC3.BackgroundColor = Color.Green;
					}
					else
					{
						ivC3.BackgroundColor = Color.Red;
					}
					if (rt.partido4.Equals("acierto"))
					{
						ivC4.BackgroundColor = Color.Green;
					}
					else
					{
						ivC4.BackgroundColor = Color.Red;
					}
					if (rt.partido5.Equals("acierto"))
					{
						ivC5.BackgroundColor = Color.Green;
					}
					else
					{
						ivC5.BackgroundColor = Color.Red;
					}
					if (rt.partido6.Equals("acierto"))
					{
						ivC6.BackgroundColor = Color.Green;
					}
					else
					{
						ivC6.BackgroundColor = Color.Red;
					}
					if (rt.partido7.Equals("acierto"))
					{
						ivC7.BackgroundColor = Color.Green;
					}
					else
					{
						ivC7.BackgroundColor = Color.Red;
					}
					if (rt.partido8.Equals("acierto"))
					{
						ivC8.BackgroundColor = Color.Green;
					}
					else
					{
						ivC8.BackgroundColor = Color.Red;
					}
					// Builds a multi-line summary, e.g. acierto 5, noacierto 3, coins 20 gives
					// lines "Aciertos: 5", "Fallos: 3", "Coins: 20".
					lbResult.Text = "Resultado \n Aciertos: " + rt.acierto + "\n Fallos: " + rt.noacierto + "\n Coins: " + rt.coins;
				}

			}
			catch
			{
				// Any failure in the request, parsing or painting shows one long toast through the
				// platform IMessage service; the exception itself is dropped.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
			}

		}
	    /// <summary>
	    /// Same request and painting as reload, but first switches the page from the pick view to
	    /// the result view.
	    /// </summary>
	    async void jornada14_1_loadResult()
	    {
			try
			{
				// The view switch happens before the request, so it stays switched even if loading
				// fails.
				btnDetail.IsVisible = true;
				slPools.IsVisible = false;
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", "14"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine"),
				});


				HttpResponseMessage messageS = await clientPoolsResult.PostAsync(uri, content);
	            string readS = messageS.Content.ReadAsStringAsync().Result;
				var roots = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(readS);

	            // As in reload, a null result list throws inside the try and the last entry wins.
	            foreach (ResultPoolsMachine rt in roots.result)
	            {
	                if (rt.partido1.Equals("acierto"))
					{
	                    ivC1.BackgroundColor = Color.Green;
	                }
					else
					{
	                    ivC1.BackgroundColor = Color.Red;
					}
	                if (rt.partido2.Equals("acierto"))
	                {
	                    ivC2.BackgroundColor = Color.Green;
	                }
	                else
	                {
	                    ivC2.BackgroundColor = Color.Red;
	                }
	                if (rt.partido3.Equals("acierto"))
	                {
	                    ivC3.BackgroundColor = Color.Green;
	                }
	                else
	                {
	                    ivC3.BackgroundColor = Color.Red;
	                }
	                if (rt.partido4.Equals("acierto"))
	                {
	                    ivC4.BackgroundColor = Color.Green;
	                }
	                else
	                {
	                    ivC4.BackgroundColor = Color.Red;
	                }
	                if (rt.partido5.Equals("acierto"))
	                {
	                    ivC5.BackgroundColor = Color.Green;
	                }
	                else
	                {
	                    ivC5.BackgroundColor = Color.Red;
	                }
	                if (rt.partido6.Equals("acierto"))
	                {
	                    ivC6.BackgroundColor = Color.Green;
	                }
	                else
	                {
	                    ivC6.BackgroundColor = Color.Red;
	                }
	                if (rt.partido7.Equals("acierto"))
	                {
	                    ivC7.BackgroundColor = Color.Green;
	                }
	                else
	                {
	                    ivC7.BackgroundColor = Color.Red;
	                }
	                if (rt.partido8.Equals("acierto"))
	                {
	                    ivC8.BackgroundColor = Color.Green;
	                }
	                else
	                {
	                    ivC8.BackgroundColor = Color.Red;
	                }
					// Same summary text as reload, rebuilt for each entry.
					lbResult.Text = "Resultado \n Aciertos: " + rt.acierto + "\n Fallos: " + rt.noacierto + "\n Coins: " + rt.coins;
				}
			}
			catch
			{
				// Shown on every platform, unlike the platform-checked alerts further down.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
			}
	    }
		/// <summary>
		/// Fetches the user's stored picks for this round and marks them on screen, filling the
		/// state that the save and update methods later send.
		/// </summary>
		async private void jornada14_1()
		{
			try
			{
				// The loadPools action key asks for the saved picks instead of graded results.
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", "14"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("loadPools", "loadPools"),
				});


				// Uses the separate shared clientPoolsLoad, not clientPoolsResult.
				HttpResponseMessage message = await clientPoolsLoad.PostAsync(uri, content);
				// Keeps the raw JSON in the pools field as well as parsing it.
				pools = message.Content.ReadAsStringAsync().Result;
				var roots = JsonConvert.DeserializeObject<LoadPools>(pools);
				// Each quiniela entry names one match and one choice; entries whose idPartido is
				// outside 141..148 are skipped by every branch.
				foreach (Quiniela rt in roots.quiniela)
				{


					/*													INICIO PARTIDO 1																	*/


					if (rt.idPartido == 141)
					{
						// Only the matching option's flag, image and selection are set; the other
						// two options of the match are not touched. Example: idPartido 141 with
						// valor "empate" sets blEP1 true, shows Checked.png on empateP1 and sets
						// selectionP1 to "empate".
						if (rt.valor == "local")
						{
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (rt.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (rt.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}
					}


					/*													FIN PARTIDO 1																	*/





					/*													INICIO PARTIDO 2																	*/

					if (rt.idPartido == 142)
					{
						// Match 142 maps to the P2 controls with the same three-way rule; matches
						// 143 to 148 follow in order for P3 to P8.
						if (rt.valor == "local")
						{
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (rt.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (rt.valor == "visitante")
						{
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}
					}
					/*													FIN PARTIDO 2																	*/


					/*													INICIO PARTIDO 3																	*/
					if (rt.idPartido == 143)
					{
						if (rt.valor == "local")
						{
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (rt.valor == "empate")
						{
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (rt.valor == "visitante")
						{
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}
					}
					/*													FIN PARTIDO 3																	*/

					/*													INICIO PARTIDO 4																	*/

					if (rt.idPartido == 144)
					{
						if (rt.valor == "local")
						{
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (rt.valor == "empate")
						{
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (rt.valor == "visitante")
						{
							blVP4 = true;
							visitanteP4.Source = "Checked.png";
							selectionP4 = "visitante";
						}
					}
					/*													FIN PARTIDO 4																	*/

					/*													INICIO PARTIDO 5																	*/

					if (rt.idPartido == 145)
					{

						// Comparison uses ==, so valor must match "local", "empate" or "visitante"
						// exactly, or the match stays unmarked.
						if (rt.valor == "local")
						{
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (rt.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (rt.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}
					/*													FIN PARTIDO 5																	*/

					/*													INICIO PARTIDO 6																	*/

					if (rt.idPartido == 146)
					{
						if (rt.valor == "local")
						{
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (rt.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (rt.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}
					/*													FIN PARTIDO 6																	*/


					/*													INICIO PARTIDO 7																	*/
					if (rt.idPartido == 147)
					{
						if (rt.valor == "local")
						{
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (rt.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (rt.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}
					/*													FIN PARTIDO 7																	*/

					/*													INICIO PARTIDO 8																	*/

					if (rt.idPartido == 148)
					{
						if (rt.valor == "local")
						{
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (rt.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (rt.valor == "visitante")
						{
							blVP8 = true;
							visitanteP8.Source = "Checked.png";
							selectionP8 = "visitante";
						}
					}
					/*													FIN PARTIDO 8																	*/
				}
			}
			catch
			{
				// The apology alert is shown only on iOS and Android; on any other platform the
				// failure passes silently.
				if (Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}

				if (Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}
		}

		/// <summary>
		/// Saves the current eight picks for this round as a new entry, returning a Task so callers
		/// can await the save before moving on.
		/// </summary>
		async private System.Threading.Tasks.Task jornada14_0()
		{
			try
			{
				// Copies each round-14 match id from loadMatches into its idPartidoPN string; a
				// match missing from the list leaves that field with its earlier value. Example:
				// an entry with idPartido 145 sets idPartidoP5 to "145".
				foreach (Partido rt in loadMatches.partidos)
				{
					if (rt.idPartido == 141)
					{
						idPartidoP1 = rt.idPartido.ToString();
					}if (rt.idPartido == 142)
					{
						idPartidoP2 = rt.idPartido.ToString();
					}if(rt.idPartido == 143)
					{
						idPartidoP3 = rt.idPartido.ToString();
					}if(rt.idPartido == 144)
					{
						idPartidoP4 = rt.idPartido.ToString();
					}if(rt.idPartido == 145)
					{
						idPartidoP5 = rt.idPartido.ToString();
					}if(rt.idPartido == 146)
					{
						idPartidoP6 = rt.idPartido.ToString();
					}if(rt.idPartido == 147)
					{
						idPartidoP7 = rt.idPartido.ToString();
					}if (rt.idPartido == 148)
					{
						idPartidoP8 = rt.idPartido.ToString();
					}

				}

				// A new HttpClient is made for each save instead of using the shared clients.
				var cliente = new HttpClient();
				// Sends eight id/selection pairs plus numero, the round and the savePools action
				// key; each selection is whatever jornada14_1 or the page left in selectionPN.
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idPartidoP1", idPartidoP1),
					new KeyValuePair<string, string>("selectionP1",selectionP1),
					new KeyValuePair<string, string>("idPartidoP2", idPartidoP2),
					new KeyValuePair<string, string>("selectionP2", selectionP2),
					new KeyValuePair<string,string>("idPartidoP3",idPartidoP3),
					new KeyValuePair<string, string>("selectionP3",selectionP3),
					new KeyValuePair<string,string>("idPartidoP4",idPartidoP4),
					new KeyValuePair<string, string>("selectionP4",selectionP4),
					new KeyValuePair<string, string>("idPartidoP5",idPartidoP5),
					new KeyValuePair<string, string>("selectionP5",selectionP5),
					new KeyValuePair<string, string>("idPartidoP6",idPartidoP6),
					new KeyValuePair<string, string>("selectionP6",selectionP6),
					new KeyValuePair<string, string>("idPartidoP7",idPartidoP7),
					new KeyValuePair<string, string>("selectionP7",selectionP7),
					new KeyValuePair<string,string>("idPartidoP8",idPartidoP8),
					new KeyValuePair<string,string>("selectionP8",selectionP8),
					new KeyValuePair<string,string>("numero",numero.ToString()),
					new KeyValuePair<string,string>("idJornada","14"),
					new KeyValuePair<string,string>("savePools","savePools"),
				});

				// The server answers with a plain status string, not JSON.
				HttpResponseMessage message = await cliente.PostAsync(uri, content);
				poolsSave = message.Content.ReadAsStringAsync().Result;
				// Only the exact body "1" counts as success; anything else, including an empty
				// body or "1" with trailing whitespace, raises the alert.
				if (!poolsSave.Equals("1"))
				{
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}

					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
				}
			}
			catch
			{
				// Network or read failures show the same alert as a rejected save, again only on
				// iOS and Android.
				if (Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}

				if (Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}
		}

		/// <summary>
		/// Same as jornada14_0, but posts with the updatePoolsMachine key so the server changes
		/// existing picks instead of saving new ones.
		/// </summary>
		async private System.Threading.Tasks.Task jornada14_1_update()
		{
			try
			{
				// Recomputes the id fields exactly as the save does, so both requests carry the
				// same match ids for the same loadMatches.
				foreach (Partido rt in loadMatches.partidos)
				{
					if (rt.idPartido == 141)
					{
						idPartidoP1 = rt.idPartido.ToString();
					}if (rt.idPartido == 142)
					{
						idPartidoP2 = rt.idPartido.ToString();
					}if(rt.idPartido == 143)
					{
						idPartidoP3 = rt.idPartido.ToString();
					}if(rt.idPartido == 144)
					{
						idPartidoP4 = rt.idPartido.ToString();
					}if(rt.idPartido == 145)
					{
						idPartidoP5 = rt.idPartido.ToString();
					}if(rt.idPartido == 146)
					{
						idPartidoP6 = rt.idPartido.ToString();
					}if(rt.idPartido == 147)
					{
						idPartidoP7 = rt.idPartido.ToString();
					}if (rt.idPartido == 148)
					{
						idPartidoP8 = rt.idPartido.ToString();
					}

				}

				var cliente = new HttpClient();
				// Field names and order match the save request; only the final action key differs.
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idPartidoP1", idPartidoP1),
					new KeyValuePair<string, string>("selectionP1",selectionP1),
					new KeyValuePair<string, string>("idPartidoP2", idPartidoP2),
					new KeyValuePair<string, string>("selectionP2", selectionP2),
					new KeyValuePair<string,string>("idPartidoP3",idPartidoP3),
					new KeyValuePair<string, string>("selectionP3",selectionP3),
					new KeyValuePair<string,string>("idPartidoP4",idPartidoP4),
					new KeyValuePair<string, string>("selectionP4",selectionP4),
					new KeyValuePair<string, string>("idPartidoP5",idPartidoP5),
					new KeyValuePair<string, string>("selectionP5",selectionP5),
					new KeyValuePair<string, string>("idPartidoP6",idPartidoP6),
					new KeyValuePair<string, string>("selectionP6",selectionP6),
					new KeyValuePair<string, string>("idPartidoP7",idPartidoP7),
					new KeyValuePair<string, string>("selectionP7",selectionP7),
					new KeyValuePair<string,string>("idPartidoP8",idPartidoP8),
					new KeyValuePair<string,string>("selectionP8",selectionP8),
					new KeyValuePair<string,string>("numero",numero.ToString()),
					new KeyValuePair<string,string>("idJornada","14"),
					new KeyValuePair<string,string>("updatePoolsMachine","updatePoolsMachine"),
				});

				// Again a fresh HttpClient per call and a plain status body read by blocking on
				// Result.
				HttpResponseMessage message = await cliente.PostAsync(uri, content);
				poolsSave = message.Content.ReadAsStringAsync().Result;
				// Success is still exactly "1"; any other reply alerts the user, and the selection
				// state on the page is left as it was.
				if (!poolsSave.Equals("1"))
				{
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}

					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
				}
			}
			catch
			{
				// Any exception, including a null loadMatches or partidos list, ends here and is
				// shown only on iOS and Android.
				if (Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}

				if (Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}
		}
    }
}
