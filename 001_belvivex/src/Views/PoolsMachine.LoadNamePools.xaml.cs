/*
 * Builds the PoolsMachine page's named controls from its XAML and fills in the pool's name and
 * coin balance from the server. __InitComponentRuntime loads the XAML and then binds each named
 * element to the field that the rest of the class reads and writes. Those elements are eight match
 * rows of team images, labels, choice icons and a result circle, plus the page's buttons and
 * containers. LoadNamePools posts the user id, jornada and numero to uri as form data and writes
 * the deserialized reply into lbNamePools and btnCoins. The lookups have to run before any code
 * that touches these fields, because the fields are assigned here.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Share;
using Plugin.Share.Abstractions;
using FileInfo = System.IO.FileInfo;
using ComOneSignal = Com.OneSignal.OneSignal;

namespace belvivex.Views
{
	public partial class PoolsMachine : ContentPage
	{
		/// <summary>
		/// Loads the page's XAML and then resolves each x:Name into its typed field. The lookups
		/// only work after LoadFromXaml has built the element tree and its name scope, so the load
		/// call must come first.
		/// </summary>
		private void __InitComponentRuntime()
		{
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::belvivex.Views.PoolsMachine));
			// Each FindByName searches the page's name scope for the given string and returns it
			// as the generic type. The string must therefore match the x:Name in the XAML, and the
			// type must match the element declared there.
			btnGoBack = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnGoBack");
			loader = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ActivityIndicator>(this, "loader");
			stackLayout = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackLayout");
			lbNamePools = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lbNamePools");
			// btnCoins is a ButtonNormal from the app's Controllers namespace, and LoadNamePools
			// writes the coin count into its Text.
			btnCoins = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.ButtonNormal>(this, "btnCoins");
			lbResult = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lbResult");
			// btnDetail and slPools are toggled together by Octavos_1_loadResult: the button is
			// made visible and the match container is hidden once results are shown.
			btnDetail = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.ButtonNormal>(this, "btnDetail");
			slPools = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "slPools");
			lbJornada = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lbJornada");
			// Rows 1 to 8 repeat one pattern. slPn is the row container and ivCn is the circle
			// that Octavos_1_loadResult colours green or red. ivLn and ivVn are the two cached
			// team images next to labels lbLn and lbVn. localPn, empatePn and visitantePn are the
			// three choice images that Octavos_1 switches to Checked.png for the stored pick.
			slP1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "slP1");
			ivC1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.CircleImageNormal>(this, "ivC1");
			ivL1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivL1");
			lbL1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbL1");
			localP1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "localP1");
			empateP1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "empateP1");
			visitanteP1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "visitanteP1");
			lbV1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbV1");
			ivV1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivV1");
			slP2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "slP2");
			ivC2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.CircleImageNormal>(this, "ivC2");
			ivL2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivL2");
			lbL2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbL2");
			localP2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "localP2");
			empateP2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "empateP2");
			visitanteP2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "visitanteP2");
			lbV2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbV2");
			ivV2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivV2");
			slP3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "slP3");
			ivC3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.CircleImageNormal>(this, "ivC3");
			ivL3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivL3");
			lbL3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbL3");
			localP3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "localP3");
			empateP3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "empateP3");
			visitanteP3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "visitanteP3");
			lbV3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbV3");
			ivV3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivV3");
			slP4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "slP4");
			ivC4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.CircleImageNormal>(this, "ivC4");
			ivL4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivL4");
			lbL4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbL4");
			localP4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "localP4");
			empateP4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "empateP4");
			visitanteP4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "visitanteP4");
			lbV4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbV4");
			ivV4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivV4");
			slP5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "slP5");
			ivC5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.CircleImageNormal>(this, "ivC5");
			ivL5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivL5");
			lbL5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbL5");
			localP5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "localP5");
			empateP5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "empateP5");
			visitanteP5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "visitanteP5");
			lbV5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbV5");
			ivV5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivV5");
			slP6 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "slP6");
			ivC6 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.CircleImageNormal>(this, "ivC6");
			ivL6 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivL6");
			lbL6 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbL6");
			localP6 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "localP6");
			empateP6 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "empateP6");
			visitanteP6 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "visitanteP6");
			lbV6 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbV6");
			ivV6 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivV6");
			slP7 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "slP7");
			ivC7 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.CircleImageNormal>(this, "ivC7");
			ivL7 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivL7");
			lbL7 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbL7");
			localP7 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "localP7");
			empateP7 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "empateP7");
			visitanteP7 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "visitanteP7");
			lbV7 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbV7");
			ivV7 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivV7");
			slP8 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "slP8");
			ivC8 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.CircleImageNormal>(this, "ivC8");
			ivL8 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivL8");
			lbL8 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbL8");
			localP8 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "localP8");
			empateP8 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "empateP8");
			visitanteP8 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "visitanteP8");
			lbV8 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::belvivex.Controllers.AutoLabel>(this, "lbV8");
			ivV8 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::FFImageLoading.Forms.CachedImage>(this, "ivV8");
			btnSave = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnSave");
			btnRemove = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnRemove");
		}

		/// <summary>
		/// Fetches the pool's display name and coin count. It is async void, so callers cannot
		/// await it: the labels fill in whenever the reply arrives, and every failure is handled
		/// inside the catch below.
		/// </summary>
		private async void LoadNamePools()
		{
			try
			{
				// A new HttpClient replaces clientNamePools on each call. With the 256000-byte
				// response buffer cap, a larger reply makes PostAsync throw, and the catch handles
				// it.
				clientNamePools = new HttpClient();
				clientNamePools.MaxResponseContentBufferSize = 256000;
				// The form carries the user id, jornada and numero, plus a loadNamePoolsMachine
				// field whose value equals its key. That field is what tells the requests apart:
				// the other requests in the class post to the same uri with savePools,
				// updatePoolsMachine, removePoolsMachine or loadResultPoolsMachine instead.
				var content = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("idJornada", jornada.ToString()),
					new KeyValuePair<string, string>("numero", numero.ToString()),
					new KeyValuePair<string, string>("loadNamePoolsMachine", "loadNamePoolsMachine")
				});
				var response = await clientNamePools.PostAsync(uri, content);
				// A non-success status skips the update with no alert, so both controls keep
				// whatever text they already had.
				if (response.IsSuccessStatusCode)
				{
					// The body is read with .Result once the response has arrived and is
					// deserialized into LoadNamePoolsMachine. An empty body or the literal null
					// gives a null result, so the property reads below throw and end in the catch.
					var result = JsonConvert.DeserializeObject<belvivex.Models.LoadNamePoolsMachine>(response.Content.ReadAsStringAsync().Result);
					lbNamePools.Text = result.numeroQuiniela;
					// getCoins is joined directly to the suffix, so a value of 120 shows as
					// "120Kini" with no space.
					btnCoins.Text = result.getCoins + "Kini";
				}
			}
			catch
			{
				// Any exception, whether a network error, an oversized reply or malformed JSON,
				// shows the apology alert and then pops the modal page. The user is returned to
				// the page beneath instead of seeing empty fields.
				await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
				await Navigation.PopModalAsync();
			}
		}
	}
}
