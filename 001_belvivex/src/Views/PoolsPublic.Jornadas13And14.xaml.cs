/*
 * Handles matchdays 13 and 14 of a public pool of eight matches, talking to the server at
 * Settings.PUBLIC with form posts. Each request carries a marker field whose key and value are the
 * same word, and that word selects the action: save or update picks, load results, or load stored
 * picks. The save methods read match ids from loadMatches.partidos into the idPartidoP1–P8 fields
 * and send them paired with the selectionP1–P8 fields. jornada14_1 fills those selection fields
 * from the server, so calling it before jornada14_0 sends the restored picks unless the user
 * changes them. Every failure path ends in the same toast alert shown through the IMessage
 * dependency service.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using belvivex.Controllers;
using belvivex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.Net.Http;
using Plugin.Connectivity;
using FFImageLoading.Forms;

namespace belvivex.Views
{
    public partial class PoolsPublic : ContentPage
    {
        
        /// <summary>
        /// Sends the user's matchday 13 picks with the "saveUpdatePoolsPublic" marker. Slot N is
        /// filled only from the match whose id is 130+N. The server must answer exactly "1" for the
        /// call to count as success. It returns a Task, so callers can await the whole round trip
        /// before moving on.
        /// </summary>
        public async Task jornada13_1_update()
        {
            try
            {
                // Maps match ids to slots by value, not by list position: 131 goes to idPartidoP1
                // and 135 makes idPartidoP5 "135". Ids outside 131–138 are ignored. If a match is
                // missing from the list, its slot keeps whatever value the field already held.
                foreach (Partido p in loadMatches.partidos)
                {
                    if (p.idPartido == 131)
                    {
                        idPartidoP1 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 132)
                    {
                        idPartidoP2 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 133)
                    {
                        idPartidoP3 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 134)
                    {
                        idPartidoP4 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 135)
                    {
                        idPartidoP5 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 136)
                    {
                        idPartidoP6 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 137)
                    {
                        idPartidoP7 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 138)
                    {
                        idPartidoP8 = p.idPartido.ToString();
                    }
                }

                // A new client is created for this single request, unlike the load methods, which
                // reuse shared client fields.
                HttpClient httpClient = new HttpClient();
                Uri uri = new Uri(Settings.PUBLIC);

                // Field order: the user id, then eight id/selection pairs, then room, creator id,
                // the fixed matchday "13" and the action marker. The matchday is sent as a
                // literal, so it must agree with the 131–138 range used above.
                FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]{

               new KeyValuePair<string,string>("idUsuario",  id.ToString()),
               new KeyValuePair<string,string>("idPartidoP1",  idPartidoP1),
               new KeyValuePair<string,string>("selectionP1",  selectionP1),
               new KeyValuePair<string,string>("idPartidoP2",  idPartidoP2),
               new KeyValuePair<string,string>("selectionP2",  selectionP2),
               new KeyValuePair<string,string>("idPartidoP3",  idPartidoP3),
               new KeyValuePair<string,string>("selectionP3",  selectionP3),
               new KeyValuePair<string,string>("idPartidoP4",  idPartidoP4),
               new KeyValuePair<string,string>("selectionP4",  selectionP4),
               new KeyValuePair<string,string>("idPartidoP5",  idPartidoP5),
               new KeyValuePair<string,string>("selectionP5",  selectionP5),
               new KeyValuePair<string,string>("idPartidoP6",  idPartidoP6),
               new KeyValuePair<string,string>("selectionP6",  selectionP6),
               new KeyValuePair<string,string>("idPartidoP7",  idPartidoP7),
               new KeyValuePair<string,string>("selectionP7",  selectionP7),
               new KeyValuePair<string,string>("idPartidoP8",  idPartidoP8),
               new KeyValuePair<string,string>("selectionP8",  selectionP8),
               new KeyValuePair<string,string>("room",  room.ToString()),
               new KeyValuePair<string,string>("idUsuario_crear",  idUsuario_crear.ToString()),
               new KeyValuePair<string,string>("idJornada",  "13"),
               new KeyValuePair<string,string>("saveUpdatePoolsPublic",  "saveUpdatePoolsPublic"),
            });

                // Network failures and unreachable hosts surface as exceptions here and go
                // straight to the catch block.
                HttpResponseMessage response = await httpClient.PostAsync(uri, formContent);
                httpClient.Dispose();
                // The raw body is the success flag. Any text other than "1", including an empty
                // body, shows the apology alert. poolsSave keeps the last body, so it can be read
                // after the call.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                if (!poolsSave.Equals("1"))
                {
                    // The alert is shown only on Android and iOS. On any other platform a failed
                    // save shows nothing.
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
                // Every exception in this method lands here, including a null loadMatches or
                // partidos list, a bad Settings.PUBLIC URI, or a failed post. No result is
                // returned, so callers cannot tell a failure from a success.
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
        /// Loads matchday 13 results and paints each of the eight match indicators green or red,
        /// then writes a points summary. Being async void, it cannot be awaited. Its exceptions
        /// never reach the caller, because the catch below handles them.
        /// </summary>
        public async void jornada13_1_loadResult()
        {

            try
            {

                // The view switches from the pick list to the detail button before the request
                // starts. If the request fails, slPools stays hidden and no results are drawn.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                // The form carries no picks, only who is asking (user id, room, creator id), the
                // matchday and the "loadResult" marker.
                Uri uri = new Uri(Settings.PUBLIC);
                FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]{

               new KeyValuePair<string,string>("idUsuario",  id.ToString()),
               new KeyValuePair<string,string>("idJornada",  "13"),
               new KeyValuePair<string,string>("room",  room.ToString()),
               new KeyValuePair<string,string>("idUsuario_crear",  idUsuario_crear.ToString()),
               new KeyValuePair<string,string>("loadResult",  "loadResult"),
            });

                // Uses the shared clientLoadResult instead of creating a client. It is not
                // disposed here, so later calls can reuse it.
                HttpResponseMessage response = await clientLoadResult.PostAsync(uri, formContent);

                // The body must be JSON that maps onto LoadResults. Text that cannot be parsed, or
                // a missing resultado list, throws and ends in the catch alert.
                LoadResults loadResults = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

                // Each entry overwrites all eight colours and the label, so the last entry wins.
                // An empty list leaves the previous colours and text untouched.
                foreach (Resultado r in loadResults.resultado)
                {
                    // The comparison is ordinal and case-sensitive. Only the exact value "acierto"
                    // gives green, and any other text, including empty, gives red. A null partido1
                    // throws and stops painting the remaining indicators.
                    if (r.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }
                    // The same rule holds for each later indicator, each tied to its own field.
                    // partido2 colours ivC2, and so on up to partido8 and ivC8.
                    if (r.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }
                    if (r.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }
                    if (r.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }
                    if (r.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }
                    if (r.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }
                    if (r.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }
                    if (r.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }

                    // The counts are pasted in as the server sent them. For acierto 5, noacierto 3
                    // and puntos 10 the label shows four lines: "Resultado", " Aciertos: 5", "
                    // Fallos: 3", " Puntos: 10", each after the first starting with a space.
                    lbResult.Text = "Resultado \n Aciertos: " + r.acierto + "\n Fallos: " + r.noacierto + "\n Puntos: " + r.puntos;
                }
            }
            catch
            {
                // Unlike the other handlers here, this alert is not limited to Android and iOS.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }

        }

        /// <summary>
        /// Sends the user's matchday 14 picks with the "savePoolsPublic" marker. This is the
        /// matchday 13 save flow with ids 141–148 and matchday "14". The server must again answer
        /// exactly "1".
        /// </summary>
        public async Task jornada14_0()
        {

            try
            {
                // Match 140+N fills slot N, so 143 makes idPartidoP3 "143". Unmatched slots keep
                // their earlier value, which may be an id left over from a different matchday.
                foreach (Partido p in loadMatches.partidos)
                {
                    if (p.idPartido == 141)
                    {
                        idPartidoP1 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 142)
                    {
                        idPartidoP2 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 143)
                    {
                        idPartidoP3 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 144)
                    {
                        idPartidoP4 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 145)
                    {
                        idPartidoP5 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 146)
                    {
                        idPartidoP6 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 147)
                    {
                        idPartidoP7 = p.idPartido.ToString();
                    }
                    if (p.idPartido == 148)
                    {
                        idPartidoP8 = p.idPartido.ToString();
                    }
                }

                // A per-call client again, used once and disposed after the post returns.
                HttpClient httpClient = new HttpClient();
                Uri uri = new Uri(Settings.PUBLIC);

                // The layout matches the matchday 13 form field for field. Only the matchday
                // literal and the action marker differ, and the server uses them to tell the two
                // requests apart.
                FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]{

               new KeyValuePair<string,string>("idUsuario", id.ToString()),
               new KeyValuePair<string,string>("idPartidoP1",  idPartidoP1),
               new KeyValuePair<string,string>("selectionP1",  selectionP1),
               new KeyValuePair<string,string>("idPartidoP2",  idPartidoP2),
               new KeyValuePair<string,string>("selectionP2",  selectionP2),
               new KeyValuePair<string,string>("idPartidoP3",  idPartidoP3),
               new KeyValuePair<string,string>("selectionP3",  selectionP3),
               new KeyValuePair<string,string>("idPartidoP4",  idPartidoP4),
               new KeyValuePair<string,string>("selectionP4",  selectionP4),
               new KeyValuePair<string,string>("idPartidoP5",  idPartidoP5),
               new KeyValuePair<string,string>("selectionP5",  selectionP5),
               new KeyValuePair<string,string>("idPartidoP6",  idPartidoP6),
               new KeyValuePair<string,string>("selectionP6",  selectionP6),
               new KeyValuePair<string,string>("idPartidoP7",  idPartidoP7),
               new KeyValuePair<string,string>("selectionP7",  selectionP7),
               new KeyValuePair<string,string>("idPartidoP8",  idPartidoP8),
               new KeyValuePair<string,string>("selectionP8",  selectionP8),
               new KeyValuePair<string,string>("room",  room.ToString()),
               new KeyValuePair<string,string>("idUsuario_crear",  idUsuario_crear.ToString()),
               new KeyValuePair<string,string>("idJornada",  "14"),
               new KeyValuePair<string,string>("savePoolsPublic",  "savePoolsPublic"),
            });

                // A thrown exception here skips the success check and goes to the catch alert.
                HttpResponseMessage response = await httpClient.PostAsync(uri, formContent);
                httpClient.Dispose();
                // The body is stored in poolsSave and compared with "1". Anything else shows the
                // apology alert.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                if (!poolsSave.Equals("1"))
                {
                    // As in the matchday 13 save, the failure alert appears only on Android and
                    // iOS.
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
                // This catches every exception in the method, from a null match list to a failed
                // request, and it shows the alert only on Android and iOS.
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
        /// Restores the user's stored matchday 14 picks into the page. For each stored pick it sets
        /// the option flag, shows Checked.png on the matching image and fills the selection field
        /// that jornada14_0 later sends. It is async void and reports failures only through the
        /// alert.
        /// </summary>
        public async void jornada14_1()
        {

            try
            {
                Uri uri = new Uri(Settings.PUBLIC);
                FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]{

               new KeyValuePair<string,string>("idUsuario",  id.ToString()),
               new KeyValuePair<string,string>("idJornada",  "14"),
               new KeyValuePair<string,string>("room",  room.ToString()),
               new KeyValuePair<string,string>("idUsuario_crear",  idUsuario_crear.ToString()),
               new KeyValuePair<string,string>("loadPools",  "loadPools"),
            });

                // Reuses the shared clientLoadPoolsExist for the "loadPools" request, and it is
                // not disposed afterwards.
                HttpResponseMessage response = await clientLoadPoolsExist.PostAsync(uri, formContent);

                // The body must be JSON that maps onto LoadPools. A parse failure or a null
                // quiniela list ends in the catch block.
                LoadPools loadPools = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);

                // Each stored pick is routed by match id to its slot: 141 to slot 1 up to 148 to
                // slot 8. Ids outside that range are skipped.
                foreach (Quiniela qn in loadPools.quiniela)
                {
                    if (qn.idPartido == 141)
                    {
                        // The comparison is exact and case-sensitive. A value other than "local",
                        // "empate" or "visitante" leaves the slot unchanged. Only the chosen
                        // option is set, and the other two flags and images of the slot are not
                        // reset.
                        if (qn.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        // Example: an entry with idPartido 141 and valor "empate" sets blEP1,
                        // checks empateP1 and makes selectionP1 "empate", which a later save sends
                        // as selectionP1.
                        if (qn.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (qn.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }

                    }

                    // Slot 2 follows the slot 1 rules. If two entries share a match id,
                    // selectionP2 ends with the later one, but both flags stay true.
                    if (qn.idPartido == 142)
                    {
                        if (qn.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (qn.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (qn.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }

                    }

                    if (qn.idPartido == 143)
                    {
                        if (qn.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (qn.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (qn.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }

                    }

                    // Slot 4 follows the same pattern. Each slot is written only when its match
                    // appears in the stored picks.
                    if (qn.idPartido == 144)
                    {
                        if (qn.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (qn.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (qn.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }

                    }

                    if (qn.idPartido == 145)
                    {
                        if (qn.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (qn.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (qn.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }

                    }

                    // Slot 6 works the same way. A match with no stored pick keeps its current
                    // selection field, which may be null if nothing set it before.
                    if (qn.idPartido == 146)
                    {
                        if (qn.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (qn.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (qn.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }

                    }

                    if (qn.idPartido == 147)
                    {
                        if (qn.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (qn.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (qn.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }

                    }

                    // Slot 8, the last match, is handled the same way as the other slots.
                    if (qn.idPartido == 148)
                    {
                        if (qn.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (qn.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (qn.valor == "visitante")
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
                // Any failure in loading or parsing the stored picks shows the alert on Android
                // and iOS only. Slots filled before the failure keep their new values.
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
