/*
 * Saves the user's picks for rounds 7, 8 and 9, with one private method per round. Each method
 * first posts the round number to the match-list endpoint and deserializes the reply into
 * LoadMatches. It copies eight expected match ids from partidos into the page's idPartidoP1..P8
 * fields, then posts them with the selectionP1..P8 fields and the user id to the save endpoint. A
 * save reply of exactly "1" shows a success toast and pops the modal page. Any other reply or any
 * exception shows an error toast, and every exit resets the page's click field to 0.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Net.Http;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using belvivex.Models;

using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class FirstTimePools : ContentPage
    {
        /// <summary>
        /// Round 7: match ids 71 to 78 fill slots P1 to P8. It has no access modifier, so it is
        /// private to the page. Being async void, it cannot be awaited by whatever starts it.
        /// </summary>
        async void jornada7()
        {
            // A single try covers URI parsing, both requests, JSON parsing and navigation, so any
            // of them failing leads to the generic toast in the catch.
            try {
                // The Uri constructor throws if the setting is not an absolute URI, which skips
                // both requests.
                System.Uri Uri1 = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // The form body is built from a KeyValuePair array instead of a dictionary, so a
                // repeated key would be sent twice rather than throwing.
                var Fc = new FormUrlEncodedContent(new[]{

                    new KeyValuePair<string, string>("idJornada", "7"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),

                });
                // The match list travels over the page's shared clientPools. The status code is
                // not checked before the body is read.
                HttpResponseMessage response1 = await clientPools.PostAsync(Uri1, Fc);
                // The reply text is stored in the pools field, replacing whatever an earlier round
                // left there.
                pools = response1.Content.ReadAsStringAsync().Result;
                // A body that is the JSON literal null gives a null rootPool, and the loop below
                // then throws into the catch. Malformed JSON throws right here.
                var rootPool = JsonConvert.DeserializeObject<LoadMatches>(pools);

                // Every item is tested against all eight ids, so the reply's order is irrelevant.
                // An item matching none of them is skipped.
                foreach(var h in rootPool.partidos){
                    // Slot rule: id 70+k goes to slot Pk. For example, id 74 sets idPartidoP4 to
                    // "74". A slot whose id is absent from the reply keeps its previous value,
                    // which another round's method may have written.
                    if (h.idPartido == 71){
                        idPartidoP1 = h.idPartido.ToString();
                    }
                    if(h.idPartido == 72){
                        idPartidoP2 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 73){
                        idPartidoP3 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 74){
                        idPartidoP4 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 75){
                        idPartidoP5 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 76){
                        idPartidoP6 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 77){
                        idPartidoP7 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 78){
                        idPartidoP8 = h.idPartido.ToString();

                    }
                }

                // The save endpoint setting must also be an absolute URI.
                var Uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // Pair k couples idPartidoPk with selectionPk, so each pick must sit in the slot
                // of its match. The selection values go out as-is, and existe, idJornada, numero
                // and guardar are fixed for this round.
                var post = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("existe", "1"),
                    new KeyValuePair<string, string>("idJornada", "7"),
                    new KeyValuePair<string, string>("numero", "0"),
                    new KeyValuePair<string, string>("guardar", "guardar"),

                });
                // The save uses a newly created HttpClient rather than clientPools.
                HttpClient client2 = new HttpClient ();

                // This must follow the match loop; otherwise it would post ids left from an
                // earlier call.
                HttpResponseMessage Response = await client2.PostAsync (Uri2, post);


                // .Result blocks until the body string is read. The IMessage namespace is written
                // out in full below because this file does not import belvivex.Controllers.
                var CheckResponse = Response.Content.ReadAsStringAsync().Result;
                // Calling ToString on a string returns that same string, so poolsSave gets the raw
                // body.
                poolsSave = CheckResponse.ToString();
                // Only the exact ordinal text "1" counts as saved. Whitespace, a newline or any
                // other text leads to the error branch, whatever the HTTP status.
                if(poolsSave.Equals("1")){

                    // iOS and Android get the same toast; other platforms see none in this branch.
                    if(Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Ha guardado correctamente");
                    }
                    if(Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Ha guardado correctamente");
                    }

                    // The modal page is popped only after a confirmed save. If the pop throws, the
                    // catch adds the generic toast after the success toast.
                    await Navigation.PopModalAsync ();
                    // click is reset only after the page has been popped.
                    click = 0;
                }else{
                    // On a rejected save the page stays open for another attempt, and the toast
                    // follows the same platform rule.
                    if(Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    if(Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    click = 0;
                }
            }
            catch {
                // This toast ignores the platform, and the exception is discarded without being
                // recorded.
                DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                click = 0;
            }
        }

        /// <summary>
        /// Round 8 uses the same flow with idJornada "8" in both requests and match ids 81 to 88.
        /// </summary>
        async void jornada8()
        {
            try {
                System.Uri Uri1 = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var Fc = new FormUrlEncodedContent(new[]{

                    new KeyValuePair<string, string>("idJornada", "8"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),

                });
                HttpResponseMessage response1 = await clientPools.PostAsync(Uri1, Fc);
                pools = response1.Content.ReadAsStringAsync().Result;
                // A null or malformed reply fails here or in the loop below and ends in the catch.
                var rootPool = JsonConvert.DeserializeObject<LoadMatches>(pools);

                // Items are matched by id, not by position in the list.
                foreach(var h in rootPool.partidos){
                    // Slot rule: id 80+k goes to slot Pk. For example, id 88 sets idPartidoP8 to
                    // "88". Missing ids leave their slots unchanged.
                    if (h.idPartido == 81){
                        idPartidoP1 = h.idPartido.ToString();
                    }
                    if(h.idPartido == 82){
                        idPartidoP2 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 83){
                        idPartidoP3 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 84){
                        idPartidoP4 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 85){
                        idPartidoP5 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 86){
                        idPartidoP6 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 87){
                        idPartidoP7 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 88){
                        idPartidoP8 = h.idPartido.ToString();

                    }
                }

                // The round 8 save goes to the same endpoint as the other rounds.
                var Uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // The field order and the fixed values match round 7; only idJornada is "8".
                var post = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("existe", "1"),
                    new KeyValuePair<string, string>("idJornada", "8"),
                    new KeyValuePair<string, string>("numero", "0"),
                    new KeyValuePair<string, string>("guardar", "guardar"),

                });
                HttpClient client2 = new HttpClient ();

                // This request is sent on a fresh client, after all slots have been filled.
                HttpResponseMessage Response = await client2.PostAsync (Uri2, post);


                var CheckResponse = Response.Content.ReadAsStringAsync().Result;
                poolsSave = CheckResponse.ToString();
                // The same exact test on "1" decides success.
                if(poolsSave.Equals("1")){

                    if(Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Ha guardado correctamente");
                    }
                    if(Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Ha guardado correctamente");
                    }

                    // The page closes only on success, and click is cleared afterwards.
                    await Navigation.PopModalAsync ();
                    click = 0;
                }else{
                    if(Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    if(Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    click = 0;
                }
            }
            catch {
                // This is the catch-all for round 8, shown on every platform.
                DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                click = 0;
            }
        }

        /// <summary>
        /// Round 9 uses idJornada "9" and maps match ids 91 to 98.
        /// </summary>
        async void jornada9()
        {
            try {
                System.Uri Uri1 = new Uri (Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var Fc = new FormUrlEncodedContent(new[]{

                    new KeyValuePair<string, string>("idJornada", "9"),
                    new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos"),

                });
                HttpResponseMessage response1 = await clientPools.PostAsync(Uri1, Fc);
                pools = response1.Content.ReadAsStringAsync().Result;
                // A body that is the JSON literal null leaves rootPool null and throws in the
                // loop; malformed JSON throws right here.
                var rootPool = JsonConvert.DeserializeObject<LoadMatches>(pools);

                // Order in partidos does not matter, and ids outside 91–98 are ignored.
                foreach(var h in rootPool.partidos){
                    // Slot rule: id 90+k goes to slot Pk. For example, id 93 sets idPartidoP3 to
                    // "93". A missing id leaves its slot unchanged.
                    if (h.idPartido == 91){
                        idPartidoP1 = h.idPartido.ToString();
                    }
                    if(h.idPartido == 92){
                        idPartidoP2 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 93){
                        idPartidoP3 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 94){
                        idPartidoP4 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 95){
                        idPartidoP5 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 96){
                        idPartidoP6 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 97){
                        idPartidoP7 = h.idPartido.ToString();

                    }
                    if(h.idPartido == 98){
                        idPartidoP8 = h.idPartido.ToString();

                    }
                }

                // The save endpoint and the payload layout are shared with rounds 7 and 8.
                var Uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);
                // Only idJornada changes, to "9". Pair k still couples idPartidoPk with
                // selectionPk.
                var post = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("existe", "1"),
                    new KeyValuePair<string, string>("idJornada", "9"),
                    new KeyValuePair<string, string>("numero", "0"),
                    new KeyValuePair<string, string>("guardar", "guardar"),

                });
                HttpClient client2 = new HttpClient ();

                // Unlike rounds 7 and 8, the body is read immediately after the post, with the
                // same effect.
                HttpResponseMessage Response = await client2.PostAsync (Uri2, post);
                var CheckResponse = Response.Content.ReadAsStringAsync().Result;
                poolsSave = CheckResponse.ToString();
                // Only an exact "1" counts as saved.
                if(poolsSave.Equals("1")){

                    if(Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Ha guardado correctamente");
                    }
                    if(Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Ha guardado correctamente");
                    }

                    // The modal page is closed only on a confirmed save.
                    await Navigation.PopModalAsync ();
                    click = 0;
                }else{
                    if(Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    if(Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    // After a rejected save the form stays open and click is cleared for a retry.
                    click = 0;
                }
            }
            catch {
                // An exception from any step lands here, and click still ends at 0.
                DependencyService.Get<belvivex.Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                click = 0;
            }
        }
    }
}
