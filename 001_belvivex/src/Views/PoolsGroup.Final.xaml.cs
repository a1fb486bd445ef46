/*
 * Does the same load, save and result work as the idJornada 17 and 18 methods, here for idJornada
 * 20 with one match, id 201, in slot 1. Final_1 reads the saved pick from the server into
 * selectionP1 and the check images. Final_0 and Final_1_update send the picks with the
 * saveGroupPools or saveUpdateGroupPools action, and Final_1_loadResult paints the scored result.
 * Every request is a form POST to Settings.GROUP. Save replies are kept in poolsSave and compared
 * with "1", and failures show the shared apology toast on Android or iOS.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {
        /// <summary>
        /// Saves the picks for idJornada 20 as a new entry. Because it returns a Task, a caller can
        /// await it and then read poolsSave, and exceptions are caught inside.
        /// </summary>
        private async Task Final_0()
        {
            try
            {
                // Only id 201 is mapped, to idPartidoP1. If partidos lacks it, idPartidoP1 keeps
                // its earlier value, and a null loadMatches or partidos list throws into the
                // catch.
                foreach (Partido p in loadMatches.partidos)
                {
                    if (p.idPartido == 201)
                    {
                        this.idPartidoP1 = p.idPartido.ToString();
                    }
                }

                HttpClient cliente = new HttpClient();
                var url = new Uri(Settings.GROUP);

                // Only slot 1 is set here, so slots P2 to P8 are sent with whatever values the
                // fields hold.
                var parametros = new FormUrlEncodedContent(new[]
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

                 new KeyValuePair<string, string>("idJornada", "20"),

                new KeyValuePair<string, string>("saveGroupPools", "saveGroupPools")
                });

                HttpResponseMessage resultado;
                // The using statement covers just the PostAsync call, and the body is read from
                // the returned response on the next line.
                using (cliente)
                    resultado = await cliente.PostAsync(url, parametros);

                poolsSave = resultado.Content.ReadAsStringAsync().Result;
                // The success branch is empty: an exact "1" leaves the page as it is. Any other
                // reply, for example "0", shows the alert.
                if (poolsSave.Equals("1"))
                {

                }
                else
                {
                    // Android and iOS each get the same toast, and other platforms get none.
                    if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }

            }
            catch
            {
                // Any exception in the try, from a null email or room to a failed request, stops
                // here after the alert.
                if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

            }
        }

        /// <summary>
        /// Loads the saved pick for idJornada 20 with the loadPools action and marks it on screen.
        /// Because it is async void, the caller resumes at the first await and cannot know when
        /// selectionP1 has been set.
        /// </summary>
        private async void Final_1()
        {
            try
            {
                var url = new Uri(Settings.GROUP);

                var parametros = new FormUrlEncodedContent(new[]
                {
               new KeyValuePair<string, string>("email", email.ToString()),
               new KeyValuePair<string, string>("idJornada", "20"),
                new KeyValuePair<string, string>("room", room.ToString()),
                  new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                new KeyValuePair<string, string>("loadPools", "loadPools")
                });

                var resultado = await clientLoadPoolsExist.PostAsync(url, parametros);

                // The body is read and parsed in one step, and invalid JSON or a null quiniela
                // list ends in the catch.
                var jsonPools = JsonConvert.DeserializeObject<LoadPools>(resultado.Content.ReadAsStringAsync().Result);

                // Only entries for match 201 count. Each recognised valor sets its flag, checks
                // its image and overwrites selectionP1, so several entries leave every matching
                // image checked and the last value in selectionP1. An unknown valor changes
                // nothing.
                foreach (Quiniela q in jsonPools.quiniela)
                {
                    if (q.idPartido == 201)
                    {
                        if (q.valor == "local")
                        {
                            blLP1 = true;
                            localP1.Source = "Checked.png";
                            selectionP1 = "local";
                        }
                        if (q.valor == "empate")
                        {
                            blEP1 = true;
                            empateP1.Source = "Checked.png";
                            selectionP1 = "empate";
                        }
                        if (q.valor == "visitante")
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
                if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

            }
        }

        /// <summary>
        /// Sends the same form as Final_0 but with the saveUpdateGroupPools action pair, and
        /// handles the reply the same way.
        /// </summary>
        private async Task Final_1_update()
        {
            try
            {
                // Maps match 201 to slot 1 only, and leaves the slot untouched if the id is
                // absent.
                foreach (Partido p in loadMatches.partidos)
                {
                    if (p.idPartido == 201)
                    {
                        this.idPartidoP1 = p.idPartido.ToString();
                    }
                }

                // A fresh client is made per call and disposed right after the POST.
                HttpClient cliente = new HttpClient();
                var url = new Uri(Settings.GROUP);

                var parametros = new FormUrlEncodedContent(new[]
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

        new KeyValuePair<string, string>("idJornada", "20"),

                new KeyValuePair<string, string>("saveUpdateGroupPools", "saveUpdateGroupPools")
                });

                HttpResponseMessage resultado;
                using (cliente)
                    resultado = await cliente.PostAsync(url, parametros);

                poolsSave = resultado.Content.ReadAsStringAsync().Result;
                // An exact "1" counts as success and does nothing, and anything else shows the
                // alert.
                if (poolsSave.Equals("1"))
                {

                }
                else
                {
                    if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                    if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
                        DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                }

            }
            catch
            {
                if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

            }
        }

        /// <summary>
        /// Shows the scored result for idJornada 20 through the shared clientLoadResult. Only
        /// marker ivC1 is painted, from partido1.
        /// </summary>
        private async void Final_1_loadResult()
        {
            try
            {
                // The detail button appears and slPools hides before the request, so the swap
                // remains even when the request fails.
                btnDetail.IsVisible = true;
                slPools.IsVisible = false;

                var url = new Uri(Settings.GROUP);

                var parametros = new FormUrlEncodedContent(new[]
                {
                new KeyValuePair<string, string>("email", email.ToString()),
               new KeyValuePair<string, string>("idJornada", "20"),
                 new KeyValuePair<string, string>("room", room.ToString()),
                  new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
               new KeyValuePair<string, string>("loadResult", "loadResult")
                });

                var resultado = await clientLoadResult.PostAsync(url, parametros);

                var jsonPools = JsonConvert.DeserializeObject<LoadResults>(resultado.Content.ReadAsStringAsync().Result);
                {
                    // Each entry repaints ivC1 and rewrites lbResult, so the last entry wins, and
                    // an empty list changes nothing on screen.
                    foreach (Resultado r in jsonPools.resultado)
                    {
                        // Only the exact "acierto" gives green and anything else gives red. A null
                        // partido1 throws and jumps to the catch before the label is written.
                        if (r.partido1.Equals("acierto"))
                        {
                            ivC1.BackgroundColor = Color.Green;
                        }
                        else
                        {
                            ivC1.BackgroundColor = Color.Red;
                        }

                        // Example: acierto 1, noacierto 0 and puntos 3 give the lines "Aciertos:
                        // 1", "Fallos: 0" and "Puntos: 3" under "Resultado".
                        lbResult.Text = "Resultado \n Aciertos: " + r.acierto + "\n Fallos: " + r.noacierto + "\n Puntos: " + r.puntos;

                    }
                }
            }
            catch
            {
                // Unlike Cuartos_1_loadResult, this catch checks the platform, so only Android and
                // iOS show the toast.
                if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
                if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
                    DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");

            }
        }

    }
}
