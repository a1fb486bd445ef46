/*
 * Handles round one (idJornada "1"), which has eight matches, ids 11–18, mapped to slots P1–P8,
 * and declares the slot fields that every round's methods share. jornada1_0 saves the picks and
 * jornada1_1_update updates them. Each first copies the match ids it finds into the slots, then
 * posts all eight id/selection pairs with the user id and numero. jornada1_1 reloads saved picks
 * into the check images and selection fields so a later update resends them. jornada1_1_loadResult
 * fetches the graded result and paints eight markers and a label. Failures are caught and shown as
 * a toast.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using belvivex.Models;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// Match ids per slot as text, posted as idPartidoP1–P8 by every save and update. They
        /// start empty and are only overwritten when a match is found, never cleared, so a slot
        /// keeps the value from whichever round last filled it. An unfilled slot is sent as an
        /// empty string.
        /// </summary>
        String idPartidoP1 = "",idPartidoP2 = "", idPartidoP3 = "", idPartidoP4 = "", idPartidoP5 = "", idPartidoP6 = "", idPartidoP7 = "", idPartidoP8 = "";

        /// <summary>
        /// Creates the round-one entry with the savePools flag. A caller can await the returned
        /// Task, but success is only shown to the user, not returned.
        /// </summary>
        public async System.Threading.Tasks.Task jornada1_0()
        {
            try
            {
                // Each match id 11–18 that is present goes to its slot; + "" turns the int into
                // its decimal text, so match 14 becomes "14" in idPartidoP4. Other ids are
                // ignored, and a missing id leaves its slot unchanged.
                foreach (Partido m in loadMatches.partidos)
                {
                    if (m.idPartido == 11)
                        idPartidoP1 = m.idPartido + "";
                    if (m.idPartido == 12)
                        idPartidoP2 = m.idPartido + "";
                    if (m.idPartido == 13)
                        idPartidoP3 = m.idPartido + "";
                    if (m.idPartido == 14)
                        idPartidoP4 = m.idPartido + "";
                    if (m.idPartido == 15)
                        idPartidoP5 = m.idPartido + "";
                    if (m.idPartido == 16)
                        idPartidoP6 = m.idPartido + "";
                    if (m.idPartido == 17)
                        idPartidoP7 = m.idPartido + "";
                    if (m.idPartido == 18)
                        idPartidoP8 = m.idPartido + "";
                }

                // A new client for this request, disposed after the body is read.
                var client = new HttpClient();
                // The selection values come from selectionP1–P8, which hold whatever was last
                // assigned to them, for example by jornada1_1.
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id+""),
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
                    new KeyValuePair<string, string>("numero", ""+ numero),
                    new KeyValuePair<string, string>("idJornada", "1"),
                    new KeyValuePair<string, string>("savePools", "savePools")

                });
                // A failed connection throws into the catch. An HTTP error status does not throw;
                // its body simply fails the "1" check below.
                var response =  await client.PostAsync(uri, content);
                poolsSave = response.Content.ReadAsStringAsync().Result;
                client.Dispose();
                // The comparison is exact. An empty body reads as an empty string, and it also
                // gets the toast.
                if (!poolsSave.Equals("1"))
                {
                    // Two platform branches show the same toast; targets other than iOS and
                    // Android get no message.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Exceptions from the request or from a null loadMatches end here with the same
                // toast.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Reloads the round-one picks by posting loadPools for this user, round and numero on the
        /// shared clientPoolsLoad. For each returned entry on match 11–18, it checks the chosen
        /// image, sets its bl flag and stores the value in the slot's selection field. Marks are
        /// only added, never removed, so anything already checked stays checked. As async void, it
        /// lets callers continue before the data arrives.
        /// </summary>
        public async void jornada1_1()
        {
            try
            {
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id+""),
                    new KeyValuePair<string, string>("idJornada", "1"),
                    new KeyValuePair<string, string>("numero", ""+ numero),
                    new KeyValuePair<string, string>("loadPools", "loadPools")
                });
                // The shared client is reused and not disposed here.
                var response =  await clientPoolsLoad.PostAsync(uri, content);
                // The raw JSON is also kept in the shared pools field.
                pools = response.Content.ReadAsStringAsync().Result;
                // Bad JSON throws. A "null" body deserialises to null, and the loop below then
                // throws. Both are caught before any mark is made.
                LoadPools loadPools = JsonConvert.DeserializeObject<LoadPools>(pools);
                // Example: an entry with idPartido 15 and valor "visitante" sets blVP5, shows
                // Checked.png on visitanteP5 and sets selectionP5 to "visitante". Values are
                // compared exactly, so "Local" or any other spelling marks nothing.
                foreach (Models.Quiniela q in loadPools.quiniela)
                {
                    // The stored selection is q.valor itself, which equals the matched word
                    // because each branch is entered only on that exact string.
                    if(q.idPartido == 11)
                    {
                        if (q.valor == "local")
                        {
                            blLP1 = true;                     
                            localP1.Source = "Checked.png";
                            selectionP1 = q.valor;
                        }
                        if (q.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = q.valor;
                        }
                        if (q.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = q.valor;
                        }
                    }

                    if (q.idPartido == 12)
                    {
                        if (q.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = q.valor;
                        }
                        if (q.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = q.valor;
                        }
                        if (q.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = q.valor;
                        }
                    }

                    if (q.idPartido == 13)
                    {
                        if (q.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = q.valor;
                        }
                        if (q.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = q.valor;
                        }
                        if (q.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = q.valor;
                        }
                    }

                    if (q.idPartido == 14)
                    {
                        if (q.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = q.valor;
                        }
                        if (q.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = q.valor;
                        }
                        if (q.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = q.valor;
                        }
                    }

                    if (q.idPartido == 15)
                    {
                        if (q.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = q.valor;
                        }
                        if (q.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = q.valor;
                        }
                        if (q.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = q.valor;
                        }
                    }

                    if (q.idPartido == 16)
                    {
                        if (q.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = q.valor;
                        }
                        if (q.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = q.valor;
                        }
                        if (q.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = q.valor;
                        }
                    }

                    if (q.idPartido == 17)
                    {
                        if (q.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = q.valor;
                        }
                        if (q.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = q.valor;
                        }
                        if (q.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = q.valor;
                        }
                    }

                    // If the list holds two entries for match 18, both images get checked and
                    // selectionP8 keeps the later value.
                    if (q.idPartido == 18)
                    {
                        if (q.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = q.valor;
                        }
                        if (q.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = q.valor;
                        }
                        if (q.valor == "visitante")
                        {
                            blVP8 = true;
                            visitanteP8.Source = "Checked.png";
                            selectionP8 = q.valor;
                        }
                    }
                }
            }
            catch
            {
                // Any failure leaves the marks made so far and shows the toast on iOS and Android.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Updates the round-one entry. It is the same as jornada1_0 apart from the
        /// updatePoolsMachine flag, and it rebuilds the slot ids itself rather than relying on an
        /// earlier save.
        /// </summary>
        public async System.Threading.Tasks.Task jornada1_1_update()
        {
            try
            {
                foreach (Partido m in loadMatches.partidos)
                {
                    if (m.idPartido == 11)
                        idPartidoP1 = m.idPartido + "";
                    if (m.idPartido == 12)
                        idPartidoP2 = m.idPartido + "";
                    if (m.idPartido == 13)
                        idPartidoP3 = m.idPartido + "";
                    if (m.idPartido == 14)
                        idPartidoP4 = m.idPartido + "";
                    if (m.idPartido == 15)
                        idPartidoP5 = m.idPartido + "";
                    if (m.idPartido == 16)
                        idPartidoP6 = m.idPartido + "";
                    if (m.idPartido == 17)
                        idPartidoP7 = m.idPartido + "";
                    if (m.idPartido == 18)
                        idPartidoP8 = m.idPartido + "";
                }

                var client = new HttpClient();
                // The form carries all eight pairs plus numero and idJornada "1"; numero is sent
                // as its default ToString text.
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id+""),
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
                    new KeyValuePair<string, string>("numero", ""+ numero),
                    new KeyValuePair<string, string>("idJornada", "1"),
                    new KeyValuePair<string, string>("updatePoolsMachine", "updatePoolsMachine")

                });
                
                // Result handling matches jornada1_0: the body goes to poolsSave, and anything
                // other than "1" shows the toast.
                var response =  await client.PostAsync(uri, content);
                poolsSave = response.Content.ReadAsStringAsync().Result;
                client.Dispose();
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Request, read or null-list failures get the same toast on iOS and Android.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Fetches the graded round-one result, paints markers ivC1–ivC8 green for "acierto" and
        /// red otherwise, then writes hits, misses and coins to lbResult. The detail button is
        /// shown and the picks panel hidden first, so both stay switched even if the request fails.
        /// </summary>
        public async void jornada1_1_loadResult()
        {
            try
            {
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id+""),
                    new KeyValuePair<string, string>("idJornada", "1"),
                    new KeyValuePair<string, string>("numero", ""+ numero),
                    new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine")
                });
                // Uses the shared clientPoolsResult. The local pools variable here is separate
                // from the field of the same name that jornada1_1 fills.
                var response =  await clientPoolsResult.PostAsync(uri, content);
                var pools = response.Content.ReadAsStringAsync().Result;
                // Malformed JSON or a null result throws into the catch, with no marker changed by
                // this call.
                LoadResultPoolsMachines loadPools = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(pools);
                // Each row overwrites the same markers and label, so the last row wins; an empty
                // list leaves them unchanged.
                foreach (ResultPoolsMachine resultMachine in loadPools.result)
                {
                    // Each match is compared exactly and case-sensitively. For example, partido1
                    // "acierto" and partido2 with any other text paint ivC1 green and ivC2 red. A
                    // null field throws and leaves the later markers as they were.
                    if(resultMachine.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;                  
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    if (resultMachine.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }

                    if (resultMachine.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }

                    if (resultMachine.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }

                    if (resultMachine.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }

                    if (resultMachine.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }

                    if (resultMachine.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }

                    if (resultMachine.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }

                    // For example, acierto 5, noacierto 3 and coins 50 show "Resultado ", "
                    // Aciertos: 5", " Fallos: 3" and " Coins: 50" on separate lines.
                    lbResult.Text = "Resultado \n Aciertos: " + resultMachine.acierto + "\n Fallos: " + resultMachine.noacierto + "\n Coins: " + resultMachine.coins;
                }
            }
            catch
            {
                // This catch shows the toast without checking the platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

    }
}
