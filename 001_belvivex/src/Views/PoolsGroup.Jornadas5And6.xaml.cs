/*
 * Saves a user's group predictions for rounds 5 and 6, restores saved round 6 picks, and shows
 * round 5 results. Each of these is a form-encoded POST to Settings.GROUP that carries email, room
 * and idUsuario_crear, an idJornada number, and one flag key that selects the server action. The
 * save methods read the page-level idPartidoP1–P8 and selectionP1–P8 fields. jornada6_1 writes
 * those same selectionP fields, along with the bl flags and check images, from saved data, so a
 * later round 6 save resends the loaded picks unless the user changes them. The result loader
 * colors eight ivC views green or red and writes the tallies into lbResult.
 */
using System;
using System.Collections.Generic;
using Plugin.Share;
using Xamarin.Forms;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Plugin.Connectivity;
using Acr.UserDialogs;
using System.Net.Http;
using belvivex.Models;
using belvivex.Controllers;
using System.Threading.Tasks;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {
        
        /// <summary>
        /// Resends round 5 predictions with the saveUpdateGroupPools flag. It has the same shape as
        /// jornada6_0 apart from the match ids 51–58, idJornada "5" and that flag name. It returns
        /// Task, so a caller can await the post before moving on.
        /// </summary>
        async Task jornada5_1_update()
        {
            try
            {
                // Maps the matches to slots: id 50+n goes to slot n, so id 53 becomes the string
                // "53" in idPartidoP3. Ids outside 51–58 are ignored. If an id is missing from
                // loadMatches.partidos, its slot keeps whatever string it held before this call,
                // which may be an id written by another round's method because every round shares
                // these fields.
                foreach (var x in loadMatches.partidos)
                {
                    if (x.idPartido == 51)
                    {
                        idPartidoP1 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 52)
                    {
                        idPartidoP2 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 53)
                    {
                        idPartidoP3 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 54)
                    {
                        idPartidoP4 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 55)
                    {
                        idPartidoP5 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 56)
                    {
                        idPartidoP6 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 57)
                    {
                        idPartidoP7 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 58)
                    {
                        idPartidoP8 = x.idPartido.ToString();
                    }
                }
            

                // A new client is created on each call. The using block below disposes it as soon
                // as PostAsync returns, before the body is read.
                var client = new HttpClient();
                var uri = new Uri(Settings.GROUP);

                // The eight id/selection pairs go in fixed order from P1 to P8, followed by room,
                // idUsuario_crear, the round number and the action flag. If email, room or
                // idUsuario_crear is a null reference, its ToString call throws here before any
                // request is made, and the catch below handles it.
                var parameters = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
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
                    new KeyValuePair<string,string>("idJornada","5"),
                    new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools"),
                });

                HttpResponseMessage response;
                using (client)
                {
                    response = await client.PostAsync(uri, parameters);
                }
                // .Result blocks the calling thread until the whole body string is available. The
                // HTTP status code is never looked at, so only the body text decides between
                // success and the alert.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // Success requires an exact match on "1". An empty body, "0", or "1" followed by a
                // newline all take the alert branch. The success branch is empty, so a successful
                // save shows nothing and the caller gets no return value either way.
                if (poolsSave.Equals("1"))
                {
                }
                else
                {
                    // Both platform branches show the same message through the IMessage dependency
                    // service. On any platform other than Android or iOS, no alert appears and the
                    // failure passes silently.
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
            catch (Exception)
            {
                // Catches anything thrown in the method, including network errors, disposal or
                // null errors, and reports it only through the alert. An awaiting caller therefore
                // always sees the task complete normally.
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
        /// Switches the page from the pools panel to the detail view, then requests the round 5
        /// results with the loadResult flag. Because the method is async void, callers cannot await
        /// it and get control back at the first await, before any colors are set; all errors are
        /// handled inside.
        /// </summary>
        async void jornada5_1_loadResult()
        {
            try
            {
                // Visibility is changed before the request is sent. If the request or parsing
                // fails, slPools stays hidden and btnDetail stays shown.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                var uri = new Uri(Settings.GROUP);
                
                var parametersC = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string,string>("idJornada","5"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string,string>("loadResult","loadResult")
                });

                // Uses the shared clientLoadResult field rather than a per-call client. It is not
                // disposed here, and the round 6 result loader posts through the same instance.
                var responseC = await clientLoadResult.PostAsync(uri, parametersC);
                var strCResponse = responseC.Content.ReadAsStringAsync().Result;
                // A body that is not valid JSON for LoadResults throws here and lands in the
                // catch. An empty resultado list leaves every color and lbResult unchanged. A null
                // list throws in the foreach below.
                var jsonResponseC = JsonConvert.DeserializeObject<LoadResults>(strCResponse);
                // Each entry repaints all eight views and rewrites the label, so when the server
                // returns several entries, the user sees only the last one.
                foreach (var result in jsonResponseC.resultado)
                {
                    // Only the exact, case-sensitive text "acierto" paints the view green;
                    // anything else, including "Acierto" or an empty string, paints it red. A null
                    // partidoN throws partway through, leaving the views before it already painted
                    // and the rest unchanged.
                    if (result.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }
                    if (result.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }
                    if (result.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }
                    if (result.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }
                    if (result.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }
                    if (result.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }
                    if (result.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }
                    if (result.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }
                        
                    // Example: with acierto 5, noacierto 3 and puntos 5, the label shows
                    // "Resultado" and then three lines, " Aciertos: 5", " Fallos: 3" and " Puntos:
                    // 5", each starting with a space after the newline.
                    lbResult.Text = "Resultado \n Aciertos: " + result.acierto + "\n Fallos: " + result.noacierto + "\n Puntos: " + result.puntos;
                }
            }
            catch
            {
                // The catch has no exception variable, so the cause is neither logged nor shown;
                // the user gets the same generic alert as on the save paths.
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
        /// Posts round 6 predictions with the saveGroupPools flag. jornada6_1_update in the
        /// companion file sends an identical form for the same round except that it uses
        /// saveUpdateGroupPools. As in the round 5 update, the client is disposed before the body
        /// is read.
        /// </summary>
        async Task jornada6_0()
        {
            try
            {
                // Slot n receives id 60+n as a string, for example 67 into idPartidoP7. Ids
                // missing from loadMatches.partidos leave their slot holding its previous value,
                // possibly from another round.
                foreach (var x in loadMatches.partidos)
                {
                    if (x.idPartido == 61)
                    {
                        idPartidoP1 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 62)
                    {
                        idPartidoP2 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 63)
                    {
                        idPartidoP3 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 64)
                    {
                        idPartidoP4 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 65)
                    {
                        idPartidoP5 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 66)
                    {
                        idPartidoP6 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 67)
                    {
                        idPartidoP7 = x.idPartido.ToString();
                    }
                    if (x.idPartido == 68)
                    {
                        idPartidoP8 = x.idPartido.ToString();
                    }
                }


                // A per-call client again, unlike the loaders, which use the shared
                // clientLoadPoolsExist and clientLoadResult fields.
                var client = new HttpClient();
                var uri = new Uri(Settings.GROUP);

                var parameters = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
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
                    new KeyValuePair<string,string>("idJornada","6"),
                    new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools"),
                });

                HttpResponseMessage response;
                using (client)
                {
                    response = await client.PostAsync(uri, parameters);
                }
                // Uses the same body test as the round 5 update: only the exact text "1" avoids
                // the alert, and a successful save triggers no visible action.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                if (poolsSave.Equals("1"))
                {
                }
                else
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
            catch (Exception)
            {
                // Any exception, including a null email, room or idUsuario_crear, ends here with
                // only the alert.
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
        /// Restores the user's saved round 6 picks, requested with the loadPools flag through the
        /// shared clientLoadPoolsExist. For each saved entry it sets the matching bl flag, shows
        /// Checked.png on the chosen image and stores the pick in selectionPn, which jornada6_0 and
        /// jornada6_1_update later send. Being async void, it returns to the caller before these
        /// fields are filled.
        /// </summary>
        async void jornada6_1()
        {
            try
            {
                var uri = new Uri(Settings.GROUP);

                var parametersC = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string,string>("idJornada","6"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string,string>("loadPools","loadPools")
                });

                var responseC = await clientLoadPoolsExist.PostAsync(uri, parametersC);
                var strCResponse = responseC.Content.ReadAsStringAsync().Result;
                // Invalid JSON throws and goes to the catch, and a null quiniela list throws in
                // the foreach. An empty list changes nothing, so the previous selections and
                // images remain.
                var jsonResponseC = JsonConvert.DeserializeObject<LoadPools>(strCResponse);
                // Entries whose idPartido falls outside 61–68 match none of the blocks and are
                // skipped.
                foreach (var quiniela in jsonResponseC.quiniela)
                {
                    // This method only turns state on; it never clears the flag or image of a
                    // match's other two options. A valor other than the exact lowercase "local",
                    // "empate" or "visitante" changes nothing for that match.
                    if (quiniela.idPartido == 61)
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

                    // If the list holds two entries for the same match, both images end up showing
                    // Checked.png and both flags are true, while selectionPn keeps the value from
                    // the later entry.
                    if (quiniela.idPartido == 62)
                    {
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

                    // Example: an entry with idPartido 63 and valor "empate" sets blEP3 to true,
                    // shows Checked.png on empateP3, and sets selectionP3 to "empate", which the
                    // next round 6 save posts as selectionP3.
                    if (quiniela.idPartido == 63)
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

                    if (quiniela.idPartido == 64)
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

                    if (quiniela.idPartido == 65)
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

                    if (quiniela.idPartido == 66)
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

                    if (quiniela.idPartido == 67)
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

                    if (quiniela.idPartido == 68)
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
                }
            }
            catch
            {
                // The cause of the failure is discarded, so a failed request, a parse error and a
                // null field all look the same to the user; loaded state set before the failure
                // stays in place.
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
