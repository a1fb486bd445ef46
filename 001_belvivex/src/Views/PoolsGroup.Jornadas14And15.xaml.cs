/*
 * Sends, reloads and scores a user's picks for eight matches, all as form posts to the single
 * Settings.GROUP address. A form key whose value is its own name (saveGroupPools,
 * saveUpdateGroupPools, loadPools, loadResult) tells the server which action to run. The page's
 * fields link the methods: the load method fills selectionP1–P8 and the bl flags from saved picks,
 * and the save methods send those same selectionP fields along with match ids taken from
 * loadMatches.partidos into idPartidoP1–P8. When a load runs before a save, the save resends what
 * was loaded. Slot n always pairs idPartidoPn with selectionPn. The load and jornada15_0
 * use idJornada 15 and ids 151–158, while jornada14_1_update and jornada14_1_loadResult use 14 and ids
 * 141–148. Failures show one fixed toast.
 */
using Acr.UserDialogs;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {
        
        /// <summary>
        /// Saves the picks sent with idJornada 15: match ids 151–158 fill slots P1–P8, and the form
        /// carries the saveGroupPools key. It reads selectionP1–P8 as they stand, so whatever
        /// jornada15_1 or the option taps left there is what gets sent. The catch below is the
        /// only handling of its exceptions; the server's reply is left in poolsSave.
        /// </summary>
        async Task jornada15_0()
        {
            try{
                // Each wanted id goes into its slot by exact match, so the slot follows the id and
                // not the list order: a list holding 153 before 151 still puts 151 in idPartidoP1.
                // A slot whose id is absent keeps the value it held before, and a duplicate id
                // writes the same text twice.
                foreach (Partido p in loadMatches.partidos){
                    if(p.idPartido == 151){
                        idPartidoP1 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 152){
                        idPartidoP2 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 153){
                        idPartidoP3 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 154){
                        idPartidoP4 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 155){
                        idPartidoP5 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 156){
                        idPartidoP6 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 157){
                        idPartidoP7 = p.idPartido.ToString();
                    }
                    if(p.idPartido == 158){
                        idPartidoP8 = p.idPartido.ToString();
                    }
                }
                // A new client is created for every call. If Settings.GROUP is malformed, the Uri
                // constructor throws into the catch.
                HttpClient clientSavePools = new HttpClient();
                Uri uriSavePools = new Uri(Settings.GROUP);
                // Each idPartidoPn is paired with selectionPn so the server can match a pick to
                // its game. A null email, room or idUsuario_crear makes ToString throw here, which
                // also ends in the toast.
                HttpContent content = new FormUrlEncodedContent(new[]{
                    new KeyValuePair<string, string>("email", email.ToString()),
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
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools")
                });
                // A non-success HTTP status does not throw here, so only the body text decides
                // success below.
                HttpResponseMessage httpResponseSavePooolsTwo = await clientSavePools.PostAsync(uriSavePools, content);
                string responseSavePoolsTwo = httpResponseSavePooolsTwo.Content.ReadAsStringAsync().Result;
                httpResponseSavePooolsTwo.Dispose();
                clientSavePools.Dispose();
                // Only the exact body "1" counts as saved. Any other text, including an empty body
                // or "1" followed by whitespace, shows the toast.
                poolsSave = responseSavePoolsTwo;
                if(!responseSavePoolsTwo.Equals("1")){
                    // The toast goes through the IMessage service resolved by DependencyService.
                    // Only iOS and Android are checked, so on any other platform a failure shows
                    // nothing. Both branches show the same text.
                    if(Device.OS == TargetPlatform.iOS){
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if(Device.OS == TargetPlatform.Android){
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }catch{
                // Network errors, a null loadMatches or partidos list, and failures while building
                // the form all land here and get the same toast as a rejected save.
                if(Device.OS == TargetPlatform.iOS){
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if(Device.OS == TargetPlatform.Android){
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }
        /// <summary>
        /// Follows the same flow as jornada15_0 but for ids 141–148, idJornada 14 and the
        /// saveUpdateGroupPools key. The two methods differ only in those values, so the form shape
        /// is defined in two places.
        /// </summary>
        async Task jornada14_1_update()
        {
            try
            {
                // The idPartidoP fields are shared with jornada15_0, so a slot whose id
                // is missing from the list still holds whatever id that method last wrote.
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
                // A new client is created per call, as in the other save method.
                HttpClient clientSavePools = new HttpClient();
                Uri uriSavePools = new Uri(Settings.GROUP);
                HttpContent content = new FormUrlEncodedContent(new[]{
                    new KeyValuePair<string, string>("email", email.ToString()),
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
                    new KeyValuePair<string, string>("idJornada", "14"),
                    new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools")
                });
                // Posts the form. As above, an HTTP error status does not throw, so only the body
                // text decides whether the toast appears.
                HttpResponseMessage httpResponseSavePoools = await clientSavePools.PostAsync(uriSavePools, content);
                string responseSavePools = httpResponseSavePoools.Content.ReadAsStringAsync().Result;
                httpResponseSavePoools.Dispose();
                clientSavePools.Dispose();
                // Success means exactly "1"; anything else shows the toast.
                poolsSave = responseSavePools;
                if (!responseSavePools.Equals("1"))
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
                // Any exception from the loop, the form building or the request ends here with the
                // same toast.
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
        /// Reloads the user's saved picks for idJornada 15 and shows each one on the page: it sets
        /// the option's bl flag, swaps its image to Checked.png and stores the choice in
        /// selectionPn, so a later jornada15_0 resends it unchanged. It only turns options
        /// on. The flags and images of the other two options for a match are left as they were.
        /// </summary>
        async void jornada15_1()
        {
            try
            {
                Uri uriLoadPoolsExist = new Uri(Settings.GROUP);
                HttpContent content = new FormUrlEncodedContent(new[]{
                        new KeyValuePair<string, string>("email", email.ToString()),
                        new KeyValuePair<string, string>("idJornada", "15"),
                        new KeyValuePair<string, string>("room", room.ToString()),
                        new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                        new KeyValuePair<string, string>("loadPools", "loadPools")
                    });
                // Uses the client held in clientLoadPoolsExist rather than creating a new one. If
                // that field is null, the call throws into the catch.
                HttpResponseMessage httpResponseLoadPoolsExist = await clientLoadPoolsExist.PostAsync(uriLoadPoolsExist, content);
                string responseLoadPoolsExist = httpResponseLoadPoolsExist.Content.ReadAsStringAsync().Result;
                // The body must deserialize to LoadPools with a quiniela list. A body that does
                // not deserialize throws and shows the toast. Each Quiniela row carries one match
                // id and one pick.
                foreach (Quiniela q in JsonConvert.DeserializeObject<LoadPools>(responseLoadPoolsExist).quiniela)
                {
                    // Ids 151–158 map to slots 1–8, the same pairing jornada15_0 uses
                    // when sending. A row with any other id is skipped.
                    if (q.idPartido == 151)
                    {
                        // valor is compared exactly against local, empate and visitante, and any
                        // other text leaves the slot unchanged. Example: a row with idPartido 151
                        // and valor "empate" sets blEP1, checks empateP1 and makes selectionP1
                        // "empate".
                        if (q.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            // selectionP1 is the value the save methods post as selectionP1, which
                            // closes the loop from load to save.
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
                    if (q.idPartido == 152)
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
                    if (q.idPartido == 153)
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
                    if (q.idPartido == 154)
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
                    if (q.idPartido == 155)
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
                    if (q.idPartido == 156)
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
                    if (q.idPartido == 157)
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
                    // If the list holds two rows for one match, the later row's pick overwrites
                    // selectionPn, while the images and flags set by the earlier row stay on.
                    if (q.idPartido == 158)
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
                // A failure in the request, the parse or the loop lands here. Picks already
                // applied before the failure stay shown.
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
        /// Shows the scored outcome for idJornada 14. It hides the picking area slPools and shows
        /// btnDetail, then colors ivC1–ivC8 green for a hit and red otherwise, and writes the
        /// totals into lbResult. Like the other methods, a failure shows the toast.
        /// </summary>
        async void jornada14_1_loadResult()
        {
            try{
                // These two switches happen before the request, so a failed load still leaves the
                // page in result view with the tiles and label unchanged.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                Uri uriLoadResult = new Uri(Settings.GROUP);
                // Sends the same identity fields as the pick requests, and the loadResult key
                // selects scoring.
                HttpContent content = new FormUrlEncodedContent(new[]{
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "14"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult", "loadResult")
                });
                // Reuses the client in clientLoadResult. A null field or a network error is caught
                // below and shows the toast.
                HttpResponseMessage httpResponseLoadResult = await clientLoadResult.PostAsync(uriLoadResult, content);
                string responseLoadResult = httpResponseLoadResult.Content.ReadAsStringAsync().Result;
                // Each Resultado holds partido1–partido8 plus the counts. With several rows, the
                // last one decides every color and the label.
                foreach (Resultado r in JsonConvert.DeserializeObject<LoadResults>(responseLoadResult).resultado)
                {
                    // Only the exact text "acierto" turns green; anything else, such as an empty
                    // or pending value, turns red. A null partidoN throws on Equals and stops the
                    // remaining updates.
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
                    // Values are joined as received, without formatting. Example: acierto 5,
                    // noacierto 3 and puntos 5 give "Resultado" followed by lines " Aciertos: 5",
                    // " Fallos: 3" and " Puntos: 5", each starting with a space after the line
                    // break.
                    lbResult.Text = "Resultado \n Aciertos: " + r.acierto + "\n Fallos: " + r.noacierto + "\n Puntos: " + r.puntos;
                }
            }catch{
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
            
        }
    }
}
