/*
 * Loads a guest's saved picks for jornada 15 and their grading from the group endpoint, and shows
 * both on the page's nine match rows. jornada15_1 posts the guest, room and creator ids. It marks
 * the chosen option of each match with a checked image, a flag and a selection string.
 * jornada15_1_loadResult posts the same ids, colours each row green or red and fills the summary
 * label. The two methods share only the page's fields and controls. The first writes image sources
 * and selection state, the second writes background colours and label text, so they touch
 * different properties and can finish in either order. A failure in either request is reported
 * with the same long alert through the IMessage dependency service.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Newtonsoft.Json;
using belvivex.Controllers;
using belvivex.Models;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {        
        /// <summary>
        /// Fetches the picks stored for this guest in jornada 15 and shows each one in the UI.
        /// Because it is async void, it returns to its caller at the first await and cannot be
        /// awaited. Anything that depends on selectionP1J15 to selectionP9J15 being filled has to
        /// run after the response is handled, not after this call returns. Flags and images are
        /// only ever set here, never reset, so calling it twice leaves earlier marks in place.
        /// </summary>
        async void jornada15_1()
        {
            
            // Everything from building the Uri to the last control update sits in this try. A bad
            // URL, a network error, malformed JSON or a null dereference therefore ends in the
            // catch below. Otherwise the exception would escape an async void method, where no
            // caller could catch it.
            try 
            {
               
                // new Uri throws on a malformed Settings.GROUP value, which also lands in the
                // catch.
                var uri = new Uri(Settings.GROUP);

                // Form-encoded body with the guest id, jornada 15, the room, the creator id and a
                // marker pair whose key and value are both loadPoolsInvitado. That marker is the
                // only field that differs from the jornada15_1_loadResult request, which sends
                // loadResultInvitado instead.
                HttpContent postContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),                    
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                });

                // Sent through the shared clientLoadPoolsExist field. The body is read whatever
                // the HTTP status is, so a non-JSON error body fails in DeserializeObject and
                // reaches the catch.
                var response = await clientLoadPoolsExist.PostAsync(uri, postContent);

                // Blocks on .Result to read the body, parses it as LoadPools and walks its
                // quiniela list. An empty list changes nothing on screen. A literal JSON null
                // makes DeserializeObject return null, and reading .quiniela then throws into the
                // catch.
                foreach (var item in JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result).quiniela)
                {
                    // Match ids 151 to 159 map one to one onto rows P1J15 to P9J15, and an item
                    // with any other idPartido passes through every branch without effect. For
                    // example, an item with idPartido 153 and valor "empate" sets blEP3J15, shows
                    // the checked image on empateP3J15 and stores "empate" in selectionP3J15.
                    if (item.idPartido == 151)
                    {
                        // The three tests are separate ifs using ==, so matching is exact and
                        // case-sensitive. A valor such as "Local", null or empty hits none of them
                        // and leaves the row untouched. If the list holds two items for the same
                        // match with different values, both flags end up true and selectionP1J15
                        // keeps whichever came last.
                        if (item.valor == "local") {
                            blLP1J15 = true;
                            // Assigning a string to Source relies on the implicit Xamarin.Forms
                            // conversion to a file-based ImageSource for the bundled Checked.png.
                            localP1J15.Source = "Checked.png";
                            selectionP1J15 = "local";
                        }
                        if (item.valor == "empate") {
                            blEP1J15 = true;
                            empateP1J15.Source = "Checked.png";
                            selectionP1J15 = "empate";
                        }
                        if (item.valor == "visitante") {
                            blVP1J15 = true;
                            visitanteP1J15.Source = "Checked.png";
                            selectionP1J15 = "visitante";
                        }
                    }
                    // Row 2 repeats the three checks of row 1 on its own flag, image and selection
                    // fields, as do rows 3 to 9. A change to one row's handling has to be copied
                    // to all nine.
                    if (item.idPartido == 152)
                    {
                        if (item.valor == "local") {
                            blLP2J15 = true;
                            localP2J15.Source = "Checked.png";
                            selectionP2J15 = "local";
                        }
                        if (item.valor == "empate") {
                            blEP2J15 = true;
                            empateP2J15.Source = "Checked.png";
                            selectionP2J15 = "empate";
                        }
                        if (item.valor == "visitante") {
                            blVP2J15 = true;
                            visitanteP2J15.Source = "Checked.png";
                            selectionP2J15 = "visitante";
                        }
                    }
                    if (item.idPartido == 153)
                    {
                        if (item.valor == "local") {
                            blLP3J15 = true;
                            localP3J15.Source = "Checked.png";
                            selectionP3J15 = "local";
                        }
                        if (item.valor == "empate") {
                            blEP3J15 = true;
                            empateP3J15.Source = "Checked.png";
                            selectionP3J15 = "empate";
                        }
                        if (item.valor == "visitante") {
                            blVP3J15 = true;
                            visitanteP3J15.Source = "Checked.png";
                            selectionP3J15 = "visitante";
                        }
                    }
                    if (item.idPartido == 154)
                    {
                        if (item.valor == "local") {
                            blLP4J15 = true;
                            localP4J15.Source = "Checked.png";
                            selectionP4J15 = "local";
                        }
                        if (item.valor == "empate") {
                            blEP4J15 = true;
                            empateP4J15.Source = "Checked.png";
                            selectionP4J15 = "empate";
                        }
                        if (item.valor == "visitante") {
                            blVP4J15 = true;
                            visitanteP4J15.Source = "Checked.png";
                            selectionP4J15 = "visitante";
                        }
                    }
                    if (item.idPartido == 155)
                    {
                        if (item.valor == "local") {
                            blLP5J15 = true;
                            localP5J15.Source = "Checked.png";
                            selectionP5J15 = "local";
                        }
                        if (item.valor == "empate") {
                            blEP5J15 = true;
                            empateP5J15.Source = "Checked.png";
                            selectionP5J15 = "empate";
                        }
                        if (item.valor == "visitante") {
                            blVP5J15 = true;
                            visitanteP5J15.Source = "Checked.png";
                            selectionP5J15 = "visitante";
                        }
                    }
                    if (item.idPartido == 156)
                    {
                        if (item.valor == "local") {
                            blLP6J15 = true;
                            localP6J15.Source = "Checked.png";
                            selectionP6J15 = "local";
                        }
                        if (item.valor == "empate") {
                            blEP6J15 = true;
                            empateP6J15.Source = "Checked.png";
                            selectionP6J15 = "empate";
                        }
                        if (item.valor == "visitante") {
                            blVP6J15 = true;
                            visitanteP6J15.Source = "Checked.png";
                            selectionP6J15 = "visitante";
                        }
                    }
                    if (item.idPartido == 157)
                    {
                        if (item.valor == "local") {
                            blLP7J15 = true;
                            localP7J15.Source = "Checked.png";
                            selectionP7J15 = "local";
                        }
                        if (item.valor == "empate") {
                            blEP7J15 = true;
                            empateP7J15.Source = "Checked.png";
                            selectionP7J15 = "empate";
                        }
                        if (item.valor == "visitante") {
                            blVP7J15 = true;
                            visitanteP7J15.Source = "Checked.png";
                            selectionP7J15 = "visitante";
                        }
                    }
                    if (item.idPartido == 158)
                    {
                        if (item.valor == "local") {
                            blLP8J15 = true;
                            localP8J15.Source = "Checked.png";
                            selectionP8J15 = "local";
                        }
                        if (item.valor == "empate") {
                            blEP8J15 = true;
                            empateP8J15.Source = "Checked.png";
                            selectionP8J15 = "empate";
                        }
                        if (item.valor == "visitante") {
                            blVP8J15 = true;
                            visitanteP8J15.Source = "Checked.png";
                            selectionP8J15 = "visitante";
                        }
                    }
                    if (item.idPartido == 159)
                    {
                        if (item.valor == "local") {
                            blLP9J15 = true;
                            localP9J15.Source = "Checked.png";
                            selectionP9J15 = "local";
                        }
                        if (item.valor == "empate") {
                            blEP9J15 = true;
                            empateP9J15.Source = "Checked.png";
                            selectionP9J15 = "empate";
                        }
                        if (item.valor == "visitante") {
                            blVP9J15 = true;
                            visitanteP9J15.Source = "Checked.png";
                            selectionP9J15 = "visitante";
                        }
                    }
                }
            }
            catch
            {
                // Only Android and iOS get the alert, with the same text on both. On any other
                // platform the exception is dropped without a message.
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
        /// Fetches the grading of the guest's jornada 15 picks and colours the rows. It posts the
        /// same four ids as jornada15_1 with the loadResultInvitado marker, through its own
        /// clientLoadResult field, so both requests can be in flight at once. Each item received
        /// repaints every row regardless of what was shown before.
        /// </summary>
        async void jornada15_1_loadResult() 
        {            
            try
            {
                var uri = new Uri(Settings.GROUP);

                HttpContent postContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),                    
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                });

                // Like the pick request, the body is parsed without looking at the HTTP status.
                var response = await clientLoadResult.PostAsync(uri, postContent);

                // Each item in resultado repaints all nine rows and rewrites the summary, so with
                // several items only the last one stays visible. An empty list leaves the colours
                // and the label as they were.
                foreach (var item in JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result).resultado)
                {
                    // string.Equals here is ordinal and case-sensitive: only the exact text
                    // "acierto" gives green. Anything else, including "Acierto", an empty string
                    // or another word, gives red. A null partido1 throws NullReferenceException,
                    // which skips the remaining rows and shows the error alert.
                    if (item.partido1.Equals("acierto"))
                    {
                        // A row is the lbL1J15 label, the three option images and the lbV1J15
                        // label. All five get the same colour so the whole row reads as one
                        // outcome.
                        lbL1J15.BackgroundColor = Color.Green;
                        localP1J15.BackgroundColor = Color.Green;
                        empateP1J15.BackgroundColor = Color.Green;
                        visitanteP1J15.BackgroundColor = Color.Green;
                        lbV1J15.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        // Red is the fallback for every value other than "acierto", not the reply
                        // to one specific word.
                        lbL1J15.BackgroundColor = Color.Red;
                        localP1J15.BackgroundColor = Color.Red;
                        empateP1J15.BackgroundColor = Color.Red;
                        visitanteP1J15.BackgroundColor = Color.Red;
                        lbV1J15.BackgroundColor = Color.Red;
                    }

                    if (item.partido2.Equals("acierto"))
                    {
                        lbL2J15.BackgroundColor = Color.Green;
                        localP2J15.BackgroundColor = Color.Green;
                        empateP2J15.BackgroundColor = Color.Green;
                        visitanteP2J15.BackgroundColor = Color.Green;
                        lbV2J15.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL2J15.BackgroundColor = Color.Red;
                        localP2J15.BackgroundColor = Color.Red;
                        empateP2J15.BackgroundColor = Color.Red;
                        visitanteP2J15.BackgroundColor = Color.Red;
                        lbV2J15.BackgroundColor = Color.Red;
                    }

                    if (item.partido3.Equals("acierto"))
                    {
                        lbL3J15.BackgroundColor = Color.Green;
                        localP3J15.BackgroundColor = Color.Green;
                        empateP3J15.BackgroundColor = Color.Green;
                        visitanteP3J15.BackgroundColor = Color.Green;
                        lbV3J15.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL3J15.BackgroundColor = Color.Red;
                        localP3J15.BackgroundColor = Color.Red;
                        empateP3J15.BackgroundColor = Color.Red;
                        visitanteP3J15.BackgroundColor = Color.Red;
                        lbV3J15.BackgroundColor = Color.Red;
                    }

                    if (item.partido4.Equals("acierto"))
                    {
                        lbL4J15.BackgroundColor = Color.Green;
                        localP4J15.BackgroundColor = Color.Green;
                        empateP4J15.BackgroundColor = Color.Green;
                        visitanteP4J15.BackgroundColor = Color.Green;
                        lbV4J15.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL4J15.BackgroundColor = Color.Red;
                        localP4J15.BackgroundColor = Color.Red;
                        empateP4J15.BackgroundColor = Color.Red;
                        visitanteP4J15.BackgroundColor = Color.Red;
                        lbV4J15.BackgroundColor = Color.Red;
                    }

                    if (item.partido5.Equals("acierto"))
                    {
                        lbL5J15.BackgroundColor = Color.Green;
                        localP5J15.BackgroundColor = Color.Green;
                        empateP5J15.BackgroundColor = Color.Green;
                        visitanteP5J15.BackgroundColor = Color.Green;
                        lbV5J15.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL5J15.BackgroundColor = Color.Red;
                        localP5J15.BackgroundColor = Color.Red;
                        empateP5J15.BackgroundColor = Color.Red;
                        visitanteP5J15.BackgroundColor = Color.Red;
                        lbV5J15.BackgroundColor = Color.Red;
                    }

                    if (item.partido6.Equals("acierto"))
                    {
                        lbL6J15.BackgroundColor = Color.Green;
                        localP6J15.BackgroundColor = Color.Green;
                        empateP6J15.BackgroundColor = Color.Green;
                        visitanteP6J15.BackgroundColor = Color.Green;
                        lbV6J15.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL6J15.BackgroundColor = Color.Red;
                        localP6J15.BackgroundColor = Color.Red;
                        empateP6J15.BackgroundColor = Color.Red;
                        visitanteP6J15.BackgroundColor = Color.Red;
                        lbV6J15.BackgroundColor = Color.Red;
                    }

                    if (item.partido7.Equals("acierto"))
                    {
                        lbL7J15.BackgroundColor = Color.Green;
                        localP7J15.BackgroundColor = Color.Green;
                        empateP7J15.BackgroundColor = Color.Green;
                        visitanteP7J15.BackgroundColor = Color.Green;
                        lbV7J15.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL7J15.BackgroundColor = Color.Red;
                        localP7J15.BackgroundColor = Color.Red;
                        empateP7J15.BackgroundColor = Color.Red;
                        visitanteP7J15.BackgroundColor = Color.Red;
                        lbV7J15.BackgroundColor = Color.Red;
                    }

                    if (item.partido8.Equals("acierto"))
                    {
                        lbL8J15.BackgroundColor = Color.Green;
                        localP8J15.BackgroundColor = Color.Green;
                        empateP8J15.BackgroundColor = Color.Green;
                        visitanteP8J15.BackgroundColor = Color.Green;
                        lbV8J15.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL8J15.BackgroundColor = Color.Red;
                        localP8J15.BackgroundColor = Color.Red;
                        empateP8J15.BackgroundColor = Color.Red;
                        visitanteP8J15.BackgroundColor = Color.Red;
                        lbV8J15.BackgroundColor = Color.Red;
                    }

                    if (item.partido9.Equals("acierto"))
                    {
                        lbL9J15.BackgroundColor = Color.Green;
                        localP9J15.BackgroundColor = Color.Green;
                        empateP9J15.BackgroundColor = Color.Green;
                        visitanteP9J15.BackgroundColor = Color.Green;
                        lbV9J15.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        lbL9J15.BackgroundColor = Color.Red;
                        localP9J15.BackgroundColor = Color.Red;
                        empateP9J15.BackgroundColor = Color.Red;
                        visitanteP9J15.BackgroundColor = Color.Red;
                        lbV9J15.BackgroundColor = Color.Red;
                    }

                    // Built by plain concatenation from the item's acierto, noacierto and puntos,
                    // so a null value shows as nothing after its caption. For acierto 6, noacierto
                    // 3 and puntos 6, the label reads "Resultado " and then " Aciertos: 6", "
                    // Fallos: 3" and " Puntos: 6" on separate lines.
                    lbResultJ15.Text = "Resultado \n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto + "\n Puntos: " + item.puntos;
                }
            }
            catch
            {
                // Unlike jornada15_1, this catch shows the alert on every platform without an OS
                // check.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }
    }
}
