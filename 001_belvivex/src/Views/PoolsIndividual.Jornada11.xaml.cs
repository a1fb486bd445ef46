/*
 * Manages the eight-match pick set for round 11, where match ids 111 to 118 map to slots 1 to 8.
 * jornada11_0 and jornada11_1_update both post for the round's match list and copy the found ids
 * into idPartidoP1 to idPartidoP8. They then post those ids with the selectionPn fields, id and
 * numero over clientPools, one sending existe and guardar, the other actualizar. jornada11_1 reads
 * the user's stored picks and marks each slot's image, bl flag and selection. The page's pools, id
 * and selection fields are shared, and every failure ends in one alert text.
 */
using System.Threading.Tasks;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
        /// <summary>
        /// Posts the round 11 pick set with the guardar action. Ids must be copied before the form
        /// below is built, since the form reads the idPartidoPn fields once, at construction.
        /// </summary>
        private async Task jornada11_0()
        {
            // Exceptions from either request, the JSON parse or a null partidos list drop into the
            // catch, so no exception from this block reaches the awaiting caller.
            try
            {
                // Make the Http request to the given Uri and get a response.
                var responseMessageP = await clientPools.PostAsync(new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS), new FormUrlEncodedContent(
                                    new[]
                                    {
                    new KeyValuePair<string, string>("idJornada", "11"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
 
                                    }));
                // The reply goes into the shared pools field, which jornada11_1 also writes with a
                // differently shaped JSON reply.
                pools = responseMessageP.Content.ReadAsStringAsync().Result;

                // The loop variable LoadMatches is one row of partidos, not the LoadMatches type
                // itself. A JSON null body deserializes to null, and the partidos access then
                // throws into the catch.
                foreach (var LoadMatches in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    // Ids other than 111 to 118 are skipped. An id absent from the reply leaves
                    // its slot field holding its previous value, which the form below then sends.
                    if (LoadMatches.idPartido == 111)
                    {
                        idPartidoP1 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 112)
                    {
                        idPartidoP2 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 113)
                    {
                        idPartidoP3 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 114)
                    {
                        idPartidoP4 = LoadMatches.idPartido.ToString();
                    }

                    // Example: a row with idPartido 115 passes only this test and sets idPartidoP5
                    // to "115".
                    if (LoadMatches.idPartido == 115)
                    {
                        idPartidoP5 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 116)
                    {
                        idPartidoP6 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 117)
                    {
                        idPartidoP7 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 118)
                    {
                        idPartidoP8 = LoadMatches.idPartido.ToString();
                    }
                }
                /////////////Envio de datos/////
                var cliente = clientPools;
                // cliente above is just clientPools, so the match lookup and the save share one
                // client instead of creating a new HttpClient.
                var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // The form is encoded as it is built, which fixes the values sent. The existe
                // value of 1 and the guardar key set this request apart from jornada11_1_update,
                // which sends actualizar.
                var formContenido = new FormUrlEncodedContent(new[]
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

                    new KeyValuePair<string, string>("existe", "1"),
                    new KeyValuePair<string, string>("idJornada", "11"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("guardar", "guardar"),
                });

                var responseMessage = await cliente.PostAsync(uri, formContenido);
                // Success means a body of exactly "1"; any other text, including an empty body,
                // counts as a rejected save.
                poolsSave = responseMessage.Content.ReadAsStringAsync().Result;
                // The response is disposed only after its body has been copied into poolsSave.
                // clientPools itself stays open for later calls.
                responseMessage.Dispose();

                // Both branches show the same alert, so a rejected save is reported only when
                // Device.OS is Android or iOS.
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        // GlobalInstance asks DependencyService for its shared IMessage instance,
                        // which is also what the parameterless Get used elsewhere returns.
                        DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                }
            }
            catch
            {
                // This alert is reached on any platform for any exception in the try block, unlike
                // the rejection alert above, which depends on Device.OS.
                DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Reads the user's stored picks for round 11 back into the page. As async void, it yields
        /// to its caller at the first await and cannot be awaited, so the caller continues before
        /// any image or selection is set. Exceptions in the try block are reported here instead of
        /// propagating.
        /// </summary>
        private async void jornada11_1()
        {
            try
            {
                ////////////////////peticion//////////
                // Make the Http request to the given Uri and get a response.
                var responseMessageP = await clientPoolsLoad.PostAsync(new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS), new FormUrlEncodedContent(
                                    new[]
                                    {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "11"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("cargar", "cargar"),
                                    }));
                // The reply is read as a LoadPools object. The request above differs from the
                // match-list one by carrying idUsuario, numero and the cargar key.
                pools = responseMessageP.Content.ReadAsStringAsync().Result;

                // The loop variable LoadPools is one row of quiniela, not the type. Rows whose
                // idPartido is not between 111 and 118 are ignored.
                foreach (var LoadPools in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
                {
                    // Example: a row with idPartido 111 and valor "empate" sets blEP1, shows
                    // Checked.png on empateP1 and makes selectionP1 "empate", the value that
                    // jornada11_0 or jornada11_1_update then posts.
                    if (LoadPools.idPartido == 111)
                    {
                        // A valor other than the three tested strings leaves the slot untouched.
                        if (LoadPools.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        // None of these tests sets a flag back to false. Two rows for 111 with
                        // different values check two images and leave selectionP1 with the later
                        // value.
                        if (LoadPools.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (LoadPools.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    // Slots 2 to 8 follow the same pattern for ids 112 to 118, each writing only
                    // its own flags, images and selection.
                    if (LoadPools.idPartido == 112)
                    {
                        if (LoadPools.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (LoadPools.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (LoadPools.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (LoadPools.idPartido == 113)
                    {
                        if (LoadPools.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (LoadPools.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (LoadPools.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    if (LoadPools.idPartido == 114)
                    {
                        if (LoadPools.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (LoadPools.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (LoadPools.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    if (LoadPools.idPartido == 115)
                    {
                        if (LoadPools.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (LoadPools.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (LoadPools.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    // Example: idPartido 116 with valor "local" sets blLP6, checks localP6 and
                    // makes selectionP6 "local".
                    if (LoadPools.idPartido == 116)
                    {
                        if (LoadPools.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (LoadPools.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (LoadPools.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    if (LoadPools.idPartido == 117)
                    {
                        if (LoadPools.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (LoadPools.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (LoadPools.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    // Id 118 is the only one that fills slot 8, the last slot.
                    if (LoadPools.idPartido == 118)
                    {
                        if (LoadPools.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (LoadPools.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (LoadPools.valor == "visitante")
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
                // Slots restored before a failure keep their state. This alert uses the
                // parameterless Get, which resolves the same shared IMessage instance.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Sends the round 11 picks with the actualizar action. It uses the same match lookup and
        /// form as jornada11_0, but existe is dropped and actualizar replaces guardar.
        /// </summary>
        async Task jornada11_1_update()
        {
            try
            {
                // Make the Http request to the given Uri and get a response.
                var responseMessageP = await clientPools.PostAsync(new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS), new FormUrlEncodedContent(
                                    new[]
                                    {
                    new KeyValuePair<string, string>("idJornada", "11"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
 
                                    }));
                // The match list is re-fetched on each update, so the slot ids come from the
                // latest reply rather than from an earlier call.
                pools = responseMessageP.Content.ReadAsStringAsync().Result;

                // This uses the same mapping as jornada11_0: ids 111 to 118 fill slots 1 to 8,
                // unknown ids are skipped and missing ones leave their field unchanged.
                foreach (var LoadMatches in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    if (LoadMatches.idPartido == 111)
                    {
                        idPartidoP1 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 112)
                    {
                        idPartidoP2 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 113)
                    {
                        idPartidoP3 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 114)
                    {
                        idPartidoP4 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 115)
                    {
                        idPartidoP5 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 116)
                    {
                        idPartidoP6 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 117)
                    {
                        idPartidoP7 = LoadMatches.idPartido.ToString();
                    }

                    if (LoadMatches.idPartido == 118)
                    {
                        idPartidoP8 = LoadMatches.idPartido.ToString();
                    }
                }
                /////////////Envio de datos/////
                var cliente = clientPools;
                // Again the save goes through clientPools, by way of cliente, rather than a new
                // HttpClient.
                var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // selectionP1 to selectionP8 are read as they stand at this line, for example as
                // filled by jornada11_1, and are encoded once here.
                var formContenido = new FormUrlEncodedContent(new[]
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

                    new KeyValuePair<string, string>("idJornada", "11"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("actualizar", "actualizar"),
                });

                var responseMessage = await cliente.PostAsync(uri, formContenido);
                // Only an exact "1" counts as a successful update.
                poolsSave = responseMessage.Content.ReadAsStringAsync().Result;
                // The response is disposed after its body is copied; the shared client is left
                // open for the next request.
                responseMessage.Dispose();

                // A rejected update alerts only on Android or iOS, as with the guardar request.
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                }
            }
            catch
            {
                // This alert is shown on any platform for any failure in the try block.
                DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
