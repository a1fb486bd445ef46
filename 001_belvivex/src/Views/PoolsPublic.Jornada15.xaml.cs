/*
 * Sends a user's picks for match day 15 of a public pool and shows how those picks scored, as part
 * of the PoolsPublic page. jornada15_1_update takes the match ids 151–158 from loadMatches into
 * the idPartidoP1–P8 fields, pairs them with the selectionP1–P8 fields and posts them as a form to
 * Settings.PUBLIC. Any reply body other than "1" counts as failure. jornada15_1_loadResult posts a
 * loadResult request through the shared clientLoadResult field, then colors the ivC1–ivC8 views
 * and fills lbResult from the LoadResults it gets back. Both methods report problems only through
 * the IMessage long alert.
 */
using System.Threading.Tasks;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class PoolsPublic : ContentPage
    {
        /// <summary>
        /// This method is awaitable, so a caller can wait for the save to finish before going on. A
        /// thrown error and a non-"1" reply end in the same alert, and nothing is rethrown, so the
        /// caller cannot tell them apart. poolsSave holds the raw reply only when the request
        /// itself completed.
        /// </summary>
        async Task jornada15_1_update()
        {
            try
            {
                // The slot comes from the last digit of the match id: an item with idPartido 153
                // sets idPartidoP3 to "153". If an id is missing from loadMatches.partidos, that
                // slot keeps whatever value the field already held, and that value is still posted
                // below. A null loadMatches or partidos throws into the catch.
                foreach (Models.Partido item in this.loadMatches.partidos)
                {
                    if (item.idPartido == 151)
                    {
                        this.idPartidoP1 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 152)
                    {
                        this.idPartidoP2 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 153)
                    {
                        this.idPartidoP3 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 154)
                    {
                        this.idPartidoP4 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 155)
                    {
                        this.idPartidoP5 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 156)
                    {
                        this.idPartidoP6 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 157)
                    {
                        this.idPartidoP7 = item.idPartido.ToString();
                    }

                    if (item.idPartido == 158)
                    {
                        this.idPartidoP8 = item.idPartido.ToString();
                    }
                }

                // The client is created for this one request and disposed as soon as the post
                // returns.
                HttpClient clientUpdatePool = new HttpClient();
                Uri uriUpdatePool = new Uri(Settings.PUBLIC);

                // The names are the server's form keys. idJornada is fixed to "15". The
                // saveUpdatePoolsPublic key, whose value repeats its name, picks the server
                // action. jornada11_0 sends savePoolsPublic in its place.
                var valuesPublic = new List<KeyValuePair<string, string>>()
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
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("saveUpdatePoolsPublic", "saveUpdatePoolsPublic")
                };

                var content1 = new FormUrlEncodedContent(valuesPublic);
                var response1 = await clientUpdatePool.PostAsync(uriUpdatePool, content1);
                clientUpdatePool.Dispose();

                // The body is read by blocking on .Result inside the async method. PostAsync has
                // already buffered the response by default, so this only waits for the string.
                poolsSave = response1.Content.ReadAsStringAsync().Result;
                // Only the exact string "1" counts as success. A trailing newline, an empty body
                // or an error page all lead to the alert.
                if (!poolsSave.Equals("1"))
                {
                    // The alert is raised separately for each platform. On any platform other than
                    // Android or iOS, a failure shows no message.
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
                // This catch covers network errors, a malformed Settings.PUBLIC URI and null
                // references from the loop above. All of them get the same platform-gated alert.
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
        /// Because this is async void, callers cannot await it or observe its exceptions, so the
        /// catch below must handle every error.
        /// </summary>
        async void jornada15_1_loadResult()
        {
            try
            {
                // The detail button is shown and the picks panel hidden before the request is
                // sent. They stay that way even if loading fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                Uri uriUpdatePool = new Uri(Settings.PUBLIC);

                var valuesPublic = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("idJornada", "15"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult", "loadResult")
                };

                // This uses the page's shared clientLoadResult instead of a per-call client and
                // does not dispose it, so later loads reuse the same instance.
                var response = await clientLoadResult.PostAsync(uriUpdatePool, new FormUrlEncodedContent(valuesPublic));
                LoadResults loadPublicPoolSelections = JsonConvert.DeserializeObject<LoadResults>(response.Content.ReadAsStringAsync().Result);

                // Each entry repaints all eight indicators and overwrites lbResult, so when there
                // are several entries only the last one stays visible. With no entries, the views
                // keep their earlier colors and text.
                foreach (Resultado item in loadPublicPoolSelections.resultado)
                {

                    #region Resultado 1 acierto
                    // Only the exact value "acierto" turns an indicator green; any other value,
                    // including a different letter case, turns it red. A null partidoN throws into
                    // the catch, and indicators painted before it keep their new color.
                    if (item.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }
                    #endregion

                    #region Resultado 2 acierto
                    if (item.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }
                    #endregion

                    #region Resultado 3 acierto
                    if (item.partido3.Equals("acierto"))
                    {
                        ivC3.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC3.BackgroundColor = Color.Red;
                    }
                    #endregion

                    #region Resultado 4 acierto
                    if (item.partido4.Equals("acierto"))
                    {
                        ivC4.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC4.BackgroundColor = Color.Red;
                    }
                    #endregion

                    #region Resultado 5 acierto
                    if (item.partido5.Equals("acierto"))
                    {
                        ivC5.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC5.BackgroundColor = Color.Red;
                    }
                    #endregion

                    #region Resultado 6 acierto
                    if (item.partido6.Equals("acierto"))
                    {
                        ivC6.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC6.BackgroundColor = Color.Red;
                    }
                    #endregion

                    #region Resultado 7 acierto
                    if (item.partido7.Equals("acierto"))
                    {
                        ivC7.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC7.BackgroundColor = Color.Red;
                    }
                    #endregion

                    #region Resultado 8 acierto
                    if (item.partido8.Equals("acierto"))
                    {
                        ivC8.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC8.BackgroundColor = Color.Red;
                    }
                    #endregion

                    // Example: acierto 5, noacierto 3 and puntos 10 give four lines of text:
                    // "Resultado ", " Aciertos: 5", " Fallos: 3" and " Puntos: 10".
                    lbResult.Text = "Resultado \n" + " Aciertos: " + item.acierto + "\n" + " Fallos: " + item.noacierto + "\n" + " Puntos: " + item.puntos;
                }
            }
            catch
            {
                // Unlike the alerts in jornada15_1_update, this one is shown without a platform
                // check.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
            }
        }
    }
}
