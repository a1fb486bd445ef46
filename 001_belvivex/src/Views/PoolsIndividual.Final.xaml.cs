/*
 * Builds, saves and reloads one user's picks for round 20, where only the match with id 201 is
 * handled. Final_0 and Final_1_update each post a request for the round's match list, copy the id
 * of match 201 into idPartidoP1, then post all eight idPartidoPn and selectionPn fields with id
 * and numero to the pick endpoint. Final_0 also sends existe and guardar, while Final_1_update
 * sends actualizar. Final_1 reads the stored picks back and ticks the first slot's image and flag.
 * The methods share the page's pools, id and selection fields, and every failure shows the same
 * alert text.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using System.Net.Http;
using Newtonsoft.Json;
using belvivex.Models;
using System.Net.Http.Headers;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
        /// <summary>
        /// Posts the round 20 pick set with the guardar action. The match list is fetched before
        /// the form is built because the form copies idPartidoP1 at that moment. Slots 2 to 8 are
        /// not assigned here, so they are posted with whatever values those fields already hold.
        /// </summary>
        private async Task Final_0()
        {
            // Network errors, a body that is not valid JSON and a null partidos list all land in
            // the catch below, so no exception from this block reaches the awaiting caller.
            try
            {
                var uriPools = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                var dataPools = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "20"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                });

                var responsePools = await clientPools.PostAsync(uriPools, dataPools);
                // The reply is kept in the shared pools field, which Final_1 overwrites with a
                // differently shaped JSON reply.
                pools = responsePools.Content.ReadAsStringAsync().Result;

                // A body of JSON null deserializes to null, and reading partidos then throws into
                // the catch. Rows other than 201 are skipped, and if 201 is missing, idPartidoP1
                // keeps its earlier value.
                foreach (var l in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    if (l.idPartido == 201)
                    {
                        idPartidoP1 = l.idPartido.ToString();
                    }
                }

                var clientPoolsSave = new HttpClient();
                var uriPoolsSave = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // FormUrlEncodedContent encodes the pairs when it is constructed, so the field
                // values are fixed here. The existe value of 1 and the guardar key are what set
                // this request apart from the one in Final_1_update.
                var dataPoolsSave = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "20"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("guardar", "guardar")
                });

                var responsePoolsSave = await clientPoolsSave.PostAsync(uriPoolsSave, dataPoolsSave);
                // Success is a body of exactly "1"; any other text, even "1" followed by a
                // newline, is treated as a rejected save.
                poolsSave = responsePoolsSave.Content.ReadAsStringAsync().Result;

                // Both branches show the same alert, so a rejected save is reported only when
                // Device.OS is Android or iOS, and it passes silently elsewhere.
                if (!poolsSave.Equals("1"))
                {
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
            catch
            {
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Sends the round 20 pick set with the actualizar action. It uses the same match-list
        /// lookup and form as Final_0, except that existe is left out and actualizar replaces
        /// guardar.
        /// </summary>
        private async Task Final_1_update()
        {
            try
            {
                var uriPools = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                var dataPools = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "20"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                });

                var responsePools = await clientPools.PostAsync(uriPools, dataPools);
                pools = responsePools.Content.ReadAsStringAsync().Result;

                foreach (var l in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    if (l.idPartido == 201)
                    {
                        idPartidoP1 = l.idPartido.ToString();
                    }
                }

                var clientPoolsSave = new HttpClient();
                var uriPoolsSave = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // Slots 2 to 8 go out with their current field values, since only idPartidoP1 was
                // refreshed above.
                var dataPoolsSave = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "20"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("actualizar", "actualizar")
                });

                var responsePoolsSave = await clientPoolsSave.PostAsync(uriPoolsSave, dataPoolsSave);
                poolsSave = responsePoolsSave.Content.ReadAsStringAsync().Result;

                if (!poolsSave.Equals("1"))
                {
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
            catch
            {
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Reads the user's stored pick for match 201 back into the page. As async void, it returns
        /// to its caller at the first await and cannot be awaited, so the caller carries on before
        /// the image and selectionP1 are set. Errors from the try block are shown here and are not
        /// passed up.
        /// </summary>
        private async void Final_1()
        {
            try
            {
                var uriPoolsLoad = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                // This uses the same URL as the match list, but the form carries idUsuario, numero
                // and cargar, and the reply is parsed as LoadPools rather than LoadMatches.
                var dataPoolsLoad = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "20"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("cargar", "cargar")
                });

                var responsePools = await clientPoolsLoad.PostAsync(uriPoolsLoad, dataPoolsLoad);
                pools = responsePools.Content.ReadAsStringAsync().Result;

                foreach (var l in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
                {
                    // Example: a row with idPartido 201 and valor "empate" sets blEP1, puts
                    // Checked.png on empateP1 and makes selectionP1 "empate", the value the save
                    // methods later post. Any other valor leaves the slot unchanged.
                    if (l.idPartido == 201)
                    {
                        // The three tests never reset each other. Two rows for 201 with different
                        // values leave two flags true and two images checked, while selectionP1
                        // holds the later value.
                        if (l.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (l.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (l.valor == "visitante")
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
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

    }
}
