/*
 * Posts and reads the selections for idJornada 10 and 11 to the single endpoint in Settings.GROUP,
 * where one flag field in the form (saveGroupPools, saveUpdateGroupPools, loadPools or loadResult)
 * picks the server action. The save methods first copy match ids found in loadMatches.partidos
 * into the shared idPartidoP1..P8 fields, then post them next to selectionP1..P8, email, room and
 * idUsuario_crear, keeping the raw reply in poolsSave. jornada11_1 fills selectionPn, the
 * blLPn/blEPn/blVPn flags and the check images from the stored values, so what it loads is what a
 * later save posts unless something changes those fields in between. The result loader colors
 * ivC1..ivC8 and writes totals into lbResult. Failures that are caught end in the same long toast
 * through the IMessage dependency service.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.LocalNotifications;

using belvivex.Controllers;
using belvivex.Models;
using Acr.UserDialogs;
using System.Threading.Tasks;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {

        /// <summary>
        /// Saves the eight slots under idJornada 10 with the saveUpdateGroupPools action. It reads
        /// selectionP1..P8, email, room and idUsuario_crear as they stand on the page and needs
        /// loadMatches to hold the match list. The Task completes only after the reply has been
        /// checked, so a caller that awaits it can read poolsSave afterwards.
        /// </summary>
        async private Task jornada10_1_update()
        {

            // Match ids 101 to 108 map in order onto slots P1 to P8, so 101 fills idPartidoP1 and
            // 108 fills idPartidoP8. A slot whose match is missing from partidos is not cleared
            // and keeps whatever string the shared field already held, which jornada11_0 also
            // writes. This loop runs before any try block, so a null partidos list throws straight
            // out of the method.
            foreach (var t in loadMatches.partidos)
            {
                if (t.idPartido == 101)
                {
                    idPartidoP1 = t.idPartido.ToString();
                }
                if (t.idPartido == 102)
                {
                    idPartidoP2 = t.idPartido.ToString();
                }
                if (t.idPartido == 103)
                {
                    idPartidoP3 = t.idPartido.ToString();
                }
                if (t.idPartido == 104)
                {
                    idPartidoP4 = t.idPartido.ToString();
                }
                if (t.idPartido == 105)
                {
                    idPartidoP5 = t.idPartido.ToString();
                }
                if (t.idPartido == 106)
                {
                    idPartidoP6 = t.idPartido.ToString();
                }
                if (t.idPartido == 107)
                {
                    idPartidoP7 = t.idPartido.ToString();
                }
                if (t.idPartido == 108)
                {
                    idPartidoP8 = t.idPartido.ToString();
                }
            }

            // A new HttpClient for this call; the loaders below post through the page's shared
            // clientLoadResult and clientLoadPoolsExist instead.
            var client = new HttpClient();
            // The same URI serves every action; only the flag field at the end of the form tells
            // the server what to do.
            var uri = new Uri(Settings.GROUP);
            // The form is built outside the try, so a ToString call on a null email, room or
            // idUsuario_crear throws here and surfaces through the returned Task instead of
            // showing the toast. Field names and their order match jornada11_0 except for
            // idJornada and the action flag.
            var valuesP = new FormUrlEncodedContent(new[]
            {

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
                new KeyValuePair<string, string>("idJornada", "10"),

                new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools")

            });

            // Only the post, the read and the reply check are covered by this try.
            try
            {

                // PostAsync is awaited, but the next line reads the body through .Result, which
                // blocks the calling thread until the whole body has arrived.
                var response = await client.PostAsync(uri, valuesP);
                // poolsSave is page state: it keeps the last raw reply so other code can inspect
                // the outcome of the save.
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // Only the exact string "1" counts as success; an empty body, "1" with surrounding
                // whitespace or any other text shows the toast. The HTTP status is not checked
                // separately, so an error response is judged only by its body.
                if (!poolsSave.Equals("1"))
                {
                    // The iOS and Android branches show the same message; on any other platform no
                    // toast appears at all.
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
                // Reached for network failures in PostAsync, a failed read, or a null poolsSave in
                // the comparison. If PostAsync threw, poolsSave was never assigned and still holds
                // its previous value.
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
        /// Shows the scored outcome of idJornada 10. Being async void, it cannot be awaited and its
        /// exceptions cannot reach a caller, so the whole body sits inside the try.
        /// </summary>
        async private void jornada10_1_loadResult()
        {

            try
            {
                // The panels switch before the request, so the detail button shows and slPools
                // hides even when the load then fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                var uri = new Uri(Settings.GROUP);

                // Only identity fields, idJornada and the loadResult flag are sent; no slot ids or
                // selections.
                var valuesP = new FormUrlEncodedContent(new[]
                {

                    new KeyValuePair<string, string>("email", email.ToString()),

                    new KeyValuePair<string, string>("idJornada", "10"),

                    new KeyValuePair<string, string>("room", room.ToString()),

                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),

                    new KeyValuePair<string, string>("loadResult", "loadResult")

                });

                // Posts through the shared clientLoadResult; the body below is then read with
                // .Result, blocking until it arrives.
                var response = await clientLoadResult.PostAsync(uri, valuesP);


                // A body that is not valid LoadResults JSON throws into the catch, as does a null
                // resultado list at the foreach below.
                var t = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

                // Each entry rewrites the same eight boxes and the same label, so with several
                // entries only the last one stays visible; an empty list leaves every color and
                // lbResult as they were.
                foreach (var m in t.resultado)
                {

                    // Only the exact string "acierto" paints a box green; anything else, including
                    // an unknown value, paints it red. A null partidoN throws, and boxes already
                    // painted for that entry stay as they are when the toast appears.
                    if (m.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }


                    // Same rule for match slot 2 and box ivC2; slots 3 to 8 below follow it one to
                    // one.
                    if (m.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }


                    if (m.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }

                    if (m.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }


                    if (m.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }


                    if (m.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }


                    if (m.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }

                    if (m.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }

                    // With acierto 5, noacierto 3 and puntos 12 the label shows four lines:
                    // "Resultado " with a trailing space, then " Aciertos: 5", " Fallos: 3" and "
                    // Puntos: 12", each with a leading space.
                    lbResult.Text = "Resultado \n " + "Aciertos: " + m.acierto + "\n Fallos: " + m.noacierto + "\n Puntos: " + m.puntos;

                }


            }
            catch
            {
                // Unlike every other handler in these methods, this catch shows the toast on any
                // platform, with no Device.OS check.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }


        /// <summary>
        /// Saves the slots for idJornada 11 with the saveGroupPools action, where
        /// jornada10_1_update sends saveUpdateGroupPools; otherwise the flow is the same: slot
        /// mapping, form, post, and the check for "1".
        /// </summary>
        async private Task jornada11_0()
        {

            // Match 111 fills slot P1 and 118 fills P8. These are the same idPartidoPn fields
            // jornada10_1_update writes, so a match missing here leaves the value from whichever
            // method last set that slot.
            foreach (var t in loadMatches.partidos)
            {
                if (t.idPartido == 111)
                {
                    idPartidoP1 = t.idPartido.ToString();
                }
                if (t.idPartido == 112)
                {
                    idPartidoP2 = t.idPartido.ToString();
                }
                if (t.idPartido == 113)
                {
                    idPartidoP3 = t.idPartido.ToString();
                }
                if (t.idPartido == 114)
                {
                    idPartidoP4 = t.idPartido.ToString();
                }
                if (t.idPartido == 115)
                {
                    idPartidoP5 = t.idPartido.ToString();
                }
                if (t.idPartido == 116)
                {
                    idPartidoP6 = t.idPartido.ToString();
                }
                if (t.idPartido == 117)
                {
                    idPartidoP7 = t.idPartido.ToString();
                }
                if (t.idPartido == 118)
                {
                    idPartidoP8 = t.idPartido.ToString();
                }
            }

            var client = new HttpClient();
            var uri = new Uri(Settings.GROUP);
            // Built before the try, as in jornada10_1_update, so a null field throws out through
            // the Task rather than reaching the toast.
            var valuesP = new FormUrlEncodedContent(new[]
            {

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
                new KeyValuePair<string, string>("idJornada", "11"),

                new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools")

            });

            try
            {

                // The body is again read with .Result right after the awaited post.
                var response = await client.PostAsync(uri, valuesP);
                poolsSave = response.Content.ReadAsStringAsync().Result;
                // Same rule: anything but the exact reply "1" is a failure, and poolsSave keeps
                // the raw reply either way.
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
                // Also reached when PostAsync throws, in which case poolsSave keeps its earlier
                // value.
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
        /// Loads the stored selections for idJornada 11 with the loadPools action and marks them on
        /// screen. It is async void and cannot be awaited, so selectionP1..P8 hold the stored
        /// values only after the response has been handled.
        /// </summary>
        async private void jornada11_1()
        {
            try
            {

                var uri = new Uri(Settings.GROUP);

                var valuesP = new FormUrlEncodedContent(new[]
                {

                    new KeyValuePair<string, string>("email", email.ToString()),

                    new KeyValuePair<string, string>("idJornada", "11"),

                    new KeyValuePair<string, string>("room", room.ToString()),

                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),

                    new KeyValuePair<string, string>("loadPools", "loadPools")

                });

                // Posts through the shared clientLoadPoolsExist; the body is then read with
                // .Result.
                var response = await clientLoadPoolsExist.PostAsync(uri, valuesP);

                // Invalid JSON throws into the catch, and so does a null quiniela list at the
                // foreach; an empty list changes nothing on screen or in the fields.
                var t = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);

                // Entries are matched by idPartido 111 to 118 onto slots P1 to P8; any other id
                // matches no branch and is skipped.
                foreach (var m in t.quiniela)
                {



                    if (m.idPartido == 111)
                    {

                        // Only "local", "empate" and "visitante" act; any other valor is skipped.
                        // A hit sets its flag, swaps in Checked.png and stores the value in
                        // selectionP1. Nothing is reset first, so flags and images from before
                        // this call, or from an earlier entry for the same match, stay on, while
                        // selectionP1 ends with the last value seen.
                        if (m.valor == "local")
                        {

                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }

                        // Checked independently of the "local" test above, so each entry still
                        // sets at most one of the three, since valor can equal only one string.
                        if (m.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }

                        if (m.valor == "visitante")
                        {

                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }

                    }



                    // Match 112 goes to slot P2 with the same three-way rule and the same lack of
                    // reset.
                    if (m.idPartido == 112)
                    {

                        if (m.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }

                        if (m.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }

                        if (m.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }

                    }



                    // Match 113 goes to slot P3.
                    if (m.idPartido == 113)
                    {

                        if (m.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }

                        if (m.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }

                        if (m.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }

                    }



                    // Match 114 goes to slot P4.
                    if (m.idPartido == 114)
                    {

                        if (m.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }

                        if (m.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }

                        if (m.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }

                    }


                    // Match 115 goes to slot P5.
                    if (m.idPartido == 115)
                    {

                        if (m.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }

                        if (m.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }

                        if (m.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }

                    }


                    // Match 116 goes to slot P6.
                    if (m.idPartido == 116)
                    {

                        if (m.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }

                        if (m.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }

                        if (m.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }

                    }


                    // Match 117 goes to slot P7.
                    if (m.idPartido == 117)
                    {

                        if (m.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }

                        if (m.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }

                        if (m.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }

                    }


                    // Match 118 goes to slot P8, the last one.
                    if (m.idPartido == 118)
                    {

                        if (m.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }

                        if (m.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }

                        if (m.valor == "visitante")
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
                // Reached for a failed request, a bad parse or a throwing UI update; flags, images
                // and selections set before the exception stay in place.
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
