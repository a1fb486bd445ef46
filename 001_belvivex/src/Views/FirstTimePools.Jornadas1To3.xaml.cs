/*
 * Saves the user's picks for jornadas 1, 2 and 3 in two requests per jornada, using this. and
 * base. qualified members and explicit HttpContent and HttpResponseMessage types. A method posts
 * its jornada number through the shared clientPools, stores the reply in pools and copies the
 * eight expected match ids into idPartidoP1 to idPartidoP8. The save request, on a client made per
 * call, sends those ids with selectionP1 to selectionP8, the user id and the jornada. The body "1"
 * shows a success alert and pops the modal page; other bodies and exceptions show alerts, and
 * click is set to 0 on every path.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;
using belvivex.Models;
using belvivex.Controllers;

namespace belvivex.Views
{
    public partial class FirstTimePools : ContentPage
    {

		/// <summary>
		/// Private and async void, so it is called from inside the page and returns at the first
		/// await; its try/catch is the only handler for errors in either request.
		/// </summary>
		private async void jornada1()
		{
			try
			{
				// new Uri throws for a malformed service path, and that exception is caught like
				// any other.
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				HttpContent httpContent = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
					new KeyValuePair<string, string>("idJornada", "1"),
					new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
				});
				// The load must complete first, because the save form below reads the id fields
				// this reply sets.
				HttpResponseMessage httpResponseMessage = await this.clientPools.PostAsync(uri, httpContent);
				// .Result reads the body after the post has completed; the text replaces the
				// previous content of pools.
				this.pools = httpResponseMessage.Content.ReadAsStringAsync().Result;
				// A body that does not parse as LoadMatches, or one without partidos, throws
				// before any id field is set, and the catch runs.
				foreach (Partido current in JsonConvert.DeserializeObject<LoadMatches>(this.pools).partidos)
				{
					// Jornada 1 expects ids 11 to 18, the jornada times ten plus the slot: 13 sets
					// idPartidoP3 to "13". These ids cannot collide with jornada 10's 101 to 108
					// or jornada 11's 111 to 118.
					if (current.idPartido == 11)
					{
						// Any other idPartido leaves every slot unchanged, and a slot whose id is
						// missing keeps the value it held before this call, possibly from another
						// jornada.
						this.idPartidoP1 = current.idPartido.ToString();
					}
					if (current.idPartido == 12)
					{
						this.idPartidoP2 = current.idPartido.ToString();
					}
					if (current.idPartido == 13)
					{
						this.idPartidoP3 = current.idPartido.ToString();
					}
					if (current.idPartido == 14)
					{
						this.idPartidoP4 = current.idPartido.ToString();
					}
					if (current.idPartido == 15)
					{
						this.idPartidoP5 = current.idPartido.ToString();
					}
					if (current.idPartido == 16)
					{
						this.idPartidoP6 = current.idPartido.ToString();
					}
					if (current.idPartido == 17)
					{
						this.idPartidoP7 = current.idPartido.ToString();
					}
					if (current.idPartido == 18)
					{
						this.idPartidoP8 = current.idPartido.ToString();
					}
				}
				// The save uses a client made here instead of clientPools.
				HttpClient httpClient = new HttpClient();
				Uri uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);
				// The 21 form pairs are percent-encoded, so selections with spaces or symbols
				// still arrive as separate fields; existe is 1, numero is 0 and idJornada repeats
				// 1.
				HttpContent httpContent2 = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
					new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
					new KeyValuePair<string, string>("idPartidoP1", this.idPartidoP1),
					new KeyValuePair<string, string>("selectionP1", this.selectionP1),
					new KeyValuePair<string, string>("idPartidoP2", this.idPartidoP2),
					new KeyValuePair<string, string>("selectionP2", this.selectionP2),
					new KeyValuePair<string, string>("idPartidoP3", this.idPartidoP3),
					new KeyValuePair<string, string>("selectionP3", this.selectionP3),
					new KeyValuePair<string, string>("idPartidoP4", this.idPartidoP4),
					new KeyValuePair<string, string>("selectionP4", this.selectionP4),
					new KeyValuePair<string, string>("idPartidoP5", this.idPartidoP5),
					new KeyValuePair<string, string>("selectionP5", this.selectionP5),
					new KeyValuePair<string, string>("idPartidoP6", this.idPartidoP6),
					new KeyValuePair<string, string>("selectionP6", this.selectionP6),
					new KeyValuePair<string, string>("idPartidoP7", this.idPartidoP7),
					new KeyValuePair<string, string>("selectionP7", this.selectionP7),
					new KeyValuePair<string, string>("idPartidoP8", this.idPartidoP8),
					new KeyValuePair<string, string>("selectionP8", this.selectionP8),
					new KeyValuePair<string, string>("existe", "1"),
					new KeyValuePair<string, string>("idJornada", "1"),
					new KeyValuePair<string, string>("numero", "0"),
					new KeyValuePair<string, string>("guardar", "guardar")
				});
				HttpResponseMessage httpResponseMessage2 = await httpClient.PostAsync(uri2, httpContent2);
				this.poolsSave = httpResponseMessage2.Content.ReadAsStringAsync().Result;
				// Only an exact, case-sensitive match with "1" counts as saved; the HTTP status
				// code is not read.
				if (this.poolsSave.Equals("1"))
				{
					// Here Android is tested before iOS, but only one can match, so the order
					// changes nothing; on other platforms no alert is shown.
					if (Device.OS == TargetPlatform.Android)
					{
						// GlobalInstance, which is also what the parameterless Get in the catch
						// uses, returns one shared IMessage implementation.
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("Ha guardado correctamente");
					}
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("Ha guardado correctamente");
					}
					// The modal page is closed before click is cleared; a failure while popping is
					// handled by the catch, which also clears click.
					await base.Navigation.PopModalAsync();
					this.click = 0;
				}
				else
				{
					// A reply other than "1" keeps the page open with the user's selections.
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}
					this.click = 0;
				}
			}
			catch
			{
				// Covers network errors, parse errors, a null list and navigation failures with
				// one message.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				this.click = 0;
			}
		}

		/// <summary>
		/// Same flow as jornada1 for jornada 2, which expects ids 21 to 28.
		/// </summary>
		private async void jornada2()
		{
			try
			{
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				HttpContent httpContent = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
					new KeyValuePair<string, string>("idJornada", "2"),
					new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
				});
				HttpResponseMessage httpResponseMessage = await this.clientPools.PostAsync(uri, httpContent);
				this.pools = httpResponseMessage.Content.ReadAsStringAsync().Result;
				foreach (Partido current in JsonConvert.DeserializeObject<LoadMatches>(this.pools).partidos)
				{
					// For example, a reply listing 21, 22 and 99 fills idPartidoP1 with "21" and
					// idPartidoP2 with "22"; 99 is ignored.
					if (current.idPartido == 21)
					{
						this.idPartidoP1 = current.idPartido.ToString();
					}
					if (current.idPartido == 22)
					{
						this.idPartidoP2 = current.idPartido.ToString();
					}
					if (current.idPartido == 23)
					{
						this.idPartidoP3 = current.idPartido.ToString();
					}
					if (current.idPartido == 24)
					{
						this.idPartidoP4 = current.idPartido.ToString();
					}
					if (current.idPartido == 25)
					{
						this.idPartidoP5 = current.idPartido.ToString();
					}
					if (current.idPartido == 26)
					{
						this.idPartidoP6 = current.idPartido.ToString();
					}
					if (current.idPartido == 27)
					{
						this.idPartidoP7 = current.idPartido.ToString();
					}
					if (current.idPartido == 28)
					{
						this.idPartidoP8 = current.idPartido.ToString();
					}
				}
				HttpClient httpClient = new HttpClient();
				Uri uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);
				HttpContent httpContent2 = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
					new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
					new KeyValuePair<string, string>("idPartidoP1", this.idPartidoP1),
					new KeyValuePair<string, string>("selectionP1", this.selectionP1),
					new KeyValuePair<string, string>("idPartidoP2", this.idPartidoP2),
					new KeyValuePair<string, string>("selectionP2", this.selectionP2),
					new KeyValuePair<string, string>("idPartidoP3", this.idPartidoP3),
					new KeyValuePair<string, string>("selectionP3", this.selectionP3),
					new KeyValuePair<string, string>("idPartidoP4", this.idPartidoP4),
					new KeyValuePair<string, string>("selectionP4", this.selectionP4),
					new KeyValuePair<string, string>("idPartidoP5", this.idPartidoP5),
					new KeyValuePair<string, string>("selectionP5", this.selectionP5),
					new KeyValuePair<string, string>("idPartidoP6", this.idPartidoP6),
					new KeyValuePair<string, string>("selectionP6", this.selectionP6),
					new KeyValuePair<string, string>("idPartidoP7", this.idPartidoP7),
					new KeyValuePair<string, string>("selectionP7", this.selectionP7),
					new KeyValuePair<string, string>("idPartidoP8", this.idPartidoP8),
					new KeyValuePair<string, string>("selectionP8", this.selectionP8),
					new KeyValuePair<string, string>("existe", "1"),
					new KeyValuePair<string, string>("idJornada", "2"),
					new KeyValuePair<string, string>("numero", "0"),
					new KeyValuePair<string, string>("guardar", "guardar")
				});
				HttpResponseMessage httpResponseMessage2 = await httpClient.PostAsync(uri2, httpContent2);
				this.poolsSave = httpResponseMessage2.Content.ReadAsStringAsync().Result;
				if (this.poolsSave.Equals("1"))
				{
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("Ha guardado correctamente");
					}
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("Ha guardado correctamente");
					}
					await base.Navigation.PopModalAsync();
					this.click = 0;
				}
				else
				{
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}
					this.click = 0;
				}
			}
			catch
			{
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				this.click = 0;
			}
		}

		/// <summary>
		/// Same flow for jornada 3, with expected ids 31 to 38 and idJornada 3 in both forms.
		/// </summary>
		private async void jornada3()
		{
			try
			{
				Uri uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);
				HttpContent httpContent = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
					new KeyValuePair<string, string>("idJornada", "3"),
					new KeyValuePair<string, string>("cargarPartidos", "cargarPartidos")
				});
				HttpResponseMessage httpResponseMessage = await this.clientPools.PostAsync(uri, httpContent);
				this.pools = httpResponseMessage.Content.ReadAsStringAsync().Result;
				foreach (Partido current in JsonConvert.DeserializeObject<LoadMatches>(this.pools).partidos)
				{
					// The eight tests are independent ifs, so each partido is compared with every
					// id; a match on 38 fills idPartidoP8 with "38".
					if (current.idPartido == 31)
					{
						this.idPartidoP1 = current.idPartido.ToString();
					}
					if (current.idPartido == 32)
					{
						this.idPartidoP2 = current.idPartido.ToString();
					}
					if (current.idPartido == 33)
					{
						this.idPartidoP3 = current.idPartido.ToString();
					}
					if (current.idPartido == 34)
					{
						this.idPartidoP4 = current.idPartido.ToString();
					}
					if (current.idPartido == 35)
					{
						this.idPartidoP5 = current.idPartido.ToString();
					}
					if (current.idPartido == 36)
					{
						this.idPartidoP6 = current.idPartido.ToString();
					}
					if (current.idPartido == 37)
					{
						this.idPartidoP7 = current.idPartido.ToString();
					}
					if (current.idPartido == 38)
					{
						this.idPartidoP8 = current.idPartido.ToString();
					}
				}
				HttpClient httpClient = new HttpClient();
				Uri uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);
				// This save form differs from jornada1's only in idJornada, set to 3, and in the
				// ids gathered above.
				HttpContent httpContent2 = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
					new KeyValuePair<string, string>("idUsuario", this.id.ToString()),
					new KeyValuePair<string, string>("idPartidoP1", this.idPartidoP1),
					new KeyValuePair<string, string>("selectionP1", this.selectionP1),
					new KeyValuePair<string, string>("idPartidoP2", this.idPartidoP2),
					new KeyValuePair<string, string>("selectionP2", this.selectionP2),
					new KeyValuePair<string, string>("idPartidoP3", this.idPartidoP3),
					new KeyValuePair<string, string>("selectionP3", this.selectionP3),
					new KeyValuePair<string, string>("idPartidoP4", this.idPartidoP4),
					new KeyValuePair<string, string>("selectionP4", this.selectionP4),
					new KeyValuePair<string, string>("idPartidoP5", this.idPartidoP5),
					new KeyValuePair<string, string>("selectionP5", this.selectionP5),
					new KeyValuePair<string, string>("idPartidoP6", this.idPartidoP6),
					new KeyValuePair<string, string>("selectionP6", this.selectionP6),
					new KeyValuePair<string, string>("idPartidoP7", this.idPartidoP7),
					new KeyValuePair<string, string>("selectionP7", this.selectionP7),
					new KeyValuePair<string, string>("idPartidoP8", this.idPartidoP8),
					new KeyValuePair<string, string>("selectionP8", this.selectionP8),
					new KeyValuePair<string, string>("existe", "1"),
					new KeyValuePair<string, string>("idJornada", "3"),
					new KeyValuePair<string, string>("numero", "0"),
					new KeyValuePair<string, string>("guardar", "guardar")
				});
				HttpResponseMessage httpResponseMessage2 = await httpClient.PostAsync(uri2, httpContent2);
				this.poolsSave = httpResponseMessage2.Content.ReadAsStringAsync().Result;
				// poolsSave keeps this reply after the method ends, until another jornada call
				// overwrites it.
				if (this.poolsSave.Equals("1"))
				{
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("Ha guardado correctamente");
					}
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("Ha guardado correctamente");
					}
					// As in the other jornadas, the pop is awaited before click is cleared.
					await base.Navigation.PopModalAsync();
					this.click = 0;
				}
				else
				{
					if (Device.OS == TargetPlatform.Android)
					{
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}
					if (Device.OS == TargetPlatform.iOS)
					{
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
					}
					this.click = 0;
				}
			}
			catch
			{
				// Every path out of jornada3 ends with click at 0, this one included.
				DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
				this.click = 0;
			}
		}
    }
}
