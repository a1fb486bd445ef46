/*
 * Fetches the picks already saved on the server for jornadas 7, 8 and 9 and marks them on the
 * page's eight match rows. Each method posts the same four-field form, with only idJornada
 * changing, to Settings.INDIVIDUAL_CARGAR_PARTIDOS. It deserializes the reply into LoadPools and
 * walks its quiniela list. Each record is routed to a row by its idPartido: jornada number times
 * ten plus the row number 1 to 8. Its valor, "local", "empate" or "visitante", picks which flag,
 * image and selection field of that row are set. The three methods write the same shared row
 * fields (blLP1…blVP8, the image views and selectionP1…selectionP8), so the last one to finish
 * leaves its marks on top of any earlier ones.
 */
using System;
using System.Collections.Generic;
using belvivex.Models;
using Newtonsoft.Json;
using System.Net.Http;
using Plugin.Connectivity;
using Acr.UserDialogs;


using Xamarin.Forms;

using Toasts.Forms.Plugin.Abstractions;

using FFImageLoading.Transformations;
using FFImageLoading.Work;

namespace belvivex.Views
{
    public partial class PoolsIndividualResult : ContentPage
    {
        /// <summary>
        /// Loads jornada 7. Because it is async void, a caller cannot await it or see when it
        /// finishes, and nothing is returned. Its only results are the side effects on the page's
        /// row fields and images. Rows are only ever switched on here: a flag set to true or an
        /// image set to Checked.png is never cleared. A row with no matching record therefore keeps
        /// whatever state it already had.
        /// </summary>
        public async void jornada7_1()
        {
            // The whole body is inside the try, so any failure leaves the rows set so far as they
            // are and the user is not told. That covers building the Uri, the HTTP call, reading
            // the body or deserializing it.
            try
            {
                // new Uri throws if the setting is not an absolute URI; that exception also lands
                // in the empty catch below.
                Uri requestUri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                // The form posts the page's id and numero fields as text. It also posts the fixed
                // idJornada "7" and a constant "cargar" field, which the other two methods send
                // unchanged.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "7"),
                    new KeyValuePair<string, string>("numero", this.numero.ToString()),
                    new KeyValuePair<string, string>("cargar", "cargar")
                });


