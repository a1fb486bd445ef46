/*
 * Handles round 5 of the pools game with the same four operations: save the eight picks, load the
 * stored picks into the page, update them, and load the graded result. Match ids 51 to 58 map to
 * slots P1 to P8, so id 56 is slot P6. The shared fields idPartidoPn and selectionPn link the
 * steps, since jornada5_1 fills the selections that jornada5_0 and jornada5_1_update post back.
 * Every request goes to the endpoint in uri with idJornada "5" and an action flag; save and update
 * make and dispose their own HttpClient, while the loads reuse clientPoolsLoad and
 * clientPoolsResult.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// Saves the round-5 picks under the savePools flag and awaits the reply. Only a body of
        /// exactly "1" is accepted; any other reply, or any exception, shows the alert instead.
        /// </summary>
        private async System.Threading.Tasks.Task jornada5_0()
        {
            try
            {
                // Each id from 51 to 58 is written as text to its slot, so 53 sets idPartidoP3 to
                // "53". A slot whose match is absent keeps its previous value.
                foreach (var x in loadMatches.partidos)
                {
                    if (x.idPartido == 51){idPartidoP1 = x.idPartido.ToString();}
                    if (x.idPartido == 52){idPartidoP2 = x.idPartido.ToString();}
                    if (x.idPartido == 53){idPartidoP3 = x.idPartido.ToString();}
                    if (x.idPartido == 54){idPartidoP4 = x.idPartido.ToString();}
                    if (x.idPartido == 55){idPartidoP5 = x.idPartido.ToString();}
                    if (x.idPartido == 56){idPartidoP6 = x.idPartido.ToString();}
                    if (x.idPartido == 57){idPartidoP7 = x.idPartido.ToString();}
                    if (x.idPartido == 58){idPartidoP8 = x.idPartido.ToString();}
                }
                // This client serves one request and is disposed after the reply is read, not kept
                // for reuse.
                HttpClient clientPoolsSave = new HttpClient();

                // Sends the user id, the eight id/selection pairs, numero, idJornada "5" and the
                // savePools flag, in that order. The selections are whatever selectionP1 to
                // selectionP8 hold at this moment, for example picks restored by jornada5_1.
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario",id.ToString()),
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
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("idJornada", "5"),
                    new KeyValuePair<string, string>("savePools", "savePools")
                });
                HttpResponseMessage postPoolsMachineSave = await clientPoolsSave.PostAsync(uri, content);
                // The body is read by blocking on .Result after the response has arrived. The
                // response and the client are then disposed before the body is checked.
                poolsSave = postPoolsMachineSave.Content.ReadAsStringAsync().Result;
                postPoolsMachineSave.Dispose();
                clientPoolsSave.Dispose();
                // An empty body, or any body other than "1", counts as a failure; the method still
                // returns normally.
                if (!poolsSave.Equals("1"))
                {
                    // The else-if shows the alert only on Android or iOS; any other platform shows
                    // nothing.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }else if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Any exception from the lookup, the post or the read ends here, so the awaiting
                // caller never sees it.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }else if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
            
        }

        /// <summary>
        /// Loads the stored round-5 picks and marks them. For each returned record it sets the
        /// option's flag, shows Checked.png on that option and copies the value into selectionPn.
        /// Being async void, it cannot be awaited, so code right after the call may still see the
        /// selections as they were before the load.
        /// </summary>
        private async void jornada5_1()
        {
            try
            {
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario",id.ToString()),
                    new KeyValuePair<string, string>("idJornada","5"),
                    new KeyValuePair<string, string>("numero",numero.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools"),
                });
                // Reuses the clientPoolsLoad field instead of a new client, so the client is not
                // disposed here.
                HttpResponseMessage postPoolsMachine = await clientPoolsLoad.PostAsync(uri, content);
                pools = postPoolsMachine.Content.ReadAsStringAsync().Result;
                // Malformed JSON, or a reply without a quiniela list, throws and reaches the
                // catch.
                var picksPoolsMachine = JsonConvert.DeserializeObject<belvivex.Models.LoadPools>(pools);

                // Values other than "local", "empate" and "visitante", and ids outside 51 to 58,
                // are ignored. Nothing is ever unchecked here, so earlier marks stay.
                foreach (var q in picksPoolsMachine.quiniela)
                {
                    // Id 51 is slot 1. Duplicate records for it leave more than one option
                    // checked, with selectionP1 set by the last record.
                    if (q.idPartido == 51)
                    {
                        if (q.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    // Ids 52 to 58 repeat the same three checks for slots 2 to 8.
                    if (q.idPartido == 52)
                    {
                        if (q.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    if (q.idPartido == 53)
                    {
                        if (q.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    if (q.idPartido == 54)
                    {
                        if (q.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    if (q.idPartido == 55)
                    {
                        if (q.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    if (q.idPartido == 56)
                    {
                        if (q.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    if (q.idPartido == 57)
                    {
                        if (q.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (q.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    if (q.idPartido == 58)
                    {
                        if (q.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (q.valor == "visitante")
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
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                else if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
            
        }

        /// <summary>
        /// Posts the current round-5 picks under the updatePoolsMachine flag. The body differs from
        /// jornada5_0's only in that flag, but here it is built with a loop.
        /// </summary>
        private async System.Threading.Tasks.Task jornada5_1_update()
        {
            try
            {
                foreach (var match in loadMatches.partidos)
                {
                    // The switch does the same mapping as the if chain in jornada5_0; an id
                    // outside 51 to 58 changes nothing.
                    switch (match.idPartido)
                    {
                        case 51: idPartidoP1 = match.idPartido.ToString(); break;
                        case 52: idPartidoP2 = match.idPartido.ToString(); break;
                        case 53: idPartidoP3 = match.idPartido.ToString(); break;
                        case 54: idPartidoP4 = match.idPartido.ToString(); break;
                        case 55: idPartidoP5 = match.idPartido.ToString(); break;
                        case 56: idPartidoP6 = match.idPartido.ToString(); break;
                        case 57: idPartidoP7 = match.idPartido.ToString(); break;
                        case 58: idPartidoP8 = match.idPartido.ToString(); break;
                    }
                }
                HttpClient clientPoolsUpdate = new HttpClient();

                // A list keeps the fields in insertion order, so the posted body has the same
                // layout as the save request.
                var fields = new List<KeyValuePair<string, string>>();
                fields.Add(new KeyValuePair<string, string>("idUsuario", id.ToString()));
                // Position k in both arrays is slot k+1, so index 0 pairs idPartidoP1 with
                // selectionP1. The arrays take the field values at this moment.
                string[] matchIds = { idPartidoP1, idPartidoP2, idPartidoP3, idPartidoP4, idPartidoP5, idPartidoP6, idPartidoP7, idPartidoP8 };
                string[] selections = { selectionP1, selectionP2, selectionP3, selectionP4, selectionP5, selectionP6, selectionP7, selectionP8 };
                // Adds two keys per slot; for example, k = 2 adds idPartidoP3 and selectionP3.
                // After the loop the list holds the user id plus sixteen slot keys.
                for (int k = 0; k < matchIds.Length; k++)
                {
                    fields.Add(new KeyValuePair<string, string>("idPartidoP" + (k + 1), matchIds[k]));
                    fields.Add(new KeyValuePair<string, string>("selectionP" + (k + 1), selections[k]));
                }
                // The trailing keys come after the slots, matching the order used by the other
                // requests.
                fields.Add(new KeyValuePair<string, string>("numero", numero.ToString()));
                fields.Add(new KeyValuePair<string, string>("idJornada", "5"));
                fields.Add(new KeyValuePair<string, string>("updatePoolsMachine", "updatePoolsMachine"));

                HttpResponseMessage postPoolsMachineUpdate = await clientPoolsUpdate.PostAsync(uri, new FormUrlEncodedContent(fields));
                // The reply overwrites poolsSave, the same field jornada5_0 uses, and then the
                // response and client are disposed.
                poolsSave = postPoolsMachineUpdate.Content.ReadAsStringAsync().Result;
                postPoolsMachineUpdate.Dispose();
                clientPoolsUpdate.Dispose();
                // As with the save, only the exact body "1" is treated as success.
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }else if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }else if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }
        
        /// <summary>
        /// Shows round 5's graded outcome. It posts loadResultPoolsMachine through
        /// clientPoolsResult, colours ivC1 to ivC8 green or red from each returned entry, and
        /// writes the tally into lbResult.
        /// </summary>
        private async void jornada5_1_loadResult()
        {
            try
            {
                // These visibility switches happen before the request and are not undone if it
                // fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario",id.ToString()),
                    new KeyValuePair<string, string>("idJornada","5"),
                    new KeyValuePair<string, string>("numero",numero.ToString()),
                    new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine"),
                });
                HttpResponseMessage postPoolsMachineResult = await clientPoolsResult.PostAsync(uri, content);
                // Read by blocking on .Result once the response has arrived; the text stays local
                // to this method.
                var poolsResult = postPoolsMachineResult.Content.ReadAsStringAsync().Result;
                var resultPoolsMachine = JsonConvert.DeserializeObject<belvivex.Models.LoadResultPoolsMachines>(poolsResult);

                // With several entries, the last one sets the colours and the label. An empty list
                // leaves them untouched.
                foreach (var x in resultPoolsMachine.result)
                {
                    
                    // The exact text "acierto" means green and anything else means red. A null
                    // value throws into the catch.
                    if (x.partido1.Equals("acierto")){
                        ivC1.BackgroundColor = Color.Green;
                    }else{
                        ivC1.BackgroundColor = Color.Red;
                    }
                    if (x.partido2.Equals("acierto")){
                        ivC2.BackgroundColor = Color.Green;
                    }else{
                        ivC2.BackgroundColor = Color.Red;
                    }
                    if (x.partido3.Equals("acierto")){
                        ivC3.BackgroundColor = Color.Green;
                    }else{
                        ivC3.BackgroundColor = Color.Red;
                    }
                    if (x.partido4.Equals("acierto")){
                        ivC4.BackgroundColor = Color.Green;
                    }else{
                        ivC4.BackgroundColor = Color.Red;
                    }
                    if (x.partido5.Equals("acierto")){
                        ivC5.BackgroundColor = Color.Green;
                    }else{
                        ivC5.BackgroundColor = Color.Red;
                    }
                    if (x.partido6.Equals("acierto")){
                        ivC6.BackgroundColor = Color.Green;
                    }else{
                        ivC6.BackgroundColor = Color.Red;
                    }
                    if (x.partido7.Equals("acierto")){
                        ivC7.BackgroundColor = Color.Green;
                    }else{
                        ivC7.BackgroundColor = Color.Red;
                    }
                    if (x.partido8.Equals("acierto")){
                        ivC8.BackgroundColor = Color.Green;
                    }else{
                        ivC8.BackgroundColor = Color.Red;
                    }
                    
                    // For acierto 6, noacierto 2 and coins 15, the label reads "Resultado", then "
                    // Aciertos: 6", " Fallos: 2" and " Coins: 15" on separate lines.
                    lbResult.Text = "Resultado \n Aciertos: " + x.acierto + "\n Fallos: " + x.noacierto + "\n Coins: " + x.coins;
                }
                
            }
            catch
            {
                // Any error, including an entry with a missing field, shows the alert. Views
                // already coloured keep those colours.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                else if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
            
        }
        
    }
}
