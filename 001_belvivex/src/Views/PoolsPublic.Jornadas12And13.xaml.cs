/*
 * Updates round-12 picks, saves and restores round-13 picks, and shows round-12 results. It works
 * with the same shared page fields as the round 11 and 12 code. The save and update methods map
 * match ids from loadMatches into idPartidoP1..P8 and post them with selectionP1..P8 to
 * Settings.PUBLIC, leaving the reply in poolsSave. The load method fills those selections and the
 * checkbox images from the server. The result method colours the eight indicators and writes the
 * totals into lbResult. Each request sets a fixed idJornada and a marker pair naming its action.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsPublic : ContentPage
    {
        
        /// <summary>
        /// Posts changed round-12 picks under saveUpdatePoolsPublic. The match-id loop and form
        /// building sit outside the try. A failure there, such as a null loadMatches, therefore
        /// faults the returned Task instead of showing the alert.
        /// </summary>
        async Task jornada12_1_update()
        {
            // Match 121 fills slot P1 and so on through 128 in slot P8. A slot whose id is missing
            // from loadMatches keeps the value left by any earlier call.
            foreach (var partido in loadMatches.partidos)
            {
                if (partido.idPartido == 121)
                {
                    idPartidoP1 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 122)
                {
                    idPartidoP2 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 123)
                {
                    idPartidoP3 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 124)
                {
                    idPartidoP4 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 125)
                {
                    idPartidoP5 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 126)
                {
                    idPartidoP6 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 127)
                {
                    idPartidoP7 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 128)
                {
                    idPartidoP8 = partido.idPartido.ToString();
                }
            }

            // A fresh HttpClient is created per call. Only the load and result methods reuse the
            // page's shared clients.
            HttpClient clientPool = new HttpClient();
            Uri uriPool = new Uri(Settings.PUBLIC);
            // Each selectionP value posted here is whatever the user picked, or what jornada12_1
            // restored from the server, for the same slot.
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
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("saveUpdatePoolsPublic", "saveUpdatePoolsPublic"),
                });

            // Only the post, the body read and the "1" check are guarded by this try.
            try
            {
                HttpResponseMessage response = await clientPool.PostAsync(uriPool, content);
                var result = response.Content.ReadAsStringAsync().Result;
                // The reply is copied into poolsSave before it is checked, so the page keeps even
                // a failing body.
                poolsSave = result;
                // Any body other than exactly "1" is treated as failure. For example, "0" or an
                // error page both show the alert.
                if (!result.Equals("1"))
                {
                    if(Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }

            }
            catch (Exception e)
            {
                // Only Android and iOS alert. Other platforms fail silently, and the awaiting
                // caller sees a completed Task.
                if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Restores saved round-13 picks with the loadPools action, in the same way jornada12_1
        /// does for round 12. It is async void, so the caller cannot wait for the images and
        /// selections to be filled.
        /// </summary>
        async void jornada13_1()
        {
            Uri uriPool = new Uri(Settings.PUBLIC);
            var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "13"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools"),
                });

            // The address and form are built before the try, so only failures from the post onward
            // reach the catch.
            try
            {
                // This uses the page's clientLoadPoolsExist field, shared with the round-12 load.
                HttpResponseMessage response = await clientLoadPoolsExist.PostAsync(uriPool, content);
                var result = response.Content.ReadAsStringAsync().Result;
                //Serializamos para luego obtener cada objeto
                var poollast = JsonConvert.DeserializeObject<LoadPools>(result);
              
                //Mostramos los Pool obtenidos
                foreach (var pol in poollast.quiniela)
                {
                    // Round-13 ids run from 131 for slot P1 to 138 for slot P8. Other ids in the
                    // quiniela list are skipped.
                    if (pol.idPartido == 131)
                    {
                        if (pol.valor == "local")
                        {
                            // A valor of "local" for match 131 checks localP1, sets blLP1 and
                            // stores "local" in selectionP1. Flags set earlier for empate or
                            // visitante on this slot stay as they were.
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (pol.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (pol.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    if (pol.idPartido == 132)
                    {
                        if (pol.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (pol.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (pol.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (pol.idPartido == 133)
                    {
                        if (pol.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (pol.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (pol.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    if (pol.idPartido == 134)
                    {
                        if (pol.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (pol.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (pol.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    if (pol.idPartido == 135)
                    {
                        if (pol.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (pol.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (pol.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    if (pol.idPartido == 136)
                    {
                        if (pol.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (pol.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (pol.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    if (pol.idPartido == 137)
                    {
                        if (pol.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (pol.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (pol.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    // The last slot follows the same three-way rule. Unrecognised valor text
                    // leaves selectionP8 at its previous value.
                    if (pol.idPartido == 138)
                    {
                        if (pol.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (pol.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (pol.valor == "visitante")
                        {
                            blVP8 = true;
                            visitanteP8.Source = "Checked.png";
                            selectionP8 = "visitante";
                        }
                    }
                }


            }
            catch (Exception e)
            {
                // JSON errors, a null quiniela list and transport errors all end in this
                // platform-gated alert.
                if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
           
        }

        //Guardar resultados
        async Task jornada13_0()
        {
            // Saves new round-13 picks under savePoolsPublic. Ids 131 to 138 fill slots P1 to P8,
            // and as in the update method, this loop runs outside the try. The saved picks are
            // whatever sits in selectionP1..P8 at call time.
            foreach (var partido in loadMatches.partidos)
            {
                if (partido.idPartido == 131)
                {
                    idPartidoP1 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 132)
                {
                    idPartidoP2 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 133)
                {
                    idPartidoP3 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 134)
                {
                    idPartidoP4 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 135)
                {
                    idPartidoP5 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 136)
                {
                    idPartidoP6 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 137)
                {
                    idPartidoP7 = partido.idPartido.ToString();
                }
                if (partido.idPartido == 138)
                {
                    idPartidoP8 = partido.idPartido.ToString();
                }
            }

            HttpClient clientPool = new HttpClient();
            Uri uriPool = new Uri(Settings.PUBLIC);
            // The round is fixed as "13". The savePoolsPublic pair distinguishes this first save
            // from an update sent to the same address.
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
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "13"),
                    new KeyValuePair<string, string>("savePoolsPublic", "savePoolsPublic"),
                });




            // The request and reply check share the same guard and success rule as the round-12
            // update.
            try
            {
                HttpResponseMessage response = await clientPool.PostAsync(uriPool, content);
                var result = response.Content.ReadAsStringAsync().Result;
                poolsSave = result;
                // Only the literal reply "1" avoids the alert. The body is stored in poolsSave
                // either way.
                if (!result.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }

            }
            catch (Exception e)
            {
                if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Shows the scored round-12 result for this user, room and creator, using the loadResult
        /// action. It is async void, so it returns to the caller at the first await.
        /// </summary>
        async void jornada12_1_loadResult()
        {
            // These visibility changes run before and outside the try. The detail button shows and
            // the pick panel hides even if the request later fails.
            btnDetail.IsVisible = true;
            slPools.IsVisible = false;
            
            Uri uri = new Uri(Settings.PUBLIC);

            var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult", "loadResult"),
                });
            
            try
            {
                
                // This reuses the page's clientLoadResult field, the same client the round-11
                // result method uses.
                HttpResponseMessage response = await clientLoadResult.PostAsync(uri, content);

                var result = response.Content.ReadAsStringAsync().Result;
                
                //Serializamos para luego obtener cada objeto
                var ResultJson = JsonConvert.DeserializeObject<LoadResults>(result);

                //Mostramos los Pool obtenidos
                foreach (Resultado res in ResultJson.resultado)
                {
                    // The comparison is exact and case-sensitive, so only "acierto" gives green
                    // and anything else gives red. A null partido value throws and skips the
                    // remaining indicators and the label.
                    if (res.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    if (res.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }

                    if (res.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }

                    if (res.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }

                    if (res.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }

                    if (res.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }

                    if (res.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }

                    if (res.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }

                    // Each entry overwrites the label, so only the last entry's totals remain. For
                    // example, acierto 6, noacierto 2 and puntos 18 give Resultado, then Aciertos:
                    // 6, Fallos: 2 and Puntos: 18 on separate lines.
                    lbResult.Text = "Resultado \n Aciertos: " + res.acierto + "\n Fallos: " + res.noacierto + "\n Puntos: " + res.puntos;
                }
            }
            catch (Exception e)
            {
                // This alert is shown on every platform, unlike the save and load methods, which
                // check for iOS and Android.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }


        }
    }
}
