/*
 * Saves and reloads one user's picks for round 8 of a pool of eight matches, with match ids 81
 * through 88 mapped to slots 1 through 8. jornada8_1 asks the match-loading endpoint for the
 * user's saved picks and marks each slot's option image, bl flag and selectionPn. jornada8_0 and
 * jornada8_1_update first fetch the round's match list to fill idPartidoP1..P8, then post those
 * ids with the current selectionP1..P8 to the pool endpoint, as a first save or as an update. All
 * three read and write the same page fields (pools, poolsSave, the id and selection slots, the bl
 * flags) that the round 9 methods also use, so the last call to run decides what those slots hold.
 * Failures of every handled kind end in the same toast and are not passed back to the caller.
 */
using System.Threading.Tasks;
using System;
using System.Net.Http;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Share;
using Plugin.FilePicker;
using Rg.Plugins.Popup.Services;
using Toasts.Forms.Plugin.Abstractions;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Newtonsoft.Json;
using belvivex.Models;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
        /// <summary>
        /// Saves the user's round 8 picks as a new entry using two posts: the round's match list
        /// first, to learn which of ids 81–88 the server returns, then the pool entry itself.
        /// selectionP1..P8 must already hold the picks before this is called, because the method
        /// only reads them. The returned Task completes without error even when the save fails,
        /// since failures are handled inside.
        /// </summary>
        async Task jornada8_0()
        {
            try
            {
                var uriCargarPartidos = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                // Only the round number and the cargarPartidos flag are sent, with no user data,
                // and the reply is read as a LoadMatches match list rather than the user's picks.
                var formContentCarga = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string> ("idJornada", "8"),
                    new KeyValuePair<string, string> ("cargarPartidos", "cargarPartidos")
                });

                // Uses the shared clientPools. The body read is not awaited: .Result blocks this
                // method until the whole response text is available. The text replaces whatever
                // pools held from an earlier call.
                var resultCarga = await clientPools.PostAsync(uriCargarPartidos, formContentCarga);
                pools = resultCarga.Content.ReadAsStringAsync().Result; 

                // Malformed JSON throws here. A reply without a partidos list makes the foreach
                // below throw a NullReferenceException. Both land in the catch and show the toast.
                var deserializedObjectPartidos = JsonConvert.DeserializeObject<LoadMatches>(pools);

                // Only ids 81 to 88 are kept, each in the slot given by its last digit. For
                // example, 83 goes to idPartidoP3 as "83". Any other id is ignored. A slot whose
                // id is absent from the reply keeps the value an earlier call left, which may be a
                // round 9 id.
                foreach (var dataPartidos in deserializedObjectPartidos.partidos) 
                {
                    if (dataPartidos.idPartido == 81)
                    {
                        idPartidoP1 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 82)
                    {
                        idPartidoP2 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 83)
                    {
                        idPartidoP3 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 84)
                    {
                        idPartidoP4 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 85)
                    {
                        idPartidoP5 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 86)
                    {
                        idPartidoP6 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 87)
                    {
                        idPartidoP7 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 88)
                    {
                        idPartidoP8 = dataPartidos.idPartido.ToString();
                    }

                }

                // A new HttpClient is created for the save instead of reusing clientPools.
                HttpClient client = new HttpClient();
                var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // existe=1 and the guardar flag mark this as a first save. jornada8_1_update sends
                // the same slots with actualizar and without existe. The user id and numero are
                // sent as text.
                var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string> ("idUsuario", id.ToString()),
                        new KeyValuePair<string, string> ("idPartidoP1", idPartidoP1),
                        new KeyValuePair<string, string> ("selectionP1", selectionP1),
                        new KeyValuePair<string, string> ("idPartidoP2", idPartidoP2),
                        new KeyValuePair<string, string> ("selectionP2", selectionP2),
                        new KeyValuePair<string, string> ("idPartidoP3", idPartidoP3),
                        new KeyValuePair<string, string> ("selectionP3", selectionP3),
                        new KeyValuePair<string, string> ("idPartidoP4", idPartidoP4),
                        new KeyValuePair<string, string> ("selectionP4", selectionP4),
                        new KeyValuePair<string, string> ("idPartidoP5", idPartidoP5),
                        new KeyValuePair<string, string> ("selectionP5", selectionP5),
                        new KeyValuePair<string, string> ("idPartidoP6", idPartidoP6),
                        new KeyValuePair<string, string> ("selectionP6", selectionP6),       
                        new KeyValuePair<string, string> ("idPartidoP7", idPartidoP7),
                        new KeyValuePair<string, string> ("selectionP7", selectionP7),         
                        new KeyValuePair<string, string> ("idPartidoP8", idPartidoP8),
                        new KeyValuePair<string, string> ("selectionP8", selectionP8),
                        new KeyValuePair<string, string> ("existe", "1"),
                        new KeyValuePair<string, string> ("idJornada", "8"),
                        new KeyValuePair<string, string> ("numero", numero.ToString()),
                        new KeyValuePair<string, string> ("guardar", "guardar"),
                });
                // The server's reply is read as plain text into poolsSave, again by blocking on
                // .Result.
                var result = await client.PostAsync(uri, formContent);
                poolsSave = result.Content.ReadAsStringAsync().Result;

                // Success is only the exact text "1", compared ordinally. Any other body,
                // including "1" with surrounding whitespace, counts as failure. The HTTP status
                // code is not checked, so a reply is judged only by its body.
                if (!poolsSave.Equals("1"))
                {
                    // Android and iOS show the same toast. On any other platform a failed save
                    // shows nothing.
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
            catch (Exception e)
            {
                // Any exception from either request, the JSON parse or the loop ends here. It is
                // not rethrown, so callers cannot tell success from failure.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }


        /// <summary>
        /// Loads the user's saved round 8 picks and shows them. Because it is async void, it
        /// returns to the caller at its first await and cannot be awaited. Code that reads
        /// selectionP1..P8 right after calling it may still see the old values. Its errors are
        /// caught here and shown as a toast.
        /// </summary>
        async void jornada8_1()
        {
            try
            {
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                // The cargar flag, together with the user id, round and numero, asks the same
                // endpoint that serves match lists for this user's stored picks instead.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string> ("idUsuario", id.ToString()),
                    new KeyValuePair<string, string> ("idJornada", "8"),
                    new KeyValuePair<string, string> ("numero", numero.ToString()),
                    new KeyValuePair<string, string> ("cargar", "cargar")
                });

                // Uses clientPoolsLoad, a shared client separate from the clientPools used by the
                // save methods. The reply text overwrites pools.
                var result = await clientPoolsLoad.PostAsync(uri, formContent);
                pools = result.Content.ReadAsStringAsync().Result;

                // The reply is read as a LoadPools object whose quiniela list holds entries with a
                // match id and a valor.
                var deserializedObject = JsonConvert.DeserializeObject<LoadPools>(pools);

                // Each entry is checked against ids 81–88 and against the exact lowercase words
                // local, empate and visitante. An entry with any other id or value changes
                // nothing.
                foreach (var datos in deserializedObject.quiniela)
                {
                    if (datos.idPartido == 81)
                    {
                        // Each branch sets three things for one option: the bl flag, the option
                        // image (to Checked.png) and selectionP1 (to the same word). Setting
                        // selectionP1 means the loaded pick is resent on the next save.
                        if (datos.valor == "local")
                        {
                            // Flags are only ever set to true and images only to Checked.png, and
                            // nothing is cleared. If two entries for match 81 arrive, such as
                            // local then empate, both images show checked and selectionP1 ends as
                            // "empate", the later one.
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (datos.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (datos.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    // Slots 2 to 8 repeat the same three-way check for ids 82 to 88.
                    if (datos.idPartido == 82)
                    {
                        if (datos.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (datos.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (datos.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (datos.idPartido == 83)
                    {
                        if (datos.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (datos.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (datos.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    if (datos.idPartido == 84)
                    {
                        if (datos.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (datos.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (datos.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    if (datos.idPartido == 85)
                    {
                        if (datos.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (datos.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (datos.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }

                    if (datos.idPartido == 86)
                    {
                        if (datos.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (datos.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (datos.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    if (datos.idPartido == 87)
                    {
                        if (datos.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (datos.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (datos.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    if (datos.idPartido == 88)
                    {
                        if (datos.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (datos.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (datos.valor == "visitante")
                        {
                            blVP8 = true;
                            visitanteP8.Source = "Checked.png";
                            selectionP8 = "visitante";
                        }
                    }
                }
            }
            catch { DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde."); }
        }


        /// <summary>
        /// Sends the user's round 8 picks as an update of an existing entry. The steps match
        /// jornada8_0: fetch the match list to fill idPartidoP1..P8, then post the ids with the
        /// picks. Only the form fields differ.
        /// </summary>
        async Task jornada8_1_update()
        {
            try
            {
                var uriCargarPartidos = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                var formContentCarga = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string> ("idJornada", "8"),
                    new KeyValuePair<string, string> ("cargarPartidos", "cargarPartidos")
                });

                // pools is overwritten here too, so after this call it holds the match list rather
                // than any picks loaded by jornada8_1.
                var resultCarga = await clientPools.PostAsync(uriCargarPartidos, formContentCarga);
                pools = resultCarga.Content.ReadAsStringAsync().Result; 

                var deserializedObjectPartidos = JsonConvert.DeserializeObject<LoadMatches>(pools);

                // Uses the same id-to-slot mapping as jornada8_0, from 81 to idPartidoP1 through
                // 88 to idPartidoP8.
                foreach (var dataPartidos in deserializedObjectPartidos.partidos)
                {
                    if (dataPartidos.idPartido == 81)
                    {
                        idPartidoP1 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 82)
                    {
                        idPartidoP2 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 83)
                    {
                        idPartidoP3 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 84)
                    {
                        idPartidoP4 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 85)
                    {
                        idPartidoP5 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 86)
                    {
                        idPartidoP6 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 87)
                    {
                        idPartidoP7 = dataPartidos.idPartido.ToString();
                    }
                    if (dataPartidos.idPartido == 88)
                    {
                        idPartidoP8 = dataPartidos.idPartido.ToString();
                    }

                }

                HttpClient client = new HttpClient();
                var uri = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // The actualizar flag replaces guardar and no existe field is sent. The other
                // fields and their order match the first save.
                var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string> ("idUsuario", id.ToString()),
                        new KeyValuePair<string, string> ("idPartidoP1", idPartidoP1),
                        new KeyValuePair<string, string> ("selectionP1", selectionP1),
                        new KeyValuePair<string, string> ("idPartidoP2", idPartidoP2),
                        new KeyValuePair<string, string> ("selectionP2", selectionP2),
                        new KeyValuePair<string, string> ("idPartidoP3", idPartidoP3),
                        new KeyValuePair<string, string> ("selectionP3", selectionP3),
                        new KeyValuePair<string, string> ("idPartidoP4", idPartidoP4),
                        new KeyValuePair<string, string> ("selectionP4", selectionP4),
                        new KeyValuePair<string, string> ("idPartidoP5", idPartidoP5),
                        new KeyValuePair<string, string> ("selectionP5", selectionP5),
                        new KeyValuePair<string, string> ("idPartidoP6", idPartidoP6),
                        new KeyValuePair<string, string> ("selectionP6", selectionP6),       
                        new KeyValuePair<string, string> ("idPartidoP7", idPartidoP7),
                        new KeyValuePair<string, string> ("selectionP7", selectionP7),         
                        new KeyValuePair<string, string> ("idPartidoP8", idPartidoP8),
                        new KeyValuePair<string, string> ("selectionP8", selectionP8),
                        new KeyValuePair<string, string> ("idJornada", "8"),
                        new KeyValuePair<string, string> ("numero", numero.ToString()),
                        new KeyValuePair<string, string> ("actualizar", "actualizar"),
                });

                var result = await client.PostAsync(uri, formContent);
                poolsSave = result.Content.ReadAsStringAsync().Result;

                // As with the first save, only the exact reply "1" counts as success, and only
                // Android and iOS show a toast on failure.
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
            catch (Exception e)
            {
                // The exception is handled here with the toast and not rethrown, so the returned
                // Task does not carry the failure.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
