/*
 * Loads a user's stored picks for rounds 4, 5 and 6 of an individual pool and marks them on this
 * page. Each method posts the user id, a fixed round number, numero and a cargar flag as form
 * data, keeps the JSON reply in pools, deserializes it to Models.LoadPools and walks its quiniela
 * collection. An entry whose idPartido is ten times the round plus a slot from 1 to 8 sets that
 * slot's flag, image and selection string, so the result stays in page fields. Any exception is
 * swallowed, leaving whatever was already set.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Acr.UserDialogs;
using Plugin.Connectivity;

namespace belvivex.Views
{
	public partial class PoolsIndividualResult : ContentPage
	{
        /// <summary>
        /// Restores round 4 by sending idJornada 4 and mapping idPartido 41 to 48 onto slots P1 to
        /// P8. Because it is async void, it hands control back to its caller at the PostAsync
        /// await, and the caller gets no task to await or to observe errors on. The marks appear
        /// later, once the reply has been read and parsed.
        /// </summary>
        public async void jornada4_1()
        {
            // Every step from building the request to setting the controls sits in this try. The
            // empty catch discards any exception, such as a network failure, unreadable JSON or a
            // null collection. A failure part way through therefore leaves earlier slots marked
            // and later ones untouched.
            try
            {
                // The endpoint address comes from the Settings constant. An address that is not a
                // valid absolute URI makes this constructor throw, and the catch absorbs that
                // exception.
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // In this form-encoded body, idUsuario and numero are converted with ToString. The
                // literal "4" in idJornada picks this round, and cargar carries the same text as
                // its key.
                var postData = new FormUrlEncodedContent(new[]
           {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new KeyValuePair<string, string>("idJornada", "4"),
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("cargar", "cargar")
                    });

                // The HTTP status is not checked, so a reply with an error status still has its
                // body read and parsed below. Only a thrown exception stops the method.
                var response = await clientPoolsLoad.PostAsync(uri, postData);




                // Result waits synchronously for the body text rather than awaiting it. The text
                // replaces whatever an earlier load left in the pools field, so after several
                // loads the field holds only the last reply.
                pools = response.Content.ReadAsStringAsync().Result;

                    // The reply is parsed inline and iterated once. If the body is the JSON
                    // literal null, or the collection is missing, the foreach throws a
                    // NullReferenceException into the catch. An empty collection leaves every slot
                    // unchanged.
                    foreach (Models.Quiniela quinielaS in JsonConvert.DeserializeObject<Models.LoadPools>(pools).quiniela)
                    {

                        // Match ids encode round and slot as round times ten plus slot. Here 4 ×
                        // 10 + 1 = 41 is slot 1, and 48 is slot 8. Ids outside 41 to 48 match no
                        // block and are skipped.
                        if (quinielaS.idPartido == 41)
                        {

                            // The three value checks are separate ifs, each an exact,
                            // case-sensitive string match. "Local", a null valor or any other text
                            // matches none of them and leaves the slot as it was.
                            if (quinielaS.valor == "local")
                            {
                                // The flag is only ever set to true, never cleared. A mark left by
                                // an earlier load on this page instance stays on even if this
                                // reply picks a different outcome.
                                blLP1 = true;
                                // Assigning the string points the control's image at the
                                // Checked.png file. Nothing here resets the slot's other two
                                // images, so they keep their current look.
                                localP1.Source = "Checked.png";
                                // selectionP1 keeps only the last matched value. If the collection
                                // held 41 "local" and then 41 "empate", both images would be
                                // checked and both flags true, but selectionP1 would end as
                                // "empate".
                                selectionP1 = "local";

                            }
                            // The draw branch writes the empate flag, image and text for slot 1.
                            // It runs independently of the home branch above.
                            if (quinielaS.valor == "empate")
                            {
                                blEP1 = true;
                                empateP1.Source = "Checked.png";
                                selectionP1 = "empate";
                            }

                            // The away branch completes the three outcomes. Since valor equals at
                            // most one of the three strings, each entry adds at most one mark to
                            // the slot.
                            if (quinielaS.valor == "visitante")
                            {
                                blVP1 = true;
                                visitanteP1.Source = "Checked.png";
                                selectionP1 = "visitante";
                            }

                        }

                        // Slot 2 is 4 × 10 + 2 = 42. Each block repeats the slot 1 logic against
                        // its own numbered fields, so a change to the marking rule has to be made
                        // in all eight blocks of all three methods.
                        if (quinielaS.idPartido == 42)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP2 = true;
                                localP2.Source = "Checked.png";
                                selectionP2 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP2 = true;
                                empateP2.Source = "Checked.png";
                                selectionP2 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP2 = true;
                                visitanteP2.Source = "Checked.png";
                                selectionP2 = "visitante";

                            }
                        }

                        // Slot 3 uses id 43. In this method its fields are written only by entries
                        // with that id.
                        if (quinielaS.idPartido == 43)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP3 = true;
                                localP3.Source = "Checked.png";
                                selectionP3 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP3 = true;
                                empateP3.Source = "Checked.png";
                                selectionP3 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP3 = true;
                                visitanteP3.Source = "Checked.png";
                                selectionP3 = "visitante";

                            }
                        }

                        // Slot 4 uses id 44. Because every block tests a different id, their order
                        // does not change the outcome for any single entry.
                        if (quinielaS.idPartido == 44)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP4 = true;
                                localP4.Source = "Checked.png";
                                selectionP4 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP4 = true;
                                empateP4.Source = "Checked.png";
                                selectionP4 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP4 = true;
                                visitanteP4.Source = "Checked.png";
                                selectionP4 = "visitante";

                            }
                        }

                        // Slot 5 uses id 45.
                        if (quinielaS.idPartido == 45)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP5 = true;
                                localP5.Source = "Checked.png";
                                selectionP5 = "local";
                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP5 = true;
                                empateP5.Source = "Checked.png";
                                selectionP5 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP5 = true;
                                visitanteP5.Source = "Checked.png";
                                selectionP5 = "visitante";

                            }
                        }

                        // Slot 6 uses id 46.
                        if (quinielaS.idPartido == 46)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP6 = true;
                                localP6.Source = "Checked.png";
                                selectionP6 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP6 = true;
                                empateP6.Source = "Checked.png";
                                selectionP6 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP6 = true;
                                visitanteP6.Source = "Checked.png";
                                selectionP6 = "visitante";

                            }
                        }

                        // Slot 7 uses id 47.
                        if (quinielaS.idPartido == 47)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP7 = true;
                                localP7.Source = "Checked.png";
                                selectionP7 = "local";
                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP7 = true;
                                empateP7.Source = "Checked.png";
                                selectionP7 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP7 = true;
                                visitanteP7.Source = "Checked.png";
                                selectionP7 = "visitante";

                            }
                        }

                        // Slot 8 uses id 48 and is the last slot. Ids such as 49 fall through
                        // every block and are ignored.
                        if (quinielaS.idPartido == 48)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP8 = true;
                                localP8.Source = "Checked.png";
                                selectionP8 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP8 = true;
                                empateP8.Source = "Checked.png";
                                selectionP8 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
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

            }

        }

        /// <summary>
        /// This performs the same steps as jornada4_1 for round 5, with idJornada 5 and slot ids 51
        /// to 58. It writes the same fields and controls as the round 4 and round 6 methods and
        /// never clears them. Running two of them on one page instance therefore merges their
        /// marks, and the selection strings end at whichever reply was processed last.
        /// </summary>
        public async void jornada5_1()
        {
            // As in round 4, the empty catch ends the method silently at the first exception.
            // Slots already set by earlier entries stay set.
            try
            {
                // The same endpoint serves every round, and only the idJornada field differs
                // between the three requests.
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // The form matches round 4 except for idJornada, which is the literal "5".
                var postData = new FormUrlEncodedContent(new[]
           {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new KeyValuePair<string, string>("idJornada", "5"),
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("cargar", "cargar")
                    });

                // All rounds share the clientPoolsLoad instance, so overlapping calls to these
                // methods send concurrent requests through it. Each call continues independently
                // when its own reply arrives.
                var response = await clientPoolsLoad.PostAsync(uri, postData);




                // The pools field is overwritten with this round's reply. If another round's call
                // finishes later, its text replaces this one.
                pools = response.Content.ReadAsStringAsync().Result;

                    // The parsed LoadPools object is not stored, so only the raw text in pools
                    // outlives the method.
                    foreach (Models.Quiniela quinielaS in JsonConvert.DeserializeObject<Models.LoadPools>(pools).quiniela)
                    {

                        // Round 5 slot 1 is 5 × 10 + 1 = 51. For example, an entry with idPartido
                        // 51 and valor "visitante" checks visitanteP1 and sets selectionP1 to
                        // "visitante".
                        if (quinielaS.idPartido == 51)
                        {

                            if (quinielaS.valor == "local")
                            {
                                // These are the P1 fields also written for ids 41 and 61, so the
                                // flag set here is indistinguishable from one set by another
                                // round.
                                blLP1 = true;
                                localP1.Source = "Checked.png";
                                selectionP1 = "local";
                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP1 = true;
                                empateP1.Source = "Checked.png";
                                selectionP1 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP1 = true;
                                visitanteP1.Source = "Checked.png";
                                selectionP1 = "visitante";

                            }
                        }

                        // Slot 2 uses id 52.
                        if (quinielaS.idPartido == 52)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP2 = true;
                                localP2.Source = "Checked.png";
                                selectionP2 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP2 = true;
                                empateP2.Source = "Checked.png";
                                selectionP2 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP2 = true;
                                visitanteP2.Source = "Checked.png";
                                selectionP2 = "visitante";

                            }
                        }

                        // Slot 3 uses id 53.
                        if (quinielaS.idPartido == 53)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP3 = true;
                                localP3.Source = "Checked.png";
                                selectionP3 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP3 = true;
                                empateP3.Source = "Checked.png";
                                selectionP3 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP3 = true;
                                visitanteP3.Source = "Checked.png";
                                selectionP3 = "visitante";

                            }
                        }

                        // Slot 4 uses id 54.
                        if (quinielaS.idPartido == 54)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP4 = true;
                                localP4.Source = "Checked.png";
                                selectionP4 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP4 = true;
                                empateP4.Source = "Checked.png";
                                selectionP4 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP4 = true;
                                visitanteP4.Source = "Checked.png";
                                selectionP4 = "visitante";

                            }
                        }

                        // Slot 5 uses id 55.
                        if (quinielaS.idPartido == 55)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP5 = true;
                                localP5.Source = "Checked.png";
                                selectionP5 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP5 = true;
                                empateP5.Source = "Checked.png";
                                selectionP5 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP5 = true;
                                visitanteP5.Source = "Checked.png";
                                selectionP5 = "visitante";

                            }
                        }

                        // Slot 6 uses id 56.
                        if (quinielaS.idPartido == 56)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP6 = true;
                                localP6.Source = "Checked.png";
                                selectionP6 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP6 = true;
                                empateP6.Source = "Checked.png";
                                selectionP6 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP6 = true;
                                visitanteP6.Source = "Checked.png";
                                selectionP6 = "visitante";

                            }
                        }

                        // Slot 7 uses id 57.
                        if (quinielaS.idPartido == 57)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP7 = true;
                                localP7.Source = "Checked.png";
                                selectionP7 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP7 = true;
                                empateP7.Source = "Checked.png";
                                selectionP7 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP7 = true;
                                visitanteP7.Source = "Checked.png";
                                selectionP7 = "visitante";

                            }
                        }

                        // Slot 8 uses id 58. Ids such as 50 or 59 match nothing in this method.
                        if (quinielaS.idPartido == 58)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP8 = true;
                                localP8.Source = "Checked.png";
                                selectionP8 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP8 = true;
                                empateP8.Source = "Checked.png";
                                selectionP8 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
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

            }

        }

        /// <summary>
        /// This round 6 version sends idJornada 6 and maps ids 61 to 68 onto the same eight slots.
        /// Apart from those numbers, its steps, shared fields and failure handling match
        /// jornada4_1.
        /// </summary>
        public async void jornada6_1()
        {
            // Any exception from the request, the read or the parse ends the method here without a
            // message. Slots marked before the failure stay marked.
            try
            {
                // The endpoint is the same Settings constant used for rounds 4 and 5.
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // Only idJornada, the literal "6", separates this request from the other two
                // rounds.
                var postData = new FormUrlEncodedContent(new[]
           {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new KeyValuePair<string, string>("idJornada", "6"),
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("cargar", "cargar")
                    });

                // No timeout or cancellation is passed here, so the method waits as long as the
                // shared client allows.
                var response = await clientPoolsLoad.PostAsync(uri, postData);




                // This read also blocks for the body and then replaces the pools text left by any
                // earlier round.
                pools = response.Content.ReadAsStringAsync().Result;

                    // A reply body that is not valid JSON makes the deserializer throw before any
                    // slot is touched.
                    foreach (Models.Quiniela quinielaS in JsonConvert.DeserializeObject<Models.LoadPools>(pools).quiniela)
                    {

                        // Round 6 slot 1 is 6 × 10 + 1 = 61.
                        if (quinielaS.idPartido == 61)
                        {

                            // valor is compared against three exact strings, so an entry whose
                            // valor matches none of them is ignored.
                            if (quinielaS.valor == "local")
                            {
                                blLP1 = true;
                                localP1.Source = "Checked.png";
                                selectionP1 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP1 = true;
                                empateP1.Source = "Checked.png";
                                selectionP1 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP1 = true;
                                visitanteP1.Source = "Checked.png";
                                selectionP1 = "visitante";

                            }
                        }

                        // Slot 2 uses id 62.
                        if (quinielaS.idPartido == 62)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP2 = true;
                                localP2.Source = "Checked.png";
                                selectionP2 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP2 = true;
                                empateP2.Source = "Checked.png";
                                selectionP2 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP2 = true;
                                visitanteP2.Source = "Checked.png";
                                selectionP2 = "visitante";

                            }
                        }

                        // Slot 3 uses id 63.
                        if (quinielaS.idPartido == 63)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP3 = true;
                                localP3.Source = "Checked.png";
                                selectionP3 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP3 = true;
                                empateP3.Source = "Checked.png";
                                selectionP3 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP3 = true;
                                visitanteP3.Source = "Checked.png";
                                selectionP3 = "visitante";

                            }
                        }

                        // Slot 4 uses id 64.
                        if (quinielaS.idPartido == 64)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP4 = true;
                                localP4.Source = "Checked.png";
                                selectionP4 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP4 = true;
                                empateP4.Source = "Checked.png";
                                selectionP4 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP4 = true;
                                visitanteP4.Source = "Checked.png";
                                selectionP4 = "visitante";

                            }
                        }

                        // Slot 5 uses id 65, since 6 × 10 + 5 = 65. An entry with id 65 and valor
                        // "empate" checks empateP5 and sets selectionP5 to "empate".
                        if (quinielaS.idPartido == 65)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP5 = true;
                                localP5.Source = "Checked.png";
                                selectionP5 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP5 = true;
                                empateP5.Source = "Checked.png";
                                selectionP5 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP5 = true;
                                visitanteP5.Source = "Checked.png";
                                selectionP5 = "visitante";

                            }
                        }

                        // Slot 6 uses id 66.
                        if (quinielaS.idPartido == 66)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP6 = true;
                                localP6.Source = "Checked.png";
                                selectionP6 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP6 = true;
                                empateP6.Source = "Checked.png";
                                selectionP6 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP6 = true;
                                visitanteP6.Source = "Checked.png";
                                selectionP6 = "visitante";

                            }
                        }

                        // Slot 7 uses id 67.
                        if (quinielaS.idPartido == 67)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP7 = true;
                                localP7.Source = "Checked.png";
                                selectionP7 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP7 = true;
                                empateP7.Source = "Checked.png";
                                selectionP7 = "empate";

                            }

                            if (quinielaS.valor == "visitante")
                            {
                                blVP7 = true;
                                visitanteP7.Source = "Checked.png";
                                selectionP7 = "visitante";

                            }
                        }

                        // Slot 8 uses id 68. Entries for ids from other rounds, such as 48 or 58,
                        // fall through every block in this method.
                        if (quinielaS.idPartido == 68)
                        {

                            if (quinielaS.valor == "local")
                            {
                                blLP8 = true;
                                localP8.Source = "Checked.png";
                                selectionP8 = "local";

                            }
                            if (quinielaS.valor == "empate")
                            {
                                blEP8 = true;
                                empateP8.Source = "Checked.png";
                                selectionP8 = "empate";

                            }

                            // As in every slot, a later entry with the same id can check a second
                            // image while overwriting the selection text.
                            if (quinielaS.valor == "visitante")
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

            }

        }
    }
}
