/*
 * Restores a guest's saved picks for matchday 12 of a group pool and shows how each pick was
 * graded, across nine match rows on the page. jornada12_1 posts the guest, room and creator ids to
 * the Settings.GROUP endpoint with the loadPoolsInvitado marker, then ticks the chosen home, draw
 * or away image for each match and records the choice in the page's bl…J12 flags and selection…J12
 * strings. jornada12_1_loadResult sends the same ids with the loadResultInvitado marker, colours
 * each row green or red and fills lbResultJ12 with the totals. The two methods write different
 * properties of the same images (Source and BackgroundColor), so the screen ends up the same
 * whichever finishes first. Each method catches its own failures and reports them with an alert
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Controllers;
using belvivex.Models;
using Com.OneSignal;
using Plugin.Connectivity;
using System.Net.Http.Headers;
using Plugin.Share.Abstractions;
using Plugin.Share;
using Newtonsoft.Json;
using Acr.UserDialogs;
using Toasts.Forms.Plugin.Abstractions;
using FFImageLoading.Forms;
using FFImageLoading.Work;
using FFImageLoading.Transformations;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Reloads the guest's matchday-12 picks onto the page. It is async void, so it hands
        /// control back to the caller at its first await and its completion cannot be awaited.
        /// Callers therefore cannot assume the ticks are visible when the call returns, and any
        /// exception can only be handled by the try inside the method.
        /// </summary>
        private async void jornada12_1()
        {
            // The try wraps every step: building the Uri, the network call, JSON parsing and the
            // loop. A lost connection, an unparsable body or a null list therefore all end in the
            // alert below.
            try
            {
                // Settings.GROUP is parsed on every call, so a malformed value throws a
                // UriFormatException here, inside the try.
                Uri uri = new Uri(Settings.GROUP);
                // The form identifies whose picks to load: the guest, the room and the pool's
                // creator. idJornada is fixed to 12, and the loadPoolsInvitado key, whose value
                // repeats its own name, is the only field that separates this request from the
                // results request sent to the same URL.
                var parameters = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                });
                // The request goes out on the page's clientLoadPoolsExist client. Whatever status
                // code comes back, its body is passed on to the parser.
                var response = await clientLoadPoolsExist.PostAsync(uri, parameters);
                // The body is read by blocking on .Result after the awaited send. It is then
                // parsed as LoadPools, whose quiniela entries each carry an idPartido and a valor.
                string jsonLoadPoolsExist = response.Content.ReadAsStringAsync().Result;
                LoadPools poolLoad = JsonConvert.DeserializeObject<LoadPools>(jsonLoadPoolsExist);

                // Each entry is tested against idPartido 121 to 129, which map to rows P1 to P9
                // (the matchday number followed by the row digit). Entries with any other id are
                // skipped, and an empty list leaves every row unticked. A null list makes the
                // foreach throw, which shows the alert.
                foreach (var l in poolLoad.quiniela)
				{
					// Example: the entry {idPartido: 121, valor: "empate"} sets blEP1J12 to true,
					// shows Checked.png on empateP1J12 and stores "empate" in selectionP1J12.
					if (l.idPartido == 121)
					{
						// valor must equal exactly local, empate or visitante (ordinal,
						// case-sensitive); any other text leaves the row as it was. The three
						// tests are separate ifs, and nothing here sets a flag back to false or
						// clears an image. If two entries share an id with different values, both
						// images end up ticked and selectionP1J12 keeps the value processed last.
						if (l.valor == "local")
						{
							blLP1J12 = true;
                            // Only Source changes here. The image's BackgroundColor is left for
                            // jornada12_1_loadResult to set.
                            localP1J12.Source = "Checked.png";													
                            selectionP1J12 = "local";
						}
                        if (l.valor == "empate")
						{
							blEP1J12 = true;
                            empateP1J12.Source = "Checked.png";
                            selectionP1J12 = "empate";
						}
						if (l.valor == "visitante")
						{
							blVP1J12 = true;
                            visitanteP1J12.Source = "Checked.png";							
                            selectionP1J12 = "visitante";
						}

					}

					// Row 2 (idPartido 122) applies the same three-way mapping to the P2J12
					// controls.
					if (l.idPartido == 122)
					{
						if (l.valor == "local")
						{
							blLP2J12 = true;
                            localP2J12.Source = "Checked.png";
                            selectionP2J12 = "local";
						}
						if (l.valor == "empate")
						{
							blEP2J12 = true;
                            empateP2J12.Source = "Checked.png";	
                            selectionP2J12 = "empate";
						}
						if (l.valor == "visitante")
						{
							blVP2J12 = true;
                            visitanteP2J12.Source = "Checked.png";
                            selectionP2J12 = "visitante";
						}

					}

					// Row 3 (idPartido 123) drives the P3J12 controls; rows 4 to 8 follow with ids
					// 124 to 128.
					if (l.idPartido == 123)
					{
						if (l.valor == "local")
						{
							blLP3J12 = true;
                            localP3J12.Source = "Checked.png";
                            selectionP3J12 = "local";
						}
						if (l.valor == "empate")
						{
							blEP3J12 = true;
                            empateP3J12.Source = "Checked.png";
                            selectionP3J12 = "empate";
						}
						if (l.valor == "visitante")
						{
							blVP3J12 = true;
                            visitanteP3J12.Source = "Checked.png";
                            selectionP3J12 = "visitante";
						}

					}

					if (l.idPartido == 124)
					{
						if (l.valor == "local")
						{
							blLP4J12 = true;
                            localP4J12.Source = "Checked.png";
                            selectionP4J12 = "local";
						}
						if (l.valor == "empate")
						{
							blEP4J12 = true;
                            empateP4J12.Source = "Checked.png";
                            selectionP4J12 = "empate";
						}
						if (l.valor == "visitante")
						{
							blVP4J12 = true;
                            visitanteP4J12.Source = "Checked.png";
                            selectionP4J12 = "visitante";
						}

					}

					if (l.idPartido == 125)
					{
						if (l.valor == "local")
						{
							blLP5J12 = true;
                            localP5J12.Source = "Checked.png";
                            selectionP5J12 = "local";
						}
						if (l.valor == "empate")
						{
							blEP5J12 = true;
                            empateP5J12.Source = "Checked.png";
                            selectionP5J12 = "empate";
						}
						if (l.valor == "visitante")
						{
							blVP5J12 = true;
                            visitanteP5J12.Source = "Checked.png";
                            selectionP5J12 = "visitante";
						}

					}

					if (l.idPartido == 126)
					{
						if (l.valor == "local")
						{
							blLP6J12 = true;
                            localP6J12.Source = "Checked.png";
                            selectionP6J12 = "local";
						}
						if (l.valor == "empate")
						{
							blEP6J12 = true;
                            empateP6J12.Source = "Checked.png";
                            selectionP6J12 = "empate";
						}
						if (l.valor == "visitante")
						{
							blVP6J12 = true;
                            visitanteP6J12.Source = "Checked.png";
                            selectionP6J12 = "visitante";
						}

					}

					if (l.idPartido == 127)
					{
						if (l.valor == "local")
						{
							blLP7J12 = true;
                            localP7J12.Source = "Checked.png";
                            selectionP7J12 = "local";
						}
						if (l.valor == "empate")
						{
							blEP7J12 = true;
                            empateP7J12.Source = "Checked.png";
                            selectionP7J12 = "empate";
						}
						if (l.valor == "visitante")
						{
							blVP7J12 = true;
                            visitanteP7J12.Source = "Checked.png";
                            selectionP7J12 = "visitante";
						}

					}

					if (l.idPartido == 128)
					{
						if (l.valor == "local")
						{
							blLP8J12 = true;
                            localP8J12.Source = "Checked.png";
                            selectionP8J12 = "local";
						}
						if (l.valor == "empate")
						{
							blEP8J12 = true;
                            empateP8J12.Source = "Checked.png";
                            selectionP8J12 = "empate";
						}
						if (l.valor == "visitante")
						{
							blVP8J12 = true;
                            visitanteP8J12.Source = "Checked.png";
                            selectionP8J12 = "visitante";
						}

					}

					// Row 9 (idPartido 129) is the last one handled, so an id of 130 or above
					// passes through every test without effect.
					if (l.idPartido == 129)
					{
						if (l.valor == "local")
						{
							blLP9J12 = true;
                            localP9J12.Source = "Checked.png";
                            selectionP9J12 = "local";
						}
						if (l.valor == "empate")
						{
							blEP9J12 = true;
                            empateP9J12.Source = "Checked.png";
                            selectionP9J12 = "empate";
						}
						if (l.valor == "visitante")
						{
							blVP9J12 = true;
                            visitanteP9J12.Source = "Checked.png";
                            selectionP9J12 = "visitante";
						}

					}
				}
            }
            catch
            {
				// Android and iOS show the same LongAlert text through the registered IMessage
				// implementation. On any other platform the failure is caught and nothing is
				// shown.
				if(Device.OS == TargetPlatform.Android)
				{
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				}
				if(Device.OS == TargetPlatform.iOS)
				{
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				}
            }
        }

        /// <summary>
        /// Fetches how each matchday-12 pick was graded and marks the rows with it. It sends the
        /// same ids as jornada12_1 but uses clientLoadResult and the loadResultInvitado marker. It
        /// changes only background colours and lbResultJ12, never the tick images or the selection
        /// and flag fields.
        /// </summary>
        private async void jornada12_1_loadResult()
        {

            // As in jornada12_1, every step sits inside the try, so a network error, bad JSON or a
            // null grade all end in the alert.
            try
            {
                Uri uri = new Uri(Settings.GROUP);
                var parameters = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                });
                var response = await clientLoadResult.PostAsync(uri, parameters);
                string jsonLoadPoolsExist = response.Content.ReadAsStringAsync().Result;
                // Each resultado element carries the grades partido1 to partido9 plus the totals
                // acierto, noacierto and puntos.
                LoadResults results = JsonConvert.DeserializeObject<LoadResults>(jsonLoadPoolsExist);

                // Every element repaints all nine rows and rewrites the label, so when several
                // arrive the last one's colours and totals remain. An empty list leaves the rows
                // and the label untouched.
                foreach (var r in results.resultado)
				{
					// Only the exact string acierto (ordinal, case-sensitive) turns the row's five
					// views green: home label, the three pick images and the away label. Any other
					// value, including an empty string, turns them red. A null grade makes Equals
					// throw, leaving rows already painted as they are and later rows unchanged.
					if (r.partido1.Equals("acierto"))
					{
                        lbL1J12.BackgroundColor = Color.Green;
                        localP1J12.BackgroundColor = Color.Green;
                        empateP1J12.BackgroundColor = Color.Green;
                        visitanteP1J12.BackgroundColor = Color.Green;
                        lbV1J12.BackgroundColor = Color.Green;
					}
                    else
					{
                        lbL1J12.BackgroundColor = Color.Red;
                        localP1J12.BackgroundColor = Color.Red;
                        empateP1J12.BackgroundColor = Color.Red;
                        visitanteP1J12.BackgroundColor = Color.Red;
                        lbV1J12.BackgroundColor = Color.Red;
					}
					// Example: partido1 "acierto" and partido2 "fallo" give a green row 1 and a
					// red row 2, whichever image was ticked.
					if (r.partido2.Equals("acierto"))
					{
                        lbL2J12.BackgroundColor = Color.Green;
                        localP2J12.BackgroundColor = Color.Green;
                        empateP2J12.BackgroundColor = Color.Green;
                        visitanteP2J12.BackgroundColor = Color.Green;
                        lbV2J12.BackgroundColor = Color.Green;
					}
                    else
					{
                        lbL2J12.BackgroundColor = Color.Red;
                        localP2J12.BackgroundColor = Color.Red;
                        empateP2J12.BackgroundColor = Color.Red;
                        visitanteP2J12.BackgroundColor = Color.Red;
                        lbV2J12.BackgroundColor = Color.Red;
					}
					if (r.partido3.Equals("acierto"))
					{
                        lbL3J12.BackgroundColor = Color.Green;
                        localP3J12.BackgroundColor = Color.Green;
                        empateP3J12.BackgroundColor = Color.Green;
                        visitanteP3J12.BackgroundColor = Color.Green;
                        lbV3J12.BackgroundColor = Color.Green;
					}
                    else
					{
                        lbL3J12.BackgroundColor = Color.Red;
                        localP3J12.BackgroundColor = Color.Red;
                        empateP3J12.BackgroundColor = Color.Red;
                        visitanteP3J12.BackgroundColor = Color.Red;
                        lbV3J12.BackgroundColor = Color.Red;
					}
					if (r.partido4.Equals("acierto"))
					{
                        lbL4J12.BackgroundColor = Color.Green;
                        localP4J12.BackgroundColor = Color.Green;
                        empateP4J12.BackgroundColor = Color.Green;
                        visitanteP4J12.BackgroundColor = Color.Green;
                        lbV4J12.BackgroundColor = Color.Green;
					}
                    else
					{
                        lbL4J12.BackgroundColor = Color.Red;
                        localP4J12.BackgroundColor = Color.Red;
                        empateP4J12.BackgroundColor = Color.Red;
                        visitanteP4J12.BackgroundColor = Color.Red;
                        lbV4J12.BackgroundColor = Color.Red;
					}
					if (r.partido5.Equals("acierto"))
					{
                        lbL5J12.BackgroundColor = Color.Green;
                        localP5J12.BackgroundColor = Color.Green;
                        empateP5J12.BackgroundColor = Color.Green;
                        visitanteP5J12.BackgroundColor = Color.Green;
                        lbV5J12.BackgroundColor = Color.Green;
					}
                    else
					{
                        lbL5J12.BackgroundColor = Color.Red;
                        localP5J12.BackgroundColor = Color.Red;
                        empateP5J12.BackgroundColor = Color.Red;
                        visitanteP5J12.BackgroundColor = Color.Red;
                        lbV5J12.BackgroundColor = Color.Red;
					}
					if (r.partido6.Equals("acierto"))
					{
                        lbL6J12.BackgroundColor = Color.Green;
                        localP6J12.BackgroundColor = Color.Green;
                        empateP6J12.BackgroundColor = Color.Green;
                        visitanteP6J12.BackgroundColor = Color.Green;
                        lbV6J12.BackgroundColor = Color.Green;
					}
                    else
					{
                        lbL6J12.BackgroundColor = Color.Red;
                        localP6J12.BackgroundColor = Color.Red;
                        empateP6J12.BackgroundColor = Color.Red;
                        visitanteP6J12.BackgroundColor = Color.Red;
                        lbV6J12.BackgroundColor = Color.Red;
					}
					if (r.partido7.Equals("acierto"))
					{
                        lbL7J12.BackgroundColor = Color.Green;
                        localP7J12.BackgroundColor = Color.Green;
                        empateP7J12.BackgroundColor = Color.Green;
                        visitanteP7J12.BackgroundColor = Color.Green;
                        lbV7J12.BackgroundColor = Color.Green;
					}
                    else
					{
                        lbL7J12.BackgroundColor = Color.Red;
                        localP7J12.BackgroundColor = Color.Red;
                        empateP7J12.BackgroundColor = Color.Red;
                        visitanteP7J12.BackgroundColor = Color.Red;
                        lbV7J12.BackgroundColor = Color.Red;
					}
					if (r.partido8.Equals("acierto"))
					{
                        lbL8J12.BackgroundColor = Color.Green;
                        localP8J12.BackgroundColor = Color.Green;
                        empateP8J12.BackgroundColor = Color.Green;
                        visitanteP8J12.BackgroundColor = Color.Green;
                        lbV8J12.BackgroundColor = Color.Green;
					}
                    else
					{
                        lbL8J12.BackgroundColor = Color.Red;
                        localP8J12.BackgroundColor = Color.Red;
                        empateP8J12.BackgroundColor = Color.Red;
                        visitanteP8J12.BackgroundColor = Color.Red;
                        lbV8J12.BackgroundColor = Color.Red;
					}
					// partido9 is the last grade read, and there is no tenth row.
					if (r.partido9.Equals("acierto"))
					{
                        lbL9J12.BackgroundColor = Color.Green;
                        localP9J12.BackgroundColor = Color.Green;
                        empateP9J12.BackgroundColor = Color.Green;
                        visitanteP9J12.BackgroundColor = Color.Green;
                        lbV9J12.BackgroundColor = Color.Green;
					}
                    else
					{
                        lbL9J12.BackgroundColor = Color.Red;
                        localP9J12.BackgroundColor = Color.Red;
                        empateP9J12.BackgroundColor = Color.Red;
                        visitanteP9J12.BackgroundColor = Color.Red;
                        lbV9J12.BackgroundColor = Color.Red;
					}

                    // Builds a four-line summary. With acierto 6, noacierto 3 and puntos 6 it
                    // reads Resultado, then Aciertos: 6, Fallos: 3 and Puntos: 6 on separate
                    // lines. Each of those lines starts with a space, because the literal puts one
                    // after every \n.
                    lbResultJ12.Text = "Resultado \n Aciertos: "+r.acierto+
                                        "\n Fallos: "+r.noacierto+
                                        "\n Puntos: "+r.puntos;
				}
            }
            catch
            {
                // This catch shows the alert with no platform test, unlike the one in jornada12_1,
                // so it is raised on every platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

    }
}
