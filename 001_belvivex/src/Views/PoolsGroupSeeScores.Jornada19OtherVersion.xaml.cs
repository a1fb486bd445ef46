/*
 * Fetches a guest user's saved picks and then the scored results for idJornada 19 from the
 * Settings.GROUP endpoint, and paints both onto nine rows of page controls. GetInformationGroup
 * posts a form flagged loadPoolsInvitado through clientLoadPoolsExist, maps each returned quiniela
 * entry to a row by its idPartido (191 to 199), and marks the chosen image, flag and selection
 * string. GetInformationGroupScores posts a form flagged loadResultInvitado through
 * clientLoadResult, colors each row green or red and writes a totals label. Both read
 * idUsuario_invitado, room and idUsuario_crear from the shared partial class, so those must hold
 * the right values before either runs. The two touch different control properties (Source versus
 * BackgroundColor), so they can run in either order or overlap.
 */
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PoolsGroupSeeScores : ContentPage
	{

		/// <summary>
		/// Because it is async void, callers cannot await it or see a failure: every error surfaces
		/// only as the alert in the catch block, and the controls change whenever the response
		/// arrives.
		/// </summary>
		private async void GetInformationGroup()
		{
			try {
				// new Uri throws if Settings.GROUP is null or not an absolute URI; this happens
				// inside the try, so it ends in the alert rather than escaping.
				Uri myUri = new Uri(Settings.GROUP);
				// Both methods send the same five-field form and differ only in the final flag key
				// (loadPoolsInvitado here), whose value repeats the key; idJornada is fixed to
				// "19" for this section of the page.
				var request = new FormUrlEncodedContent(new[] { 
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", "19"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
				});
				// Execution yields here and everything below runs after the server answers; the
				// status code is not inspected, so whatever body comes back goes straight to the
				// JSON parser.
				var response = await clientLoadPoolsExist.PostAsync(myUri, request);

				// The body is read by blocking on Result after the awaited post. A body that fails
				// to parse, or parses to null, throws and ends in the catch; an empty quiniela
				// list changes nothing on screen.
				foreach (var quiniela in JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result).quiniela)
				{
					// The row is the last digit of idPartido: 191 is row 1, 195 drives blLP5J19,
					// localP5J19 and selectionP5J19. Ids outside 191–199 match no branch and are
					// ignored.
					if (quiniela.idPartido == 191)
					{
						// A match sets the flag, swaps the image to Checked.png and records the
						// choice. Nothing is cleared first, so two entries for 191 with different
						// valor leave both images checked and selectionP1J19 holding the later
						// one.
						if (quiniela.valor == "local")
						{
							blLP1J19 = true;
							localP1J19.Source = "Checked.png";
							selectionP1J19 = "local";
						}
						// The three tests are separate ifs compared with ==, which is ordinal and
						// case-sensitive; a valor such as "Empate" or one with spaces matches none
						// and leaves the row unmarked.
						if (quiniela.valor == "empate")
						{
							blEP1J19 = true;
							empateP1J19.Source = "Checked.png";
							selectionP1J19 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP1J19 = true;
							visitanteP1J19.Source = "Checked.png";
							selectionP1J19 = "visitante";
						}
					}
					if (quiniela.idPartido == 192)
					{
						if (quiniela.valor == "local")
						{
							blLP2J19 = true;
							localP2J19.Source = "Checked.png";
							selectionP2J19 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP2J19 = true;
							empateP2J19.Source = "Checked.png";
							selectionP2J19 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP2J19 = true;
							visitanteP2J19.Source = "Checked.png";
							selectionP2J19 = "visitante";
						}
					}
					if (quiniela.idPartido == 193)
					{
						if (quiniela.valor == "local")
						{
							blLP3J19 = true;
							localP3J19.Source = "Checked.png";
							selectionP3J19 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP3J19 = true;
							empateP3J19.Source = "Checked.png";
							selectionP3J19 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP3J19 = true;
							visitanteP3J19.Source = "Checked.png";
							selectionP3J19 = "visitante";
						}
					}
					if (quiniela.idPartido == 194)
					{
						if (quiniela.valor == "local")
						{
							blLP4J19 = true;
							localP4J19.Source = "Checked.png";
							selectionP4J19 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP4J19 = true;
							empateP4J19.Source = "Checked.png";
							selectionP4J19 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP4J19 = true;
							visitanteP4J19.Source = "Checked.png";
							selectionP4J19 = "visitante";
						}
					}
					if (quiniela.idPartido == 195)
					{
						if (quiniela.valor == "local")
						{
							blLP5J19 = true;
							localP5J19.Source = "Checked.png";
							selectionP5J19 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP5J19 = true;
							empateP5J19.Source = "Checked.png";
							selectionP5J19 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP5J19 = true;
							visitanteP5J19.Source = "Checked.png";
							selectionP5J19 = "visitante";
						}
					}
					if (quiniela.idPartido == 196)
					{
						if (quiniela.valor == "local")
						{
							blLP6J19 = true;
							localP6J19.Source = "Checked.png";
							selectionP6J19 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP6J19 = true;
							empateP6J19.Source = "Checked.png";
							selectionP6J19 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP6J19 = true;
							visitanteP6J19.Source = "Checked.png";
							selectionP6J19 = "visitante";
						}
					}
					if (quiniela.idPartido == 197)
					{
						if (quiniela.valor == "local")
						{
							blLP7J19 = true;
							localP7J19.Source = "Checked.png";
							selectionP7J19 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP7J19 = true;
							empateP7J19.Source = "Checked.png";
							selectionP7J19 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP7J19 = true;
							visitanteP7J19.Source = "Checked.png";
							selectionP7J19 = "visitante";
						}
					}
					if (quiniela.idPartido == 198)
					{
						if (quiniela.valor == "local")
						{
							blLP8J19 = true;
							localP8J19.Source = "Checked.png";
							selectionP8J19 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP8J19 = true;
							empateP8J19.Source = "Checked.png";
							selectionP8J19 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP8J19 = true;
							visitanteP8J19.Source = "Checked.png";
							selectionP8J19 = "visitante";
						}
					}
					// 199 is the last id handled; an entry with 190 or 200 falls through every
					// branch.
					if (quiniela.idPartido == 199)
					{
						if (quiniela.valor == "local")
						{
							blLP9J19 = true;
							localP9J19.Source = "Checked.png";
							selectionP9J19 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP9J19 = true;
							empateP9J19.Source = "Checked.png";
							selectionP9J19 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP9J19 = true;
							visitanteP9J19.Source = "Checked.png";
							selectionP9J19 = "visitante";
						}
					}
				}
			}
			catch { 
				// Reached on any failure: network, parsing, a null list. Marks applied before the
				// failure stay visible. Android and iOS show the same IMessage long alert, and on
				// any other platform nothing is shown.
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
		/// Colors the nine rows by outcome and writes lbResultJ19. It only sets BackgroundColor and
		/// label text, so it never undoes the Checked.png marks set by GetInformationGroup.
		/// </summary>
		private async void GetInformationGroupScores()
		{
			try
			{
				Uri myUri = new Uri(Settings.GROUP);
				var request = new FormUrlEncodedContent(new[] { 
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", "19"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
				});
				// Sent through clientLoadResult rather than the picks client; the form differs
				// from the picks request only in the loadResultInvitado flag.
				var response = await clientLoadResult.PostAsync(myUri, request);

				// Each resultado entry repaints all nine rows and rewrites the label, so with
				// several entries only the last one stays visible; an empty list leaves earlier
				// colors and text in place.
				foreach (var gethour in JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result).resultado)
				{
					// Green only for the exact string "acierto"; any other value, including empty
					// text, paints red. A null partido1 throws and jumps to the catch, keeping
					// whatever rows were already painted.
					if (gethour.partido1.Equals("acierto")) {
						// Both labels and all three pick images of the row get the same color, so
						// the row shows one outcome whichever image was checked.
						lbL1J19.BackgroundColor = Color.Green; localP1J19.BackgroundColor = Color.Green; empateP1J19.BackgroundColor = Color.Green; visitanteP1J19.BackgroundColor = Color.Green; lbV1J19.BackgroundColor = Color.Green;
					} else { 
						lbL1J19.BackgroundColor = Color.Red; localP1J19.BackgroundColor = Color.Red; empateP1J19.BackgroundColor = Color.Red; visitanteP1J19.BackgroundColor = Color.Red; lbV1J19.BackgroundColor = Color.Red;
					}
					if (gethour.partido2.Equals("acierto")) {
						lbL2J19.BackgroundColor = Color.Green; localP2J19.BackgroundColor = Color.Green; empateP2J19.BackgroundColor = Color.Green; visitanteP2J19.BackgroundColor = Color.Green; lbV2J19.BackgroundColor = Color.Green;
					} else { 
						lbL2J19.BackgroundColor = Color.Red; localP2J19.BackgroundColor = Color.Red; empateP2J19.BackgroundColor = Color.Red; visitanteP2J19.BackgroundColor = Color.Red; lbV2J19.BackgroundColor = Color.Red;
					}
					if (gethour.partido3.Equals("acierto")) {
						lbL3J19.BackgroundColor = Color.Green; localP3J19.BackgroundColor = Color.Green; empateP3J19.BackgroundColor = Color.Green; visitanteP3J19.BackgroundColor = Color.Green; lbV3J19.BackgroundColor = Color.Green;
					} else { 
						lbL3J19.BackgroundColor = Color.Red; localP3J19.BackgroundColor = Color.Red; empateP3J19.BackgroundColor = Color.Red; visitanteP3J19.BackgroundColor = Color.Red; lbV3J19.BackgroundColor = Color.Red;
					}
					if (gethour.partido4.Equals("acierto")) {
						lbL4J19.BackgroundColor = Color.Green; localP4J19.BackgroundColor = Color.Green; empateP4J19.BackgroundColor = Color.Green; visitanteP4J19.BackgroundColor = Color.Green; lbV4J19.BackgroundColor = Color.Green;
					} else { 
						lbL4J19.BackgroundColor = Color.Red; localP4J19.BackgroundColor = Color.Red; empateP4J19.BackgroundColor = Color.Red; visitanteP4J19.BackgroundColor = Color.Red; lbV4J19.BackgroundColor = Color.Red;
					}
					if (gethour.partido5.Equals("acierto")) {
						lbL5J19.BackgroundColor = Color.Green; localP5J19.BackgroundColor = Color.Green; empateP5J19.BackgroundColor = Color.Green; visitanteP5J19.BackgroundColor = Color.Green; lbV5J19.BackgroundColor = Color.Green;
					} else { 
						lbL5J19.BackgroundColor = Color.Red; localP5J19.BackgroundColor = Color.Red; empateP5J19.BackgroundColor = Color.Red; visitanteP5J19.BackgroundColor = Color.Red; lbV5J19.BackgroundColor = Color.Red;
					}
					if (gethour.partido6.Equals("acierto")) {
						lbL6J19.BackgroundColor = Color.Green; localP6J19.BackgroundColor = Color.Green; empateP6J19.BackgroundColor = Color.Green; visitanteP6J19.BackgroundColor = Color.Green; lbV6J19.BackgroundColor = Color.Green;
					} else { 
						lbL6J19.BackgroundColor = Color.Red; localP6J19.BackgroundColor = Color.Red; empateP6J19.BackgroundColor = Color.Red; visitanteP6J19.BackgroundColor = Color.Red; lbV6J19.BackgroundColor = Color.Red;
					}
					if (gethour.partido7.Equals("acierto")) {
						lbL7J19.BackgroundColor = Color.Green; localP7J19.BackgroundColor = Color.Green; empateP7J19.BackgroundColor = Color.Green; visitanteP7J19.BackgroundColor = Color.Green; lbV7J19.BackgroundColor = Color.Green;
					} else { 
						lbL7J19.BackgroundColor = Color.Red; localP7J19.BackgroundColor = Color.Red; empateP7J19.BackgroundColor = Color.Red; visitanteP7J19.BackgroundColor = Color.Red; lbV7J19.BackgroundColor = Color.Red;
					}
					if (gethour.partido8.Equals("acierto")) {
						lbL8J19.BackgroundColor = Color.Green; localP8J19.BackgroundColor = Color.Green; empateP8J19.BackgroundColor = Color.Green; visitanteP8J19.BackgroundColor = Color.Green; lbV8J19.BackgroundColor = Color.Green;
					} else { 
						lbL8J19.BackgroundColor = Color.Red; localP8J19.BackgroundColor = Color.Red; empateP8J19.BackgroundColor = Color.Red; visitanteP8J19.BackgroundColor = Color.Red; lbV8J19.BackgroundColor = Color.Red;
					}
					if (gethour.partido9.Equals("acierto")) {
						lbL9J19.BackgroundColor = Color.Green; localP9J19.BackgroundColor = Color.Green; empateP9J19.BackgroundColor = Color.Green; visitanteP9J19.BackgroundColor = Color.Green; lbV9J19.BackgroundColor = Color.Green;
					} else { 
						lbL9J19.BackgroundColor = Color.Red; localP9J19.BackgroundColor = Color.Red; empateP9J19.BackgroundColor = Color.Red; visitanteP9J19.BackgroundColor = Color.Red; lbV9J19.BackgroundColor = Color.Red;
					}

					// Plain concatenation with "\n" breaks; for acierto 6, noacierto 3 and puntos
					// 12 it gives "Resultado \n Aciertos: 6\n Fallos: 3\n Puntos: 12". These
					// totals come from the server, not from counting the colors above.
					lbResultJ19.Text = "Resultado \n Aciertos: "+gethour.acierto+"\n Fallos: "+gethour.noacierto+"\n Puntos: "+gethour.puntos;
				}
			}
			catch { 
				// Same alert as the picks loader, shown only on Android and iOS.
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
