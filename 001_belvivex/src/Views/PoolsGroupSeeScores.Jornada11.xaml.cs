/*
 * Does for round 11 what the round 10 methods of this page class do. jornada11_1 restores the
 * invited member's picks for ids 111 to 119 into check mark images, flags and selection strings.
 * jornada11_1_loadResult colours the nine rows by result and writes the summary label. Both post a
 * form to Settings.GROUP with the member, creator, room and round "11", and they differ only in
 * the last flag field and the HTTP client used. Failures end in a long alert, not an exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace belvivex.Views
{
	public partial class PoolsGroupSeeScores : ContentPage
	{
		/// <summary>
		/// Picks are only ever added: flags go to true and images to Checked.png, never back.
		/// Calling it again, or after the stored picks change, therefore leaves earlier marks in
		/// place.
		/// </summary>
		private async void jornada11_1()
		{
			try
			{
				// This is the same address used by both round 10 methods and by
				// jornada11_1_loadResult.
				Uri uri = new Uri(Settings.GROUP);
				// Apart from the round number, only the "loadPoolsInvitado" field differs from the
				// form in jornada11_1_loadResult.
				FormUrlEncodedContent content = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", "11"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
				});
				// A non-success status does not throw at this call; its body goes on to the parse.
				HttpResponseMessage response = await clientLoadPoolsExist.PostAsync(uri, content);
				// The body is read and parsed in one step. An empty body yields null, and
				// loadPools.quiniela then throws into the catch.
				LoadPools loadPools = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);
				// Entries are matched by id alone, so their order matters only when an id repeats.
				// The last value then wins in the selection field, while every value seen keeps
				// its flag and image.
				foreach (Quiniela current in loadPools.quiniela)
				{
					// The L suffix makes 111 to 119 long literals. Id 111 maps to row 1, and each
					// later id up to 119 maps to the next row.
					if (current.idPartido == 111L)
					{
						// The comparison is exact and case-sensitive, so "Local" or an empty value
						// leaves the row unchanged.
						if (current.valor == "local")
						{
							blLP1J11 = true;
							localP1J11.Source = "Checked.png";
							selectionP1J11 = "local";
						}
						if (current.valor == "empate")
						{
							blEP1J11 = true;
							empateP1J11.Source = "Checked.png";
							selectionP1J11 = "empate";
						}
						if (current.valor == "visitante")
						{
							blVP1J11 = true;
							visitanteP1J11.Source = "Checked.png";
							selectionP1J11 = "visitante";
						}
					}
					if (current.idPartido == 112L)
					{
						if (current.valor == "local")
						{
							blLP2J11 = true;
							localP2J11.Source = "Checked.png";
							selectionP2J11 = "local";
						}
						if (current.valor == "empate")
						{
							blEP2J11 = true;
							empateP2J11.Source = "Checked.png";
							selectionP2J11 = "empate";
						}
						if (current.valor == "visitante")
						{
							blVP2J11 = true;
							visitanteP2J11.Source = "Checked.png";
							selectionP2J11 = "visitante";
						}
					}
					if (current.idPartido == 113L)
					{
						if (current.valor == "local")
						{
							blLP3J11 = true;
							localP3J11.Source = "Checked.png";
							selectionP3J11 = "local";
						}
						if (current.valor == "empate")
						{
							blEP3J11 = true;
							empateP3J11.Source = "Checked.png";
							selectionP3J11 = "empate";
						}
						if (current.valor == "visitante")
						{
							blVP3J11 = true;
							visitanteP3J11.Source = "Checked.png";
							selectionP3J11 = "visitante";
						}
					}
					if (current.idPartido == 114L)
					{
						if (current.valor == "local")
						{
							blLP4J11 = true;
							localP4J11.Source = "Checked.png";
							selectionP4J11 = "local";
						}
						if (current.valor == "empate")
						{
							blEP4J11 = true;
							empateP4J11.Source = "Checked.png";
							selectionP4J11 = "empate";
						}
						// For example, an entry { idPartido: 114, valor: "visitante" } sets
						// blVP4J11, checks visitanteP4J11 and stores "visitante" in
						// selectionP4J11. The row's other two options stay as they were.
						if (current.valor == "visitante")
						{
							blVP4J11 = true;
							visitanteP4J11.Source = "Checked.png";
							selectionP4J11 = "visitante";
						}
					}
					if (current.idPartido == 115L)
					{
						if (current.valor == "local")
						{
							blLP5J11 = true;
							localP5J11.Source = "Checked.png";
							selectionP5J11 = "local";
						}
						if (current.valor == "empate")
						{
							blEP5J11 = true;
							empateP5J11.Source = "Checked.png";
							selectionP5J11 = "empate";
						}
						if (current.valor == "visitante")
						{
							blVP5J11 = true;
							visitanteP5J11.Source = "Checked.png";
							selectionP5J11 = "visitante";
						}
					}
					if (current.idPartido == 116L)
					{
						if (current.valor == "local")
						{
							blLP6J11 = true;
							localP6J11.Source = "Checked.png";
							selectionP6J11 = "local";
						}
						if (current.valor == "empate")
						{
							blEP6J11 = true;
							empateP6J11.Source = "Checked.png";
							selectionP6J11 = "empate";
						}
						if (current.valor == "visitante")
						{
							blVP6J11 = true;
							visitanteP6J11.Source = "Checked.png";
							selectionP6J11 = "visitante";
						}
					}
					if (current.idPartido == 117L)
					{
						if (current.valor == "local")
						{
							blLP7J11 = true;
							localP7J11.Source = "Checked.png";
							selectionP7J11 = "local";
						}
						if (current.valor == "empate")
						{
							blEP7J11 = true;
							empateP7J11.Source = "Checked.png";
							selectionP7J11 = "empate";
						}
						if (current.valor == "visitante")
						{
							blVP7J11 = true;
							visitanteP7J11.Source = "Checked.png";
							selectionP7J11 = "visitante";
						}
					}
					if (current.idPartido == 118L)
					{
						if (current.valor == "local")
						{
							blLP8J11 = true;
							localP8J11.Source = "Checked.png";
							selectionP8J11 = "local";
						}
						if (current.valor == "empate")
						{
							blEP8J11 = true;
							empateP8J11.Source = "Checked.png";
							selectionP8J11 = "empate";
						}
						if (current.valor == "visitante")
						{
							blVP8J11 = true;
							visitanteP8J11.Source = "Checked.png";
							selectionP8J11 = "visitante";
						}
					}
					// Id 119 is the last one handled; any other id falls through all nine checks.
					if (current.idPartido == 119L)
					{
						if (current.valor == "local")
						{
							blLP9J11 = true;
							localP9J11.Source = "Checked.png";
							selectionP9J11 = "local";
						}
						if (current.valor == "empate")
						{
							blEP9J11 = true;
							empateP9J11.Source = "Checked.png";
							selectionP9J11 = "empate";
						}
						if (current.valor == "visitante")
						{
							blVP9J11 = true;
							visitanteP9J11.Source = "Checked.png";
							selectionP9J11 = "visitante";
						}
					}
				}
			}
			catch
			{
				// Unlike jornada11_1_loadResult, this method shows the alert only on Android and
				// iOS, so other platforms get no message.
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

		/// <summary>
		/// Colours the nine round 11 rows and fills lbResultJ11. It is async void and uses its own
		/// client, clientLoadResult, so it can run alongside jornada11_1. The two write different
		/// properties of the shared image controls.
		/// </summary>
		private async void jornada11_1_loadResult()
		{
			try
			{
				Uri uri = new Uri(Settings.GROUP);
				FormUrlEncodedContent content = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", "11"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
				});
				// The reply is read the same way as in jornada11_1: a non-success status still
				// reaches the parse.
				HttpResponseMessage response = await clientLoadResult.PostAsync(uri, content);
				// Each element of resultado gives a status per match in partido1 to partido9, plus
				// the three summary values.
				LoadResults loadResults = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);
				// Every element rewrites all rows and the summary, so what remains on screen comes
				// from the last element. An empty list leaves the page as it was.
				foreach (Resultado current in loadResults.resultado)
				{
					// Only "acierto", matched exactly, turns the row's two labels and three images
					// green. Any other value turns them red, and a null value throws and ends the
					// loop.
					if (current.partido1.Equals("acierto"))
					{
						lbL1J11.BackgroundColor = Color.Green;
						localP1J11.BackgroundColor = Color.Green;
						empateP1J11.BackgroundColor = Color.Green;
						visitanteP1J11.BackgroundColor = Color.Green;
						lbV1J11.BackgroundColor = Color.Green;
					}
					else
					{
						lbL1J11.BackgroundColor = Color.Red;
						localP1J11.BackgroundColor = Color.Red;
						empateP1J11.BackgroundColor = Color.Red;
						visitanteP1J11.BackgroundColor = Color.Red;
						lbV1J11.BackgroundColor = Color.Red;
					}
					if (current.partido2.Equals("acierto"))
					{
						lbL2J11.BackgroundColor = Color.Green;
						localP2J11.BackgroundColor = Color.Green;
						empateP2J11.BackgroundColor = Color.Green;
						visitanteP2J11.BackgroundColor = Color.Green;
						lbV2J11.BackgroundColor = Color.Green;
					}
					else
					{
						lbL2J11.BackgroundColor = Color.Red;
						localP2J11.BackgroundColor = Color.Red;
						empateP2J11.BackgroundColor = Color.Red;
						visitanteP2J11.BackgroundColor = Color.Red;
						lbV2J11.BackgroundColor = Color.Red;
					}
					if (current.partido3.Equals("acierto"))
					{
						lbL3J11.BackgroundColor = Color.Green;
						localP3J11.BackgroundColor = Color.Green;
						empateP3J11.BackgroundColor = Color.Green;
						visitanteP3J11.BackgroundColor = Color.Green;
						lbV3J11.BackgroundColor = Color.Green;
					}
					else
					{
						lbL3J11.BackgroundColor = Color.Red;
						localP3J11.BackgroundColor = Color.Red;
						empateP3J11.BackgroundColor = Color.Red;
						visitanteP3J11.BackgroundColor = Color.Red;
						lbV3J11.BackgroundColor = Color.Red;
					}
					if (current.partido4.Equals("acierto"))
					{
						lbL4J11.BackgroundColor = Color.Green;
						localP4J11.BackgroundColor = Color.Green;
						empateP4J11.BackgroundColor = Color.Green;
						visitanteP4J11.BackgroundColor = Color.Green;
						lbV4J11.BackgroundColor = Color.Green;
					}
					else
					{
						lbL4J11.BackgroundColor = Color.Red;
						localP4J11.BackgroundColor = Color.Red;
						empateP4J11.BackgroundColor = Color.Red;
						visitanteP4J11.BackgroundColor = Color.Red;
						lbV4J11.BackgroundColor = Color.Red;
					}
					if (current.partido5.Equals("acierto"))
					{
						lbL5J11.BackgroundColor = Color.Green;
						localP5J11.BackgroundColor = Color.Green;
						empateP5J11.BackgroundColor = Color.Green;
						visitanteP5J11.BackgroundColor = Color.Green;
						lbV5J11.BackgroundColor = Color.Green;
					}
					else
					{
						lbL5J11.BackgroundColor = Color.Red;
						localP5J11.BackgroundColor = Color.Red;
						empateP5J11.BackgroundColor = Color.Red;
						visitanteP5J11.BackgroundColor = Color.Red;
						lbV5J11.BackgroundColor = Color.Red;
					}
					if (current.partido6.Equals("acierto"))
					{
						lbL6J11.BackgroundColor = Color.Green;
						localP6J11.BackgroundColor = Color.Green;
						empateP6J11.BackgroundColor = Color.Green;
						visitanteP6J11.BackgroundColor = Color.Green;
						lbV6J11.BackgroundColor = Color.Green;
					}
					else
					{
						lbL6J11.BackgroundColor = Color.Red;
						localP6J11.BackgroundColor = Color.Red;
						empateP6J11.BackgroundColor = Color.Red;
						visitanteP6J11.BackgroundColor = Color.Red;
						lbV6J11.BackgroundColor = Color.Red;
					}
					if (current.partido7.Equals("acierto"))
					{
						lbL7J11.BackgroundColor = Color.Green;
						localP7J11.BackgroundColor = Color.Green;
						empateP7J11.BackgroundColor = Color.Green;
						visitanteP7J11.BackgroundColor = Color.Green;
						lbV7J11.BackgroundColor = Color.Green;
					}
					else
					{
						lbL7J11.BackgroundColor = Color.Red;
						localP7J11.BackgroundColor = Color.Red;
						empateP7J11.BackgroundColor = Color.Red;
						visitanteP7J11.BackgroundColor = Color.Red;
						lbV7J11.BackgroundColor = Color.Red;
					}
					if (current.partido8.Equals("acierto"))
					{
						lbL8J11.BackgroundColor = Color.Green;
						localP8J11.BackgroundColor = Color.Green;
						empateP8J11.BackgroundColor = Color.Green;
						visitanteP8J11.BackgroundColor = Color.Green;
						lbV8J11.BackgroundColor = Color.Green;
					}
					else
					{
						lbL8J11.BackgroundColor = Color.Red;
						localP8J11.BackgroundColor = Color.Red;
						empateP8J11.BackgroundColor = Color.Red;
						visitanteP8J11.BackgroundColor = Color.Red;
						lbV8J11.BackgroundColor = Color.Red;
					}
					if (current.partido9.Equals("acierto"))
					{
						lbL9J11.BackgroundColor = Color.Green;
						localP9J11.BackgroundColor = Color.Green;
						empateP9J11.BackgroundColor = Color.Green;
						visitanteP9J11.BackgroundColor = Color.Green;
						lbV9J11.BackgroundColor = Color.Green;
					}
					else
					{
						lbL9J11.BackgroundColor = Color.Red;
						localP9J11.BackgroundColor = Color.Red;
						empateP9J11.BackgroundColor = Color.Red;
						visitanteP9J11.BackgroundColor = Color.Red;
						lbV9J11.BackgroundColor = Color.Red;
					}
					// string.Concat over a string array means acierto, noacierto and puntos are
					// strings, and a null one contributes nothing. For instance, "7", "2" and "7"
					// produce four lines: "Resultado", " Aciertos: 7", " Fallos: 2", " Puntos: 7".
					lbResultJ11.Text = string.Concat(new string[]
					{
						"Resultado \n Aciertos: ",
						current.acierto,
						"\n Fallos: ",
						current.noacierto,
						"\n Puntos: ",
						current.puntos
					});
				}
			}
			catch
			{
				// The alert is shown on every platform, not just Android and iOS. The error is
				// neither rethrown nor logged.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}
	}
}
