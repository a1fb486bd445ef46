/*
 * Fills this pool screen for the round held in the page's jornada field, in one pass run by
 * SendResults. It parses the stored opening, lock and result times for all twenty rounds. It then
 * posts a loadMatches request to Settings.GROUP and shows as many of the eight fixed match rows as
 * the reply holds. Next it posts an existPoolsInvitado request with the invited user, the creator
 * and the room. The branch for the selected round writes the date label, copies teams and crests
 * into the rows by match id, disables the pick buttons once the lock time has passed, and calls
 * the round's own helpers for saved picks and for results. Any exception ends the pass early, and
 * on Android the popup shown over the page is dismissed in either case.
 */
using System.Collections.Generic;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;
using System.Net.Http;
using Newtonsoft.Json;
using belvivex.Models;
using Plugin.Connectivity;
using System.Diagnostics.Contracts;
using System;
using Com.OneSignal;
using Plugin.LocalNotifications;
using Rg.Plugins.Popup.Extensions;
using Toasts.Forms.Plugin.Abstractions;


namespace belvivex.Views
{
	public partial class PoolsGroupSee : ContentPage
	{
		/// <summary>
		/// Declared async void, so callers cannot await it or see its exceptions, and the try/catch
		/// inside has to absorb every failure. It reads the page fields jornada,
		/// idUsuario_invitado, room and idUsuario_crear, so these must be set before it runs. It
		/// writes the fields loadMatches, matches and dateNext.
		/// </summary>
		private async void SendResults()
		{
			// Covers the whole pass. A parse failure, a network error, a JSON reply that does not
			// fit, or an existence reply that is not a number all jump to the catch, which skips
			// every step after the failing one.
			try
			{
				// One pattern serves the clock value and all sixty stored settings: 24-hour time
				// with seconds first, then month/day/year. A Settings string that differs in any
				// way, for example a missing seconds part, makes ParseExact throw.
				string datetime = "HH:mm:ss MM/dd/yyyy";
				// The variable is named enUS but holds the es-MX culture, and this culture is used
				// for every ParseExact below. With this fixed, all-numeric pattern it mainly
				// supplies the date and time separators.
				CultureInfo enUS = new CultureInfo("es-MX");
				// Formats the current local time into the same pattern and parses it back, which
				// drops everything below whole seconds. As a result, n is compared with the stored
				// times at one-second resolution. Example: a clock reading of 18:00:05.700 becomes
				// 18:00:05.
				string m = DateTime.Now.ToString(datetime, enUS); var n = DateTime.ParseExact(m, datetime, enUS);
				// Both server requests go to this one endpoint. The posted form field loadMatches
				// or existPoolsInvitado tells the server which action to run.
				Uri uriG = new Uri(Settings.GROUP);
				// Three times are read for each round: the plain field, the Fq field, and the R
				// field. The Fq field drives the shown date and the pick lock, and results load
				// once the R time has passed. All sixty values are parsed here whatever round is
				// selected, so one malformed setting sends every round into the catch.
				DateTime d1 = DateTime.ParseExact(Settings.fechaJornada1, datetime, enUS); DateTime d1Fq = DateTime.ParseExact(Settings.fechaJornada1FQ, datetime, enUS); DateTime d1R = DateTime.ParseExact(Settings.fechaJornada1R, datetime, enUS);
				DateTime d2 = DateTime.ParseExact(Settings.fechaJornada2, datetime, enUS); DateTime d2Fq = DateTime.ParseExact(Settings.fechaJornada2FQ, datetime, enUS); DateTime d2R = DateTime.ParseExact(Settings.fechaJornada2R, datetime, enUS);
				DateTime d3 = DateTime.ParseExact(Settings.fechaJornada3, datetime, enUS); DateTime d3Fq = DateTime.ParseExact(Settings.fechaJornada3FQ, datetime, enUS); DateTime d3R = DateTime.ParseExact(Settings.fechaJornada3R, datetime, enUS);
				DateTime d4 = DateTime.ParseExact(Settings.fechaJornada4, datetime, enUS); DateTime d4Fq = DateTime.ParseExact(Settings.fechaJornada4FQ, datetime, enUS); DateTime d4R = DateTime.ParseExact(Settings.fechaJornada4R, datetime, enUS);
				DateTime d5 = DateTime.ParseExact(Settings.fechaJornada5, datetime, enUS); DateTime d5Fq = DateTime.ParseExact(Settings.fechaJornada5FQ, datetime, enUS); DateTime d5R = DateTime.ParseExact(Settings.fechaJornada5R, datetime, enUS);
				DateTime d6 = DateTime.ParseExact(Settings.fechaJornada6, datetime, enUS); DateTime d6Fq = DateTime.ParseExact(Settings.fechaJornada6FQ, datetime, enUS); DateTime d6R = DateTime.ParseExact(Settings.fechaJornada6R, datetime, enUS);
				DateTime d7 = DateTime.ParseExact(Settings.fechaJornada7, datetime, enUS); DateTime d7Fq = DateTime.ParseExact(Settings.fechaJornada7FQ, datetime, enUS); DateTime d7R = DateTime.ParseExact(Settings.fechaJornada7R, datetime, enUS);
				DateTime d8 = DateTime.ParseExact(Settings.fechaJornada8, datetime, enUS); DateTime d8Fq = DateTime.ParseExact(Settings.fechaJornada8FQ, datetime, enUS); DateTime d8R = DateTime.ParseExact(Settings.fechaJornada8R, datetime, enUS);
				DateTime d9 = DateTime.ParseExact(Settings.fechaJornada9, datetime, enUS); DateTime d9Fq = DateTime.ParseExact(Settings.fechaJornada9FQ, datetime, enUS); DateTime d9R = DateTime.ParseExact(Settings.fechaJornada9R, datetime, enUS);
				DateTime d10 = DateTime.ParseExact(Settings.fechaJornada10, datetime, enUS); DateTime d10Fq = DateTime.ParseExact(Settings.fechaJornada10FQ, datetime, enUS); DateTime d10R = DateTime.ParseExact(Settings.fechaJornada10R, datetime, enUS);
				DateTime d11 = DateTime.ParseExact(Settings.fechaJornada11, datetime, enUS); DateTime d11Fq = DateTime.ParseExact(Settings.fechaJornada11FQ, datetime, enUS); DateTime d11R = DateTime.ParseExact(Settings.fechaJornada11R, datetime, enUS);
				DateTime d12 = DateTime.ParseExact(Settings.fechaJornada12, datetime, enUS); DateTime d12Fq = DateTime.ParseExact(Settings.fechaJornada12FQ, datetime, enUS); DateTime d12R = DateTime.ParseExact(Settings.fechaJornada12R, datetime, enUS);
				DateTime d13 = DateTime.ParseExact(Settings.fechaJornada13, datetime, enUS); DateTime d13Fq = DateTime.ParseExact(Settings.fechaJornada13FQ, datetime, enUS); DateTime d13R = DateTime.ParseExact(Settings.fechaJornada13R, datetime, enUS);
				DateTime d14 = DateTime.ParseExact(Settings.fechaJornada14, datetime, enUS); DateTime d14Fq = DateTime.ParseExact(Settings.fechaJornada14FQ, datetime, enUS); DateTime d14R = DateTime.ParseExact(Settings.fechaJornada14R, datetime, enUS);
				DateTime d15 = DateTime.ParseExact(Settings.fechaJornada15, datetime, enUS); DateTime d15Fq = DateTime.ParseExact(Settings.fechaJornada15FQ, datetime, enUS); DateTime d15R = DateTime.ParseExact(Settings.fechaJornada15R, datetime, enUS);
				// Rounds 16 to 20 read the Octavos, Cuartos, Semifinales, Puesto and Final
				// settings. They reuse the dN, dNFq and dNR naming, so their branches below follow
				// the same shape as rounds 1 to 15.
				DateTime d16 = DateTime.ParseExact(Settings.fechaOctavos, datetime, enUS); DateTime d16Fq = DateTime.ParseExact(Settings.fechaOctavosFQ, datetime, enUS); DateTime d16R = DateTime.ParseExact(Settings.fechaOctavosR, datetime, enUS);
				DateTime d17 = DateTime.ParseExact(Settings.fechaCuartos, datetime, enUS); DateTime d17Fq = DateTime.ParseExact(Settings.fechaCuartosFQ, datetime, enUS); DateTime d17R = DateTime.ParseExact(Settings.fechaCuartosR, datetime, enUS);
				DateTime d18 = DateTime.ParseExact(Settings.fechaSemifinales, datetime, enUS); DateTime d18Fq = DateTime.ParseExact(Settings.fechaSemifinalesFQ, datetime, enUS); DateTime d18R = DateTime.ParseExact(Settings.fechaSemifinalesR, datetime, enUS);
				DateTime d19 = DateTime.ParseExact(Settings.fechaPuesto, datetime, enUS); DateTime d19Fq = DateTime.ParseExact(Settings.fechaPuestoFQ, datetime, enUS); DateTime d19R = DateTime.ParseExact(Settings.fechaPuestoR, datetime, enUS);
				DateTime d20 = DateTime.ParseExact(Settings.fechaFinal, datetime, enUS); DateTime d20Fq = DateTime.ParseExact(Settings.fechaFinalFQ, datetime, enUS); DateTime d20R = DateTime.ParseExact(Settings.fechaFinalR, datetime, enUS);

				// Request for the selected round's matches. idJornada carries the round number as
				// decimal text, and the loadMatches field names the action.
				var formLoadMatches = new FormUrlEncodedContent(new[] {                    
						new KeyValuePair<string, string>("idJornada", jornada.ToString()),
						new KeyValuePair<string, string>("loadMatches", "loadMatches"),               
					});
				// Sent on the page's clientLoadMatches client. The await frees the UI thread
				// during the request and resumes on the caller's context, which the control
				// updates below need.
				var com = await clientLoadMatches.PostAsync(uriG, formLoadMatches);
				// Reads the reply as text. For deserialisation to succeed, the text must be JSON
				// with a partidos list of Partido objects.
				var resp = com.Content.ReadAsStringAsync().Result;
				// Deserialises the reply into LoadMatches and stores it in the page field of that
				// name. Every round branch below iterates this same object.
				loadMatches = JsonConvert.DeserializeObject<LoadMatches>(resp);
				// The number of matches decides how many rows become visible. If the reply had no
				// partidos list, reading Count throws a NullReferenceException and the catch takes
				// over.
				matches = loadMatches.partidos.Count;
				// Rows are shown cumulatively from the top, so a count of 3 shows slP1, slP2 and
				// slP3. Only counts of 1, 2, 3, 4 and 8 are handled. Any other count, including 0,
				// leaves every row's visibility as it was.
				if (matches == 1)
				{
					slP1.IsVisible = true;
				}
				else if (matches == 2)
				{
					slP1.IsVisible = true; slP2.IsVisible = true;
				}
				else if (matches == 3)
				{
					slP1.IsVisible = true; slP2.IsVisible = true;
					slP3.IsVisible = true;
				}
				else if (matches == 4)
				{
					slP1.IsVisible = true; slP2.IsVisible = true;
					slP3.IsVisible = true; slP4.IsVisible = true;
				}
				else if (matches == 8)
				{
					slP1.IsVisible = true; slP2.IsVisible = true;
					slP3.IsVisible = true; slP4.IsVisible = true;
					slP5.IsVisible = true; slP6.IsVisible = true;
					slP7.IsVisible = true; slP8.IsVisible = true;
				}
				/*Validar si ya tiene su quiniela agregada*/
				var fromUrlExist = new FormUrlEncodedContent(new[] {                    
					new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
					new KeyValuePair<string, string>("idJornada", jornada.ToString()),
					new KeyValuePair<string, string>("room", room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("existPoolsInvitado", "existPoolsInvitado"),
				});
				// The second request, on the separate clientexistPoolsInvitado client, asks
				// whether the invited user already has picks for this round in this creator's
				// room. It runs before any round branch, so every branch can use its answer.
				var resultExist = await clientexistPoolsInvitado.PostAsync(uriG, fromUrlExist);
				// content holds the raw reply text. Each branch converts it with Convert.ToInt16
				// and treats exactly 1 as "picks exist". Text that is not a whole number in the
				// Int16 range throws and jumps to the catch. A reply of 0 or any other number only
				// skips loading the saved picks.
				string content = resultExist.Content.ReadAsStringAsync().Result;
				/*Jornada 1*/
				if (jornada == 1)
				{
					// Formats round 1's Fq time as weekday name, day number and month name.
					// String.Format is called without a provider, so the names follow the device's
					// current culture, not es-MX. The shown date is therefore the date on which
					// picking locks.
					dateNext = String.Format("{0:dddd d MMMM}", d1Fq);
					lbJornada.Text = dateNext; 
					// The results label shows a prepared string taken straight from Settings.
					// Nothing in this method computes it.
					lbResult.Text = Settings.rFechaJ1;
					// Rows are filled by match id, not by list position. For round N the ids run
					// from N*10+1 to N*10+8, so for round 1 id 11 goes to row 1 and id 18 to row
					// 8. An id outside that range is ignored, and a row whose id is missing from
					// the reply keeps its previous content.
					foreach (Partido p in loadMatches.partidos)
					{
						// Example: a Partido with idPartido 13 fails the checks for 11 and 12 and
						// fills ivL3, lbL3, lbV3 and ivV3. Each match is tested against all eight
						// ids, not only until one matches.
						if (p.idPartido == 11)
						{
							// Crest sources are assigned from the string form of LocalImagen and
							// VisitanteImagen. Xamarin.Forms converts a string to a URI image
							// source when it is an absolute URI and to a file image source
							// otherwise. A null image field throws here and ends the pass in the
							// catch.
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 12)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 13)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 14)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 15)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 16)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 17)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 18)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// CompareTo below zero means the lock time is strictly earlier than now.
					// Example: with the lock at 18:00:00, a check at 18:00:01 disables picking,
					// while a check at exactly 18:00:00 leaves it open. The local, draw and
					// visitor buttons of all eight rows are disabled, including rows hidden for
					// this round.
					if (d1Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// Only a reply of exactly 1 calls jornada1_1. This runs after the lock step,
					// so any saved picks load with the buttons already in their final enabled
					// state.
					if (Convert.ToInt16(content) == 1)
					{
						jornada1_1();
					}
					// Results load once now is past d1R. This check is independent of the lock and
					// of the existence reply, so a user with no saved picks still reaches
					// jornada1_1_loadResult.
					if (d1R.CompareTo(n) < 0)
					{
						jornada1_1_loadResult();
					}
					/*Jornada 1*/
					loader.IsRunning = false;
					// The spinner is stopped inside each branch. It therefore stops only when
					// jornada is 1 to 20 and the branch ran to its end without throwing.
					loader.IsVisible = false;
				}
				/*Jornada 2*/
				if (jornada == 2)
				{
					// Round 2 uses d2Fq for both the heading and the lock, so the date shown is
					// the date on which picking closes.
					dateNext = String.Format("{0:dddd d MMMM}", d2Fq);
					lbJornada.Text = dateNext; 
					// Shows the prepared results string for round 2 from Settings.rFechaJ2.
					lbResult.Text = Settings.rFechaJ2;
					// Round 2 ids run from 21 to 28 (2*10+1 to 2*10+8). Example: a reply holding
					// ids 21, 22 and 25 fills rows 1, 2 and 5 and leaves the others unchanged.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 21)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 22)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 23)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 24)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 25)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 26)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 27)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 28)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// The lock is decided by d2Fq, the same value formatted into the heading
					// above.
					if (d2Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// Saved round 2 picks are loaded through jornada2_1 only when the existence
					// reply is exactly 1.
					if (Convert.ToInt16(content) == 1)
					{
						jornada2_1();
					}
					// d2R alone decides whether jornada2_1_loadResult runs. The lock and result
					// checks are independent, so which one takes effect first depends only on the
					// two stored times.
					if (d2R.CompareTo(n) < 0)
					{
						jornada2_1_loadResult();
					}
					/*Jornada 2*/
					loader.IsRunning = false;
					// Together with the previous line, this hides the spinner for round 2 once the
					// branch is done.
					loader.IsVisible = false;
				}
				/*Jornada 3*/
				if (jornada == 3)
				{
					// The round 3 heading comes from d3Fq, which also drives the lock check below.
					dateNext = String.Format("{0:dddd d MMMM}", d3Fq);
					lbJornada.Text = dateNext;
					lbResult.Text = Settings.rFechaJ3;
					// Round 3 ids are 31 to 38. Example: id 34 passes only the fourth check and
					// fills ivL4, lbL4, lbV4 and ivV4.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 31)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 32)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 33)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 34)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 35)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 36)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 37)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 38)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// Once d3Fq is earlier than now, picking for every row of round 3 is disabled.
					if (d3Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// A reply of 1 calls jornada3_1. A reply of 0 skips it and leaves the rows
					// without saved picks from this method.
					if (Convert.ToInt16(content) == 1)
					{
						jornada3_1();
					}
					// Calls jornada3_1_loadResult once the round 3 result time has passed.
					if (d3R.CompareTo(n) < 0)
					{
						jornada3_1_loadResult();
					}
					/*Jornada 3*/
					loader.IsRunning = false;
					// The spinner stops for round 3 only when this point is reached.
					loader.IsVisible = false;
				}
				/*Jornada 4*/
				if (jornada == 4)
				{
					// Round 4 sets both labels on one line: the heading from d4Fq and the results
					// text from Settings.rFechaJ4.
					dateNext = String.Format("{0:dddd d MMMM}", d4Fq);
					lbJornada.Text = dateNext; lbResult.Text = Settings.rFechaJ4;
					// Round 4 ids are 41 to 48 (4*10+1 to 4*10+8). Any id the reply lacks leaves
					// its row as it was.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 41)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 42)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 43)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 44)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 45)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 46)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 47)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 48)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// d4Fq is the lock time for round 4. With the lock at 12:00:00 and now at
					// 12:00:30, all buttons are disabled.
					if (d4Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// Loads the invited user's saved round 4 picks only when the server replied 1.
					if (Convert.ToInt16(content) == 1)
					{
						jornada4_1();
					}
					// Results for round 4 load when d4R is earlier than now, whether or not picks
					// exist.
					if (d4R.CompareTo(n) < 0)
					{
						jornada4_1_loadResult();
					}
					/*Jornada 4*/
					loader.IsRunning = false;
					// The spinner for round 4 is hidden here.
					loader.IsVisible = false;
				}
				/*Jornada 5*/
				if (jornada == 5)
				{
					// The round 5 heading shows d5Fq in the device culture's long day and month
					// names.
					dateNext = String.Format("{0:dddd d MMMM}", d5Fq);
					lbJornada.Text = dateNext;
					lbResult.Text = Settings.rFechaJ5;
					// Round 5 ids are 51 to 58. For example, id 58 fills row 8, which is visible
					// only when the reply held eight matches.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 51)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 52)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 53)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 54)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 55)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 56)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 57)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 58)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// The round 5 lock compares d5Fq with n at whole-second precision.
					if (d5Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// jornada5_1 runs only when the existence reply is exactly 1.
					if (Convert.ToInt16(content) == 1)
					{
						jornada5_1();
					}
					// jornada5_1_loadResult runs once d5R has passed.
					if (d5R.CompareTo(n) < 0)
					{
						jornada5_1_loadResult();
					}
					/*Jornada 5*/
					loader.IsRunning = false;
					// The spinner stops for round 5.
					loader.IsVisible = false;
				}
				/*Jornada 6*/
				if (jornada == 6)
				{
					// The round 6 heading and lock both come from d6Fq.
					dateNext = String.Format("{0:dddd d MMMM}", d6Fq);
					lbJornada.Text = dateNext;
					lbResult.Text = Settings.rFechaJ6;
					// Round 6 ids run from 61 to 68. Example: id 66 fills ivL6, lbL6, lbV6 and
					// ivV6.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 61)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 62)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 63)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 64)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 65)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 66)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 67)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 68)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// Past d6Fq, the three pick buttons of every row are disabled for round 6.
					if (d6Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// Saved round 6 picks load through jornada6_1 when the server replied 1.
					if (Convert.ToInt16(content) == 1)
					{
						jornada6_1();
					}
					// Round 6 results load through jornada6_1_loadResult after d6R.
					if (d6R.CompareTo(n) < 0)
					{
						jornada6_1_loadResult();
					}
					/*Jornada 6*/
					loader.IsRunning = false;
					// The spinner is hidden at the end of the round 6 branch.
					loader.IsVisible = false;
				}
				/*Jornada 7*/
				if (jornada == 7)
				{
					// Round 7 shows d7Fq as the heading date.
					dateNext = String.Format("{0:dddd d MMMM}", d7Fq);
					lbJornada.Text = dateNext;
					lbResult.Text = Settings.rFechaJ7;
					// Round 7 ids are 71 to 78 (7*10+slot). An id such as 79 would match no row
					// and be ignored.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 71)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 72)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 73)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 74)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 75)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 76)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 77)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 78)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// The lock for round 7 applies once d7Fq is strictly before now.
					if (d7Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// A reply of 1 calls jornada7_1 to show the invited user's existing round 7
					// picks.
					if (Convert.ToInt16(content) == 1)
					{
						jornada7_1();
					}
					// Round 7 results load after d7R.
					if (d7R.CompareTo(n) < 0)
					{
						jornada7_1_loadResult();
					}
					/*Jornada 7*/
					loader.IsRunning = false;
					// The spinner stops for round 7.
					loader.IsVisible = false;
				}
				/*Jornada 8*/
				if (jornada == 8)
				{
					// The round 8 heading uses d8Fq.
					dateNext = String.Format("{0:dddd d MMMM}", d8Fq);
					lbJornada.Text = dateNext;
					lbResult.Text = Settings.rFechaJ8;
					// Round 8 ids are 81 to 88. Example: id 82 fills row 2.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 81)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 82)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 83)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 84)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 85)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 86)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 87)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 88)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// Past d8Fq, picking on all eight rows of round 8 is disabled.
					if (d8Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// jornada8_1 loads saved round 8 picks when the server confirms they exist.
					if (Convert.ToInt16(content) == 1)
					{
						jornada8_1();
					}
					// jornada8_1_loadResult runs once d8R has passed.
					if (d8R.CompareTo(n) < 0)
					{
						jornada8_1_loadResult();
					}
					/*Jornada 8*/
					loader.IsRunning = false;
					// The spinner is hidden for round 8.
					loader.IsVisible = false;
				}
				/*Jornada 9*/
				if (jornada == 9)
				{
					// Round 9 formats d9Fq into the heading.
					dateNext = String.Format("{0:dddd d MMMM}", d9Fq);
					lbJornada.Text = dateNext;
					lbResult.Text = Settings.rFechaJ9;
					// Round 9 ids run from 91 to 98. The rows are filled in id order, whatever
					// order the server lists the matches in.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 91)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 92)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 93)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 94)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 95)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 96)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 97)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 98)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// The round 9 lock depends on d9Fq.
					if (d9Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// jornada9_1 is called only on a reply of exactly 1.
					if (Convert.ToInt16(content) == 1)
					{
						jornada9_1();
					}
					// Round 9 results load after d9R.
					if (d9R.CompareTo(n) < 0)
					{
						jornada9_1_loadResult();
					}
					/*Jornada 9*/
					loader.IsRunning = false;
					// The spinner stops for round 9.
					loader.IsVisible = false;
				}
				/*Jornada 10*/
				if (jornada == 10)
				{
					// From round 10 on, ids have three digits, but the heading still comes from
					// the round's Fq time, here d10Fq.
					dateNext = String.Format("{0:dddd d MMMM}", d10Fq);
					lbJornada.Text = dateNext;
					lbResult.Text = Settings.rFechaJ10;
					// Round 10 ids are 101 to 108 (10*10+1 to 10*10+8). Example: id 107 fills row
					// 7.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 101)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 102)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 103)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 104)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 105)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 106)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 107)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 108)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// Once d10Fq is before now, round 10 picking is disabled on every row.
					if (d10Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// Saved round 10 picks are loaded through jornada10_1 on a reply of 1.
					if (Convert.ToInt16(content) == 1)
					{
						jornada10_1();
					}
					// jornada10_1_loadResult runs after d10R.
					if (d10R.CompareTo(n) < 0)
					{
						jornada10_1_loadResult();
					}
					/*Jornada 10*/
					loader.IsRunning = false;
					// The spinner is hidden for round 10.
					loader.IsVisible = false;
				}
				/*Jornada 11*/
				if (jornada == 11)
				{
					// The round 11 heading shows d11Fq.
					dateNext = String.Format("{0:dddd d MMMM}", d11Fq);
					lbJornada.Text = dateNext;
					lbResult.Text = Settings.rFechaJ11;
					// Round 11 ids are 111 to 118. For example, 11*10+3 = 113 fills row 3.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 111)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 112)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 113)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 114)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 115)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 116)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 117)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 118)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// The round 11 lock applies after d11Fq.
					if (d11Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// jornada11_1 runs when the existence reply is 1.
					if (Convert.ToInt16(content) == 1)
					{
						jornada11_1();
					}
					// Round 11 results load after d11R.
					if (d11R.CompareTo(n) < 0)
					{
						jornada11_1_loadResult();
					}
					/*Jornada 11*/
					loader.IsRunning = false;
					// The spinner stops for round 11.
					loader.IsVisible = false;
				}
				/*Jornada 12*/
				if (jornada == 12)
				{
					// Round 12 uses d12Fq for the heading.
					dateNext = String.Format("{0:dddd d MMMM}", d12Fq);
					lbJornada.Text = dateNext;
					lbResult.Text = Settings.rFechaJ12;
					// Round 12 ids run from 121 to 128. Example: id 124 fills row 4.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 121)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 122)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 123)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 124)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 125)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 126)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 127)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 128)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// Past d12Fq, all round 12 pick buttons are disabled.
					if (d12Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// jornada12_1 loads saved round 12 picks on a reply of 1.
					if (Convert.ToInt16(content) == 1)
					{
						jornada12_1();
					}
					// jornada12_1_loadResult runs after d12R.
					if (d12R.CompareTo(n) < 0)
					{
						jornada12_1_loadResult();
					}
					/*Jornada 12*/
					loader.IsRunning = false;
					// The spinner is hidden for round 12.
					loader.IsVisible = false;
				}
				/*Jornada 13*/
				if (jornada == 13)
				{
					// The round 13 heading comes from d13Fq.
					dateNext = String.Format("{0:dddd d MMMM}", d13Fq);
					lbJornada.Text = dateNext;
					lbResult.Text = Settings.rFechaJ13;
					// Round 13 ids are 131 to 138. Example: id 135 fills row 5.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 131)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 132)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 133)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 134)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 135)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 136)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 137)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 138)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// The round 13 lock applies once d13Fq is before now.
					if (d13Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// jornada13_1 is called on a reply of exactly 1.
					if (Convert.ToInt16(content) == 1)
					{
						jornada13_1();
					}
					// Round 13 results load after d13R.
					if (d13R.CompareTo(n) < 0)
					{
						jornada13_1_loadResult();
					}
					/*Jornada 13*/
					loader.IsRunning = false;
					// The spinner stops for round 13.
					loader.IsVisible = false;
				}
				/*Jornada 14*/
				if (jornada == 14)
				{
					// The round 14 heading uses d14Fq.
					dateNext = String.Format("{0:dddd d MMMM}", d14Fq);
					lbJornada.Text = dateNext;
					lbResult.Text = Settings.rFechaJ14;
					// Round 14 ids run from 141 to 148. Example: 14*10+6 = 146 fills row 6.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 141)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 142)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 143)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 144)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 145)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 146)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 147)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 148)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// Past d14Fq, round 14 picking is disabled.
					if (d14Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// Saved round 14 picks load through jornada14_1 on a reply of 1.
					if (Convert.ToInt16(content) == 1)
					{
						jornada14_1();
					}
					// jornada14_1_loadResult runs after d14R.
					if (d14R.CompareTo(n) < 0)
					{
						jornada14_1_loadResult();
					}
					/*Jornada 14*/
					loader.IsRunning = false;
					// The spinner is hidden for round 14.
					loader.IsVisible = false;
				}
				/*Jornada 15*/
				if (jornada == 15)
				{
					// Round 15 is the last round read from the numbered fechaJornada settings, and
					// its heading comes from d15Fq.
					dateNext = String.Format("{0:dddd d MMMM}", d15Fq);
					lbJornada.Text = dateNext;
					lbResult.Text = Settings.rFechaJ15;
					// Round 15 ids are 151 to 158. Example: id 158 fills row 8.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 151)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 152)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 153)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 154)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 155)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 156)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 157)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 158)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// The round 15 lock applies after d15Fq.
					if (d15Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// jornada15_1 runs when the existence reply is 1.
					if (Convert.ToInt16(content) == 1)
					{
						jornada15_1();
					}
					// Round 15 results load after d15R.
					if (d15R.CompareTo(n) < 0)
					{
						jornada15_1_loadResult();
					}
					/*Jornada 15*/
					loader.IsRunning = false;
					// The spinner stops for round 15.
					loader.IsVisible = false;
				}
				/*Octavos*/
				if (jornada == 16)
				{
					// Round 16 takes its heading from d16Fq, parsed from Settings.fechaOctavosFQ.
					dateNext = String.Format("{0:dddd d MMMM}", d16Fq);
					lbJornada.Text = dateNext;
					// The results text for this stage comes from Settings.rFechaOctavos rather
					// than a numbered rFechaJ field.
					lbResult.Text = Settings.rFechaOctavos;
					// Round 16 still uses eight ids, 161 to 168, so a reply with eight matches
					// shows and fills every row.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 161)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 162)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 163)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 164)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 165)
						{
							ivL5.Source = p.LocalImagen.ToString(); lbL5.Text = p.Local; lbV5.Text = p.Visitante; ivV5.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 166)
						{
							ivL6.Source = p.LocalImagen.ToString(); lbL6.Text = p.Local; lbV6.Text = p.Visitante; ivV6.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 167)
						{
							ivL7.Source = p.LocalImagen.ToString(); lbL7.Text = p.Local; lbV7.Text = p.Visitante; ivV7.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 168)
						{
							ivL8.Source = p.LocalImagen.ToString(); lbL8.Text = p.Local; lbV8.Text = p.Visitante; ivV8.Source = p.VisitanteImagen.ToString();
						}
					}
					// Past d16Fq, all eight rows are locked for round 16.
					if (d16Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// The saved-picks helper for this stage is Octavos_1, called on a reply of 1.
					if (Convert.ToInt16(content) == 1)
					{
						Octavos_1();
					}
					// Octavos_1_loadResult runs once d16R, from Settings.fechaOctavosR, has
					// passed.
					if (d16R.CompareTo(n) < 0)
					{
						Octavos_1_loadResult();
					}
					/*Octavos*/
					loader.IsRunning = false;
					// The spinner is hidden for round 16.
					loader.IsVisible = false;
				}
				/*Cuartos*/
				if (jornada == 17)
				{
					// Round 17 takes its heading from d17Fq, parsed from Settings.fechaCuartosFQ.
					dateNext = String.Format("{0:dddd d MMMM}", d17Fq);
					lbJornada.Text = dateNext;
					// The results text comes from Settings.rFechaCuartos.
					lbResult.Text = Settings.rFechaCuartos;
					// Round 17 checks only four ids, 171 to 174, so only rows 1 to 4 are filled.
					// Example: 17*10+2 = 172 fills row 2.
					foreach (Partido p in loadMatches.partidos)
					{
						if(p.idPartido == 171)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 172)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 173)
						{
							ivL3.Source = p.LocalImagen.ToString(); lbL3.Text = p.Local; lbV3.Text = p.Visitante; ivV3.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 174)
						{
							ivL4.Source = p.LocalImagen.ToString(); lbL4.Text = p.Local; lbV4.Text = p.Visitante; ivV4.Source = p.VisitanteImagen.ToString();
						}
					}
					// The lock still disables the buttons of all eight rows, though only four can
					// hold a match in this round.
					if(d17Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// Cuartos_1 loads saved picks on a reply of 1.
					if (Convert.ToInt16(content) == 1)
					{
						Cuartos_1();
					}
					// Cuartos_1_loadResult runs once d17R has passed.
					if (d17R.CompareTo(n) < 0)
					{
						Cuartos_1_loadResult();
					}
					/*Cuartos*/
					loader.IsRunning = false;
					// The spinner is hidden for round 17.
					loader.IsVisible = false;
				}
				/*Semifinal*/
				if (jornada == 18)
				{
					// Round 18 takes its heading from d18Fq, parsed from
					// Settings.fechaSemifinalesFQ.
					dateNext = String.Format("{0:dddd d MMMM}", d18Fq);
					lbJornada.Text = dateNext;
					// The results text comes from Settings.rFechaSemifinales.
					lbResult.Text = Settings.rFechaSemifinales;
					// Round 18 checks two ids, 181 and 182, which fill rows 1 and 2 and match a
					// reply count of 2.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 181)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
						if (p.idPartido == 182)
						{
							ivL2.Source = p.LocalImagen.ToString(); lbL2.Text = p.Local; lbV2.Text = p.Visitante; ivV2.Source = p.VisitanteImagen.ToString();
						}
					}
					// Past d18Fq, the pick buttons of every row are disabled, including the six
					// unused rows.
					if (d18Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// Semifinales_1 loads saved picks on a reply of 1.
					if (Convert.ToInt16(content) == 1)
					{
						Semifinales_1();
					}
					// Semifinales_1_loadResult runs once d18R has passed.
					if (d18R.CompareTo(n) < 0)
					{
						Semifinales_1_loadResult();
					}
					/*Semifinal*/
					loader.IsRunning = false;
					// The spinner is hidden for round 18.
					loader.IsVisible = false;
				}
				/*Puesto*/
				if (jornada == 19)
				{
					// Round 19 takes its heading from d19Fq, parsed from Settings.fechaPuestoFQ.
					dateNext = String.Format("{0:dddd d MMMM}", d19Fq);
					lbJornada.Text = dateNext;
					// The results text comes from Settings.rFechaPuesto.
					lbResult.Text = Settings.rFechaPuesto;
					// Round 19 has a single id, 191, which fills row 1 only.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 191)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
					}
					// The lock for round 19 depends on d19Fq.
					if (d19Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// Puesto_1 loads saved picks on a reply of 1.
					if (Convert.ToInt16(content) == 1)
					{
						Puesto_1();
					}
					// Puesto_1_loadResult runs once d19R has passed.
					if (d19R.CompareTo(n) < 0)
					{
						Puesto_1_loadResult();
					}
					/*Puesto*/
					loader.IsRunning = false;
					// The spinner is hidden for round 19.
					loader.IsVisible = false;
				}
				/*Final*/
				if (jornada == 20)
				{
					// Round 20 takes its heading from d20Fq, parsed from Settings.fechaFinalFQ.
					dateNext = String.Format("{0:dddd d MMMM}", d20Fq);
					lbJornada.Text = dateNext;
					// The results text comes from Settings.rFechaFinal.
					lbResult.Text = Settings.rFechaFinal;
					// Round 20 has a single id, 201, which fills row 1, the row shown for a reply
					// count of 1.
					foreach (Partido p in loadMatches.partidos)
					{
						if (p.idPartido == 201)
						{
							ivL1.Source = p.LocalImagen.ToString(); lbL1.Text = p.Local; lbV1.Text = p.Visitante; ivV1.Source = p.VisitanteImagen.ToString();
						}
					}
					// Past d20Fq, picking on every row is disabled for round 20.
					if (d20Fq.CompareTo(n) < 0)
					{
						localP1.IsEnabled = false; visitanteP1.IsEnabled = false; empateP1.IsEnabled = false;
						localP2.IsEnabled = false; visitanteP2.IsEnabled = false; empateP2.IsEnabled = false;
						localP3.IsEnabled = false; visitanteP3.IsEnabled = false; empateP3.IsEnabled = false;
						localP4.IsEnabled = false; visitanteP4.IsEnabled = false; empateP4.IsEnabled = false;
						localP5.IsEnabled = false; visitanteP5.IsEnabled = false; empateP5.IsEnabled = false;
						localP6.IsEnabled = false; visitanteP6.IsEnabled = false; empateP6.IsEnabled = false;
						localP7.IsEnabled = false; visitanteP7.IsEnabled = false; empateP7.IsEnabled = false;
						localP8.IsEnabled = false; visitanteP8.IsEnabled = false; empateP8.IsEnabled = false;
					}
					// Final_1 loads saved picks on a reply of 1.
					if (Convert.ToInt16(content) == 1)
					{
						Final_1();
					}
					// Final_1_loadResult runs once d20R has passed.
					if (d20R.CompareTo(n) < 0)
					{
						Final_1_loadResult();
					}
					/*Final*/
					loader.IsRunning = false;
					// The spinner is hidden for round 20, the last branch.
					loader.IsVisible = false;
				}

				// uriG is a local variable, so clearing it here affects nothing outside this
				// method.
				uriG = null;
			}
			catch
			{
				
				// On failure, the top popup is dismissed only on Android. On other platforms the
				// catch returns without dismissing anything.
				if (Device.OS == TargetPlatform.Android)
				{
					// PopPopupAsync comes from the Rg.Plugins.Popup navigation extensions and is
					// awaited with animation enabled.
					await Navigation.PopPopupAsync(true);
				}
				loader.IsRunning = false;
				loader.IsVisible = false;
				await DisplayAlert("Error", "No se pudo cargar la quiniela.", "OK");
				// Returning here skips the success-path dismissal below, so the popup is dismissed
				// only once.
				return;
			}
			// Success path: the same Android-only dismissal runs after the round branches. It also
			// runs when jornada matched none of them.
			if (Device.OS == TargetPlatform.Android)
			{
				await Navigation.PopPopupAsync(true);
			}
		}
	}
}
