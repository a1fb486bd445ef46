/*
 * Fetches saved choices for jornadas 13, 14 and 15 and shows them on the page's eight slots. Each
 * slot has local, empate and visitante images, a bool flag per image and a selectionP string. Each
 * method posts the same four form field names to Settings.INDIVIDUAL_CARGAR_PARTIDOS through
 * clientPoolsLoad, stores the reply text in the shared pools field, deserializes it as
 * Models.LoadPools and walks its quiniela list. An entry whose idPartido is the jornada number
 * times ten plus the slot number (131 to 138 for jornada 13) sets that slot's flag, image and
 * selection string. The methods only switch things on: nothing here clears a flag or resets an
 * image, so state from an earlier load stays.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace belvivex.Views
{
	public partial class PoolsIndividualResult : ContentPage
	{
		/// <summary>
		/// Being async void, the method returns to its caller at the first await and cannot be
		/// awaited, so callers get no signal when the slots are filled or if loading failed; the
		/// try/catch inside is the only error handling.
		/// </summary>
		async void jornada13_1()
		{
				// URI parsing, the request, and reading and parsing the reply all sit inside this
				// try; the empty catch at the end discards any exception, so a failed load leaves
				// the slots as they were.
				try {
					Uri AddCartRec = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
					// The body is sent as application/x-www-form-urlencoded: idUsuario and numero
					// come from the page's id and numero fields, idJornada is fixed at "13" for
					// this method, and cargar carries the literal text cargar.
					var contentAdd = new FormUrlEncodedContent (new[]
					{ 
						new KeyValuePair<string, string>("idUsuario", id.ToString()),
						new KeyValuePair<string, string>("idJornada", "13"),
						new KeyValuePair<string, string>("numero", numero.ToString()),
						new KeyValuePair<string, string>("cargar", "cargar"),
					});

					// The response status is not checked before reading, so an error reply's body
					// is parsed like any other; a body that is not valid JSON makes
					// DeserializeObject throw, which lands in the catch.
					var request = await clientPoolsLoad.PostAsync(AddCartRec, contentAdd);
					// pools is a field shared with the other jornada loaders, so whichever load
					// finishes last leaves its reply text there.
					pools = request.Content.ReadAsStringAsync().Result;

					// If the reply is the JSON literal null, DeserializeObject returns null,
					// reading quiniela throws and the catch ends the load; an empty quiniela list
					// changes nothing.
					foreach (var todo in JsonConvert.DeserializeObject<Models.LoadPools>(pools).quiniela) {
						// Slot ids follow jornada * 10 + slot: 13 * 10 + 1 = 131 for slot 1, up to
						// 138 for slot 8; any other idPartido, such as 139 or an id from another
						// jornada, matches none of these checks and is ignored.
						if (todo.idPartido == 131) {
							// The three valor checks are separate ifs rather than else-ifs, but
							// one string can equal at most one of them, so at most one branch runs
							// per entry; any other valor, including null, leaves the slot
							// untouched.
							if (todo.valor == "local") {
								blLP1 = true;
								// Assigning a string to Source works through Xamarin.Forms'
								// implicit conversion from string to a file ImageSource, so this
								// shows the Checked.png image.
								localP1.Source = "Checked.png";
								selectionP1 = "local";
							} if (todo.valor == "empate") {
								blEP1 = true;
								empateP1.Source = "Checked.png";
								selectionP1 = "empate";
							} if (todo.valor == "visitante") {
								blVP1 = true;
								visitanteP1.Source = "Checked.png";
								selectionP1 = "visitante";
							}
						} if (todo.idPartido == 132) {
							if (todo.valor == "local") {
								blLP2 = true;
								localP2.Source = "Checked.png";
								selectionP2 = "local";
							} if (todo.valor == "empate") {
								blEP2 = true;
								empateP2.Source = "Checked.png";
								selectionP2 = "empate";
							} if (todo.valor == "visitante") {
								blVP2 = true;
								visitanteP2.Source = "Checked.png";
								selectionP2 = "visitante";
							}
						} if (todo.idPartido == 133) {
							if (todo.valor == "local") {
								blLP3 = true;
								localP3.Source = "Checked.png";
								selectionP3 = "local";
							} if (todo.valor == "empate") {
								blEP3 = true;
								empateP3.Source = "Checked.png";
								selectionP3 = "empate";
							} if (todo.valor == "visitante") {
								blVP3 = true;
								visitanteP3.Source = "Checked.png";
								selectionP3 = "visitante";
							}
						} if (todo.idPartido == 134) {
							if (todo.valor == "local") {
								blLP4 = true;
								localP4.Source = "Checked.png";
								selectionP4 = "local";
							} if (todo.valor == "empate") {
								blEP4 = true;
								empateP4.Source = "Checked.png";
								selectionP4 = "empate";
							} if (todo.valor == "visitante") {
								blVP4 = true;
								visitanteP4.Source = "Checked.png";
								selectionP4 = "visitante";
							}
						} if (todo.idPartido == 135) {
							if (todo.valor == "local") {
								blLP5 = true;
								localP5.Source = "Checked.png";
								selectionP5 = "local";
							} if (todo.valor == "empate") {
								blEP5 = true;
								empateP5.Source = "Checked.png";
								selectionP5 = "empate";
							} if (todo.valor == "visitante") {
								blVP5 = true;
								visitanteP5.Source = "Checked.png";
								selectionP5 = "visitante";
							}
						} if (todo.idPartido == 136) {
							if (todo.valor == "local") {
								blLP6 = true;
								localP6.Source = "Checked.png";
								selectionP6 = "local";
							} if (todo.valor == "empate") {
								blEP6 = true;
								empateP6.Source = "Checked.png";
								selectionP6 = "empate";
							} if (todo.valor == "visitante") {
								blVP6 = true;
								visitanteP6.Source = "Checked.png";
								selectionP6 = "visitante";
							}
						} if (todo.idPartido == 137) {
							if (todo.valor == "local") {
								blLP7 = true;
								localP7.Source = "Checked.png";
								selectionP7 = "local";
							} if (todo.valor == "empate") {
								blEP7 = true;
								empateP7.Source = "Checked.png";
								selectionP7 = "empate";
							} if (todo.valor == "visitante") {
								blVP7 = true;
								visitanteP7.Source = "Checked.png";
								selectionP7 = "visitante";
							}
						} if (todo.idPartido == 138) {
							if (todo.valor == "local") {
								blLP8 = true;
								localP8.Source = "Checked.png";
								selectionP8 = "local";
							} if (todo.valor == "empate") {
								blEP8 = true;
								empateP8.Source = "Checked.png";
								selectionP8 = "empate";
							} if (todo.valor == "visitante") {
								blVP8 = true;
								visitanteP8.Source = "Checked.png";
								selectionP8 = "visitante";
							}
						}
					}
				} catch (Exception) {}
		}

		/// <summary>
		/// Same load as jornada13_1, but for jornada 14: idJornada is sent as "14" and the
		/// recognised ids run from 141 to 148 for slots 1 to 8. It writes the very same slot
		/// fields, so calling it after another jornada loader adds to that loader's checks rather
		/// than replacing them.
		/// </summary>
		async void jornada14_1()
		{
				try {
					Uri AddCartRec = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS); 
					var contentAdd = new FormUrlEncodedContent(new[]
					{ 
						new KeyValuePair<string, string>("idUsuario", id.ToString()),
						new KeyValuePair<string, string>("idJornada", "14"),
						new KeyValuePair<string, string>("numero", numero.ToString()),
						new KeyValuePair<string, string>("cargar", "cargar"),
					});

					var request = await clientPoolsLoad.PostAsync(AddCartRec, contentAdd);
					// Waiting on Result here normally returns straight away, because
					// HttpClient.PostAsync by default completes only after the whole response body
					// has been buffered.
					pools = request.Content.ReadAsStringAsync().Result;

					// Worked case: an entry with idPartido 146 and valor "empate" gives 146 - 140
					// = 6, so blEP6, empateP6 and selectionP6 are set.
					foreach (var todo in JsonConvert.DeserializeObject<Models.LoadPools>(pools).quiniela) {
						if (todo.idPartido == 141) {
							if (todo.valor == "local") {
								blLP1 = true;
								localP1.Source = "Checked.png";
								selectionP1 = "local";
							} if (todo.valor == "empate") {
								blEP1 = true;
								empateP1.Source = "Checked.png";
								selectionP1 = "empate";
							} if (todo.valor == "visitante") {
								blVP1 = true;
								visitanteP1.Source = "Checked.png";
								selectionP1 = "visitante";
							}
						} if (todo.idPartido == 142) {
							if (todo.valor == "local") {
								blLP2 = true;
								localP2.Source = "Checked.png";
								selectionP2 = "local";
							} if (todo.valor == "empate") {
								blEP2 = true;
								empateP2.Source = "Checked.png";
								selectionP2 = "empate";
							} if (todo.valor == "visitante") {
								blVP2 = true;
								visitanteP2.Source = "Checked.png";
								selectionP2 = "visitante";
							}
						} if (todo.idPartido == 143) {
							if (todo.valor == "local") {
								blLP3 = true;
								localP3.Source = "Checked.png";
								selectionP3 = "local";
							} if (todo.valor == "empate") {
								blEP3 = true;
								empateP3.Source = "Checked.png";
								selectionP3 = "empate";
							} if (todo.valor == "visitante") {
								blVP3 = true;
								visitanteP3.Source = "Checked.png";
								selectionP3 = "visitante";
							}
						} if (todo.idPartido == 144) {
							if (todo.valor == "local") {
								blLP4 = true;
								localP4.Source = "Checked.png";
								selectionP4 = "local";
							} if (todo.valor == "empate") {
								blEP4 = true;
								empateP4.Source = "Checked.png";
								selectionP4 = "empate";
							} if (todo.valor == "visitante") {
								blVP4 = true;
								visitanteP4.Source = "Checked.png";
								selectionP4 = "visitante";
							}
						} if (todo.idPartido == 145) {
							if (todo.valor == "local") {
								blLP5 = true;
								localP5.Source = "Checked.png";
								selectionP5 = "local";
							} if (todo.valor == "empate") {
								blEP5 = true;
								empateP5.Source = "Checked.png";
								selectionP5 = "empate";
							} if (todo.valor == "visitante") {
								blVP5 = true;
								visitanteP5.Source = "Checked.png";
								selectionP5 = "visitante";
							}
						} if (todo.idPartido == 146) {
							if (todo.valor == "local") {
								blLP6 = true;
								localP6.Source = "Checked.png";
								selectionP6 = "local";
							} if (todo.valor == "empate") {
								blEP6 = true;
								empateP6.Source = "Checked.png";
								selectionP6 = "empate";
							} if (todo.valor == "visitante") {
								blVP6 = true;
								visitanteP6.Source = "Checked.png";
								selectionP6 = "visitante";
							}
						} if (todo.idPartido == 147) {
							if (todo.valor == "local") {
								blLP7 = true;
								localP7.Source = "Checked.png";
								selectionP7 = "local";
							} if (todo.valor == "empate") {
								blEP7 = true;
								empateP7.Source = "Checked.png";
								selectionP7 = "empate";
							} if (todo.valor == "visitante") {
								blVP7 = true;
								visitanteP7.Source = "Checked.png";
								selectionP7 = "visitante";
							}
						} if (todo.idPartido == 148) {
							if (todo.valor == "local") {
								blLP8 = true;
								localP8.Source = "Checked.png";
								selectionP8 = "local";
							} if (todo.valor == "empate") {
								blEP8 = true;
								empateP8.Source = "Checked.png";
								selectionP8 = "empate";
							} if (todo.valor == "visitante") {
								blVP8 = true;
								visitanteP8.Source = "Checked.png";
								selectionP8 = "visitante";
							}
						}
					}
				} catch (Exception) {}
		}

		/// <summary>
		/// Loads jornada 15: idJornada "15" and ids 151 to 158 for slots 1 to 8. Its form fields,
		/// error handling and slot updates match the jornada 13 and 14 loaders.
		/// </summary>
		async void jornada15_1()
		{
				try {
					Uri AddCartRec = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
					var contentAdd = new FormUrlEncodedContent (new[]
					{ 
						new KeyValuePair<string, string>("idUsuario", id.ToString()),
						new KeyValuePair<string, string>("idJornada", "15"),
						new KeyValuePair<string, string>("numero", numero.ToString()),
						new KeyValuePair<string, string>("cargar", "cargar"),
					});

					var request = await clientPoolsLoad.PostAsync(AddCartRec, contentAdd);
					pools = request.Content.ReadAsStringAsync().Result;

					// For example, an entry with idPartido 152 and valor "local" checks localP2,
					// sets blLP2 and stores "local" in selectionP2, while an entry with idPartido
					// 141 is ignored here.
					foreach (var todo in JsonConvert.DeserializeObject<Models.LoadPools>(pools).quiniela) {
						if (todo.idPartido == 151) {
							if (todo.valor == "local") {
								blLP1 = true;
								localP1.Source = "Checked.png";
								selectionP1 = "local";
							} if (todo.valor == "empate") {
								blEP1 = true;
								empateP1.Source = "Checked.png";
								selectionP1 = "empate";
							} if (todo.valor == "visitante") {
								blVP1 = true;
								visitanteP1.Source = "Checked.png";
								selectionP1 = "visitante";
							}
						} if (todo.idPartido == 152) {
							if (todo.valor == "local") {
								blLP2 = true;
								localP2.Source = "Checked.png";
								selectionP2 = "local";
							} if (todo.valor == "empate") {
								blEP2 = true;
								empateP2.Source = "Checked.png";
								selectionP2 = "empate";
							} if (todo.valor == "visitante") {
								blVP2 = true;
								visitanteP2.Source = "Checked.png";
								selectionP2 = "visitante";
							}
						} if (todo.idPartido == 153) {
							if (todo.valor == "local") {
								blLP3 = true;
								localP3.Source = "Checked.png";
								selectionP3 = "local";
							} if (todo.valor == "empate") {
								blEP3 = true;
								empateP3.Source = "Checked.png";
								selectionP3 = "empate";
							} if (todo.valor == "visitante") {
								blVP3 = true;
								visitanteP3.Source = "Checked.png";
								selectionP3 = "visitante";
							}
						} if (todo.idPartido == 154) {
							if (todo.valor == "local") {
								blLP4 = true;
								localP4.Source = "Checked.png";
								selectionP4 = "local";
							} if (todo.valor == "empate") {
								blEP4 = true;
								empateP4.Source = "Checked.png";
								selectionP4 = "empate";
							} if (todo.valor == "visitante") {
								blVP4 = true;
								visitanteP4.Source = "Checked.png";
								selectionP4 = "visitante";
							}
						} if (todo.idPartido == 155) {
							if (todo.valor == "local") {
								blLP5 = true;
								localP5.Source = "Checked.png";
								selectionP5 = "local";
							} if (todo.valor == "empate") {
								blEP5 = true;
								empateP5.Source = "Checked.png";
								selectionP5 = "empate";
							} if (todo.valor == "visitante") {
								blVP5 = true;
								visitanteP5.Source = "Checked.png";
								selectionP5 = "visitante";
							}
						} if (todo.idPartido == 156) {
							if (todo.valor == "local") {
								blLP6 = true;
								localP6.Source = "Checked.png";
								selectionP6 = "local";
							} if (todo.valor == "empate") {
								blEP6 = true;
								empateP6.Source = "Checked.png";
								selectionP6 = "empate";
							} if (todo.valor == "visitante") {
								blVP6 = true;
								visitanteP6.Source = "Checked.png";
								selectionP6 = "visitante";
							}
						} if (todo.idPartido == 157) {
							if (todo.valor == "local") {
								blLP7 = true;
								localP7.Source = "Checked.png";
								selectionP7 = "local";
							} if (todo.valor == "empate") {
								blEP7 = true;
								empateP7.Source = "Checked.png";
								selectionP7 = "empate";
							} if (todo.valor == "visitante") {
								blVP7 = true;
								visitanteP7.Source = "Checked.png";
								selectionP7 = "visitante";
							}
						} if (todo.idPartido == 158) {
							if (todo.valor == "local") {
								blLP8 = true;
								localP8.Source = "Checked.png";
								selectionP8 = "local";
							} if (todo.valor == "empate") {
								blEP8 = true;
								empateP8.Source = "Checked.png";
								selectionP8 = "empate";
							} if (todo.valor == "visitante") {
								blVP8 = true;
								visitanteP8.Source = "Checked.png";
								selectionP8 = "visitante";
							}
						}
					}
				} catch (Exception) {}
		}
	}
}
