/*
 * Handles matchday 12 of the pools page by posting form requests to uri to save or update the
 * user's eight picks, reload stored picks into the page, and show graded results. Matches 121
 * through 128 map in order onto slots P1 to P8, so idPartidoPn, selectionPn, the blLPn/blEPn/blVPn
 * flags and the localPn/empatePn/visitantePn images all share one slot numbering. Every request
 * carries idUsuario, numero, idJornada "12" and one action key (savePools, updatePoolsMachine,
 * loadPools or loadResultPoolsMachine) that picks the server operation. The load method writes the
 * selectionPn fields that the save and update methods later send, and all four methods turn a
 * failure into the same LongAlert message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Plugin.Connectivity;
using Newtonsoft.Json;
using belvivex.Controllers;
using belvivex.Models;

namespace belvivex.Views
{
	public partial class PoolsMachine : ContentPage
	{
		/// <summary>
		/// Posts the current picks with the savePools action. It needs loadMatches.partidos to be
		/// filled and selectionP1 to selectionP8 to hold the user's choices; a null partidos list
		/// throws inside the try and ends in the alert.
		/// </summary>
		async System.Threading.Tasks.Task jornada12_0()
		{
			try
			{
				// Copies each match id of this matchday into its slot, e.g. a match with idPartido
				// 125 sets idPartidoP5 to "125". A slot whose match is missing from the list keeps
				// whatever value the field already had, since nothing here clears it.
				foreach (Models.Partido partido in loadMatches.partidos)
				{
					if (partido.idPartido == 121){idPartidoP1 = partido.idPartido.ToString();}
					if (partido.idPartido == 122) { idPartidoP2 = partido.idPartido.ToString(); }
					if (partido.idPartido == 123) { idPartidoP3 = partido.idPartido.ToString(); }
					if (partido.idPartido == 124) { idPartidoP4 = partido.idPartido.ToString(); }
					if (partido.idPartido == 125) { idPartidoP5 = partido.idPartido.ToString(); }
					if (partido.idPartido == 126) { idPartidoP6 = partido.idPartido.ToString(); }
					if (partido.idPartido == 127) { idPartidoP7 = partido.idPartido.ToString(); }
					if (partido.idPartido == 128) { idPartidoP8 = partido.idPartido.ToString(); }
				}

				// A new client for each call; the using block below disposes it once the reply
				// body has been read.
				var httpDelete = new HttpClient();
				// Field names pair each slot's match id with its pick, so the server receives
				// idPartidoP1 next to selectionP1 and so on; the final key only tells the server
				// which action to run.
				var valuesSavePools = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario",id.ToString()),
					new KeyValuePair<string, string>("idPartidoP1",idPartidoP1),	new KeyValuePair<string, string>("selectionP1",selectionP1),
					new KeyValuePair<string, string>("idPartidoP2",idPartidoP2),	new KeyValuePair<string, string>("selectionP2",selectionP2),
					new KeyValuePair<string, string>("idPartidoP3",idPartidoP3),	new KeyValuePair<string, string>("selectionP3",selectionP3),
					new KeyValuePair<string, string>("idPartidoP4",idPartidoP4),	new KeyValuePair<string, string>("selectionP4",selectionP4),
					new KeyValuePair<string, string>("idPartidoP5",idPartidoP5),	new KeyValuePair<string, string>("selectionP5",selectionP5),
					new KeyValuePair<string, string>("idPartidoP6",idPartidoP6),	new KeyValuePair<string, string>("selectionP6",selectionP6),
					new KeyValuePair<string, string>("idPartidoP7",idPartidoP7),	new KeyValuePair<string, string>("selectionP7",selectionP7),
					new KeyValuePair<string, string>("idPartidoP8",idPartidoP8),	new KeyValuePair<string, string>("selectionP8",selectionP8),
					new KeyValuePair<string, string>("numero",numero.ToString()),
					new KeyValuePair<string, string>("idJornada","12"),
					new KeyValuePair<string, string>("savePools","savePools")
				});

				using (httpDelete)
				{
					// Awaits the POST, then reads the body as text into the shared poolsSave field
					// that the check below inspects.
					var result = await httpDelete.PostAsync(uri, valuesSavePools);
					poolsSave = result.Content.ReadAsStringAsync().Result;
				}
				// Success means a body of exactly "1"; any other text, even "1" followed by
				// whitespace, counts as a failure and raises the alert.
				if (!poolsSave.Equals("1"))
				{
					// The message is raised only on iOS and Android; on any other platform a
					// rejected save shows nothing.
					if (Device.OS == TargetPlatform.iOS) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde"); }
					if (Device.OS == TargetPlatform.Android) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde"); }
				}
				}
			catch
			{
				// Network errors, a null partidos list or a failed read all land here and show the
				// same message; the exception itself is discarded.
				if (Device.OS == TargetPlatform.iOS) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde"); }
				if (Device.OS == TargetPlatform.Android) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde"); }
			}
		}

		/// <summary>
		/// Reloads the user's stored picks for matchday 12 and marks them on screen. Being async
		/// void it cannot be awaited, so the selectionPn fields may still be unset when the call
		/// returns; its exceptions are handled inside.
		/// </summary>
		async void jornada12_1()
		{
			try
			{
				var values = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario",id.ToString()),new KeyValuePair<string, string>("idJornada","12"),new KeyValuePair<string, string>("numero",numero.ToString()), new KeyValuePair<string, string>("loadPools","loadPools")
				});

				// Uses the shared clientPoolsLoad field instead of a per-call client and keeps the
				// raw reply in the pools field.
				var result = await clientPoolsLoad.PostAsync(uri, values);
				pools = result.Content.ReadAsStringAsync().Result;
				LoadPools poolsQuiniela = JsonConvert.DeserializeObject<LoadPools>(pools);

				// Each stored pick is matched to its slot by match id, and a value of "local",
				// "empate" or "visitante" sets that option's flag, checks its image and records it
				// as the slot's selection. Any other value, or an id outside 121 to 128, changes
				// nothing, and options the reply does not name are not cleared by this method.
				foreach(Quiniela quiniela in poolsQuiniela.quiniela)
				{
					if (quiniela.idPartido == 121) { 
						if(quiniela.valor == "local")
						{
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}
					}

					if (quiniela.idPartido == 122)
					{
						if (quiniela.valor == "local")
						{
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}
					}

					if (quiniela.idPartido == 123)
					{
						if (quiniela.valor == "local")
						{
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}
					}

					if (quiniela.idPartido == 124)
					{
						if (quiniela.valor == "local")
						{
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP4 = true;
							visitanteP4.Source = "Checked.png";
							selectionP4 = "visitante";
						}
					}

					if (quiniela.idPartido == 125)
					{
						if (quiniela.valor == "local")
						{
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}

					if (quiniela.idPartido == 126)
					{
						if (quiniela.valor == "local")
						{
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}

					if (quiniela.idPartido == 127)
					{
						if (quiniela.valor == "local")
						{
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}

					if (quiniela.idPartido == 128)
					{
						if (quiniela.valor == "local")
						{
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (quiniela.valor == "visitante")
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
				// Reached when the request fails or the reply is not LoadPools JSON with a
				// non-null quiniela list.
				if (Device.OS == TargetPlatform.iOS) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde"); }
				if (Device.OS == TargetPlatform.Android) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde"); }
			}
		}

		/// <summary>
		/// Builds the same request as jornada12_0, with the same match mapping and fields; only the
		/// action key differs, being updatePoolsMachine so the server runs its update action.
		/// </summary>
		async System.Threading.Tasks.Task jornada12_1_update()
		{
			try
			{
				foreach (Models.Partido partido in loadMatches.partidos)
				{
					if (partido.idPartido == 121) { idPartidoP1 = partido.idPartido.ToString(); }
					if (partido.idPartido == 122) { idPartidoP2 = partido.idPartido.ToString(); }
					if (partido.idPartido == 123) { idPartidoP3 = partido.idPartido.ToString(); }
					if (partido.idPartido == 124) { idPartidoP4 = partido.idPartido.ToString(); }
					if (partido.idPartido == 125) { idPartidoP5 = partido.idPartido.ToString(); }
					if (partido.idPartido == 126) { idPartidoP6 = partido.idPartido.ToString(); }
					if (partido.idPartido == 127) { idPartidoP7 = partido.idPartido.ToString(); }
					if (partido.idPartido == 128) { idPartidoP8 = partido.idPartido.ToString(); }

				}
				var httpDelete = new HttpClient();
				var valuesSavePools = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario",id.ToString()),
					new KeyValuePair<string, string>("idPartidoP1",idPartidoP1),	new KeyValuePair<string, string>("selectionP1",selectionP1),
					new KeyValuePair<string, string>("idPartidoP2",idPartidoP2),	new KeyValuePair<string, string>("selectionP2",selectionP2),
					new KeyValuePair<string, string>("idPartidoP3",idPartidoP3),	new KeyValuePair<string, string>("selectionP3",selectionP3),
					new KeyValuePair<string, string>("idPartidoP4",idPartidoP4),	new KeyValuePair<string, string>("selectionP4",selectionP4),
					new KeyValuePair<string, string>("idPartidoP5",idPartidoP5),	new KeyValuePair<string, string>("selectionP5",selectionP5),
					new KeyValuePair<string, string>("idPartidoP6",idPartidoP6),	new KeyValuePair<string, string>("selectionP6",selectionP6),
					new KeyValuePair<string, string>("idPartidoP7",idPartidoP7),	new KeyValuePair<string, string>("selectionP7",selectionP7),
					new KeyValuePair<string, string>("idPartidoP8",idPartidoP8),	new KeyValuePair<string, string>("selectionP8",selectionP8),
					new KeyValuePair<string, string>("numero",numero.ToString()),
					new KeyValuePair<string, string>("idJornada","12"),
					new KeyValuePair<string, string>("updatePoolsMachine","updatePoolsMachine")
				});

				using (httpDelete)
				{
					var result = await httpDelete.PostAsync(uri, valuesSavePools);
					poolsSave = result.Content.ReadAsStringAsync().Result;
				}
				// Same success rule as the save: only a body of exactly "1" avoids the alert.
				if (!poolsSave.Equals("1"))
				{
					if (Device.OS == TargetPlatform.iOS) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde"); }
					if (Device.OS == TargetPlatform.Android) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde"); }
				}
			}
			catch
			{
				if (Device.OS == TargetPlatform.iOS) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde"); }
				if (Device.OS == TargetPlatform.Android) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde"); }
			}
		}

		/// <summary>
		/// Shows the graded outcome for matchday 12. The detail button is shown and the picks panel
		/// hidden before the request, so that swap stays in effect even if the request then fails.
		/// </summary>
		async void jornada12_1_loadResult()
		{
			try
			{
				btnDetail.IsVisible = true;
				slPools.IsVisible = false;

				var values = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario",id.ToString()),new KeyValuePair<string, string>("idJornada","12"),new KeyValuePair<string, string>("numero",numero.ToString()), new KeyValuePair<string, string>("loadResultPoolsMachine","loadResultPoolsMachine")
				});
				var result = await clientPoolsResult.PostAsync(uri, values);
				string pools = result.Content.ReadAsStringAsync().Result;
				LoadResultPoolsMachines pointResult = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(pools);

				// Each result row repaints all eight markers and the summary label, so with
				// several rows the last one decides what is shown; with no rows, markers and label
				// keep their earlier state.
				foreach (ResultPoolsMachine point in pointResult.result)
				{
					// Anything but the exact text "acierto" paints red, and a null partido value
					// throws and ends in the alert.
					if (point.partido1.Equals("acierto")) { ivC1.BackgroundColor = Color.Green; }
					else {ivC1.BackgroundColor = Color.Red;}
					if (point.partido2.Equals("acierto")) { ivC2.BackgroundColor = Color.Green; }
					else {ivC2.BackgroundColor = Color.Red;}
					if (point.partido3.Equals("acierto")) { ivC3.BackgroundColor = Color.Green; }
					else {ivC3.BackgroundColor = Color.Red;}
					if (point.partido4.Equals("acierto")) { ivC4.BackgroundColor = Color.Green; }
					else {ivC4.BackgroundColor = Color.Red;}
					if (point.partido5.Equals("acierto")) { ivC5.BackgroundColor = Color.Green; }
					else {ivC5.BackgroundColor = Color.Red;}
					if (point.partido6.Equals("acierto")) { ivC6.BackgroundColor = Color.Green; }
					else {ivC6.BackgroundColor = Color.Red;}
					if (point.partido7.Equals("acierto")) { ivC7.BackgroundColor = Color.Green; }
					else {ivC7.BackgroundColor = Color.Red;}
					if (point.partido8.Equals("acierto")) { ivC8.BackgroundColor = Color.Green; }
					else {ivC8.BackgroundColor = Color.Red;}
					// For acierto 6 and noacierto 2 the label reads "Resultado", then "Aciertos:
					// 6", "Fallos: 2" and the coins line, each after a line break.
					lbResult.Text = "Resultado \n Aciertos: "+point.acierto+"\n Fallos: "+point.noacierto+"\n Coins: "+point.coins;
				}
			}
			catch
			{
				if (Device.OS == TargetPlatform.iOS) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde"); }
				if (Device.OS == TargetPlatform.Android) { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde"); }
			}
		}
	}
}
