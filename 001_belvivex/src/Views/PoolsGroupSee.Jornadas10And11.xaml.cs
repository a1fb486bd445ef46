/*
 * Shows an invited player's group pool for two rounds by posting form data to the endpoint in
 * Settings.GROUP and painting the parsed JSON onto the page. jornada10_1 and
 * jornada11_1 load the saved picks for round "10" or "11". For each of eight match
 * slots they set a flag, put Checked.png on the image that was picked and store the selection
 * string. jornada10_1_loadResult and jornada11_1_loadResult send the same ids with a different action and
 * color eight boxes green or red, then write a hits, misses and points summary. Both rounds share
 * one set of slot fields and controls, so the method of a pair that runs last decides what is
 * shown. idUsuario_invitado, room and idUsuario_crear must be set before any method runs, because
 * every request reads them.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using belvivex.Models;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class PoolsGroupSee : ContentPage
    {
        /// <summary>
        /// Loads the round "10" picks. Being async void, it returns to its caller at the first
        /// await, and the caller cannot await it; every exception after that is handled by the
        /// catch at the end.
        /// </summary>
        public async void jornada10_1()
        {
            try
            {
                // All four methods post to this same address; the form fields, not the URI, tell
                // the request apart.
                string uri = Settings.GROUP;

                // The ids are sent as strings and the round is fixed to "10". The last pair
                // carries the action name as both key and value. It is the only field that differs
                // from the request in jornada10_1_loadResult.
                var parameters = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "10"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                });

                // Picks go through clientLoadPoolsExist and results through clientLoadResult. If
                // Settings.GROUP is not an absolute URI, new Uri throws and the catch shows the
                // alert.
                var response = await clientLoadPoolsExist.PostAsync(new Uri(uri), parameters);

                // The body is parsed whatever the status code. Text that cannot be read as
                // LoadPools throws into the catch, and so does a null quiniela list when the
                // foreach starts.
                var result = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);

                // Each entry is one saved pick. Entries whose idPartido is not 101 to 108 match no
                // branch and change nothing. If two entries share an id, the later one sets the
                // selection string, but both checked images stay.
                foreach (Quiniela qLocal in result.quiniela)
                {

                    // Match 101 fills slot 1. For example, {idPartido: 101, valor: "empate"} sets
                    // blEP1, puts Checked.png on empateP1 and makes selectionP1 "empate". localP1
                    // and visitanteP1 are not touched and keep their current Source.
                    if (qLocal.idPartido == 101)
                    {
                        // These are three separate ifs rather than else-if, but valor can equal
                        // only one of the strings, so at most one block runs. String == is ordinal
                        // and case-sensitive, so "Local" or any other value marks nothing.
                        if (qLocal.valor == "local")
                        {
                            // This method only ever sets the flag to true; it never clears a flag
                            // set by an earlier call.
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            // The selection keeps the exact string the server sent, so later
                            // comparisons must use the same three words.
                            selectionP1 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    // Match 102 fills slot 2 with the same three-way test.
                    if (qLocal.idPartido == 102)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    // Match 103 fills slot 3.
                    if (qLocal.idPartido == 103)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    // Match 104 fills slot 4.
                    if (qLocal.idPartido == 104)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    // Match 105 fills slot 5.
                    if (qLocal.idPartido == 105)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    // Match 106 fills slot 6.
                    if (qLocal.idPartido == 106)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    // Match 107 fills slot 7.
                    if (qLocal.idPartido == 107)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    // Match 108 fills slot 8, the last slot. Ids above it for this round fall
                    // through untouched.
                    if (qLocal.idPartido == 108)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (qLocal.valor == "visitante")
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
                // The same alert text is shown on Android and iOS through the IMessage dependency
                // service. On any other platform a failure shows nothing.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
             
                }
                // This is a second if rather than else, but the platform can match only one of the
                // two checks.
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
        }

        /// <summary>
        /// Loads the round "10" outcome. It colors one box per match slot and writes the totals
        /// into lbResult, using the same ids as the picks request.
        /// </summary>
        public async void jornada10_1_loadResult()
        {
            
                // Any failure leaves the boxes and the label as they were and shows the same alert
                // as the pick loaders.
                try
                {
                    string uri = Settings.GROUP;

                    // This request is the same as the picks request for round "10" except for the
                    // final action pair, loadResultInvitado.
                    var parameters = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                        new KeyValuePair<string, string>("idJornada", "10"),
                        new KeyValuePair<string, string>("room", room.ToString()),
                        new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                        new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                    });

                    // The request goes through clientLoadResult, a separate client from the one
                    // used for picks.
                    var response = await clientLoadResult.PostAsync(new Uri(uri), parameters);

                    // The body is parsed into LoadResults. If the text does not parse, or
                    // resultado is null, the method goes to the catch.
                    var result = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

                    // Every entry rewrites all eight boxes and the label. With several entries
                    // only the last stays visible, and an empty list leaves the page unchanged.
                    foreach (Resultado qLocal in result.resultado)
                    {


                        // Only the exact string "acierto" turns the box green; any other value,
                        // including an empty string, turns it red. A null partido1 makes Equals
                        // throw, which ends the loop and leaves the later boxes and the label
                        // unchanged.
                        if (qLocal.partido1.Equals("acierto"))
                        {
                            ivC1.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC1.BackgroundColor = Color.Red;
                        }
                        // Slot 2 follows the same rule, reading partido2 into ivC2.
                        if (qLocal.partido2.Equals("acierto"))
                        {
                            ivC2.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC2.BackgroundColor = Color.Red;
                        }
                        if (qLocal.partido3.Equals("acierto"))
                        {
                            ivC3.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC3.BackgroundColor = Color.Red;
                        }
                        if (qLocal.partido4.Equals("acierto"))
                        {
                            ivC4.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC4.BackgroundColor = Color.Red;
                        }
                        // Each slot reads its own partidoN field, so slot 5 depends only on
                        // partido5 whatever the other fields hold.
                        if (qLocal.partido5.Equals("acierto"))
                        {
                            ivC5.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC5.BackgroundColor = Color.Red;
                        }
                        if (qLocal.partido6.Equals("acierto"))
                        {
                            ivC6.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC6.BackgroundColor = Color.Red;
                        }
                        if (qLocal.partido7.Equals("acierto"))
                        {
                            ivC7.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC7.BackgroundColor = Color.Red;
                        }
                        // Slot 8 is the last colored box. The label is written only after all
                        // eight tests pass without an exception.
                        if (qLocal.partido8.Equals("acierto"))
                        {
                            ivC8.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC8.BackgroundColor = Color.Red;
                        }

                        // For example, acierto 6, noacierto 2 and puntos 9 give four lines:
                        // "Resultado ", " Aciertos: 6", " Fallos: 2" and " Puntos: 9". Each of the
                        // last three lines starts with a space because of "\n ". A null field
                        // joins as an empty string.
                        lbResult.Text = "Resultado " + "\n Aciertos: " + qLocal.acierto + "\n Fallos: " + qLocal.noacierto + "\n Puntos: " + qLocal.puntos;
                    }
                }
                catch
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                    }
                }
            
        }

        /// <summary>
        /// Loads the round "11" picks into the same slots, fields and images that round "10" uses.
        /// It clears nothing first, so images checked by an earlier jornada10_1 call
        /// stay checked, and the selection strings take this round's values.
        /// </summary>
        public async void jornada11_1()
        {
            try
            {
                string uri = Settings.GROUP;

                // The only change from the round "10" request is idJornada "11".
                var parameters = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "11"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                });

                var response = await clientLoadPoolsExist.PostAsync(new Uri(uri), parameters);

                var result = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);

                // Only ids 111 to 118 are handled here. Round "10" ids such as 101 fall through,
                // so if the server returned them they would mark nothing.
                foreach (Quiniela qLocal in result.quiniela)
                {

                    // Match 111 fills slot 1. For example, {idPartido: 111, valor: "visitante"}
                    // sets blVP1, checks visitanteP1 and makes selectionP1 "visitante", replacing
                    // any round "10" selection.
                    if (qLocal.idPartido == 111)
                    {
                        // These separate ifs compare ordinally and case-sensitively, so at most
                        // one of the three runs for an entry.
                        if (qLocal.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }
                    // Match 112 fills slot 2.
                    if (qLocal.idPartido == 112)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }
                    // Match 113 fills slot 3.
                    if (qLocal.idPartido == 113)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }
                    // Match 114 fills slot 4.
                    if (qLocal.idPartido == 114)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }
                    // Match 115 fills slot 5.
                    if (qLocal.idPartido == 115)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }
                    }
                    // Match 116 fills slot 6.
                    if (qLocal.idPartido == 116)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }
                    }
                    // Match 117 fills slot 7.
                    if (qLocal.idPartido == 117)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }
                        if (qLocal.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }
                    }
                    // Match 118 fills slot 8.
                    if (qLocal.idPartido == 118)
                    {
                        if (qLocal.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }
                        if (qLocal.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }
                        if (qLocal.valor == "visitante")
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
                // The same alert as the round "10" loader is shown on Android and iOS only. Any
                // exception from the request, the parse or the loop ends up here.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
        }

        /// <summary>
        /// Loads the round "11" outcome into the same eight boxes and label that jornada10_1_loadResult
        /// uses. The colors on screen belong to whichever of the two methods finished last.
        /// </summary>
        public async void jornada11_1_loadResult()
        {
            try
            {
                string uri = Settings.GROUP;

                // This request matches jornada10_1_loadResult except that idJornada is "11".
                var parameters = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "11"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                });

                // If the post fails, the catch below shows an alert and leaves the round "10"
                // colors, or the page's first state, in place.
                var response = await clientLoadResult.PostAsync(new Uri(uri), parameters);

                // The body is parsed into LoadResults whatever the status code. A parse failure or
                // a null resultado list leaves the page unchanged.
                var result = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

                // As in round "10", each entry rewrites every box and the label, so the last entry
                // wins.
                foreach (Resultado qLocal in result.resultado)
                {


                    // Only exactly "acierto" gives green; anything else gives red. A null field
                    // throws, which stops the loop and leaves the remaining boxes and the label
                    // unchanged.
                    if (qLocal.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }
                    if (qLocal.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }
                    if (qLocal.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }
                    if (qLocal.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }
                    if (qLocal.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }
                    if (qLocal.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }
                    if (qLocal.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }
                    // Slot 8 is the last test. After it, the label is written for this entry.
                    if (qLocal.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }

                    // The label uses the same format as round "10", four lines starting with
                    // "Resultado ". Each new entry overwrites the previous entry's totals instead
                    // of adding to them.
                    lbResult.Text = "Resultado " + "\n Aciertos: " + qLocal.acierto + "\n Fallos: " + qLocal.noacierto + "\n Puntos: " + qLocal.puntos;
                }
            }
            catch
            {
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
            }
        }
    }
}
