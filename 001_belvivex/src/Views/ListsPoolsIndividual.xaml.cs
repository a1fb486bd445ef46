using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Net.Http;
using Newtonsoft.Json;
using belvivex.Models;

namespace belvivex.Views
{
	public partial class ListsPoolsIndividual : ContentPage
	{
		/// <summary>
		/// jornada is the selected round shown in the header and sent to the server; numero is the
		/// zero-based pool index handed to the result page.
		/// </summary>
		string jornada, numero;
		object email;
		/// <summary>
		/// Counts flags that are not 1 during loadPools; it is never reset, and the alert fires
		/// only when the count is exactly 5, as with one entry whose five flags are all off.
		/// </summary>
		int noHay = 0;
		public ListsPoolsIndividual (string jornadaSeleccion)
		{
			// Both the email lookup and loadPools are inside the try, so a missing
			// EMAIL_SHARED_PREF key throws KeyNotFoundException and shows the alert.
			InitializeComponent ();
			try
			{
				email = Xamarin.Forms.Application.Current.Properties [Settings.EMAIL_SHARED_PREF];
				jornada = jornadaSeleccion;
				this.lbJornada.Text = "Jornada "+jornada;
				// loadPools is async void and not awaited, so the loader below is hidden as soon
				// as the request starts, not when it finishes.
				loadPools ();
				this.loader.IsRunning = false;
				this.loader.IsVisible = false;
			}
			catch 
			{
				DisplayAlert ("¡Lo sentimos!","Tenemos un problema. Por favor intenta mas tarde","Aceptar");
			}
		}

		async void loadPools()
		{
			try
			{
				HttpClient cliente = new HttpClient();///instancia de httpclient
				Uri uri = new Uri(Settings.INDIVIDUAL_QUINIELA);///ip donde estan los datos
				// The form body carries the stored email, the round id, and a fixed field whose
				// value repeats its own name.
				var content = new FormUrlEncodedContent(new[]{///se añaden varibles a post
					new KeyValuePair<string,string>("email",email.ToString()),//nombre de la variable post, con su respectivo valor
					new KeyValuePair<string,string>("idJornada",jornada),//nombre de la variable post, con su respectivo valor
					new KeyValuePair<string,string>("existeCasaQuinielaIndividual","existeCasaQuinielaIndividual") //nombre de la variable post, con su respectivo valor
				});
				var post = await cliente.PostAsync(uri, content);///se hace la peticion
				// The response is read as LoadExists, whose numeros entries each carry five flags,
				// numero1 to numero5.
				var result = JsonConvert.DeserializeObject<LoadExists>(await post.Content.ReadAsStringAsync());
			// Each flag equal to 1 reveals the matching button and any other value adds one to
			// noHay; for example, flags 1,0,1,0,0 show buttons 1 and 3 and leave noHay at 3.
			foreach (var data in result.numeros) {
				if (data.numero1 == 1){
				btnPools1.IsVisible = true;}
				else{noHay = noHay+1;}
				if (data.numero2 == 1){
				btnPools2.IsVisible = true;}
				else{noHay = noHay+1;}
				if (data.numero3 == 1){
				btnPools3.IsVisible = true;}
				else{noHay = noHay+1;}
				if (data.numero4 == 1){
				btnPools4.IsVisible = true;}
				else{noHay = noHay+1;}
				if (data.numero5 == 1){
				btnPools5.IsVisible = true;}
				else{noHay = noHay+1;}
			}
			} 
			catch 
			{
				await DisplayAlert ("¡Lo sentimos!","Tenemos un problema. Por favor intenta mas tarde","Aceptar");
			}
			// This check sits after the catch, so if the request fails before the loop, noHay
			// stays 0 and only the error alert appears.
			if (noHay == 5){
				await DisplayAlert ("No hay quiniela","Porque no tienes las quinielas en la lista","OK");
			}
		}

		/// <summary>
		/// Buttons 1 to 5 pass numero "0" to "4" with jornada to a modal PoolsIndividualResult
		/// page.
		/// </summary>
		async void btnPools1_Clicked (object sender, EventArgs e)
		{
			try 
			{
				numero = "0";
				await Navigation.PushModalAsync(new PoolsIndividualResult (jornada,numero));
			}
			catch 
			{
				await DisplayAlert ("¡Lo sentimos!","Tenemos un problema. Por favor intenta mas tarde","Aceptar");
			}
		}

		async void btnPools2_Clicked (object sender, EventArgs e)
		{
			try 
			{
				numero = "1";
				await Navigation.PushModalAsync(new PoolsIndividualResult (jornada,numero));
			}
			catch 
			{
				await DisplayAlert ("¡Lo sentimos!","Tenemos un problema. Por favor intenta mas tarde","Aceptar");
			}
		}
		async void btnPools3_Clicked (object sender, EventArgs e)
		{
			try 
			{
				numero = "2";
				await Navigation.PushModalAsync(new PoolsIndividualResult (jornada,numero));
			}
			catch 
			{
				await DisplayAlert ("¡Lo sentimos!","Tenemos un problema. Por favor intenta mas tarde","Aceptar");
			}
		}
		async void btnPools4_Clicked (object sender, EventArgs e)
		{
			try 
			{
				numero = "3";
				await Navigation.PushModalAsync(new PoolsIndividualResult (jornada,numero));
			}
			catch 
			{
				await DisplayAlert ("¡Lo sentimos!","Tenemos un problema. Por favor intenta mas tarde","Aceptar");
			}
		}
		async void btnPools5_Clicked (object sender, EventArgs e)
		{
			try 
			{
				numero = "4";
				await Navigation.PushModalAsync(new PoolsIndividualResult (jornada,numero));
			}
			catch 
			{
				await DisplayAlert ("¡Lo sentimos!","Tenemos un problema. Por favor intenta mas tarde","Aceptar");
			}
		}
		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			//and this for OnPlatform for platform-specific deviations
			string BackGroundImgName = "FondoRegister";
			// On iOS the widest matching threshold picks the file, so width 375 gives the -667@2x
			// image and width 320 with height 480 gives -480@2x; Android always uses the plain
			// .png.
			Device.OnPlatform(
				iOS: () =>
				{
					if (width >= 414)
						this.BackgroundImage = BackGroundImgName + "-736@3x.png";
					else
					if (width >= 375)
						this.BackgroundImage = BackGroundImgName + "-667@2x.png";
					else
					if (width >= 320 && height >= 500)
						this.BackgroundImage = BackGroundImgName + "-568@2x.png";
					else
					if (width >= 320)
						this.BackgroundImage = BackGroundImgName + "-480@2x.png";
					else
						this.BackgroundImage = BackGroundImgName + "-480.png";
				},
				Android: () =>
				{
					this.BackgroundImage = BackGroundImgName + ".png";
				});
		}
	}
}
