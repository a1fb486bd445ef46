/*
 * Runs the same fetch-then-save flow as jornada 10 for jornadas 17 and 18, which have fewer
 * matches. Cuartos_0 and Cuartos_1_update fetch the match list for jornada 17 and fill slots P1 to
 * P4 from ids 171 to 174. They then post all eight id/selection pairs, with guardar or actualizar.
 * Semifinales_0 saves jornada 18 with guardar, filling only P1 and P2 from ids 181 and 182.
 * Cuartos_1 loads the user's saved jornada 17 picks into the shared flags, images and selection
 * fields. Every failure is shown with the same alert.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	public partial class PoolsIndividual : ContentPage
	{
		/// <summary>
		/// Saves new picks for jornada 17. The requests have the same shape as in jornada10_0; only
		/// the jornada number and the four match ids differ.
		/// </summary>
		private async Task Cuartos_0()
		{
			try
			{
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				// Requests the jornada 17 match list on clientPools, without a user id or numero.
				FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idJornada", "17"),
					new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
				});
				HttpResponseMessage response = await clientPools.PostAsync(uri, content);
				pools = response.Content.ReadAsStringAsync().Result;

				// Parsing and looping happen in one expression, so a malformed reply or a null
				// partidos list throws straight into the catch. Only ids 171 to 174 are kept: 171
				// goes to idPartidoP1 and 174 to idPartidoP4, and any other id is skipped.
				foreach (Partido partido in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
				{
					if (partido.idPartido == 171)
					{
						idPartidoP1 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 172)
					{
						idPartidoP2 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 173)
					{
						idPartidoP3 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 174)
					{
						idPartidoP4 = partido.idPartido.ToString();
					}
				}

				HttpClient client = new HttpClient();
				Uri saveUri = new Uri(Settings.INDIVIDUAL_QUINIELA);
				// All eight pairs are still sent, although only P1 to P4 are filled here. P5 to P8
				// carry whatever the shared fields hold, or empty values if they were never set,
				// because FormUrlEncodedContent writes null as empty.
				FormUrlEncodedContent saveContent = new FormUrlEncodedContent(new[]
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
					new KeyValuePair<string, string>("idJornada", "17"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("guardar", "guardar")
				});
				HttpResponseMessage saveResponse = await client.PostAsync(saveUri, saveContent);
				// The save succeeds only on a body of exactly "1". Anything else triggers the
				// alert below, which appears only on Android and iOS.
				poolsSave = saveResponse.Content.ReadAsStringAsync().Result;

				if (!poolsSave.Equals("1"))
				{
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
			catch
			{
				// If the match-list request fails, the method stops here before the save request
				// is built, so no save is posted.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}

		/// <summary>
		/// Loads the saved jornada 17 picks. As async void it cannot be awaited, and it catches
		/// every exception itself.
		/// </summary>
		private async void Cuartos_1()
		{
			try
			{
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				// Sends the user id, numero and the cargar key, with the same shape as jornada10_1
				// but with idJornada 17.
				FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", "17"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("cargar", "cargar")
				});
				HttpResponseMessage response = await clientPoolsLoad.PostAsync(uri, content);
				pools = response.Content.ReadAsStringAsync().Result;

				// Maps saved entries for ids 171 to 174 onto slots 1 to 4. For example,
				// {idPartido: 172, valor: "visitante"} sets blVP2, shows Checked.png on
				// visitanteP2 and sets selectionP2 to "visitante". Marks are never cleared,
				// entries for other ids are ignored, and an unknown valor leaves the slot as it
				// was.
				foreach (Quiniela quiniela in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
				{
					if (quiniela.idPartido == 171)
					{
						if (quiniela.valor == "local")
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
					if (quiniela.idPartido == 172)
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
					if (quiniela.idPartido == 173)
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
					if (quiniela.idPartido == 174)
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
				}
			}
			catch
			{
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}

		/// <summary>
		/// Updates existing jornada 17 picks. It fetches the match ids again, then posts with
		/// actualizar and without existe.
		/// </summary>
		private async Task Cuartos_1_update()
		{
			try
			{
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idJornada", "17"),
					new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
				});
				HttpResponseMessage response = await clientPools.PostAsync(uri, content);
				pools = response.Content.ReadAsStringAsync().Result;

				// Refills P1 to P4 from the current reply. A slot whose id is absent from the
				// reply keeps its earlier value.
				foreach (Partido partido in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
				{
					if (partido.idPartido == 171)
					{
						idPartidoP1 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 172)
					{
						idPartidoP2 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 173)
					{
						idPartidoP3 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 174)
					{
						idPartidoP4 = partido.idPartido.ToString();
					}
				}

				HttpClient client = new HttpClient();
				Uri saveUri = new Uri(Settings.INDIVIDUAL_QUINIELA);
				// The selectionP fields are read at this point, so the picks held in them now are
				// what gets sent.
				FormUrlEncodedContent saveContent = new FormUrlEncodedContent(new[]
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
					new KeyValuePair<string, string>("idJornada", "17"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("actualizar", "actualizar")
				});
				HttpResponseMessage saveResponse = await client.PostAsync(saveUri, saveContent);
				poolsSave = saveResponse.Content.ReadAsStringAsync().Result;

				// Uses the same exact-"1" check as the other saves, with the alert limited to
				// Android and iOS.
				if (!poolsSave.Equals("1"))
				{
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
			catch
			{
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}

		/// <summary>
		/// Saves new picks for jornada 18, which has two matches, so only P1 and P2 are filled,
		/// from ids 181 and 182.
		/// </summary>
		private async Task Semifinales_0()
		{
			try
			{
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idJornada", "18"),
					new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
				});
				HttpResponseMessage response = await clientPools.PostAsync(uri, content);
				pools = response.Content.ReadAsStringAsync().Result;

				foreach (Partido partido in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
				{
					// A reply with ids 181 and 182 gives idPartidoP1 "181" and idPartidoP2 "182".
					// If 182 is absent, idPartidoP2 keeps its earlier value, which is "172" if
					// Cuartos_0 filled it earlier on this page.
					if (partido.idPartido == 181)
					{
						idPartidoP1 = partido.idPartido.ToString();
					}
					if (partido.idPartido == 182)
					{
						idPartidoP2 = partido.idPartido.ToString();
					}
				}

				HttpClient client = new HttpClient();
				Uri saveUri = new Uri(Settings.INDIVIDUAL_QUINIELA);
				// P3 to P8 are sent from the shared fields unchanged, so values left by an earlier
				// method on the same page are included in this save.
				FormUrlEncodedContent saveContent = new FormUrlEncodedContent(new[]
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
					new KeyValuePair<string, string>("idJornada", "18"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("guardar", "guardar")
				});
				HttpResponseMessage saveResponse = await client.PostAsync(saveUri, saveContent);
				poolsSave = saveResponse.Content.ReadAsStringAsync().Result;

				// Any reply other than "1" is treated as a failure and is reported only on Android
				// and iOS.
				if (!poolsSave.Equals("1"))
				{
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
			catch
			{
				// Network, parsing and mapping failures all end in this one alert. Nothing is
				// retried, and the shared fields keep any values set before the failure.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}
	}
}
