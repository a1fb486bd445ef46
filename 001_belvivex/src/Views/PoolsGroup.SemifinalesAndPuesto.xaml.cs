/*
 * Shows the scored result of rounds 18 and 19, and saves and reloads the round-19 pick, all by
 * posting form fields to Settings.GROUP. Puesto_0 and Puesto_1_update differ only in the action
 * field, saveGroupPools versus saveUpdateGroupPools. Both take idPartidoP1 from match 191 in
 * loadMatches, send the eight id/selection pairs and leave the reply in poolsSave for savePools to
 * check. Puesto_1 restores a stored pick for match 191 into row 1. The two loadResult methods hide
 * slPools, show btnDetail and colour the row markers green or red from the server's verdict.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;
using Com.OneSignal;
using Plugin.Connectivity;
using belvivex.Controllers;
using belvivex.Models;
using Com.OneSignal.Abstractions;
using System.Threading.Tasks;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {
        /// <summary>
        /// Shows the scored outcome of round 18 (idJornada 18) in place of the editable picks.
        /// slPools is hidden and btnDetail shown before the request, so the view stays switched
        /// even when the request fails.
        /// </summary>
        private async void Semifinales_1_loadResult()
        {
            try
            {
                slPools.IsVisible = false;
                btnDetail.IsVisible = true;
                var uri = new Uri(Settings.GROUP);
                var post = new FormUrlEncodedContent(new[]{
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "18"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult", "loadResult")

                });
                // Uses the shared clientLoadResult field. The body is then read with .Result,
                // which waits for the read to complete before deserializing.
                var response = await clientLoadResult.PostAsync(uri, post);
                // The reply has to deserialize to LoadResults; invalid JSON throws into the catch.
                var des = (JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result)).resultado;
                // Each entry overwrites the colours and lbResult, so with several entries only the
                // last one remains on screen.
                foreach (var item in des)
                {
                    // Only the exact string "acierto" turns ivC1 green; anything else, including
                    // another casing, turns it red. A null partido1 throws on Equals and goes to
                    // the catch.
                    if (item.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;

                    }
                    // This round's view also colours a second marker, ivC2, from partido2 by the
                    // same rule.
                    if (item.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;

                    }
                    // Builds a multi-line label. For example, acierto 1, noacierto 1 and puntos 3
                    // give "Resultado " followed by " Aciertos: 1", " Fallos: 1" and " Puntos: 3",
                    // each on its own line.
                    lbResult.Text = "Resultado " + "\n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto + "\n Puntos: " + item.puntos;

                }
            }
            catch
            {
                // Unlike the save handlers, this alert is raised without checking Device.OS, so it
                // appears on every platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }
        /// <summary>
        /// Updates an already stored round-19 pick, using the saveUpdateGroupPools action. Only
        /// match 191 is looked up, so only idPartidoP1 is refreshed; idPartidoP2..P8 and their
        /// selections are posted with whatever the fields hold.
        /// </summary>
        private async Task Puesto_1_update()
        {
            try
            {
                // If loadMatches has no match 191, idPartidoP1 keeps its earlier value and that
                // value is what gets posted.
                foreach (var item in loadMatches.partidos)
                {
                    if (item.idPartido == 191)
                    {
                        idPartidoP1 = item.idPartido.ToString();
                    }
              
                 
                }

                // A fresh HttpClient is created on each call.
                var client = new HttpClient();
                var uri = new Uri(Settings.GROUP);
                var post = new FormUrlEncodedContent(new[]{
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
                    new KeyValuePair<string, string>("idJornada","19"),
                    new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools")
                });
                // A non-success status doesn't throw here; only the body, read just after, decides
                // the outcome.
                var response = await client.PostAsync(uri, post);
                var des = response.Content.ReadAsStringAsync().Result;

                // Stored before the check so that savePools closes the modal page only when the
                // body is exactly "1".
                poolsSave = des;
                if (!des.Equals("1"))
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
                // Exceptions leave poolsSave untouched, so savePools acts on whatever it held
                // before this call.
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
        /// First save of the round-19 pick, chosen by savePools when poolsExist is zero. It matches
        /// Puesto_1_update apart from the saveGroupPools action field.
        /// </summary>
        private async Task Puesto_0()
        {
            try
            {
                foreach (var item in loadMatches.partidos)
                {
                    if (item.idPartido == 191)
                    {
                        idPartidoP1 = item.idPartido.ToString();
                    }
              

                }
                var client = new HttpClient();
                var uri = new Uri(Settings.GROUP);
                var post = new FormUrlEncodedContent(new[]{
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
                    new KeyValuePair<string, string>("idJornada","19"),
                    new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools")
                });
                var response = await client.PostAsync(uri, post);
                var des = response.Content.ReadAsStringAsync().Result;

                // Same rule as the update: the raw body is kept for savePools, and anything but
                // "1" raises the alert.
                poolsSave = des;
                if (!des.Equals("1"))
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
        /// Restores the stored round-19 pick; as async void it cannot be awaited. Only entries for
        /// match 191 are applied, always to row 1.
        /// </summary>
        private async void Puesto_1()
        {
            try
            {
                var uri = new Uri(Settings.GROUP);
                var post = new FormUrlEncodedContent(new[]{

					new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada","19"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools","loadPools")
                });
                var response = await clientLoadPoolsExist.PostAsync(uri, post);
                // Takes the quiniela list from the loadPools reply; invalid JSON throws into the
                // catch.
                var des = JsonConvert.DeserializeObject<LoadPools>(response.Content.ReadAsStringAsync().Result).quiniela;
                foreach (var item in des)
                {
                    if (item.idPartido == 191)
                    {
                        // The three checks are separate ifs, but since valor holds one string at
                        // most one matches per entry. That match checks its image, sets its flag
                        // and stores selectionP1.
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
                }
            }
            catch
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
        /// <summary>
        /// Shows the round-19 outcome. It follows the same flow as Semifinales_1_loadResult, but
        /// sends idJornada 19 and colours a single marker, ivC1, from partido1.
        /// </summary>
        private async void Puesto_1_loadResult()
        {
            try
            {
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                var uri = new Uri(Settings.GROUP);
                var post = new FormUrlEncodedContent(new[]{
					
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada","19"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult","loadResult")
                });
                var response = await clientLoadResult.PostAsync(uri, post);
                var des = (JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result)).resultado;
                // With several entries, the last entry's colour and text remain.
                foreach (var item in des)
                {
                    if (item.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;

                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;

                    }
                    // Same label format as for round 18: heading, then hits, misses and points on
                    // separate lines.
                    lbResult.Text = "Resultado " + "\n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto + "\n Puntos: " + item.puntos;

                }
            }
            catch
            {
                // Any failure, including a null partido1 or invalid JSON, shows this alert on
                // every platform; btnDetail and slPools stay switched.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }
   
   
	}
}
