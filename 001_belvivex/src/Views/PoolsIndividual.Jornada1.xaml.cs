/*
 * Handles the eight-match pick set for round 1, mapping match ids 11 through 18 to slots 1 through
 * 8. jornada1_0 and jornada1_1_update first post for the round's match list and copy each found id
 * into its idPartidoPn field. They then post those ids with the selectionPn fields, id and numero
 * to the pick endpoint; one sends existe and guardar, the other sends actualizar. jornada1_1 works
 * the other way, reading stored picks and marking each slot's image, flag and selection. A reply
 * other than "1", or any exception, ends in the same alert.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Net.Http;
using FFImageLoading.Forms;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
        /// <summary>
        /// Posts the round 1 pick set with the guardar action. Ids are looked up before the form is
        /// built because the form reads idPartidoP1 to idPartidoP8 at construction. A selection
        /// field that was never set is posted as it stands.
        /// </summary>
        async Task jornada1_0()
        {
            // Every failure inside ends in the catch: either request, the JSON parse or a null
            // partidos list. No exception from this block reaches the awaiting caller.
            try
            {
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var values = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<String, String>("idJornada", "1"),
                    new KeyValuePair<String, String>("cargarPartidos", "cargarPartidos")
                });
                // clientPools is the page's shared client. This first request names only the
                // round, not the user.
                var response = await clientPools.PostAsync(uri, values);
                // The body lands in the shared pools field, which jornada1_1 also writes with a
                // differently shaped JSON reply.
                pools = response.Content.ReadAsStringAsync().Result;
                // A body of JSON null yields a null object, and the partidos access then throws
                // into the catch. Each row is tested against all eight ids, and unknown ids are
                // ignored.
                foreach (var dp in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    // An id missing from the reply leaves its slot field at whatever value it held
                    // before, and the save form then sends that value.
                    if (dp.idPartido == 11)
                    {
                        idPartidoP1 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 12)
                    {
                        idPartidoP2 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 13)
                    {
                        idPartidoP3 = dp.idPartido.ToString();
                    }
                    // Example: a row with idPartido 14 passes only this test and sets idPartidoP4
                    // to "14".
                    if (dp.idPartido == 14)
                    {
                        idPartidoP4 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 15)
                    {
                        idPartidoP5 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 16)
                    {
                        idPartidoP6 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 17)
                    {
                        idPartidoP7 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 18)
                    {
                        idPartidoP8 = dp.idPartido.ToString();
                    }
                }
                // The save goes through a new HttpClient rather than clientPools.
                var client2 = new HttpClient();
                var uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // The pairs are encoded into the request body here, so these are the values sent.
                // The existe value of 1 and the guardar key set this request apart from the one in
                // jornada1_1_update.
                var values2 = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<String, String>("idUsuario", id.ToString()), 
                    new KeyValuePair<String, String>("idPartidoP1", idPartidoP1), 
                    new KeyValuePair<String, String>("selectionP1", selectionP1), 
                    new KeyValuePair<String, String>("idPartidoP2", idPartidoP2), 
                    new KeyValuePair<String, String>("selectionP2", selectionP2),
                    new KeyValuePair<String, String>("idPartidoP3", idPartidoP3), 
                    new KeyValuePair<String, String>("selectionP3", selectionP3), 
                    new KeyValuePair<String, String>("idPartidoP4", idPartidoP4), 
                    new KeyValuePair<String, String>("selectionP4", selectionP4), 
                    new KeyValuePair<String, String>("idPartidoP5", idPartidoP5), 
                    new KeyValuePair<String, String>("selectionP5", selectionP5), 
                    new KeyValuePair<String, String>("idPartidoP6", idPartidoP6), 
                    new KeyValuePair<String, String>("selectionP6", selectionP6), 
                    new KeyValuePair<String, String>("idPartidoP7", idPartidoP7), 
                    new KeyValuePair<String, String>("selectionP7", selectionP7), 
                    new KeyValuePair<String, String>("idPartidoP8", idPartidoP8), 
                    new KeyValuePair<String, String>("selectionP8", selectionP8),
                    new KeyValuePair<String, String>("existe", "1"), 
                    new KeyValuePair<String, String>("idJornada", "1"), 
                    new KeyValuePair<String, String>("numero", numero.ToString()), 
                    new KeyValuePair<String, String>("guardar", "guardar")
                });
                var response2 = await client2.PostAsync(uri2, values2);
                // Success is a body of exactly "1"; any other text, including an empty body,
                // counts as a rejected save.
                poolsSave = response2.Content.ReadAsStringAsync().Result;
                // Both branches give the same alert, so a rejection is shown only when Device.OS
                // reports Android or iOS. Other platforms give no feedback.
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert(
                            "¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert(
                            "¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                }
            }
            catch
            {
                // This alert appears on any platform, unlike the rejection alert above, which
                // depends on Device.OS.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Reads the user's stored picks for round 1 into the page. Being async void, it hands
        /// control back to its caller at the first await and cannot be awaited, so the caller
        /// proceeds before images and selections are restored. Exceptions in the try block are
        /// shown here and do not reach the caller.
        /// </summary>
        async void jornada1_1()
        {
            try
            {
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // This uses the same URL as the match list, but sends idUsuario, numero and
                // cargar, and the reply is read as LoadPools with a quiniela list.
                var values = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<String, String>("idUsuario", id.ToString()),
                    new KeyValuePair<String, String>("idJornada", "1"),
                    new KeyValuePair<String, String>("numero", numero.ToString()),
                    new KeyValuePair<String, String>("cargar", "cargar")
                });
                // clientPoolsLoad carries this request, keeping it apart from the clientPools
                // field used by the save methods.
                var response = await clientPoolsLoad.PostAsync(uri, values);
                pools = response.Content.ReadAsStringAsync().Result;
                // Each stored row names a match and a valor. Rows for ids outside 11 to 18 are
                // skipped.
                foreach (var dp in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
                {
                    // For each slot, valor selects one of three images: local, empate or
                    // visitante. Example: idPartido 11 with valor "local" sets blLP1, shows
                    // Checked.png on localP1 and makes selectionP1 "local", which a later save or
                    // update posts.
                    if (dp.idPartido == 11)
                    {
                        // An unrecognised valor matches none of the three tests and leaves the
                        // slot unchanged.
                        if (dp.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        // The tests are independent and none sets a flag back to false. A second
                        // row for match 11 with a different valor leaves two images checked and
                        // selectionP1 holding the later value.
                        if(dp.valor=="empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (dp.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    // Slots 2 to 8 repeat the same three tests for ids 12 to 18, each writing only
                    // its own bl flags, image views and selection field.
                    if (dp.idPartido == 12)
                    {
                        if (dp.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (dp.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (dp.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (dp.idPartido == 13)
                    {
                        if (dp.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (dp.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (dp.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    // Example: idPartido 14 with valor "visitante" sets blVP4, checks visitanteP4
                    // and makes selectionP4 "visitante".
                    if (dp.idPartido == 14)
                    {
                        if (dp.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (dp.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (dp.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    if (dp.idPartido == 15)
                    {
                        if (dp.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (dp.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (dp.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    if (dp.idPartido == 16)
                    {
                        if (dp.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (dp.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (dp.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    if (dp.idPartido == 17)
                    {
                        if (dp.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (dp.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (dp.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    // Match 18 fills the last slot, 8. Nothing in this loop clears the other
                    // slots' state.
                    if (dp.idPartido == 18)
                    {
                        if (dp.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (dp.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (dp.valor == "visitante")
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
                // This covers a failed request, bad JSON and a null quiniela list alike. Slots
                // restored before the failure stay as they were set.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Sends the round 1 picks with the actualizar action. It uses the same id lookup and form
        /// as jornada1_0, minus existe and with actualizar in place of guardar.
        /// </summary>
        async Task jornada1_1_update()
        {
            try
            {
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var values = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<String, String>("idJornada", "1"),
                    new KeyValuePair<String, String>("cargarPartidos", "cargarPartidos")
                });
                // The match list is fetched again on every update, so idPartidoP1 to idPartidoP8
                // reflect the latest reply before the form is built.
                var response = await clientPools.PostAsync(uri, values);
                pools = response.Content.ReadAsStringAsync().Result;
                // As in jornada1_0, ids 11 to 18 fill slots 1 to 8, and a missing id leaves its
                // field as it was.
                foreach (var dp in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    if (dp.idPartido == 11)
                    {
                        idPartidoP1 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 12)
                    {
                        idPartidoP2 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 13)
                    {
                        idPartidoP3 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 14)
                    {
                        idPartidoP4 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 15)
                    {
                        idPartidoP5 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 16)
                    {
                        idPartidoP6 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 17)
                    {
                        idPartidoP7 = dp.idPartido.ToString();
                    }
                    if (dp.idPartido == 18)
                    {
                        idPartidoP8 = dp.idPartido.ToString();
                    }
                }
                var client2 = new HttpClient();
                var uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // Values are taken from the fields as they stand at this line; the selectionPn
                // fields may have been filled by jornada1_1.
                var values2 = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<String, String>("idUsuario", id.ToString()), 
                    new KeyValuePair<String, String>("idPartidoP1", idPartidoP1), 
                    new KeyValuePair<String, String>("selectionP1", selectionP1), 
                    new KeyValuePair<String, String>("idPartidoP2", idPartidoP2), 
                    new KeyValuePair<String, String>("selectionP2", selectionP2),
                    new KeyValuePair<String, String>("idPartidoP3", idPartidoP3), 
                    new KeyValuePair<String, String>("selectionP3", selectionP3), 
                    new KeyValuePair<String, String>("idPartidoP4", idPartidoP4), 
                    new KeyValuePair<String, String>("selectionP4", selectionP4), 
                    new KeyValuePair<String, String>("idPartidoP5", idPartidoP5), 
                    new KeyValuePair<String, String>("selectionP5", selectionP5), 
                    new KeyValuePair<String, String>("idPartidoP6", idPartidoP6), 
                    new KeyValuePair<String, String>("selectionP6", selectionP6), 
                    new KeyValuePair<String, String>("idPartidoP7", idPartidoP7), 
                    new KeyValuePair<String, String>("selectionP7", selectionP7), 
                    new KeyValuePair<String, String>("idPartidoP8", idPartidoP8), 
                    new KeyValuePair<String, String>("selectionP8", selectionP8),
                    new KeyValuePair<String, String>("idJornada", "1"), 
                    new KeyValuePair<String, String>("numero", numero.ToString()),  
                    new KeyValuePair<String, String>("actualizar", "actualizar")
                });
                var response2 = await client2.PostAsync(uri2, values2);
                poolsSave = response2.Content.ReadAsStringAsync().Result;
                // A reply other than "1" alerts only on Android or iOS, as in jornada1_0.
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert(
                            "¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert(
                            "¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                }
            }
            catch
            {
                // This is the same catch-all alert as in the other methods, shown on any platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }
    }
}
