/*
 * Continues the same page's matchday handling for matchdays 3 and 4: an update save and a result
 * view for matchday 3, and a first save and a picks loader for matchday 4. The save methods copy
 * the matchday's ids from loadMatches into idPartidoP1 to idPartidoP8 (ids 31 to 38 for matchday
 * 3, 41 to 48 for matchday 4). They post those ids with the current selectionPn values to
 * Settings.GROUP and treat only a plain "1" reply as success. The loaders read the server's JSON
 * and write into the same shared fields and controls, so a pick loaded by jornada4_1 is what the
 * next matchday 4 save sends. Errors become a long toast via IMessage instead of propagating.
 */
namespace belvivex.Views {
    using System;
    using System.Threading.Tasks;
    
    
    public partial class PoolsGroup : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Sends matchday 3 picks as an update, using the saveUpdateGroupPools flag. Slot n
        /// receives id 30 + n when that id is present in loadMatches.partidos; for example, id 34
        /// sets idPartidoP4 to "34". Returns Task, so callers can await it before reading
        /// poolsSave.
        /// </summary>
        public async Task jornada3_1_update() {
            try {
                // Missing ids leave idPartidoPn with the value from an earlier call. A null
                // loadMatches or partidos list throws into the catch.
                foreach (belvivex.Models.Partido item in this.loadMatches.partidos) {
                    if ((item.idPartido == 31)) {
                        this.idPartidoP1 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 32)) {
                        this.idPartidoP2 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 33)) {
                        this.idPartidoP3 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 34)) {
                        this.idPartidoP4 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 35)) {
                        this.idPartidoP5 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 36)) {
                        this.idPartidoP6 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 37)) {
                        this.idPartidoP7 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 38)) {
                        this.idPartidoP8 = item.idPartido.ToString();
                    }
                }
                // The client lives for the whole request, including the body read, and is disposed
                // when the block ends, also when an exception leaves it.
                using (var client = new System.Net.Http.HttpClient()) {
                var uri = new System.Uri(Settings.GROUP);
                // Field names and order match the other saves: email, eight id and selection
                // pairs, room, idUsuario_crear, idJornada, then the flag. Only idJornada and the
                // flag differ between the saves.
                var values = new global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>>();
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("email", this.email.ToString()));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP1", this.idPartidoP1));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP1", this.selectionP1));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP2", this.idPartidoP2));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP2", this.selectionP2));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP3", this.idPartidoP3));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP3", this.selectionP3));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP4", this.idPartidoP4));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP4", this.selectionP4));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP5", this.idPartidoP5));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP5", this.selectionP5));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP6", this.idPartidoP6));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP6", this.selectionP6));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP7", this.idPartidoP7));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP7", this.selectionP7));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP8", this.idPartidoP8));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP8", this.selectionP8));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("room", this.room.ToString()));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idUsuario_crear", this.idUsuario_crear.ToString()));
                // idJornada 3 pairs with ids 31 to 38 gathered above.
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "3"));
                // This flag, as opposed to saveGroupPools in jornada3_0, marks the post as an
                // update of the matchday 3 entry.
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools"));
                var content = new global::System.Net.Http.FormUrlEncodedContent(values);
                global::System.Net.Http.HttpResponseMessage response = await client.PostAsync(uri, content);
                // poolsSave is a page field, so the last save's reply stays readable after this
                // method returns.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // Only the exact text "1" is success. Anything else, including an empty body,
                // shows the toast on Android or iOS and is silent elsewhere.
                if (!poolsSave.Equals("1")) {
                    if ((global::Xamarin.Forms.Device.OS == global::Xamarin.Forms.TargetPlatform.Android)) {
                        global::Xamarin.Forms.DependencyService.Get<global::belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if ((global::Xamarin.Forms.Device.OS == global::Xamarin.Forms.TargetPlatform.iOS)) {
                        global::Xamarin.Forms.DependencyService.Get<global::belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
                }
            }
            catch (global::System.Exception) {
                // Any exception, including a null email, room or idUsuario_crear, lands here. The
                // toast text is the same on both platforms.
                if ((global::Xamarin.Forms.Device.OS == global::Xamarin.Forms.TargetPlatform.iOS)) {
                    global::Xamarin.Forms.DependencyService.Get<global::belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if ((global::Xamarin.Forms.Device.OS == global::Xamarin.Forms.TargetPlatform.Android)) {
                    global::Xamarin.Forms.DependencyService.Get<global::belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }
        
        /// <summary>
        /// Shows the scored result for matchday 3. It hides slPools, shows btnDetail, posts the
        /// loadResult action, colours ivC1 to ivC8 and fills lbResult. Async void, so it cannot be
        /// awaited and exceptions never reach the caller.
        /// </summary>
        public async void jornada3_1_loadResult() {
            try {
                // The switch to the detail view happens before the request and is kept even when
                // the request fails.
                this.btnDetail.IsVisible = true;
                this.slPools.IsVisible = false;
                var uri = new System.Uri(Settings.GROUP);
                var values = new global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>>();
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("email", this.email.ToString()));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "3"));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("room", this.room.ToString()));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idUsuario_crear", this.idUsuario_crear.ToString()));
                // The loadResult flag selects the scoring action; idJornada 3 picks the matchday.
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("loadResult", "loadResult"));
                var content = new global::System.Net.Http.FormUrlEncodedContent(values);
                // Goes through the page's shared clientLoadResult, which is not disposed here.
                global::System.Net.Http.HttpResponseMessage response = await this.clientLoadResult.PostAsync(uri, content);
                // Expects JSON with a resultado list. Malformed JSON or a missing list throws into
                // the catch.
                belvivex.Models.LoadResults loadResults = Newtonsoft.Json.JsonConvert.DeserializeObject<belvivex.Models.LoadResults>(response.Content.ReadAsStringAsync().Result);
                // Each entry rewrites all eight markers and the label, so only the last entry
                // remains visible. An empty list leaves them as they were.
                foreach (belvivex.Models.Resultado i in loadResults.resultado) {
                    // partidoN must equal acierto exactly to paint green. Any other string paints
                    // red, and null throws.
                    if (i.partido1.Equals("acierto")) {
                        this.ivC1.BackgroundColor = global::Xamarin.Forms.Color.Green;
                    }
                    else {
                        this.ivC1.BackgroundColor = global::Xamarin.Forms.Color.Red;
                    }
                    if (i.partido2.Equals("acierto")) {
                        this.ivC2.BackgroundColor = global::Xamarin.Forms.Color.Green;
                    }
                    else {
                        this.ivC2.BackgroundColor = global::Xamarin.Forms.Color.Red;
                    }
                    if (i.partido3.Equals("acierto")) {
                        this.ivC3.BackgroundColor = global::Xamarin.Forms.Color.Green;
                    }
                    else {
                        this.ivC3.BackgroundColor = global::Xamarin.Forms.Color.Red;
                    }
                    if (i.partido4.Equals("acierto")) {
                        this.ivC4.BackgroundColor = global::Xamarin.Forms.Color.Green;
                    }
                    else {
                        this.ivC4.BackgroundColor = global::Xamarin.Forms.Color.Red;
                    }
                    if (i.partido5.Equals("acierto")) {
                        this.ivC5.BackgroundColor = global::Xamarin.Forms.Color.Green;
                    }
                    else {
                        this.ivC5.BackgroundColor = global::Xamarin.Forms.Color.Red;
                    }
                    if (i.partido6.Equals("acierto")) {
                        this.ivC6.BackgroundColor = global::Xamarin.Forms.Color.Green;
                    }
                    else {
                        this.ivC6.BackgroundColor = global::Xamarin.Forms.Color.Red;
                    }
                    if (i.partido7.Equals("acierto")) {
                        this.ivC7.BackgroundColor = global::Xamarin.Forms.Color.Green;
                    }
                    else {
                        this.ivC7.BackgroundColor = global::Xamarin.Forms.Color.Red;
                    }
                    if (i.partido8.Equals("acierto")) {
                        this.ivC8.BackgroundColor = global::Xamarin.Forms.Color.Green;
                    }
                    else {
                        this.ivC8.BackgroundColor = global::Xamarin.Forms.Color.Red;
                    }
                    // Example: acierto 6, noacierto 2 and puntos 12 produce four lines (Resultado,
                    // Aciertos: 6, Fallos: 2, Puntos: 12), each line after the first starting with
                    // a space.
                    this.lbResult.Text = (((("Resultado \n Aciertos: " + i.acierto) 
                                + ("\n Fallos: " + i.noacierto)) 
                                + ("\n Puntos: " + i.puntos)));
                }
            }
            catch (global::System.Exception) {
                // Any failure shows the same toast on iOS and Android; other platforms get
                // nothing.
                if ((global::Xamarin.Forms.Device.OS == global::Xamarin.Forms.TargetPlatform.iOS)) {
                    global::Xamarin.Forms.DependencyService.Get<global::belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if ((global::Xamarin.Forms.Device.OS == global::Xamarin.Forms.TargetPlatform.Android)) {
                    global::Xamarin.Forms.DependencyService.Get<global::belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// First save of matchday 4 picks, using the saveGroupPools flag. Slot n takes id 40 + n
        /// from loadMatches.partidos; for example, id 47 sets idPartidoP7. Otherwise it works like
        /// jornada3_0, including the "1" success rule and the alerts. Returns Task, so it can be
        /// awaited.
        /// </summary>
        public async Task jornada4_0() {
            try {
                // Ids outside 41 to 48 are ignored, and an absent id leaves the slot's previous
                // value in place.
                foreach (belvivex.Models.Partido item in this.loadMatches.partidos) {
                    if ((item.idPartido == 41)) {
                        this.idPartidoP1 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 42)) {
                        this.idPartidoP2 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 43)) {
                        this.idPartidoP3 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 44)) {
                        this.idPartidoP4 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 45)) {
                        this.idPartidoP5 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 46)) {
                        this.idPartidoP6 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 47)) {
                        this.idPartidoP7 = item.idPartido.ToString();
                    }
                    if ((item.idPartido == 48)) {
                        this.idPartidoP8 = item.idPartido.ToString();
                    }
                }
                // A client is created per call and disposed at the end of the block, after the
                // reply body has been read.
                using (var client = new System.Net.Http.HttpClient()) {
                var uri = new System.Uri(Settings.GROUP);
                var values = new global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>>();
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("email", this.email.ToString()));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP1", this.idPartidoP1));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP1", this.selectionP1));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP2", this.idPartidoP2));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP2", this.selectionP2));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP3", this.idPartidoP3));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP3", this.selectionP3));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP4", this.idPartidoP4));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP4", this.selectionP4));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP5", this.idPartidoP5));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP5", this.selectionP5));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP6", this.idPartidoP6));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP6", this.selectionP6));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP7", this.idPartidoP7));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP7", this.selectionP7));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP8", this.idPartidoP8));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("selectionP8", this.selectionP8));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("room", this.room.ToString()));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idUsuario_crear", this.idUsuario_crear.ToString()));
                // idJornada 4 together with saveGroupPools marks this post as a first save for
                // matchday 4.
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "4"));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("saveGroupPools", "saveGroupPools"));
                var content = new global::System.Net.Http.FormUrlEncodedContent(values);
                global::System.Net.Http.HttpResponseMessage response = await client.PostAsync(uri, content);
                // The reply is read as plain text into the shared poolsSave field.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // Any reply other than exactly "1" raises the toast on Android or iOS.
                if (!poolsSave.Equals("1")) {
                    if ((global::Xamarin.Forms.Device.OS == global::Xamarin.Forms.TargetPlatform.Android)) {
                        global::Xamarin.Forms.DependencyService.Get<global::belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if ((global::Xamarin.Forms.Device.OS == global::Xamarin.Forms.TargetPlatform.iOS)) {
                        global::Xamarin.Forms.DependencyService.Get<global::belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
                }
            }
            catch (global::System.Exception) {
                // Exceptions from the id lookup, the post or the read show the same toast on iOS
                // and Android.
                if ((global::Xamarin.Forms.Device.OS == global::Xamarin.Forms.TargetPlatform.iOS)) {
                    global::Xamarin.Forms.DependencyService.Get<global::belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if ((global::Xamarin.Forms.Device.OS == global::Xamarin.Forms.TargetPlatform.Android)) {
                    global::Xamarin.Forms.DependencyService.Get<global::belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }
        
        /// <summary>
        /// Loads the saved matchday 4 picks and marks them on the page; it is the matchday 4
        /// counterpart of jornada3_1. Each quiniela entry with id 40 + n and a valor of local,
        /// empate or visitante sets slot n's flag, Checked.png image and selectionPn. Anything else
        /// is skipped. Async void, so it cannot be awaited.
        /// </summary>
        public async void jornada4_1() {
            try {
                var uri = new System.Uri(Settings.GROUP);
                var values = new global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>>();
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("email", this.email.ToString()));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "4"));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("room", this.room.ToString()));
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("idUsuario_crear", this.idUsuario_crear.ToString()));
                // The loadPools flag selects the load-picks action, and the post goes through the
                // shared clientLoadPoolsExist.
                values.Add(new System.Collections.Generic.KeyValuePair<string, string>("loadPools", "loadPools"));
                var content = new global::System.Net.Http.FormUrlEncodedContent(values);
                global::System.Net.Http.HttpResponseMessage response = await this.clientLoadPoolsExist.PostAsync(uri, content);
                // Missing or malformed JSON, or a reply without a quiniela list, throws and
                // reaches the catch.
                belvivex.Models.LoadPools loadPools = Newtonsoft.Json.JsonConvert.DeserializeObject<belvivex.Models.LoadPools>(response.Content.ReadAsStringAsync().Result);
                // State is only set, never reset. Earlier marks stay, and two entries for one
                // match check both images while selectionPn takes the later value.
                foreach (belvivex.Models.Quiniela i in loadPools.quiniela) {
                    // Example: id 44 with valor empate sets blEP4, shows Checked.png on empateP4
                    // and stores empate in selectionP4, the value the next save sends for slot 4.
                    if ((i.idPartido == 41)) {
                        if ((i.valor == "local")) {
                            this.blLP1 = true;
                            this.localP1.Source = "Checked.png";
                            this.selectionP1 = "local";
                        }
                        if ((i.valor == "empate")) {
                            this.blEP1 = true;
                            this.empateP1.Source = "Checked.png";
                            this.selectionP1 = "empate";
                        }
                        if ((i.valor == "visitante")) {
                            this.blVP1 = true;
                            this.visitanteP1.Source = "Checked.png";
                            this.selectionP1 = "visitante";
                        }
                    }
                    // Slots 2 to 8 repeat the same pattern with ids 42 to 48.
                    if ((i.idPartido == 42)) {
                        if ((i.valor == "local")) {
                            this.blLP2 = true;
                            this.localP2.Source = "Checked.png";
                            this.selectionP2 = "local";
                        }
                        if ((i.valor == "empate")) {
                            this.blEP2 = true;
                            this.empateP2.Source = "Checked.png";
                            this.selectionP2 = "empate";
                        }
                        if ((i.valor == "visitante")) {
                            this.blVP2 = true;
                            this.visitanteP2.Source = "Checked.png";
                            this.selectionP2 = "visitante";
                        }
                    }
                    if ((i.idPartido == 43)) {
                        if ((i.valor == "local")) {
                            this.blLP3 = true;
                            this.localP3.Source = "Checked.png";
                            this.selectionP3 = "local";
                        }
                        if ((i.valor == "empate")) {
                            this.blEP3 = true;
                            this.empateP3.Source = "Checked.png";
                            this.selectionP3 = "empate";
                        }
                        if ((i.valor == "visitante")) {
                            this.blVP3 = true;
                            this.visitanteP3.Source = "Checked.png";
                            this.selectionP3 = "visitante";
                        }
                    }
                    if ((i.idPartido == 44)) {
                        if ((i.valor == "local")) {
                            this.blLP4 = true;
                            this.localP4.Source = "Checked.png";
                            this.selectionP4 = "local";
                        }
                        if ((i.valor == "empate")) {
                            this.blEP4 = true;
                            this.empateP4.Source = "Checked.png";
                            this.selectionP4 = "empate";
                        }
                        if ((i.valor == "visitante")) {
                            this.blVP4 = true;
                            this.visitanteP4.Source = "Checked.png";
                            this.selectionP4 = "visitante";
                        }
                    }
                    if ((i.idPartido == 45)) {
                        if ((i.valor == "local")) {
                            this.blLP5 = true;
                            this.localP5.Source = "Checked.png";
                            this.selectionP5 = "local";
                        }
                        if ((i.valor == "empate")) {
                            this.blEP5 = true;
                            this.empateP5.Source = "Checked.png";
                            this.selectionP5 = "empate";
                        }
                        if ((i.valor == "visitante")) {
                            this.blVP5 = true;
                            this.visitanteP5.Source = "Checked.png";
                            this.selectionP5 = "visitante";
                        }
                    }
                    if ((i.idPartido == 46)) {
                        if ((i.valor == "local")) {
                            this.blLP6 = true;
                            this.localP6.Source = "Checked.png";
                            this.selectionP6 = "local";
                        }
                        if ((i.valor == "empate")) {
                            this.blEP6 = true;
                            this.empateP6.Source = "Checked.png";
                            this.selectionP6 = "empate";
                        }
                        if ((i.valor == "visitante")) {
                            this.blVP6 = true;
                            this.visitanteP6.Source = "Checked.png";
                            this.selectionP6 = "visitante";
                        }
                    }
                    if ((i.idPartido == 47)) {
                        if ((i.valor == "local")) {
                            this.blLP7 = true;
                            this.localP7.Source = "Checked.png";
                            this.selectionP7 = "local";
                        }
                        if ((i.valor == "empate")) {
                            this.blEP7 = true;
                            this.empateP7.Source = "Checked.png";
                            this.selectionP7 = "empate";
                        }
                        if ((i.valor == "visitante")) {
                            this.blVP7 = true;
                            this.visitanteP7.Source = "Checked.png";
                            this.selectionP7 = "visitante";
                        }
                    }
                    if ((i.idPartido == 48)) {
                        if ((i.valor == "local")) {
                            this.blLP8 = true;
                            this.localP8.Source = "Checked.png";
                            this.selectionP8 = "local";
                        }
                        if ((i.valor == "empate")) {
                            this.blEP8 = true;
                            this.empateP8.Source = "Checked.png";
                            this.selectionP8 = "empate";
                        }
                        if ((i.valor == "visitante")) {
                            this.blVP8 = true;
                            this.visitanteP8.Source = "Checked.png";
                            this.selectionP8 = "visitante";
                        }
                    }
                }
            }
            catch (global::System.Exception) {
                // Same toast on iOS and Android for any failure; on other platforms nothing is
                // shown.
                if ((global::Xamarin.Forms.Device.OS == global::Xamarin.Forms.TargetPlatform.iOS)) {
                    global::Xamarin.Forms.DependencyService.Get<global::belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if ((global::Xamarin.Forms.Device.OS == global::Xamarin.Forms.TargetPlatform.Android)) {
                    global::Xamarin.Forms.DependencyService.Get<global::belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }
    }
}
