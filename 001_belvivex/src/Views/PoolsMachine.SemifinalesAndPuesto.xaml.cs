/*
 * Handles jornadas 18 and 19 of the same page: loading the saved picks, saving or updating them,
 * and showing the scored result, each as a form-encoded POST to the shared uri. Jornada 18 covers
 * matches 181 and 182 in slots P1 and P2; jornada 19 covers match 191 in slot P1. Semifinales_1
 * fills selectionP1 and selectionP2, the flags and the check images from the server, and the save
 * and update methods send idPartidoP1–P8 and selectionP1–P8 from those shared fields after reading
 * match ids from loadMatches. Most methods do nothing while offline; Semifinales_1_update skips
 * that check.
 */
using System.Collections.Generic;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;
using System.Net.Http;
using Plugin.LocalNotifications;
using Newtonsoft.Json;

using belvivex.Controllers;
using belvivex.Models;

namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// Async void loader for jornada 18: shows a loading overlay, posts loadPools through
        /// clientPoolsLoad and marks the picks for matches 181 and 182 on the P1 and P2 controls.
        /// </summary>
        async void Semifinales_1()
        {
            // Offline the method returns at once with no overlay and no message.
            if (CrossConnectivity.Current.IsConnected)
            {
                // The overlay is closed on both paths below: inside the catch before its early
                // return, and after the try on success.
                UserDialogs.Instance.ShowLoading("Cargando...");

                try
                {
                    var content = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new KeyValuePair<string, string>("idJornada", "18"),
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("loadPools", "loadPools"),


                    });

                    // The body is read without checking the HTTP status, since PostAsync does not
                    // throw on an error status; a non-JSON reply throws in DeserializeObject and
                    // is handled by the catch.
                    var response = await clientPoolsLoad.PostAsync(uri, content);
                    pools = response.Content.ReadAsStringAsync().Result;

                    // An empty reply deserializes to null and throws at the foreach, which also
                    // ends in the catch.
                    var poolsResult = JsonConvert.DeserializeObject<LoadPools>(pools);

                    foreach (Quiniela poolresult in poolsResult.quiniela)
                    {
                        // Match 181 feeds slot P1 and 182 feeds slot P2; entries with any other id
                        // are ignored.
                        if (poolresult.idPartido == 181)
                        {
                            // Given {idPartido 181, valor "local"} and {idPartido 182, valor
                            // "visitante"}, this sets blLP1, checks localP1 and makes selectionP1
                            // "local", then sets blVP2, checks visitanteP2 and makes selectionP2
                            // "visitante". Nothing is unchecked, so flags and images set earlier
                            // stay set.
                            if (poolresult.valor == "local")
                            {
                                blLP1 = true;
                                localP1.Source = "Checked.png";
                                selectionP1 = "local";
                            }
                            if (poolresult.valor == "empate")
                            {
                                 blEP1 = true;
                                empateP1.Source = "Checked.png";
                                selectionP1 = "empate";
                            }

                            if (poolresult.valor == "visitante")
                            {
                                 blVP1 = true;
                                visitanteP1.Source = "Checked.png";
                                selectionP1 = "visitante";
                            }
	                    }

                        if (poolresult.idPartido == 182)
                        {

                            // Comparisons are exact and case-sensitive; a valor outside the three
                            // options leaves P2 as it was.
                            if (poolresult.valor == "local")
                            {
                                 blLP2 = true;
                                localP2.Source = "Checked.png";
                                selectionP2 = "local";

                            }
                            if (poolresult.valor == "empate")
                            {
                                 blEP2 = true;
                                empateP2.Source = "Checked.png";
                                selectionP2 = "empate";
                            }

                            if (poolresult.valor == "visitante")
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
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    // The return below skips the HideLoading after the try, so the overlay has to
                    // be closed here first.
                    UserDialogs.Instance.HideLoading();
                    return;
                }


                UserDialogs.Instance.HideLoading();

            }

        }


        /// <summary>
        /// Saves the jornada-18 picks with the savePools action behind a loading overlay; offline
        /// it shows nothing and completes at once.
        /// </summary>
        async System.Threading.Tasks.Task Semifinales_0()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                UserDialogs.Instance.ShowLoading("Cargando...");

                try
                {
                    // Refreshes idPartidoP1 and idPartidoP2 to "181" and "182" when loadMatches
                    // lists those ids; a missing id leaves its field unchanged, and a null
                    // loadMatches throws into the catch.
                    foreach(Partido partido in loadMatches.partidos)
                    {
                        if(partido.idPartido == 181){
                            idPartidoP1=partido.idPartido.ToString();
				        }

                         if (partido.idPartido == 182)
				        {
                            idPartidoP2 =partido.idPartido.ToString();
				        }

				        
                    }


                    var client = new HttpClient();
                    // All eight slots are sent; only P1 and P2 are refreshed here, so P3 to P8 go
                    // out with whatever the page fields already hold, including values left by
                    // other jornadas.
                    var content = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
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
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("idJornada", "18"),
                        new KeyValuePair<string, string>("savePools", "savePools"),

                    });

                    var response = await client.PostAsync(uri, content);
                    poolsSave = response.Content.ReadAsStringAsync().Result;
                    // Anything but the exact body "1" counts as a failed save and is only
                    // reported; the picks stay in the fields unchanged.
                    if(!poolsSave.Equals("1")){

                        // Identical alerts on iOS and Android; on another platform the failure is
                        // silent.
                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                        }
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                        }
                        
                    }
                }
                catch
                {
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
                // Reached after success and after the catch alike, so the overlay closes either
                // way once the device was online.
                UserDialogs.Instance.HideLoading();
            }

        }


        /// <summary>
        /// Same payload as Semifinales_0 but with the updatePoolsMachine action; it shows no
        /// overlay and skips the connectivity check, so offline the post is still attempted and any
        /// exception it raises is alerted.
        /// </summary>
        async System.Threading.Tasks.Task Semifinales_1_update()
        {
            try
            {
                // Fills idPartidoP1 and idPartidoP2 from loadMatches the same way as
                // Semifinales_0; ids not found leave earlier values in place.
                foreach (Partido partido in loadMatches.partidos)
                {
                    if (partido.idPartido == 181)
                    {
                        idPartidoP1 = partido.idPartido.ToString();
                    }

                    if (partido.idPartido == 182)
                    {
                        idPartidoP2 = partido.idPartido.ToString();
                    }
                }

                var client = new HttpClient();
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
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
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("idJornada", "18"),
                    new KeyValuePair<string, string>("updatePoolsMachine", "updatePoolsMachine"),
                });

                var response = await client.PostAsync(uri, content);
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // As with savePools, only the exact body "1" is success.
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }


        /// <summary>
        /// Shows the scored result for jornada 18: posts loadResultPoolsMachine through
        /// clientPoolsResult and colours ivC1 and ivC2 from partido1 and partido2. It is async void
        /// and cannot be awaited.
        /// </summary>
        async void Semifinales_1_loadResult()
        {
            // Offline nothing happens at all, not even the panel switch.
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    // Panels switch before the post, so the detail view shows even if the load
                    // then fails.
                    btnDetail.IsVisible = true;
                    slPools.IsVisible = false;

                    var content = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
						new KeyValuePair<string, string>("idJornada", "18" ),
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine"),


                    });

                    var response = await clientPoolsResult.PostAsync(uri, content);

                    var resultResult = response.Content.ReadAsStringAsync().Result;



                    // An empty reply gives null and throws at the foreach below, which the catch
                    // turns into the alert.
                    var resultPoolsList = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(resultResult);
                    // Each entry overwrites both images and the label, so with several entries the
                    // last one remains.
                    foreach (ResultPoolsMachine poolsMatchResult in resultPoolsList.result)
                    {

                        // Green only for the exact string "acierto"; any other value is red, and a
                        // null partido1 throws before ivC2 and the label are touched.
                        if (poolsMatchResult.partido1.Equals("acierto"))
                        {
                            ivC1.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC1.BackgroundColor = Color.Red;
                        }

						if (poolsMatchResult.partido2.Equals("acierto"))
						{
							ivC2.BackgroundColor = Color.Green;
						}
						else
						{
							ivC2.BackgroundColor = Color.Red;
						}

						
						// With acierto 2, noacierto 0 and coins 20 the label reads "Resultado ", "
						// Aciertos: 2", " Fallos: 0" and " Coins: 20" on separate lines.
						lbResult.Text = "Resultado \n Aciertos: " + poolsMatchResult.acierto+"\n Fallos: " + poolsMatchResult.noacierto+"\n Coins: " + poolsMatchResult.coins;


                    }


                }


                catch
                {
                    // Not gated on iOS or Android, unlike the other catches in this class.
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }


            }

        }




        /// <summary>
        /// Saves the jornada-19 pick for match 191 with savePools; it sends the same payload as
        /// Puesto_1_update but adds the connectivity check and the loading overlay.
        /// </summary>
        async System.Threading.Tasks.Task Puesto_0()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                UserDialogs.Instance.ShowLoading("Cargando...");
                try
                {
                    // Only idPartidoP1 is refreshed; P2 to P8, possibly "182" and other values
                    // left by a jornada-18 call, are sent as they stand.
                    foreach (Partido partido in loadMatches.partidos)
                    {
                        if (partido.idPartido == 191)
                        {
                            idPartidoP1 = partido.idPartido.ToString();
                        }
                    

                    }

                    // A new client is made per call rather than one of the shared ones.
                    var client = new HttpClient();
                    var content = new FormUrlEncodedContent(new[]
				    {
					    new KeyValuePair<string, string>("idUsuario", id.ToString()),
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
					    new KeyValuePair<string, string>("numero", numero.ToString()),
					    new KeyValuePair<string, string>("idJornada", "19"),

					    new KeyValuePair<string, string>("savePools", "savePools"),


				    });

                    var response = await client.PostAsync(uri, content);
                    poolsSave = response.Content.ReadAsStringAsync().Result;
                    // As in the other saves, success is only the exact body "1"; the HTTP status
                    // plays no part.
                    if (!poolsSave.Equals("1"))
                    {

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                        }
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                        }

                    }
                }
                catch
                {
                    // Any exception in the lookup, post or read ends here, so the awaiting caller
                    // never sees one.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
                // Runs after both success and the catch, so the overlay opened above is closed
                // either way.
                UserDialogs.Instance.HideLoading();
            }

        }


    }
}
