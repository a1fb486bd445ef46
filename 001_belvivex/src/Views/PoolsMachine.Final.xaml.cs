/*
 * Handles the final round (idJornada "20"), which has one match, id 201, in slot P1.
 * Final_1_update posts the picks with the updatePoolsMachine flag and accepts only a body of "1".
 * Final_1_loadResult fetches the graded result and paints marker ivC1 and the result label. Both
 * methods share uri, id, numero and the slot and selection fields with the other rounds, and both
 * report failures with a toast instead of throwing.
 */
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Plugin.Share.Abstractions;

using Plugin.Share;
using Xamarin.Forms;

namespace belvivex.Views
{
	public partial class PoolsMachine : ContentPage
	{
        /// <summary>
        /// Only slot P1 is filled from the match list. P2–P8 are still posted with whatever the
        /// shared fields hold, which may be values set by another round's methods on the same page.
        /// </summary>
        public async System.Threading.Tasks.Task Final_1_update()
        {
            try
            {
                // If match 201 is not in loadMatches.partidos, idPartidoP1 keeps its previous
                // value.
                foreach (var partido in loadMatches.partidos)
                {
                    if (partido.idPartido == 201)
                    {
                        idPartidoP1 = partido.idPartido.ToString();
                    }
                }

                HttpClient client = new HttpClient();
                var form = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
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
                    
                    new KeyValuePair<string, string>("numero", numero.ToString()),
                new KeyValuePair<string, string>("idJornada", "20"),
                new KeyValuePair<string, string>("updatePoolsMachine", "updatePoolsMachine"),
                });
                // The same response rule applies as in the other rounds: only the exact body "1"
                // is success, and network or null errors go to the catch below.
                var response = await client.PostAsync(uri, form);
                poolsSave = response.Content.ReadAsStringAsync().Result;
                client.Dispose();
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
            catch (Exception e)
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
        /// async void, so callers cannot await it. The detail button is shown and the picks panel
        /// hidden before the request, and both stay that way on failure.
        /// </summary>
        public async void Final_1_loadResult()
        {
            try
            {
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;
                var form = new FormUrlEncodedContent(new[]
                   {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
                       new KeyValuePair<string, string>("idJornada", "20"),
                       new KeyValuePair<string, string>("numero", numero.ToString()),
                       new KeyValuePair<string, string>("loadResultPoolsMachine", "loadResultPoolsMachine"),
                    });
                var response = await clientPoolsResult.PostAsync(uri, form);

                // Reads and parses the body in one step. Bad JSON, or a null result whose list is
                // then read, throws into the catch.
                var posts = JsonConvert.DeserializeObject<LoadResultPoolsMachines>(response.Content.ReadAsStringAsync().Result);

                // Only partido1 is checked because this round has a single match. With several
                // rows the last one sets the colour and the text, and a null partido1 throws.
                foreach (var post in posts.result)
                {
                    if (post.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }
                    lbResult.Text = "Resultado \n Aciertos: " + post.acierto + "\n Fallos: " + post.noacierto + "\n Coins: " + post.coins;
                }

            }
            catch (Exception e)
            {
                // This toast is raised without a platform check.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }

        }
	}
}
