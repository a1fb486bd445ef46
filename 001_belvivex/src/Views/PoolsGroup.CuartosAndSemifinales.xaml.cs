/*
 * Handles, for one group page, the server traffic of the rounds sent as idJornada 17 and 18:
 * loading a user's saved picks onto the page, posting picks as new or updated, and loading the
 * scored result. Every request is a form POST to Settings.GROUP that carries email, room and
 * idUsuario_crear, plus one last pair whose key and value are the same action string, such as
 * loadPools or saveGroupPools. Save methods first copy the match ids found in loadMatches.partidos
 * into the idPartidoPn fields, then send all eight idPartidoPn/selectionPn pairs. Semifinales_1
 * fills selectionP1 and selectionP2 from the server, and the save methods read those same fields.
 * The save reply is kept in poolsSave, and a reply other than "1" or a caught exception ends in
 * the same toast through the IMessage dependency service.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Net.Http;
using Newtonsoft.Json;
using belvivex.Models;
using belvivex.Controllers;
using Plugin.Connectivity;
using System.Threading.Tasks;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {
        /// <summary>
        /// Posts the picks for idJornada 17 with the saveUpdateGroupPools action. The returned Task
        /// completes only after the reply is stored in poolsSave and any alert is raised, so a
        /// caller that awaits it can read poolsSave right after. Errors never escape, because the
        /// catch below handles them.
        /// </summary>
        public async Task Cuartos_1_update()
        {
            try
            {
                // Only matches with ids 171 to 174 are mapped, to slots P1 to P4 in that order,
                // and a slot whose id is not in the list keeps its earlier value. Example:
                // partidos holding 172 and 174 sets idPartidoP2 = "172" and idPartidoP4 = "174"
                // and leaves P1 and P3 as they were.
                foreach (Partido p in loadMatches.partidos)
                {
                    if (p.idPartido == 171)
                    {
                        idPartidoP1 = p.idPartido.ToString();
                    }

                    if (p.idPartido == 172)
                    {
                        idPartidoP2 = p.idPartido.ToString();
                    }

                    if (p.idPartido == 173)
                    {
                        idPartidoP3 = p.idPartido.ToString();
                    }

                    if (p.idPartido == 174)
                    {
                        idPartidoP4 = p.idPartido.ToString();
                    }
                }


                // A new HttpClient is made for this one request and is disposed by the using block
                // below once the body has been read.
                var client = new HttpClient();
                var uri = new Uri(Settings.GROUP);
                // All eight id/selection pairs are sent, but only four slots are set above, so P5
                // to P8 go out with their current field values. The last pair names the action,
                // using the same string as key and value.
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idPartidoP1",idPartidoP1),
                    new KeyValuePair<string, string>("selectionP1",selectionP1),
                    new KeyValuePair<string, string>("idPartidoP2",idPartidoP2),
                    new KeyValuePair<string, string>("selectionP2",selectionP2),
                    new KeyValuePair<string, string>("idPartidoP3",idPartidoP3),
                    new KeyValuePair<string, string>("selectionP3",selectionP3),
                    new KeyValuePair<string, string>("idPartidoP4",idPartidoP4),
                    new KeyValuePair<string, string>("selectionP4",selectionP4),
                    new KeyValuePair<string, string>("idPartidoP5",idPartidoP5),
                    new KeyValuePair<string, string>("selectionP5",selectionP5),
                    new KeyValuePair<string, string>("idPartidoP6",idPartidoP6),
                    new KeyValuePair<string, string>("selectionP6",selectionP6),
                    new KeyValuePair<string, string>("idPartidoP7",idPartidoP7),
                    new KeyValuePair<string, string>("selectionP7",selectionP7),
                    new KeyValuePair<string, string>("idPartidoP8",idPartidoP8),
                    new KeyValuePair<string, string>("selectionP8",selectionP8),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear",idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "17"),
                    new KeyValuePair<string, string>("saveUpdateGroupPools","saveUpdateGroupPools")
                });

                string s;
                using (client)
                using (var response = await client.PostAsync(uri, content))
                {
                    // .Result waits for the body to be read, and the read runs inside the using
                    // block while the response is still open.
                    s = response.Content.ReadAsStringAsync().Result;
                }

                // poolsSave holds the raw reply whether the save worked or not. Success is judged
                // only by an exact, case-sensitive match with "1", so a reply like " 1" or "1\n"
                // counts as a failure.
                poolsSave = s;
                if (!s.Equals("1"))
                {
                    // The alert appears only on iOS and Android, and both branches show the same
                    // text. On any other platform a failed save shows nothing.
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
                // Any exception in the try block ends here, such as a failed request or a null
                // email or room making ToString throw. It is not rethrown, so an awaiting caller
                // sees a completed Task.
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
        /// Fetches the scored result for idJornada 17 and paints it on the page. Being async void,
        /// it gives control back to the caller at the first await and cannot be awaited, and the
        /// catch keeps exceptions from reaching the caller.
        /// </summary>
        public async void Cuartos_1_loadResult()
        {

            try
            {

                // The visibility swap happens before the request, so it stays in place even if the
                // request or parsing fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                var uri = new Uri(Settings.GROUP);

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "17"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult", "loadResult")
                });

                // Uses the shared clientLoadResult field rather than a per-call client, and does
                // not dispose it here.
                var response = await clientLoadResult.PostAsync(uri, content);

                var s = response.Content.ReadAsStringAsync().Result;

                // The reply is read as JSON holding a resultado list of Resultado objects. If
                // parsing throws, or resultado is null and the foreach throws, the catch below
                // shows the alert.
                LoadResults results = JsonConvert.DeserializeObject<LoadResults>(s);

                // Each entry overwrites the same four markers and the label, so with several
                // entries the last one decides what is shown. With an empty list nothing is
                // painted and the label keeps its earlier text.
                foreach (Resultado r in results.resultado)
                {
                    // Only the exact string "acierto" turns a marker green, and any other value
                    // turns it red. A null partidoN makes Equals throw, which skips the remaining
                    // markers and the label and jumps to the catch.
                    if (r.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;                        
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;                        
                    }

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

                    // Example: acierto 3, noacierto 1 and puntos 6 give "Resultado", then
                    // "Aciertos: 3", "Fallos: 1" and "Puntos: 6", each on its own line.
                    lbResult.Text = "Resultado \n Aciertos: " + r.acierto + "\n Fallos: " + r.noacierto + "\n Puntos: " + r.puntos;
                }

                
            }
            catch
            {
                // Unlike the save methods, this alert has no platform check.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Loads the picks already saved for idJornada 18 with the loadPools action and checks them
        /// on screen. It fills selectionP1 and selectionP2, which a later Semifinales_0 or
        /// Semifinales_1_update sends. It is async void, so callers cannot wait until those fields
        /// are set.
        /// </summary>
        public async void Semifinales_1()
        {

            try
            {
                var uri = new Uri(Settings.GROUP);

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "18"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools")
                });

                // clientLoadPoolsExist is a shared field that is reused across calls and not
                // disposed here.
                var response = await clientLoadPoolsExist.PostAsync(uri, content);

                var json = response.Content.ReadAsStringAsync().Result;


                // A reply that does not parse, or a null quiniela list, throws and reaches the
                // catch.
                LoadPools loadPools = JsonConvert.DeserializeObject<LoadPools>(json);

                // Entries with ids other than 181 and 182 are ignored: 181 feeds slot 1 and 182
                // feeds slot 2. A valor other than "local", "empate" or "visitante" changes
                // nothing, and no earlier check is cleared. So if two entries for 181 arrive as
                // "local" then "empate", both images show Checked.png and selectionP1 ends as
                // "empate".
                foreach (Quiniela q in loadPools.quiniela)
                {
                    if (q.idPartido == 181)
                    {
                        // == on strings compares by value and is case-sensitive, and a null valor
                        // simply fails each test.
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

                    if (q.idPartido == 182)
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
        /// Saves the picks for idJornada 18 as a new entry with the saveGroupPools action. Apart
        /// from that action pair, it sends the same form as Semifinales_1_update.
        /// </summary>
        public async Task Semifinales_0()
        {
            try
            {
                // Maps match 181 to slot 1 and 182 to slot 2, and an absent id leaves its slot
                // with its earlier value.
                foreach (Partido p in loadMatches.partidos)
                {
                    if (p.idPartido == 181)
                    {
                        idPartidoP1 = p.idPartido.ToString();
                    }

                    if (p.idPartido == 182)
                    {
                        idPartidoP2 = p.idPartido.ToString();
                    }
                }


                var client = new HttpClient();
                var uri = new Uri(Settings.GROUP);
                // Slots P3 to P8 are not set in this method and go out with whatever the fields
                // hold.
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idPartidoP1",idPartidoP1),
                    new KeyValuePair<string, string>("selectionP1",selectionP1),
                    new KeyValuePair<string, string>("idPartidoP2",idPartidoP2),
                    new KeyValuePair<string, string>("selectionP2",selectionP2),
                    new KeyValuePair<string, string>("idPartidoP3",idPartidoP3),
                    new KeyValuePair<string, string>("selectionP3",selectionP3),
                    new KeyValuePair<string, string>("idPartidoP4",idPartidoP4),
                    new KeyValuePair<string, string>("selectionP4",selectionP4),
                    new KeyValuePair<string, string>("idPartidoP5",idPartidoP5),
                    new KeyValuePair<string, string>("selectionP5",selectionP5),
                    new KeyValuePair<string, string>("idPartidoP6",idPartidoP6),
                    new KeyValuePair<string, string>("selectionP6",selectionP6),
                    new KeyValuePair<string, string>("idPartidoP7",idPartidoP7),
                    new KeyValuePair<string, string>("selectionP7",selectionP7),
                    new KeyValuePair<string, string>("idPartidoP8",idPartidoP8),
                    new KeyValuePair<string, string>("selectionP8",selectionP8),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear",idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "18"),
                    new KeyValuePair<string, string>("saveGroupPools","saveGroupPools")
                });

                string s;
                using (client)
                using (var response = await client.PostAsync(uri, content))
                {
                    s = response.Content.ReadAsStringAsync().Result;
                }

                poolsSave = s;
                // Success is only the exact reply "1", and any other reply shows the alert on iOS
                // or Android.
                if (!s.Equals("1"))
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
                // After the alert the exception goes no further, so awaiting callers never see it.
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
        /// Sends the same form as Semifinales_0, but with saveUpdateGroupPools as the action pair
        /// in place of saveGroupPools.
        /// </summary>
        public async Task Semifinales_1_update()
        {
            try
            {

                // Uses the same slot mapping as Semifinales_0: 181 goes to P1 and 182 goes to P2.
                foreach (Partido p in loadMatches.partidos)
                {
                    if (p.idPartido == 181)
                    {
                        idPartidoP1 = p.idPartido.ToString();
                    }

                    if (p.idPartido == 182)
                    {
                        idPartidoP2 = p.idPartido.ToString();
                    }
                }


                // One client is made per call and is disposed after the body is read.
                var client = new HttpClient();
                var uri = new Uri(Settings.GROUP);
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idPartidoP1",idPartidoP1),
                    new KeyValuePair<string, string>("selectionP1",selectionP1),
                    new KeyValuePair<string, string>("idPartidoP2",idPartidoP2),
                    new KeyValuePair<string, string>("selectionP2",selectionP2),
                    new KeyValuePair<string, string>("idPartidoP3",idPartidoP3),
                    new KeyValuePair<string, string>("selectionP3",selectionP3),
                    new KeyValuePair<string, string>("idPartidoP4",idPartidoP4),
                    new KeyValuePair<string, string>("selectionP4",selectionP4),
                    new KeyValuePair<string, string>("idPartidoP5",idPartidoP5),
                    new KeyValuePair<string, string>("selectionP5",selectionP5),
                    new KeyValuePair<string, string>("idPartidoP6",idPartidoP6),
                    new KeyValuePair<string, string>("selectionP6",selectionP6),
                    new KeyValuePair<string, string>("idPartidoP7",idPartidoP7),
                    new KeyValuePair<string, string>("selectionP7",selectionP7),
                    new KeyValuePair<string, string>("idPartidoP8",idPartidoP8),
                    new KeyValuePair<string, string>("selectionP8",selectionP8),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear",idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "18"),
                    new KeyValuePair<string, string>("saveUpdateGroupPools","saveUpdateGroupPools")
                });

                string s;
                using (client)
                using (var response = await client.PostAsync(uri, content))
                {
                    s = response.Content.ReadAsStringAsync().Result;
                }

                poolsSave = s;
                // The same success rule applies: an exact "1" passes and anything else raises the
                // alert, while poolsSave keeps the reply either way.
                if (!s.Equals("1"))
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
    }
}
