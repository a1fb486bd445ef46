/*
 * Saves and reloads a user's group picks for two rounds by posting form data to Settings.GROUP.
 * Octavos_1_update and Cuartos_0 copy the fixed match ids of their round from loadMatches.partidos
 * into the shared idPartidoP1–P8 fields. They post those ids with the selectionP1–P8 fields and
 * store the raw reply in poolsSave, and only the reply "1" counts as success. Octavos_1_loadResult
 * fetches the graded result for round "16" and colours one circle per match. Cuartos_1 fetches
 * saved picks for round "17" and writes them into the pick images, flags and selection fields that
 * Cuartos_0 then sends. Each failure path shows the same toast through IMessage.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Acr.UserDialogs;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Share;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {


        /// <summary>
        /// Posts eight id/selection pairs for matches 161 to 168 under idJornada "16" with the
        /// saveUpdateGroupPools flag. Nothing here writes selectionP1–P8, so they hold whatever the
        /// page's pick code last set.
        /// </summary>
        private async Task Octavos_1_update()
        {
        
            // Only ids found in loadMatches.partidos are copied. If 165 is absent, for example,
            // idPartidoP5 keeps the value it already held, and that value is still posted.
            foreach (Partido p in loadMatches.partidos)
            {
                // Each id maps to one fixed slot, 161 to P1 up to 168 to P8. The slot number is
                // what pairs an id with its selectionPn in the form below.
                if (p.idPartido == 161)
                {
                    idPartidoP1 = p.idPartido.ToString();
                }
                if (p.idPartido == 162)
                {
                    idPartidoP2 = p.idPartido.ToString();
                }
                if (p.idPartido == 163)
                {
                    idPartidoP3 = p.idPartido.ToString();
                }
                if (p.idPartido == 164)
                {
                    idPartidoP4 = p.idPartido.ToString();
                }
                if (p.idPartido == 165)
                {
                    idPartidoP5 = p.idPartido.ToString();
                }
                if (p.idPartido == 166)
                {
                    idPartidoP6 = p.idPartido.ToString();
                }
                if (p.idPartido == 167)
                {
                    idPartidoP7 = p.idPartido.ToString();
                }
                if (p.idPartido == 168)
                {
                    idPartidoP8 = p.idPartido.ToString();
                }


            }
            try
            {
               
                // A new HttpClient is created for each save, while the two load methods reuse the
                // clientLoadResult and clientLoadPoolsExist fields.
                var client = new HttpClient();
                var uri = new Uri(Settings.GROUP);

                // Keys are the form field names the server reads. email, room and idUsuario_crear
                // go through ToString, so a null in any of them throws and ends in the catch
                // toast.
                var postData = new List<KeyValuePair<string, string>>();
                postData.Add(new KeyValuePair<string, string>("email", email.ToString()));
                postData.Add(new KeyValuePair<string, string>("idPartidoP1", idPartidoP1));
                postData.Add(new KeyValuePair<string, string>("selectionP1", selectionP1));
                postData.Add(new KeyValuePair<string, string>("idPartidoP2", idPartidoP2));
                postData.Add(new KeyValuePair<string, string>("selectionP2", selectionP2));
                postData.Add(new KeyValuePair<string, string>("idPartidoP3", idPartidoP3));
                postData.Add(new KeyValuePair<string, string>("selectionP3", selectionP3));
                postData.Add(new KeyValuePair<string, string>("idPartidoP4", idPartidoP4));
                postData.Add(new KeyValuePair<string, string>("selectionP4", selectionP4));
                postData.Add(new KeyValuePair<string, string>("idPartidoP5", idPartidoP5));
                postData.Add(new KeyValuePair<string, string>("selectionP5", selectionP5));
                postData.Add(new KeyValuePair<string, string>("idPartidoP6", idPartidoP6));
                postData.Add(new KeyValuePair<string, string>("selectionP6", selectionP6));
                postData.Add(new KeyValuePair<string, string>("idPartidoP7", idPartidoP7));
                postData.Add(new KeyValuePair<string, string>("selectionP7", selectionP7));
                postData.Add(new KeyValuePair<string, string>("idPartidoP8", idPartidoP8));
                postData.Add(new KeyValuePair<string, string>("selectionP8", selectionP8));
                postData.Add(new KeyValuePair<string, string>("room", room.ToString()));
                postData.Add(new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()));
                // Round "16" is a literal here and in Octavos_1_loadResult, so both have to change
                // together.
                postData.Add(new KeyValuePair<string, string>("idJornada", "16"));
                // This flag's key and value are the same text, and it marks the request as an
                // update. Cuartos_0 sends saveGroupPools in its place.
                postData.Add(new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools"));

                var content = new FormUrlEncodedContent(postData);

                // PostAsync throws on network failures, which the catch turns into the toast. An
                // HTTP error status does not throw, so its body goes through the same "1" check as
                // any other reply.
                var response = await client.PostAsync(uri, content);
                var text =  response.Content.ReadAsStringAsync().Result;


                // poolsSave stores the reply whatever it says, so later readers may see error text
                // rather than "1".
                poolsSave = text;
                // Only the exact text "1" passes. An empty body, or "1" with surrounding
                // whitespace or a newline, takes the failure branch.
                if(!text.Equals("1"))
                {
                    // The Android and iOS branches show the same toast. On any other platform a
                    // rejected save shows nothing.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }

                }


            }
            catch
            {
                // Network errors, a null value sent through ToString, or a Settings.GROUP that Uri
                // cannot parse all end here. They show the same toast as a rejected save, again
                // only on Android and iOS.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Switches the page to result mode, then requests the graded picks of round "16" and
        /// paints the eight indicator circles. It is async void, so callers cannot await it, and
        /// the detail button is shown before any colour arrives.
        /// </summary>
        private async void Octavos_1_loadResult()
        {
            // The layout changes before the request, so slPools stays hidden even when loading
            // fails.
            btnDetail.IsVisible = true;
            slPools.IsVisible = false;
            try
           {
                
                var uri = new Uri(Settings.GROUP);

                var postData = new List<KeyValuePair<string, string>>();
                postData.Add(new KeyValuePair<string, string>("email", email.ToString()));
                postData.Add(new KeyValuePair<string, string>("idJornada", "16"));
                postData.Add(new KeyValuePair<string, string>("room", room.ToString()));
                postData.Add(new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()));
                postData.Add(new KeyValuePair<string, string>("loadResult", "loadResult"));

                var content = new FormUrlEncodedContent(postData);

                // Sends through the shared clientLoadResult field rather than a fresh client.
                var response = await clientLoadResult.PostAsync(uri, content);
                

                // The body is read as LoadResults. Invalid JSON or a null resultado throws into
                // the catch, and an empty resultado list leaves the colours and lbResult as they
                // were.
                var itemCategory = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

                // Each entry rewrites all eight colours and the label, so with several entries
                // only the last one stays on screen.
                foreach (Resultado r in itemCategory.resultado
                    )
                {

                    // Only the exact text "acierto" makes the circle green, and any other text
                    // makes it red. A null partido1 throws, which stops the loop and shows the
                    // toast, leaving the earlier circles already painted.
                    if (r.partido1.Equals("acierto"))
                    {

                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }
                    if (r.partido2.Equals("acierto"))
                    {

                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }
                    if (r.partido3.Equals("acierto"))
                    {

                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }
                    if (r.partido4.Equals("acierto"))
                    {

                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }

                    if (r.partido5.Equals("acierto"))
                    {

                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }
                    if (r.partido6.Equals("acierto"))
                    {


                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }
                    if (r.partido7.Equals("acierto"))
                    {

                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }
                    if (r.partido8.Equals("acierto"))
                    {

                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }
                    
                    // Example: acierto 5, noacierto 3 and puntos 10 give "Resultado", then
                    // "Aciertos: 5", "Fallos: 3" and "Puntos: 10" on separate lines.
                    lbResult.Text = "Resultado \n Aciertos: " + r.acierto + "\n Fallos: " + r.noacierto+"\n Puntos: "+r.puntos ;

                    
                }
            }
            catch
            {
                // Unlike the save methods, this toast is not limited to Android and iOS.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }

        /// <summary>
        /// Saves picks for round "17" with the saveGroupPools flag. Only matches 171 to 174 are
        /// looked up, and they go into slots P1 to P4.
        /// </summary>
        private async Task Cuartos_0()
        {

            // As in the round-16 save, an id absent from loadMatches.partidos leaves its slot with
            // the value it already held.
            foreach (Partido p in loadMatches.partidos)
            {
                if (p.idPartido == 171)
                {
                    idPartidoP1 = p.idPartido.ToString();
                }
                if (p.idPartido == 172)
                {
                    idPartidoP2 = p.idPartido.ToString();
                }
                if (p.idPartido == 173)
                {
                    idPartidoP3 = p.idPartido.ToString();
                }
                if (p.idPartido == 174)
                {
                    idPartidoP4 = p.idPartido.ToString();
                }
               

            }
            try
            {
                // A fresh client is used here too, while Cuartos_1 loads through
                // clientLoadPoolsExist.
                var client = new HttpClient();
                var uri = new Uri(Settings.GROUP);

                var postData = new List<KeyValuePair<string, string>>();
                postData.Add(new KeyValuePair<string, string>("email", email.ToString()));
                postData.Add(new KeyValuePair<string, string>("idPartidoP1", idPartidoP1));
                postData.Add(new KeyValuePair<string, string>("selectionP1", selectionP1));
                postData.Add(new KeyValuePair<string, string>("idPartidoP2", idPartidoP2));
                postData.Add(new KeyValuePair<string, string>("selectionP2", selectionP2));
                postData.Add(new KeyValuePair<string, string>("idPartidoP3", idPartidoP3));
                postData.Add(new KeyValuePair<string, string>("selectionP3", selectionP3));
                postData.Add(new KeyValuePair<string, string>("idPartidoP4", idPartidoP4));
                postData.Add(new KeyValuePair<string, string>("selectionP4", selectionP4));
                
                // Slots P5 to P8 are still posted with whatever the fields hold, for example the
                // ids 165 to 168 written by an earlier Octavos_1_update call.
                postData.Add(new KeyValuePair<string, string>("idPartidoP5", idPartidoP5));
                postData.Add(new KeyValuePair<string, string>("selectionP5", selectionP5));
                postData.Add(new KeyValuePair<string, string>("idPartidoP6", idPartidoP6));
                postData.Add(new KeyValuePair<string, string>("selectionP6", selectionP6));
                postData.Add(new KeyValuePair<string, string>("idPartidoP7", idPartidoP7));
                postData.Add(new KeyValuePair<string, string>("selectionP7", selectionP7));
                postData.Add(new KeyValuePair<string, string>("idPartidoP8", idPartidoP8));
                postData.Add(new KeyValuePair<string, string>("selectionP8", selectionP8));
                    
                postData.Add(new KeyValuePair<string, string>("room", room.ToString()));
                postData.Add(new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()));
                // Round "17" pairs with Cuartos_1, which loads with the same literal.
                postData.Add(new KeyValuePair<string, string>("idJornada", "17"));
                // This differs from the round-16 save, which sends saveUpdateGroupPools.
                postData.Add(new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools"));

                var content = new FormUrlEncodedContent(postData);

                var response = await client.PostAsync(uri, content);
                var text = response.Content.ReadAsStringAsync().Result;


                poolsSave = text;
                // Same success rule as the round-16 save: only the exact reply "1" avoids the
                // toast.
                if (!text.Equals("1"))
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    }


                }


            }
            catch
            {
                // Exceptions from the post, the body read or a null form value end here, showing
                // the toast on Android and iOS only.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }
        }

        /// <summary>
        /// Reloads the saved picks of round "17" and marks them on the first four rows. It posts
        /// the loadPools flag, reads a LoadPools reply, and for each known match sets a blXPn flag,
        /// the option image and selectionPn. It never clears an option that the reply does not
        /// mention.
        /// </summary>
        private async void Cuartos_1()
        {
            
            try
            {
                var uri = new Uri(Settings.GROUP);

                var postData = new List<KeyValuePair<string, string>>();
                postData.Add(new KeyValuePair<string, string>("email", email.ToString()));
                postData.Add(new KeyValuePair<string, string>("idJornada", "17"));
                postData.Add(new KeyValuePair<string, string>("room", room.ToString()));
                postData.Add(new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()));
                postData.Add(new KeyValuePair<string, string>("loadPools", "loadPools"));

                var content = new FormUrlEncodedContent(postData);

                // Posts through the shared clientLoadPoolsExist field.
                var response = await clientLoadPoolsExist.PostAsync(uri, content);

                var itemCategory = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result);

                // Entries for match ids other than 171 to 174 are skipped. Two entries for the
                // same match both get their image set to Checked.png, and selectionPn keeps the
                // later one.
                foreach (Quiniela qEx in itemCategory.quiniela
                    )
                {
                    if (qEx.idPartido == 171)
                    {
                        // valor is matched exactly, so a value other than local, empate or
                        // visitante leaves the row unchanged. Example: idPartido 171 with valor
                        // "empate" sets blEP1, shows Checked.png on empateP1 and makes selectionP1
                        // "empate", which Cuartos_0 would then post.
                        if (qEx.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }

                        if (qEx.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (qEx.valor == "visitante")
                        {
                            blVP1 = true;
                            visitanteP1.Source = "Checked.png";
                            selectionP1 = "visitante";
                        }
                    }

                    if (qEx.idPartido == 172)
                    {
                        if (qEx.valor == "local")
                        {
                            blLP2 = true;
                            localP2.Source = "Checked.png";
                            selectionP2 = "local";
                        }

                        if (qEx.valor == "empate")
                        {
                            blEP2 = true;
                            empateP2.Source = "Checked.png";
                            selectionP2 = "empate";
                        }
                        if (qEx.valor == "visitante")
                        {
                            blVP2 = true;
                            visitanteP2.Source = "Checked.png";
                            selectionP2 = "visitante";
                        }
                    }

                    if (qEx.idPartido == 173)
                    {
                        if (qEx.valor == "local")
                        {
                            blLP3 = true;

                            localP3.Source = "Checked.png";
                            selectionP3 = "local";
                        }

                        if (qEx.valor == "empate")
                        {
                            blEP3 = true;
                            empateP3.Source = "Checked.png";
                            selectionP3 = "empate";
                        }
                        if (qEx.valor == "visitante")
                        {
                            blVP3 = true;
                            visitanteP3.Source = "Checked.png";
                            selectionP3 = "visitante";
                        }
                    }

                    if (qEx.idPartido == 174)
                    {
                        if (qEx.valor == "local")
                        {
                            blLP4 = true;
                            localP4.Source = "Checked.png";
                            selectionP4 = "local";
                        }

                        if (qEx.valor == "empate")
                        {
                            blEP4 = true;
                            empateP4.Source = "Checked.png";
                            selectionP4 = "empate";
                        }
                        if (qEx.valor == "visitante")
                        {
                            blVP4 = true;
                            visitanteP4.Source = "Checked.png";
                            selectionP4 = "visitante";
                        }
                    }

                   
                }
            }
            catch
            {
                // Any failure, bad JSON included, shows the toast on Android and iOS. Rows already
                // updated before the exception keep their new state.
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
                if (Device.OS == TargetPlatform.iOS)
                {
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }
            }

        }
    }
}
