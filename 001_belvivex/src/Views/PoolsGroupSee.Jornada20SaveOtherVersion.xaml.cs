/*
 * Saves and scores round "20" of a group pool for the player identified by email, posting form
 * data to Settings.GROUP. SaveGroupPools copies match id 201 into idPartidoP1, then posts the
 * eight slot ids and selections with the saveUpdateGroupPools action and treats a body of exactly
 * "1" as success. LoadGroupResult posts loadResult for the same round, colors ivC1 from partido1
 * and writes the totals into lbResult. Both read email, room and idUsuario_crear, so those must be
 * set first.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;
using belvivex.Models;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class PoolsGroupSee : global::Xamarin.Forms.ContentPage {
        
        private async void SaveGroupPools ()
        {
			// Only match 201 is copied, into slot 1; idPartidoP2 to idPartidoP8 and every
			// selection are sent with the values they already hold.
			foreach (var item in loadMatches.partidos) 
			{
				if (item.idPartido == 201) 
				{
					idPartidoP1 = item.idPartido.ToString ();
				}
			}

			try {
				// The using block disposes clienteApi once the post and the body check finish, or
				// when either one throws.
				using (HttpClient clienteApi = new HttpClient ()) {
				var uri = new Uri(Settings.GROUP);

				// The form carries 21 pairs, with the round fixed at "20" and the action named as
				// both key and value.
				FormUrlEncodedContent cont = new FormUrlEncodedContent (new[] 
					{
						new KeyValuePair<string, string> ("email", email.ToString()), 
						new KeyValuePair<string, string> ("idPartidoP1", idPartidoP1), 
						new KeyValuePair<string, string> ("selectionP1", selectionP1), 
						new KeyValuePair<string, string> ("idPartidoP2", idPartidoP2), 
						new KeyValuePair<string, string> ("selectionP2", selectionP2), 
						new KeyValuePair<string, string> ("idPartidoP3", idPartidoP3), 
						new KeyValuePair<string, string> ("selectionP3", selectionP3), 
						new KeyValuePair<string, string> ("idPartidoP4", idPartidoP4), 
						new KeyValuePair<string, string> ("selectionP4", selectionP4), 
						new KeyValuePair<string, string> ("idPartidoP5", idPartidoP5), 
						new KeyValuePair<string, string> ("selectionP5", selectionP5), 
						new KeyValuePair<string, string> ("idPartidoP6", idPartidoP6), 
						new KeyValuePair<string, string> ("selectionP6", selectionP6), 
						new KeyValuePair<string, string> ("idPartidoP7", idPartidoP7), 
						new KeyValuePair<string, string> ("selectionP7", selectionP7), 
						new KeyValuePair<string, string> ("idPartidoP8", idPartidoP8), 
						new KeyValuePair<string, string> ("selectionP8", selectionP8), 
						new KeyValuePair<string, string> ("room", room.ToString()), 
						new KeyValuePair<string, string> ("idUsuario_crear", idUsuario_crear.ToString()),
						new KeyValuePair<string, string> ("idJornada", "20"),
						new KeyValuePair<string, string> ("saveUpdateGroupPools", "saveUpdateGroupPools")
					});

				var mensaje = await clienteApi.PostAsync (uri, cont);


				// Any body other than exactly "1" shows the alert; a success shows nothing.
				if (!mensaje.Content.ReadAsStringAsync().Result.Equals("1"))
				{
					if (Device.OS == TargetPlatform.iOS) 
					{
						DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}

					if (Device.OS == TargetPlatform.Android) 
					{
						DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
					}
				}
				}
			}
			catch 
			{
				if (Device.OS == TargetPlatform.iOS) 
				{
					DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}

				if (Device.OS == TargetPlatform.Android) 
				{
					DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
				}
			}

        }
        
        private async void LoadGroupResult ()
        {
			try {
				var uri = new Uri (Settings.GROUP);

				FormUrlEncodedContent cont = new FormUrlEncodedContent (new[] 
					{
						new KeyValuePair<string, string> ("email", email.ToString()), 
						new KeyValuePair<string, string> ("idJornada", "20"),
						new KeyValuePair<string, string> ("room", room.ToString()),
						new KeyValuePair<string, string> ("idUsuario_crear", idUsuario_crear.ToString()),
						new KeyValuePair<string, string> ("loadResult", "loadResult")
					});

				var mensaje = await clientLoadResult.PostAsync (uri, cont);
				// A body that is not LoadResults JSON, or a null resultado list, sends control to
				// the catch.
				var data = JsonConvert.DeserializeObject<LoadResults> (mensaje.Content.ReadAsStringAsync ().Result);


				// Each entry overwrites ivC1 and the label, so only the last entry stays. Only
				// partido1 is read, so ivC2 to ivC8 keep their current colors.
				foreach (var r in data.resultado) 
				{
					if (r.partido1.Equals("acierto")) 
					{
						ivC1.BackgroundColor = Color.Green;
					} 

					else 
					{
						ivC1.BackgroundColor = Color.Red;
					}
					
					lbResult.Text = "Resultado \n Aciertos: " + r.acierto + "\n Fallos: " + r.noacierto + "\n Puntos: " + r.puntos;
				}


			} catch 
			{
				// This alert is shown without the platform checks that SaveGroupPools uses.
				DependencyService.Get<IMessage> ().LongAlert ("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde");
			} 
        }
    }
}
