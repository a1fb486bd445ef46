/*
 * Shows the user's public pools and lets them create a new one or open invitation requests. Each
 * time the page appears, it posts two form requests to Settings.PUBLIC. One fills the list view
 * from JSON. The other sets the invite button's text and enables or disables both invite controls.
 * The create button first asks the server for the user's coin balance and opens the creation page
 * only if the balance covers buyPP, handing the price over through CreatePPu.buyPPu. Selecting a
 * row pushes a detail page built from that row's fields.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using belvivex.Models;
using belvivex.Controllers;

namespace belvivex.Views
{
	public partial class HomePoolsPublic : ContentPage
	{
		/// <summary>
		/// Each client is replaced by a new instance every time its handler or method runs.
		/// </summary>
		HttpClient clientCoins, clientMyPoolsPublic, clientRequestInvite;
        /// <summary>
        /// buyPP is the fixed pool price in coins that the server-reported balance in coins is
        /// compared against.
        /// </summary>
        int id, buyPP = 200, coins, items;
        string result;

        static int howManyRequest;

        public HomePoolsPublic ()
		{
			InitializeComponent ();
            // If the stored ID is missing or not numeric, the exception skips all the handler
            // wiring below, so only the alert is shown.
            try 
			{
                //Obtenemos información de usuario
                id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);

                //Abrir la información del item seleccionado de la lista
                lvListPoolsPublic.ItemSelected += LvListPoolsPublic_ItemSelected;

                addPoolsPublic.Clicked += async (sender, e) =>
                {
                    // DisplayAlert returns true only when the "Si" button is chosen.
                    bool bandera = await this.DisplayAlert("Crear la Quiniela en publico", "Cobras " + buyPP + "c por la Quiniela", "Si", "No");

                    if (bandera)
                    {
                        try
                        {
                            clientCoins = new HttpClient();
                            // A reply larger than 50000 bytes throws and ends in the catch alert.
                            clientCoins.MaxResponseContentBufferSize = 50000;

                            //Parametros enviados por HttpPost
                            Uri uriCoins = new Uri(Settings.PUBLIC);
                            // The "thereAreCoins" key selects the balance query; the server
                            // answers with the balance as plain text.
                            var dictionaryCoins = new Dictionary<string, string>
                                {

                                    { "idUsuario", id.ToString()},
                                    { "thereAreCoins", "thereAreCoins"}
                                };

                            //Ejecutamos el request
                            var responseCoins = await clientCoins.PostAsync(uriCoins, new FormUrlEncodedContent(dictionaryCoins));

                            //Obtenemos la respuesta
                            result = responseCoins.Content.ReadAsStringAsync().Result;

                            // A non-numeric reply throws a FormatException, which the catch below
                            // turns into the generic alert.
                            coins = Convert.ToInt32(result.ToString());

                            // For example, a reply of "250" passes (250 >= 200), while "150" shows
                            // the alert instead of opening the creation page.
                            if (coins >= buyPP)
                            {
                                // This must be set before the push so the creation page can read
                                // the price.
                                CreatePPu.buyPPu = buyPP;
                                await Navigation.PushModalAsync(new CreatePoolsPublic());
                            }
                            else
                            {
                                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                            }
                        }
                        catch
                        {
                            await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                        }
                    }
                };

                //Comienza el Tap image Btn Requwst
                var btnTapped = new TapGestureRecognizer();
                // The image and the button both open the same page, and loadRequestInvite enables
                // or disables them together.
                btnTapped.Tapped += async (s, e) =>
                {
                    await Navigation.PushModalAsync(new RequestInvitePublic());
                };
                imgBtnRequestInvite.GestureRecognizers.Add(btnTapped);
                //Termina el Tap image Btn Requwst

                //Comienza el Tap button Btn Requwst
                btnRequestInvite.Clicked += async (sender, e) =>
                {
                    await Navigation.PushModalAsync(new RequestInvitePublic());
                };

                //Termina el Tap button Btn Requwst
            }
            catch
			{
                // Not awaited, because a constructor cannot be async.
                this.DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
			}
		}


        //Realizar llamado a nuestoro DB Mis Quinielas
        async void LoadMyPoolsPublic()
        {
            try 
			{
                //Cliente de Http
                clientMyPoolsPublic = new HttpClient();
                clientMyPoolsPublic.MaxResponseContentBufferSize = 50000;

                //Parametros enviados por HttpPost
                Uri uri = new Uri(Settings.PUBLIC);
                // The "loadMyPoolsPublic" key selects the list query for this user.
                var dictionary = new Dictionary<string, string>
                {
       
                    {"loadMyPoolsPublic", "loadMyPoolsPublic"},
                    {"idUsuario", id.ToString() }
                };

                //Ejecutamos el request
                var response = await clientMyPoolsPublic.PostAsync(uri, new FormUrlEncodedContent(dictionary));

                //Confirmar que se envio exitosamente
                if (response.IsSuccessStatusCode)
                {
                    //Obtenemos la respuesta
                    string JSpager = response.Content.ReadAsStringAsync().Result;

                    //Dejamos listo nuestro json a Deserializar
                    var deserialize = Newtonsoft.Json.Linq.JObject.Parse(JSpager);
                    // JObject.Parse above throws on malformed JSON before this mapping runs. If
                    // the mapped collection is null, ToList throws, and the catch hides the loader
                    // and alerts.
                    LoadMyPoolsPublics loadMyPoolsPublic = JsonConvert.DeserializeObject<LoadMyPoolsPublics>(JSpager);

                    //Llenamos los datos de la lista con los purchase de nuestro DB
                    lvListPoolsPublic.ItemsSource = loadMyPoolsPublic.loadMyPoolsPublic.ToList();

                    //Animation y Lbl no Pool
                    loader.IsRunning = false;
                    // The loader is stopped on success, on a non-success status and on an
                    // exception, so the spinner never stays running.
                    loader.IsVisible = false;
                }
				else
				{
                    //Animation y Lbl no Pool
                    loader.IsRunning = false;
                    // A non-success status leaves the previous list in place and shows no alert.
                    loader.IsVisible = false;
				}
            }
			catch
			{
                //Animation y Lbl no Pool
                loader.IsRunning = false;
                loader.IsVisible = false;

                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        //Mostrar la posición del pool seleccionado
        async void LvListPoolsPublic_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // SelectedItem can be null when the selection changes to nothing, so there is
                // nothing to open.
                if (e.SelectedItem == null)
                    return;

                // The as cast yields null for any other item type; the property access below would
                // then throw and land in the catch.
                var items = e.SelectedItem as LoadMyPoolsPublic;

                // The arguments are passed by position, so their order must match the
                // HomePoolsPublicInfo constructor.
                await Navigation.PushAsync(new HomePoolsPublicInfo(items.idUsuario_crear, items.namePools,items.prize,items.prizeS,items.room,items.coinsForPools,items.totalCoins,
                        items.jornada1, items.jornada2,items.jornada3, items.jornada4, items.jornada5, items.jornada6, items.jornada7,
                        items.jornada8, items.jornada9, items.jornada10, items.jornada11, items.jornada12, items.jornada13, items.jornada14,
                        items.jornada15, items.jornada16, items.jornada17));
            }
            catch
            {
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }

        //Realizar petición al servidor para conocer cuantas peticiones ha realizado
        async void loadRequestInvite()
        {
            try {
                //Cliente de Http
                clientRequestInvite = new HttpClient();

                //Obtenemos la respuesta
                string result = string.Empty;

                //Parametros enviados por HttpPost
                Uri uriCoins = new Uri(Settings.PUBLIC);
                // This query sends the user as "idUsuario_id", unlike the "idUsuario" key in the
                // other two requests.
                var dictionaryCoins = new Dictionary<string, string>
                {

                    { "requestInvite", "requestInvite"},
                    { "idUsuario_id", id.ToString()}
                };

                //Ejecutamos el request
                var responseCoins = await clientRequestInvite.PostAsync(uriCoins, new FormUrlEncodedContent(dictionaryCoins));

                //Obtenemos la respuesta
                if (responseCoins.IsSuccessStatusCode)
                {
                    result = await responseCoins.Content.ReadAsStringAsync();

                    // The reply is compared as exact text. "0" disables both invite controls, and
                    // any other reply, such as "3", re-enables them and becomes the button text.
                    if (result != "0")
                    {
                        if (!btnRequestInvite.IsEnabled)
                        {
                            btnRequestInvite.IsEnabled = true;
                            imgBtnRequestInvite.IsEnabled = true;
                        }

                        btnRequestInvite.Text = result.ToString();
                    }
                    else
                    {
                        btnRequestInvite.Text = "0";
                        btnRequestInvite.IsEnabled = false;
                        imgBtnRequestInvite.IsEnabled = false;
                    }
                }
            }
            catch
			{
			}
        }

        /// <summary>
        /// Both loaders are async void, so they start without being awaited and run side by side.
        /// Their errors are handled in their own catch blocks, not in this one.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                //Llamamos a nuestro metodo para generar la lista
                LoadMyPoolsPublic();
                loadRequestInvite();
            }
			catch
			{
			}
        }
    }
}
