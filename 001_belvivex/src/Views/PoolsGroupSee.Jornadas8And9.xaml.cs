/*
 * Restores a guest's saved picks and shows graded results for rounds 8 and 9 of the pool screen.
 * SendResults calls jornadaN_1 when the existence reply is exactly 1, and calls
 * jornadaN_1_loadResult once that round's result time has passed. Each of the four methods posts a
 * form to Settings.GROUP with the invited user, the creator, the room and a fixed round number.
 * Each then deserialises the JSON reply and writes into the page's shared row controls and
 * selection fields. The methods are async void, so SendResults does not wait for them, and each
 * one handles its own failures in a catch that raises an alert through IMessage.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using belvivex.Models;

using belvivex.Controllers;

using Rg.Plugins.Popup.Extensions;
using Newtonsoft.Json;

using System.Net.Http;

using FFImageLoading.Forms;

using Xamarin.Forms.Internals;
using Plugin.Share;
using Plugin.Share.Abstractions;


namespace belvivex.Views
{
	public partial class PoolsGroupSee : ContentPage
	{

		/// <summary>
		/// Used by both pick loaders, jornada8_1 and jornada9_1. It lives for the page instance, so
		/// the two loaders send over the same client.
		/// </summary>
		HttpClient clientLoadPoolsExist = new HttpClient();

		/// <summary>
		/// Used by both result loaders. It is kept separate from clientLoadPoolsExist, so a pick
		/// request and a result request can run on different clients while SendResults fires both
		/// in the same pass.
		/// </summary>
		HttpClient clientLoadResult = new HttpClient();


		/// <summary>
		/// Marks the invited user's saved round 8 picks on the eight rows. It sets each row's flag,
		/// checked image and selection string, which later pick handling on the page can read.
		/// </summary>
		async void jornada8_1()
		{

			try
			{


				var uri = new Uri(Settings.GROUP);

				// Same fields as the existence request in SendResults, except that idJornada is
				// fixed to "8" and the action field is loadPoolsInvitado.
				var values = new[]
				{
						new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
						new KeyValuePair<string, string>("idJornada", "8"),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
						new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
					};




				var content = new FormUrlEncodedContent(values);


				// The await lets SendResults carry on with its result check and spinner shutdown
				// before this reply arrives.
				HttpResponseMessage response = await clientLoadPoolsExist.PostAsync(uri, content);

				// Only a null response is skipped. The body is parsed whatever the status code, so
				// an error body that is not LoadPools JSON ends in the catch.
				if (response != null)
				{

					string json = response.Content.ReadAsStringAsync().Result;
					LoadPools jsonLp = JsonConvert.DeserializeObject<LoadPools>(json);

					// A missing quiniela list throws here and goes to the catch. An empty list
					// leaves every row unchanged.
					foreach (Quiniela q in jsonLp.quiniela)
					{



						// Round 8 match ids map to rows as 8*10+row, so 81 is row 1 and 88 is row
						// 8. Each record is tested against all eight ids, and any id outside 81 to
						// 88 is ignored.
						if (q.idPartido == 81)
						{

							// Values other than local, empate and visitante change nothing. Flags
							// are only ever set to true here, so if two records share an id, both
							// buttons show as checked and the later record's value wins in
							// selectionP1.
							if (q.valor == "local")
							{
								blLP1 = true;
								localP1.Source = "Checked.png";
								selectionP1 = "local";
							}
							if (q.valor == "empate")
							{
								blEP1 = true;
								empateP1.Source = "Checked.png";
								selectionP1 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP1 = true;
								visitanteP1.Source = "Checked.png";
								selectionP1 = "visitante";
							}
						}


						if (q.idPartido == 82)
						{

							if (q.valor == "local")
							{
								blLP2 = true;
								localP2.Source = "Checked.png";
								selectionP2 = "local";
							}
							if (q.valor == "empate")
							{
								blEP2 = true;
								empateP2.Source = "Checked.png";
								selectionP2 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP2 = true;
								visitanteP2.Source = "Checked.png";
								selectionP2 = "visitante";
							}

						}


						if (q.idPartido == 83)
						{

							if (q.valor == "local")
							{
								blLP3 = true;
								localP3.Source = "Checked.png";
								selectionP3 = "local";
							}
							if (q.valor == "empate")
							{
								blEP3 = true;
								empateP3.Source = "Checked.png";
								selectionP3 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP3 = true;
								visitanteP3.Source = "Checked.png";
								selectionP3 = "visitante";
							}

						}


						if (q.idPartido == 84)
						{

							if (q.valor == "local")
							{
								blLP4 = true;
								localP4.Source = "Checked.png";
								selectionP4 = "local";
							}
							if (q.valor == "empate")
							{
								blEP4 = true;
								empateP4.Source = "Checked.png";
								selectionP4 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP4 = true;
								visitanteP4.Source = "Checked.png";
								selectionP4 = "visitante";
							}

						}


						if (q.idPartido == 85)
						{

							if (q.valor == "local")
							{
								blLP5 = true;
								localP5.Source = "Checked.png";
								selectionP5 = "local";
							}
							if (q.valor == "empate")
							{
								blEP5 = true;
								empateP5.Source = "Checked.png";
								selectionP5 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP5 = true;
								visitanteP5.Source = "Checked.png";
								selectionP5 = "visitante";
							}

						}




						if (q.idPartido == 86)
						{

							if (q.valor == "local")
							{
								blLP6 = true;
								localP6.Source = "Checked.png";
								selectionP6 = "local";
							}
							if (q.valor == "empate")
							{
								blEP6 = true;
								empateP6.Source = "Checked.png";
								selectionP6 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP6 = true;
								visitanteP6.Source = "Checked.png";
								selectionP6 = "visitante";
							}

						}




						if (q.idPartido == 87)
						{

							if (q.valor == "local")
							{
								blLP7 = true;
								localP7.Source = "Checked.png";
								selectionP7 = "local";
							}
							if (q.valor == "empate")
							{
								blEP7 = true;
								empateP7.Source = "Checked.png";
								selectionP7 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP7 = true;
								visitanteP7.Source = "Checked.png";
								selectionP7 = "visitante";
							}

						}




						if (q.idPartido == 88)
						{

							if (q.valor == "local")
							{
								blLP8 = true;
								localP8.Source = "Checked.png";
								selectionP8 = "local";
							}
							if (q.valor == "empate")
							{
								blEP8 = true;
								empateP8.Source = "Checked.png";
								selectionP8 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP8 = true;
								visitanteP8.Source = "Checked.png";
								selectionP8 = "visitante";
							}

						}




					}


				}


			}
			catch
			{
				// This catch raises the alert only when the platform is Android or iOS. On any
				// other platform the failure passes silently.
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
		/// Colours each row's result marker and writes the score summary for round 8. SendResults
		/// calls it after setting lbResult to Settings.rFechaJ8, and because this method awaits
		/// first, its text replaces that value.
		/// </summary>
		async void jornada8_1_loadResult()
		{

			try
			{


				var uri = new Uri(Settings.GROUP);

				// Differs from the pick request only in its action field, loadResultInvitado.
				var values = new[]
				{
						new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
						new KeyValuePair<string, string>("idJornada", "8"),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
						new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
					};




				var content = new FormUrlEncodedContent(values);


				HttpResponseMessage response = await clientLoadResult.PostAsync(uri, content);

				if (response != null)
				{

					string json = response.Content.ReadAsStringAsync().Result;
					LoadResults jsonLr = JsonConvert.DeserializeObject<LoadResults>(json);

					// If there are several Resultado entries, each one repaints all eight markers
					// and the label, so the last entry decides what is shown. An empty list leaves
					// the earlier Settings text in place.
					foreach (Resultado r in jsonLr.resultado)
					{

						//partido 1
						if (r.partido1.Equals("acierto"))
						{

							// Only the exact, case-sensitive string "acierto" turns a marker
							// green. Every other value, including an empty string, turns it red,
							// and a null partido field throws and goes to the catch. All eight
							// markers are painted even when the round shows fewer rows.
							ivC1.BackgroundColor = Color.Green;

						}
						else
						{
							ivC1.BackgroundColor = Color.Red;
						}


						//partido 2
						if (r.partido2.Equals("acierto"))
						{

							ivC2.BackgroundColor = Color.Green;

						}
						else
						{
							ivC2.BackgroundColor = Color.Red;
						}

						//partido 3
						if (r.partido3.Equals("acierto"))
						{

							ivC3.BackgroundColor = Color.Green;

						}
						else
						{
							ivC3.BackgroundColor = Color.Red;
						}


						//partido 4
						if (r.partido4.Equals("acierto"))
						{

							ivC4.BackgroundColor = Color.Green;

						}
						else
						{
							ivC4.BackgroundColor = Color.Red;
						}


						//partido 5
						if (r.partido5.Equals("acierto"))
						{

							ivC5.BackgroundColor = Color.Green;

						}
						else
						{
							ivC5.BackgroundColor = Color.Red;
						}


						//partido 6
						if (r.partido6.Equals("acierto"))
						{

							ivC6.BackgroundColor = Color.Green;

						}
						else
						{
							ivC6.BackgroundColor = Color.Red;
						}


						//partido 7
						if (r.partido7.Equals("acierto"))
						{

							ivC7.BackgroundColor = Color.Green;

						}
						else
						{
							ivC7.BackgroundColor = Color.Red;
						}


						//partido 8
						if (r.partido8.Equals("acierto"))
						{

							ivC8.BackgroundColor = Color.Green;

						}
						else
						{
							ivC8.BackgroundColor = Color.Red;
						}


						// Example: acierto 5, noacierto 3 and puntos 5 produce three lines under
						// "Resultado" reading Aciertos: 5, Fallos: 3 and Puntos: 5.
						lbResult.Text = "Resultado \n Aciertos: " + r.acierto + "\n Fallos: " + r.noacierto + "\n Puntos: " + r.puntos;

					}


				}


			}
			catch
			{
				// Unlike the pick loaders, this catch raises the alert on every platform.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}




		}





		/// <summary>
		/// Round 9 version of jornada8_1. It writes to the same row flags, images and selection
		/// fields, so only the round that SendResults chose should run it.
		/// </summary>
		async void jornada9_1()
		{

			try
			{


				var uri = new Uri(Settings.GROUP);

				// idJornada is fixed to "9". Everything else matches the round 8 pick request.
				var values = new[]
				{
						new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
						new KeyValuePair<string, string>("idJornada", "9"),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
						new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
					};




				var content = new FormUrlEncodedContent(values);


				HttpResponseMessage response = await clientLoadPoolsExist.PostAsync(uri, content);

				if (response != null)
				{

					string json = response.Content.ReadAsStringAsync().Result;
					LoadPools jsonLp = JsonConvert.DeserializeObject<LoadPools>(json);

					foreach (Quiniela q in jsonLp.quiniela)
					{


						// Round 9 ids run from 91 to 98, following the same 9*10+row rule. For
						// example, id 95 marks row 5.
						if (q.idPartido == 91)
						{

							if (q.valor == "local")
							{
								blLP1 = true;
								localP1.Source = "Checked.png";
								selectionP1 = "local";
							}
							if (q.valor == "empate")
							{
								blEP1 = true;
								empateP1.Source = "Checked.png";
								selectionP1 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP1 = true;
								visitanteP1.Source = "Checked.png";
								selectionP1 = "visitante";
							}
						}


						if (q.idPartido == 92)
						{

							if (q.valor == "local")
							{
								blLP2 = true;
								localP2.Source = "Checked.png";
								selectionP2 = "local";
							}
							if (q.valor == "empate")
							{
								blEP2 = true;
								empateP2.Source = "Checked.png";
								selectionP2 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP2 = true;
								visitanteP2.Source = "Checked.png";
								selectionP2 = "visitante";
							}

						}


						if (q.idPartido == 93)
						{

							if (q.valor == "local")
							{
								blLP3 = true;
								localP3.Source = "Checked.png";
								selectionP3 = "local";
							}
							if (q.valor == "empate")
							{
								blEP3 = true;
								empateP3.Source = "Checked.png";
								selectionP3 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP3 = true;
								visitanteP3.Source = "Checked.png";
								selectionP3 = "visitante";
							}

						}


						if (q.idPartido == 94)
						{

							if (q.valor == "local")
							{
								blLP4 = true;
								localP4.Source = "Checked.png";
								selectionP4 = "local";
							}
							if (q.valor == "empate")
							{
								blEP4 = true;
								empateP4.Source = "Checked.png";
								selectionP4 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP4 = true;
								visitanteP4.Source = "Checked.png";
								selectionP4 = "visitante";
							}

						}


						if (q.idPartido == 95)
						{

							if (q.valor == "local")
							{
								blLP5 = true;
								localP5.Source = "Checked.png";
								selectionP5 = "local";
							}
							if (q.valor == "empate")
							{
								blEP5 = true;
								empateP5.Source = "Checked.png";
								selectionP5 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP5 = true;
								visitanteP5.Source = "Checked.png";
								selectionP5 = "visitante";
							}

						}




						if (q.idPartido == 96)
						{

							if (q.valor == "local")
							{
								blLP6 = true;
								localP6.Source = "Checked.png";
								selectionP6 = "local";
							}
							if (q.valor == "empate")
							{
								blEP6 = true;
								empateP6.Source = "Checked.png";
								selectionP6 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP6 = true;
								visitanteP6.Source = "Checked.png";
								selectionP6 = "visitante";
							}

						}




						if (q.idPartido == 97)
						{

							if (q.valor == "local")
							{
								blLP7 = true;
								localP7.Source = "Checked.png";
								selectionP7 = "local";
							}
							if (q.valor == "empate")
							{
								blEP7 = true;
								empateP7.Source = "Checked.png";
								selectionP7 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP7 = true;
								visitanteP7.Source = "Checked.png";
								selectionP7 = "visitante";
							}

						}




						if (q.idPartido == 98)
						{

							if (q.valor == "local")
							{
								blLP8 = true;
								localP8.Source = "Checked.png";
								selectionP8 = "local";
							}
							if (q.valor == "empate")
							{
								blEP8 = true;
								empateP8.Source = "Checked.png";
								selectionP8 = "empate";
							}

							if (q.valor == "visitante")
							{
								blVP8 = true;
								visitanteP8.Source = "Checked.png";
								selectionP8 = "visitante";
							}

						}




					}


				}


			}
			catch
			{
				// As in jornada8_1, the alert is limited to Android and iOS.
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
		/// Round 9 version of jornada8_1_loadResult, run by SendResults once d9R has passed.
		/// </summary>
		async void jornada9_1_loadResult()
		{

			try
			{


				var uri = new Uri(Settings.GROUP);

				var values = new[]
				{
						new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
						new KeyValuePair<string, string>("idJornada", "9"),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
						new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
					};




				var content = new FormUrlEncodedContent(values);


				HttpResponseMessage response = await clientLoadResult.PostAsync(uri, content);

				if (response != null)
				{

					string json = response.Content.ReadAsStringAsync().Result;
					LoadResults jsonLr = JsonConvert.DeserializeObject<LoadResults>(json);

					// The same grading rules apply: only "acierto" is green, and the last
					// Resultado entry decides the final colours and text.
					foreach (Resultado r in jsonLr.resultado)
					{

						//partido 1
						if (r.partido1.Equals("acierto"))
						{

							ivC1.BackgroundColor = Color.Green;

						}
						else
						{
							ivC1.BackgroundColor = Color.Red;
						}


						//partido 2
						if (r.partido2.Equals("acierto"))
						{

							ivC2.BackgroundColor = Color.Green;

						}
						else
						{
							ivC2.BackgroundColor = Color.Red;
						}

						//partido 3
						if (r.partido3.Equals("acierto"))
						{

							ivC3.BackgroundColor = Color.Green;

						}
						else
						{
							ivC3.BackgroundColor = Color.Red;
						}


						//partido 4
						if (r.partido4.Equals("acierto"))
						{

							ivC4.BackgroundColor = Color.Green;

						}
						else
						{
							ivC4.BackgroundColor = Color.Red;
						}


						//partido 5
						if (r.partido5.Equals("acierto"))
						{

							ivC5.BackgroundColor = Color.Green;

						}
						else
						{
							ivC5.BackgroundColor = Color.Red;
						}


						//partido 6
						if (r.partido6.Equals("acierto"))
						{

							ivC6.BackgroundColor = Color.Green;

						}
						else
						{
							ivC6.BackgroundColor = Color.Red;
						}


						//partido 7
						if (r.partido7.Equals("acierto"))
						{

							ivC7.BackgroundColor = Color.Green;

						}
						else
						{
							ivC7.BackgroundColor = Color.Red;
						}


						//partido 8
						if (r.partido8.Equals("acierto"))
						{

							ivC8.BackgroundColor = Color.Green;

						}
						else
						{
							ivC8.BackgroundColor = Color.Red;
						}


						// Replaces Settings.rFechaJ9, which SendResults had placed in lbResult,
						// with this round's hits, misses and points.
						lbResult.Text = "Resultado \n Aciertos: " + r.acierto + "\n Fallos: " + r.noacierto + "\n Puntos: " + r.puntos;

					}


				}


			}
			catch
			{
				// Any failure in the request, parsing or painting lands here. Markers that were
				// already painted keep their colours.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}




		}









	}



}
