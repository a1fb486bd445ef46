/*
 * Fills the guest view of a group pool for matchdays 13 to 15 from the server at Settings.GROUP.
 * Each method posts a form-encoded request naming the matchday, the room, the creating user and
 * the guest user. It then parses the JSON reply with Json.NET and writes into the page's controls
 * and fields. The pick loaders (jornada14_1, jornada15_1) mark stored picks in eight match slots
 * and set the shared selectionP1 to selectionP8 fields. The result loaders colour eight indicators
 * green or red and print the hit, miss and point totals in lbResult. Every method is async void
 * and catches every exception, turning failures into an alert through the IMessage service rather
 * than an error for the caller.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using belvivex.Controllers;
using Plugin.Share;
using Plugin.Share.Abstractions;
using System.Net.Http;
using belvivex.Models;
using Newtonsoft.Json;

namespace belvivex.Views
{	
	public partial class PoolsGroupSee : ContentPage
	{	
		/// <summary>
		/// Shows the guest's scored result for matchday 13. The form carries the flag field
		/// loadResultInvitado, which sets this request apart from the pick load that sends
		/// loadPoolsInvitado to the same URI. Because the method is async void, callers cannot
		/// await it, so code that runs right after calling it may still see the controls as they
		/// were before the reply arrived.
		/// </summary>
		async void jornada13_1_loadResult()
		{
			try
			{
				// A null or malformed Settings.GROUP makes the Uri constructor throw, and the
				// catch below turns that into the alert.
				var request = new Uri(Settings.GROUP);

				// The ToString calls throw NullReferenceException if idUsuario_invitado, room or
				// idUsuario_crear is a null reference, which again ends in the alert. Only
				// idJornada differs between the result loaders of matchdays 13, 14 and 15.
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString() ), 
					new KeyValuePair<string, string>("idJornada", "13"), 
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
				});

				// The await covers only the request; PostAsync does not throw on a non-success
				// HTTP status, so an error page still reaches the parser below.
				var resultLoadResultData = await clientLoadResult.PostAsync(request, content);
				// Reading .Result blocks the current thread until the body has been read. A body
				// that is not JSON for LoadResults makes Json.NET throw and the alert is shown; a
				// JSON null literal yields a null object, and the foreach then throws
				// NullReferenceException.
				var loadResult = JsonConvert.DeserializeObject<LoadResults>(resultLoadResultData.Content.ReadAsStringAsync().Result);

				// Every item overwrites the same eight indicators and the label, so with several
				// items the last one decides what is shown; an empty list leaves the controls as
				// they were.
				foreach (var item in loadResult.resultado)
				{
					// Indicator n follows partidoN: exactly "acierto" (ordinal, case-sensitive)
					// paints it green, any other string paints it red. A null partidoN throws on
					// Equals, so indicators painted before that point keep their new colour and
					// the rest keep their old one.
					if (item.partido1.Equals("acierto"))
					{
						ivC1.BackgroundColor = Color.Green;
					}
					else
					{
						ivC1.BackgroundColor = Color.Red;
					}

					if (item.partido2.Equals("acierto"))
					{
						ivC2.BackgroundColor = Color.Green;
					}
					else
					{
						ivC2.BackgroundColor = Color.Red;
					}

					if (item.partido3.Equals("acierto"))
					{
						ivC3.BackgroundColor = Color.Green;
					}
					else
					{
						ivC3.BackgroundColor = Color.Red;
					}

					if (item.partido4.Equals("acierto"))
					{
						ivC4.BackgroundColor = Color.Green;
					}
					else
					{
						ivC4.BackgroundColor = Color.Red;
					}

					if (item.partido5.Equals("acierto"))
					{
						ivC5.BackgroundColor = Color.Green;
					}
					else
					{
						ivC5.BackgroundColor = Color.Red;
					}

					if (item.partido6.Equals("acierto"))
					{
						ivC6.BackgroundColor = Color.Green;
					}
					else
					{
						ivC6.BackgroundColor = Color.Red;
					}

					if (item.partido7.Equals("acierto"))
					{
						ivC7.BackgroundColor = Color.Green;
					}
					else
					{
						ivC7.BackgroundColor = Color.Red;
					}

					if (item.partido8.Equals("acierto"))
					{
						ivC8.BackgroundColor = Color.Green;
					}
					else
					{
						ivC8.BackgroundColor = Color.Red;
					}

					// Example: acierto 5, noacierto 3 and puntos 10 give "Resultado" followed by
					// the lines " Aciertos: 5", " Fallos: 3" and " Puntos: 10", each starting with
					// the space that follows its newline.
					lbResult.Text = "Resultado \n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto + "\n Puntos: " + item.puntos;
				}
			}
			catch
			{
				// The bare catch swallows every exception, including ones thrown while painting
				// the indicators, and reports them all with the same message.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}

		/// <summary>
		/// Reloads the guest's saved picks for matchday 14 and marks them on the pick grid. The
		/// reply's quiniela list holds one entry per stored pick: idPartido chooses the slot and
		/// valor the option. Flags, images and selections are only ever set here, never cleared. A
		/// slot's other two options therefore keep whatever state they had before the call, and a
		/// slot with no entry keeps its previous selection.
		/// </summary>
		async void jornada14_1()
		{
			try {
				var request = new Uri(Settings.GROUP);

				// Same form as the result loaders except for the flag field loadPoolsInvitado,
				// which asks for the stored picks; the request goes through clientLoadPoolsExist.
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString() ), 
					new KeyValuePair<string, string>("idJornada", "14"), 
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
				});

				var resultLoadPoolsData = await clientLoadPoolsExist.PostAsync(request, content);
				// A reply whose quiniela is missing or null makes the foreach throw, which ends in
				// the alert.
				var poolsLoadList = JsonConvert.DeserializeObject<LoadPools>(resultLoadPoolsData.Content.ReadAsStringAsync().Result);

				foreach (var item in poolsLoadList.quiniela)
				{
					// Match ids map to slots as matchday times ten plus slot: 14 × 10 + 1 = 141 is
					// slot 1, and so on up to 148 for slot 8. An id outside 141 to 148 matches no
					// branch and is ignored.
					if (item.idPartido == 141)
					{
						// valor must be exactly "local", "empate" or "visitante"; any other value,
						// including a different letter case, leaves the slot untouched. For each
						// match, the flag (blLPn, blEPn or blVPn), the image and selectionPn are
						// set together.
						if (item.valor == "local")
						{
							blLP1 = true;
							localP1.Source = ImageSource.FromFile("Checked.png");
							selectionP1 = "local";
						}
						if (item.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = ImageSource.FromFile("Checked.png");
							selectionP1 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = ImageSource.FromFile("Checked.png");
							selectionP1 = "visitante";
						}
					}
					if (item.idPartido == 142)
					{
						if (item.valor == "local")
						{
							blLP2 = true;
							localP2.Source = ImageSource.FromFile("Checked.png");
							selectionP2 = "local";
						}
						if (item.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = ImageSource.FromFile("Checked.png");
							selectionP2 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP2 = true;
							visitanteP2.Source = ImageSource.FromFile("Checked.png");
							selectionP2 = "visitante";
						}
					}
					// Worked example: an entry with idPartido 143 and valor "empate" reaches this
					// block and its second branch. That sets blEP3, shows Checked.png on empateP3
					// and stores "empate" in selectionP3.
					if (item.idPartido == 143)
					{
						if (item.valor == "local")
						{
							blLP3 = true;
							localP3.Source = ImageSource.FromFile("Checked.png");
							selectionP3 = "local";
						}
						if (item.valor == "empate")
						{
							blEP3 = true;
							empateP3.Source = ImageSource.FromFile("Checked.png");
							selectionP3 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP3 = true;
							visitanteP3.Source = ImageSource.FromFile("Checked.png");
							selectionP3 = "visitante";
						}
					}
					if (item.idPartido == 144)
					{
						if (item.valor == "local")
						{
							blLP4 = true;
							localP4.Source = ImageSource.FromFile("Checked.png");
							selectionP4 = "local";
						}
						if (item.valor == "empate")
						{
							blEP4 = true;
							empateP4.Source = ImageSource.FromFile("Checked.png");
							selectionP4 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP4 = true;
							visitanteP4.Source = ImageSource.FromFile("Checked.png");
							selectionP4 = "visitante";
						}
					}
					if (item.idPartido == 145)
					{
						if (item.valor == "local")
						{
							blLP5 = true;
							localP5.Source = ImageSource.FromFile("Checked.png");
							selectionP5 = "local";
						}
						if (item.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = ImageSource.FromFile("Checked.png");
							selectionP5 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = ImageSource.FromFile("Checked.png");
							selectionP5 = "visitante";
						}
					}
					if (item.idPartido == 146)
					{
						if (item.valor == "local")
						{
							blLP6 = true;
							localP6.Source = ImageSource.FromFile("Checked.png");
							selectionP6 = "local";
						}
						if (item.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = ImageSource.FromFile("Checked.png");
							selectionP6 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = ImageSource.FromFile("Checked.png");
							selectionP6 = "visitante";
						}
					}
					if (item.idPartido == 147)
					{
						if (item.valor == "local")
						{
							blLP7 = true;
							localP7.Source = ImageSource.FromFile("Checked.png");
							selectionP7 = "local";
						}
						if (item.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = ImageSource.FromFile("Checked.png");
							selectionP7 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = ImageSource.FromFile("Checked.png");
							selectionP7 = "visitante";
						}
					}
					if (item.idPartido == 148)
					{
						if (item.valor == "local")
						{
							blLP8 = true;
							localP8.Source = ImageSource.FromFile("Checked.png");
							selectionP8 = "local";
						}
						if (item.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = ImageSource.FromFile("Checked.png");
							selectionP8 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP8 = true;
							visitanteP8.Source = ImageSource.FromFile("Checked.png");
							selectionP8 = "visitante";
						}
					}
				}
			}
			catch
			{
				// Only Android and iOS get the alert, both with the same message; on any other
				// platform the failure passes without notice.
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
		/// Same steps as jornada13_1_loadResult with idJornada 14. The indicators and label it
		/// writes are the same ones the matchday 13 and 15 loaders write, so whichever reply lands
		/// last is what the page shows.
		/// </summary>
		async void jornada14_1_loadResult()
		{
			try
			{
				var request = new Uri(Settings.GROUP);

				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString() ), 
					new KeyValuePair<string, string>("idJornada", "14"), 
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
				});

				var resultLoadResultData = await clientLoadResult.PostAsync(request, content);
				var loadResult = JsonConvert.DeserializeObject<LoadResults>(resultLoadResultData.Content.ReadAsStringAsync().Result);

				foreach (var item in loadResult.resultado)
				{
					if (item.partido1.Equals("acierto"))
					{
						ivC1.BackgroundColor = Color.Green;
					}
					else
					{
						ivC1.BackgroundColor = Color.Red;
					}

					if (item.partido2.Equals("acierto"))
					{
						ivC2.BackgroundColor = Color.Green;
					}
					else
					{
						ivC2.BackgroundColor = Color.Red;
					}

					if (item.partido3.Equals("acierto"))
					{
						ivC3.BackgroundColor = Color.Green;
					}
					else
					{
						ivC3.BackgroundColor = Color.Red;
					}

					if (item.partido4.Equals("acierto"))
					{
						ivC4.BackgroundColor = Color.Green;
					}
					else
					{
						ivC4.BackgroundColor = Color.Red;
					}

					if (item.partido5.Equals("acierto"))
					{
						ivC5.BackgroundColor = Color.Green;
					}
					else
					{
						ivC5.BackgroundColor = Color.Red;
					}

					if (item.partido6.Equals("acierto"))
					{
						ivC6.BackgroundColor = Color.Green;
					}
					else
					{
						ivC6.BackgroundColor = Color.Red;
					}

					if (item.partido7.Equals("acierto"))
					{
						ivC7.BackgroundColor = Color.Green;
					}
					else
					{
						ivC7.BackgroundColor = Color.Red;
					}

					if (item.partido8.Equals("acierto"))
					{
						ivC8.BackgroundColor = Color.Green;
					}
					else
					{
						ivC8.BackgroundColor = Color.Red;
					}

					lbResult.Text = "Resultado \n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto + "\n Puntos: " + item.puntos;
				}
			}
			catch
			{
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
			}
		}

		/// <summary>
		/// Loads the guest's matchday 15 picks into the same eight slots and shared fields that
		/// jornada14_1 fills. Running both can leave marks from both matchdays on the grid, with
		/// the later reply's choice in selectionPn.
		/// </summary>
		async void jornada15_1()
		{
			try {
				var request = new Uri(Settings.GROUP);

				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString() ), 
					new KeyValuePair<string, string>("idJornada", "15"), 
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
				});

				var resultLoadPoolsData = await clientLoadPoolsExist.PostAsync(request, content);
				var poolsLoadList = JsonConvert.DeserializeObject<LoadPools>(resultLoadPoolsData.Content.ReadAsStringAsync().Result);

				foreach (var item in poolsLoadList.quiniela)
				{
					// Ids 151 to 158 map to slots 1 to 8 (15 × 10 + 1 = 151).
					if (item.idPartido == 151)
					{
						if (item.valor == "local")
						{
							blLP1 = true;
							localP1.Source = ImageSource.FromFile("Checked.png");
							selectionP1 = "local";
						}
						if (item.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = ImageSource.FromFile("Checked.png");
							selectionP1 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = ImageSource.FromFile("Checked.png");
							selectionP1 = "visitante";
						}
					}
					if (item.idPartido == 152)
					{
						if (item.valor == "local")
						{
							blLP2 = true;
							localP2.Source = ImageSource.FromFile("Checked.png");
							selectionP2 = "local";
						}
						if (item.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = ImageSource.FromFile("Checked.png");
							selectionP2 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP2 = true;
							visitanteP2.Source = ImageSource.FromFile("Checked.png");
							selectionP2 = "visitante";
						}
					}
					if (item.idPartido == 153)
					{
						if (item.valor == "local")
						{
							blLP3 = true;
							localP3.Source = ImageSource.FromFile("Checked.png");
							selectionP3 = "local";
						}
						if (item.valor == "empate")
						{
							blEP3 = true;
							empateP3.Source = ImageSource.FromFile("Checked.png");
							selectionP3 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP3 = true;
							visitanteP3.Source = ImageSource.FromFile("Checked.png");
							selectionP3 = "visitante";
						}
					}
					if (item.idPartido == 154)
					{
						if (item.valor == "local")
						{
							blLP4 = true;
							localP4.Source = ImageSource.FromFile("Checked.png");
							selectionP4 = "local";
						}
						if (item.valor == "empate")
						{
							blEP4 = true;
							empateP4.Source = ImageSource.FromFile("Checked.png");
							selectionP4 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP4 = true;
							visitanteP4.Source = ImageSource.FromFile("Checked.png");
							selectionP4 = "visitante";
						}
					}
					if (item.idPartido == 155)
					{
						if (item.valor == "local")
						{
							blLP5 = true;
							localP5.Source = ImageSource.FromFile("Checked.png");
							selectionP5 = "local";
						}
						if (item.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = ImageSource.FromFile("Checked.png");
							selectionP5 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = ImageSource.FromFile("Checked.png");
							selectionP5 = "visitante";
						}
					}
					if (item.idPartido == 156)
					{
						if (item.valor == "local")
						{
							blLP6 = true;
							localP6.Source = ImageSource.FromFile("Checked.png");
							selectionP6 = "local";
						}
						if (item.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = ImageSource.FromFile("Checked.png");
							selectionP6 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = ImageSource.FromFile("Checked.png");
							selectionP6 = "visitante";
						}
					}
					if (item.idPartido == 157)
					{
						if (item.valor == "local")
						{
							blLP7 = true;
							localP7.Source = ImageSource.FromFile("Checked.png");
							selectionP7 = "local";
						}
						if (item.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = ImageSource.FromFile("Checked.png");
							selectionP7 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = ImageSource.FromFile("Checked.png");
							selectionP7 = "visitante";
						}
					}
					if (item.idPartido == 158)
					{
						if (item.valor == "local")
						{
							blLP8 = true;
							localP8.Source = ImageSource.FromFile("Checked.png");
							selectionP8 = "local";
						}
						if (item.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = ImageSource.FromFile("Checked.png");
							selectionP8 = "empate";
						}
						if (item.valor == "visitante")
						{
							blVP8 = true;
							visitanteP8.Source = ImageSource.FromFile("Checked.png");
							selectionP8 = "visitante";
						}
					}
				}
			}
			catch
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
        /// <summary>
        /// Result loader for matchday 15. It builds the form from a List rather than an array;
        /// FormUrlEncodedContent accepts either, so the body matches the other result loaders apart
        /// from idJornada 15.
        /// </summary>
        private async void jornada15_1_loadResult()
        {
            try
            {
            String uriString = Settings.GROUP;
            var uri = new Uri(uriString);


            var values = new List<KeyValuePair<string, string>>
            {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
            };

            var content = new FormUrlEncodedContent(values);
            var response = await clientLoadResult.PostAsync(uri, content);

            // As in the other loaders, .Result blocks until the body is read, and a non-JSON body
            // or a null resultado list lands in the catch.
            var result = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

            foreach (var item in result.resultado)
                {

                if (item.partido1.Equals("acierto"))
                {
                    ivC1.BackgroundColor = Color.Green;
                }
                else
                {
                    ivC1.BackgroundColor = Color.Red;
                }

                if (item.partido2.Equals("acierto"))
                {
                    ivC2.BackgroundColor = Color.Green;
                }
                else
                {
                    ivC2.BackgroundColor = Color.Red;
                }

                if (item.partido3.Equals("acierto"))
                {
                    ivC3.BackgroundColor = Color.Green;
                }
                else
                {
                    ivC3.BackgroundColor = Color.Red;
                }

                if (item.partido4.Equals("acierto"))
                {
                    ivC4.BackgroundColor = Color.Green;
                }
                else
                {
                    ivC4.BackgroundColor = Color.Red;
                }

                if (item.partido5.Equals("acierto"))
                {
                    ivC5.BackgroundColor = Color.Green;
                }
                else
                {
                    ivC5.BackgroundColor = Color.Red;
                }

                if (item.partido6.Equals("acierto"))
                {
                    ivC6.BackgroundColor = Color.Green;
                }
                else
                {
                    ivC6.BackgroundColor = Color.Red;
                }

                if (item.partido7.Equals("acierto"))
                {
                    ivC7.BackgroundColor = Color.Green;
                }
                else
                {
                    ivC7.BackgroundColor = Color.Red;
                }

                if (item.partido8.Equals("acierto"))
                {
                    ivC8.BackgroundColor = Color.Green;
                }
                else
                {
                    ivC8.BackgroundColor = Color.Red;
                }


                    // The label is set inside the loop, so it reflects the last item; with an
                    // empty list it keeps its previous text.
                    lbResult.Text = "Resultado \n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto+ "\n Puntos: " + item.puntos;
                }

            }
            catch
            {
                // The result loaders show the alert without a platform check, unlike the pick
                // loaders, which show it only on Android and iOS.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }

        }
	}
}
