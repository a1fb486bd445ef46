/*
 * Saves, loads and updates one user's picks for round 14 of an individual pool, following the same
 * three steps as the round 13 methods but with match ids 141 to 148. Saving and updating first ask
 * INDIVIDUAL_CARGAR_PARTIDOS for the round's matches to fill the eight idPartidoP fields, then
 * post those ids with the eight selectionP picks to INDIVIDUAL_QUINIELA. Loading asks the same
 * address for the user's stored picks and writes them into the selectionP fields, bl flags and
 * check images, which the other two then send. Each method nests two try blocks: the inner one
 * shows the error alert, so the outer one is reached only if that handling itself throws.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using belvivex.Models;
using belvivex.Controllers;
using System.Net.Http;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Plugin.Share;
using FFImageLoading.Transformations;

namespace belvivex.Views
{
    public partial class PoolsIndividual : ContentPage
    {
        /// <summary>
        /// Creates round 14's picks on the server. The match-id fields are filled before the save
        /// form is built, because the form reads them, so the two requests run in order. The
        /// returned Task completes after the save reply has been checked, whether or not the save
        /// succeeded.
        /// </summary>
        private async Task jornada14_0()
        {
            try
            {
                // The inner catch takes every exception from the requests and parsing. The outer
                // catch only sees a failure raised while the inner handler shows its alert.
                try
                {
                    // The match-list request sends only the round number and the cargarPartidos
                    // flag; no user id goes with it.
                    Uri url = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                    var parameters = new FormUrlEncodedContent(new[]{
                        new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "14"),
                        new System.Collections.Generic.KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
                    });

                    // clientPools is a shared class field, unlike the per-call client used for
                    // saving.
                    var response = await clientPools.PostAsync(url, parameters);
                    // The response was awaited, so .Result only waits for the body. pools is
                    // overwritten, replacing text left by any earlier request from any round's
                    // method.
                    pools = response.Content.ReadAsStringAsync().Result;
                    // A body of JSON null gives a null object, and reading partidos then throws
                    // into the inner catch; a body that is not JSON throws from the parser.
                    var quiniela = JsonConvert.DeserializeObject<LoadMatches>(pools);
                    // Slot n takes match 140 + n: match 141 fills idPartidoP1 and 146 fills
                    // idPartidoP6. Ids outside 141–148 are skipped. A slot whose match is missing
                    // from the reply keeps its previous text; because all rounds share these
                    // fields, that text may be an id set by another round's method.
                    foreach (Partido p in quiniela.partidos)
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


                                        

                    // A new HttpClient is created for each save instead of reusing clientPools.
                    var clientPoolsSave = new HttpClient();
                    Uri urlPoolsSave = new Uri(Settings.INDIVIDUAL_QUINIELA);
                    // Form order: user id, eight pairs of match id and pick, then existe=1, the
                    // round, numero and the guardar flag that marks a create request. The update
                    // method sends the same pairs with actualizar and without existe. selectionP
                    // values are not checked, so a slot the user never picked is sent with
                    // whatever that field holds.
                    var parametersPoolsSave = new FormUrlEncodedContent(new[]{
                        new System.Collections.Generic.KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP1", idPartidoP1),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP1", selectionP1),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP2", idPartidoP2),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP2", selectionP2),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP3", idPartidoP3),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP3", selectionP3),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP4", idPartidoP4),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP4", selectionP4),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP5", idPartidoP5),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP5", selectionP5),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP6", idPartidoP6),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP6", selectionP6),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP7", idPartidoP7),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP7", selectionP7),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP8", idPartidoP8),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP8", selectionP8),
                        new System.Collections.Generic.KeyValuePair<string, string>("existe", "1"),
                        new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "14"),
                        new System.Collections.Generic.KeyValuePair<string, string>("numero", numero.ToString()),
                        new System.Collections.Generic.KeyValuePair<string, string>("guardar", "guardar"),
                    });

                    // Runs only after the match ids above are assigned.
                    var responsePoolsSave = await clientPoolsSave.PostAsync(urlPoolsSave, parametersPoolsSave);
                    // The server's plain-text reply goes into poolsSave and is the only signal of
                    // success.
                    poolsSave = responsePoolsSave.Content.ReadAsStringAsync().Result;
                    // Only the exact reply "1" counts as success; "1 " or "ok" takes the error
                    // path. Nothing is retried and no field is rolled back.
                    if(!poolsSave.Equals("1")){
                        // The Android and iOS branches show the same alert; other platforms show
                        // nothing for a refused save.
                        if(Device.OS == TargetPlatform.Android){
                            DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                        }
                        if (Device.OS == TargetPlatform.iOS){
                            DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                        }
                    }
                }
                catch
                {
                    // Catches any failure of the two requests and the parsing. The exception is
                    // dropped and the method completes normally, so an awaiting caller cannot tell
                    // success from failure.
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }


            }
            catch (Exception ex)
            {
                // Reached only if showing the alert in the inner catch throws; it tries the same
                // alert once more, and if that throws too, the exception is carried by the
                // returned Task.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Loads the user's stored round 14 picks into the page. As an async void method it returns
        /// to its caller at the first await, so nothing can wait for the picks to arrive. Code that
        /// reads the selectionP fields right after calling it sees them as they were before the
        /// load.
        /// </summary>
        private async void jornada14_1()
        {
            try{
                // The inner catch shows the alert. The outer catch is empty, so an exception
                // raised while showing that alert is discarded silently.
                try
                {
                    Uri url = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                    // Sends the user id and numero with the cargar flag so the reply holds this
                    // user's stored picks for round 14.
                    var parameters = new FormUrlEncodedContent(new[]{
                        new System.Collections.Generic.KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "14"),
                        new System.Collections.Generic.KeyValuePair<string, string>("numero", numero.ToString()),
                        new System.Collections.Generic.KeyValuePair<string, string>("cargar", "cargar"),
                    });

                    // Uses clientPoolsLoad, distinct from the clientPools used for the match list.
                    var response = await clientPoolsLoad.PostAsync(url, parameters);
                    pools = response.Content.ReadAsStringAsync().Result;
                    // LoadPools carries a quiniela list; each entry pairs a match id with the
                    // stored pick text in valor.
                    var quiniela = JsonConvert.DeserializeObject<LoadPools>(pools);
                    // Routes each pick to slot n = idPartido − 140, so match 144 goes to slot 4.
                    // valor must be exactly "local", "empate" or "visitante"; any other value
                    // leaves the slot unchanged. Flags, images and selectionP values are only set
                    // here, never cleared.
                    foreach (Quiniela p in quiniela.quiniela)
                    {
                        if (p.idPartido == 141)
                        {
                            if (p.valor == "local") 
                            {
                                // The three assignments move together for one choice: the bl flag,
                                // the Checked.png image, and the selectionP text that the save and
                                // update forms send, so the page and the next update agree.
                                blLP1 = true;
                                localP1.Source = "Checked.png";
                                selectionP1 = "local";
                            }
                            if (p.valor == "empate")
                            {
                                blEP1 = true;
                                empateP1.Source = "Checked.png";
                                selectionP1 = "empate";
                            }
                            if (p.valor == "visitante")
                            {
                                blVP1 = true;
                                visitanteP1.Source = "Checked.png";
                                selectionP1 = "visitante";
                            }
                        }
                        if (p.idPartido == 142)
                        {
                            if (p.valor == "local")
                            {
                                blLP2 = true;
                                localP2.Source = "Checked.png";
                                selectionP2 = "local";
                            }
                            if (p.valor == "empate")
                            {
                                blEP2 = true;
                                empateP2.Source = "Checked.png";
                                selectionP2 = "empate";
                            }
                            if (p.valor == "visitante")
                            {
                                blVP2 = true;
                                visitanteP2.Source = "Checked.png";
                                selectionP2 = "visitante";
                            }
                        }
                        if (p.idPartido == 143)
                        {
                            if (p.valor == "local") 
                            {
                                blLP3 = true;
                                localP3.Source = "Checked.png";
                                selectionP3 = "local";
                            }
                            if (p.valor == "empate") 
                            {
                                blEP3 = true;
                                empateP3.Source = "Checked.png";
                                selectionP3 = "empate";
                            }
                            if (p.valor == "visitante") 
                            {
                                blVP3 = true;
                                visitanteP3.Source = "Checked.png";
                                selectionP3 = "visitante";
                            }
                        }
                        if (p.idPartido == 144)
                        {
                            if (p.valor == "local") 
                            {
                                blLP4 = true;
                                localP4.Source = "Checked.png";
                                selectionP4 = "local";
                            }
                            if (p.valor == "empate")
                            {
                                blEP4 = true;
                                empateP4.Source = "Checked.png";
                                selectionP4 = "empate";
                            }
                            if (p.valor == "visitante")
                            {
                                blVP4 = true;
                                visitanteP4.Source = "Checked.png";
                                selectionP4 = "visitante";
                            }
                        }
                        if (p.idPartido == 145)
                        {
                            
                            if (p.valor == "local") 
                            {
                                blLP5 = true;
                                localP5.Source = "Checked.png";
                                selectionP5 = "local";
                            }
                            if (p.valor == "empate") 
                            {
                                blEP5 = true;
                                empateP5.Source = "Checked.png";
                                selectionP5 = "empate";
                            }
                            if (p.valor == "visitante") 
                            {
                                blVP5 = true;
                                visitanteP5.Source = "Checked.png";
                                selectionP5 = "visitante";
                            }
                        }
                        if (p.idPartido == 146)
                        {
                            if (p.valor == "local") 
                            {
                                blLP6 = true;
                                localP6.Source = "Checked.png";
                                selectionP6 = "local";
                            }
                            if (p.valor == "empate") 
                            {
                                blEP6 = true;
                                empateP6.Source = "Checked.png";
                                selectionP6 = "empate";
                            }
                            if (p.valor == "visitante") 
                            {
                                blVP6 = true;
                                visitanteP6.Source = "Checked.png";
                                selectionP6 = "visitante";
                            }
                        }
                        if (p.idPartido == 147)
                        {
                            
                            if (p.valor == "local") 
                            {
                                blLP7 = true;
                                localP7.Source = "Checked.png";
                                selectionP7 = "local";
                            }
                            if (p.valor == "empate") 
                            {
                                blEP7 = true;
                                empateP7.Source = "Checked.png";
                                selectionP7 = "empate";
                            }
                            if (p.valor == "visitante") 
                            {
                                blVP7 = true;
                                visitanteP7.Source = "Checked.png";
                                selectionP7 = "visitante";
                            }
                        }
                        // Match 148 is the last slot. If the reply has no entry for a match, that
                        // slot's flags, image and selection keep their prior state.
                        if (p.idPartido == 148)
                        {
                            if (p.valor == "local") 
                            {
                                blLP8 = true;
                                localP8.Source = "Checked.png";
                                selectionP8 = "local";
                            }
                            if (p.valor == "empate") 
                            {
                                blEP8 = true;
                                empateP8.Source = "Checked.png";
                                selectionP8 = "empate";
                            }
                            if (p.valor == "visitante") 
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
                    // If parsing fails partway through the list, slots handled before the failure
                    // stay marked; the user sees only the generic alert.
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Updates round 14's picks. It refreshes the eight match ids exactly as jornada14_0 does,
        /// then posts the current selections with the actualizar flag and without existe. The
        /// returned Task completes after the reply check.
        /// </summary>
        private async Task jornada14_1_update()
        {
            try
            {
                try
                {
                    Uri url = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                    var parameters = new FormUrlEncodedContent(new[]{
                        new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "14"),
                        new System.Collections.Generic.KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),
                    });

                    // The match list is requested again on every update, even if the ids were
                    // already filled.
                    var response = await clientPools.PostAsync(url, parameters);
                    pools = response.Content.ReadAsStringAsync().Result;
                    var quiniela = JsonConvert.DeserializeObject<LoadMatches>(pools);
                    // Same 140 + n slot rule as jornada14_0; on repeated calls the same text is
                    // written again, and absent matches keep their old values.
                    foreach (Partido p in quiniela.partidos)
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




                    // Another fresh HttpClient, used for this single post.
                    var clientPoolsSave = new HttpClient();
                    Uri urlPoolsSave = new Uri(Settings.INDIVIDUAL_QUINIELA);
                    // Differs from the create form only in lacking existe=1 and carrying
                    // actualizar in place of guardar; numero is sent through ToString.
                    var parametersPoolsSave = new FormUrlEncodedContent(new[]{
                        new System.Collections.Generic.KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP1", idPartidoP1),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP1", selectionP1),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP2", idPartidoP2),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP2", selectionP2),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP3", idPartidoP3),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP3", selectionP3),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP4", idPartidoP4),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP4", selectionP4),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP5", idPartidoP5),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP5", selectionP5),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP6", idPartidoP6),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP6", selectionP6),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP7", idPartidoP7),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP7", selectionP7),
                        new System.Collections.Generic.KeyValuePair<string, string>("idPartidoP8", idPartidoP8),
                        new System.Collections.Generic.KeyValuePair<string, string>("selectionP8", selectionP8),
                        new System.Collections.Generic.KeyValuePair<string, string>("idJornada", "14"),
                        new System.Collections.Generic.KeyValuePair<string, string>("numero", numero.ToString()),
                        new System.Collections.Generic.KeyValuePair<string, string>("actualizar", "actualizar"),
                    });

                    // Sent only after the match ids are refreshed, so the form uses the ids from
                    // this call's match list.
                    var responsePoolsSave = await clientPoolsSave.PostAsync(urlPoolsSave, parametersPoolsSave);
                    poolsSave = responsePoolsSave.Content.ReadAsStringAsync().Result;
                    // Success again requires the exact reply "1"; any other text shows the alert
                    // on Android or iOS only.
                    if(!poolsSave.Equals("1")){
                        if(Device.OS == TargetPlatform.Android){
                            DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                        }
                        if (Device.OS == TargetPlatform.iOS){
                            DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                        }
                    }
                }
                catch
                {
                    // Any failure in the two requests or parsing ends here with the generic alert,
                    // and the method then completes normally.
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }


            }
            catch (Exception ex)
            {
                // Reached only if the inner handler throws; it tries the same alert again, and a
                // second failure leaves the method through its Task.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
