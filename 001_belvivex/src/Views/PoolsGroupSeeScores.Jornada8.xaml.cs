/*
 * Loads an invited user's jornada 8 picks and graded results from the group endpoint into this
 * page. jornada8_1 posts the user, room and creator ids. For each returned pick on matches 81 to
 * 89 it sets a boolean flag, a Checked.png image and a selection string. jornada8_1_loadResult
 * posts the same ids with a different operation key, colours each of the nine match rows green or
 * red, and writes a totals summary. Both are async void and wrap their whole body in a catch-all,
 * so callers start them without awaiting and see a failure only as a toast. They write different
 * properties of the same images (Source versus BackgroundColor), so neither has to run before the
 * other.
 */
using Xamarin.Forms;
using belvivex.Controllers;
using System.Net.Http;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using belvivex.Models;

namespace belvivex.Views
{
	public partial class PoolsGroupSeeScores : ContentPage
	{
		/// <summary>
		/// Flags and images are only ever switched on here, never cleared. Calling this on a page
		/// that already shows other picks adds checks to those rows rather than replacing them.
		/// </summary>
		public async void jornada8_1()
		{
			try
			{
				// Both requests in this file go to Settings.GROUP with identical fields except the
				// last key, so that key is the only thing that separates loading picks from
				// loading results.
				var uri = new Uri(Settings.GROUP);
				// idJornada is fixed to "8", which ties this request to the 81 to 89 ids tested in
				// the loop. The three ids come from page fields shared with the other jornada
				// methods of this partial class.
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", "8"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
				});
				// The response status is never inspected, so an error body goes straight to the
				// JSON parser. A body that does not parse, or one that yields a null quiniela
				// list, throws into the catch below.
				var response = await clientLoadPoolsExist.PostAsync(uri, content);
				// .Result waits synchronously for the body string after PostAsync has already been
				// awaited.
				var loadPool = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);
				// Each entry is one saved pick. Entries whose idPartido is outside 81 to 89 fail
				// every test and are ignored.
				foreach (var pool in loadPool.quiniela)
				{
					// The row slot is idPartido minus 80. For example, id 84 with valor "empate"
					// sets blEP4J8, puts Checked.png on empateP4J8 and stores "empate" in
					// selectionP4J8. Any valor other than the three exact lowercase strings leaves
					// the row untouched.
					if (pool.idPartido == 81)
					{
						// If the list holds two entries for one match, say local then empate, both
						// flags and both images end up set, while the selection string keeps the
						// later value.
						if (pool.valor == "local") { blLP1J8 = true; localP1J8.Source = "Checked.png"; selectionP1J8 = "local"; }
						if (pool.valor == "empate") { blEP1J8 = true; empateP1J8.Source = "Checked.png"; selectionP1J8 = "empate"; }
						if (pool.valor == "visitante") { blVP1J8 = true; visitanteP1J8.Source = "Checked.png"; selectionP1J8 = "visitante"; }
					}
					if (pool.idPartido == 82)
					{
						if (pool.valor == "local") { blLP2J8 = true; localP2J8.Source = "Checked.png"; selectionP2J8 = "local"; }
						if (pool.valor == "empate") { blEP2J8 = true; empateP2J8.Source = "Checked.png"; selectionP2J8 = "empate"; }
						if (pool.valor == "visitante") { blVP2J8 = true; visitanteP2J8.Source = "Checked.png"; selectionP2J8 = "visitante"; }
					}
					if (pool.idPartido == 83)
					{
						if (pool.valor == "local") { blLP3J8 = true; localP3J8.Source = "Checked.png"; selectionP3J8 = "local"; }
						if (pool.valor == "empate") { blEP3J8 = true; empateP3J8.Source = "Checked.png"; selectionP3J8 = "empate"; }
						if (pool.valor == "visitante") { blVP3J8 = true; visitanteP3J8.Source = "Checked.png"; selectionP3J8 = "visitante"; }
					}
					if (pool.idPartido == 84)
					{
						if (pool.valor == "local") { blLP4J8 = true; localP4J8.Source = "Checked.png"; selectionP4J8 = "local"; }
						if (pool.valor == "empate") { blEP4J8 = true; empateP4J8.Source = "Checked.png"; selectionP4J8 = "empate"; }
						if (pool.valor == "visitante") { blVP4J8 = true; visitanteP4J8.Source = "Checked.png"; selectionP4J8 = "visitante"; }
					}
					if (pool.idPartido == 85)
					{
						if (pool.valor == "local") { blLP5J8 = true; localP5J8.Source = "Checked.png"; selectionP5J8 = "local"; }
						if (pool.valor == "empate") { blEP5J8 = true; empateP5J8.Source = "Checked.png"; selectionP5J8 = "empate"; }
						if (pool.valor == "visitante") { blVP5J8 = true; visitanteP5J8.Source = "Checked.png"; selectionP5J8 = "visitante"; }
					}
					if (pool.idPartido == 86)
					{
						if (pool.valor == "local") { blLP6J8 = true; localP6J8.Source = "Checked.png"; selectionP6J8 = "local"; }
						if (pool.valor == "empate") { blEP6J8 = true; empateP6J8.Source = "Checked.png"; selectionP6J8 = "empate"; }
						if (pool.valor == "visitante") { blVP6J8 = true; visitanteP6J8.Source = "Checked.png"; selectionP6J8 = "visitante"; }
					}
					if (pool.idPartido == 87)
					{
						if (pool.valor == "local") { blLP7J8 = true; localP7J8.Source = "Checked.png"; selectionP7J8 = "local"; }
						if (pool.valor == "empate") { blEP7J8 = true; empateP7J8.Source = "Checked.png"; selectionP7J8 = "empate"; }
						if (pool.valor == "visitante") { blVP7J8 = true; visitanteP7J8.Source = "Checked.png"; selectionP7J8 = "visitante"; }
					}
					if (pool.idPartido == 88)
					{
						if (pool.valor == "local") { blLP8J8 = true; localP8J8.Source = "Checked.png"; selectionP8J8 = "local"; }
						if (pool.valor == "empate") { blEP8J8 = true; empateP8J8.Source = "Checked.png"; selectionP8J8 = "empate"; }
						if (pool.valor == "visitante") { blVP8J8 = true; visitanteP8J8.Source = "Checked.png"; selectionP8J8 = "visitante"; }
					}
					if (pool.idPartido == 89)
					{
						if (pool.valor == "local") { blLP9J8 = true; localP9J8.Source = "Checked.png"; selectionP9J8 = "local"; }
						if (pool.valor == "empate") { blEP9J8 = true; empateP9J8.Source = "Checked.png"; selectionP9J8 = "empate"; }
						if (pool.valor == "visitante") { blVP9J8 = true; visitanteP9J8.Source = "Checked.png"; selectionP9J8 = "visitante"; }
					}
				}
			}
			catch
			{
				// The Android and iOS branches show the same message. On any other platform the
				// failure is swallowed with no message.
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
		/// Colours each jornada 8 row by its graded outcome and fills lbResultJ8 with the totals.
		/// </summary>
		public async void jornada8_1_loadResult()
		{
			try
			{
				var uri = new Uri(Settings.GROUP);
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", "8"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
				});
				// As with the picks request, the status code is unchecked. A body that fails to
				// parse, or has a null resultado, reaches the catch before any row is coloured.
				var response = await clientLoadResult.PostAsync(uri, content);
				var loadResult = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);
				// Every element repaints all nine rows and rewrites the summary, so with several
				// elements the last one decides what is shown. An empty list leaves colours and
				// text as they were.
				foreach (var result in loadResult.resultado)
				{
					// Only the exact string "acierto" counts as a hit. Any other value, including
					// different casing, paints the row red.
					if (result.partido1.Equals("acierto"))
					{
						// Both label cells and all three pick images get one colour, so the whole
						// row changes together whichever option was picked.
						lbL1J8.BackgroundColor = Color.Green;
						localP1J8.BackgroundColor = Color.Green;
						empateP1J8.BackgroundColor = Color.Green;
						visitanteP1J8.BackgroundColor = Color.Green;
						lbV1J8.BackgroundColor = Color.Green;

					}
					else
					{
						lbL1J8.BackgroundColor = Color.Red;
						localP1J8.BackgroundColor = Color.Red;
						empateP1J8.BackgroundColor = Color.Red;
						visitanteP1J8.BackgroundColor = Color.Red;
						lbV1J8.BackgroundColor = Color.Red;
					}
					// A null partido2 throws at Equals. Row 1 keeps the colour just set, rows 2 to
					// 9 and the summary are skipped, and the catch shows the toast.
					if (result.partido2.Equals("acierto"))
					{
						lbL2J8.BackgroundColor = Color.Green;
						localP2J8.BackgroundColor = Color.Green;
						empateP2J8.BackgroundColor = Color.Green;
						visitanteP2J8.BackgroundColor = Color.Green;
						lbV2J8.BackgroundColor = Color.Green;

					}
					else
					{
						lbL2J8.BackgroundColor = Color.Red;
						localP2J8.BackgroundColor = Color.Red;
						empateP2J8.BackgroundColor = Color.Red;
						visitanteP2J8.BackgroundColor = Color.Red;
						lbV2J8.BackgroundColor = Color.Red;
					}
					if (result.partido3.Equals("acierto"))
					{
						lbL3J8.BackgroundColor = Color.Green;
						localP3J8.BackgroundColor = Color.Green;
						empateP3J8.BackgroundColor = Color.Green;
						visitanteP3J8.BackgroundColor = Color.Green;
						lbV3J8.BackgroundColor = Color.Green;

					}
					else
					{
						lbL3J8.BackgroundColor = Color.Red;
						localP3J8.BackgroundColor = Color.Red;
						empateP3J8.BackgroundColor = Color.Red;
						visitanteP3J8.BackgroundColor = Color.Red;
						lbV3J8.BackgroundColor = Color.Red;
					}
					if (result.partido4.Equals("acierto"))
					{
						lbL4J8.BackgroundColor = Color.Green;
						localP4J8.BackgroundColor = Color.Green;
						empateP4J8.BackgroundColor = Color.Green;
						visitanteP4J8.BackgroundColor = Color.Green;
						lbV4J8.BackgroundColor = Color.Green;
					}
					else
					{
						lbL4J8.BackgroundColor = Color.Red;
						localP4J8.BackgroundColor = Color.Red;
						empateP4J8.BackgroundColor = Color.Red;
						visitanteP4J8.BackgroundColor = Color.Red;
						lbV4J8.BackgroundColor = Color.Red;
					}
					if (result.partido5.Equals("acierto"))
					{
						lbL5J8.BackgroundColor = Color.Green;
						localP5J8.BackgroundColor = Color.Green;
						empateP5J8.BackgroundColor = Color.Green;
						visitanteP5J8.BackgroundColor = Color.Green;
						lbV5J8.BackgroundColor = Color.Green;
					}
					else
					{
						lbL5J8.BackgroundColor = Color.Red;
						localP5J8.BackgroundColor = Color.Red;
						empateP5J8.BackgroundColor = Color.Red;
						visitanteP5J8.BackgroundColor = Color.Red;
						lbV5J8.BackgroundColor = Color.Red;
					}
					if (result.partido6.Equals("acierto"))
					{
						lbL6J8.BackgroundColor = Color.Green;
						localP6J8.BackgroundColor = Color.Green;
						empateP6J8.BackgroundColor = Color.Green;
						visitanteP6J8.BackgroundColor = Color.Green;
						lbV6J8.BackgroundColor = Color.Green;
					}
					else
					{
						lbL6J8.BackgroundColor = Color.Red;
						localP6J8.BackgroundColor = Color.Red;
						empateP6J8.BackgroundColor = Color.Red;
						visitanteP6J8.BackgroundColor = Color.Red;
						lbV6J8.BackgroundColor = Color.Red;
					}
					if (result.partido7.Equals("acierto"))
					{
						lbL7J8.BackgroundColor = Color.Green;
						localP7J8.BackgroundColor = Color.Green;
						empateP7J8.BackgroundColor = Color.Green;
						visitanteP7J8.BackgroundColor = Color.Green;
						lbV7J8.BackgroundColor = Color.Green;
					}
					else
					{
						lbL7J8.BackgroundColor = Color.Red;
						localP7J8.BackgroundColor = Color.Red;
						empateP7J8.BackgroundColor = Color.Red;
						visitanteP7J8.BackgroundColor = Color.Red;
						lbV7J8.BackgroundColor = Color.Red;
					}
					if (result.partido8.Equals("acierto"))
					{
						lbL8J8.BackgroundColor = Color.Green;
						localP8J8.BackgroundColor = Color.Green;
						empateP8J8.BackgroundColor = Color.Green;
						visitanteP8J8.BackgroundColor = Color.Green;
						lbV8J8.BackgroundColor = Color.Green;
					}
					else
					{
						lbL8J8.BackgroundColor = Color.Red;
						localP8J8.BackgroundColor = Color.Red;
						empateP8J8.BackgroundColor = Color.Red;
						visitanteP8J8.BackgroundColor = Color.Red;
						lbV8J8.BackgroundColor = Color.Red;
					}
					if (result.partido9.Equals("acierto"))
					{
						lbL9J8.BackgroundColor = Color.Green;
						localP9J8.BackgroundColor = Color.Green;
						empateP9J8.BackgroundColor = Color.Green;
						visitanteP9J8.BackgroundColor = Color.Green;
						lbV9J8.BackgroundColor = Color.Green;
					}
					else
					{
						lbL9J8.BackgroundColor = Color.Red;
						localP9J8.BackgroundColor = Color.Red;
						empateP9J8.BackgroundColor = Color.Red;
						visitanteP9J8.BackgroundColor = Color.Red;
						lbV9J8.BackgroundColor = Color.Red;
					}

					// Example: acierto 6, noacierto 3, puntos 6 gives "Resultado " followed by "
					// Aciertos: 6", " Fallos: 3" and " Puntos: 6" on separate lines, each indented
					// by the space after "\n". The values are concatenated as returned.
					lbResultJ8.Text = "Resultado " +
						"\n Aciertos: " + result.acierto +
						"\n Fallos: " + result.noacierto +
						"\n Puntos: " + result.puntos;
				}
			}
			catch
			{
				// Same two-branch toast as in jornada8_1, so platforms other than Android and iOS
				// get no message.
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
