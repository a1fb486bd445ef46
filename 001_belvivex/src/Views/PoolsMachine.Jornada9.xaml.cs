/*
 * Fills and submits an eight-match pick sheet for round 9 on the PoolsMachine page, and every
 * request goes as a form post to one endpoint at uri. jornada9_1 asks the server for the user's
 * saved picks, ticks the matching local, empate or visitante images, and fills the
 * selectionP1..selectionP8 fields and the bl flags. jornada9_0 and jornada9_1_update share one
 * shape: each copies match ids 91 to 98 from loadMatches into idPartidoP1..idPartidoP8, then posts
 * them with the current selections, differing only in the savePools or updatePoolsMachine flag.
 * jornada9_1_loadResult swaps the pick panel for the detail button and colours eight indicators by
 * the graded outcome. Every request carries idUsuario from id, numero and idJornada 9, and a
 * failure surfaces as the same long alert.
 */
namespace belvivex.Views
{
    using System;
    using Xamarin.Forms;
    using System.Collections.Generic;
    using belvivex.Controllers;
    using Newtonsoft.Json;
    using belvivex.Models;
    using System.Net.Http;


    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// Sends the current picks with the updatePoolsMachine flag, which the endpoint reads to
        /// choose what to do. Unlike jornada9_1 and jornada9_1_loadResult, it returns a Task, so a
        /// caller can await completion of the post.
        /// </summary>
        private async System.Threading.Tasks.Task jornada9_1_update()
        {
            // One try covers the id mapping, the request and the reply check, so an exception from
            // any of them, such as a network failure or a null loadMatches, ends in the catch
            // alert instead of escaping.
            try
            {
                // Match ids map to slots by subtracting 90: id 93 lands in idPartidoP3 as the
                // string "93". A slot whose id is not in loadMatches.partidos keeps whatever value
                // it held before, and ids outside 91 to 98 are ignored.
                foreach (var item in loadMatches.partidos)
                {
                    if (item.idPartido == 91)
                    {
                        idPartidoP1 = item.idPartido.ToString();
                        
                    }
                    if (item.idPartido == 92)
                    {
                        idPartidoP2 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 93)
                    {
                        idPartidoP3 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 94)
                    {
                        idPartidoP4 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 95)
                    {
                        idPartidoP5 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 96)
                    {
                        idPartidoP6 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 97)
                    {
                        idPartidoP7 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 98)
                    {
                        idPartidoP8 = item.idPartido.ToString();

                    }
                }
                // The client is created for this call and is separate from the page's
                // clientPoolsLoad and clientPoolsResult.
                HttpClient client = new HttpClient();
                // The form carries eight idPartidoPn and selectionPn pairs in slot order, plus the
                // user, numero and round. The selections are whatever the selectionPn fields hold
                // at this moment, for example "local" for slot 1 after jornada9_1 found a local
                // pick for match 91.
                var content = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("idUsuario", this.id.ToString()),

                        new KeyValuePair<string, string>("idPartidoP1", this.idPartidoP1),
                        new KeyValuePair<string, string>("selectionP1", this.selectionP1),

                        new KeyValuePair<string, string>("idPartidoP2", this.idPartidoP2),
                        new KeyValuePair<string, string>("selectionP2", this.selectionP2),

                        new KeyValuePair<string, string>("idPartidoP3", this.idPartidoP3),
                        new KeyValuePair<string, string>("selectionP3", this.selectionP3),

                        new KeyValuePair<string, string>("idPartidoP4", this.idPartidoP4),
                        new KeyValuePair<string, string>("selectionP4", this.selectionP4),

                        new KeyValuePair<string, string>("idPartidoP5", this.idPartidoP5),
                        new KeyValuePair<string, string>("selectionP5", this.selectionP5),

                        new KeyValuePair<string, string>("idPartidoP6", this.idPartidoP6),
                        new KeyValuePair<string, string>("selectionP6", this.selectionP6),

                        new KeyValuePair<string, string>("idPartidoP7", this.idPartidoP7),
                        new KeyValuePair<string, string>("selectionP7", this.selectionP7),

                        new KeyValuePair<string, string>("idPartidoP8", this.idPartidoP8),
                        new KeyValuePair<string, string>("selectionP8", this.selectionP8),

                        new KeyValuePair<string, string>("numero", this.numero.ToString()),
                        new KeyValuePair<string, string>("idJornada", "9"),

                        new KeyValuePair<string, string>("updatePoolsMachine", "updatePoolsMachine"),
                    });

