/*
 * Works out the current matchday by comparing the clock against a fixed schedule of dates from
 * Settings, shows it in a label, then asks the server which of the user's five individual pools
 * exist. The constructor sets jornada and then starts loadPools without awaiting it, so the page
 * appears while the request is still running. loadPools posts the email and matchday and makes
 * visible one button per pool that the response flags. Each pool button opens PoolsIndividual with
 * the matchday and a zero-based pool index. Any failure hides the loading spinner and shows the
 * same retry alert.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using Newtonsoft.Json;
using Plugin.Toasts;

using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using belvivex.Models;

namespace belvivex.Views
{
	public partial class HomePoolsIndividual : ContentPage
	{
		/// <summary>
		/// Matchday number kept as a string; it is sent as idJornada and passed to PoolsIndividual.
		/// It stays null if the clock is earlier than fj1.
		/// </summary>
		private string jornada;
		/// <summary>
		/// Zero-based pool index set by the clicked button just before navigation, so button 1
		/// stores "0" and button 5 stores "4".
		/// </summary>
		private string numero;
		/// <summary>
		/// Value stored in the application properties under Settings.EMAIL_SHARED_PREF; loadPools
		/// sends its ToString() as the email field.
		/// </summary>
		private object email;
		public HomePoolsIndividual()
		{
			InitializeComponent ();
			try
			{
				// The properties indexer throws if the key is absent, which skips everything below
				// and lands in the catch that shows the alert.
				email = Application.Current.Properties[Settings.EMAIL_SHARED_PREF];

                // Every schedule string in Settings must match this pattern exactly, for example
                // "18:30:00 07/21/2017", or ParseExact throws and the catch below runs.
                string format = ("HH:mm:ss MM/dd/yyyy");
				System.Globalization.CultureInfo ci = new
				System.Globalization.CultureInfo("es-MX");
				DateTime timeNow = DateTime.Now;
				// Formatting and reparsing the clock through the same pattern drops the fractional
				// seconds, so it is compared at the same one-second precision as the schedule
				// dates.
				DateTime timeNow2 = DateTime.ParseExact(timeNow.ToString(format, ci), format, ci);
                DateTime fj1 = DateTime.ParseExact(Settings.fechaJornada1, format, ci);
                DateTime fe1 = DateTime.ParseExact(Settings.fechaJornada1FQ, format, ci);
                DateTime re1 = DateTime.ParseExact(Settings.fechaJornada1R, format, ci);
                DateTime fj2 = DateTime.ParseExact(Settings.fechaJornada2, format, ci);
                DateTime fe2 = DateTime.ParseExact(Settings.fechaJornada2FQ, format, ci);
                DateTime re2 = DateTime.ParseExact(Settings.fechaJornada2R, format, ci);
                DateTime fj3 = DateTime.ParseExact(Settings.fechaJornada3, format, ci);
                DateTime fe3 = DateTime.ParseExact(Settings.fechaJornada3FQ, format, ci);
                DateTime re3 = DateTime.ParseExact(Settings.fechaJornada3R, format, ci);
                DateTime fj4 = DateTime.ParseExact(Settings.fechaJornada4, format, ci);
                DateTime fe4 = DateTime.ParseExact(Settings.fechaJornada4FQ, format, ci);
                DateTime re4 = DateTime.ParseExact(Settings.fechaJornada4R, format, ci);
                DateTime fj5 = DateTime.ParseExact(Settings.fechaJornada5, format, ci);
                DateTime fe5 = DateTime.ParseExact(Settings.fechaJornada5FQ, format, ci);
                DateTime re5 = DateTime.ParseExact(Settings.fechaJornada5R, format, ci);
                DateTime fj6 = DateTime.ParseExact(Settings.fechaJornada6, format, ci);
                DateTime fe6 = DateTime.ParseExact(Settings.fechaJornada6FQ, format, ci);
                DateTime re6 = DateTime.ParseExact(Settings.fechaJornada6R, format, ci);
                DateTime fj7 = DateTime.ParseExact(Settings.fechaJornada7, format, ci);
                DateTime fe7 = DateTime.ParseExact(Settings.fechaJornada7FQ, format, ci);
                DateTime re7 = DateTime.ParseExact(Settings.fechaJornada7R, format, ci);
                DateTime fj8 = DateTime.ParseExact(Settings.fechaJornada8, format, ci);
                DateTime fe8 = DateTime.ParseExact(Settings.fechaJornada8FQ, format, ci);
                DateTime re8 = DateTime.ParseExact(Settings.fechaJornada8R, format, ci);
                DateTime fj9 = DateTime.ParseExact(Settings.fechaJornada9, format, ci);
                DateTime fe9 = DateTime.ParseExact(Settings.fechaJornada9FQ, format, ci);
                DateTime re9 = DateTime.ParseExact(Settings.fechaJornada9R, format, ci);
                DateTime fj10 = DateTime.ParseExact(Settings.fechaJornada10, format, ci);
                DateTime fe10 = DateTime.ParseExact(Settings.fechaJornada10FQ, format, ci);
                DateTime re10 = DateTime.ParseExact(Settings.fechaJornada10R, format, ci);
                DateTime fj11 = DateTime.ParseExact(Settings.fechaJornada11, format, ci);
                DateTime fe11 = DateTime.ParseExact(Settings.fechaJornada11FQ, format, ci);
                DateTime re11 = DateTime.ParseExact(Settings.fechaJornada11R, format, ci);
                DateTime fj12 = DateTime.ParseExact(Settings.fechaJornada12, format, ci);
                DateTime fe12 = DateTime.ParseExact(Settings.fechaJornada12FQ, format, ci);
                DateTime re12 = DateTime.ParseExact(Settings.fechaJornada12R, format, ci);
                DateTime fj13 = DateTime.ParseExact(Settings.fechaJornada13, format, ci);
                DateTime fe13 = DateTime.ParseExact(Settings.fechaJornada13FQ, format, ci);
                DateTime re13 = DateTime.ParseExact(Settings.fechaJornada13R, format, ci);
                DateTime fj14 = DateTime.ParseExact(Settings.fechaJornada14, format, ci);
                DateTime fe14 = DateTime.ParseExact(Settings.fechaJornada14FQ, format, ci);
                DateTime re14 = DateTime.ParseExact(Settings.fechaJornada14R, format, ci);
                DateTime fj15 = DateTime.ParseExact(Settings.fechaJornada15, format, ci);
                DateTime fe15 = DateTime.ParseExact(Settings.fechaJornada15FQ, format, ci);
                DateTime re15 = DateTime.ParseExact(Settings.fechaJornada15R, format, ci);
                DateTime fjocta = DateTime.ParseExact(Settings.fechaOctavos, format, ci);
                DateTime feocta = DateTime.ParseExact(Settings.fechaOctavosFQ, format, ci);
                DateTime reocta = DateTime.ParseExact(Settings.fechaOctavosR, format, ci);
                DateTime fjcua = DateTime.ParseExact(Settings.fechaCuartos, format, ci);
                DateTime fecua = DateTime.ParseExact(Settings.fechaCuartosFQ, format, ci);
                DateTime recua = DateTime.ParseExact(Settings.fechaCuartosR, format, ci);
                DateTime fsemi = DateTime.ParseExact(Settings.fechaSemifinales, format, ci);
                DateTime fesemi = DateTime.ParseExact(Settings.fechaSemifinalesFQ, format, ci);
                DateTime resemi = DateTime.ParseExact(Settings.fechaSemifinalesR, format, ci);
                DateTime fpues = DateTime.ParseExact(Settings.fechaPuesto, format, ci);
                DateTime fepues = DateTime.ParseExact(Settings.fechaPuestoFQ, format, ci);
                DateTime repues = DateTime.ParseExact(Settings.fechaPuestoR, format, ci);
                DateTime ffinal = DateTime.ParseExact(Settings.fechaFinal, format, ci);
                DateTime fefinal = DateTime.ParseExact(Settings.fechaFinalFQ, format, ci);
                DateTime refinal = DateTime.ParseExact(Settings.fechaFinalR, format, ci);


                // Blocks run in order and each later match overwrites jornada, so the last
                // matchday whose fjN has passed wins; once its feN has passed too, the next number
                // is shown. Example: if now is after fj3 and fe3 but before fj4, block 3 sets "3"
                // then "4" and block 4 is skipped, giving "4". After the Final has started the result is "20".
                if (fj1 < timeNow2)
                {
                    jornada = "1";
                    if (fe1 < timeNow2) { jornada = "2"; }
                }
                if (fj2 < timeNow2)
                {
                    jornada = "2";
                    if (fe2 < timeNow2) { jornada = "3"; }
                }
                if (fj3 < timeNow2)
                {
                    jornada = "3";
                    if (fe3 < timeNow2) { jornada = "4"; }
                }
                if (fj4 < timeNow2)
                {
                    jornada = "4";
                    if (fe4 < timeNow2) { jornada = "5"; }
                }
                if (fj5 < timeNow2)
                {
                    jornada = "5";
                    if (fe5 < timeNow2) { jornada = "6"; }
                }
                if (fj6 < timeNow2)
                {
                    jornada = "6";
                    if (fe6 < timeNow2) { jornada = "7"; }
                }
                if (fj7 < timeNow2)
                {
                    jornada = "7";
                    if (fe7 < timeNow2) { jornada = "8"; }
                }
                if (fj8 < timeNow2)
                {
                    jornada = "8";
                    if (fe8 < timeNow2) { jornada = "9"; }
                }
                if (fj9 < timeNow2)
                {
                    jornada = "9";
                    if (fe9 < timeNow2) { jornada = "10"; }
                }
                if (fj10 < timeNow2)
                {
                    jornada = "10";
                    if (fe10 < timeNow2) { jornada = "11"; }
                }
                if (fj11 < timeNow2)
                {
                    jornada = "11";
                    if (fe11 < timeNow2) { jornada = "12"; }
                }
                if (fj12 < timeNow2)
                {
                    jornada = "12";
                    if (fe12 < timeNow2) { jornada = "13"; }
                }
                if (fj13 < timeNow2)
                {
                    jornada = "13";
                    if (fe13 < timeNow2) { jornada = "14"; }
                }
                if (fj14 < timeNow2)
                {
                    jornada = "14";
                    if (fe14 < timeNow2) { jornada = "15"; }
                }
                if (fj15 < timeNow2)
                {
                    jornada = "15";
                    if (fe15 < timeNow2) { jornada = "16"; }
                }
                if (fjocta < timeNow2)
                {
                    jornada = "16";
                    if (feocta < timeNow2) { jornada = "17"; }
                }
                if (fjcua < timeNow2)
                {
                    jornada = "17";
                    if (fecua < timeNow2) { jornada = "18"; }
                }
                if (fsemi < timeNow2)
                {
                    jornada = "18";
                    if (fesemi < timeNow2) { jornada = "19"; }
                }
                if (fpues < timeNow2)
                {
                    jornada = "19";
                    if (fepues < timeNow2) { jornada = "20"; }
                }
                if (ffinal < timeNow2)
                {
                    jornada = "20";
                }

                // When jornada is still null the label reads just "Jornada ".
                lbJornada.Text = "Jornada " + jornada;
                // Called without await because the method is async void; its own try/catch handles
                // network and parsing failures, so they never reach the catch below.
                loadPools();
            }
            catch
            {
                loader.IsRunning = false;
                loader.IsVisible = false;

                DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
		}


        /// <summary>
        /// Hides the loader on both success and failure, so the spinner stops whatever the server
        /// returns.
        /// </summary>
        async void loadPools()
        {
            try
            {   
                HttpClient client = new HttpClient();

				Uri uri = new Uri(Settings.INDIVIDUAL_QUINIELA);
				// Form body with three fields; the third field's value equals its name.
				var datos = new FormUrlEncodedContent(new[]
     			{
   					new KeyValuePair<string, string>("email", email.ToString()),
					new KeyValuePair<string, string>("idJornada", jornada),
					new KeyValuePair<string, string>("existeCasaQuinielaIndividual", "existeCasaQuinielaIndividual"),
				});
				HttpResponseMessage response = await client.PostAsync(uri, datos);
				// The body is read synchronously through Result after the awaited post. If the
				// JSON gives a null object or a null numeros list, the loop throws and the catch
				// shows the alert.
				var result2 = JsonConvert.DeserializeObject<LoadExists>(response.Content.ReadAsStringAsync().Result);

                // Each Numero carries five flags; a value of 1 in numeroN shows btnPoolsN. Buttons
                // are only ever made visible here, so any entry in the list that flags a pool is
                // enough to show it.
                foreach(Numero n in result2.numeros)
                {
                    if(n.numero1 == 1)
                    {
						btnPools1.IsVisible = true;
                    }
					if (n.numero2 == 1)
					{
						btnPools2.IsVisible = true;
					}
					if (n.numero3 == 1)
					{
						btnPools3.IsVisible = true;
					}
					if (n.numero4 == 1)
					{
						btnPools4.IsVisible = true;
					}
					if (n.numero5 == 1)
					{
						btnPools5.IsVisible = true;
					}
                }
				// Runs only after every button has been updated, so the spinner disappears once
				// the pool list is final.
				loader.IsRunning = false;
				loader.IsVisible = false;
            }
            catch
            {
				// Mirrors the success path so the spinner never keeps running after an error.
				loader.IsRunning = false;
				loader.IsVisible = false;

				await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

		/// <summary>
		/// Opens the first pool as a modal page using the matchday computed in the constructor and
		/// index "0".
		/// </summary>
		async void btnPools1_Clicked(System.Object sender, System.EventArgs e)
        {
            numero = "0";
			await Navigation.PushModalAsync(new PoolsIndividual(jornada, numero));
        }

		/// <summary>
		/// Same as btnPools1_Clicked but for the second pool, index "1".
		/// </summary>
		async void btnPools2_Clicked(System.Object sender, System.EventArgs e)
		{
			numero = "1";
			await Navigation.PushModalAsync(new PoolsIndividual(jornada, numero));
		}

		/// <summary>
		/// Third pool, index "2".
		/// </summary>
		async void btnPools3_Clicked(System.Object sender, System.EventArgs e)
		{
			numero = "2";
			await Navigation.PushModalAsync(new PoolsIndividual(jornada, numero));
		}

		/// <summary>
		/// Fourth pool, index "3".
		/// </summary>
		async void btnPools4_Clicked(System.Object sender, System.EventArgs e)
		{
			numero = "3";
			await Navigation.PushModalAsync(new PoolsIndividual(jornada, numero));
		}

		/// <summary>
		/// Fifth pool, index "4".
		/// </summary>
		async void btnPools5_Clicked(System.Object sender, System.EventArgs e)
		{
			numero = "4";
			await Navigation.PushModalAsync(new PoolsIndividual(jornada, numero));

		}

		/// <summary>
		/// Only shows an announcement alert; no pool is created.
		/// </summary>
		async void btnAddPools_Clicked(System.Object sender, System.EventArgs e)
		{
			await DisplayAlert("Proximamente", "Proximamente con una version PRO", "Ok");
		}

        /// <summary>
        /// Only forwards to the base layout handling.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }
	}
}
