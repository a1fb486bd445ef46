/*
 * Handles the eight-match picks for jornadas 1 and 2 on the PoolsPublic page through form POSTs to
 * Settings.PUBLIC. jornada1_1_update and jornada2_0 copy ids from loadMatches.partidos into the
 * shared idPartidoP1–P8 fields, then post them with selectionP1–P8. The first sends the
 * saveUpdatePoolsPublic marker and the second sends savePoolsPublic. jornada2_1 loads stored
 * jornada 2 picks back into those selection fields and check images, and jornada1_1_loadResult
 * paints jornada 1's graded hits and misses. Forms here are built as lists, but they carry the
 * same keys in the same order as the jornada 14 and 15 methods.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using Plugin.LocalNotifications;

using Newtonsoft.Json;
using belvivex.Models;
using belvivex.Controllers;

using Acr.UserDialogs;

namespace belvivex.Views
{
    public partial class PoolsPublic : ContentPage
    {
        /// <summary>
        /// Saves the jornada 1 picks with the saveUpdatePoolsPublic marker. Callers can await it,
        /// but exceptions raised in the body are caught here, so an awaiting caller learns of
        /// failure only through the alert and poolsSave.
        /// </summary>
        private async Task jornada1_1_update()
        {
            try
            {
                // Ids 11 to 18 map to P1 to P8 in order. Example: a partidos list of 11, 12 and 18
                // sets P1 = "11", P2 = "12" and P8 = "18". P3–P7 keep their earlier values, which
                // may still be ids from a jornada handled before. A null loadMatches or partidos
                // throws into the catch.
                foreach (var jornada1 in loadMatches.partidos)
                {
                    //----------
                    if (jornada1.idPartido == 11)
                    {
                        idPartidoP1 = jornada1.idPartido.ToString();

                    }

                    //---------- 2
                    if (jornada1.idPartido == 12)
                    {
                        idPartidoP2 = jornada1.idPartido.ToString();
                    }

                    //---------- 3
                    if (jornada1.idPartido == 13)
                    {
                        idPartidoP3 = jornada1.idPartido.ToString();
                    }

                    //---------- 4
                    if (jornada1.idPartido == 14)
                    {
                        idPartidoP4 = jornada1.idPartido.ToString();
                    }

                    //---------- 5
                    if (jornada1.idPartido == 15)
                    {
                        idPartidoP5 = jornada1.idPartido.ToString();
                    }

                    //---------- 6
                    if (jornada1.idPartido == 16)
                    {
                        idPartidoP6 = jornada1.idPartido.ToString();
                    }

                    //---------- 7
                    if (jornada1.idPartido == 17)
                    {
                        idPartidoP7 = jornada1.idPartido.ToString();
                    }

                    //---------- 8
                    if (jornada1.idPartido == 18)
                    {
                        idPartidoP8 = jornada1.idPartido.ToString();
                    }

                    //----------
                }

                // A new client is created for this save and disposed once the response has
                // arrived.
                var clientPools = new HttpClient();
                var uriQuiniela = new Uri(Settings.PUBLIC);

                // List order sets the order of fields in the encoded body: user id, the eight
                // id/selection pairs, room, creator id, jornada, then the marker.
                var valuesPools = new List<KeyValuePair<string, string>>();

                valuesPools.Add(new KeyValuePair<string, string>("idUsuario", id.ToString()));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP1", idPartidoP1));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP1", selectionP1));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP2", idPartidoP2));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP2", selectionP2));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP3", idPartidoP3));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP3", selectionP3));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP4", idPartidoP4));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP4", selectionP4));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP5", idPartidoP5));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP5", selectionP5));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP6", idPartidoP6));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP6", selectionP6));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP7", idPartidoP7));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP7", selectionP7));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP8", idPartidoP8));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP8", selectionP8));

                valuesPools.Add(new KeyValuePair<string, string>("room", room.ToString()));
                valuesPools.Add(new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()));
                valuesPools.Add(new KeyValuePair<string, string>("idJornada", "1"));
                
                // The marker's key and value are both saveUpdatePoolsPublic. Together with the ids
                // and idJornada, it is what separates this form from the one jornada2_0 builds.
                valuesPools.Add(new KeyValuePair<string, string>("saveUpdatePoolsPublic", "saveUpdatePoolsPublic"));


                var loadPoolsApi = new FormUrlEncodedContent(valuesPools);

                // Transport failures throw into the catch. A non-success HTTP status does not
                // throw, and its body is tested below.
                var respPools = await clientPools.PostAsync(uriQuiniela, loadPoolsApi);
                clientPools.Dispose();

                var resultPools = respPools.Content.ReadAsStringAsync().Result;

                // poolsSave takes the raw body before the test, so it reflects the latest reply
                // even on rejection. If an exception fires earlier, poolsSave keeps its old value.
                poolsSave = resultPools;
                // Success needs an exact ordinal match on "1". "true", "01", or "1" with a
                // trailing newline all count as failure.
                Boolean savePool = resultPools.Equals("1");

                if (!savePool)
                {
                    // The alert appears only when Device.OS reports Android or iOS. Other
                    // platforms get no message for a rejected save.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Exceptions from the id loop, the POST or the body read land here and get the
                // same platform-gated alert.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

                }

                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Fetches and paints the graded outcome for jornada 1. It is async void, so it returns to
        /// the caller at its first pending await and cannot be awaited.
        /// </summary>
        private async void jornada1_1_loadResult()
        {
            try
            {
                // The button and layout are switched before the request, so slPools stays hidden
                // even if the fetch fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                var uriResult = new Uri(Settings.PUBLIC);
                var valuesResult = new List<KeyValuePair<string, string>>();

                // Only five fields are sent: user, jornada "1", room, creator and the loadResult
                // marker. No picks are included.
                valuesResult.Add(new KeyValuePair<string, string>("idUsuario", id.ToString()));
            
                valuesResult.Add(new KeyValuePair<string, string>("idJornada", "1"));
                valuesResult.Add(new KeyValuePair<string, string>("room", room.ToString()));
                valuesResult.Add(new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()));

                valuesResult.Add(new KeyValuePair<string, string>("loadResult", "loadResult"));

                var loadResult = new FormUrlEncodedContent(valuesResult);

                // Uses the shared clientLoadResult field, which is not disposed here.
                var respResult = await clientLoadResult.PostAsync(uriResult, loadResult);
                var resultResult = respResult.Content.ReadAsStringAsync().Result;

                // A body that does not deserialize into LoadResults, or a null resultado list at
                // the loop, throws into the catch before any marker is painted.
                LoadResults loadResult1 = JsonConvert.DeserializeObject<LoadResults>(resultResult);
               
                // Each entry repaints all eight markers and the label, so the last entry decides
                // what is shown. An empty list leaves the previous state untouched.
                foreach (var resultado in loadResult1.resultado)
                {
                    // Green only for the exact text "acierto"; anything else paints red. A null
                    // field throws partway through, leaving the markers already painted in this
                    // pass in place.
                    if (resultado.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    //----------2
                    if (resultado.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }

                    //----------3
                    if (resultado.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }

                    //----------4
                    if (resultado.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }

                    //----------5
                    if (resultado.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }

                    //----------6
                    if (resultado.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }

                    //----------7
                    if (resultado.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }

                    //----------8
                    if (resultado.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }

                    //----------

                    lbResult.Text = "Resultado \n Aciertos: " + resultado.acierto + "\n Fallos: " + resultado.noacierto + "\n Puntos: " + resultado.puntos;
                }
            }
            catch
            {
                // This alert has no platform check, unlike the save methods.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Restores stored jornada 2 picks. For each entry with an id from 21 to 28, it sets that
        /// option's flag, swaps its image to Checked.png and records the choice in selectionPn,
        /// ready for jornada2_0 to post. Nothing is reset first, so slots missing from the reply
        /// keep their earlier state. It is async void and cannot be awaited.
        /// </summary>
        private async void jornada2_1()
        {
            try
            {
                var uriQuiniela = new Uri(Settings.PUBLIC);

                var valuesPools = new List<KeyValuePair<string, string>>();

                valuesPools.Add(new KeyValuePair<string, string>("idUsuario", id.ToString()));
                
                // The form sends jornada "2" with room, creator and the loadPools marker; no picks
                // are sent.
                valuesPools.Add(new KeyValuePair<string, string>("idJornada", "2"));
                valuesPools.Add(new KeyValuePair<string, string>("room", room.ToString()));
                valuesPools.Add(new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()));


                valuesPools.Add(new KeyValuePair<string, string>("loadPools", "loadPools"));

                var quinielaApi = new FormUrlEncodedContent(valuesPools);

                // Reuses the shared clientLoadPoolsExist field and does not dispose it.
                var respQuiniela = await clientLoadPoolsExist.PostAsync(uriQuiniela, quinielaApi);

                var resultQuiniela = respQuiniela.Content.ReadAsStringAsync().Result;

                // Invalid JSON, or a null quiniela list at the loop, throws into the catch with no
                // picks applied.
                LoadPools loadQuiniela = JsonConvert.DeserializeObject<LoadPools>(resultQuiniela);


                // Entries with ids outside 21–28, or with a valor other than the three recognised
                // texts, change nothing.
                foreach (var quiniela in loadQuiniela.quiniela)
                {
                    // The three valor tests are independent ifs, not a chain. If two entries
                    // arrive for 21, local and then visitante, both blLP1 and blVP1 end true, both
                    // images are checked, and selectionP1 ends as "visitante".
                    if (quiniela.idPartido == 21)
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

                    //---------- 2
                    if (quiniela.idPartido == 22)
                    {
                        // Slots 2 to 8 apply the same exact, case-sensitive three-way test to ids
                        // 22 through 28.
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

                    //---------- 3
                    if (quiniela.idPartido == 23)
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

                    //---------- 4
                    if (quiniela.idPartido == 24)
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

                    //---------- 5
                    if (quiniela.idPartido == 25)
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

                    //---------- 6
                    if (quiniela.idPartido == 26)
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

                    //---------- 7
                    if (quiniela.idPartido == 27)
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

                    //---------- 8
                    if (quiniela.idPartido == 28)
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

                    //----------
                }
            }
            catch
            {
                // Reached on a transport, JSON or null-reference failure. Picks applied before the
                // failure remain, and the alert shows only on Android or iOS.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

                }

                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Saves the jornada 2 picks with the savePoolsPublic marker. Otherwise it matches
        /// jornada1_1_update step for step: slot mapping, form layout, poolsSave update and the
        /// exact "1" success test.
        /// </summary>
        private async Task jornada2_0()
        {
            try
            {
                // Ids 21 to 28 map to P1 to P8 in order. Example: a list holding only 23 and 27
                // sets idPartidoP3 = "23" and idPartidoP7 = "27", and the other six slots keep
                // their earlier values.
                foreach (var jornada1 in loadMatches.partidos)
                {
                    //----------
                    if (jornada1.idPartido == 21)
                    {
                        idPartidoP1 = jornada1.idPartido.ToString();

                    }

                    //---------- 2
                    if (jornada1.idPartido == 22)
                    {
                        idPartidoP2 = jornada1.idPartido.ToString();
                    }

                    //---------- 3
                    if (jornada1.idPartido == 23)
                    {
                        idPartidoP3 = jornada1.idPartido.ToString();
                    }

                    //---------- 4
                    if (jornada1.idPartido == 24)
                    {
                        idPartidoP4 = jornada1.idPartido.ToString();
                    }

                    //---------- 5
                    if (jornada1.idPartido == 25)
                    {
                        idPartidoP5 = jornada1.idPartido.ToString();
                    }

                    //---------- 6
                    if (jornada1.idPartido == 26)
                    {
                        idPartidoP6 = jornada1.idPartido.ToString();
                    }

                    //---------- 7
                    if (jornada1.idPartido == 27)
                    {
                        idPartidoP7 = jornada1.idPartido.ToString();
                    }

                    //---------- 8
                    if (jornada1.idPartido == 28)
                    {
                        idPartidoP8 = jornada1.idPartido.ToString();
                    }
                    //----------
                }

                
                // A fresh client is created for this save and disposed after the response arrives.
                var clientPools = new HttpClient();
                var uriQuiniela = new Uri(Settings.PUBLIC);

                // Same key order as the jornada 1 save. The entries that differ are the ids
                // gathered above, idJornada and the closing marker.
                var valuesPools = new List<KeyValuePair<string, string>>();

                valuesPools.Add(new KeyValuePair<string, string>("idUsuario", id.ToString()));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP1", idPartidoP1));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP1", selectionP1));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP2", idPartidoP2));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP2", selectionP2));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP3", idPartidoP3));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP3", selectionP3));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP4", idPartidoP4));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP4", selectionP4));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP5", idPartidoP5));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP5", selectionP5));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP6", idPartidoP6));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP6", selectionP6));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP7", idPartidoP7));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP7", selectionP7));

                valuesPools.Add(new KeyValuePair<string, string>("idPartidoP8", idPartidoP8));
                valuesPools.Add(new KeyValuePair<string, string>("selectionP8", selectionP8));

                valuesPools.Add(new KeyValuePair<string, string>("room", room.ToString()));
                valuesPools.Add(new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()));
                valuesPools.Add(new KeyValuePair<string, string>("idJornada", "2"));
                
                // Marker pair with key and value both savePoolsPublic.
                valuesPools.Add(new KeyValuePair<string, string>("savePoolsPublic", "savePoolsPublic"));


                var loadPoolsApi = new FormUrlEncodedContent(valuesPools);

                // An HTTP error status does not throw, so its body goes through the same "1" test.
                // Transport failures go to the catch.
                var respPools = await clientPools.PostAsync(uriQuiniela, loadPoolsApi);
                clientPools.Dispose();

                var resultPools = respPools.Content.ReadAsStringAsync().Result;

                // The raw reply is stored before the test, so poolsSave reflects this reply even
                // when it is rejected.
                poolsSave = resultPools;
                // Only an exact "1" counts as saved; any other body raises the platform-gated
                // alert below.
                Boolean savePool = resultPools.Equals("1");

                if (!savePool)
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Exceptions from the mapping loop, the request or the read end here with the same
                // alert, shown only on Android or iOS.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

                }

                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }
    }
}
