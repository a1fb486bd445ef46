/*
 * Loads and saves one user's group pool picks for jornadas 18 to 20 through form-encoded POSTs to
 * the single endpoint Settings.GROUP, with a marker field (loadResult, loadPools, saveGroupPools
 * or saveUpdateGroupPools) that selects the action. The load methods paint server data into the
 * page: result loaders colour the ivC indicators and fill lbResult, while pick loaders set the bl
 * flags, the checked images and the selectionP strings. NewPool and UpdatePool send the idPartidoP
 * and selectionP fields back, so a pick loaded earlier is what a later save sends unless the user
 * changes it. Both save methods read loadMatches.partidos, which must already be loaded or the
 * catch shows the alert.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using belvivex.Helpers;
using belvivex.Controllers;
using belvivex.Models;
namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PoolsGroupSee: ContentPage
    {
        /// <summary>
        /// Posts idJornada "18" with the loadResult marker on the shared clientLoadResult and walks
        /// the returned resultado list. Each entry overwrites the same two indicators and the same
        /// label, so only the last entry stays visible. Any exception, including a null resultado,
        /// a null partido field or a body that is not JSON, is swallowed by the empty catch and
        /// leaves the controls as they were.
        /// </summary>
        async void LoadResult()
        {
            try
            {
                Uri uri = new Uri(Settings.GROUP);
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "18"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult",  "loadResult")
                });
                var result = await clientLoadResult.PostAsync(uri, content);

                // The body is read through .Result after the await, so the response is already in;
                // a body that DeserializeObject cannot parse throws straight into the empty catch.
                LoadResults loadResults = JsonConvert.DeserializeObject<LoadResults>(result.Content.ReadAsStringAsync().Result);
                foreach (var Result in loadResults.resultado)
                {
                    
                    // String.Equals is ordinal and case-sensitive, so only the exact text
                    // "acierto" gives green; "Acierto", an empty string or any other value gives
                    // red, and a null partido1 throws and ends the loop.
                    if (Result.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor =Color.Green;
                    }
                    else 
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }

                    if (Result.partido2.Equals("acierto"))
                    {
                        ivC2.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC2.BackgroundColor = Color.Red;
                    }
                    // With acierto 1, noacierto 1 and puntos 3 the label reads "Resultado \n
                    // Aciertos: 1\n Fallos: 1\n Puntos: 3", so every line after the first starts
                    // with a space.
                    lbResult.Text = "Resultado "+"\n "+ "Aciertos: " + Result.acierto + "\n "+ "Fallos: "+Result.noacierto + "\n "+"Puntos: "+Result.puntos;
                }
            }
            catch { }
        }
        /// <summary>
        /// Posts idJornada "19" with the loadPools marker and restores the saved pick for match 191
        /// into row 1. It only ever sets flags and images to their checked state and never clears
        /// the other two options. If the server returns two entries for 191 with different values,
        /// both images end up checked and selectionP1 keeps the later value.
        /// </summary>
        async void LoadPoolsExist()
        {
            try
            {
                Uri uri = new Uri(Settings.GROUP);

                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "19"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools",  "loadPools")
                });
                var result = await clientLoadPoolsExist.PostAsync(uri, content);

                LoadPools loadPools = JsonConvert.DeserializeObject<LoadPools>(result.Content.ReadAsStringAsync().Result);
                foreach (var pool in loadPools.quiniela)
                {
                    // Only match 191 is mapped, so rows 2 to 8 are not filled by this method and
                    // keep their earlier state.
                    if (pool.idPartido == 191)
                    {
                        // These are three separate ifs, not else-ifs; a valor outside "local",
                        // "empate" and "visitante" changes nothing.
                        if (pool.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (pool.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (pool.valor == "visitante")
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
                // Both branches show the same long alert; on any other platform the failure stays
                // silent.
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
        /// Saves a new set of picks for jornada 19. It first copies match 191's id from
        /// loadMatches.partidos into idPartidoP1, then posts all eight id and selection pairs
        /// together with room, the creator id and the saveGroupPools marker. Only a reply body of
        /// exactly "1" counts as success; any other reply, or any exception, shows the alert.
        /// </summary>
        async void NewPool()
        {
            try
            {
                // If 191 is not in partidos, idPartidoP1 keeps whatever value it already held; if
                // loadMatches is null, the loop throws into the catch.
                foreach (var matches in loadMatches.partidos)
                {
                    if (matches.idPartido == 191)
                    {
                        idPartidoP1 = matches.idPartido.ToString();
                    }
                }
                // A new client is created for each save and disposed by the using block below,
                // unlike the shared clients that the load methods use.
                HttpClient client = new HttpClient();
                Uri uri = new Uri(Settings.GROUP);

                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "19"),
                    new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools"),
                });
                // Both the client and the response are disposed when the block exits, which is
                // after the body has been read and compared.
                using (client)
                using (HttpResponseMessage result = await client.PostAsync(uri, content))
                {
                    // The comparison is exact, so a reply such as "1" followed by a newline or
                    // spaces counts as failure and shows the alert.
                    if (!result.Content.ReadAsStringAsync().Result.Equals("1"))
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
            }
            catch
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

        /// <summary>
        /// Builds the same form as NewPool, with match 191 copied into idPartidoP1 first, and
        /// differs only in the saveUpdateGroupPools marker. Success again means a reply body of
        /// exactly "1", and every failure path shows the same long alert.
        /// </summary>
        async void UpdatePool()
        {
            try
            {
                foreach (var matches in loadMatches.partidos)
                {
                    if (matches.idPartido == 191)
                    {
                        idPartidoP1 = matches.idPartido.ToString();
                    }
                }

                HttpClient client = new HttpClient();
                Uri uri = new Uri(Settings.GROUP);
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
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
                    new KeyValuePair<string, string>("idJornada", "19"),
                    new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools")
                });
                using (client)
                using (HttpResponseMessage result = await client.PostAsync(uri, content))
                {
                    if (!result.Content.ReadAsStringAsync().Result.Equals("1"))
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
            }
            catch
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

        /// <summary>
        /// Does the same as LoadResult but with idJornada "19", and colours only ivC1 before
        /// writing the summary label. Like LoadResult, it discards every exception silently, so a
        /// failed call leaves the indicator and lbResult unchanged.
        /// </summary>
        async void LoadResultJornada19()
        {
            try
            {
                Uri uri = new Uri(Settings.GROUP);
                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "19"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadResult",  "loadResult")
                });
                // Reuses the shared clientLoadResult, so this call and LoadResult use the same
                // client instance.
                var result = await clientLoadResult.PostAsync(uri, content);

                LoadResults loadResults = JsonConvert.DeserializeObject<LoadResults>(result.Content.ReadAsStringAsync().Result);
                foreach (var Result in loadResults.resultado)
                {
                    if (Result.partido1.Equals("acierto"))
                    {
                        ivC1.BackgroundColor = Color.Green;
                    }
                    else
                    {
                        ivC1.BackgroundColor = Color.Red;
                    }
                    lbResult.Text = "Resultado " + "\n " + "Aciertos: " + Result.acierto + "\n " + "Fallos: " + Result.noacierto + "\n " + "Puntos: " + Result.puntos;
                }
            }
            catch { }
        }

        /// <summary>
        /// Restores the saved jornada 20 pick for match 201 into row 1, using the same flags,
        /// images and selectionP1 as LoadPoolsExist. If both methods run, the one that finishes
        /// last decides selectionP1, and the checked images from both stay set.
        /// </summary>
        async void LoadPoolsExistJornada20()
        {
            try
            {
                Uri uri = new Uri(Settings.GROUP);

                FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("email", email.ToString()),
                    new KeyValuePair<string, string>("idJornada", "20"),
                    new KeyValuePair<string, string>("room", room.ToString()),
                    new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                    new KeyValuePair<string, string>("loadPools",  "loadPools")
                });
                var result = await clientLoadPoolsExist.PostAsync(uri, content);

                LoadPools loadPools = JsonConvert.DeserializeObject<LoadPools>(result.Content.ReadAsStringAsync().Result);
                foreach (var pool in loadPools.quiniela)
                {
                    // Only match 201 is handled; every other entry in quiniela is skipped without
                    // effect.
                    if (pool.idPartido == 201)
                    {
                        if (pool.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (pool.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (pool.valor == "visitante")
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
