/*
 * Loads, saves and scores a user's group pool picks for matchdays 2 and 3. It does this by posting
 * form-encoded requests to the Settings.GROUP endpoint and mapping the replies onto eight fixed
 * match slots of the page. Every request carries the shared email, room and idUsuario_crear
 * fields, plus idJornada and one flag key (loadPools, loadResult, saveGroupPools or
 * saveUpdateGroupPools) whose name is also its value. The picks loader fills the selectionPn,
 * blXPn and image state that the save methods later send back. The save methods take their
 * idPartidoPn values from loadMatches, so loadMatches has to be populated before a save. Failures
 * are reported with a long toast through the IMessage dependency service rather than thrown to the
 * caller.
 */
using Acr.UserDialogs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Models;
using belvivex.Controllers;
using System.Threading.Tasks;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {
        /// <summary>
        /// Fetches the saved picks for matchday 3 and replays them onto the page. Match ids 31 to
        /// 38 map to slots P1 to P8, so id 35 lands in slot 5. Ids outside that range, and valor
        /// strings other than local, empate or visitante, are skipped and leave that slot as it
        /// was. Being async void, it cannot be awaited, so the marks may appear after the caller
        /// has already moved on.
        /// </summary>
        private async void jornada3_1()
        {
            try
            {
                Uri uri = new Uri(Settings.GROUP);

                // The loadPools key, with its own name as value, selects the load-picks action on
                // the shared GROUP endpoint, and idJornada 3 picks the matchday.
                var postData = new List<KeyValuePair<string, string>>();
                postData.Add(new KeyValuePair<string, string>("email", email.ToString()));
                postData.Add(new KeyValuePair<string, string>("idJornada", "3"));
                postData.Add(new KeyValuePair<string, string>("room", room.ToString()));
                postData.Add(new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()));
                postData.Add(new KeyValuePair<string, string>("loadPools", "loadPools"));
                // FormUrlEncodedContent sends the pairs as an application/x-www-form-urlencoded
                // body, escaping keys and values.
                HttpContent content = new FormUrlEncodedContent(postData);
                // Goes through the page's shared clientLoadPoolsExist instead of a fresh client,
                // so nothing is disposed here.
                var res = await clientLoadPoolsExist.PostAsync(uri, content);
                // The body is read by blocking on .Result after the awaited post. A non-JSON body,
                // or a reply whose quiniela list is missing, throws and lands in the catch below.
                LoadPools resp = JsonConvert.DeserializeObject<LoadPools>(res.Content.ReadAsStringAsync().Result);
                // Each entry is one stored pick. Entries only ever set page state and never clear
                // it, so earlier marks stay, and two entries for the same match check both images
                // while selectionPn keeps the later one.
                foreach (Quiniela quini in resp.quiniela)
                {
                    // Slot 1 of matchday 3, which is id 30 + 1.
                    if (quini.idPartido == 31)
                    {
                        // The three valor strings are the same values the save methods send back
                        // as selectionPn, so a loaded pick is resent unchanged on the next save.
                        if (quini.valor == "local")
                        {
                            // blLP1 records that the home option of slot 1 is marked, Checked.png
                            // shows it, and selectionP1 holds the value the next save will send.
                            blLP1 = true;

                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (quini.valor == "empate")
                        {
                            blEP1 = true;

                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (quini.valor == "visitante")
                        {
                            blVP1 = true;

                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    // Slots 2 to 8 repeat the same three checks with ids 32 to 38.
                    if (quini.idPartido == 32)
                    {
                        if (quini.valor == "local")
                        {
                            blLP2 = true;

                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (quini.valor == "empate")
                        {
                            blEP2 = true;

                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (quini.valor == "visitante")
                        {
                            blVP2 = true;

                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (quini.idPartido == 33)
                    {
                        if (quini.valor == "local")
                        {
                            blLP3 = true;

                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (quini.valor == "empate")
                        {
                            blEP3 = true;

                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (quini.valor == "visitante")
                        {
                            blVP3 = true;

                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    if (quini.idPartido == 34)
                    {
                        if (quini.valor == "local")
                        {
                            blLP4 = true;

                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (quini.valor == "empate")
                        {
                            blEP4 = true;

                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (quini.valor == "visitante")
                        {
                            blVP4 = true;

                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    if (quini.idPartido == 35)
                    {
                        if (quini.valor == "local")
                        {
                            blLP5 = true;

                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (quini.valor == "empate")
                        {
                            blEP5 = true;

                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (quini.valor == "visitante")
                        {
                            blVP5 = true;

                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    if (quini.idPartido == 36)
                    {
                        if (quini.valor == "local")
                        {
                            blLP6 = true;

                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (quini.valor == "empate")
                        {
                            blEP6 = true;

                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (quini.valor == "visitante")
                        {
                            blVP6 = true;

                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    if (quini.idPartido == 37)
                    {
                        if (quini.valor == "local")
                        {
                            blLP7 = true;

                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (quini.valor == "empate")
                        {
                            blEP7 = true;

                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (quini.valor == "visitante")
                        {
                            blVP7 = true;

                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    if (quini.idPartido == 38)
                    {
                        if (quini.valor == "local")
                        {
                            blLP8 = true;

                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (quini.valor == "empate")
                        {
                            blEP8 = true;

                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (quini.valor == "visitante")
                        {
                            blVP8 = true;

                            visitanteP8.Source = "Checked.png";
                            selectionP8 = "visitante";
                        }

                    }

                }
            }catch{
                // Any exception from the request, the parse or the loop reaches here. The same
                // toast is shown on Android and on iOS; on any other platform nothing is shown.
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
        /// Shows the scored result for matchday 2. It swaps the picks panel for the detail button,
        /// asks the server for the result, paints each of the eight ivC markers green for a hit or
        /// red otherwise, and writes the totals into lbResult. Async void, so callers cannot await
        /// it and exceptions never reach them.
        /// </summary>
        public async void jornada2_1_loadResult()
        {
            try
            {
                // The panels are switched before the request, so they stay switched even if the
                // request then fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                Uri uri = new Uri(Settings.GROUP);

                var postData = new List<KeyValuePair<string, string>>();
                postData.Add(new KeyValuePair<string, string>("email", email.ToString()));
                postData.Add(new KeyValuePair<string, string>("idJornada", "2"));
                postData.Add(new KeyValuePair<string, string>("room", room.ToString()));
                postData.Add(new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()));
                // The loadResult flag selects the scoring action; idJornada 2 picks the matchday.
                postData.Add(new KeyValuePair<string, string>("loadResult", "loadResult"));
                HttpContent content = new FormUrlEncodedContent(postData);
                // Goes through the page's shared clientLoadResult, which is not disposed here.
                var res = await clientLoadResult.PostAsync(uri, content);
                // Expects JSON with a resultado list. A missing list throws when iterated and goes
                // to the catch.
                LoadResults resp = JsonConvert.DeserializeObject<LoadResults>(res.Content.ReadAsStringAsync().Result);
                // Every entry overwrites the same eight markers and the label, so with several
                // entries only the last remains visible. With none, nothing changes on screen
                // beyond the panel switch.
                foreach (Resultado result in resp.resultado)
                {

                    // Only the exact string acierto counts as a hit. Any other value, including
                    // different casing, paints red, and a null partido1 throws into the catch.
                    if (result.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    if (result.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor =  Color.Green;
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
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }

                    if (result.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }

                    if (result.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }

                    if (result.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }

                    if (result.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }                     

                        // Example: acierto 5, noacierto 3 and puntos 10 give four lines
                        // (Resultado, Aciertos: 5, Fallos: 3, Puntos: 10), each line after the
                        // first starting with a space.
                        lbResult.Text = "Resultado \n Aciertos: " + result.acierto + "\n Fallos: " + result.noacierto + "\n Puntos: " + result.puntos;

                }

            }
            catch
            {
                // Unlike the other handlers here, this toast is shown without a platform check.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Submits matchday 2 picks as an update of an existing entry. It first copies the ids 21
        /// to 28 found in loadMatches.partidos into idPartidoP1 to idPartidoP8, then posts each id
        /// with its selectionPn. Returns Task, so a caller can await the save before relying on
        /// poolsSave.
        /// </summary>
        private async Task jornada2_1_update()
        {
            try
            {                
                // An id absent from loadMatches leaves its idPartidoPn with whatever an earlier
                // call stored. A null loadMatches throws and reaches the catch.
                foreach (Partido qp in loadMatches.partidos)
                {
                    // The stored value is just the matched id as text, so slot n gets 20 + n; for
                    // example, id 23 becomes "23" in idPartidoP3.
                    if (qp.idPartido == 21)
                    {
                        idPartidoP1 = qp.idPartido.ToString();
                    }
                    if (qp.idPartido == 22)
                    {
                        idPartidoP2 = qp.idPartido.ToString();
                    }

                    if (qp.idPartido == 23)
                    {
                        idPartidoP3 = qp.idPartido.ToString();
                    }

                    if (qp.idPartido == 24)
                    {
                        idPartidoP4 = qp.idPartido.ToString();
                    }

                    if (qp.idPartido == 25)
                    {
                        idPartidoP5 = qp.idPartido.ToString();
                    }
                    if (qp.idPartido == 26)
                    {
                        idPartidoP6 = qp.idPartido.ToString();
                    }
                    if (qp.idPartido == 27)
                    {
                        idPartidoP7 = qp.idPartido.ToString();
                    }
                    if (qp.idPartido == 28)
                    {
                        idPartidoP8 = qp.idPartido.ToString();
                    }
                }

                // A new client is created for each save and disposed by the using block once the
                // post completes.
                HttpClient httpClient = new HttpClient();
                Uri uri = new Uri(Settings.GROUP);

                // Twenty-one fields in all: email, eight id and selection pairs in slot order,
                // room, idUsuario_crear, idJornada and the action flag.
                var postData = new List<KeyValuePair<string, string>>();
                postData.Add(new KeyValuePair<string, string>("email", email.ToString()));
                postData.Add(new KeyValuePair<string, string>("idPartidoP1", idPartidoP1));
                postData.Add(new KeyValuePair<string, string>("selectionP1", selectionP1));
                postData.Add(new KeyValuePair<string, string>("idPartidoP2", idPartidoP2));
                postData.Add(new KeyValuePair<string, string>("selectionP2", selectionP2));
                postData.Add(new KeyValuePair<string, string>("idPartidoP3", idPartidoP3));
                postData.Add(new KeyValuePair<string, string>("selectionP3", selectionP3));
                postData.Add(new KeyValuePair<string, string>("idPartidoP4", idPartidoP4));
                postData.Add(new KeyValuePair<string, string>("selectionP4", selectionP4));
                postData.Add(new KeyValuePair<string, string>("idPartidoP5", idPartidoP5));
                postData.Add(new KeyValuePair<string, string>("selectionP5", selectionP5));
                postData.Add(new KeyValuePair<string, string>("idPartidoP6", idPartidoP6));
                postData.Add(new KeyValuePair<string, string>("selectionP6", selectionP6));
                postData.Add(new KeyValuePair<string, string>("idPartidoP7", idPartidoP7));
                postData.Add(new KeyValuePair<string, string>("selectionP7", selectionP7));
                postData.Add(new KeyValuePair<string, string>("idPartidoP8", idPartidoP8));
                postData.Add(new KeyValuePair<string, string>("selectionP8", selectionP8));
                postData.Add(new KeyValuePair<string, string>("room", room.ToString()));
                postData.Add(new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()));
                postData.Add(new KeyValuePair<string, string>("idJornada", "2"));
                // This flag, as opposed to saveGroupPools in jornada3_0, marks the request as an
                // update.
                postData.Add(new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools"));
                HttpContent content = new FormUrlEncodedContent(postData);
                HttpResponseMessage res;
                using (httpClient)
                {
                    res = await httpClient.PostAsync(uri, content);
                }

                // The reply is plain text kept in the page field poolsSave. Only exactly "1" is
                // taken as success and needs no further action; any other body, including "1" with
                // surrounding whitespace, shows the toast.
                poolsSave = res.Content.ReadAsStringAsync().Result;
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
            catch {
                // Exceptions from the id lookup, the post or the read show the same toast on
                // Android and iOS.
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
        /// Creates the matchday 3 entry. It follows the same steps as jornada2_1_update but uses
        /// ids 31 to 38, idJornada 3 and the saveGroupPools flag, so id 36 fills idPartidoP6.
        /// Returns Task, so the save can be awaited.
        /// </summary>
        private async Task jornada3_0()
        {
            try
            {
                // Ids outside 31 to 38 are ignored, and a missing id keeps the slot's earlier
                // value.
                foreach (Partido qp in loadMatches.partidos)
                {
                    if (qp.idPartido == 31)
                    {
                        idPartidoP1 = qp.idPartido.ToString();
                    }
                    if (qp.idPartido == 32)
                    {
                        idPartidoP2 = qp.idPartido.ToString();
                    }

                    if (qp.idPartido == 33)
                    {
                        idPartidoP3 = qp.idPartido.ToString();
                    }

                    if (qp.idPartido == 34)
                    {
                        idPartidoP4 = qp.idPartido.ToString();
                    }

                    if (qp.idPartido == 35)
                    {
                        idPartidoP5 = qp.idPartido.ToString();
                    }
                    if (qp.idPartido == 36)
                    {
                        idPartidoP6 = qp.idPartido.ToString();
                    }
                    if (qp.idPartido == 37)
                    {
                        idPartidoP7 = qp.idPartido.ToString();
                    }
                    if (qp.idPartido == 38)
                    {
                        idPartidoP8 = qp.idPartido.ToString();
                    }
                }

                HttpClient httpClient = new HttpClient();
                Uri uri = new Uri(Settings.GROUP);

                var postData = new List<KeyValuePair<string, string>>();
                postData.Add(new KeyValuePair<string, string>("email", email.ToString()));
                postData.Add(new KeyValuePair<string, string>("idPartidoP1", idPartidoP1));
                postData.Add(new KeyValuePair<string, string>("selectionP1", selectionP1));
                postData.Add(new KeyValuePair<string, string>("idPartidoP2", idPartidoP2));
                postData.Add(new KeyValuePair<string, string>("selectionP2", selectionP2));
                postData.Add(new KeyValuePair<string, string>("idPartidoP3", idPartidoP3));
                postData.Add(new KeyValuePair<string, string>("selectionP3", selectionP3));
                postData.Add(new KeyValuePair<string, string>("idPartidoP4", idPartidoP4));
                postData.Add(new KeyValuePair<string, string>("selectionP4", selectionP4));
                postData.Add(new KeyValuePair<string, string>("idPartidoP5", idPartidoP5));
                postData.Add(new KeyValuePair<string, string>("selectionP5", selectionP5));
                postData.Add(new KeyValuePair<string, string>("idPartidoP6", idPartidoP6));
                postData.Add(new KeyValuePair<string, string>("selectionP6", selectionP6));
                postData.Add(new KeyValuePair<string, string>("idPartidoP7", idPartidoP7));
                postData.Add(new KeyValuePair<string, string>("selectionP7", selectionP7));
                postData.Add(new KeyValuePair<string, string>("idPartidoP8", idPartidoP8));
                postData.Add(new KeyValuePair<string, string>("selectionP8", selectionP8));
                postData.Add(new KeyValuePair<string, string>("room", room.ToString()));
                postData.Add(new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()));
                postData.Add(new KeyValuePair<string, string>("idJornada", "3"));
                // saveGroupPools, rather than saveUpdateGroupPools, marks this post as a first
                // save; jornada3_1_update sends the update variant for the same matchday.
                postData.Add(new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools"));
                HttpContent content = new FormUrlEncodedContent(postData);
                HttpResponseMessage res;
                using (httpClient)
                {
                    res = await httpClient.PostAsync(uri, content);
                }

                // Same success rule as the other saves: exactly "1" passes silently, and anything
                // else alerts.
                poolsSave = res.Content.ReadAsStringAsync().Result;
                if (poolsSave.Equals("1")) { 
                    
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
            }catch {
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