                // PostAsync does not throw for an HTTP error status, so an error reply still goes
                // on to be read and parsed. Only a failure to send, such as no connection, throws
                // at this line.
                HttpResponseMessage responsePools = await clientPoolsLoad.PostAsync(requestUri, formContent);
                // Blocks on .Result until the whole body is read, then keeps the raw JSON text in
                // the shared pools field. The same field is overwritten by each of the three
                // methods.
                pools = responsePools.Content.ReadAsStringAsync().Result;
                // If the body does not parse as LoadPools, or parses with no quiniela list, an
                // exception is thrown here. It ends the method before any row is marked. An empty
                // list marks nothing.
                foreach (Quiniela Q in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
                {
                    // Ids 71 to 78 map to rows 1 to 8; any other id, such as 70 or 79, matches
                    // none of the eight blocks and is skipped. Each block is checked for every
                    // record, not chained with else, but only one can match a given id.
                    if (Q.idPartido == 71)
                    {
                        // valor is compared exactly, so any other spelling or casing sets nothing
                        // for the row. For example, "Local" or an empty string leaves row 1
                        // untouched.
                        if (Q.valor == "local")
                        {
                            // Assigning a file name string to Source goes through Xamarin.Forms'
                            // implicit string-to-ImageSource conversion. The flag, the image and
                            // selectionP1 always change together, so they stay in step for the
                            // row.
                            blLP1 = true; localP1.Source = "Checked.png"; selectionP1 = "local";
                        }
                        // The three valor tests are independent ifs. If two records for id 71
                        // arrive, say "local" then "empate", both images show Checked.png, both
                        // flags are true, and selectionP1 keeps the later value "empate".
                        if (Q.valor == "empate")
                        {
                            blEP1 = true; empateP1.Source = "Checked.png"; selectionP1 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP1 = true; visitanteP1.Source = "Checked.png"; selectionP1 = "visitante";
                        }
                    }

                    // Same pattern for row 2. For example, a record {idPartido: 72, valor:
                    // "visitante"} sets blVP2 to true, shows Checked.png in visitanteP2 and stores
                    // "visitante" in selectionP2.
                    if (Q.idPartido == 72)
                    {
                        if (Q.valor == "local")
                        {
                            blLP2 = true; localP2.Source = "Checked.png"; selectionP2 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP2 = true; empateP2.Source = "Checked.png"; selectionP2 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP2 = true; visitanteP2.Source = "Checked.png"; selectionP2 = "visitante";
                        }
                    }

                    // Row 3 takes id 73. A record with valor "empate" here sets blEP3, empateP3
                    // and selectionP3.
                    if (Q.idPartido == 73)
                    {
                        if (Q.valor == "local")
                        {
                            blLP3 = true; localP3.Source = "Checked.png"; selectionP3 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP3 = true; empateP3.Source = "Checked.png"; selectionP3 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP3 = true; visitanteP3.Source = "Checked.png"; selectionP3 = "visitante";
                        }
                    }

                    // Row 4 takes id 74. The flag, image and selection for the chosen valor are
                    // set together, as in row 1.
                    if (Q.idPartido == 74)
                    {
                        if (Q.valor == "local")
                        {
                            blLP4 = true; localP4.Source = "Checked.png"; selectionP4 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP4 = true; empateP4.Source = "Checked.png"; selectionP4 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP4 = true; visitanteP4.Source = "Checked.png"; selectionP4 = "visitante";
                        }
                    }

                    // Row 5 takes id 75.
                    if (Q.idPartido == 75)
                    {
                        if (Q.valor == "local")
                        {
                            blLP5 = true; localP5.Source = "Checked.png"; selectionP5 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP5 = true; empateP5.Source = "Checked.png"; selectionP5 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP5 = true; visitanteP5.Source = "Checked.png"; selectionP5 = "visitante";
                        }
                    }

                    // Row 6 takes id 76.
                    if (Q.idPartido == 76)
                    {
                        if (Q.valor == "local")
                        {
                            blLP6 = true; localP6.Source = "Checked.png"; selectionP6 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP6 = true; empateP6.Source = "Checked.png"; selectionP6 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP6 = true; visitanteP6.Source = "Checked.png"; selectionP6 = "visitante";
                        }
                    }

                    // Row 7 takes id 77.
                    if (Q.idPartido == 77)
                    {
                        if (Q.valor == "local")
                        {
                            blLP7 = true; localP7.Source = "Checked.png"; selectionP7 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP7 = true; empateP7.Source = "Checked.png"; selectionP7 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP7 = true; visitanteP7.Source = "Checked.png"; selectionP7 = "visitante";
                        }
                    }

                    // Row 8 takes id 78, the highest id this method accepts for jornada 7. Any
                    // further matches in the reply are not shown.
                    if (Q.idPartido == 78)
                    {
                        if (Q.valor == "local")
                        {
                            blLP8 = true; localP8.Source = "Checked.png"; selectionP8 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP8 = true; empateP8.Source = "Checked.png"; selectionP8 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP8 = true; visitanteP8.Source = "Checked.png"; selectionP8 = "visitante";
                        }
                    }

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads jornada 8 into the same eight rows used for jornada 7. If both methods run on one
        /// page, rows marked by one are not cleared by the other, and the one that finishes last
        /// sets each selectionP value it touches.
        /// </summary>
        public async void jornada8_1()
        {
            try
            {
                // As for jornada 7, a malformed setting makes new Uri throw into the empty catch
                // before any request is sent.
                Uri requestUri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "8"),
                    new KeyValuePair<string, string>("numero", this.numero.ToString()),
                    new KeyValuePair<string, string>("cargar", "cargar")
                });


                // The request differs from jornada 7 only in idJornada "8". The reply is handled
                // the same way: error statuses are not thrown, only send failures are.
                HttpResponseMessage responsePools = await clientPoolsLoad.PostAsync(requestUri, formContent);
                pools = responsePools.Content.ReadAsStringAsync().Result;
                // Parse failures or a missing quiniela list end the method silently here. An empty
                // list leaves all rows unchanged.
                foreach (Quiniela Q in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
                {
                    // Ids 81 to 88 map to rows 1 to 8 (81 is row 1, 88 is row 8). A stray id from
                    // another jornada, such as 71, matches no block and is ignored.
                    if (Q.idPartido == 81)
                    {
                        if (Q.valor == "local")
                        {
                            blLP1 = true; localP1.Source = "Checked.png"; selectionP1 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP1 = true; empateP1.Source = "Checked.png"; selectionP1 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP1 = true; visitanteP1.Source = "Checked.png"; selectionP1 = "visitante";
                        }
                    }

                    // Row 2 takes id 82. For example, {idPartido: 82, valor: "local"} sets blLP2,
                    // shows Checked.png in localP2 and stores "local" in selectionP2.
                    if (Q.idPartido == 82)
                    {
                        if (Q.valor == "local")
                        {
                            blLP2 = true; localP2.Source = "Checked.png"; selectionP2 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP2 = true; empateP2.Source = "Checked.png"; selectionP2 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP2 = true; visitanteP2.Source = "Checked.png"; selectionP2 = "visitante";
                        }
                    }

                    if (Q.idPartido == 83)
                    {
                        if (Q.valor == "local")
                        {
                            blLP3 = true; localP3.Source = "Checked.png"; selectionP3 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP3 = true; empateP3.Source = "Checked.png"; selectionP3 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP3 = true; visitanteP3.Source = "Checked.png"; selectionP3 = "visitante";
                        }
                    }

                    // Row 4 takes id 84. Only the exact strings "local", "empate" and "visitante"
                    // change it.
                    if (Q.idPartido == 84)
                    {
                        if (Q.valor == "local")
                        {
                            blLP4 = true; localP4.Source = "Checked.png"; selectionP4 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP4 = true; empateP4.Source = "Checked.png"; selectionP4 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP4 = true; visitanteP4.Source = "Checked.png"; selectionP4 = "visitante";
                        }
                    }

                    if (Q.idPartido == 85)
                    {
                        if (Q.valor == "local")
                        {
                            blLP5 = true; localP5.Source = "Checked.png"; selectionP5 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP5 = true; empateP5.Source = "Checked.png"; selectionP5 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP5 = true; visitanteP5.Source = "Checked.png"; selectionP5 = "visitante";
                        }
                    }

                    // Row 6 takes id 86.
                    if (Q.idPartido == 86)
                    {
                        if (Q.valor == "local")
                        {
                            blLP6 = true; localP6.Source = "Checked.png"; selectionP6 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP6 = true; empateP6.Source = "Checked.png"; selectionP6 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP6 = true; visitanteP6.Source = "Checked.png"; selectionP6 = "visitante";
                        }
                    }

                    if (Q.idPartido == 87)
                    {
                        if (Q.valor == "local")
                        {
                            blLP7 = true; localP7.Source = "Checked.png"; selectionP7 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP7 = true; empateP7.Source = "Checked.png"; selectionP7 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP7 = true; visitanteP7.Source = "Checked.png"; selectionP7 = "visitante";
                        }
                    }

                    // Row 8 takes id 88, the last id this method accepts.
                    if (Q.idPartido == 88)
                    {
                        if (Q.valor == "local")
                        {
                            blLP8 = true; localP8.Source = "Checked.png"; selectionP8 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP8 = true; empateP8.Source = "Checked.png"; selectionP8 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP8 = true; visitanteP8.Source = "Checked.png"; selectionP8 = "visitante";
                        }
                    }

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads jornada 9, following the same request, parse and marking steps as the two methods
        /// above. It only sets rows to checked and never clears them.
        /// </summary>
        public async void jornada9_1()
        {
            try
            {
                // A bad setting throws from new Uri into the empty catch, so nothing is requested
                // or marked.
                Uri requestUri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "9"),
                    new KeyValuePair<string, string>("numero", this.numero.ToString()),
                    new KeyValuePair<string, string>("cargar", "cargar")
                });


                // Only idJornada "9" differs in the posted form. A failed send ends the method in
                // the empty catch with no rows changed.
                HttpResponseMessage responsePools = await clientPoolsLoad.PostAsync(requestUri, formContent);
                pools = responsePools.Content.ReadAsStringAsync().Result;
                // The JSON stored in pools must deserialize into LoadPools with a quiniela list,
                // or the loop throws before marking anything.
                foreach (Quiniela Q in JsonConvert.DeserializeObject<LoadPools>(pools).quiniela)
                {
                    // Ids 91 to 98 map to rows 1 to 8. For example, 95 falls to row 5 and 99
                    // matches nothing.
                    if (Q.idPartido == 91)
                    {
                        if (Q.valor == "local")
                        {
                            blLP1 = true; localP1.Source = "Checked.png"; selectionP1 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP1 = true; empateP1.Source = "Checked.png"; selectionP1 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP1 = true; visitanteP1.Source = "Checked.png"; selectionP1 = "visitante";
                        }
                    }

                    if (Q.idPartido == 92)
                    {
                        if (Q.valor == "local")
                        {
                            blLP2 = true; localP2.Source = "Checked.png"; selectionP2 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP2 = true; empateP2.Source = "Checked.png"; selectionP2 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP2 = true; visitanteP2.Source = "Checked.png"; selectionP2 = "visitante";
                        }
                    }

                    // Row 3 takes id 93. A record with valor "empate" marks blEP3, empateP3 and
                    // selectionP3.
                    if (Q.idPartido == 93)
                    {
                        if (Q.valor == "local")
                        {
                            blLP3 = true; localP3.Source = "Checked.png"; selectionP3 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP3 = true; empateP3.Source = "Checked.png"; selectionP3 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP3 = true; visitanteP3.Source = "Checked.png"; selectionP3 = "visitante";
                        }
                    }

                    if (Q.idPartido == 94)
                    {
                        if (Q.valor == "local")
                        {
                            blLP4 = true; localP4.Source = "Checked.png"; selectionP4 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP4 = true; empateP4.Source = "Checked.png"; selectionP4 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP4 = true; visitanteP4.Source = "Checked.png"; selectionP4 = "visitante";
                        }
                    }

                    // Row 5 takes id 95.
                    if (Q.idPartido == 95)
                    {
                        if (Q.valor == "local")
                        {
                            blLP5 = true; localP5.Source = "Checked.png"; selectionP5 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP5 = true; empateP5.Source = "Checked.png"; selectionP5 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP5 = true; visitanteP5.Source = "Checked.png"; selectionP5 = "visitante";
                        }
                    }

                    if (Q.idPartido == 96)
                    {
                        if (Q.valor == "local")
                        {
                            blLP6 = true; localP6.Source = "Checked.png"; selectionP6 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP6 = true; empateP6.Source = "Checked.png"; selectionP6 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP6 = true; visitanteP6.Source = "Checked.png"; selectionP6 = "visitante";
                        }
                    }

                    // Row 7 takes id 97.
                    if (Q.idPartido == 97)
                    {
                        if (Q.valor == "local")
                        {
                            blLP7 = true; localP7.Source = "Checked.png"; selectionP7 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP7 = true; empateP7.Source = "Checked.png"; selectionP7 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            blVP7 = true; visitanteP7.Source = "Checked.png"; selectionP7 = "visitante";
                        }
                    }

                    // Row 8 takes id 98, the highest id handled for jornada 9.
                    if (Q.idPartido == 98)
                    {
                        if (Q.valor == "local")
                        {
                            blLP8 = true; localP8.Source = "Checked.png"; selectionP8 = "local";
                        }
                        if (Q.valor == "empate")
                        {
                            blEP8 = true; empateP8.Source = "Checked.png"; selectionP8 = "empate";
                        }
                        if (Q.valor == "visitante")
                        {
                            // After the last record, the loop ends and the method returns. Only
                            // the rows that had matching ids and valor strings have been changed.
                            blVP8 = true; visitanteP8.Source = "Checked.png"; selectionP8 = "visitante";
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
