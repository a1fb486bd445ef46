/*
 * Carries the same selection workflow on to idJornada 11 and 12 against the Settings.GROUP
 * endpoint. jornada11_1_update re-saves jornada 11 with saveUpdateGroupPools, jornada12_0 saves
 * jornada 12 with saveGroupPools, jornada12_1 loads the stored jornada 12 selections and marks
 * them on screen, and jornada11_1_loadResult colors the result boxes for jornada 11. They share
 * the page's fields: idPartidoP1..P8 and selectionP1..P8 carry values between loading and saving,
 * and poolsSave holds the last save reply. Unlike jornada10_1_update and jornada11_0, the save
 * methods here build the form inside the try, dispose the client and the response, and await the
 * body instead of blocking on .Result.
 */
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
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
        /// Re-saves the slots for idJornada 11 with saveUpdateGroupPools. Everything, from slot
        /// mapping to the reply check, sits inside the try, so any exception, even a ToString on a
        /// null field, ends in the toast and the returned Task still completes normally.
        /// </summary>
        public async Task jornada11_1_update()
        {
            try
            {
                // Matches 111 to 118 map onto slots P1 to P8, the same mapping as jornada11_0; a
                // slot with no matching entry keeps its earlier string, and a null partidos list
                // jumps to the catch.
                foreach (var p in loadMatches.partidos)
                {
                    if (p.idPartido == 111)
                        idPartidoP1 = p.idPartido.ToString();
                    if (p.idPartido == 112)
                        idPartidoP2 = p.idPartido.ToString();
                    if (p.idPartido == 113)
                        idPartidoP3 = p.idPartido.ToString();
                    if (p.idPartido == 114)
                        idPartidoP4 = p.idPartido.ToString();
                    if (p.idPartido == 115)
                        idPartidoP5 = p.idPartido.ToString();
                    if (p.idPartido == 116)
                        idPartidoP6 = p.idPartido.ToString();
                    if (p.idPartido == 117)
                        idPartidoP7 = p.idPartido.ToString();
                    if (p.idPartido == 118)
                        idPartidoP8 = p.idPartido.ToString();
                }
                // Created per call and disposed by the using block below, so it is not reused
                // afterwards.
                var httpClient = new HttpClient();
                var uri = new Uri(Settings.GROUP);
                // Fields and their order match jornada11_0; the two forms differ only in the
                // action flag.
                var formContent = new FormUrlEncodedContent(new[]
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
        new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools"),
                    });
                // Declared outside the using blocks so the reply outlives the disposed client and
                // response.
                string responseText;
                // The client and the response are both disposed once the body has been read; the
                // read is awaited, so no thread blocks.
                using (httpClient)
                using (var httpResult = await httpClient.PostAsync(uri, formContent))
                    responseText = await httpResult.Content.ReadAsStringAsync();

                // Assigned only after a complete read; if PostAsync or the read throws, poolsSave
                // keeps its previous value.
                poolsSave = responseText;
                // Success is only the exact body "1". The HTTP status is not checked on its own,
                // so an error page fails this comparison and shows the toast.
                if (!responseText.Equals("1"))
                {
                    // Android and iOS show the same toast; other platforms show nothing.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Covers every step above, from the partidos loop through the reply check.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Saves idJornada 12 with the saveGroupPools action; apart from the match ids, the
        /// idJornada value and the flag it follows jornada11_1_update step for step.
        /// </summary>
        public async Task jornada12_0()
        {
            try
            {
                // Match 121 fills slot P1 and 128 fills P8; the idPartidoPn fields are shared with
                // the jornada 11 methods, so a missing match leaves the jornada 11 id in that
                // slot.
                foreach (var p in loadMatches.partidos)
                {
                    if (p.idPartido == 121)
                        idPartidoP1 = p.idPartido.ToString();
                    if (p.idPartido == 122)
                        idPartidoP2 = p.idPartido.ToString();
                    if (p.idPartido == 123)
                        idPartidoP3 = p.idPartido.ToString();
                    if (p.idPartido == 124)
                        idPartidoP4 = p.idPartido.ToString();
                    if (p.idPartido == 125)
                        idPartidoP5 = p.idPartido.ToString();
                    if (p.idPartido == 126)
                        idPartidoP6 = p.idPartido.ToString();
                    if (p.idPartido == 127)
                        idPartidoP7 = p.idPartido.ToString();
                    if (p.idPartido == 128)
                        idPartidoP8 = p.idPartido.ToString();
                }
                var httpClient = new HttpClient();
                var uri = new Uri(Settings.GROUP);
                // The selectionPn values sent here are whatever was last stored in the shared
                // fields, for example by jornada12_1.
                var formContent = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools"),
                    });
                string responseText;
                // Disposes the client and the response once the body has been read, as in
                // jornada11_1_update.
                using (httpClient)
                using (var httpResult = await httpClient.PostAsync(uri, formContent))
                    responseText = await httpResult.Content.ReadAsStringAsync();

                // poolsSave is updated only after a full read, so it keeps its earlier value when
                // the post or the read throws.
                poolsSave = responseText;
                // Same check: only the exact reply "1" is success.
                if (!responseText.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }
            }
            catch
            {
                // Any exception from the mapping loop to the reply check ends here, and the Task
                // completes without an error.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Loads the stored selections for idJornada 12 with loadPools and marks them, following
        /// jornada11_1 but with match ids 121 to 128. It is async void, so callers cannot await it
        /// and selectionPn hold stored values only after the response has been handled.
        /// </summary>
        public async void jornada12_1()
        {
            try
            {
                var uri = new Uri(Settings.GROUP);
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "12"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools", "loadPools"),
                });
                // Posts through the shared clientLoadPoolsExist and is not disposed here; the body
                // below is read with .Result, blocking until it arrives.
                var httpResult = await clientLoadPoolsExist.PostAsync(uri, formContent);
                // Invalid JSON or a null quiniela list throws into the catch; an empty list leaves
                // flags, images and selections as they were.
                foreach (var o in JsonConvert.DeserializeObject<LoadPools>
                                          (httpResult.Content.ReadAsStringAsync().Result).quiniela)
                {

                    // Match 121 goes to slot P1. Only "local", "empate" and "visitante" act; each
                    // hit sets its flag, swaps in Checked.png and stores the value in selectionP1.
                    // Nothing is cleared first, so earlier checks stay visible while selectionP1
                    // ends with the last value seen.
                    if (o.idPartido == 121)
                    {
                        if (o.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";

                        }
                        if (o.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (o.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }


                    // Match 122 goes to slot P2 under the same rule.
                    if (o.idPartido == 122)
                    {
                        if (o.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (o.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (o.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }

                    // Match 123 goes to slot P3.
                    if (o.idPartido == 123)
                    {
                        if (o.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (o.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (o.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }

                    // Match 124 goes to slot P4.
                    if (o.idPartido == 124)
                    {
                        if (o.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (o.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (o.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }

                    // Match 125 goes to slot P5.
                    if (o.idPartido == 125)
                    {
                        if (o.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (o.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (o.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }

                    // Match 126 goes to slot P6.
                    if (o.idPartido == 126)
                    {
                        if (o.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (o.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (o.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }

                    // Match 127 goes to slot P7.
                    if (o.idPartido == 127)
                    {
                        if (o.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (o.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (o.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }

                    // Match 128 goes to slot P8, the last one; ids outside 121 to 128 match no
                    // branch and are ignored.
                    if (o.idPartido == 128)
                    {
                        if (o.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (o.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (o.valor == "visitante")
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
                // Reached for a failed request, a bad parse or a throwing UI update; changes made
                // before the exception remain.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Shows the scored outcome of idJornada 11 with the loadResult action, following
        /// jornada10_1_loadResult step for step. It is async void and wrapped entirely in the try,
        /// so no exception reaches a caller.
        /// </summary>
        public async void jornada11_1_loadResult()
        {
            try
            {
                // The panels switch before the request, so they change even when the load fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                var uri = new Uri(Settings.GROUP);
                // Only identity fields, idJornada and the loadResult flag are sent.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "11"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult", "loadResult"),
                });
                // Posts through the shared clientLoadResult, which is not disposed here; the body
                // is read below with .Result.
                var httpResult = await clientLoadResult.PostAsync(uri, formContent);
                // Each entry in resultado rewrites all eight boxes and the label, so only the last
                // entry stays visible; an empty list changes nothing, and a null list or invalid
                // JSON throws into the catch.
                foreach (var x in JsonConvert.DeserializeObject<LoadResults>
                                          (httpResult.Content.ReadAsStringAsync().Result).resultado)
                {
                    // Green only for the exact string "acierto", red for anything else; a null
                    // partidoN throws into the catch with earlier boxes of that entry already
                    // painted.
                    if (x.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    // Same rule for slot 2 and ivC2; slots 3 to 8 follow it one to one.
                    if (x.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }

                    if (x.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;

                    }

                    if (x.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;

                    }

                    if (x.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;

                    }

                    if (x.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;

                    }


                    if (x.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;

                    }


                    if (x.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }
                    // With acierto 7, noacierto 1 and puntos 14 the label reads "Resultado " on
                    // the first line, then " Aciertos: 7", " Fallos: 1" and " Puntos: 14", each
                    // with a leading space.
                    lbResult.Text = "Resultado \n " +
                    "Aciertos: " + x.acierto + "\n Fallos: " + x.noacierto + "\n Puntos: " + x.puntos;
                }
            }
            catch
            {
                // Unlike jornada10_1_loadResult, this catch shows the toast only on Android and
                // iOS.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<Controllers.IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }
    }
}
