/*
 * Fetches the jornada 4 match list, loads the user's saved picks onto the page, and posts those
 * picks back either as a new entry or as an update. The three methods share instance fields of
 * PoolsIndividual. jornada4_1 fills selectionP1..selectionP8, the bl* flags and the check images
 * from the server. jornada4_0 and jornada4_1_update each rebuild idPartidoP1..idPartidoP8 from the
 * match list, then post every slot's match id with its selection. A reply other than "1" on
 * Android or iOS, or any exception inside the try, shows the same LongAlert.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using Newtonsoft.Json;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Share;
using belvivex.Models;
using Plugin.FilePicker;
using Rg.Plugins.Popup.Extensions;
using Plugin.FilePicker.Abstractions;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FFImageLoading;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {        
        #region Metodo Guardar GR

        /// <summary>
        /// Saves the current picks as a new entry. It reads selectionP1..selectionP8 as they stand,
        /// so they must already hold the user's choices; only the match ids are refreshed here. A
        /// slot whose match id is absent from the list keeps whatever idPartidoPn held before.
        /// </summary>
        private async Task jornada4_0()
        {
            try
            {
                // This uses the same endpoint as the load in jornada4_1, but it sends
                // cargarPartidos and no user fields, and its reply is read as LoadMatches rather
                // than LoadPools.
                Uri Web_ApiLanguage = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var valueLanguage = new FormUrlEncodedContent(new[] {
                     new KeyValuePair<string, string>("idJornada", "4"),
                     new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                });

                // The awaited PostAsync lets the page keep running while the match list is
                // requested.
                var LanguageResponse = await clientPools.PostAsync(Web_ApiLanguage, valueLanguage);
                // The raw reply is kept in the shared pools field before parsing. A body that is
                // not LoadMatches JSON, or one that yields a null partidos list, throws and ends
                // in the catch below.
                pools = LanguageResponse.Content.ReadAsStringAsync().Result;

                // Maps match ids 41 to 48 onto slots P1 to P8. For example, an item with idPartido
                // 43 sets idPartidoP3 to "43". Ids outside that range are ignored, and a duplicate
                // id writes the same string again.
                foreach (var item in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    if (item.idPartido == 41)
                        idPartidoP1 = item.idPartido.ToString();

                    if (item.idPartido == 42)
                        idPartidoP2 = item.idPartido.ToString();

                    if (item.idPartido == 43)
                        idPartidoP3 = item.idPartido.ToString();

                    if(item.idPartido == 44)
                        idPartidoP4 = item.idPartido.ToString();

                    if(item.idPartido == 45)
                        idPartidoP5 = item.idPartido.ToString();

                    if(item.idPartido == 46)
                        idPartidoP6 = item.idPartido.ToString();

                    if(item.idPartido == 47)
                        idPartidoP7 = item.idPartido.ToString();

                    if(item.idPartido == 48)
                        idPartidoP8 = item.idPartido.ToString();
                }

                // clientPoolsSave refers to the same HttpClient object as clientPools, so the save
                // goes through that client.
                HttpClient clientPoolsSave = clientPools;
                Uri Web_ApiLoginPoolSave = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // Each slot sends its match id next to its selection, so slot 3 goes out as
                // idPartidoP3=43 with selectionP3=empate when that was the loaded pick. The form
                // has twenty-one pairs, ending with existe=1 and guardar. jornada4_1_update sends
                // the same slots with actualizar and no existe.
                var valuePoolsSave = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "4"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("guardar", "guardar"),
                });

                // Success is decided by the reply body alone, not by the HTTP status code.
                var ResponseApiPoolsSave = await clientPoolsSave.PostAsync(Web_ApiLoginPoolSave, valuePoolsSave);
                // The body is stored in poolsSave and compared exactly to "1". Any other text
                // counts as failure, including "1" with surrounding whitespace or a trailing
                // newline.
                poolsSave = ResponseApiPoolsSave.Content.ReadAsStringAsync().Result;

                if (!poolsSave.Equals("1"))
                {
                    // The failure alert is raised only on Android and iOS, so on any other
                    // platform a reply other than "1" produces no message.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                    if(Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                }
            }
            catch
            {
                // Network errors, malformed JSON and a null partidos list all end here. The ?.
                // skips the alert when DependencyService yields no IMessage implementation.
                DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance)?.LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        #endregion

        #region Metodo Guardar

        /// <summary>
        /// Loads the user's saved jornada 4 picks and shows them on the page. Because it is async
        /// void, a caller cannot await it: selectionPn may still be unset when the caller
        /// continues, and every exception is handled inside. For each saved item with an id from 41
        /// to 48, a valor of local, empate or visitante sets the matching bl* flag, swaps that
        /// option's image to Checked.png and records the string in selectionPn.
        /// </summary>
        private async void jornada4_1()
        {
            try
            {
                Uri Web_ApiLoginPool = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // The cargar request carries the user's id and numero. Its reply is parsed as
                // LoadPools with a quiniela list, not as the LoadMatches list the senders read.
                var blablaPool = new FormUrlEncodedContent(new[] 
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()), 
                    new KeyValuePair<string, string>("idJornada", "4"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("cargar", "cargar"),
                });

                // This load goes through clientPoolsLoad, a different client field from the
                // clientPools used for the match list and the saves.
                var ResponseLoginPool = await clientPoolsLoad.PostAsync(Web_ApiLoginPool, blablaPool);
                pools = ResponseLoginPool.Content.ReadAsStringAsync().Result;

                // Each quiniela item pairs a match id with a valor. Example: idPartido 45 with
                // valor visitante sets blVP5, shows Checked.png on visitanteP5 and leaves
                // selectionP5 = "visitante". A valor other than the three known strings changes
                // nothing for that match.
                foreach (var item in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
                {
                    // Only the chosen option is touched; the other two flags and images of the
                    // slot are not cleared here. The page therefore shows a single pick per match
                    // only if those started unset.
                    if (item.idPartido == 41)
                    {
                        if(item.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = ImageSource.FromFile("Checked.png");
                            selectionP1 = "local";
                        }
                        if(item.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = ImageSource.FromFile("Checked.png");
                            selectionP1 = "empate";
                        }
                        if(item.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = ImageSource.FromFile("Checked.png");
                            selectionP1 = "visitante";
                        }
                    }

                    if (item.idPartido == 42)
                    {
                        if(item.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = ImageSource.FromFile("Checked.png");
                            selectionP2 = "local";
                        }
                        if(item.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = ImageSource.FromFile("Checked.png");
                            selectionP2 = "empate";
                        }
                        if(item.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = ImageSource.FromFile("Checked.png");
                            selectionP2 = "visitante";
                        }
                    }

                    if (item.idPartido == 43)
                    {
                        if(item.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = ImageSource.FromFile("Checked.png");
                            selectionP3 = "local";
                        }
                        if(item.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = ImageSource.FromFile("Checked.png");
                            selectionP3 = "empate";
                        }
                        if(item.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = ImageSource.FromFile("Checked.png");
                            selectionP3 = "visitante";
                        }
                    }

                    if (item.idPartido == 44)
                    {
                        if(item.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = ImageSource.FromFile("Checked.png");
                            selectionP4 = "local";
                        }
                        if(item.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = ImageSource.FromFile("Checked.png");
                            selectionP4 = "empate";
                        }
                        if(item.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = ImageSource.FromFile("Checked.png");
                            selectionP4 = "visitante";
                        }
                    }

                    if (item.idPartido == 45)
                    {
                        if(item.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = ImageSource.FromFile("Checked.png");
                            selectionP5 = "local";
                        }
                        if(item.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = ImageSource.FromFile("Checked.png");
                            selectionP5 = "empate";
                        }
                        if(item.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = ImageSource.FromFile("Checked.png");
                            selectionP5 = "visitante";
                        }
                    }

                    if (item.idPartido == 46)
                    {
                        if(item.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = ImageSource.FromFile("Checked.png");
                            selectionP6 = "local";
                        }
                        if(item.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = ImageSource.FromFile("Checked.png");
                            selectionP6 = "empate";
                        }
                        if(item.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = ImageSource.FromFile("Checked.png");
                            selectionP6 = "visitante";
                        }
                    }

                    if (item.idPartido == 47)
                    {
                        if(item.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = ImageSource.FromFile("Checked.png");
                            selectionP7 = "local";
                        }
                        if(item.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = ImageSource.FromFile("Checked.png");
                            selectionP7 = "empate";
                        }
                        if(item.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = ImageSource.FromFile("Checked.png");
                            selectionP7 = "visitante";
                        }
                    }

                    if (item.idPartido == 48)
                    {
                        if(item.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = ImageSource.FromFile("Checked.png");
                            selectionP8 = "local";
                        }
                        if(item.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = ImageSource.FromFile("Checked.png");
                            selectionP8 = "empate";
                        }
                        if(item.valor == "visitante")
                        {
                            blVP8 = true;
                            visitanteP8.Source = ImageSource.FromFile("Checked.png");
                            selectionP8 = "visitante";
                        }
                    }
                }
            }
            catch
            {
                // A failure partway through the loop leaves the slots already processed marked,
                // and the remaining slots stay as they were.
                DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance)?.LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        #endregion

        #region Metodo Modificar

        /// <summary>
        /// Sends the current picks as a change to an existing jornada 4 entry. It follows the same
        /// steps as jornada4_0: refresh idPartidoP1..idPartidoP8 from the match list, then post all
        /// eight slots. The form ends with actualizar and carries no existe field.
        /// </summary>
        private async Task jornada4_1_update()
        {
            try
            {
                Uri Web_ApiLanguagePools = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var blablaLanguagePools = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idJornada", "4"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
                });

                var LanguageResponsePools = await clientPools.PostAsync(Web_ApiLanguagePools, blablaLanguagePools);
                pools = LanguageResponsePools.Content.ReadAsStringAsync().Result;

                // Same id-to-slot mapping as the save: 41 goes to P1 and so on up to 48 in P8. An
                // id missing from the reply leaves that slot's old value.
                foreach (var item in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    if (item.idPartido == 41)
                        idPartidoP1 = item.idPartido.ToString();

                    if (item.idPartido == 42)
                        idPartidoP2 = item.idPartido.ToString();

                    if (item.idPartido == 43)
                        idPartidoP3 = item.idPartido.ToString();

                    if(item.idPartido == 44)
                        idPartidoP4 = item.idPartido.ToString();

                    if(item.idPartido == 45)
                        idPartidoP5 = item.idPartido.ToString();

                    if(item.idPartido == 46)
                        idPartidoP6 = item.idPartido.ToString();

                    if(item.idPartido == 47)
                        idPartidoP7 = item.idPartido.ToString();

                    if(item.idPartido == 48)
                        idPartidoP8 = item.idPartido.ToString();
                }

                HttpClient clientPoolsLoadSave = clientPools;
                Uri Web_ApiLoginPoolLoadSave = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // The selectionPn values are read as they stand: whatever jornada4_1 loaded, plus
                // any assignment made to those fields since then. The form has twenty pairs.
                var blablaPoolLoadSave = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "4"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("actualizar", "actualizar"),
                });

                var ResponseApiPoolsLoadSavePools = await clientPoolsLoadSave.PostAsync(Web_ApiLoginPoolLoadSave, blablaPoolLoadSave);
                poolsSave = ResponseApiPoolsLoadSavePools.Content.ReadAsStringAsync().Result;

                // Same success test as the create: only an exact "1" avoids the alert, which is
                // again limited to Android and iOS.
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                    if(Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                }
            }
            catch
            {
                // Any exception from the two requests or the JSON parse ends here. The ?. skips
                // the alert when no IMessage is resolved.
                DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance)?.LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        #endregion
    }
}
