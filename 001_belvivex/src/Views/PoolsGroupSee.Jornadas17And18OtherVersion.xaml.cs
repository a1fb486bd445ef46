/*
 * Loads, saves and scores a user's picks in a group pool for matchdays 17 and 18, using
 * form-encoded POSTs to Settings.GROUP keyed by email, matchday, room and creating user. The pick
 * loaders mark stored picks on the grid and fill the shared selectionP fields. The save methods
 * take match ids from loadMatches, send those ids and selections back, and treat a reply body of
 * exactly "1" as success. The result methods colour four indicators and fill lbResult. Matchday 17
 * uses four match slots and matchday 18 two, while each save form carries all eight id and
 * selection pairs with the fields' current values, such as the ones a pick loader restored.
 */
using Xamarin.Forms;
using System.Net.Http;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using Toasts.Forms.Plugin.Abstractions;

using belvivex.Models;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class PoolsGroupSee : ContentPage
    {
        /// <summary>
        /// Restores the user's stored matchday 17 picks. Unlike the guest loaders, the form
        /// identifies the user by email and uses the flag field loadPools. Marks are only added,
        /// never removed, so an option checked earlier keeps its image and flag even if the reply
        /// names a different option for that slot.
        /// </summary>
        async void loadPoolsExist_J17()
        {

            try
            {

                var requestUriLoadPoolsExist = new Uri(Settings.GROUP);
                // email.ToString() throws NullReferenceException when email is null, and the catch
                // turns that into the alert.
                var valuesLoadPoolsExist = new[]
                {
                   new KeyValuePair<string, string>("email", email.ToString()),
                   new KeyValuePair<string, string>("idJornada", "17"),
                   new KeyValuePair<string, string>("room", room.ToString()),
                   new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                   new KeyValuePair<string, string>("loadPools", "loadPools")

                };
                var contentLoadPoolsExist= new FormUrlEncodedContent(valuesLoadPoolsExist);
                var responseLoadPoolsExist = await clientLoadPoolsExist.PostAsync(requestUriLoadPoolsExist, contentLoadPoolsExist);

                var responseTextLoadPoolsExist = responseLoadPoolsExist.Content.ReadAsStringAsync().Result;

                // A reply that is not JSON for LoadPools throws in DeserializeObject; a JSON null
                // reply makes loadPools null, so the foreach throws. Both cases end in the alert.
                LoadPools loadPools =  JsonConvert.DeserializeObject<LoadPools>(responseTextLoadPoolsExist);



                foreach (var quiniela in loadPools.quiniela)
                {

                    // Ids follow matchday × 10 + slot: 171 to 174 fill slots 1 to 4 (17 × 10 + 4 =
                    // 174). Entries with other ids, such as 175, are ignored, so slots 5 to 8 are
                    // left as they were.
                    if (quiniela.idPartido == 171) {
                        if (quiniela.valor == "local")
                        {
                            blLP1 = true;
                            // Assigning the string relies on the implicit conversion Xamarin.Forms
                            // provides from string to ImageSource; for a plain file name like this
                            // it gives a file image, as ImageSource.FromFile does.
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        // The three tests are separate ifs, but valor holds one value, so at most
                        // one can match; anything other than these exact, case-sensitive strings
                        // sets nothing.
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

                    // Worked example: an entry with idPartido 174 and valor "visitante" sets
                    // blVP4, shows Checked.png on visitanteP4 and stores "visitante" in
                    // selectionP4, which savePools_J17 later sends.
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
                // The alert appears only on Android and iOS; on other platforms the failure is
                // dropped without notice.
                if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }


            }
          }


        /// <summary>
        /// Shows the user's scored matchday 17 result, using clientLoadResult and the flag field
        /// loadResult. Only ivC1 to ivC4 are painted, matching the four match slots of this
        /// matchday, while ivC5 to ivC8 keep their colour. The empty catch means any failure, from
        /// a bad URI to a reply without resultado, stops the method with no alert.
        /// </summary>
        async void seeResultJ17()
        {
			try
			{

				var requestUriLoadPoolsExist = new Uri(Settings.GROUP);
				

				var valuesLoadPoolsExist = new[]
				{
					new KeyValuePair<string, string>("email", email.ToString()),
					new KeyValuePair<string, string>("idJornada", "17"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadResult", "loadResult")

				};
				
				var contentLoadPoolsExist = new FormUrlEncodedContent(valuesLoadPoolsExist);
				var responseLoadPoolsExist = await clientLoadResult.PostAsync(requestUriLoadPoolsExist, contentLoadPoolsExist);

				var responseTextLoadPoolsExist = responseLoadPoolsExist.Content.ReadAsStringAsync().Result;
				// The variable holds a LoadResults, not a LoadPools. A JSON null reply makes it
				// null, and the foreach then throws into the empty catch.
				LoadResults loadPools = JsonConvert.DeserializeObject<LoadResults>(responseTextLoadPoolsExist);



				foreach (var resultado in loadPools.resultado)
				{

					// Green needs partido1 to be exactly "acierto"; any other string gives red,
					// and a null value throws, ending the method silently with earlier indicators
					// already painted.
					if (resultado.partido1.Equals("acierto"))
					{
						ivC1.BackgroundColor = Color.Green;
					}
					else
					{
						ivC1.BackgroundColor = Color.Red;
					}
					if (resultado.partido2.Equals("acierto"))
					{
						ivC2.BackgroundColor = Color.Green;
					}
					else
					{
						ivC2.BackgroundColor = Color.Red;
					}
					if (resultado.partido3.Equals("acierto"))
					{
						ivC3.BackgroundColor = Color.Green;
					}
					else
					{
						ivC3.BackgroundColor = Color.Red;
					}
					if (resultado.partido4.Equals("acierto"))
					{
						ivC4.BackgroundColor = Color.Green;
					}
					else
					{
						ivC4.BackgroundColor = Color.Red;
					}


					// Set on each pass, so with several items the last one's totals are shown. For
					// example, acierto 3, noacierto 1 and puntos 6 show "Resultado" followed by
					// lines for Aciertos: 3, Fallos: 1 and Puntos: 6.
					lbResult.Text = "Resultado \n Aciertos: " + resultado.acierto + "\n Fallos: " + resultado.noacierto + "\n Puntos: " + resultado.puntos;


				}
			}
			catch
			{
			}
        }

		/// <summary>
		/// Sends the user's matchday 17 picks to the server. It first fills idPartidoP1 to
		/// idPartidoP4 from loadMatches, then posts all eight slot pairs with the flag
		/// saveUpdateGroupPools through clientLoadPoolsExist. Success is silent; only a reply body
		/// other than "1", or an exception, shows the alert, and only on Android and iOS.
		/// </summary>
		async void savePools_J17()
		{
			try
			{

				// loadMatches must already hold the matchday's match list; if it is null, the loop
				// throws and the alert is shown. A match id missing from the list leaves its
				// idPartidoPn at its previous value rather than clearing it.
				foreach (var partidos in loadMatches.partidos)
				{
					// The stored id is the matched number turned into text; for example, idPartido
					// 172 sets idPartidoP2 to "172".
					if (partidos.idPartido == 171)
					{
						idPartidoP1 = partidos.idPartido.ToString();

					}

					if (partidos.idPartido == 172)
					{
						idPartidoP2 = partidos.idPartido.ToString();
					}

					if (partidos.idPartido == 173)
					{
						idPartidoP3 = partidos.idPartido.ToString();
					}

					if (partidos.idPartido == 174)
					{
						idPartidoP4 = partidos.idPartido.ToString();
					}
				}




				// The client used for loading picks also carries the save.
				var client = clientLoadPoolsExist;
				var requestUri = new Uri(Settings.GROUP);
				// Slots 5 to 8 are sent with the current contents of idPartidoP5 to idPartidoP8
				// and selectionP5 to selectionP8, which this method does not set.
				var values = new[]
				{
					new KeyValuePair<string, string>("email", email.ToString()),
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
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("idJornada", "17"),
					new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools")
				};
				var content = new FormUrlEncodedContent(values);
				var response = await client.PostAsync(requestUri, content);

				var responseText = response.Content.ReadAsStringAsync().Result;

				// The body is compared exactly and ordinally: "1" is success, while "1" with
				// surrounding whitespace or a trailing newline counts as failure.
				if (!responseText.Equals("1"))
				{
					if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
					if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}

				}
			}
			catch
			{
				// Exceptions from the request, from reading the body, or from null fields such as
				// email or loadMatches end here and get the same message as a rejected save.
				if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
				if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}
        }


        /// <summary>
        /// Same as loadPoolsExist_J17 for matchday 18, which has two match slots. Ids 181 and 182
        /// map to slots 1 and 2 (18 × 10 + 2 = 182), and every other id is ignored.
        /// </summary>
        async void loadPoolsExist_J18()
        {

            try
            {

                var requestUriLoadPoolsExist = new Uri(Settings.GROUP);
                var valuesLoadPoolsExist = new[]
                {
                   new KeyValuePair<string, string>("email", email.ToString()),
                   new KeyValuePair<string, string>("idJornada", "18"),
                   new KeyValuePair<string, string>("room", room.ToString()),
                   new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                   new KeyValuePair<string, string>("loadPools", "loadPools")

                };
                var contentLoadPoolsExist = new FormUrlEncodedContent(valuesLoadPoolsExist);
                var responseLoadPoolsExist = await clientLoadPoolsExist.PostAsync(requestUriLoadPoolsExist, contentLoadPoolsExist);

                var responseTextLoadPoolsExist = responseLoadPoolsExist.Content.ReadAsStringAsync().Result;

                LoadPools loadPools = JsonConvert.DeserializeObject<LoadPools>(responseTextLoadPoolsExist);



                foreach (var quiniela in loadPools.quiniela)
                {

                    // If loadPoolsExist_J17 ran earlier on the same page, its marks in slots 1 and
                    // 2 stay, because this loop only sets flags and images.
                    if (quiniela.idPartido == 181) { 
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
                    if (quiniela.idPartido == 182)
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
                }
            }
            catch
            {
				if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
				if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}

		}

        /// <summary>
        /// Saves matchday 18 picks in the same way as savePools_J17, but fills only idPartidoP1 and
        /// idPartidoP2, from ids 181 and 182. The other six id and selection pairs are still posted
        /// with whatever those fields hold, so after a matchday 17 load or save on the same page,
        /// slots 3 and 4 carry that matchday's values.
        /// </summary>
        async void savePools_J18()
        {
            try{

            // The loop needs loadMatches to hold the matchday 18 list; an id it lacks leaves the
            // previous idPartidoPn in place.
            foreach (var partidos in loadMatches.partidos)
            {
                if (partidos.idPartido == 181)
                {
                    idPartidoP1 = partidos.idPartido.ToString();
                }             
                if (partidos.idPartido == 182)
                {
                    idPartidoP2 = partidos.idPartido.ToString();
                }              
            }
                var client = clientLoadPoolsExist;
				var requestUri = new Uri(Settings.GROUP);
				
                var values = new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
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
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "18"),
                    new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools")
                };
                var content = new FormUrlEncodedContent(values);
                var response = await client.PostAsync(requestUri, content);

                var responseText = response.Content.ReadAsStringAsync().Result;

                // Only an exact "1" body counts as success; anything else shows the alert on
                // Android and iOS.
                if (!responseText.Equals("1"))
                {
					if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
					if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}

				}
            }
			catch
			{
				if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
				if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
				{
					DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}
        }


        /// <summary>
        /// Result view for matchday 18, identical to seeResultJ17 apart from idJornada 18. It
        /// paints ivC1 to ivC4 from partido1 to partido4, while the matchday 18 pick methods use
        /// two slots. Failures are swallowed by the empty catch with no alert.
        /// </summary>
        async void seeResultJ18()
        {
			try
			{

				var requestUriLoadPoolsExist = new Uri(Settings.GROUP);


				var valuesLoadPoolsExist = new[]
				{
					new KeyValuePair<string, string>("email", email.ToString()),
					new KeyValuePair<string, string>("idJornada", "18"),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadResult", "loadResult")

				};

				var contentLoadPoolsExist = new FormUrlEncodedContent(valuesLoadPoolsExist);
				var responseLoadPoolsExist = await clientLoadResult.PostAsync(requestUriLoadPoolsExist, contentLoadPoolsExist);

				var responseTextLoadPoolsExist = responseLoadPoolsExist.Content.ReadAsStringAsync().Result;
				// A null reply object or a null partido value throws into the empty catch, leaving
				// the indicators painted so far as they are.
				LoadResults loadPools = JsonConvert.DeserializeObject<LoadResults>(responseTextLoadPoolsExist);



				foreach (var resultado in loadPools.resultado)
				{

					if (resultado.partido1.Equals("acierto"))
					{
						ivC1.BackgroundColor = Color.Green;
					}
					else
					{
						ivC1.BackgroundColor = Color.Red;
					}
					if (resultado.partido2.Equals("acierto"))
					{
						ivC2.BackgroundColor = Color.Green;
					}
					else
					{
						ivC2.BackgroundColor = Color.Red;
					}
					if (resultado.partido3.Equals("acierto"))
					{
						ivC3.BackgroundColor = Color.Green;
					}
					else
					{
						ivC3.BackgroundColor = Color.Red;
					}
					if (resultado.partido4.Equals("acierto"))
					{
						ivC4.BackgroundColor = Color.Green;
					}
					else
					{
						ivC4.BackgroundColor = Color.Red;
					}


					// Set on each pass, so the last result item's totals are the ones shown.
					lbResult.Text = "Resultado \n Aciertos: " + resultado.acierto + "\n Fallos: " + resultado.noacierto + "\n Puntos: " + resultado.puntos;


				}
			}
			catch
			{
			}
        }
    }
}
