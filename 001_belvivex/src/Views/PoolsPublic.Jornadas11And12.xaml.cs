/*
 * Sends and reads a user's picks for rounds 11 and 12 of a public pool, and shows the results.
 * Each save or update method first copies match ids from loadMatches into the shared
 * idPartidoP1..P8 fields. It then posts those ids, the selectionP1..P8 picks, the user, room and
 * creator to Settings.PUBLIC, with a marker pair that names the action. The load method does the
 * reverse: it sets the pick fields and the checkbox images from the server's reply. The result
 * method colours the eight match indicators and fills lbResult. Failures surface only as a long
 * alert from the IMessage dependency service.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Newtonsoft.Json;
using System.Net.Http;

using belvivex.Models;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class PoolsPublic : ContentPage
    {
        /// <summary>
        /// Re-sends the round-11 picks under the saveUpdatePoolsPublic action. It needs loadMatches
        /// and the selectionP1..P8 fields to be set beforehand, and it leaves the raw server reply
        /// in poolsSave.
        /// </summary>
        private async Task jornada11_1_update()
        {
            try
            {
                // Each match is tested against all eight ids. 111 lands in idPartidoP1 and so on
                // up to 118 in idPartidoP8, and ids outside 111 to 118 are ignored. If an id is
                // absent from loadMatches, its slot keeps whatever an earlier call left there,
                // because these fields are shared by every round's methods.
                foreach (var item in loadMatches.partidos)
                {

                    if (item.idPartido == 111)
                    {
                        idPartidoP1 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 112)
                    {
                        idPartidoP2 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 113)
                    {
                        idPartidoP3 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 114)
                    {
                        idPartidoP4 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 115)
                    {
                        idPartidoP5 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 116)
                    {
                        idPartidoP6 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 117)
                    {
                        idPartidoP7 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 118)
                    {
                        idPartidoP8 = item.idPartido.ToString();
                    }

                }

                // A new HttpClient is created for this post, unlike the result and load methods,
                // which reuse page fields.
                var client = new HttpClient();

                var uri = new Uri(Settings.PUBLIC);

                // The form pairs each slot's match id with its pick, for example idPartidoP3 "113"
                // with selectionP3 "visitante". The round is fixed as "11", and the last pair
                // selects the update action among the posts that share this address.
                var formContent = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "11"),
                    new KeyValuePair<string, string>("saveUpdatePoolsPublic", "saveUpdatePoolsPublic"),

                });

                // Control returns to the caller here while the request is in flight. The rest of
                // the method resumes after the response arrives.
                var response = await client.PostAsync(uri, formContent);

                // The body is read by blocking on Result. It is kept in the page-level poolsSave
                // field, so the outcome is still there after this method returns.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // Only the exact body "1" counts as success. Any other text, including an empty
                // body, produces the alert. A null body would throw here and fall into the catch.
                if (!poolsSave.Equals("1"))
                {
                    // The alert is gated by platform, so on platforms other than iOS and Android a
                    // failed save shows nothing.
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

                // Any exception in the loop, the request or the read lands here. Examples are a
                // null loadMatches or a network failure. The Task still completes normally, so an
                // awaiting caller sees no error.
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
        /// Fetches the scored result of round 11 for this user and room and paints it. It is async
        /// void, so callers cannot await it and get control back at the first await.
        /// </summary>
        private async void jornada11_1_loadResult()
        {
            try
            {

                //////Mostrar Botones
                btnDetail.IsVisible = true;
                // The detail button is shown and the pick panel hidden before the request. If the
                // request fails, the panel stays hidden anyway.
                slPools.IsVisible = false;

                var uri = new Uri(Settings.PUBLIC);

                var formContentVal = new FormUrlEncodedContent(new[]
                {
                                new KeyValuePair<string, string>("idUsuario", id.ToString()),
                                new KeyValuePair<string, string>("idJornada", "11"),
                                new KeyValuePair<string, string>("room", room.ToString()),
                                new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                                new KeyValuePair<string, string>("loadResult", "loadResult"),

                            });

                // This uses the page's clientLoadResult field instead of a fresh client. The
                // loadResult marker pair asks for results rather than picks.
                var response = await clientLoadResult.PostAsync(uri, formContentVal);
                var responseString = response.Content.ReadAsStringAsync().Result;
                // The JSON is expected to hold a resultado list. Each entry has partido1..partido8
                // verdicts and acierto, noacierto and puntos totals. A malformed body throws and
                // reaches the catch.
                var urilocalRoom = JsonConvert.DeserializeObject<LoadResults>(responseString);

                // Every entry repaints the same eight indicators and the same label, so with
                // several entries the last one decides what is shown. An empty list leaves them
                // unchanged.
                foreach (var item in urilocalRoom.resultado)
                {

                    //////C1
                    if (item.partido1.Equals("acierto"))
                    {

                        // Only the exact string "acierto" turns an indicator green. Any other
                        // value, such as a different case or extra spaces, turns it red. A null
                        // verdict throws and ends the loop through the catch.
                        ivC1.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }
                    //////C2
                    if (item.partido2.Equals("acierto"))
                    {

                        ivC2.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }
                    //////C3
                    if (item.partido3.Equals("acierto"))
                    {

                        ivC3.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }
                    //////C4
                    if (item.partido4.Equals("acierto"))
                    {

                        ivC4.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }
                    //////C5
                    if (item.partido5.Equals("acierto"))
                    {

                        ivC5.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }
                    //////C6
                    if (item.partido6.Equals("acierto"))
                    {

                        ivC6.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }

                    //////C7
                    if (item.partido7.Equals("acierto"))
                    {

                        ivC7.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }
                    //////C8
                    if (item.partido8.Equals("acierto"))
                    {

                        ivC8.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }


                    // With acierto 5, noacierto 3 and puntos 15, the label reads "Resultado" on
                    // one line, then " Aciertos: 5", " Fallos: 3" and " Puntos: 15" on separate
                    // lines.
                    lbResult.Text = "Resultado " + "\n" + " Aciertos: " + item.acierto + "\n" + " Fallos: " + item.noacierto + "\n" + " Puntos: " + item.puntos;
                }
            }
            catch
            {
                // Unlike the save methods, this alert is not gated by platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Saves new picks for round 12 under the savePoolsPublic action. Apart from the match ids
        /// and round number, the steps match jornada11_1_update. Its reply also ends up in
        /// poolsSave.
        /// </summary>
        private async Task jornada12_0()
		{
            try
            {

                // Ids 121 to 128 fill idPartidoP1 to idPartidoP8 in that order.
                foreach (var item in loadMatches.partidos)
                {

                    if (item.idPartido == 121)
                    {
                        idPartidoP1 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 122)
                    {
                        idPartidoP2 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 123)
                    {
                        idPartidoP3 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 124)
                    {
                        idPartidoP4 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 125)
                    {
                        idPartidoP5 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 126)
                    {
                        idPartidoP6 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 127)
                    {
                        idPartidoP7 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 128)
                    {
                        idPartidoP8 = item.idPartido.ToString();
                    }

                }
   
                    var client2 = new HttpClient();

                    var uri = new Uri(Settings.PUBLIC);

                   
                    // This form differs from the round-12 update form only in its action pair,
                    // savePoolsPublic instead of saveUpdatePoolsPublic. That pair is what tells
                    // the two requests apart at Settings.PUBLIC.
                    var formContent = new FormUrlEncodedContent(new[]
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
                        new KeyValuePair<string, string>("room", room.ToString()),
                        new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                        new KeyValuePair<string, string>("idJornada", "12"),
                        new KeyValuePair<string, string>("savePoolsPublic", "savePoolsPublic"),

                    });

                    var response = await client2.PostAsync(uri, formContent);

                    poolsSave = response.Content.ReadAsStringAsync().Result;
                    // The same "1" success rule applies as in the round-11 update. Any other reply
                    // keeps the user's picks unchanged locally but shows the alert.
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
        /// Restores a user's saved round-12 picks so they can be shown and edited. It posts with
        /// the loadPools marker and reads back a quiniela list of match id and valor pairs. For
        /// each one it marks the chosen image, sets the matching bl flag and fills selectionP1..P8.
        /// Those are the fields that jornada12_1_update later posts.
        /// </summary>
        private async void jornada12_1()
        {

            try
            {
               
                var uri = new Uri(Settings.PUBLIC);

               

                var formContentVal = new FormUrlEncodedContent(new[]
                {
                            new KeyValuePair<string, string>("idUsuario", id.ToString()),
                            new KeyValuePair<string, string>("idJornada", "12"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("loadPools", "loadPools"),

                        });

                // This call reuses the page's clientLoadPoolsExist field. The round is fixed as
                // "12".
                var response = await clientLoadPoolsExist.PostAsync(uri, formContentVal);
                var responseString = response.Content.ReadAsStringAsync().Result;
                var urilocalRoom = JsonConvert.DeserializeObject<LoadPools>(responseString);

                // Entries are matched by id, from 121 for slot 1 to 128 for slot 8. Ids outside
                // that range, or valor strings other than the three expected ones, change nothing.
                // If one id appears twice, the later entry's selection wins.
                foreach (var item in urilocalRoom.quiniela)
                {

                    if (item.idPartido == 121)
                    {
                        if (item.valor == "local")
                        {

                            // For example, valor "local" on match 121 sets blLP1, shows
                            // Checked.png on localP1 and sets selectionP1 to "local". The empate
                            // and visitante flags and images for that slot are not reset here, so
                            // they keep their previous state.
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";

                        }
                        if (item.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";

                        }
                        if (item.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";

                        }


                    }

                    if (item.idPartido == 122)
                    {
                        if (item.valor == "local")
                        {

                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";

                        }
                        if (item.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";

                        }
                        if (item.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";

                        }



                    }

                    if (item.idPartido == 123)
                    {
                        if (item.valor == "local")
                        {

                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";

                        }
                        if (item.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";

                        }
                        if (item.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";

                        }


                    }

                    if (item.idPartido == 124)
                    {
                        if (item.valor == "local")
                        {

                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";

                        }
                        if (item.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";

                        }
                        if (item.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";

                        }


                    }

                    if (item.idPartido == 125)
                    {
                        if (item.valor == "local")
                        {

                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";

                        }
                        if (item.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";

                        }
                        if (item.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";

                        }


                    }

                    if (item.idPartido == 126)
                    {
                        if (item.valor == "local")
                        {

                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";

                        }
                        if (item.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";

                        }
                        if (item.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";

                        }


                    }

                    if (item.idPartido == 127)
                    {
                        if (item.valor == "local")
                        {

                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";

                        }
                        if (item.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";

                        }
                        if (item.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";

                        }


                    }

                    if (item.idPartido == 128)
                    {
                        if (item.valor == "local")
                        {

                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";

                        }
                        if (item.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";

                        }
                        if (item.valor == "visitante")
                        {
                            blVP8 = true;
                            visitanteP8.Source = "Checked.png";
                            selectionP8 = "visitante";

                        }


                    }

                }
                // This return ends the method after a successful load. It has no effect on the
                // outcome, since the catch is the only code left.
                return;
            }
            catch
            {

                // Deserialization errors, a missing quiniela list and network failures all end
                // here. Only iOS and Android show the alert.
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
    }
}
