/*
 * Loads a guest's picks and results for jornadas 1 and 2. The form sends idUsuario_invitado
 * instead of email, and the loadPoolsInvitado or loadResultInvitado marker selects the action at
 * Settings.GROUP. Match ids follow jornada times ten plus row: jornada 1 uses 11 to 18 and jornada
 * 2 uses 21 to 28, mapped to rows P1 to P8. These loaders write to the same bl flags, checked
 * images, selectionP strings, ivC indicators and shared clients as the other loaders of
 * PoolsGroupSee, so the one that finishes last sets what the page shows.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PoolsGroupSee : ContentPage
	{
		/// <summary>
		/// Posts idJornada "1" for the guest and maps each returned pick to its row by match id,
		/// from 11 for row 1 to 18 for row 8. Flags and images are only ever set to checked, never
		/// cleared, so repeated or conflicting entries for the same match leave more than one
		/// option checked, and selectionP keeps the last value seen.
		/// </summary>
		private async void jornada1_1()
		{
			try
			{
				var uri = new Uri(Settings.GROUP);
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", "1"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
				});
				var response = await clientLoadPoolsExist.PostAsync(uri, content);
				// A body that is not valid JSON, or a null quiniela list, throws into the catch
				// below.
				var pools = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);

				// Each item is tested against all eight ids in turn; an id outside 11 to 18
				// matches none of them and is ignored.
				foreach (var item in pools.quiniela)
				{
					if (item.idPartido == 11)
					{
						// A switch on a null string matches no case, so a null valor is skipped
						// without throwing, as is any unknown text.
						switch (item.valor)
						{
							case "local":
								blLP1 = true;
								localP1.Source = "Checked.png";
								selectionP1 = "local";
								break;
							case "empate":
								blEP1 = true;
								empateP1.Source = "Checked.png";
								selectionP1 = "empate";
								break;
							case "visitante":
								blVP1 = true;
								visitanteP1.Source = "Checked.png";
								selectionP1 = "visitante";
								break;
						}
					}
					if (item.idPartido == 12)
					{
						switch (item.valor)
						{
							case "local":
								blLP2 = true;
								localP2.Source = "Checked.png";
								selectionP2 = "local";
								break;
							case "empate":
								blEP2 = true;
								empateP2.Source = "Checked.png";
								selectionP2 = "empate";
								break;
							case "visitante":
								blVP2 = true;
								visitanteP2.Source = "Checked.png";
								selectionP2 = "visitante";
								break;
						}
					}
					if (item.idPartido == 13)
					{
						switch (item.valor)
						{
							case "local":
								blLP3 = true;
								localP3.Source = "Checked.png";
								selectionP3 = "local";
								break;
							case "empate":
								blEP3 = true;
								empateP3.Source = "Checked.png";
								selectionP3 = "empate";
								break;
							case "visitante":
								blVP3 = true;
								visitanteP3.Source = "Checked.png";
								selectionP3 = "visitante";
								break;
						}
					}
					if (item.idPartido == 14)
					{
						switch (item.valor)
						{
							case "local":
								blLP4 = true;
								localP4.Source = "Checked.png";
								selectionP4 = "local";
								break;
							case "empate":
								blEP4 = true;
								empateP4.Source = "Checked.png";
								selectionP4 = "empate";
								break;
							case "visitante":
								blVP4 = true;
								visitanteP4.Source = "Checked.png";
								selectionP4 = "visitante";
								break;
						}
					}
					if (item.idPartido == 15)
					{
						switch (item.valor)
						{
							case "local":
								blLP5 = true;
								localP5.Source = "Checked.png";
								selectionP5 = "local";
								break;
							case "empate":
								blEP5 = true;
								empateP5.Source = "Checked.png";
								selectionP5 = "empate";
								break;
							case "visitante":
								blVP5 = true;
								visitanteP5.Source = "Checked.png";
								selectionP5 = "visitante";
								break;
						}
					}
					if (item.idPartido == 16)
					{
						switch (item.valor)
						{
							case "local":
								blLP6 = true;
								localP6.Source = "Checked.png";
								selectionP6 = "local";
								break;
							case "empate":
								blEP6 = true;
								empateP6.Source = "Checked.png";
								selectionP6 = "empate";
								break;
							case "visitante":
								blVP6 = true;
								visitanteP6.Source = "Checked.png";
								selectionP6 = "visitante";
								break;
						}
					}
					if (item.idPartido == 17)
					{
						switch (item.valor)
						{
							case "local":
								blLP7 = true;
								localP7.Source = "Checked.png";
								selectionP7 = "local";
								break;
							case "empate":
								blEP7 = true;
								empateP7.Source = "Checked.png";
								selectionP7 = "empate";
								break;
							case "visitante":
								blVP7 = true;
								visitanteP7.Source = "Checked.png";
								selectionP7 = "visitante";
								break;
						}
					}
					if (item.idPartido == 18)
					{
						switch (item.valor)
						{
							case "local":
								blLP8 = true;
								localP8.Source = "Checked.png";
								selectionP8 = "local";
								break;
							case "empate":
								blEP8 = true;
								empateP8.Source = "Checked.png";
								selectionP8 = "empate";
								break;
							case "visitante":
								blVP8 = true;
								visitanteP8.Source = "Checked.png";
								selectionP8 = "visitante";
								break;
						}
					}
				}
			}
			catch
			{
				// The same alert shows on Android and iOS; on any other platform the failure
				// passes with no message.
				if (Device.OS == TargetPlatform.Android || Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				}
			}
		}

		/// <summary>
		/// Posts idJornada "1" with the loadResultInvitado marker and colours all eight indicators
		/// from partido1 to partido8, then fills lbResult. With several entries in resultado, the
		/// last one wins. Here the catch always shows the alert, with no platform check.
		/// </summary>
		private async void jornada1_1_loadResult()
		{
			try
			{
				var uri = new Uri(Settings.GROUP);
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", "1"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
				});
				var response = await clientLoadResult.PostAsync(uri, content);
				var results = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

				foreach (var result in results.resultado)
				{
					// Only the exact, case-sensitive "acierto" gives green; a null partido value
					// throws, which stops the loop and shows the alert, with earlier indicators
					// already painted.
					ivC1.BackgroundColor = result.partido1.Equals("acierto") ? Color.Green : Color.Red;
					ivC2.BackgroundColor = result.partido2.Equals("acierto") ? Color.Green : Color.Red;
					ivC3.BackgroundColor = result.partido3.Equals("acierto") ? Color.Green : Color.Red;
					ivC4.BackgroundColor = result.partido4.Equals("acierto") ? Color.Green : Color.Red;
					ivC5.BackgroundColor = result.partido5.Equals("acierto") ? Color.Green : Color.Red;
					ivC6.BackgroundColor = result.partido6.Equals("acierto") ? Color.Green : Color.Red;
					ivC7.BackgroundColor = result.partido7.Equals("acierto") ? Color.Green : Color.Red;
					ivC8.BackgroundColor = result.partido8.Equals("acierto") ? Color.Green : Color.Red;
					// With acierto 5, noacierto 3 and puntos 15 the label reads "Resultado \n
					// Aciertos: 5\n Fallos: 3\n Puntos: 15".
					lbResult.Text = "Resultado \n Aciertos: " + result.acierto + "\n Fallos: " + result.noacierto + "\n Puntos: " + result.puntos;
				}
			}
			catch
			{
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}

		/// <summary>
		/// Does the same as jornada1_1 for idJornada "2", mapping match ids 21 to 28 onto rows 1 to
		/// 8. It sets the same shared flags, images and selection strings, so calling both jornada
		/// loaders leaves the options that each of them checked.
		/// </summary>
		private async void jornada2_1()
		{
			try
			{
				var uri = new Uri(Settings.GROUP);
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", "2"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
				});
				var response = await clientLoadPoolsExist.PostAsync(uri, content);
				var pools = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);

				foreach (var item in pools.quiniela)
				{
					// Match 21 feeds row 1; each following id up to 28 feeds the next row in
					// order.
					if (item.idPartido == 21)
					{
						switch (item.valor)
						{
							case "local":
								blLP1 = true;
								localP1.Source = "Checked.png";
								selectionP1 = "local";
								break;
							case "empate":
								blEP1 = true;
								empateP1.Source = "Checked.png";
								selectionP1 = "empate";
								break;
							case "visitante":
								blVP1 = true;
								visitanteP1.Source = "Checked.png";
								selectionP1 = "visitante";
								break;
						}
					}
					if (item.idPartido == 22)
					{
						switch (item.valor)
						{
							case "local":
								blLP2 = true;
								localP2.Source = "Checked.png";
								selectionP2 = "local";
								break;
							case "empate":
								blEP2 = true;
								empateP2.Source = "Checked.png";
								selectionP2 = "empate";
								break;
							case "visitante":
								blVP2 = true;
								visitanteP2.Source = "Checked.png";
								selectionP2 = "visitante";
								break;
						}
					}
					if (item.idPartido == 23)
					{
						switch (item.valor)
						{
							case "local":
								blLP3 = true;
								localP3.Source = "Checked.png";
								selectionP3 = "local";
								break;
							case "empate":
								blEP3 = true;
								empateP3.Source = "Checked.png";
								selectionP3 = "empate";
								break;
							case "visitante":
								blVP3 = true;
								visitanteP3.Source = "Checked.png";
								selectionP3 = "visitante";
								break;
						}
					}
					if (item.idPartido == 24)
					{
						switch (item.valor)
						{
							case "local":
								blLP4 = true;
								localP4.Source = "Checked.png";
								selectionP4 = "local";
								break;
							case "empate":
								blEP4 = true;
								empateP4.Source = "Checked.png";
								selectionP4 = "empate";
								break;
							case "visitante":
								blVP4 = true;
								visitanteP4.Source = "Checked.png";
								selectionP4 = "visitante";
								break;
						}
					}
					if (item.idPartido == 25)
					{
						switch (item.valor)
						{
							case "local":
								blLP5 = true;
								localP5.Source = "Checked.png";
								selectionP5 = "local";
								break;
							case "empate":
								blEP5 = true;
								empateP5.Source = "Checked.png";
								selectionP5 = "empate";
								break;
							case "visitante":
								blVP5 = true;
								visitanteP5.Source = "Checked.png";
								selectionP5 = "visitante";
								break;
						}
					}
					if (item.idPartido == 26)
					{
						switch (item.valor)
						{
							case "local":
								blLP6 = true;
								localP6.Source = "Checked.png";
								selectionP6 = "local";
								break;
							case "empate":
								blEP6 = true;
								empateP6.Source = "Checked.png";
								selectionP6 = "empate";
								break;
							case "visitante":
								blVP6 = true;
								visitanteP6.Source = "Checked.png";
								selectionP6 = "visitante";
								break;
						}
					}
					if (item.idPartido == 27)
					{
						switch (item.valor)
						{
							case "local":
								blLP7 = true;
								localP7.Source = "Checked.png";
								selectionP7 = "local";
								break;
							case "empate":
								blEP7 = true;
								empateP7.Source = "Checked.png";
								selectionP7 = "empate";
								break;
							case "visitante":
								blVP7 = true;
								visitanteP7.Source = "Checked.png";
								selectionP7 = "visitante";
								break;
						}
					}
					if (item.idPartido == 28)
					{
						switch (item.valor)
						{
							case "local":
								blLP8 = true;
								localP8.Source = "Checked.png";
								selectionP8 = "local";
								break;
							case "empate":
								blEP8 = true;
								empateP8.Source = "Checked.png";
								selectionP8 = "empate";
								break;
							case "visitante":
								blVP8 = true;
								visitanteP8.Source = "Checked.png";
								selectionP8 = "visitante";
								break;
						}
					}
				}
			}
			catch
			{
				// On platforms other than Android and iOS nothing is shown and the partly painted
				// rows stay as they are.
				if (Device.OS == TargetPlatform.Android || Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				}
			}
		}
	}
}
