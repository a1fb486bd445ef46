/*
 * Sends and reads one user's public pool picks for rounds 9 and 10 through form-encoded POSTs to
 * the address in Settings.PUBLIC. Every request carries the user id, room and idUsuario_crear,
 * plus idJornada and one flag field that selects the server action. The two save methods first
 * copy fixed match ids from loadMatches.partidos into idPartidoP1..P8, then post them with
 * selectionP1..P8. jornada10_1 fills those same selection fields, flags and images from the
 * server, so its result is what jornada10_0 later sends. jornada9_1_loadResult colours eight
 * indicators and fills a summary label.
 */
using System.Threading.Tasks;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	public partial class PoolsPublic : ContentPage

	{

		//===========================================================================================================
		//Guarda la quiniela actualmente

		private async Task jornada9_1_update()
		{

			// Round 9 uses match ids 91 to 98, mapped in order to slots P1 to P8. A slot whose id
			// is not in the list keeps whatever value it already had.
			foreach (Partido partido in loadMatches.partidos)
			{
				// For example, a match with idPartido 93 only sets idPartidoP3, to the string
				// "93"; the other seven checks fail for it.
				if (partido.idPartido == 91)
				{
					this.idPartidoP1 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 92)
				{
					this.idPartidoP2 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 93)
				{
					this.idPartidoP3 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 94)
				{
					this.idPartidoP4 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 95)
				{
					this.idPartidoP5 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 96)
				{
					this.idPartidoP6 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 97)
				{
					this.idPartidoP7 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 98)
				{
					this.idPartidoP8 = partido.idPartido.ToString();

				}
			}

			try
			{

				// A new client is created for this one request and disposed after the response,
				// unlike the load methods, which use shared client fields.
				var cliente = new HttpClient();
				Uri u = new Uri(Settings.PUBLIC);
				// The form pairs each slot's match id with its selection string. idJornada 9 and
				// the saveUpdatePoolsPublic flag tell the server this is an update of round 9
				// picks.
				FormUrlEncodedContent belvivex = new FormUrlEncodedContent(new[]
				{

							new KeyValuePair<string,string>("idUsuario", "" + id),
							new KeyValuePair<string,string>("idPartidoP1", this.idPartidoP1),
							new KeyValuePair<string,string>("selectionP1", this.selectionP1),
							new KeyValuePair<string,string>("idPartidoP2", this.idPartidoP2),
							new KeyValuePair<string,string>("selectionP2",this.selectionP2),
							new KeyValuePair<string,string>("idPartidoP3", this.idPartidoP3),
							new KeyValuePair<string,string>("selectionP3",this.selectionP3),
							new KeyValuePair<string,string>("idPartidoP4",this.idPartidoP4),
							new KeyValuePair<string,string>("selectionP4",this.selectionP4),
							new KeyValuePair<string,string>("idPartidoP5", this.idPartidoP5),
							new KeyValuePair<string,string>("selectionP5",this.selectionP5),
							new KeyValuePair<string,string>("idPartidoP6", this.idPartidoP6),
							new KeyValuePair<string,string>("selectionP6", this.selectionP6),
							new KeyValuePair<string,string>("idPartidoP7",this.idPartidoP7),
							new KeyValuePair<string,string>("selectionP7",this.selectionP7),
							new KeyValuePair<string,string>("idPartidoP8", this.idPartidoP8),
							new KeyValuePair<string,string>("selectionP8",this.selectionP8),
							new KeyValuePair<string,string>("room", "" + room),
							new KeyValuePair<string,string>("idUsuario_crear", "" + idUsuario_crear),
							new KeyValuePair<string,string>("idJornada", "9"),

							new KeyValuePair<string,string>("saveUpdatePoolsPublic", "saveUpdatePoolsPublic"),


				});



				// The await resumes here once the server replies; reaching the next lines means
				// the request itself did not throw.
				var result = await cliente.PostAsync(u, belvivex);
				cliente.Dispose();

				// The body is read by blocking on Result. The save counts as done only when the
				// body is exactly "1", so "0", an empty body or "1" with trailing whitespace all
				// lead to the alert.
				poolsSave = result.Content.ReadAsStringAsync().Result;
				if (!poolsSave.Equals("1"))
				{
					// The alert is raised only on iOS or Android; on any other platform a failed
					// save shows nothing.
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
				// Any exception in the request, reading or comparison is caught here and shown
				// with the same alert as a rejected save, so callers never see it.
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

		//===========================================================================================================
		// Carga los resultados
		private async void jornada9_1_loadResult()
		{

			// The detail button is shown and the pool picker hidden before the request, so the
			// page switches to result view even if loading then fails.
			btnDetail.IsVisible = true;

			slPools.IsVisible = false;

			try
			{
				Uri u = new Uri(Settings.PUBLIC);

				var dataString = new FormUrlEncodedContent(new[]
				{

						new KeyValuePair<string,string>("idUsuario", "" + id),
						new KeyValuePair<string,string>("idJornada", "9"),
						new KeyValuePair<string,string>("room", "" + room),
						new KeyValuePair<string,string>("idUsuario_crear", "" + idUsuario_crear),
						new KeyValuePair<string,string>("loadResult", "loadResult")


				});

				// clientLoadResult is a shared field and is not disposed here, so it stays usable
				// for later calls.
				var responseLoadResult = await clientLoadResult.PostAsync(u, dataString);


				// The JSON body is turned into LoadResults; a body that does not parse throws and
				// goes to the catch below.
				LoadResults estadisticas = JsonConvert.DeserializeObject<LoadResults>(responseLoadResult.Content.ReadAsStringAsync().Result);
				// Each entry overwrites the same eight indicators and the label, so with several
				// entries the last one decides what is shown; with none, nothing changes.
				foreach (Resultado r in estadisticas.resultado)
				{
					// A match counts as correct only when its status is exactly "acierto" (green);
					// any other string is red. A null status throws on Equals and ends in the
					// catch.
					if (r.partido1.Equals("acierto"))
					{
						ivC1.BackgroundColor = Color.Green;
					}
					else
					{
						ivC1.BackgroundColor = Color.Red;
					}

					if (r.partido2.Equals("acierto"))
					{
						ivC2.BackgroundColor = Color.Green;
					}
					else
					{
						ivC2.BackgroundColor = Color.Red;
					}


					if (r.partido3.Equals("acierto"))
					{
						ivC3.BackgroundColor = Color.Green;
					}
					else
					{
						ivC3.BackgroundColor = Color.Red;
					}

					if (r.partido4.Equals("acierto"))
					{
						ivC4.BackgroundColor = Color.Green;
					}
					else
					{
						ivC4.BackgroundColor = Color.Red;
					}

					if (r.partido5.Equals("acierto"))
					{
						ivC5.BackgroundColor = Color.Green;
					}
					else
					{
						ivC5.BackgroundColor = Color.Red;
					}

					if (r.partido6.Equals("acierto"))
					{
						ivC6.BackgroundColor = Color.Green;
					}
					else
					{
						ivC6.BackgroundColor = Color.Red;
					}

					if (r.partido7.Equals("acierto"))
					{
						ivC7.BackgroundColor = Color.Green;
					}
					else
					{
						ivC7.BackgroundColor = Color.Red;
					}

					if (r.partido8.Equals("acierto"))
					{
						ivC8.BackgroundColor = Color.Green;
					}
					else
					{
						ivC8.BackgroundColor = Color.Red;
					}

					// With acierto 5, noacierto 3 and puntos 5 the label shows "Resultado", then
					// "Aciertos: 5", "Fallos: 3" and "Puntos: 5" on separate lines.
					this.lbResult.Text = "Resultado \n Aciertos: "
						+ r.acierto + "\n Fallos: " + r.noacierto + "\n Puntos: " + r.puntos;


				}


			}
			catch
			{
				// Unlike the other catches, this alert is raised with no platform check.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
			}
				
		}

		//===========================================================================================================
		//Carga las quinielas
		private async void jornada10_1()
        {
			try
			{
				var u = new Uri(Settings.PUBLIC);

				var dataString = new FormUrlEncodedContent(new[]
				{

						new KeyValuePair<string,string>("idUsuario", "" + id),
						new KeyValuePair<string,string>("idJornada", "10"),
						new KeyValuePair<string,string>("room", "" + room),
						new KeyValuePair<string,string>("idUsuario_crear", "" + idUsuario_crear),


						new KeyValuePair<string,string>("loadPools", "loadPools"),



				});

				// clientLoadPoolsExist is a shared field reused across calls; the loadPools flag
				// asks the server for the saved picks of round 10.
				var responseLoadPool = await clientLoadPoolsExist.PostAsync(u, dataString);


				// The body becomes LoadPools, whose quiniela list holds one entry per saved pick
				// with a match id and a value.
				LoadPools loadQuiniela = JsonConvert.DeserializeObject<LoadPools>(responseLoadPool.Content.ReadAsStringAsync().Result);

				// Only ids 101 to 108 are matched; entries for other matches are ignored.
				foreach (Quiniela quiniela in loadQuiniela.quiniela)
				{


					// For example, idPartido 101 with valor "empate" sets blEP1, puts Checked.png
					// on empateP1 and sets selectionP1 to "empate".
					if (quiniela.idPartido == 101)
					{
						// Only "local", "empate" and "visitante" are handled; any other value
						// leaves the slot alone. Flags and images are only set, never cleared, so
						// picks shown earlier on the page stay marked.
						if (quiniela.valor == "local")
						{
							this.blLP1 = true;
							this.localP1.Source = "Checked.png";
							this.selectionP1 = "local";
						}

						if (quiniela.valor == "empate")
						{
							this.blEP1 = true;
							this.empateP1.Source = "Checked.png";
							this.selectionP1 = "empate";
						}

						if (quiniela.valor == "visitante")
						{
							this.blVP1 = true;
							this.visitanteP1.Source = "Checked.png";
							this.selectionP1 = "visitante";
						}
					}

					if (quiniela.idPartido == 102)
					{
						if (quiniela.valor == "local")
						{
							this.blLP2 = true;
							this.localP2.Source = "Checked.png";
							this.selectionP2 = "local";
						}

						if (quiniela.valor == "empate")
						{
							this.blEP2 = true;
							this.empateP2.Source = "Checked.png";
							this.selectionP2 = "empate";
						}

						if (quiniela.valor == "visitante")
						{
							this.blVP2 = true;
							this.visitanteP2.Source = "Checked.png";
							this.selectionP2 = "visitante";
						}
					}

					if (quiniela.idPartido == 103)
					{
						if (quiniela.valor == "local")
						{
							this.blLP3 = true;
							this.localP3.Source = "Checked.png";
							this.selectionP3 = "local";
						}

						if (quiniela.valor == "empate")
						{
							this.blEP3 = true;
							this.empateP3.Source = "Checked.png";
							this.selectionP3 = "empate";
						}

						if (quiniela.valor == "visitante")
						{
							this.blVP3 = true;
							this.visitanteP3.Source = "Checked.png";
							this.selectionP3 = "visitante";
						}
					}

					if (quiniela.idPartido == 104)
					{
						if (quiniela.valor == "local")
						{
							this.blLP4 = true;
							this.localP4.Source = "Checked.png";
							this.selectionP4 = "local";
						}

						if (quiniela.valor == "empate")
						{
							this.blEP4 = true;
							this.empateP4.Source = "Checked.png";
							this.selectionP4 = "empate";
						}

						if (quiniela.valor == "visitante")
						{
							this.blVP4 = true;
							this.visitanteP4.Source = "Checked.png";
							this.selectionP4 = "visitante";
						}
					}

					if (quiniela.idPartido == 105)
					{
						if (quiniela.valor == "local")
						{
							this.blLP5 = true;
							this.localP5.Source = "Checked.png";
							this.selectionP5 = "local";
						}

						if (quiniela.valor == "empate")
						{
							this.blEP5 = true;
							this.empateP5.Source = "Checked.png";
							this.selectionP5 = "empate";
						}

						if (quiniela.valor == "visitante")
						{
							this.blVP5 = true;
							this.visitanteP5.Source = "Checked.png";
							this.selectionP5 = "visitante";
						}
					}

					if (quiniela.idPartido == 106)
					{
						if (quiniela.valor == "local")
						{
							this.blLP6 = true;
							this.localP6.Source = "Checked.png";
							this.selectionP6 = "local";
						}

						if (quiniela.valor == "empate")
						{
							this.blEP6 = true;
							this.empateP6.Source = "Checked.png";
							this.selectionP6 = "empate";
						}

						if (quiniela.valor == "visitante")
						{
							this.blVP6 = true;
							this.visitanteP6.Source = "Checked.png";
							this.selectionP6 = "visitante";
						}
					}

					if (quiniela.idPartido == 107)
					{
						if (quiniela.valor == "local")
						{
							this.blLP7 = true;
							this.localP7.Source = "Checked.png";
							this.selectionP7 = "local";
						}

						if (quiniela.valor == "empate")
						{
							this.blEP7 = true;
							this.empateP7.Source = "Checked.png";
							this.selectionP7 = "empate";
						}

						if (quiniela.valor == "visitante")
						{
							this.blVP7 = true;
							this.visitanteP7.Source = "Checked.png";
							this.selectionP7 = "visitante";
						}
					}

					if (quiniela.idPartido == 108)
					{
						if (quiniela.valor == "local")
						{
							this.blLP8 = true;
							this.localP8.Source = "Checked.png";
							this.selectionP8 = "local";
						}

						if (quiniela.valor == "empate")
						{
							this.blEP8 = true;
							this.empateP8.Source = "Checked.png";
							this.selectionP8 = "empate";
						}

						if (quiniela.valor == "visitante")
						{
							this.blVP8 = true;
							this.visitanteP8.Source = "Checked.png";
							this.selectionP8 = "visitante";
						}

					}

				}
			}
			catch
			{
				// Failure to reach the server or parse its reply shows the alert on iOS or Android
				// and leaves the picks already set.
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

		//===========================================================================================================
		//Guarda la quiniela actualmente

		private async Task jornada10_0()
        {

			// Round 10 uses match ids 101 to 108, mapped in order to slots P1 to P8; a missing id
			// leaves its slot unchanged.
			foreach (Partido partido in loadMatches.partidos)
			{
				if (partido.idPartido == 101)
				{
					this.idPartidoP1 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 102)
				{
					this.idPartidoP2 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 103)
				{
					this.idPartidoP3 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 104)
				{
					this.idPartidoP4 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 105)
				{
					this.idPartidoP5 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 106)
				{
					this.idPartidoP6 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 107)
				{
					this.idPartidoP7 = partido.idPartido.ToString();

				}

				if (partido.idPartido == 108)
				{
					this.idPartidoP8 = partido.idPartido.ToString();

				}
			}

			try
			{
				
			// As in the round 9 save, one client is made per request and disposed after the reply.
			var cliente = new HttpClient();
			Uri u = new Uri(Settings.PUBLIC);
			// The fields match the round 9 save except for idJornada 10 and the savePoolsPublic
			// flag, which selects the server's save action rather than its update action.
			FormUrlEncodedContent belvivex = new FormUrlEncodedContent(new[]
			{

						new KeyValuePair<string,string>("idUsuario", "" + id),
						new KeyValuePair<string,string>("idPartidoP1", this.idPartidoP1),
						new KeyValuePair<string,string>("selectionP1", this.selectionP1),
						new KeyValuePair<string,string>("idPartidoP2", this.idPartidoP2),
						new KeyValuePair<string,string>("selectionP2",this.selectionP2),
						new KeyValuePair<string,string>("idPartidoP3", this.idPartidoP3),
						new KeyValuePair<string,string>("selectionP3",this.selectionP3),
						new KeyValuePair<string,string>("idPartidoP4",this.idPartidoP4),
						new KeyValuePair<string,string>("selectionP4",this.selectionP4),
						new KeyValuePair<string,string>("idPartidoP5", this.idPartidoP5),
						new KeyValuePair<string,string>("selectionP5",this.selectionP5),
						new KeyValuePair<string,string>("idPartidoP6", this.idPartidoP6),
						new KeyValuePair<string,string>("selectionP6", this.selectionP6),
						new KeyValuePair<string,string>("idPartidoP7",this.idPartidoP7),
						new KeyValuePair<string,string>("selectionP7",this.selectionP7),
						new KeyValuePair<string,string>("idPartidoP8", this.idPartidoP8),
						new KeyValuePair<string,string>("selectionP8",this.selectionP8),
						new KeyValuePair<string,string>("room", "" + room),
						new KeyValuePair<string,string>("idUsuario_crear", "" + idUsuario_crear),
						new KeyValuePair<string,string>("idJornada", "10"),

						new KeyValuePair<string,string>("savePoolsPublic", "savePoolsPublic"),


			});
			   

	
				var result = await cliente.PostAsync(u, belvivex);
				cliente.Dispose();

				// Success again requires the body to be exactly "1"; anything else raises the
				// alert on iOS or Android.
				poolsSave = result.Content.ReadAsStringAsync().Result;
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
				// Exceptions from the request, body reading or comparison are caught and shown as
				// the same alert.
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
