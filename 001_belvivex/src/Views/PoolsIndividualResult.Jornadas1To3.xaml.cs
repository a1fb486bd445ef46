/*
 * Fetches saved choices for jornadas 1, 2 and 3 and restores them on the page's eight slots, using
 * the same request and the same slot fields as the other jornada loaders in this class. Each
 * public method posts idUsuario, idJornada, numero and cargar as form data to
 * Settings.INDIVIDUAL_CARGAR_PARTIDOS via clientPoolsLoad. It keeps the raw reply in the shared
 * pools field, deserializes it to LoadPools and scans its quiniela entries. For jornada N, only
 * ids N*10+1 to N*10+8 are acted on (11 to 18 for jornada 1); each maps to one slot whose bool
 * flag, image and selection string are set from the entry's valor. State is only switched on here,
 * and any failure is swallowed inside each method.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.LocalNotifications;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsIndividualResult : ContentPage
    {

        /// <summary>
        /// Public and async void: a caller can start it but cannot await it or see an exception.
        /// The method returns at the first await while the request is in flight, and the slot
        /// controls change later, once the reply has been parsed.
        /// </summary>
        public async void jornada1_1()
        {
            // The single try spans URI construction through the last slot update, and the bare
            // catch below it discards every exception. A network error or malformed reply leaves
            // the page as it was, but if an entry in quiniela is null, the loop throws on it after
            // earlier entries have already been applied.
            try
            {

                // new Uri throws UriFormatException when INDIVIDUAL_CARGAR_PARTIDOS is not an
                // absolute URI, and that also ends in the catch.
                Uri res = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // The four pairs are encoded as application/x-www-form-urlencoded. id and numero
                // are turned into text with ToString, idJornada is the constant "1" matching the
                // ids 11 to 18 tested below, and cargar is sent with the literal value cargar.
                FormUrlEncodedContent resul = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new KeyValuePair<string, string>("idJornada", "1"),
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("cargar", "cargar")
                    });


                // clientPoolsLoad is the client every jornada loader posts through; the response
                // status is not looked at, so an error reply's body is parsed like any other.
                HttpResponseMessage clientRs = await clientPoolsLoad.PostAsync(res, resul);

                // By default HttpClient.PostAsync completes only after the response body is
                // buffered, so Result on ReadAsStringAsync hands back that text without a further
                // network wait. The text is stored in the pools field, overwriting the reply of
                // whichever loader ran before.
                pools = clientRs.Content.ReadAsStringAsync().Result;


                // Newtonsoft matches JSON property names to LoadPools members without regard to
                // case by default. A reply of null makes DeserializeObject return null and the
                // quiniela access throw into the catch, while an empty quiniela list updates
                // nothing.
                foreach (var item in JsonConvert.DeserializeObject<LoadPools>(this.pools).quiniela)
                {

                    // Jornada 1 uses ids 11 to 18, that is 1 * 10 + slot: 11 is slot 1 and 18 is
                    // slot 8. Ids outside that range, including ids of other jornadas such as 21,
                    // are skipped because none of the eight tests match.
                    if (item.idPartido == 11)
                    {

                        // valor is compared by exact, case-sensitive string equality, so "Local"
                        // or " local" matches nothing and leaves slot 1 unchanged.
                        if (item.valor == "local")
                        {

                            // The flag, the image and selectionP1 are set together so they agree
                            // for this value. The flag is only ever set to true here, never back
                            // to false, and the other two images of the slot are not touched.
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";

                        }
                        // These valor tests are independent ifs, yet a string equals at most one
                        // of "local", "empate" and "visitante", so one entry triggers one branch
                        // at most.
                        if (item.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        // When the reply has several entries for id 11 with different valor
                        // values, each one checks its own image and flag, and selectionP1 ends up
                        // holding the value from whichever entry came last in the list.
                        if (item.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }

                    }
                    // Every idPartido test is a separate if and all eight run for each entry;
                    // because an entry has one idPartido, at most one block applies.
                    if (item.idPartido == 12)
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
                    if (item.idPartido == 13)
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
                    // Each block writes only its own slot's fields; for id 14 that is
                    // blLP4/blEP4/blVP4, localP4, empateP4, visitanteP4 and selectionP4.
                    if (item.idPartido == 14)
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
                    // Worked case: an entry with idPartido 15 and valor "empate" fails the tests
                    // for 11 to 14 and matches here. It sets blEP5 true, shows Checked.png on
                    // empateP5 and stores "empate" in selectionP5; the tests for 16 to 18 that
                    // follow do not match.
                    if (item.idPartido == 15)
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
                    if (item.idPartido == 16)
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
                    // Id 17 maps to slot 7, since 17 - 10 = 7.
                    if (item.idPartido == 17)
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
                    // Id 18 is slot 8, the highest slot; an id of 10 or 19 lies outside 11 to 18
                    // and is ignored.
                    if (item.idPartido == 18)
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


            }
            catch
            {

            }

        }


        /// <summary>
        /// Same load as jornada1_1, for jornada 2: idJornada goes out as "2" and slots 1 to 8 are
        /// matched against ids 21 to 28. It writes the same slot flags, images and selection
        /// fields, so if run after another jornada's loader, the checks from both loads stay on
        /// screen together.
        /// </summary>
        public async void jornada2_1()
        {
            try
            {

                Uri res = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // Only the idJornada value differs from the jornada 1 request; the user id and
                // numero come from the same page fields.
                FormUrlEncodedContent resul = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new KeyValuePair<string, string>("idJornada", "2"),
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("cargar", "cargar")
                    });


                HttpResponseMessage clientRs = await clientPoolsLoad.PostAsync(res, resul);

                // If two loaders run at once, their replies can land in pools in either order,
                // since each writes the field when its own request completes.
                pools = clientRs.Content.ReadAsStringAsync().Result;


                // Example: an entry with idPartido 23 and valor "visitante" reaches the id 23
                // block, sets blVP3 and checks visitanteP3.
                foreach (var item in JsonConvert.DeserializeObject<LoadPools>(this.pools).quiniela)
                {

                    // 21 is 2 * 10 + 1, slot 1; ids 11 to 18 from jornada 1's scheme are not among
                    // the tested values and do nothing here.
                    if (item.idPartido == 21)
                    {

                        if (item.valor == "local")
                        {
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
                            selectionP1 = "visitante";
                        }

                    }
                    if (item.idPartido == 22)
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
                    if (item.idPartido == 23)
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
                    // Slot 4's block, for id 24, differs from the others only in which slot fields
                    // it writes.
                    if (item.idPartido == 24)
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
                    // An entry with idPartido 25 and valor "local" lands here: blLP5 becomes true,
                    // localP5 shows Checked.png and selectionP5 is "local".
                    if (item.idPartido == 25)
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
                    if (item.idPartido == 26)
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
                    if (item.idPartido == 27)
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
                    // 28 is 2 * 10 + 8, the last slot of jornada 2; an id of 29 is ignored.
                    if (item.idPartido == 28)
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


            }
            catch
            {

            }

        }

        /// <summary>
        /// Jornada 3 loader: idJornada "3", with ids 31 to 38 for slots 1 to 8. The request,
        /// parsing, empty catch and slot writes follow jornada1_1 and jornada2_1.
        /// </summary>
        public async void jornada3_1()
        {
            try
            {

                Uri res = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // Neither id nor numero is checked before sending; both go out as their ToString
                // text.
                FormUrlEncodedContent resul = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new KeyValuePair<string, string>("idJornada", "3"),
                        new KeyValuePair<string, string>("numero", numero.ToString()),
                        new KeyValuePair<string, string>("cargar", "cargar")
                    });


                HttpResponseMessage clientRs = await clientPoolsLoad.PostAsync(res, resul);

                pools = clientRs.Content.ReadAsStringAsync().Result;


                // Entries are applied in list order, which matters only when two entries share an
                // idPartido: the later one decides the selection string.
                foreach (var item in JsonConvert.DeserializeObject<LoadPools>(this.pools).quiniela)
                {

                    // 31 = 3 * 10 + 1 maps to slot 1, so this block drives localP1, empateP1 and
                    // visitanteP1.
                    if (item.idPartido == 31)
                    {

                        if (item.valor == "local")
                        {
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
                        // Taking valor "visitante" for id 31 sets blVP1, so all three of a slot's
                        // flags can be true together if the reply lists the same id under each
                        // value.
                        if (item.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }

                    }
                    if (item.idPartido == 32)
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
                    if (item.idPartido == 33)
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
                    if (item.idPartido == 34)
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
                    // Worked case for jornada 3: idPartido 35 gives 35 - 30 = 5, slot 5, so an
                    // "empate" value checks empateP5 and sets blEP5.
                    if (item.idPartido == 35)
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
                    if (item.idPartido == 36)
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
                    if (item.idPartido == 37)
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
                    // Id 38 covers slot 8. After this block the loop takes the next entry, and
                    // when the list ends, the method finishes with no return value or notice to
                    // its caller.
                    if (item.idPartido == 38)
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


            }
            catch
            {

            }
        }
    }
}
