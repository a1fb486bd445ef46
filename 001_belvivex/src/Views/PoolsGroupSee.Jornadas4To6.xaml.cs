/*
 * Loads the guest's stored picks for rounds five and six and the graded results for rounds four
 * and five into the shared PoolsGroupSee page. Each method builds a form with the guest id, round
 * number, room and creator id, plus a key that selects the request kind, and posts it to
 * Settings.GROUP. Pick loaders send loadPoolsInvitado through clientLoadPoolsExist, read back a
 * quiniela list and map each match id onto one of eight on-screen slots. Result loaders send
 * loadResultInvitado through clientLoadResult, read a resultado list and turn it into eight
 * coloured indicators and a text summary. The methods share the page's fields, such as the blLP,
 * blEP and blVP flags, the selectionP strings and the ivC views. Each catches its own errors and
 * reports them with an IMessage toast.
 */
using Acr.UserDialogs;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{ 
	public partial class PoolsGroupSee : ContentPage
	{
        /// <summary>
        /// Marks the guest's saved picks for round 5 on the page. It is async void, so callers
        /// can't wait for it; any code that reads the selectionP fields right after calling it may
        /// see them before the reply has arrived.
        /// </summary>
        async void jornada5_1()
        {
            // The whole body runs inside the try, so a bad Settings.GROUP value, a network error
            // or an unexpected reply all end in the same toast.
            try
            {
                Uri myUri = new Uri(Settings.GROUP);
                // The pairs are encoded as application/x-www-form-urlencoded. idJornada is the
                // fixed string "5", and the final key and value are identical; that key is what
                // separates this pick request from a result request.
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "5"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                });

                // The response status is not examined; the body is parsed whatever the status code
                // is.
                var response = await clientLoadPoolsExist.PostAsync(myUri, content);

                // The body is read as a string after the awaited post has returned.
                var resultJC = response.Content.ReadAsStringAsync().Result;
                // A reply that isn't JSON, or that is missing the quiniela array, leads either to
                // a parse exception here or to a null reference in the loop below, and both end in
                // the catch.
                var userAdd = JsonConvert.DeserializeObject<LoadPools>(resultJC);

                // One entry per saved match pick is expected. An empty list leaves every slot as
                // it was, and an entry whose idPartido falls outside 51 to 58 is skipped.
                foreach (var resul in userAdd.quiniela)
                {
                    // Round 5 numbers its matches 51 to 58. Subtracting 50 gives the slot, so 51
                    // fills P1 and, for example, 55 fills P5.
                    if (resul.idPartido == 51)
                    {
                        // The comparison is an exact, case-sensitive string equality. A null valor
                        // simply fails all three tests, without throwing.
                        if (resul.valor == "local")
                        {
                            // The flag, the checked image and the selection string are set
                            // together, so the three always agree on which option is chosen for
                            // the slot.
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }

                        // The three tests are separate ifs rather than else-ifs, but since valor
                        // can equal only one string, at most one of them fires per entry. A second
                        // entry for the same match would set another flag without clearing the
                        // first.
                        if (resul.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }

                    }

                    // Match 52 fills slot P2 with the same three-way choice.
                    if (resul.idPartido == 52)
                    {
                        if (resul.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }

                    }

                    if (resul.idPartido == 53)
                    {
                        if (resul.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }

                    }

                    if (resul.idPartido == 54)
                    {
                        if (resul.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }

                    }

                    if (resul.idPartido == 55)
                    {
                        if (resul.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }

                    }

                    if (resul.idPartido == 56)
                    {
                        if (resul.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }

                    }

                    if (resul.idPartido == 57)
                    {
                        if (resul.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }

                    }

                    // Match 58 is the last one; it fills slot P8.
                    if (resul.idPartido == 58)
                    {
                        if (resul.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }

                        if (resul.valor == "visitante")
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
                // Outside Android and iOS, neither branch matches and no message is shown. Slots
                // already filled before the failure keep their values.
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
        /// Shows round 4's graded results. It posts loadResultInvitado with idJornada "4" and then
        /// colours ivC1 to ivC8 and fills lbResult from the reply.
        /// </summary>
        async void jornada4_1_loadResult()
        {
            try
            {
                Uri myUri = new Uri(Settings.GROUP);
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "4"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                });

                // Results come through clientLoadResult, the client the round 2 and round 3 result
                // loaders also use.
                var response = await clientLoadResult.PostAsync(myUri, content);

                var resultJC = response.Content.ReadAsStringAsync().Result;
                // The reply must hold a resultado array. A missing array makes the foreach throw,
                // which ends in the catch.
                var userAdd = JsonConvert.DeserializeObject<LoadResults>(resultJC);

                // Each entry repaints all eight indicators and rewrites the label, so when the
                // list has several entries the last one decides what is shown. An empty list
                // leaves the page unchanged.
                foreach (var resul in userAdd.resultado)
                {
                    // Only the exact string "acierto" gives green; anything else, including an
                    // empty string, gives red. A null partido1 throws here, and the catch then
                    // shows the toast while earlier colours stay.
                    if (resul.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    if (resul.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }

                    if (resul.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }

                    if (resul.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }

                    if (resul.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }

                    if (resul.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }

                    if (resul.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }

                    // The eighth indicator is the last one, which is why there are exactly eight
                    // partido fields to check.
                    if (resul.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }

                    // The label joins three counters on separate lines. For example, acierto 6,
                    // noacierto 2 and puntos 12 give "Resultado" followed by " Aciertos: 6", "
                    // Fallos: 2" and " Puntos: 12", each value shown as its ToString text.
                    lbResult.Text = "Resultado \n Aciertos: " + resul.acierto + "\n Fallos: " + resul.noacierto + "\n Puntos: " + resul.puntos;
                }
            }
            catch
            {
                // Unlike the pick loaders, this catch shows the toast without checking the
                // platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Identical to the round 4 result loader apart from idJornada "5"; a change to the colour
        /// rules or the label format has to be made in every result loader.
        /// </summary>
        async void jornada5_1_loadResult()
        {
            try
            {
                Uri myUri = new Uri(Settings.GROUP);
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "5"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResultInvitado", "loadResultInvitado")
                });

                // The result request goes through clientLoadResult, like the other result loaders.
                var response = await clientLoadResult.PostAsync(myUri, content);

                var resultJC = response.Content.ReadAsStringAsync().Result;
                var userAdd = JsonConvert.DeserializeObject<LoadResults>(resultJC);

                foreach (var resul in userAdd.resultado)
                {
                    if (resul.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    if (resul.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }

                    if (resul.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }

                    if (resul.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }

                    if (resul.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }

                    if (resul.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }

                    if (resul.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }

                    if (resul.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }

                    // The label is overwritten on each entry, so only the last entry's counters
                    // remain.
                    lbResult.Text = "Resultado \n Aciertos: " + resul.acierto + "\n Fallos: " + resul.noacierto + "\n Puntos: " + resul.puntos;
                }
            }
            catch
            {
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Restores the guest's saved picks for round 6 into slots P1 to P8, following the same
        /// rules as the round 5 pick loader.
        /// </summary>
        async void jornada6_1()
        {
            try
            {
                Uri myUri = new Uri(Settings.GROUP);
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                    new KeyValuePair<string, string>("idJornada", "6"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPoolsInvitado", "loadPoolsInvitado")
                });

                // The request uses clientLoadPoolsExist, shared with the other pick loaders.
                var response = await clientLoadPoolsExist.PostAsync(myUri, content);

                var resultJC = response.Content.ReadAsStringAsync().Result;
                var userAdd = JsonConvert.DeserializeObject<LoadPools>(resultJC);

                foreach (var resul in userAdd.quiniela)
                {
                    // Round 6 uses ids 61 to 68, so id minus 60 gives the slot; 61 fills P1.
                    if (resul.idPartido == 61)
                    {
                        if (resul.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }

                    }

                    if (resul.idPartido == 62)
                    {
                        if (resul.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }

                    }

                    if (resul.idPartido == 63)
                    {
                        if (resul.valor == "local")
                        {
                            blLP3 = true;
                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }

                    }

                    if (resul.idPartido == 64)
                    {
                        if (resul.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }

                    }

                    if (resul.idPartido == 65)
                    {
                        if (resul.valor == "local")
                        {
                            blLP5 = true;
                            localP5.Source = "Checked.png";
                            selectionP5 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP5 = true;
                            empateP5.Source = "Checked.png";
                            selectionP5 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP5 = true;
                            visitanteP5.Source = "Checked.png";
                            selectionP5 = "visitante";
                        }

                    }

                    if (resul.idPartido == 66)
                    {
                        if (resul.valor == "local")
                        {
                            blLP6 = true;
                            localP6.Source = "Checked.png";
                            selectionP6 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP6 = true;
                            empateP6.Source = "Checked.png";
                            selectionP6 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP6 = true;
                            visitanteP6.Source = "Checked.png";
                            selectionP6 = "visitante";
                        }

                    }

                    if (resul.idPartido == 67)
                    {
                        if (resul.valor == "local")
                        {
                            blLP7 = true;
                            localP7.Source = "Checked.png";
                            selectionP7 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP7 = true;
                            empateP7.Source = "Checked.png";
                            selectionP7 = "empate";
                        }

                        if (resul.valor == "visitante")
                        {
                            blVP7 = true;
                            visitanteP7.Source = "Checked.png";
                            selectionP7 = "visitante";
                        }

                    }

                    // Match 68 fills the final slot, P8.
                    if (resul.idPartido == 68)
                    {
                        if (resul.valor == "local")
                        {
                            blLP8 = true;
                            localP8.Source = "Checked.png";
                            selectionP8 = "local";
                        }

                        if (resul.valor == "empate")
                        {
                            blEP8 = true;
                            empateP8.Source = "Checked.png";
                            selectionP8 = "empate";
                        }

                        if (resul.valor == "visitante")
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
                // The message is shown only on Android and iOS.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }

                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                }
                // The method ends here after a failure; any slots filled before the exception keep
                // their flags, images and selection strings.
                return;
            }
        }

    }
}
