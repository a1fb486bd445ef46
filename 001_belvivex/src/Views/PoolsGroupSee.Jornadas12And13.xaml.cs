/*
 * Loads an invited user's saved picks and scored results for jornadas 12 and 13 of a pool room,
 * and paints them onto the page's eight match rows. Each method posts the same form fields to the
 * Settings.GROUP address: invited user, jornada number, room, creating user and an operation key.
 * It then reads the reply body as JSON and walks the returned list. The pick loaders set the
 * shared per-row flags, selection strings and Checked.png images, while the result loader colors
 * the ivC row markers and fills lbResult. Any exception, whether from the network or from parsing,
 * is caught inside the method and shown as a toast, because async void methods give the caller
 * nothing to await or catch.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using System.Collections.Generic;
using belvivex.Models;
using belvivex.Controllers;
using Newtonsoft.Json;

namespace belvivex.Views
{
	public partial class PoolsGroupSee : ContentPage
	{

		/// <summary>
		/// Restores the picks already stored for jornada 12. A reply entry whose idPartido is 121
		/// through 128 marks row P1 through P8 in order, so 123 lands on row P3. The method only
		/// ever sets flags to true and images to Checked.png and never clears them, so anything
		/// marked before the call stays marked.
		/// </summary>
		async void jornada12_1()
		{
			try
			{
				// A malformed Settings.GROUP throws here, and the exception ends up in the catch
				// below.
				Uri URIGrupo = new Uri(Settings.GROUP);
				// Ids are sent as text via ToString. Apart from idJornada, the fixed
				// loadPoolsInvitado pair is the only field that differs from the result request,
				// which sends loadResultInvitado instead.
				var contenidoGrupo = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", "12"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
				});
				// The HTTP status is not checked, so an error reply goes on to parsing and
				// normally fails there, landing in the catch.
				var resultadoLoadPoolsInvitado = await clientLoadPoolsExist.PostAsync(URIGrupo, contenidoGrupo);

				// .Result blocks on reading a body whose response has already arrived. If the body
				// is not a LoadPools JSON object, deserialization either throws or yields null,
				// and in both cases the catch handles it.
				var resL = JsonConvert.DeserializeObject<LoadPools>(resultadoLoadPoolsInvitado.Content.ReadAsStringAsync().Result);

				// An empty quiniela list changes nothing, and entries whose idPartido falls
				// outside 121 to 128 are ignored. If the same match appears twice, both flags and
				// both images are set, and the selection string keeps whichever value came last.
				foreach (var respuestas in resL.quiniela)
				{
					if (respuestas.idPartido == 121)
					{

						// The three value checks are independent ifs rather than else-if. Any
						// other value, including null, leaves the row untouched, and because
						// string == compares content, a null value does not throw here.
						if (respuestas.valor == "local")
						{
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}

					}

					// Same pattern for the second match of the jornada, feeding row P2 and
					// selectionP2.
					if (respuestas.idPartido == 122)
					{
						if (respuestas.valor == "local")
						{
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}

					}

					if (respuestas.idPartido == 123)
					{
						if (respuestas.valor == "local")
						{
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}

					}

					if (respuestas.idPartido == 124)
					{
						if (respuestas.valor == "local")
						{
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP4 = true;
							visitanteP4.Source = "Checked.png";
							selectionP4 = "visitante";
						}

					}

					if (respuestas.idPartido == 125)
					{
						if (respuestas.valor == "local")
						{
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}

					}

					if (respuestas.idPartido == 126)
					{
						if (respuestas.valor == "local")
						{
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}

					}

					if (respuestas.idPartido == 127)
					{
						if (respuestas.valor == "local")
						{
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}

					}

					// This is the last row, so ids above 128 fall through every branch.
					if (respuestas.idPartido == 128)
					{
						if (respuestas.valor == "local")
						{
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (respuestas.valor == "visitante")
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
				// The platform is checked before each toast and both branches show the same
				// message. On any other platform the failure is swallowed with no message.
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
		/// Shows how the jornada 12 picks scored. Each of the eight ivC markers turns green when
		/// its partidoN field equals acierto and red otherwise, and then lbResult shows the totals.
		/// </summary>
		async void jornada12_1_loadResult()
		{
			try
			{
				Uri URIGrupo = new Uri(Settings.GROUP);
				var contenidoGrupo = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", "12"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
				});

				// This request uses clientLoadResult rather than the pick loaders' client, but
				// sends to the same address with the same fields except the loadResultInvitado
				// key.
				var result = await clientLoadResult.PostAsync(URIGrupo, contenidoGrupo);

				// As in the pick loaders, a body that is not a LoadResults object throws here or
				// on the foreach and is handled by the catch.
				var resR = JsonConvert.DeserializeObject<LoadResults>(result.Content.ReadAsStringAsync().Result);

				// Each entry rewrites all eight markers and the label, so with several entries the
				// last one wins. With no entries, the markers and the label keep whatever they
				// showed before.
				foreach (var respuestasR in resR.resultado)
				{
					//Aciertoas y Fallos de Partido 1 ***************************************
					if (respuestasR.partido1.Equals("acierto"))
					{
						ivC1.BackgroundColor = Color.Green;
					}
					else
					{
						// Anything but acierto, such as a blank string, paints red. A null partido
						// field instead throws from Equals and jumps to the catch, leaving the
						// rows already processed colored.
						ivC1.BackgroundColor = Color.Red;
					}


					//Aciertoas y Fallos de Partido 2 ***************************************
					if (respuestasR.partido2.Equals("acierto"))
					{
						ivC2.BackgroundColor = Color.Green;
					}
					else
					{
						ivC2.BackgroundColor = Color.Red;
					}

					//Aciertoas y Fallos de Partido 3 ***************************************
					if (respuestasR.partido3.Equals("acierto"))
					{
						ivC3.BackgroundColor = Color.Green;
					}
					else
					{
						ivC3.BackgroundColor = Color.Red;
					}

					//Aciertoas y Fallos de Partido 4 ***************************************
					if (respuestasR.partido4.Equals("acierto"))
					{
						ivC4.BackgroundColor = Color.Green;
					}
					else
					{
						ivC4.BackgroundColor = Color.Red;
					}

					//Aciertoas y Fallos de Partido 5 ***************************************
					if (respuestasR.partido5.Equals("acierto"))
					{
						ivC5.BackgroundColor = Color.Green;
					}
					else
					{
						ivC5.BackgroundColor = Color.Red;
					}

					//Aciertoas y Fallos de Partido 6 ***************************************
					if (respuestasR.partido6.Equals("acierto"))
					{
						ivC6.BackgroundColor = Color.Green;
					}
					else
					{
						ivC6.BackgroundColor = Color.Red;
					}

					//Aciertoas y Fallos de Partido 7 ***************************************
					if (respuestasR.partido7.Equals("acierto"))
					{
						ivC7.BackgroundColor = Color.Green;
					}
					else
					{
						ivC7.BackgroundColor = Color.Red;
					}

					//Aciertoas y Fallos de Partido 8 ***************************************
					if (respuestasR.partido8.Equals("acierto"))
					{
						ivC8.BackgroundColor = Color.Green;
					}
					else
					{
						ivC8.BackgroundColor = Color.Red;
					}

					// The counters are concatenated exactly as the server sent them. For example,
					// acierto 5, noacierto 3 and puntos 5 give the heading followed by three
					// lines: Aciertos: 5, Fallos: 3 and Puntos: 5.
					lbResult.Text = "Resultado \n Aciertos: " + respuestasR.acierto + "\n Fallos: " + respuestasR.noacierto + "\n Puntos: " + respuestasR.puntos;

				}
			}
			catch
			{
				// Unlike the pick loaders, this catch shows the toast without checking the
				// platform.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}

		}

		/// <summary>
		/// Jornada 13 counterpart of jornada12_1: it sends idJornada 13, and ids 131 through 138
		/// map to rows P1 through P8. It writes the same flags, selection strings and images as
		/// jornada12_1, so running both on one page would merge their marks.
		/// </summary>
		async void jornada13_1()
		{
			try
			{
				Uri URIGrupo = new Uri(Settings.GROUP);
				var contenidoGrupo = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", "13"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
				});
				var resultadoLoadPoolsInvitado = await clientLoadPoolsExist.PostAsync(URIGrupo, contenidoGrupo);

				var resL = JsonConvert.DeserializeObject<LoadPools>(resultadoLoadPoolsInvitado.Content.ReadAsStringAsync().Result);

				// As in jornada12_1, an empty list leaves the page as it was, and unknown ids or
				// values are skipped.
				foreach (var respuestas in resL.quiniela)
				{
					// Id 131 is the first match of jornada 13 and feeds row P1, the same controls
					// that id 121 uses.
					if (respuestas.idPartido == 131)
					{
						if (respuestas.valor == "local")
						{
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}
					}

					if (respuestas.idPartido == 132)
					{
						if (respuestas.valor == "local")
						{
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}
					}

					if (respuestas.idPartido == 133)
					{
						if (respuestas.valor == "local")
						{
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}
					}

					if (respuestas.idPartido == 134)
					{
						if (respuestas.valor == "local")
						{
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP4 = true;
							visitanteP4.Source = "Checked.png";
							selectionP4 = "visitante";
						}
					}

					if (respuestas.idPartido == 135)
					{
						if (respuestas.valor == "local")
						{
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}

					if (respuestas.idPartido == 136)
					{
						if (respuestas.valor == "local")
						{
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}

					if (respuestas.idPartido == 137)
					{
						if (respuestas.valor == "local")
						{
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (respuestas.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}

					if (respuestas.idPartido == 138)
					{
						if (respuestas.valor == "local")
						{
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (respuestas.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (respuestas.valor == "visitante")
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
				// Same platform-gated toast as in jornada12_1, so other platforms get no message.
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
	}
}
