/*
 * Fetches one user's scored picks for a round and numero, paints eight match markers green or red
 * and fills the hit and miss counts. loadResult first reveals the result labels, then posts the
 * form through clientPools, reads the reply synchronously and deserialises it into LoadResults
 * before it touches the markers. The spinner stops on both the success path and the failure path,
 * but stackLayout becomes visible only when every step succeeds.
 */
namespace belvivex.Views
{
    using belvivex.Models;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class PoolsIndividualResult : ContentPage
    {
        /// <summary>
        /// The method is async void, so a caller continues after the first await and cannot observe
        /// failures; the catch below handles them.
        /// </summary>
        private async void loadResult()
        {
            try
            {
                // The labels are switched on before the request, so they stay visible even if the
                // request or the parsing fails.
                this.lbResult.Text = "Resultado";
                this.lbAciertos.IsVisible = true;
                this.lbAciertosResult.IsVisible = true;
                this.lbNoAciertos.IsVisible = true;
                this.lbNoAciertosResult.IsVisible = true;
                HttpResponseMessage httpResponseMessage = await this.clientPools.PostAsync(new Uri(Settings.INDIVIDUAL_QUINIELA_RESULT_JSON), (HttpContent)new FormUrlEncodedContent((IEnumerable<KeyValuePair<string, string>>)new KeyValuePair<string, string>[3]
                {
          new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
          new KeyValuePair<string, string>("idJornada", this.jornada.ToString()),
          new KeyValuePair<string, string>("numero", this.numero.ToString())
                }));
                this.poolsResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                // Each resultado overwrites the same eight markers and both counts, so with
                // several entries the last one wins. An empty list leaves the markers as they were
                // but still shows the content.
                foreach (Resultado resultado in JsonConvert.DeserializeObject<LoadResults>(this.poolsResult).resultado)
                {
                    // Equals is an exact, case-sensitive match: only the text acierto gives green,
                    // and anything else, including Acierto or an empty string, gives red. A null
                    // partido1 throws NullReferenceException into the catch.
                    if (resultado.partido1.Equals("acierto"))
                        this.ivC1.BackgroundColor = Color.Green;
                    else
                        this.ivC1.BackgroundColor = Color.Red;
                    if (resultado.partido2.Equals("acierto"))
                        this.ivC2.BackgroundColor = Color.Green;
                    else
                        this.ivC2.BackgroundColor = Color.Red;
                    if (resultado.partido3.Equals("acierto"))
                        this.ivC3.BackgroundColor = Color.Green;
                    else
                        this.ivC3.BackgroundColor = Color.Red;
                    if (resultado.partido4.Equals("acierto"))
                        this.ivC4.BackgroundColor = Color.Green;
                    else
                        this.ivC4.BackgroundColor = Color.Red;
                    if (resultado.partido5.Equals("acierto"))
                        this.ivC5.BackgroundColor = Color.Green;
                    else
                        this.ivC5.BackgroundColor = Color.Red;
                    if (resultado.partido6.Equals("acierto"))
                        this.ivC6.BackgroundColor = Color.Green;
                    else
                        this.ivC6.BackgroundColor = Color.Red;
                    if (resultado.partido7.Equals("acierto"))
                        this.ivC7.BackgroundColor = Color.Green;
                    else
                        this.ivC7.BackgroundColor = Color.Red;
                    if (resultado.partido8.Equals("acierto"))
                        this.ivC8.BackgroundColor = Color.Green;
                    else
                        this.ivC8.BackgroundColor = Color.Red;
                    this.lbAciertosResult.Text = resultado.acierto;
                    this.lbNoAciertosResult.Text = resultado.noacierto;
                }
                this.loader.IsRunning = false;
                this.loader.IsVisible = false;
                this.stackLayout.IsVisible = true;
            }
            catch
            {
                this.loader.IsRunning = false;
                this.loader.IsVisible = false;
                await this.DisplayAlert("Error", "No se pudo cargar el resultado.", "OK");
            }
        }
    }
}
