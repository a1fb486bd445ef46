/*
 * Fills in the group-pool screen for match days 6 and 7 of an invited user by posting form data to
 * the group endpoint and drawing the JSON reply onto page controls. Each method sends four
 * identifying fields (invited user, match day, room, creating user) plus one action field through
 * one of two shared HttpClient fields. The reply is deserialized into LoadResults or LoadPools.
 * The result loaders color eight row markers green or red and write a totals label. The picks
 * loader checks one of three choice images per match and records the choice in per-row flag and
 * selection fields that the rest of the page shares, and any exception inside a method ends it
 * with an alert instead of propagating.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using belvivex.Controllers;
using Plugin.LocalNotifications;
using belvivex.Models;

namespace belvivex.Views
{
    public partial class PoolsGroupSee : ContentPage
    {
      

        /// <summary>
        /// Loads the graded outcome of the invited user's picks for match day 6. It reads
        /// idUsuario_invitado, room and idUsuario_crear from the page, so those must be set before
        /// it runs. Being async void, callers cannot await it or observe when it finishes.
        /// </summary>
        async void jornada6_1_loadResult()
        {
            try
            {
               

                // Settings.GROUP is parsed on every call; a malformed value throws
                // UriFormatException, which the catch below turns into the alert.
                Uri u = new Uri(Settings.GROUP);
                // The day is sent as the literal "6", and the last field's key and value are both
                // loadResultInvitado.
                var content = new FormUrlEncodedContent(new[]
                            {

                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "6"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado"),


                             });
                // clientLoadResult is a page-level client shared with jornada7_1_loadResult. The
                // body is parsed whatever the HTTP status, so a non-JSON body throws in
                // DeserializeObject and lands in the catch.
                HttpResponseMessage responseRequest = await clientLoadResult.PostAsync(u, content);
                // The body is read with .Result after the awaited post. The JSON needs a resultado
                // collection whose entries carry partido1 to partido8, acierto, noacierto and
                // puntos.
                LoadResults results = JsonConvert.DeserializeObject<LoadResults>(responseRequest.Content.ReadAsStringAsync().Result);
                // An empty body deserializes to null, and a missing resultado stays null; either
                // throws here and ends in the alert. Each entry repaints the same eight markers
                // and label, so with several entries the last one stays on screen, and an empty
                // list leaves the page untouched.
                foreach (var res in results.resultado)
                {
                    {

                        // Only the exact, case-sensitive text "acierto" gives green; anything
                        // else, e.g. "Acierto" or an empty string, gives red. A null field throws
                        // and skips the remaining markers and the label.
                        if (res.partido1.Equals("acierto"))
                        {
                            ivC1.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC1.BackgroundColor = Color.Red;
                        }
                        if (res.partido2.Equals("acierto"))
                        {
                            ivC2.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC2.BackgroundColor = Color.Red;
                        }
                        if (res.partido3.Equals("acierto"))
                        {
                            ivC3.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC3.BackgroundColor = Color.Red;
                        }
                        if (res.partido4.Equals("acierto"))
                        {
                            ivC4.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC4.BackgroundColor = Color.Red;
                        }
                        if (res.partido5.Equals("acierto"))
                        {
                            ivC5.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC5.BackgroundColor = Color.Red;
                        }
                        if (res.partido6.Equals("acierto"))
                        {
                            ivC6.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC6.BackgroundColor = Color.Red;
                        }
                        if (res.partido7.Equals("acierto"))
                        {
                            ivC7.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC7.BackgroundColor = Color.Red;
                        }
                        // Markers painted earlier in this entry keep their color even if a later
                        // step throws.
                        if (res.partido8.Equals("acierto"))
                        {
                            ivC8.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC8.BackgroundColor = Color.Red;
                        }

                        // With acierto 5, noacierto 3 and puntos 10 the label shows "Resultado ",
                        // then " Aciertos: 5", " Fallos: 3" and " Puntos: 10" on separate lines.
                        // Null values concatenate as empty text.
                        lbResult.Text = "Resultado \n Aciertos: " + res.acierto + "\n Fallos: " + res.noacierto + "\n Puntos: " + res.puntos;

                    }
                }
            }
            catch
            {
                // Any failure here, whether network, parse or a null field, shows the same long
                // message through the platform IMessage service. Markers already painted stay as
                // they are.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Restores the invited user's saved picks for match day 7 into the pick grid. Match row n
        /// (1 to 8) is keyed by server idPartido 70 + n, so 71 is row 1 and 78 is row 8. Rows with
        /// no matching entry keep their current state.
        /// </summary>
        async void jornada7_1()
        {
            try
            {
               
             

                
                Uri u = new Uri(Settings.GROUP);
                // These are the same identifying fields as the result loaders with day "7", but
                // the action field is loadPoolsInvitado and the reply is read as LoadPools rather
                // than LoadResults.
                var content = new FormUrlEncodedContent(new[]
                            {

                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "7"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado"),


                             });
                // clientLoadPoolsExist is a separate shared client from clientLoadResult.
                HttpResponseMessage responseRequest = await clientLoadPoolsExist.PostAsync(u, content);
                // The reply needs a quiniela collection of entries with idPartido and valor. A
                // null body or missing collection throws at the foreach and ends in the alert.
                LoadPools quiniela = JsonConvert.DeserializeObject<LoadPools>(responseRequest.Content.ReadAsStringAsync().Result);
                foreach (var quin in quiniela.quiniela)
                {
                    {

                        // Within a row the three values are tested independently. A match sets
                        // that option's bl flag to true, shows Checked.png on its image and stores
                        // the value in the row's selection field. Other values change nothing, and
                        // flags are only set here, never cleared.
                        if (quin.idPartido == 71)
                        {
                            // string == is ordinal and case-sensitive, so "Local" matches none of
                            // the three branches.
                            if (quin.valor == "local")
                            {

                                blLP1 = true;
                                localP1.Source = "Checked.png";
                                selectionP1 = "local";
                            }

                            if (quin.valor == "empate")
                            {

                                blEP1 = true;
                                empateP1.Source = "Checked.png";
                                selectionP1 = "empate";
                            }

                            if (quin.valor == "visitante")

                            {
                                blVP1 = true;
                                visitanteP1.Source = "Checked.png";
                                selectionP1 = "visitante";
                            }
                        }
                        // idPartido 72 maps to row 2: blLP2, blEP2, blVP2, the P2 images and
                        // selectionP2.
                        if (quin.idPartido == 72)
                        {
                            if (quin.valor == "local")
                            {

                                blLP2 = true;
                                localP2.Source = "Checked.png";
                                selectionP2 = "local";
                            }

                            if (quin.valor == "empate")
                            {
                                blEP2 = true;
                                empateP2.Source = "Checked.png";
                                selectionP2 = "empate";
                            }

                            if (quin.valor == "visitante")
                            {
                                blVP2 = true;
                                visitanteP2.Source = "Checked.png";
                                selectionP2 = "visitante";
                            }
                        }
                        if (quin.idPartido == 73)
                        {
                            if (quin.valor == "local")
                            {

                                blLP3 = true;
                                localP3.Source = "Checked.png";
                                selectionP3 = "local";
                            }

                            if (quin.valor == "empate")
                            {
                                blEP3 = true;
                                empateP3.Source = "Checked.png";
                                selectionP3 = "empate";
                            }


                            if (quin.valor == "visitante")
                            {
                                blVP3 = true;
                                visitanteP3.Source = "Checked.png";
                                selectionP3 = "visitante";
                            }
                        }
                        // idPartido 74 maps to row 4, following the same 70 + n rule.
                        if (quin.idPartido == 74)
                        {
                            if (quin.valor == "local")
                            {

                                blLP4 = true;
                                localP4.Source = "Checked.png";
                                selectionP4 = "local";
                            }

                            if (quin.valor == "empate")
                            {
                                blEP4 = true;
                                empateP4.Source = "Checked.png";
                                selectionP4 = "empate";
                            }

                            if (quin.valor == "visitante")
                            {
                                blVP4 = true;
                                visitanteP4.Source = "Checked.png";
                                selectionP4 = "visitante";
                            }

                        }
                        if (quin.idPartido == 75)
                        {
                            if (quin.valor == "local")
                            {

                                blLP5 = true;
                                localP5.Source = "Checked.png";
                                selectionP5 = "local";
                            }

                            if (quin.valor == "empate")
                            {
                                blEP5 = true;
                                empateP5.Source = "Checked.png";
                                selectionP5 = "empate";
                            }

                            if (quin.valor == "visitante")
                            {
                                blVP5 = true;
                                visitanteP5.Source = "Checked.png";
                                selectionP5 = "visitante";
                            }
                        }
                        if (quin.idPartido == 76)
                        {
                            if (quin.valor == "local")
                            {

                                blLP6 = true;
                                localP6.Source = "Checked.png";
                                selectionP6 = "local";
                            }

                            if (quin.valor == "empate")
                            {
                                blEP6 = true;
                                empateP6.Source = "Checked.png";
                                selectionP6 = "empate";
                            }

                            if (quin.valor == "visitante")
                            {
                                blVP6 = true;
                                visitanteP6.Source = "Checked.png";
                                selectionP6 = "visitante";
                            }
                        }
                        if (quin.idPartido == 77)
                        {
                            if (quin.valor == "local")
                            {

                                blLP7 = true;
                                localP7.Source = "Checked.png";
                                selectionP7 = "local";
                            }

                            if (quin.valor == "empate")
                            {
                                blEP7 = true;
                                empateP7.Source = "Checked.png";
                                selectionP7 = "empate";
                            }

                            if (quin.valor == "visitante")
                            {
                                blVP7 = true;
                                visitanteP7.Source = "Checked.png";
                                selectionP7 = "visitante";
                            }
                        }
                        // idPartido 78 is the last row; an idPartido outside 71 to 78 matches no
                        // branch and is ignored.
                        if (quin.idPartido == 78)
                        {
                            if (quin.valor == "local")
                            {

                                blLP8 = true;
                                localP8.Source = "Checked.png";
                                selectionP8 = "local";
                            }

                            if (quin.valor == "empate")
                            {
                                blEP8 = true;
                                empateP8.Source = "Checked.png";
                                selectionP8 = "empate";
                            }

                            if(quin.valor == "visitante")
                                {
                                blVP8 = true;
                                visitanteP8.Source = "Checked.png";
                                selectionP8 = "visitante";
                            }
                        }
                    }
                
            }
        }
            catch
            {
                // Device.OS picks the platform. Android and iOS show the same alert, and any other
                // platform shows nothing.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }

                // Rows restored before the failure stay checked, along with their flags and
                // selection values.
                return;
            }
    }

        /// <summary>
        /// Follows the same flow as jornada6_1_loadResult for match day 7 and paints the same eight
        /// markers and label. Whichever of the two loaders finishes last decides what the page
        /// shows.
        /// </summary>
        async void jornada7_1_loadResult()
        {
            try
            {
                

             
                Uri u = new Uri(Settings.GROUP);
                // Only idJornada differs from the day 6 request; the other four fields are
                // identical.
                var content = new FormUrlEncodedContent(new[]
                               {

                            new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                            new KeyValuePair<string, string>("idJornada", "7"),
                            new KeyValuePair<string, string>("room", room.ToString()),
                            new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                            new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado"),


                             });
                HttpResponseMessage responseRequest = await clientLoadResult.PostAsync(u, content);
                // The reply is parsed into LoadResults with the same field requirements as day 6,
                // and null or non-JSON bodies end in the alert.
                LoadResults results = JsonConvert.DeserializeObject<LoadResults>(responseRequest.Content.ReadAsStringAsync().Result);
                foreach (var res in results.resultado)
                {
                    {

                        // Marker n follows partidoN of the entry. For example, partido1 "acierto"
                        // and partido2 "x" give a green ivC1 and a red ivC2.
                        if (res.partido1.Equals("acierto"))
                        {
                            ivC1.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC1.BackgroundColor = Color.Red;
                        }
                        if (res.partido2.Equals("acierto"))
                        {
                            ivC2.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC2.BackgroundColor = Color.Red;
                        }
                        if (res.partido3.Equals("acierto"))
                        {
                            ivC3.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC3.BackgroundColor = Color.Red;
                        }
                        if (res.partido4.Equals("acierto"))
                        {
                            ivC4.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC4.BackgroundColor = Color.Red;
                        }
                        if (res.partido5.Equals("acierto"))
                        {
                            ivC5.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC5.BackgroundColor = Color.Red;
                        }
                        if (res.partido6.Equals("acierto"))
                        {
                            ivC6.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC6.BackgroundColor = Color.Red;
                        }
                        if (res.partido7.Equals("acierto"))
                        {
                            ivC7.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC7.BackgroundColor = Color.Red;
                        }
                        if (res.partido8.Equals("acierto"))
                        {
                            ivC8.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC8.BackgroundColor = Color.Red;
                        }

                        // This overwrites lbResult, the same label the day 6 loader writes. With
                        // acierto 6, noacierto 2 and puntos 12 it reads Aciertos: 6, Fallos: 2,
                        // Puntos: 12.
                        lbResult.Text = "Resultado \n Aciertos: " + res.acierto + "\n Fallos: " + res.noacierto + "\n Puntos: " + res.puntos;

                    }
                }
            }
            catch
            {
                // Unlike jornada7_1, this catch shows the alert on every platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
