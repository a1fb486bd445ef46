/*
 * Restores a player's saved picks on this page for one of three matchdays. Each load method posts
 * the user id, the matchday, the numero value and a fixed cargar marker to one server endpoint,
 * then parses the JSON reply into LoadPools and walks its quiniela entries. In each entry,
 * idPartido selects one of eight match rows and valor selects home, draw or away. The method then
 * sets that row's boolean flag, shows Checked.png on the option's image and stores the choice in
 * the row's selection field. All three methods write the same eight rows of fields, so the last
 * load to finish decides each row, and nothing is ever unchecked.
 */
using belvivex.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	// Compiles the page's XAML at build time, so markup errors show up when building rather than
	// when the page is first created.
#pragma warning disable CS0436 // El tipo 'PoolsIndividualResult' entra en conflicto con el tipo importado 'PoolsIndividualResult', utilizando el tipo definido en el ensamblado actual
	public partial class PoolsIndividualResult : ContentPage
#pragma warning restore CS0436 // El tipo 'PoolsIndividualResult' entra en conflicto con el tipo importado 'PoolsIndividualResult', utilizando el tipo definido en el ensamblado actual
	{
		/// <summary>
		/// Loads matchday 10. Being async void, it returns to its caller at the first await and
		/// cannot be awaited, so the caller cannot tell when the marks are in place or whether the
		/// load failed. The rest of the method runs on the calling synchronization context, so it
		/// should be started from the UI thread because the loop sets image sources directly.
		/// </summary>
		public async void jornada10_1()
		{
			// Every failure below lands in the catch at the end, which shows the server-error
			// alert, whether it comes from the network call, a body that is not JSON or a null
			// quiniela list. Marks set before the failure stay in place, so a load can stop partway
			// through the eight rows.
			try
			{
				var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

				// These are the form fields the endpoint receives. idUsuario and numero come from
				// fields of the page, idJornada is the matchday as text, and cargar is a fixed
				// marker. Only idJornada differs between the three load methods.
				var parameters = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada",  "10"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("cargar",  "cargar" ),
				});

				// The HTTP status is not checked, so an error reply is still read and handed to
				// the JSON parser.
				var response = await clientPoolsLoad.PostAsync(uri, parameters);
				 // The body is kept in the shared pools field, which each load overwrites. .Result
				 // waits for the body read without awaiting it.
				 pools = response.Content.ReadAsStringAsync().Result;
				// If the server returns an empty body or the literal null, data is null and the
				// loop throws; the catch shows the server-error alert.
				var data = JsonConvert.DeserializeObject<LoadPools>(pools);

				// Entries are applied in reply order, and entries for other match ids are ignored.
				// If the same match appears twice with different values, both options end up
				// checked and the selection field holds the later value. For example, 101 local
				// followed by 101 empate leaves blLP1 and blEP1 true and selectionP1 set to
				// "empate".
				foreach (Quiniela quiniela in data.quiniela)
				{
					// Match ids are the matchday times ten plus the row number. Here 101 through
					// 108 map to rows 1 through 8, as 111–118 and 121–128 do in the other two
					// methods.
					if (quiniela.idPartido == 101)
					{
						// The comparisons are exact and case-sensitive, so any other value, such
						// as "Local" or an empty string, leaves the row unmarked. The three tests
						// are separate ifs, but at most one can match because the strings differ.
						if (quiniela.valor == "local")
						{
							// The flag, the image and the selection field are set together so the
							// row's visible check and its stored choice agree. None of them is
							// cleared first, so a mark from an earlier load stays alongside the
							// new one.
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
					// Row 2 repeats the row 1 pattern with the P2 fields, and rows 3 to 8 follow
					// the same way, each with its own flag, image and selection field.
					if (quiniela.idPartido == 102)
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
					if (quiniela.idPartido == 103)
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
					if (quiniela.idPartido == 104)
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
					if (quiniela.idPartido == 105)
					{
						if (quiniela.valor == "local")
						{
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}
					if (quiniela.idPartido == 106)
					{
						if (quiniela.valor == "local")
						{
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}
					if (quiniela.idPartido == 107)
					{
						if (quiniela.valor == "local")
						{
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}
					// Row 8 is the last row, so an id such as 109 has no branch and is dropped.
					if (quiniela.idPartido == 108)
					{
						if (quiniela.valor == "local")
						{
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (quiniela.valor == "visitante")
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
				await DisplayAlert("Error", "Error en el servidor de Belbenix, intente mas tarde", "De acuerdo");
			}

		}
		/// <summary>
		/// Loads matchday 11 into the same eight rows that matchday 10 uses. Running it after
		/// cargarJornada10 on the same page does not reset the rows. Picks from both matchdays can
		/// therefore end up checked together, with the later load deciding each selection field.
		/// </summary>
		public async void jornada11_1()
		{
			try
			{
				var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

				// This is the same request as for matchday 10, except that idJornada is 11.
				var parameters = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", "11"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("cargar",  "cargar" ),
				});

				var response = await clientPoolsLoad.PostAsync(uri, parameters);
				 // This overwrites pools, so after several loads the field holds only the reply
				 // read last.
				 pools = response.Content.ReadAsStringAsync().Result;
				var data = JsonConvert.DeserializeObject<LoadPools>(pools);

				foreach (Quiniela quiniela in data.quiniela)
				{
					// Ids 111 to 118 map to rows 1 to 8. For example, 113 with valor visitante
					// sets blVP3, checks visitanteP3 and stores "visitante" in selectionP3.
					if (quiniela.idPartido == 111)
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
					if (quiniela.idPartido == 112)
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
					if (quiniela.idPartido == 113)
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
					if (quiniela.idPartido == 114)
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
					if (quiniela.idPartido == 115)
					{
						if (quiniela.valor == "local")
						{
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}
					if (quiniela.idPartido == 116)
					{
						if (quiniela.valor == "local")
						{
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}
					if (quiniela.idPartido == 117)
					{
						if (quiniela.valor == "local")
						{
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}
					// Match 118 fills row 8, the last row for this matchday.
					if (quiniela.idPartido == 118)
					{
						if (quiniela.valor == "local")
						{
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (quiniela.valor == "visitante")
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
				await DisplayAlert("Error", "Error en el servidor de Belbenix, intente mas tarde", "De acuerdo");
			}

		}
		/// <summary>
		/// Loads matchday 12 the same way, and into the same rows, as the other two methods.
		/// </summary>
		public async void jornada12_1()
		{
			try
			{
				var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

				// idJornada 12 has to agree with the 121–128 ids tested below. If the reply
				// carried other ids, no entry would match and the page would stay unchanged
				// without any error.
				var parameters = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", "12"),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("cargar",  "cargar" ),
				});

				var response = await clientPoolsLoad.PostAsync(uri, parameters);
				 pools = response.Content.ReadAsStringAsync().Result;
				var data = JsonConvert.DeserializeObject<LoadPools>(pools);

				// An empty quiniela list leaves every row as it was, with no error raised.
				foreach (Quiniela quiniela in data.quiniela)
				{
					if (quiniela.idPartido == 121)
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
					if (quiniela.idPartido == 122)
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
					if (quiniela.idPartido == 123)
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
					if (quiniela.idPartido == 124)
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
					if (quiniela.idPartido == 125)
					{
						if (quiniela.valor == "local")
						{
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}
					}
					if (quiniela.idPartido == 126)
					{
						if (quiniela.valor == "local")
						{
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}
					}
					if (quiniela.idPartido == 127)
					{
						if (quiniela.valor == "local")
						{
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (quiniela.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}
					}
					// Match 128 is the eighth and last row for matchday 12. After the loop nothing
					// refreshes or resets the page, so only the fields and images set above
					// reflect this load.
					if (quiniela.idPartido == 128)
					{
						if (quiniela.valor == "local")
						{
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (quiniela.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (quiniela.valor == "visitante")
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
				await DisplayAlert("Error", "Error en el servidor de Belbenix, intente mas tarde", "De acuerdo");
			}

		}
	}
}
