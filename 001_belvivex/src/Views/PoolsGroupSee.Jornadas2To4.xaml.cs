/*
 * Fetches a guest's saved picks and graded results for rounds two to four of a group pool and
 * shows them on the PoolsGroupSee page. Each method posts the same four form fields to
 * Settings.GROUP with its round number hard-coded, adds a final key that selects the request kind,
 * and deserializes the JSON reply with Newtonsoft.Json. Pick loaders use clientLoadPoolsExist and
 * mark the chosen option per match by setting the page's flags, images and selection strings.
 * Result loaders use clientLoadResult, colour eight indicators green or red and write a score
 * summary into lbResult. Every method catches its own exceptions and shows a toast through the
 * IMessage dependency service.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using belvivex.Controllers;
using System.Net.Http;
using belvivex.Models;
using Newtonsoft.Json;

namespace belvivex.Views
{
    public partial class PoolsGroupSee : ContentPage
	{
		/// <summary>
		/// Shows round 2's graded outcome for the guest. Because the method is async void, a caller
		/// can't await it or see its exceptions, and it may finish after other loaders started at
		/// the same time; any failure ends in the catch below.
		/// </summary>
		private async void jornada2_1_loadResult()
		{
			// Everything in the method, including the request, the parse and the UI updates, sits
			// inside the try, so no exception escapes the async void method.
			try
			{
				var uri = new Uri(Settings.GROUP);
				// The last pair has the same string as key and value and tells the request kind
				// apart from the pick loaders, which send loadPoolsInvitado. idJornada is
				// hard-coded to 2, and the other three values come from page fields set outside
				// these methods.
				var values = new[]{
						new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
						new KeyValuePair<string, string>("idJornada", "2"),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string,string>("idUsuario_crear", idUsuario_crear.ToString()),
						new KeyValuePair<string,string>("loadResultInvitado", "loadResultInvitado"),
				};
				// The pairs are sent as an application/x-www-form-urlencoded body.
				HttpContent content = new FormUrlEncodedContent(values);
				HttpResponseMessage response = null;
				// The status code is not checked, so an error response's body is parsed like any
				// other.
				response = await clientLoadResult.PostAsync(uri, content);
				// The reply must be JSON with a resultado list. A body that doesn't parse, or a
				// missing list, throws and is reported by the catch.
				var resultado = JsonConvert.DeserializeObject<LoadResults>
					(response.Content.ReadAsStringAsync().Result);
				// Each entry overwrites the same eight indicators and the label, so with several
				// entries only the last one stays on screen; with an empty list nothing on the
				// page changes.
				foreach (Resultado result in resultado.resultado)
				{
					// Only the exact, case-sensitive string "acierto" turns an indicator green,
					// and every other value turns it red. A null partidoN throws on Equals, the
					// catch shows the toast, and indicators already coloured keep their colour.
					if (result.partido1.Equals("acierto"))
					{
						ivC1.BackgroundColor = Color.Green;
					}
					else
					{
						ivC1.BackgroundColor = Color.Red;
					}
					if (result.partido2.Equals("acierto"))
					{
						ivC2.BackgroundColor = Color.Green;
					}
					else
					{
						ivC2.BackgroundColor = Color.Red;
					}
					if (result.partido3.Equals("acierto"))
					{
						ivC3.BackgroundColor = Color.Green;
					}
					else
					{
						ivC3.BackgroundColor = Color.Red;
					}
					if (result.partido4.Equals("acierto"))
					{
						ivC4.BackgroundColor = Color.Green;
					}
					else
					{
						ivC4.BackgroundColor = Color.Red;
					}
					if (result.partido5.Equals("acierto"))
					{
						ivC5.BackgroundColor = Color.Green;
					}
					else
					{
						ivC5.BackgroundColor = Color.Red;
					}
					if (result.partido6.Equals("acierto"))
					{
						ivC6.BackgroundColor = Color.Green;
					}
					else
					{
						ivC6.BackgroundColor = Color.Red;
					}
					if (result.partido7.Equals("acierto"))
					{
						ivC7.BackgroundColor = Color.Green;
					}
					else
					{
						ivC7.BackgroundColor = Color.Red;
					}
					if (result.partido8.Equals("acierto"))
					{
						ivC8.BackgroundColor = Color.Green;
					}
					else
					{
						ivC8.BackgroundColor = Color.Red;
					}
					// With acierto 5, noacierto 3 and puntos 10, the label reads "Resultado", then
					// " Aciertos: 5", " Fallos: 3" and " Puntos: 10" on separate lines.
					lbResult.Text = "Resultado \n Aciertos: " + result.acierto + "\n Fallos: " + result.noacierto + "\n Puntos: " + result.puntos;
				}
			}
			catch (Exception)
			{
				// The toast goes through whatever IMessage implementation DependencyService
				// resolves for the running platform.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}
		/// <summary>
		/// Restores the guest's saved picks for round 3 so that the page shows them as already
		/// selected. It posts with loadPoolsInvitado and updates the per-match flags, images and
		/// selection strings that the rest of the page reads.
		/// </summary>
		private async void jornada3_1()
		{
			try
			{
				var uri = new Uri(Settings.GROUP);
				var values = new[]{
						new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
						new KeyValuePair<string, string>("idJornada", "3"),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string,string>("idUsuario_crear", idUsuario_crear.ToString()),
						new KeyValuePair<string,string>("loadPoolsInvitado", "loadPoolsInvitado"),
				};
				HttpContent content = new FormUrlEncodedContent(values);
				HttpResponseMessage response = null;
				// The pick loaders use clientLoadPoolsExist, while the result loaders use
				// clientLoadResult.
				response = await clientLoadPoolsExist.PostAsync(uri, content);
				var quiniela = JsonConvert.DeserializeObject<LoadPools>
					(response.Content.ReadAsStringAsync().Result);
				// The reply must hold a quiniela list. Entries are independent, so their order
				// doesn't matter, and entries with an idPartido not listed below are ignored.
				foreach (Quiniela result in quiniela.quiniela)
				{
					// Match ids follow round times ten plus position: round 3, first match gives
					// 31, which fills slot P1; 38 fills slot P8.
					if (result.idPartido == 31)
					{
						// Flags are only ever set to true here and never cleared, and valor is
						// compared exactly, so any other text, including null, leaves the slot
						// untouched.
						if (result.valor == "local") { blLP1 = true; localP1.Source = "Checked.png"; selectionP1 = "local"; }
						if (result.valor == "empate") { blEP1 = true; empateP1.Source = "Checked.png"; selectionP1 = "empate"; }
						if (result.valor == "visitante") { blVP1 = true; visitanteP1.Source = "Checked.png"; selectionP1 = "visitante"; }
					}
					if (result.idPartido == 32)
					{
						if (result.valor == "local") { blLP2 = true; localP2.Source = "Checked.png"; selectionP2 = "local"; }
						if (result.valor == "empate") { blEP2 = true; empateP2.Source = "Checked.png"; selectionP2 = "empate"; }
						if (result.valor == "visitante") { blVP2 = true; visitanteP2.Source = "Checked.png"; selectionP2 = "visitante"; }
					}
					if (result.idPartido == 33)
					{
						if (result.valor == "local") { blLP3 = true; localP3.Source = "Checked.png"; selectionP3 = "local"; }
						if (result.valor == "empate") { blEP3 = true; empateP3.Source = "Checked.png"; selectionP3 = "empate"; }
						if (result.valor == "visitante") { blVP3 = true; visitanteP3.Source = "Checked.png"; selectionP3 = "visitante"; }
					}
					if (result.idPartido == 34)
					{
						if (result.valor == "local") { blLP4 = true; localP4.Source = "Checked.png"; selectionP4 = "local"; }
						if (result.valor == "empate") { blEP4 = true; empateP4.Source = "Checked.png"; selectionP4 = "empate"; }
						if (result.valor == "visitante") { blVP4 = true; visitanteP4.Source = "Checked.png"; selectionP4 = "visitante"; }
					}
					if (result.idPartido == 35)
					{
						if (result.valor == "local") { blLP5 = true; localP5.Source = "Checked.png"; selectionP5 = "local"; }
						if (result.valor == "empate") { blEP5 = true; empateP5.Source = "Checked.png"; selectionP5 = "empate"; }
						if (result.valor == "visitante") { blVP5 = true; visitanteP5.Source = "Checked.png"; selectionP5 = "visitante"; }
					}
					if (result.idPartido == 36)
					{
						if (result.valor == "local") { blLP6 = true; localP6.Source = "Checked.png"; selectionP6 = "local"; }
						if (result.valor == "empate") { blEP6 = true; empateP6.Source = "Checked.png"; selectionP6 = "empate"; }
						if (result.valor == "visitante") { blVP6 = true; visitanteP6.Source = "Checked.png"; selectionP6 = "visitante"; }
					}
					if (result.idPartido == 37)
					{
						if (result.valor == "local") { blLP7 = true; localP7.Source = "Checked.png"; selectionP7 = "local"; }
						if (result.valor == "empate") { blEP7 = true; empateP7.Source = "Checked.png"; selectionP7 = "empate"; }
						if (result.valor == "visitante") { blVP7 = true; visitanteP7.Source = "Checked.png"; selectionP7 = "visitante"; }
					}
					if (result.idPartido == 38)
					{
						if (result.valor == "local") { blLP8 = true; localP8.Source = "Checked.png"; selectionP8 = "local"; }
						if (result.valor == "empate") { blEP8 = true; empateP8.Source = "Checked.png"; selectionP8 = "empate"; }
						if (result.valor == "visitante") { blVP8 = true; visitanteP8.Source = "Checked.png"; selectionP8 = "visitante"; }
					}
				}
			}
			catch (Exception)
			{
				// The toast is shown only on Android and iOS; on any other platform the failure
				// passes silently.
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
		/// Same request and colouring as the round 2 result loader, with idJornada set to 3.
		/// </summary>
		private async void jornada3_1_loadResult()
		{
			try
			{
				var uri = new Uri(Settings.GROUP);
				var values = new[]{
						new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
						new KeyValuePair<string, string>("idJornada", "3"),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string,string>("idUsuario_crear", idUsuario_crear.ToString()),
						new KeyValuePair<string,string>("loadResultInvitado", "loadResultInvitado"),
				};
				HttpContent content = new FormUrlEncodedContent(values);
				HttpResponseMessage response = null;
				response = await clientLoadResult.PostAsync(uri, content);
				var resultado = JsonConvert.DeserializeObject<LoadResults>
					(response.Content.ReadAsStringAsync().Result);
				foreach (Resultado result in resultado.resultado)
				{
					if (result.partido1.Equals("acierto"))
					{
						ivC1.BackgroundColor = Color.Green;
					}
					else
					{
						ivC1.BackgroundColor = Color.Red;
					}
					if (result.partido2.Equals("acierto"))
					{
						ivC2.BackgroundColor = Color.Green;
					}
					else
					{
						ivC2.BackgroundColor = Color.Red;
					}
					if (result.partido3.Equals("acierto"))
					{
						ivC3.BackgroundColor = Color.Green;
					}
					else
					{
						ivC3.BackgroundColor = Color.Red;
					}
					if (result.partido4.Equals("acierto"))
					{
						ivC4.BackgroundColor = Color.Green;
					}
					else
					{
						ivC4.BackgroundColor = Color.Red;
					}
					if (result.partido5.Equals("acierto"))
					{
						ivC5.BackgroundColor = Color.Green;
					}
					else
					{
						ivC5.BackgroundColor = Color.Red;
					}
					if (result.partido6.Equals("acierto"))
					{
						ivC6.BackgroundColor = Color.Green;
					}
					else
					{
						ivC6.BackgroundColor = Color.Red;
					}
					if (result.partido7.Equals("acierto"))
					{
						ivC7.BackgroundColor = Color.Green;
					}
					else
					{
						ivC7.BackgroundColor = Color.Red;
					}
					if (result.partido8.Equals("acierto"))
					{
						ivC8.BackgroundColor = Color.Green;
					}
					else
					{
						ivC8.BackgroundColor = Color.Red;
					}
					lbResult.Text = "Resultado \n Aciertos: " + result.acierto + "\n Fallos: " + result.noacierto + "\n Puntos: " + result.puntos;
				}
			}
			catch (Exception)
			{
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}
		/// <summary>
		/// Restores saved picks for round 4 with the same slot mapping as round 3.
		/// </summary>
		private async void jornada4_1()
		{
			try
			{
				var uri = new Uri(Settings.GROUP);
				var values = new[]{
						new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
						new KeyValuePair<string, string>("idJornada", "4"),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string,string>("idUsuario_crear", idUsuario_crear.ToString()),
						new KeyValuePair<string,string>("loadPoolsInvitado", "loadPoolsInvitado"),
				};
				HttpContent content = new FormUrlEncodedContent(values);
				HttpResponseMessage response = null;
				response = await clientLoadPoolsExist.PostAsync(uri, content);
				var quiniela = JsonConvert.DeserializeObject<LoadPools>
					(response.Content.ReadAsStringAsync().Result);
				foreach (Quiniela result in quiniela.quiniela)
				{
					// Round 4 uses ids 41 to 48 for slots P1 to P8.
					if (result.idPartido == 41)
					{
						if (result.valor == "local") { blLP1 = true; localP1.Source = "Checked.png"; selectionP1 = "local"; }
						if (result.valor == "empate") { blEP1 = true; empateP1.Source = "Checked.png"; selectionP1 = "empate"; }
						if (result.valor == "visitante") { blVP1 = true; visitanteP1.Source = "Checked.png"; selectionP1 = "visitante"; }
					}
					if (result.idPartido == 42)
					{
						if (result.valor == "local") { blLP2 = true; localP2.Source = "Checked.png"; selectionP2 = "local"; }
						if (result.valor == "empate") { blEP2 = true; empateP2.Source = "Checked.png"; selectionP2 = "empate"; }
						if (result.valor == "visitante") { blVP2 = true; visitanteP2.Source = "Checked.png"; selectionP2 = "visitante"; }
					}
					if (result.idPartido == 43)
					{
						if (result.valor == "local") { blLP3 = true; localP3.Source = "Checked.png"; selectionP3 = "local"; }
						if (result.valor == "empate") { blEP3 = true; empateP3.Source = "Checked.png"; selectionP3 = "empate"; }
						if (result.valor == "visitante") { blVP3 = true; visitanteP3.Source = "Checked.png"; selectionP3 = "visitante"; }
					}
					if (result.idPartido == 44)
					{
						if (result.valor == "local") { blLP4 = true; localP4.Source = "Checked.png"; selectionP4 = "local"; }
						if (result.valor == "empate") { blEP4 = true; empateP4.Source = "Checked.png"; selectionP4 = "empate"; }
						if (result.valor == "visitante") { blVP4 = true; visitanteP4.Source = "Checked.png"; selectionP4 = "visitante"; }
					}
					if (result.idPartido == 45)
					{
						if (result.valor == "local") { blLP5 = true; localP5.Source = "Checked.png"; selectionP5 = "local"; }
						if (result.valor == "empate") { blEP5 = true; empateP5.Source = "Checked.png"; selectionP5 = "empate"; }
						if (result.valor == "visitante") { blVP5 = true; visitanteP5.Source = "Checked.png"; selectionP5 = "visitante"; }
					}
					if (result.idPartido == 46)
					{
						if (result.valor == "local") { blLP6 = true; localP6.Source = "Checked.png"; selectionP6 = "local"; }
						if (result.valor == "empate") { blEP6 = true; empateP6.Source = "Checked.png"; selectionP6 = "empate"; }
						if (result.valor == "visitante") { blVP6 = true; visitanteP6.Source = "Checked.png"; selectionP6 = "visitante"; }
					}
					if (result.idPartido == 47)
					{
						if (result.valor == "local") { blLP7 = true; localP7.Source = "Checked.png"; selectionP7 = "local"; }
						if (result.valor == "empate") { blEP7 = true; empateP7.Source = "Checked.png"; selectionP7 = "empate"; }
						if (result.valor == "visitante") { blVP7 = true; visitanteP7.Source = "Checked.png"; selectionP7 = "visitante"; }
					}
					if (result.idPartido == 48)
					{
						if (result.valor == "local") { blLP8 = true; localP8.Source = "Checked.png"; selectionP8 = "local"; }
						if (result.valor == "empate") { blEP8 = true; empateP8.Source = "Checked.png"; selectionP8 = "empate"; }
						if (result.valor == "visitante") { blVP8 = true; visitanteP8.Source = "Checked.png"; selectionP8 = "visitante"; }
					}
				}
			}
			catch (Exception)
			{
				// As in round 3, the message appears only on Android and iOS.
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
