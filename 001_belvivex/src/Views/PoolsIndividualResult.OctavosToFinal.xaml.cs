/*
 * Reloads a user's saved picks for the knockout stages, one method per stage from Octavos to
 * Final, and marks each saved choice on screen. Every method posts the same four-field form
 * through clientPoolsLoad to Settings.INDIVIDUAL_CARGAR_PARTIDOS, stores the raw reply in the
 * shared pools field, deserialises it into LoadPools and walks its quiniela list. Entries are
 * placed by idPartido, which is the stage number times ten plus the slot, so 163 is Octavos slot
 * 3. For a matching entry, the valor text sets that slot's flag, shows Checked.png on the chosen
 * image and records the choice in selectionPn.
 */
using System;
using System.Collections.Generic;
using Rg.Plugins.Popup.Extensions;
using System.Net.Http;
using Newtonsoft.Json;
using belvivex.Models;

using Xamarin.Forms;

namespace belvivex.Views
{
	public partial class PoolsIndividualResult : ContentPage
	{

		/// <summary>
		/// Octavos_1 sends idJornada 16 and places ids 161 to 168 into slots 1 to 8. It is async
		/// void, so its caller resumes at the first await and never sees the outcome.
		/// </summary>
		public async void Octavos_1()
		{
			// The bare catch below swallows every failure, whether from the request, the read or
			// the parse, with no message, so a failed load just leaves the slots unmarked.
			try
			{
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				// idJornada is a fixed string here rather than the page's jornada field, while id
				// and numero come from the page. The value of the cargar field repeats its name.
				var values = new[]
				{
					new KeyValuePair<string, string>("idUsuario",id.ToString()),
					new KeyValuePair<string, string>("idJornada","16"),
					new KeyValuePair<string, string>("numero",numero.ToString()),
					new KeyValuePair<string, string>("cargar","cargar")
				};

				var content = new FormUrlEncodedContent(values);
				// The status code is not checked; whatever body comes back is read and parsed.
				var response = await clientPoolsLoad.PostAsync(uri, content);
				// pools is shared with the other loaders, and each call overwrites it with its own
				// reply.
				pools = response.Content.ReadAsStringAsync().Result;

				// A null quiniela list makes foreach throw, and the catch absorbs it.
				foreach (var m in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
				{
					// The id tests are separate ifs, but an entry can match only one id, so it
					// changes at most one slot.
					if (m.idPartido == 161)
					{
						// Flags are only ever set to true here, never cleared. With two entries
						// for the same id, say local then empate, both blLP1 and blEP1 end up
						// true, both images show the check, and selectionP1 keeps the later value,
						// empate. A valor outside the three words changes nothing.
						if (m.valor == "local")
						{
							blLP1 = true;
							// Checked.png replaces the image on the chosen control only; the other
							// two keep whatever they showed, because nothing here resets them.
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (m.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}

					}
					if (m.idPartido == 162)
					{
						if (m.valor == "local")
						{
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (m.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}

					}
					if (m.idPartido == 163)
					{
						if (m.valor == "local")
						{
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (m.valor == "empate")
						{
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}

					}
					if (m.idPartido == 164)
					{
						if (m.valor == "local")
						{
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (m.valor == "empate")
						{
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP4 = true;
							visitanteP4.Source = "Checked.png";
							selectionP4 = "visitante";
						}

					}
					if (m.idPartido == 165)
					{
						if (m.valor == "local")
						{
							blLP5 = true;
							localP5.Source = "Checked.png";
							selectionP5 = "local";
						}
						if (m.valor == "empate")
						{
							blEP5 = true;
							empateP5.Source = "Checked.png";
							selectionP5 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP5 = true;
							visitanteP5.Source = "Checked.png";
							selectionP5 = "visitante";
						}

					}
					if (m.idPartido == 166)
					{
						if (m.valor == "local")
						{
							blLP6 = true;
							localP6.Source = "Checked.png";
							selectionP6 = "local";
						}
						if (m.valor == "empate")
						{
							blEP6 = true;
							empateP6.Source = "Checked.png";
							selectionP6 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP6 = true;
							visitanteP6.Source = "Checked.png";
							selectionP6 = "visitante";
						}

					}
					if (m.idPartido == 167)
					{
						if (m.valor == "local")
						{
							blLP7 = true;
							localP7.Source = "Checked.png";
							selectionP7 = "local";
						}
						if (m.valor == "empate")
						{
							blEP7 = true;
							empateP7.Source = "Checked.png";
							selectionP7 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP7 = true;
							visitanteP7.Source = "Checked.png";
							selectionP7 = "visitante";
						}

					}
					if (m.idPartido == 168)
					{
						if (m.valor == "local")
						{
							blLP8 = true;
							localP8.Source = "Checked.png";
							selectionP8 = "local";
						}
						if (m.valor == "empate")
						{
							blEP8 = true;
							empateP8.Source = "Checked.png";
							selectionP8 = "empate";
						}
						if (m.valor == "visitante")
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
			}
		}
		/// <summary>
		/// Cuartos_1 sends idJornada 17 and places only ids 171 to 174, so it never touches slots 5
		/// to 8.
		/// </summary>
		public async void Cuartos_1()
		{
			try
			{
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				var values = new[]
				{
					new KeyValuePair<string, string>("idUsuario",id.ToString()),
					new KeyValuePair<string, string>("idJornada","17"),
					new KeyValuePair<string, string>("numero",numero.ToString()),
					new KeyValuePair<string, string>("cargar","cargar")
				};

				var content = new FormUrlEncodedContent(values);
				var response = await clientPoolsLoad.PostAsync(uri, content);
				// Reading through .Result blocks until the body is in; a failure surfaces as
				// AggregateException, which the catch below still takes.
				pools = response.Content.ReadAsStringAsync().Result;

				foreach (var m in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
				{
					// The slot again follows the last digit, so 172 goes to slot 2.
					if (m.idPartido == 171)
					{
						if (m.valor == "local")
						{
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (m.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}

					}
					if (m.idPartido == 172)
					{
						if (m.valor == "local")
						{
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (m.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP2 = true;
							visitanteP2.Source = "Checked.png";
							selectionP2 = "visitante";
						}

					}
					if (m.idPartido == 173)
					{
						if (m.valor == "local")
						{
							blLP3 = true;
							localP3.Source = "Checked.png";
							selectionP3 = "local";
						}
						if (m.valor == "empate")
						{
							blEP3 = true;
							empateP3.Source = "Checked.png";
							selectionP3 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP3 = true;
							visitanteP3.Source = "Checked.png";
							selectionP3 = "visitante";
						}

					}
					if (m.idPartido == 174)
					{
						if (m.valor == "local")
						{
							blLP4 = true;
							localP4.Source = "Checked.png";
							selectionP4 = "local";
						}
						if (m.valor == "empate")
						{
							blEP4 = true;
							empateP4.Source = "Checked.png";
							selectionP4 = "empate";
						}
						if (m.valor == "visitante")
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
			}
		}

		/// <summary>
		/// Semifinales_1 sends idJornada 18 and handles ids 181 and 182 in slots 1 and 2.
		/// </summary>
		public async void Semifinales_1()
		{
			try
			{
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				var values = new[]
				{
					new KeyValuePair<string, string>("idUsuario",id.ToString()),
					new KeyValuePair<string, string>("idJornada","18"),
					new KeyValuePair<string, string>("numero",numero.ToString()),
					new KeyValuePair<string, string>("cargar","cargar")
				};

				var content = new FormUrlEncodedContent(values);
				var response = await clientPoolsLoad.PostAsync(uri, content);
				// A reply that is not valid JSON makes DeserializeObject throw, and the method
				// ends silently in the catch.
				pools = response.Content.ReadAsStringAsync().Result;

				// Entries for other stages, for example 171, match no test and are skipped.
				foreach (var m in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
				{
					if (m.idPartido == 181)
					{
						if (m.valor == "local")
						{
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (m.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}

					}
					if (m.idPartido == 182)
					{
						if (m.valor == "local")
						{
							blLP2 = true;
							localP2.Source = "Checked.png";
							selectionP2 = "local";
						}
						if (m.valor == "empate")
						{
							blEP2 = true;
							empateP2.Source = "Checked.png";
							selectionP2 = "empate";
						}
						if (m.valor == "visitante")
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
			}
		}

		/// <summary>
		/// Puesto_1 sends idJornada 19 and fills slot 1 from id 191 only.
		/// </summary>
		public async void Puesto_1()
		{
			try
			{
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				var values = new[]
				{
					new KeyValuePair<string, string>("idUsuario",id.ToString()),
					new KeyValuePair<string, string>("idJornada","19"),
					new KeyValuePair<string, string>("numero",numero.ToString()),
					new KeyValuePair<string, string>("cargar","cargar")
				};

				var content = new FormUrlEncodedContent(values);
				var response = await clientPoolsLoad.PostAsync(uri, content);
				pools = response.Content.ReadAsStringAsync().Result;

				foreach (var m in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
				{
					// valor is compared with ==, an ordinal, case-sensitive test, so Local marks
					// nothing, and a null valor simply matches nothing without throwing.
					if (m.idPartido == 191)
					{
						if (m.valor == "local")
						{
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (m.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}

					}
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Final_1 sends idJornada 20 and fills slot 1 from id 201 only; apart from these numbers
		/// its steps match Puesto_1.
		/// </summary>
		public async void Final_1()
		{
			try
			{
				// All five stages use this same endpoint; only idJornada and the ids differ.
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				var values = new[]
				{
					new KeyValuePair<string, string>("idUsuario",id.ToString()),
					new KeyValuePair<string, string>("idJornada","20"),
					new KeyValuePair<string, string>("numero",numero.ToString()),
					new KeyValuePair<string, string>("cargar","cargar")
				};

				var content = new FormUrlEncodedContent(values);
				var response = await clientPoolsLoad.PostAsync(uri, content);
				// This reply replaces whatever an earlier loader left in pools.
				pools = response.Content.ReadAsStringAsync().Result;

				foreach (var m in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
				{
					// If several entries carry 201, each one can set another flag, and selectionP1
					// ends with the value of the last one.
					if (m.idPartido == 201)
					{
						if (m.valor == "local")
						{
							blLP1 = true;
							localP1.Source = "Checked.png";
							selectionP1 = "local";
						}
						if (m.valor == "empate")
						{
							blEP1 = true;
							empateP1.Source = "Checked.png";
							selectionP1 = "empate";
						}
						if (m.valor == "visitante")
						{
							blVP1 = true;
							visitanteP1.Source = "Checked.png";
							selectionP1 = "visitante";
						}

					}
				}
			}
			catch
			{

			}
		}
	}

}
