/*
 * Sends and reads a user's picks for the first two jornadas of a group pool. Every request is a
 * form-encoded POST to the single Settings.GROUP endpoint, and a flag field (saveUpdateGroupPools,
 * saveGroupPools, loadResult or loadPools) selects the server action. The save methods take match
 * ids from loadMatches.partidos and pair them with the page's selectionP1 to selectionP8 fields,
 * so the matches must be loaded and the picks set before a save runs. The load methods write back
 * into the same page fields and controls: jornada2_1 restores earlier picks into the selection
 * fields and check images, and jornada1_1_loadResult colours the eight result circles. Exceptions
 * raised inside their try blocks end in the same toast through IMessage.LongAlert and are not
 * passed on to the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using belvivex.Models;
using Newtonsoft.Json;
using belvivex.Controllers;
using Plugin.LocalNotifications;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Acr.UserDialogs;
using FFImageLoading.Transformations;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Threading.Tasks;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {

        /// <summary>
        /// Saves the jornada 1 picks with the saveUpdateGroupPools action, mapping match ids 11 to
        /// 18 onto slots P1 to P8. The server reply is stored in poolsSave, so a caller that awaits
        /// this task can read it afterwards.
        /// </summary>
        async Task jornada1_1_update()
        {
            // The loop runs outside the try, so a null loadMatches or partidos throws to the
            // caller instead of showing the toast. A slot whose id is not in the list keeps its
            // earlier value, which may have been set by the jornada 2 save.
            foreach (Partido item in loadMatches.partidos)
            {
                // Ids are tied to slots: 11 goes to P1, 12 to P2, and so on up to 18 in P8.
                // Concatenating with an empty string turns the number into text, so 11 becomes
                // "11".
                if (item.idPartido == 11)
                {
                    idPartidoP1 = "" + item.idPartido;
                }
                if (item.idPartido == 12)
                {
                    idPartidoP2 = "" + item.idPartido;
                }
                if (item.idPartido == 13)
                {
                    idPartidoP3 = "" + item.idPartido;
                }
                if (item.idPartido == 14)
                {
                    idPartidoP4 = "" + item.idPartido;
                }
                if (item.idPartido == 15)
                {
                    idPartidoP5 = "" + item.idPartido;
                }
                if (item.idPartido == 16)
                {
                    idPartidoP6 = "" + item.idPartido;
                }
                if (item.idPartido == 17)
                {
                    idPartidoP7 = "" + item.idPartido;
                }
                if (item.idPartido == 18)
                {
                    idPartidoP8 = "" + item.idPartido;
                }
            }

            // Everything from here on, including the ToString calls on email, room and
            // idUsuario_crear, is covered by the catch below.
            try
            {
                //Codigo de Save

                var client = new HttpClient();
                // Every request in this file goes to this same URI, and the server tells the
                // actions apart by the flag field at the end of each form.
                var uri = new Uri(Settings.GROUP);
                // Each slot's match id is paired with its pick. Email, room and idUsuario_crear
                // identify the user and the group, and idJornada is fixed at "1" for this save.
                var userInfo = new FormUrlEncodedContent(new[]
                {
                    //partido 1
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
                    new KeyValuePair<string, string>("idJornada", "1"),

                    new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools"),
                    });

                // The POST is awaited, so the page is not blocked while the request is in flight.
                var response = await client.PostAsync(uri, userInfo);
                // The body is kept as raw text. Success requires it to be exactly "1", with no
                // trimming, so a reply such as "1\n" counts as a failure.
                var responcr = response.Content.ReadAsStringAsync().Result;
                // The client is created for this one request and is disposed as soon as the body
                // has been read.
                client.Dispose();

                // poolsSave is set before the check, so it holds the server's text whether or not
                // the save succeeded.
                poolsSave = responcr;
                // Any other reply, including an empty body, shows the toast. The method then
                // returns normally and does not retry.
                if (!responcr.Equals("1"))
                {
                    // Both platform branches show the same message. On any other platform no toast
                    // appears.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }

                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                }

                /**
                *  Fin codigo de save
                */
            }
            catch
            {
                // Network errors and null user fields end up here and get the same toast as a
                // rejected save.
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
        /// Fetches and shows the scored result of jornada 1. Because it is async void, the caller
        /// cannot await it or observe its exceptions, so all error handling happens in the catch
        /// below.
        /// </summary>
        async void jornada1_1_loadResult()
        {
            try
            {
                // The detail button is shown and the picks panel hidden before the request starts,
                // so the page switches to result mode at once. The catch reverses both if anything
                // fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                // Same endpoint as the saves. The loadResult field at the end of the form selects
                // the action.
                var uri = new Uri(Settings.GROUP);

                var userInfo = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "1"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),

                    new KeyValuePair<string, string>("loadResult", "loadResult"),
                });

                // Uses the shared clientLoadResult field instead of a new client, so nothing is
                // disposed here.
                var response = await clientLoadResult.PostAsync(uri, userInfo);
                var responcr = response.Content.ReadAsStringAsync().Result;

                // The body must be JSON that matches LoadResults. A parse error or a null
                // resultado list sends control to the catch.
                LoadResults requests = JsonConvert.DeserializeObject<LoadResults>(responcr);

                //colores de los circulos y resultados de los aciertos

                foreach (Resultado item in requests.resultado)
                {
                    // Each partidoN value is compared with "acierto". Any other value, including
                    // an empty string, turns circle N red, and a null value throws into the catch.
                    if (item.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    // Circle 2 follows the same green or red rule for partido2, and the same holds
                    // for circles 3 to 8 below.
                    if (item.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }
                    if (item.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }
                    if (item.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }
                    if (item.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }
                    if (item.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }
                    if (item.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }
                    // The eighth circle is the last one coloured. The result has no field beyond
                    // partido8.
                    if (item.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }

                    // If resultado has several entries, each pass overwrites the circles and this
                    // label, so the last entry wins. An empty list leaves them as they were.
                    // Example: acierto 5, noacierto 3 and puntos 15 produce the lines "Resultado",
                    // " Aciertos: 5", " Fallos: 3" and " Puntos: 15".
                    lbResult.Text = "Resultado \n" + " Aciertos: " + item.acierto + "\n" + " Fallos: " + item.noacierto + "\n" + " Puntos: " + item.puntos;
                }
            }
            catch
            {
                // Undoes the view switch made at the start, so the picks panel is visible again.
                btnDetail.IsVisible = false;
                slPools.IsVisible = true;
                // No platform check here, unlike the other catches. The toast is requested on
                // every platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }

        }

        /// <summary>
        /// Saves the jornada 2 picks in the same way as jornada1_1_update. Here ids 21 to 28 fill
        /// slots P1 to P8, idJornada is "2", and the action flag is saveGroupPools.
        /// </summary>
        async Task jornada2_0()
        {
            // As in jornada 1, this loop is outside the try, and any slot whose id is missing
            // keeps its previous value.
            foreach (Partido item in loadMatches.partidos)
            {
                // 21 maps to P1 and 28 to P8. These are the same slot fields used by jornada 1, so
                // whichever save runs last decides what they hold.
                if (item.idPartido == 21)
                {
                    idPartidoP1 = "" + item.idPartido;
                }
                if (item.idPartido == 22)
                {
                    idPartidoP2 = "" + item.idPartido;
                }
                if (item.idPartido == 23)
                {
                    idPartidoP3 = "" + item.idPartido;
                }
                if (item.idPartido == 24)
                {
                    idPartidoP4 = "" + item.idPartido;
                }
                if (item.idPartido == 25)
                {
                    idPartidoP5 = "" + item.idPartido;
                }
                if (item.idPartido == 26)
                {
                    idPartidoP6 = "" + item.idPartido;
                }
                if (item.idPartido == 27)
                {
                    idPartidoP7 = "" + item.idPartido;
                }
                if (item.idPartido == 28)
                {
                    idPartidoP8 = "" + item.idPartido;
                }
            }

            try
            {
                //Codigo de Save

                var client = new HttpClient();
                var uri = new Uri(Settings.GROUP);
                // Field names and order match the jornada 1 request. Only idJornada and the action
                // flag differ.
                var userInfo = new FormUrlEncodedContent(new[]
                {
                    //partido 1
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
                    new KeyValuePair<string, string>("idJornada", "2"),

                    new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools"),
                    });

                // Same pattern as jornada 1: the POST is awaited, then the body is read as text.
                var response = await client.PostAsync(uri, userInfo);
                var responcr = response.Content.ReadAsStringAsync().Result;

                // As in jornada 1, poolsSave receives the raw reply and "1" is the value that
                // means success.
                poolsSave = responcr;
                if (!responcr.Equals("1"))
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

                /**
                *  Fin codigo de save
                */
            }
            catch
            {
                // Exceptions thrown in the try, such as from a failed request or a null user
                // field, lead to the same toast as a rejected reply.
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
        /// Loads any picks already stored for jornada 2 (loadPools action) and restores them on
        /// screen. It also refills selectionP1 to selectionP8, so a later jornada2_0 call sends
        /// them again unless the user changes them. It posts through the shared
        /// clientLoadPoolsExist field and, being async void, reports failure only through the
        /// toast.
        /// </summary>
        async void jornada2_1()
        {
            try
            {
                var uri = new Uri(Settings.GROUP);

                // Same identifying fields as the result request, with idJornada fixed at "2".
                var userInfo = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "2"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),

                    new KeyValuePair<string, string>("loadPools", "loadPools"),
                });

                var response = await clientLoadPoolsExist.PostAsync(uri, userInfo);
                var responcr = response.Content.ReadAsStringAsync().Result;

                // The reply must be JSON for LoadPools. In each quiniela entry, idPartido chooses
                // the slot and valor chooses the option.
                LoadPools requests = JsonConvert.DeserializeObject<LoadPools>(responcr);

                // Entries whose idPartido is outside 21 to 28, or whose valor is not "local",
                // "empate" or "visitante", are skipped without error.
                foreach (Quiniela item in requests.quiniela)
                {
                    //selecision de la quiniela1

                    if (item.idPartido == 21)
                    {
                        // For a matching option, the flag for that option is set, its image
                        // becomes Checked.png, and selectionP1 takes the same word the save sends.
                        // Example: idPartido 21 with valor "empate" sets blEP1, checks empateP1
                        // and sets selectionP1 to "empate". Flags and images of the other options
                        // are not cleared here, so two entries for one match can leave two options
                        // checked while selectionP1 holds the last one.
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
                        }
                    }
                    //selecision de la quiniela2
                    if (item.idPartido == 22)
                    {
                        // Match 22 fills slot 2 by the same rule, and each block below moves on by
                        // one id and one slot.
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
                    //selecision de la quiniela3
                    if (item.idPartido == 23)
                    {
                        // Match 23 restores into slot 3, using the local, empate and visitante
                        // controls numbered 3.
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
                    //selecision de la quiniela4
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
                    //selecision de la quiniela5
                    if (item.idPartido == 25)
                    {
                        // Match 25 restores into slot 5. The value string is copied as-is into
                        // selectionP5.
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
                    //selecision de la quiniela6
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
                    //selecision de la quiniela7
                    if (item.idPartido == 27)
                    {
                        // Match 27 restores into slot 7.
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
                    //selecision de la quiniela8
                    if (item.idPartido == 28)
                    {
                        // Match 28 is the last slot. Higher ids fall through every check and are
                        // ignored.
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
                // Any exception, such as a parse error or a null quiniela list, shows the toast.
                // Picks already restored before the failure stay on screen and in the selection
                // fields.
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
