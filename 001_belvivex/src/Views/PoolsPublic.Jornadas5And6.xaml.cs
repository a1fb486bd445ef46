/*
 * Continues the PoolsPublic page's exchange of pool picks with the server at Settings.PUBLIC,
 * covering the jornada 6 save and load and the jornada 5 update and result. The save methods scan
 * loadMatches.partidos for their jornada's eight match ids (61–68 for jornada 6, 51–58 for jornada
 * 5) and copy them into idPartidoP1..P8. They post these with selectionP1..P8 and the user, room
 * and creator ids, and accept only the reply "1". jornada6_1 fills the same selection fields,
 * flags and tick images from the server's saved quiniela. jornada5_1_loadResult paints the eight
 * ivCn views green or red and writes the tally to lbResult. Request failures end in a long alert
 * rather than a thrown exception.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsPublic : ContentPage
    {
        /// <summary>
        /// Saves first-time jornada 6 picks with the savePoolsPublic marker. Exceptions inside the
        /// try are caught and shown as an alert instead of faulting the returned Task. poolsSave
        /// holds the last reply, or its previous value if the request threw.
        /// </summary>
        private async Task jornada6_0()
        {
            try
            {
                // Maps match ids 61–68 to slots P1–P8. A slot is written only when its id appears
                // in the list. An absent id leaves the slot's previous value in place, which may
                // be a jornada 5 id such as "55".
                foreach (Models.Partido item in this.loadMatches.partidos)
                {
                    if (item.idPartido == 61)
                    {
                        // int.ToString() gives the decimal text, so 61 becomes "61".
                        this.idPartidoP1 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 62)
                    {
                        this.idPartidoP2 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 63)
                    {
                        this.idPartidoP3 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 64)
                    {
                        this.idPartidoP4 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 65)
                    {
                        this.idPartidoP5 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 66)
                    {
                        this.idPartidoP6 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 67)
                    {
                        this.idPartidoP7 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 68)
                    {
                        this.idPartidoP8 = item.idPartido.ToString();
                    }
                }
                // A new HttpClient is made for each save, whereas the load methods use the
                // clientLoadResult and clientLoadPoolsExist fields.
                HttpClient httpClient = new HttpClient();
                Uri uri = new Uri(Settings.PUBLIC);
                // Each idPartidoPn is sent beside selectionPn, so slot n's pick is attributed to
                // whatever id slot n holds. The savePoolsPublic key and idJornada 6 are what set
                // this body apart from the update and load bodies posted to the same URI.
                FormUrlEncodedContent formUrlEncodedContent = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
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
					new KeyValuePair<string, string>("room", this.room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", this.idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("idJornada", "6"),
					new KeyValuePair<string, string>("savePoolsPublic", "savePoolsPublic")
				});
                // Awaits only the send, then blocks with .Result until the reply body is read, and
                // stores that text in poolsSave.
                poolsSave = (await httpClient.PostAsync(uri, formUrlEncodedContent)).Content.ReadAsStringAsync().Result;
                // The match is ordinal and exact: a reply of "1" passes, while "0", an empty
                // string or "1" with trailing whitespace triggers the alert.
                if (!poolsSave.Equals("1"))
                {
                    // Android and iOS show the same message through the IMessage service; other
                    // platforms get no feedback. GlobalInstance is the default fetch target, so
                    // these calls resolve the same instance as the parameterless Get used
                    // elsewhere.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<Controllers.IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<Controllers.IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Network errors, a null loadMatches or a bad URI end here and go no further after
                // the alert.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<Controllers.IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<Controllers.IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Sends the jornada 5 picks for matches 51–58 again with the saveUpdatePoolsPublic marker.
        /// It does the same id lookup as jornada5_0 but uses a different marker. It sends whatever
        /// selectionP1..P8 hold at the time of the call, such as the values jornada5_1 restored.
        /// </summary>
        private async Task jornada5_1_update()
        {
            try
            {
                // Only ids 51–58 are copied; if the loadMatches list is incomplete, a slot keeps
                // an id from an earlier jornada.
                foreach (Models.Partido partido in this.loadMatches.partidos)
                {
                    if (partido.idPartido == 51)
                    {
                        this.idPartidoP1 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 52)
                    {
                        this.idPartidoP2 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 53)
                    {
                        this.idPartidoP3 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 54)
                    {
                        this.idPartidoP4 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 55)
                    {
                        this.idPartidoP5 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 56)
                    {
                        this.idPartidoP6 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 57)
                    {
                        this.idPartidoP7 = partido.idPartido.ToString();
                    }
                    if (partido.idPartido == 58)
                    {
                        this.idPartidoP8 = partido.idPartido.ToString();
                    }
                }
                // This method also builds its own HttpClient on each call.
                HttpClient client = new HttpClient();
                Uri address = new Uri(Settings.PUBLIC);
                // The fields and their order match jornada6_0's form; only idJornada "5" and the
                // saveUpdatePoolsPublic key differ.
                FormUrlEncodedContent body = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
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
					new KeyValuePair<string, string>("room", this.room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", this.idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("idJornada", "5"),
					new KeyValuePair<string, string>("saveUpdatePoolsPublic", "saveUpdatePoolsPublic")
				});
                // Sends the form and waits for the response; the next line blocks until the body
                // text is read.
                HttpResponseMessage response = await client.PostAsync(address, body);
                string answer = response.Content.ReadAsStringAsync().Result;
                // The reply is stored in both poolsSave and the local answer. They hold the same
                // text, and the test below uses the local copy.
                poolsSave = answer;
                // Anything other than exactly "1" counts as a failed update and shows the alert on
                // Android or iOS.
                if (!answer.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<Controllers.IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<Controllers.IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Exceptions from the request are not rethrown, so an awaiting caller sees a
                // completed Task. Only the alert and an unchanged poolsSave reveal the failure.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<Controllers.IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<Controllers.IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Shows the scored outcome of the user's jornada 5 pool. It is async void, so callers
        /// cannot await it and errors are handled inside. btnDetail is shown and slPools hidden
        /// before the request, so the result view stays up even if loading fails.
        /// </summary>
        private async void jornada5_1_loadResult()
        {
            try
            {
                this.btnDetail.IsVisible = true;
                this.slPools.IsVisible = false;
                Uri requestUri = new Uri(Settings.PUBLIC);
                // Only the identifiers, idJornada "5" and the loadResult marker are sent; the
                // picks themselves are not.
                FormUrlEncodedContent content = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
					new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
					new KeyValuePair<string, string>("idJornada", "5"),
					new KeyValuePair<string, string>("room", this.room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", this.idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadResult", "loadResult")
				});
                // Posts through the shared clientLoadResult field; the next line reads the body
                // with .Result and parses it as LoadResults in one step.
                HttpResponseMessage httpResponseMessage = await this.clientLoadResult.PostAsync(requestUri, content);
                Models.LoadResults loadResults = JsonConvert.DeserializeObject<Models.LoadResults>(httpResponseMessage.Content.ReadAsStringAsync().Result);
                // Every row repaints all eight views and the label, so the last row decides what
                // is shown. With no rows, the views and lbResult keep their previous state. A null
                // resultado list throws into the catch.
                foreach (Models.Resultado current in loadResults.resultado)
                {
                    // Green only for the exact text "acierto"; any other text paints red. A null
                    // partido1 throws, leaving whatever an earlier row painted.
                    if (current.partido1.Equals("acierto"))
                    {
                        this.ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        this.ivC1.BackgroundColor = Color.Red;
                    }
                    if (current.partido2.Equals("acierto"))
                    {
                        this.ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        this.ivC2.BackgroundColor = Color.Red;
                    }
                    if (current.partido3.Equals("acierto"))
                    {
                        this.ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        this.ivC3.BackgroundColor = Color.Red;
                    }
                    if (current.partido4.Equals("acierto"))
                    {
                        this.ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        this.ivC4.BackgroundColor = Color.Red;
                    }
                    if (current.partido5.Equals("acierto"))
                    {
                        this.ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        this.ivC5.BackgroundColor = Color.Red;
                    }
                    if (current.partido6.Equals("acierto"))
                    {
                        this.ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        this.ivC6.BackgroundColor = Color.Red;
                    }
                    if (current.partido7.Equals("acierto"))
                    {
                        this.ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        this.ivC7.BackgroundColor = Color.Red;
                    }
                    if (current.partido8.Equals("acierto"))
                    {
                        this.ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        this.ivC8.BackgroundColor = Color.Red;
                    }
                    // string.Concat treats a null element as empty, so a missing field prints
                    // nothing after its caption. With acierto "6", noacierto "2" and puntos "18",
                    // the text is "Resultado ", then " Aciertos: 6", " Fallos: 2" and " Puntos:
                    // 18" on new lines.
                    this.lbResult.Text = string.Concat(new string[]
					{
						"Resultado \n Aciertos: ",
						current.acierto,
						"\n Fallos: ",
						current.noacierto,
						"\n Puntos: ",
						current.puntos
					});
                }
            }
            catch
            {
                // This catch alerts on every platform, unlike the save methods, which check for
                // Android or iOS.
                DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Restores the user's saved jornada 6 picks through the loadPools marker on
        /// clientLoadPoolsExist. It sets selectionPn, the blLPn/blEPn/blVPn flags and the tick
        /// images for slots 1–8, so a later jornada6_0 call sends them back. Being async void, it
        /// finishes after its caller has moved on.
        /// </summary>
        private async void jornada6_1()
        {
            try
            {
                // The same URI as every other request here; only the marker field tells the bodies
                // apart.
                Uri requestUri = new Uri(Settings.PUBLIC);
                FormUrlEncodedContent content = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
					new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
					new KeyValuePair<string, string>("idJornada", "6"),
					new KeyValuePair<string, string>("room", this.room.ToString()),
					new KeyValuePair<string, string>("idUsuario_crear", this.idUsuario_crear.ToString()),
					new KeyValuePair<string, string>("loadPools", "loadPools")
				});
                // Uses the shared clientLoadPoolsExist field, so repeated loads reuse one client.
                HttpResponseMessage result = await this.clientLoadPoolsExist.PostAsync(requestUri, content);
                // A body that parses to null, or a null quiniela list, throws in the loop and is
                // caught below.
                Models.LoadPools loadPools = JsonConvert.DeserializeObject<Models.LoadPools>(result.Content.ReadAsStringAsync().Result);
                // Rows are routed by idPartido: 61 fills slot 1 through 68 fills slot 8, and rows
                // for any other id are skipped.
                foreach (Models.Quiniela current in loadPools.quiniela)
                {
                    // The valor checks only set; they never clear the other two flags or images.
                    // Two rows for match 61 reading "visitante" and then "local" leave blVP1 and
                    // blLP1 both true and both images ticked, with selectionP1 ending as "local".
                    if (current.idPartido == 61)
                    {
                        // The comparison is exact and case-sensitive; an unknown valor such as
                        // "Local" leaves slot 1 as it was.
                        if (current.valor == "local")
                        {
                            this.blLP1 = true;
                            this.localP1.Source = "Checked.png";
                            this.selectionP1 = "local";
                        }
                        if (current.valor == "empate")
                        {
                            this.blEP1 = true;
                            this.empateP1.Source = "Checked.png";
                            this.selectionP1 = "empate";
                        }
                        if (current.valor == "visitante")
                        {
                            this.blVP1 = true;
                            this.visitanteP1.Source = "Checked.png";
                            this.selectionP1 = "visitante";
                        }
                    }
                    if (current.idPartido == 62)
                    {
                        if (current.valor == "local")
                        {
                            this.blLP2 = true;
                            this.localP2.Source = "Checked.png";
                            this.selectionP2 = "local";
                        }
                        if (current.valor == "empate")
                        {
                            this.blEP2 = true;
                            this.empateP2.Source = "Checked.png";
                            this.selectionP2 = "empate";
                        }
                        if (current.valor == "visitante")
                        {
                            this.blVP2 = true;
                            this.visitanteP2.Source = "Checked.png";
                            this.selectionP2 = "visitante";
                        }
                    }
                    // Example: a row with idPartido 63 and valor "visitante" sets blVP3, ticks
                    // visitanteP3 and makes selectionP3 "visitante".
                    if (current.idPartido == 63)
                    {
                        if (current.valor == "local")
                        {
                            this.blLP3 = true;
                            this.localP3.Source = "Checked.png";
                            this.selectionP3 = "local";
                        }
                        if (current.valor == "empate")
                        {
                            this.blEP3 = true;
                            this.empateP3.Source = "Checked.png";
                            this.selectionP3 = "empate";
                        }
                        if (current.valor == "visitante")
                        {
                            this.blVP3 = true;
                            this.visitanteP3.Source = "Checked.png";
                            this.selectionP3 = "visitante";
                        }
                    }
                    if (current.idPartido == 64)
                    {
                        if (current.valor == "local")
                        {
                            this.blLP4 = true;
                            this.localP4.Source = "Checked.png";
                            this.selectionP4 = "local";
                        }
                        if (current.valor == "empate")
                        {
                            this.blEP4 = true;
                            this.empateP4.Source = "Checked.png";
                            this.selectionP4 = "empate";
                        }
                        if (current.valor == "visitante")
                        {
                            this.blVP4 = true;
                            this.visitanteP4.Source = "Checked.png";
                            this.selectionP4 = "visitante";
                        }
                    }
                    if (current.idPartido == 65)
                    {
                        if (current.valor == "local")
                        {
                            this.blLP5 = true;
                            this.localP5.Source = "Checked.png";
                            this.selectionP5 = "local";
                        }
                        if (current.valor == "empate")
                        {
                            this.blEP5 = true;
                            this.empateP5.Source = "Checked.png";
                            this.selectionP5 = "empate";
                        }
                        if (current.valor == "visitante")
                        {
                            this.blVP5 = true;
                            this.visitanteP5.Source = "Checked.png";
                            this.selectionP5 = "visitante";
                        }
                    }
                    if (current.idPartido == 66)
                    {
                        if (current.valor == "local")
                        {
                            this.blLP6 = true;
                            this.localP6.Source = "Checked.png";
                            this.selectionP6 = "local";
                        }
                        if (current.valor == "empate")
                        {
                            this.blEP6 = true;
                            this.empateP6.Source = "Checked.png";
                            this.selectionP6 = "empate";
                        }
                        if (current.valor == "visitante")
                        {
                            this.blVP6 = true;
                            this.visitanteP6.Source = "Checked.png";
                            this.selectionP6 = "visitante";
                        }
                    }
                    if (current.idPartido == 67)
                    {
                        if (current.valor == "local")
                        {
                            this.blLP7 = true;
                            this.localP7.Source = "Checked.png";
                            this.selectionP7 = "local";
                        }
                        if (current.valor == "empate")
                        {
                            this.blEP7 = true;
                            this.empateP7.Source = "Checked.png";
                            this.selectionP7 = "empate";
                        }
                        if (current.valor == "visitante")
                        {
                            this.blVP7 = true;
                            this.visitanteP7.Source = "Checked.png";
                            this.selectionP7 = "visitante";
                        }
                    }
                    // Match 68 fills slot 8, the last slot the save methods send.
                    if (current.idPartido == 68)
                    {
                        if (current.valor == "local")
                        {
                            this.blLP8 = true;
                            this.localP8.Source = "Checked.png";
                            this.selectionP8 = "local";
                        }
                        if (current.valor == "empate")
                        {
                            this.blEP8 = true;
                            this.empateP8.Source = "Checked.png";
                            this.selectionP8 = "empate";
                        }
                        if (current.valor == "visitante")
                        {
                            this.blVP8 = true;
                            this.visitanteP8.Source = "Checked.png";
                            this.selectionP8 = "visitante";
                        }
                    }
                }
            }
            catch
            {
                // A failure part-way through the loop keeps the slots already restored and shows
                // the alert only on Android or iOS.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<Controllers.IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<Controllers.IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }
    }
}
