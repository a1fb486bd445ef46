/*
 * Loads and saves one user's picks for idJornada "15" through form-encoded POST requests to two
 * endpoints from Settings. jornada15_1 asks the match-loading endpoint for the user's stored
 * quiniela entries. For matches 151 to 158 it ticks the local, empate or visitante image and sets
 * the bool flag and selection string of slots 1 to 8. jornada15_0 and jornada15_1_update first
 * fetch the match list to fill idPartidoP1 to idPartidoP8, then post those ids with the current
 * selection strings to the pool endpoint: the first with guardar and existe=1, the second with
 * actualizar. All three read and write page fields shared with the other partial files, and report
 * failures with the same LongAlert message.
 */
using System.Threading.Tasks;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Models;
using belvivex.Controllers;
using Acr.UserDialogs;
using Plugin.LocalNotifications;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
        /// <summary>
        /// Sends a first-time save for idJornada 15. The match ids come from the server, but the
        /// picks are whatever selectionP1 to selectionP8 hold at call time, so those fields must be
        /// set before awaiting this method. A slot that is still empty is posted that way.
        /// </summary>
        private async Task jornada15_0()
        {
            try
            {
                // The request carries no idUsuario or numero, so it asks only for the match list
                // of the round, not for anyone's picks.
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                });
                // Uses the shared clientPools instance, while the save further down creates its
                // own HttpClient.
                var response = await clientPools.PostAsync(uri, formContent);

                // The body is read through Result after the awaited POST. It overwrites the shared
                // pools field, which jornada15_1 also writes.
                pools = response.Content.ReadAsStringAsync().Result;
                // A body that is not JSON, or has no partidos array, throws here or in the foreach
                // below, and control jumps to the catch at the end.
                List<Partido> partidos = JsonConvert.DeserializeObject<LoadMatches>(pools).partidos;

                // Maps each returned id onto a fixed slot by subtracting 150: id 153 becomes
                // idPartidoP3 = "153". Ids outside 151 to 158 are ignored. A slot whose match is
                // missing from the response keeps whatever value the field held before.
                foreach (Partido partido in partidos)
                {
                    if (partido.idPartido == 151)
                    {
                        idPartidoP1 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 152)
                    {
                        idPartidoP2 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 153)
                    {
                        idPartidoP3 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 154)
                    {
                        idPartidoP4 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 155)
                    {
                        idPartidoP5 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 156)
                    {
                        idPartidoP6 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 157)
                    {
                        idPartidoP7 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 158)
                    {
                        idPartidoP8 = partido.idPartido.ToString();
                    }


                }

                // A fresh HttpClient is created for every save, and it is not the shared
                // clientPools.
                var client_save = new HttpClient();
                var uri_save = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // Slot n is posted as the pair idPartidoPn and selectionPn. The fixed existe=1 and
                // guardar fields go with them, and the actualizar field used by jornada15_1_update
                // is left out.
                var formContent_save = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("guardar", "guardar")
                });
                // Only a non-success result of this POST is reported, and only if the body is not
                // "1". The HTTP status code itself is never checked.
                var response_save = await client_save.PostAsync(uri_save, formContent_save);

                // Stores the raw reply in the shared poolsSave field so other members can still
                // read it after this method returns.
                poolsSave = response_save.Content.ReadAsStringAsync().Result;

                // Success means the body equals "1" exactly under ordinal comparison. A reply such
                // as "1\n", " 1" or a JSON object counts as failure and triggers the alert.
                if (!poolsSave.Equals("1"))
                {
                    // The same message is shown on Android and iOS. On any other platform a
                    // non-"1" reply shows nothing.
                    if (Device.OS == TargetPlatform.Android)
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");

                    if (Device.OS == TargetPlatform.iOS)
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }

            }
            catch
            {
                // Every exception (network, JSON, null list, a missing IMessage service excepted)
                // ends here and is discarded. The returned Task therefore completes normally, and
                // a caller awaiting it cannot tell that the save failed.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }


        /// <summary>
        /// Restores the user's saved picks into the eight slots. Being async void, it returns to
        /// the caller at the first await, and the images and fields are filled in later. Any code
        /// that reads selectionP1 to selectionP8 straight after calling it may still see the old
        /// values.
        /// </summary>
        private async void jornada15_1()
        {
            try
            {
                // This uses the same endpoint as the match list, but it sends idUsuario, numero
                // and the cargar flag, so the reply is parsed as LoadPools instead of LoadMatches.
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string,string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("cargar", "cargar")
                });
                // Posts through clientPoolsLoad, which is a separate shared client from
                // clientPools.
                var response = await clientPoolsLoad.PostAsync(uri, formContent);

                pools = response.Content.ReadAsStringAsync().Result;

                // A reply without a quiniela array makes the foreach throw, and this is handled by
                // the catch below.
                List<Quiniela> pool = JsonConvert.DeserializeObject<LoadPools>(pools).quiniela;

                // Each entry is matched on idPartido, from 151 for slot 1 through 158 for slot 8.
                // Its valor, compared case-sensitively, then picks one of three outcomes. For
                // example, {idPartido 154, valor "empate"} sets blEP4 to true, sets empateP4 to
                // Checked.png and sets selectionP4 to "empate". Any other valor, or any other id,
                // changes nothing. Nothing here resets a flag or image, so earlier state for a
                // slot stays as it was.
                foreach (Quiniela po in pool)
                {
                    if (po.idPartido == 151)
                    {
                        // The three checks are independent ifs, but a single entry can match at
                        // most one of them because valor is compared to three different strings.
                        if (po.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                            
                        if (po.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                            
                        if (po.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                           
                    }

                    // Slot 2 follows the same three-way rule for match 152.
                    if (po.idPartido == 152)
                    {
                        if (po.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }

                        if (po.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }

                        if (po.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }

                    // Slot 3, match 153.
                    if (po.idPartido == 153)
                    {
                        if (po.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }

                        if (po.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }

                        if (po.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }

                    // Slot 4, match 154.
                    if (po.idPartido == 154)
                    {
                        if (po.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }

                        if (po.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }

                        if (po.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }

                    // Slot 5, match 155.
                    if (po.idPartido == 155)
                    {
                        if (po.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }

                        if (po.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }

                        if (po.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }

                    // Slot 6, match 156.
                    if (po.idPartido == 156)
                    {
                        if (po.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }

                        if (po.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }

                        if (po.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }

                    // Slot 7, match 157.
                    if (po.idPartido == 157)
                    {
                        if (po.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }

                        if (po.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }

                        if (po.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }

                    // Slot 8, match 158, which is the last id this method recognises.
                    if (po.idPartido == 158)
                    {
                        if (po.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }

                        if (po.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }

                        if (po.valor == "visitante")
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
                // Every exception is swallowed here after the alert. Because the method is async
                // void, nothing outside it can observe the failure.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Re-sends an existing set of picks. It follows the same steps as jornada15_0, fetching
        /// the match ids and then posting the selections, but the payload differs.
        /// </summary>
        private async Task jornada15_1_update()
        {
            try
            {
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                });
                // This is the same match-list request as in jornada15_0, and it refreshes
                // idPartidoP1 to idPartidoP8 before the update is posted.
                var response = await clientPools.PostAsync(uri, formContent);

                pools = response.Content.ReadAsStringAsync().Result;
                List<Partido> partidos = JsonConvert.DeserializeObject<LoadMatches>(pools).partidos;

                // Uses the same id-to-slot mapping (id minus 150), so the ids posted below line up
                // with the selections restored by jornada15_1.
                foreach (Partido partido in partidos)
                {
                    if (partido.idPartido == 151)
                    {
                        idPartidoP1 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 152)
                    {
                        idPartidoP2 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 153)
                    {
                        idPartidoP3 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 154)
                    {
                        idPartidoP4 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 155)
                    {
                        idPartidoP5 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 156)
                    {
                        idPartidoP6 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 157)
                    {
                        idPartidoP7 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 158)
                    {
                        idPartidoP8 = partido.idPartido.ToString();
                    }


                }

                // Again a new HttpClient is created for this single request.
                var client_save = new HttpClient();
                var uri_save = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // Compared with the save in jornada15_0, this payload has no existe field and
                // sends actualizar in place of guardar. All other fields are identical.
                var formContent_save = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("actualizar", "actualizar")
                });
                // Only the reply body decides success below.
                var response_save = await client_save.PostAsync(uri_save, formContent_save);

                poolsSave = response_save.Content.ReadAsStringAsync().Result;

                // Success again requires a body of exactly "1". Anything else shows the alert on
                // Android or iOS only.
                if (!poolsSave.Equals("1"))
                {
                    if(Device.OS == TargetPlatform.Android)
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");

                    if (Device.OS == TargetPlatform.iOS)
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
            catch
            {
                // This catches and discards every exception, the same way as in jornada15_0.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }

        }
    }
}
