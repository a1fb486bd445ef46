/*
 * Handles jornada 16 (Octavos) for the PoolsMachine page: saving new picks, updating existing
 * ones, restoring stored picks onto the choice icons and showing graded results. Octavos_0 and
 * Octavos_1_update share one path. They copy match ids 161 to 168 from loadMatches into
 * idPartidoP1 to idPartidoP8, post them with selectionP1 to selectionP8 to uri, and store the
 * reply in poolsSave, which Match then checks for "1". Octavos_1 sets the blLP, blEP and blVP
 * flags, icons and selections from the server's stored pool. Octavos_1_loadResult replaces the
 * pick rows with a result view. Each method turns every exception into a toast instead of letting
 * it escape.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// Saves a new jornada 16 pool, and Match awaits it when poolsExist converts to 0. Because
        /// it returns a Task, unlike Octavos_1, Match reads poolsSave only after the reply has been
        /// stored.
        /// </summary>
        async System.Threading.Tasks.Task Octavos_0()
        {
            try
            {
                // Slot numbers follow the match id, not the order of loadMatches.partidos: id 161
                // always goes to slot 1 and id 168 to slot 8, wherever they sit in the list. An id
                // missing from the list leaves that slot's idPartido field as it was, and any
                // other id is ignored.
                foreach (var P in loadMatches.partidos)
                {
                    if (P.idPartido == 161) idPartidoP1 = P.idPartido.ToString();
                    if (P.idPartido == 162) idPartidoP2 = P.idPartido.ToString();
                    if (P.idPartido == 163) idPartidoP3 = P.idPartido.ToString();
                    if (P.idPartido == 164) idPartidoP4 = P.idPartido.ToString();
                    if (P.idPartido == 165) idPartidoP5 = P.idPartido.ToString();
                    if (P.idPartido == 166) idPartidoP6 = P.idPartido.ToString();
                    if (P.idPartido == 167) idPartidoP7 = P.idPartido.ToString();
                    if (P.idPartido == 168) idPartidoP8 = P.idPartido.ToString();
                }

                // The form lists the eight id and selection pairs in slot order, followed by
                // numero, the fixed idJornada "16" and the savePools key that marks this as a new
                // save. The jornada value sent is this literal, not the jornada field.
                HttpClient client = new HttpClient();
                var data = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("idJornada", "16"),
                    new KeyValuePair<string, string>("savePools", "savePools")
                });


                // poolsSave receives the raw body. Anything other than exactly "1" shows the error
                // toast here, and Match, reading the same field, then keeps the page open.
                var response = await client.PostAsync(uri, data);
                poolsSave = response.Content.ReadAsStringAsync().Result;
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
            catch (Exception ex)
            {
                // A network or reading failure is reported with the same toast as a refused save
                // and is not rethrown.
                if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }

        }
        /// <summary>
        /// Restores the stored jornada 16 picks onto the page. It is async void, so callers cannot
        /// await it, and it uses the clientPoolsLoad field rather than a new client. It only turns
        /// choices on; nothing clears earlier checks or flags first.
        /// </summary>
        async void Octavos_1()
        {
            try
            {
                var data = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "16"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools")
                });


                var response = await clientPoolsLoad.PostAsync(uri, data);
                pools = response.Content.ReadAsStringAsync().Result;
                LoadPools dataQP = JsonConvert.DeserializeObject<LoadPools>(pools);

                // Each stored entry is matched to a row by its match id and to one of three
                // choices by its valor. For example, an entry with idPartido 163 and valor
                // "empate" sets blEP3 to true, shows Checked.png on empateP3 and sets selectionP3
                // to "empate". Ids outside 161 to 168 and any other valor are ignored. If one
                // match appears twice, the later entry's value ends up in selectionPn, while both
                // icons stay checked.
                foreach (var Q in dataQP.quiniela)
                {
                    if (Q.idPartido == 161)
                    {
                        if (Q.valor == "local")
                        {
                            // Flag, icon and selection are set together. Match checks selectionP1
                            // and the save methods post it, so changing the icon alone would not
                            // count as a pick.
                            blLP1 = true;
                            localP1.Source = ("Checked.png");
                            selectionP1 = "local";

                        }
                        if (Q.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = ("Checked.png");
                            selectionP1 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = ("Checked.png");
                            selectionP1 = "visitante";
                        }
                    }
                    if (Q.idPartido == 162)
                    {
                        if (Q.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = ("Checked.png");
                            selectionP2 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = ("Checked.png");
                            selectionP2 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = ("Checked.png");
                            selectionP2 = "visitante";
                        }
                    }
                    if (Q.idPartido == 163)
                    {
                        if (Q.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = ("Checked.png");
                            selectionP3 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = ("Checked.png");
                            selectionP3 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = ("Checked.png");
                            selectionP3 = "visitante";
                        }
                    }
                    if (Q.idPartido == 164)
                    {
                        if (Q.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = ("Checked.png");
                            selectionP4 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = ("Checked.png");
                            selectionP4 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = ("Checked.png");
                            selectionP4 = "visitante";
                        }
                    }
                    if (Q.idPartido == 165)
                    {
                        if (Q.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = ("Checked.png");
                            selectionP5 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = ("Checked.png");
                            selectionP5 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = ("Checked.png");
                            selectionP5 = "visitante";
                        }
                    }
                    if (Q.idPartido == 166)
                    {
                        if (Q.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = ("Checked.png");
                            selectionP6 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = ("Checked.png");
                            selectionP6 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = ("Checked.png");
                            selectionP6 = "visitante";
                        }
                    }
                    if (Q.idPartido == 167)
                    {
                        if (Q.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = ("Checked.png");
                            selectionP7 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = ("Checked.png");
                            selectionP7 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = ("Checked.png");
                            selectionP7 = "visitante";
                        }
                    }
                    if (Q.idPartido == 168)
                    {
                        if (Q.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = ("Checked.png");
                            selectionP8 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = ("Checked.png");
                            selectionP8 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP8 = true;
                            visitanteP8.Source = ("Checked.png");
                            selectionP8 = "visitante";
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }

        }
        /// <summary>
        /// Sends the same request as Octavos_0 except for the updatePoolsMachine key, which marks
        /// it as an update, and Match awaits it when poolsExist is non-zero. The id loops and forms
        /// of the two methods must change together, or saving and updating would send different
        /// data.
        /// </summary>
        async System.Threading.Tasks.Task Octavos_1_update()
        {
            try
            {
                // Repeats the id-to-slot mapping of Octavos_0: ids 161 to 168 fill slots 1 to 8
                // regardless of list order.
                foreach (var P in loadMatches.partidos)
                {
                    if (P.idPartido == 161) idPartidoP1 = P.idPartido.ToString();
                    if (P.idPartido == 162) idPartidoP2 = P.idPartido.ToString();
                    if (P.idPartido == 163) idPartidoP3 = P.idPartido.ToString();
                    if (P.idPartido == 164) idPartidoP4 = P.idPartido.ToString();
                    if (P.idPartido == 165) idPartidoP5 = P.idPartido.ToString();
                    if (P.idPartido == 166) idPartidoP6 = P.idPartido.ToString();
                    if (P.idPartido == 167) idPartidoP7 = P.idPartido.ToString();
                    if (P.idPartido == 168) idPartidoP8 = P.idPartido.ToString();
                }

                HttpClient client = new HttpClient();
                var data = new FormUrlEncodedContent(new[] {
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
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("idJornada", "16"),
                    new KeyValuePair<string, string>("updatePoolsMachine", "updatePoolsMachine")
                });


                // Handles the reply the same way as the save: poolsSave gets the raw body, and
                // only "1" counts as success for Match.
                var response = await client.PostAsync(uri, data);
                poolsSave = response.Content.ReadAsStringAsync().Result;
                if (!poolsSave.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
            catch (Exception ex)
            {
                if (Device.OS == TargetPlatform.Android) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Device.OS == TargetPlatform.iOS) DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }

        }

        /// <summary>
        /// Switches the page into result mode and fills it from the server's grading of the jornada
        /// 16 pool. It is async void and posts through the clientPoolsResult field.
        /// </summary>
        async void Octavos_1_loadResult()
        {
            try
            {
                // The visibility switch happens before the request, so btnDetail stays visible and
                // the pick rows stay hidden even if the request fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                var data = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "16"),
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                    new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine")
                });


                var response = await clientPoolsResult.PostAsync(uri, data);
                poolsResult = response.Content.ReadAsStringAsync().Result;
                LoadResultPoolsMachines dataR = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(poolsResult);
                // Each result row colours the eight circles. Exactly "acierto" turns a circle
                // green, and any other value, including a different letter case, turns it red.
                // With several rows the last one decides the colours and the text; with none,
                // nothing changes beyond the visibility switch.
                foreach (var r in dataR.result)
                {
                    if (r.partido1.Equals("acierto"))
                        ivC1.BackgroundColor = Color.Green;
                    else ivC1.BackgroundColor = Color.Red;
                    if (r.partido2.Equals("acierto"))
                        ivC2.BackgroundColor = Color.Green;
                    else ivC2.BackgroundColor = Color.Red;
                    if (r.partido3.Equals("acierto"))
                        ivC3.BackgroundColor = Color.Green;
                    else ivC3.BackgroundColor = Color.Red;
                    if (r.partido4.Equals("acierto"))
                        ivC4.BackgroundColor = Color.Green;
                    else ivC4.BackgroundColor = Color.Red;
                    if (r.partido5.Equals("acierto"))
                        ivC5.BackgroundColor = Color.Green;
                    else ivC5.BackgroundColor = Color.Red;
                    if (r.partido6.Equals("acierto"))
                        ivC6.BackgroundColor = Color.Green;
                    else ivC6.BackgroundColor = Color.Red;
                    if (r.partido7.Equals("acierto"))
                        ivC7.BackgroundColor = Color.Green;
                    else ivC7.BackgroundColor = Color.Red;
                    if (r.partido8.Equals("acierto"))
                        ivC8.BackgroundColor = Color.Green;
                    else ivC8.BackgroundColor = Color.Red;
                    // Builds a four-line summary. For example, acierto 5, noacierto 3 and coins 40
                    // give "Resultado " followed by " Aciertos: 5", " Fallos: 3" and " Coins: 40",
                    // each new line starting with a space.
                    lbResult.Text = "Resultado " +
                        "\n Aciertos: " + r.acierto +
                        "\n Fallos: " + r.noacierto +
                        "\n Coins: " + r.coins;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this toast is shown without a platform check. A null
                // partido field in a row also ends here, since Equals is called on it.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }
    }
}
