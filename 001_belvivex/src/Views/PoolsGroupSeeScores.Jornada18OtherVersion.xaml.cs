/*
 * Shows a guest's jornada 18 picks and their grading on nine match rows. LoadPools posts the
 * guest's ids to Settings.GROUP and marks each saved pick on rows P1J18 to P9J18. LoadResult posts
 * the same ids to fetch the grading, paints those rows green or red and writes a summary into
 * lbResultJ18. Both methods belong to the partial PoolsGroupSeeScores page, reading its shared
 * idUsuario_invitado, room and idUsuario_crear fields and writing its controls. The
 * XamlCompilation attribute on this declaration applies to the whole page class. The loader writes
 * image sources and selection state while the grader writes colours and text, so neither
 * overwrites the other's output.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PoolsGroupSeeScores : ContentPage
	{
		/// <summary>
		/// Requests the guest's stored jornada 18 picks and marks them on screen. As an async void
		/// method it returns at the await and cannot be awaited, so selectionP1J18 to
		/// selectionP9J18 are only filled once the response has been handled. Marks are only added
		/// here, never cleared, so repeated calls keep older ones.
		/// </summary>
		async void LoadPools()
		{
            // Covers the whole request and parse. URL, network, JSON and null-reference failures
            // all go to the catch below instead of leaving the async void method, where no caller
            // could handle them.
            try
            {
                
                	// The string is turned into a Uri inside the PostAsync call below, and a
                	// malformed value throws there and is caught.
                	string url = Settings.GROUP;
					// Local alias for the page's clientLoadPoolsExist field. The instance is
					// shared by the page, not created for this call.
					var client = clientLoadPoolsExist;
			

                // The body carries the guest id, jornada 18, the room, the creator id and a marker
                // pair keyed and valued loadPoolsInvitado. Apart from that marker it matches the
                // LoadResult request field for field.
                var result = await client.PostAsync(new Uri(url), new FormUrlEncodedContent(new[] {
                    	                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
						new KeyValuePair<string, string>("idJornada", "18"),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					
						new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")


                    	}));


                // The body is read by blocking on .Result and parsed whatever the HTTP status is.
                // A non-JSON body throws, and a literal null yields a null object whose quiniela
                // access throws, so both end in the catch.
                var quiniela = JsonConvert.DeserializeObject<LoadPools>(result.Content.ReadAsStringAsync().Result);
                // An empty quiniela list leaves all nine rows unchanged.
                foreach (var item in quiniela.quiniela)
                {


                    // Ids 181 to 189 select rows 1 to 9 of jornada 18, so id 181 drives the P1J18
                    // controls and id 189 the P9J18 ones. Any other id matches no branch and is
                    // ignored.
                    if (item.idPartido == 181)
                    {
                      
                        // Exact, case-sensitive comparison. Null, empty or any other spelling
                        // matches none of the three branches, and the row stays as it was.
                        if (item.valor == "local")
                        {
                            // Each option has its own flag. If the list contains two items for the
                            // same match with different values, two flags end up true while
                            // selectionP1J18 keeps the later value.
                            blLP1J18 = true;
                           
                            // A string assigned to Image.Source is converted implicitly by
                            // Xamarin.Forms into a file-based ImageSource for the bundled
                            // Checked.png.
                            localP1J18.Source = "Checked.png";
                            // Stores the chosen option text exactly as it arrived in valor.
                            selectionP1J18 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            
                            blEP1J18 = true;
                            empateP1J18.Source = "Checked.png";
                            selectionP1J18 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                           
                            blVP1J18 = true;
                            visitanteP1J18.Source = "Checked.png";
                            selectionP1J18 = "visitante";
                        }


                    }
                    // Match 2 repeats the same three checks on its own flag, image and selection
                    // fields, as do matches 3 to 9. A change to one row's handling has to be
                    // copied to all nine.
                    if (item.idPartido == 182)
                    {
                        if (item.valor == "local")
                        {
                            
                            blLP2J18 = true;

                            localP2J18.Source = "Checked.png";
                            selectionP2J18 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            
                            blEP2J18 = true;

                            empateP2J18.Source = "Checked.png";
                            selectionP2J18 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                           
                            blVP2J18 = true;

                            visitanteP2J18.Source = "Checked.png";
                            selectionP2J18 = "visitante";
                        }


                    }
                    if (item.idPartido == 183)
                    {
                        if (item.valor == "local")
                        {
                            blLP3J18 = true;

                            localP3J18.Source = "Checked.png";
                            selectionP3J18 = "local";
                        }
                        if (item.valor == "empate")
                        {
                           
                            blEP3J18 = true;

                            empateP3J18.Source = "Checked.png";
                            selectionP3J18 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            
                            blVP3J18 = true;

                            visitanteP3J18.Source = "Checked.png";
                            selectionP3J18 = "visitante";
                        }


                    }
                    if (item.idPartido == 184)
                    {
                        if (item.valor == "local")
                        {
                           
                            blLP4J18 = true;

                            localP4J18.Source = "Checked.png";
                            selectionP4J18 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            
                            blEP4J18 = true;
                            empateP4J18.Source = "Checked.png";
                            selectionP4J18 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                           
                            blVP4J18 = true;

                            visitanteP4J18.Source = "Checked.png";
                            selectionP4J18 = "visitante";
                        }


                    }
                    if (item.idPartido == 185)
                    {
                        if (item.valor == "local")
                        {
                            
                            blLP5J18 = true;

                            localP5J18.Source = "Checked.png";
                            selectionP5J18 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            
                            blEP5J18 = true;

                            empateP5J18.Source = "Checked.png";
                            selectionP5J18 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                           
                            blVP5J18 = true;

                            visitanteP5J18.Source = "Checked.png";
                            selectionP5J18 = "visitante";
                        }


                    }
                    if (item.idPartido == 186)
                    {
                        if (item.valor == "local")
                        {
                           
                            blLP6J18 = true;

                            localP6J18.Source = "Checked.png";
                            selectionP6J18 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            
                            blEP6J18 = true;
                            empateP6J18.Source = "Checked.png";
                            selectionP6J18 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                           
                            blVP6J18 = true;

                            visitanteP6J18.Source = "Checked.png";
                            selectionP6J18 = "visitante";
                        }


                    }
                    if (item.idPartido == 187)
                    {
                        if (item.valor == "local")
                        {
                            
                            blLP7J18 = true;

                            localP7J18.Source = "Checked.png";
                            selectionP7J18 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            
                            blEP7J18 = true;
                            empateP7J18.Source = "Checked.png";
                            selectionP7J18 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            
                            blVP7J18 = true;

                            visitanteP7J18.Source = "Checked.png";
                            selectionP7J18 = "visitante";
                        }


                    }
                    if (item.idPartido == 188)
                    {
                        if (item.valor == "local")
                        {
                            
                            blLP8J18 = true;

                            localP8J18.Source = "Checked.png";
                            selectionP8J18 = "local";
                        }
                        if (item.valor == "empate")
                        {
                            
                            blEP8J18 = true;
                            empateP8J18.Source = "Checked.png";
                            selectionP8J18 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                           
                            blVP8J18 = true;

                            visitanteP8J18.Source = "Checked.png";
                            selectionP8J18 = "visitante";
                        }


                    }
                    if (item.idPartido == 189)
                    {
                        if (item.valor == "local")
                        {
                           
                            blLP9J18 = true;

                            localP9J18.Source = "Checked.png";
                            selectionP9J18 = "local";
                        }
                        if (item.valor == "empate")
                        {
                           
                            blEP9J18 = true;

                            empateP9J18.Source = "Checked.png";
                            selectionP9J18 = "empate";
                        }
                        if (item.valor == "visitante")
                        {
                            
                            blVP9J18 = true;

                            visitanteP9J18.Source = "Checked.png";
                            selectionP9J18 = "visitante";
                        }


                    }

                }

            }
            catch
            {
                // Only Android and iOS show the alert, with identical text. On any other platform
                // the exception is swallowed with no message.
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
		/// Requests the grading of the guest's jornada 18 picks and colours rows P1J18 to P9J18. It
		/// runs through clientLoadResult rather than the pick loader's client. It is async void as
		/// well, so callers cannot wait for the colours to be applied.
		/// </summary>
		async void LoadResult()
		{
               try
            {
                
                	string url = Settings.GROUP;
					// Alias for the page's clientLoadResult field, a different field from the one
					// LoadPools uses.
					var client = clientLoadResult;
			

                // Same four values as LoadPools, with the loadResultInvitado marker in place of
                // loadPoolsInvitado.
                var result = await client.PostAsync(new Uri(url), new FormUrlEncodedContent(new[] {
                    	                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
						new KeyValuePair<string, string>("idJornada", "18"),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
					
						new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")


                    	}));


                // Parsed as LoadResults regardless of status. Parse errors or a null result throw
                // into the catch.
                var quiniela = JsonConvert.DeserializeObject<LoadResults>(result.Content.ReadAsStringAsync().Result);
                // Every item recolours all nine rows and replaces the summary text, so only the
                // last item's outcome stays on screen. An empty resultado list changes nothing.
                foreach (var item in quiniela.resultado)
                {


                    // Ordinal, case-sensitive test: only "acierto" paints green, and any other
                    // text paints red. A null partidoN throws at its own row, so that row and all
                    // later ones keep their previous colour and the alert is shown.
                    if (item.partido1.Equals("acierto"))
                    {
                        // All five controls of the row get the same colour: lbL1J18, the three
                        // option images and lbV1J18.
                        lbL1J18.BackgroundColor = Color.Green;

                        localP1J18.BackgroundColor = Color.Green;
                        empateP1J18.BackgroundColor = Color.Green;
                        visitanteP1J18.BackgroundColor = Color.Green;

                        lbV1J18.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        // Red is the fallback for every value other than "acierto", not the reply
                        // to one specific word.
                        lbL1J18.BackgroundColor = Color.Red;

                        localP1J18.BackgroundColor = Color.Red;
                        empateP1J18.BackgroundColor = Color.Red;
                        visitanteP1J18.BackgroundColor = Color.Red;

                        lbV1J18.BackgroundColor =Color.Red;
                    }
                    if (item.partido2.Equals("acierto"))
                    {
                        lbL2J18.BackgroundColor = Color.Green;

                        localP2J18.BackgroundColor = Color.Green;
                        empateP2J18.BackgroundColor = Color.Green;
                        visitanteP2J18.BackgroundColor = Color.Green;

                        lbV2J18.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL2J18.BackgroundColor = Color.Red;

                        localP2J18.BackgroundColor = Color.Red;
                        empateP2J18.BackgroundColor = Color.Red;
                        visitanteP2J18.BackgroundColor = Color.Red;

                        lbV2J18.BackgroundColor = Color.Red;
                    }
                    if (item.partido3.Equals("acierto"))
                    {
                        lbL3J18.BackgroundColor = Color.Green;

                        localP3J18.BackgroundColor = Color.Green;
                        empateP3J18.BackgroundColor = Color.Green;
                        visitanteP3J18.BackgroundColor = Color.Green;

                        lbV3J18.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL3J18.BackgroundColor = Color.Red;

                        localP3J18.BackgroundColor = Color.Red;
                        empateP3J18.BackgroundColor = Color.Red;
                        visitanteP3J18.BackgroundColor = Color.Red;

                        lbV3J18.BackgroundColor = Color.Red;
                    }
                    if (item.partido4.Equals("acierto"))
                    {
                        lbL4J18.BackgroundColor = Color.Green;

                        localP4J18.BackgroundColor = Color.Green;
                        empateP4J18.BackgroundColor = Color.Green;
                        visitanteP4J18.BackgroundColor = Color.Green;

                        lbV4J18.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL4J18.BackgroundColor = Color.Red;

                        localP4J18.BackgroundColor = Color.Red;
                        empateP4J18.BackgroundColor = Color.Red;
                        visitanteP4J18.BackgroundColor = Color.Red;

                        lbV4J18.BackgroundColor = Color.Red;
                    }
                    if (item.partido5.Equals("acierto"))
                    {
                        lbL5J18.BackgroundColor = Color.Green;

                        localP5J18.BackgroundColor = Color.Green;
                        empateP5J18.BackgroundColor = Color.Green;
                        visitanteP5J18.BackgroundColor = Color.Green;

                        lbV5J18.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL5J18.BackgroundColor = Color.Red;

                        localP5J18.BackgroundColor = Color.Red;
                        empateP5J18.BackgroundColor = Color.Red;
                        visitanteP5J18.BackgroundColor = Color.Red;

                        lbV5J18.BackgroundColor = Color.Red;
                    }
                    if (item.partido6.Equals("acierto"))
                    {
                        lbL6J18.BackgroundColor = Color.Green;

                        localP6J18.BackgroundColor = Color.Green;
                        empateP6J18.BackgroundColor = Color.Green;
                        visitanteP6J18.BackgroundColor = Color.Green;

                        lbV6J18.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL6J18.BackgroundColor = Color.Red;

                        localP6J18.BackgroundColor = Color.Red;
                        empateP6J18.BackgroundColor = Color.Red;
                        visitanteP6J18.BackgroundColor = Color.Red;

                        lbV6J18.BackgroundColor = Color.Red;
                    }
                    if (item.partido7.Equals("acierto"))
                    {
                        lbL7J18.BackgroundColor = Color.Green;

                        localP7J18.BackgroundColor = Color.Green;
                        empateP7J18.BackgroundColor = Color.Green;
                        visitanteP7J18.BackgroundColor = Color.Green;

                        lbV7J18.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL7J18.BackgroundColor = Color.Red;

                        localP7J18.BackgroundColor = Color.Red;
                        empateP7J18.BackgroundColor = Color.Red;
                        visitanteP7J18.BackgroundColor = Color.Red;

                        lbV7J18.BackgroundColor = Color.Red;
                    }
                    if (item.partido8.Equals("acierto"))
                    {
                        lbL8J18.BackgroundColor = Color.Green;

                        localP8J18.BackgroundColor = Color.Green;
                        empateP8J18.BackgroundColor = Color.Green;
                        visitanteP8J18.BackgroundColor = Color.Green;

                        lbV8J18.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL8J18.BackgroundColor = Color.Red;

                        localP8J18.BackgroundColor = Color.Red;
                        empateP8J18.BackgroundColor = Color.Red;
                        visitanteP8J18.BackgroundColor = Color.Red;

                        lbV8J18.BackgroundColor = Color.Red;
                    }
                    // Last of the nine rows. After it, the summary label is rewritten from the
                    // same item.
                    if (item.partido9.Equals("acierto"))
                    {
                        lbL9J18.BackgroundColor = Color.Green;

                        localP9J18.BackgroundColor = Color.Green;
                        empateP9J18.BackgroundColor = Color.Green;
                        visitanteP9J18.BackgroundColor = Color.Green;

                        lbV9J18.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL9J18.BackgroundColor = Color.Red;

                        localP9J18.BackgroundColor = Color.Red;
                        empateP9J18.BackgroundColor = Color.Red;
                        visitanteP9J18.BackgroundColor = Color.Red;

                        lbV9J18.BackgroundColor = Color.Red;
                    }
                    // Plain concatenation, so a null value renders as empty text. With acierto 7,
                    // noacierto 2 and puntos 7, the label shows "Resultado " and then " Aciertos:
                    // 7", " Fallos: 2" and " Puntos: 7", each on its own line.
                    lbResultJ18.Text = "Resultado \n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto + "\n Puntos: " + item.puntos;

                }

            }
            catch
            {
            
               
                // Shown on every platform here with no OS check, unlike the catch in LoadPools.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
		}

	}
}