                // Posts to the shared uri; the endpoint tells requests apart by the trailing flag
                // field, here updatePoolsMachine.
                var result = await client.PostAsync(uri, content);
                // The reply body is stored in the poolsSave member, so it stays readable by other
                // members after this call.
                poolsSave = result.Content.ReadAsStringAsync().Result;

                // Only a body of exactly "1" counts as success; anything else, including an empty
                // body or "1" with surrounding whitespace, produces the alert. On success nothing
                // is shown to the user.
                if (!poolsSave.Equals("1"))
                {
                    // The same alert is raised through the IMessage dependency service on iOS and
                    // Android; on any other platform a failed update shows nothing.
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
                // The exception is dropped after the alert, so an awaiting caller sees the Task
                // complete normally and cannot tell success from failure.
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
        /// Loads the user's stored picks for round 9 and reflects them on screen. Declared async
        /// void, so callers cannot await it: code that runs right after calling it may see
        /// selectionPn and the bl flags before they are filled in.
        /// </summary>
        private async void jornada9_1()
        {
            try
            {

                // Body for the loadPools action: only user, round 9 and numero are sent, with no
                // selections.
                var content = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
                        new KeyValuePair<string, string>("idJornada", "9"),
                        new KeyValuePair<string, string>("numero", this.numero.ToString()),
                        new KeyValuePair<string, string>("loadPools", "loadPools"),
                    });

                // Uses clientPoolsLoad, a client held by the page. The raw reply is then kept in
                // the pools member.
                var result = await clientPoolsLoad.PostAsync(uri, content);
                pools = result.Content.ReadAsStringAsync().Result;

                // Expects JSON that maps onto LoadPools with a quiniela list; malformed JSON makes
                // DeserializeObject throw, which ends in the catch alert.
                var deserilizeData = JsonConvert.DeserializeObject<LoadPools>(pools);

                // Each quiniela entry names one match and one pick, and entries for match ids
                // outside 91 to 98 are skipped. For a matching pick, three things are set
                // together: the bl flag for that option, that option's image to Checked.png, and
                // selectionPn to the same word the save and update methods later post.
                foreach (var item in deserilizeData.quiniela)
                {

                    // Match 91 belongs to slot 1; the same block repeats below for 92 to 98, slots
                    // 2 to 8.
                    if (item.idPartido == 91)
                    {
                        // valor is compared case-sensitively with "local", "empate" and
                        // "visitante"; any other value leaves the slot untouched.
                        if (item.valor == "local")
                        {
                            blLP1 = true;
                            this.localP1.Source = "Checked.png";
                            this.selectionP1 = "local";
                        }

                        // The three checks are separate ifs, and flags and images are only set in
                        // this method, never cleared. If two entries for match 91 arrive, say
                        // local then empate, both blLP1 and blEP1 become true, both images show
                        // Checked.png, and selectionP1 ends as "empate", the later one.
                        if (item.valor == "empate")
                        {
                            blEP1 = true;
                            this.empateP1.Source = "Checked.png";
                            this.selectionP1 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP1 = true;
                            this.visitanteP1.Source = "Checked.png";
                            this.selectionP1 = "visitante";
                        }
                    }


                    // Slot 2, match 92, follows the same pattern as slot 1.
                    if (item.idPartido == 92)
                    {
                        if (item.valor == "local")
                        {
                            blLP2 = true;
                            this.localP2.Source = "Checked.png";
                            this.selectionP2 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP2 = true;
                            this.empateP2.Source = "Checked.png";
                            this.selectionP2 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP2 = true;
                            this.visitanteP2.Source = "Checked.png";
                            this.selectionP2 = "visitante";
                        }
                    }

                    if (item.idPartido == 93)
                    {
                        if (item.valor == "local")
                        {
                            blLP3 = true;
                            this.localP3.Source = "Checked.png";
                            this.selectionP3 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP3 = true;
                            this.empateP3.Source = "Checked.png";
                            this.selectionP3 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP3 = true;
                            this.visitanteP3.Source = "Checked.png";
                            this.selectionP3 = "visitante";
                        }
                    }

                    if (item.idPartido == 94)
                    {
                        if (item.valor == "local")
                        {
                            blLP4 = true;
                            this.localP4.Source = "Checked.png";
                            this.selectionP4 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP4 = true;
                            this.empateP4.Source = "Checked.png";
                            this.selectionP4 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP4 = true;
                            this.visitanteP4.Source = "Checked.png";
                            this.selectionP4 = "visitante";
                        }
                    }

                    if (item.idPartido == 95)
                    {
                        if (item.valor == "local")
                        {
                            blLP5 = true;
                            this.localP5.Source = "Checked.png";
                            this.selectionP5 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP5 = true;
                            this.empateP5.Source = "Checked.png";
                            this.selectionP5 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP5 = true;
                            this.visitanteP5.Source = "Checked.png";
                            this.selectionP5 = "visitante";
                        }
                    }

                    if (item.idPartido == 96)
                    {
                        if (item.valor == "local")
                        {
                            blLP6 = true;
                            this.localP6.Source = "Checked.png";
                            this.selectionP6 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP6 = true;
                            this.empateP6.Source = "Checked.png";
                            this.selectionP6 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP6 = true;
                            this.visitanteP6.Source = "Checked.png";
                            this.selectionP6 = "visitante";
                        }
                    }

                    if (item.idPartido == 97)
                    {
                        if (item.valor == "local")
                        {
                            blLP7 = true;
                            this.localP7.Source = "Checked.png";
                            this.selectionP7 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP7 = true;
                            this.empateP7.Source = "Checked.png";
                            this.selectionP7 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP7 = true;
                            this.visitanteP7.Source = "Checked.png";
                            this.selectionP7 = "visitante";
                        }
                    }

                    // Match 98 fills slot 8, the last of the eight slots this method handles.
                    if (item.idPartido == 98)
                    {
                        if (item.valor == "local")
                        {
                            blLP8 = true;
                            this.localP8.Source = "Checked.png";
                            this.selectionP8 = "local";
                        }

                        if (item.valor == "empate")
                        {
                            blEP8 = true;
                            this.empateP8.Source = "Checked.png";
                            this.selectionP8 = "empate";
                        }

                        if (item.valor == "visitante")
                        {
                            blVP8 = true;
                            this.visitanteP8.Source = "Checked.png";
                            this.selectionP8 = "visitante";
                        }
                    }

                }

            }
            catch
            {
                // Load failures show the same alert as save failures, and any option already
                // ticked before the error stays ticked.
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
        /// Posts round 9 picks with the savePools flag. Otherwise it does the same work as
        /// jornada9_1_update, field for field, and it also returns a Task that completes normally
        /// even when the save fails.
        /// </summary>
        private async System.Threading.Tasks.Task jornada9_0()
        {
            try
            {
                // Same slot mapping as in jornada9_1_update: the id minus 90 gives the slot, so id
                // 98 fills idPartidoP8.
                foreach (var item in loadMatches.partidos)
                {
                    if (item.idPartido == 91)
                    {
                        idPartidoP1 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 92)
                    {
                        idPartidoP2 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 93)
                    {
                        idPartidoP3 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 94)
                    {
                        idPartidoP4 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 95)
                    {
                        idPartidoP5 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 96)
                    {
                        idPartidoP6 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 97)
                    {
                        idPartidoP7 = item.idPartido.ToString();

                    }
                    if (item.idPartido == 98)
                    {
                        idPartidoP8 = item.idPartido.ToString();

                    }
                }

                HttpClient client = new HttpClient();
                // The form matches the update request except for the last pair, savePools, which
                // the endpoint at uri reads to choose what to do.
                var content = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
                       
                        new KeyValuePair<string, string>("idPartidoP1", this.idPartidoP1),
                        new KeyValuePair<string, string>("selectionP1", this.selectionP1),

                        new KeyValuePair<string, string>("idPartidoP2", this.idPartidoP2),
                        new KeyValuePair<string, string>("selectionP2", this.selectionP2),

                        new KeyValuePair<string, string>("idPartidoP3", this.idPartidoP3),
                        new KeyValuePair<string, string>("selectionP3", this.selectionP3),

                        new KeyValuePair<string, string>("idPartidoP4", this.idPartidoP4),
                        new KeyValuePair<string, string>("selectionP4", this.selectionP4),

                        new KeyValuePair<string, string>("idPartidoP5", this.idPartidoP5),
                        new KeyValuePair<string, string>("selectionP5", this.selectionP5),

                        new KeyValuePair<string, string>("idPartidoP6", this.idPartidoP6),
                        new KeyValuePair<string, string>("selectionP6", this.selectionP6),

                        new KeyValuePair<string, string>("idPartidoP7", this.idPartidoP7),
                        new KeyValuePair<string, string>("selectionP7", this.selectionP7),

                        new KeyValuePair<string, string>("idPartidoP8", this.idPartidoP8),
                        new KeyValuePair<string, string>("selectionP8", this.selectionP8),

                        new KeyValuePair<string, string>("numero", this.numero.ToString()),
                        new KeyValuePair<string, string>("idJornada", "9"),

                        new KeyValuePair<string, string>("savePools", "savePools"),
                    });

                // Goes through the same uri as the update and the loads.
                var result = await client.PostAsync(uri, content);
                poolsSave = result.Content.ReadAsStringAsync().Result;

                // As with the update, only a body of exactly "1" is a success. poolsSave is
                // overwritten by whichever of save or update ran last.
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
                // The alert appears only on iOS and Android, and then the exception is dropped.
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
        /// Shows the graded outcome of round 9. It is also async void, so the panel switch below
        /// runs at once, before the first await, while the colours and the text arrive later.
        /// </summary>
        private async void jornada9_1_loadResult()
        {
            try
            {
                // Panels are switched before the request, so even if the request fails the pick
                // panel stays hidden and the detail button stays visible.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                // Form for the loadResultPoolsMachine action, with the same user, round 9 and
                // numero fields as the other requests.
                var content = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
                        new KeyValuePair<string, string>("idJornada", "9"),
                        new KeyValuePair<string, string>("numero", this.numero.ToString()),
                        new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine"),
                    });

                // Uses a third held client, clientPoolsResult.
                var result = await clientPoolsResult.PostAsync(uri, content);

                // The reply goes into a local named pools, which hides the pools member, so that
                // member still holds the last loadPools reply.
                var pools = result.Content.ReadAsStringAsync().Result;
                var deserialize = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(pools);

                // Each result entry repaints all eight indicators and rewrites lbResult, so with
                // several entries the last one decides what is shown. With none, the indicators
                // and label keep their previous state.
                foreach (var item in deserialize.result)
                {

                    // A partidoN of exactly "acierto" paints indicator ivCN green; any other
                    // string, including another letter case, paints it red. A null partidoN throws
                    // and goes to the catch alert, leaving earlier indicators already painted.
                    if (item.partido1.Equals("acierto"))
                    {
                        
                        ivC1.BackgroundColor = Color.Green;

                    }
                    else
                    {
                         ivC1.BackgroundColor = Color.Red;
                         
                    }

                    if (item.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;

                    }

                    if (item.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;

                    }

                    if (item.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;

                    }

                    if (item.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;

                    }

                    if (item.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;

                    }

                    if (item.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;

                    }

                    if (item.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;

                    }

                    // Builds a four-line summary. For example, acierto 6, noacierto 2 and coins 30
                    // give "Resultado ", " Aciertos: 6", " Fallos: 2" and " Coins: 30", where each
                    // line after the first starts with a space from the literal.
                    lbResult.Text = "Resultado \n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto + "\n Coins: " + item.coins;
                   
                }
            }
            catch
            {
                // Unlike the other handlers, this alert is raised without checking the platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }

        }

    }
}
