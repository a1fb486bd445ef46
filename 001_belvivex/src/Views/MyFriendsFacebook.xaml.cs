/*
 * A Xamarin.Forms page lists the user's Facebook friends, filters them by name, and posts the
 * checked ones to the server as invitations. The constructor reads session values from
 * App.Current.Properties, creates a MyFriendsFacebookModel and starts LoadMyFriendsFacebook, which
 * binds the list to the model's Items and reports the model's msj code once its loading task ends.
 * The send handler builds a JSON array from the checked friends and posts it as one form field. It
 * chooses one of two form layouts from WhereGoFriends.whereGoFriends, with pool data coming from
 * the static fields of CreatePPuRequest or CreatePPr. A TransparentLoading popup covers the page
 * while the send and paging work run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using FFImageLoading.Forms;
using belvivex.Controllers;
using belvivex.Models;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyFriendsFacebook : ContentPage
    {
        LoadFriendsFacebook loadFriendsFacebook;
        MyFriendsFacebookModel myFriendsFacebookModel;
        /// <summary>
        /// These hold raw Properties values typed as Object, and later calls ToString() on them; a
        /// null value makes the send handler throw into its catch.
        /// </summary>
        Object user, email, name, tokenFB, idFacebook;
        int id;
        public MyFriendsFacebook()
        {
            InitializeComponent();
            //--
            id = Convert.ToInt32(App.Current.Properties[Settings.ID_SHARED_PREF]);
            idFacebook = App.Current.Properties[Settings.ID_FACEBOOK_SHARED_PREF];
            user = App.Current.Properties[Settings.CUENTA_SHARED_PREF];
            name = App.Current.Properties[Settings.NOMBRE_SHARED_PREF];
            email = App.Current.Properties[Settings.EMAIL_SHARED_PREF];
            tokenFB = App.Current.Properties[Settings.TOKEN_FB_SHARED_PREF];
            //--
            myFriendsFacebookModel = new MyFriendsFacebookModel();
            // LoadMyFriendsFacebook is async void and not awaited, so the constructor goes on and
            // wires the handlers while loading still runs.
            LoadMyFriendsFacebook();
            //--
            lvMyFriendsFacebook.ItemAppearing += MyFriendsFacebook_ItemAppearing;
            lvMyFriendsFacebook.Refreshing += MyFriendsFacebook_Refreshing;
            sbMyFriendsFacebook.TextChanged += SearchFriendsFacebook_TextChanged;
            btnSendFacebook.Clicked += BtnSendFacebook_Clicked;
            //--
            btnGoBack.Clicked += (s, e) 
                =>{
                    // The task from PopModalAsync is not awaited; the page is expected to sit on
                    // the modal stack.
                    this.Navigation.PopModalAsync();
                };
        }

		#region LoadListFriendsFacebook
		/// <summary>
		/// The list is bound to Items before the wait, so it shows whatever the collection holds
		/// while loading continues. Afterwards msj 0 gives a no-connection alert and 1 a
		/// server-error alert; any other value shows nothing.
		/// </summary>
		public async void LoadMyFriendsFacebook()
		{
			lvMyFriendsFacebook.ItemsSource = myFriendsFacebookModel.Items;
			await myFriendsFacebookModel.loading;
			switch (myFriendsFacebookModel.msj)
			{
				case 0:
					await DisplayAlert("Error", "No hay conexión, intente más tarde", "Ok");
					break;
				case 1:
					await DisplayAlert("Error", "Error en el servidor, intente más tarde", "Ok");
					break;
			}
		}
        #endregion

        #region btnSendFacebook_Clicked
        private async void BtnSendFacebook_Clicked(System.Object sender, System.EventArgs e)
        {
			// The loading popup goes up before any work; each outcome below, including the catch,
			// pops it again.
			await Navigation.PushPopupAsync(new TransparentLoading(), true);
			try{
			int length, i = 0;
			String[] idFav;
			String[] nameFav;
			// Selection is read from the model's full friendsFacebook list, not from the list
			// view's current source, so checked friends hidden by a search filter are still sent.
			// Where is lazy, so each Count() and the foreach below enumerate it again.
			IEnumerable<FriendsFacebook> friendsFacebookResult = myFriendsFacebookModel.loadFriendsFacebook.friendsFacebook.Where(x => (x.IsChecked == true));
			if (friendsFacebookResult.Count() == 0)
			{
				await DisplayAlert("Atención", "Necesitas seleciona a una o mas", "Ok");
				await Navigation.PopPopupAsync(true);
			}
			else 
			{
				//Realiza el contador para ingresar al arreglo id y nombre
				length = ((friendsFacebookResult.Count()) - 1);
				// length holds the last index. With 3 checked friends, length is 2 and the arrays
				// have 3 slots filled in enumeration order.
				idFav = new String[friendsFacebookResult.Count()];
				nameFav = new String[friendsFacebookResult.Count()];
				//Realizamos foreach
				foreach (FriendsFacebook i1 in friendsFacebookResult)
				{
					idFav [i] = i1.id;
					nameFav[i] = i1.name;
					i++;
				}
				//Creamos el objeto de envio
				String friends, FriendsFr;
				friends = "";
				// Every object but the last gets a trailing comma. For two friends the string
				// becomes {"idFacebook":"a","name":"A"},{"idFacebook":"b","name":"B"}.
				for (int j = 0; j <= length; j++)
				{
					if (j != length)
					{
						friends += "{";
						FriendsFr = string.Format("\"idFacebook\":\"{0}\",\"name\":\"{1}\"", JsonText.Escape(idFav[j]), JsonText.Escape(nameFav[j]));
						friends += FriendsFr;
						friends += "},";
					}
					else
					{
						friends += "{";
						FriendsFr = string.Format("\"idFacebook\":\"{0}\",\"name\":\"{1}\"", JsonText.Escape(idFav[j]), JsonText.Escape(nameFav[j]));
						friends += FriendsFr;
						friends += "}";
					}
				}
				// The array is wrapped under the sendFriends key and sent as the string value of
				// the "friends" form field, not as a JSON body.
				String ObjectFriends = "{\"sendFriends\":[" + friends + "]}";
				HttpClient client = new HttpClient();
				// A response larger than 256000 bytes makes PostAsync throw, which lands in the
				// catch below.
				client.MaxResponseContentBufferSize = 256000;
				// Value 1 posts the layout built from CreatePPuRequest and value 2 the layout
				// built from CreatePPr. Any other value sends nothing.
				if (belvivex.Models.WhereGoFriends.whereGoFriends == 1)
				{
					//Asignamos la URL
					var uri = new Uri(Settings.MY_FRIENDS_FACEBOOK);
					// In this layout the creator id, name and email come from CreatePPuRequest
					// rather than from the session fields. The form carries seventeen jornada
					// fields, and the first pair acts as a flag naming the operation.
					var formContent = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("sendPublicFriendsFacebook", "sendPublicFriendsFacebook"),
                        new KeyValuePair<string, string>("tokenFB", tokenFB.ToString()),
                        new KeyValuePair<string, string>("idFacebook", idFacebook.ToString()),
                        new KeyValuePair<string, string>("idUsuario_crear", CreatePPuRequest.idUsuario_crearPPu.ToString()),
                        new KeyValuePair<string, string>("nameCreate", CreatePPuRequest.nameCreatePPu),
                        new KeyValuePair<string, string>("email", CreatePPuRequest.emailCreatePPu),
                        new KeyValuePair<string, string>("namePools", CreatePPuRequest.namePPu),
                        new KeyValuePair<string, string>("prize", CreatePPuRequest.prizePPu.ToString()),
                        new KeyValuePair<string, string>("prizeS", CreatePPuRequest.prizeSPPu),
                        new KeyValuePair<string, string>("coins", CreatePPuRequest.coinsPPu.ToString()),
                        new KeyValuePair<string, string>("room", CreatePPuRequest.roomPPu.ToString()),
                        new KeyValuePair<string, string>("jornada1", CreatePPuRequest.jornada1PPu.ToString()),
                        new KeyValuePair<string, string>("jornada2", CreatePPuRequest.jornada2PPu.ToString()),
                        new KeyValuePair<string, string>("jornada3", CreatePPuRequest.jornada3PPu.ToString()),
                        new KeyValuePair<string, string>("jornada4", CreatePPuRequest.jornada4PPu.ToString()),
                        new KeyValuePair<string, string>("jornada5", CreatePPuRequest.jornada5PPu.ToString()),
                        new KeyValuePair<string, string>("jornada6", CreatePPuRequest.jornada6PPu.ToString()),
                        new KeyValuePair<string, string>("jornada7", CreatePPuRequest.jornada7PPu.ToString()),
                        new KeyValuePair<string, string>("jornada8", CreatePPuRequest.jornada8PPu.ToString()),
                        new KeyValuePair<string, string>("jornada9", CreatePPuRequest.jornada9PPu.ToString()),
                        new KeyValuePair<string, string>("jornada10", CreatePPuRequest.jornada10PPu.ToString()),
                        new KeyValuePair<string, string>("jornada11", CreatePPuRequest.jornada11PPu.ToString()),
                        new KeyValuePair<string, string>("jornada12", CreatePPuRequest.jornada12PPu.ToString()),
                        new KeyValuePair<string, string>("jornada13", CreatePPuRequest.jornada13PPu.ToString()),
                        new KeyValuePair<string, string>("jornada14", CreatePPuRequest.jornada14PPu.ToString()),
                        new KeyValuePair<string, string>("jornada15", CreatePPuRequest.jornada15PPu.ToString()),
                        new KeyValuePair<string, string>("jornada16", CreatePPuRequest.jornada16PPu.ToString()),
                        new KeyValuePair<string, string>("jornada17", CreatePPuRequest.jornada17PPu.ToString()),
                        new KeyValuePair<string, string>("friends", ObjectFriends)
                    });
					// Network failures throw here and are handled by the catch, which alerts and
					// closes the popup.
					var result = await client.PostAsync(uri, formContent);
					if (result.IsSuccessStatusCode)
					{
						// .Result blocks on the body read. Only a body exactly equal to "1" counts
						// as success; "1" with a trailing newline falls to the error alert.
						if (result.Content.ReadAsStringAsync().Result.Equals("1"))
						{
							// Both platform branches show the same toast, and other platforms get
							// no toast before closing.
							if (Device.OS == TargetPlatform.Android)
							{
								DependencyService.Get<IMessage>().LongAlert("Correcto, ya los envio sus invitados");
							}
							if (Device.OS == TargetPlatform.iOS)
							{
								DependencyService.Get<IMessage>().LongAlert("Correcto, ya los envio sus invitados");
							}
							// The popup is popped before the modal so the loading overlay does not
							// stay on top of the page underneath.
							await Navigation.PopPopupAsync(true);
							await this.Navigation.PopModalAsync();
						}
						else
						{
							await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
							await Navigation.PopPopupAsync(true);
						}
					}
					else
					{
						await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
						await Navigation.PopPopupAsync(true);
					}
				}
				else if (belvivex.Models.WhereGoFriends.whereGoFriends == 2)
				{
					//Asignamos la URL
					var uri = new Uri(Settings.MY_FRIENDS_FACEBOOK);
					// This layout takes the creator's id, name and email from the session values
					// read in the constructor. It sends twenty jornada fields and uses the keys
					// coinsPPr and buyPPr in place of coins and room.
					var formContent = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("sendGroupFriendsFacebook", "sendGroupFriendsFacebook"),
                        new KeyValuePair<string, string>("tokenFB", tokenFB.ToString()),
                        new KeyValuePair<string, string>("idFacebook", idFacebook.ToString()),
                        new KeyValuePair<string, string>("idUsuario_crear", id.ToString()),
                        new KeyValuePair<string, string>("nameCreate", name.ToString()),
                        new KeyValuePair<string, string>("email", email.ToString()),
                        new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
                        new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
                        new KeyValuePair<string, string>("coinsPPr", CreatePPr.coinsPPr.ToString()),
                        new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
                        new KeyValuePair<string, string>("jornada1", CreatePPr.jornada1PPr.ToString()),
                        new KeyValuePair<string, string>("jornada2", CreatePPr.jornada2PPr.ToString()),
                        new KeyValuePair<string, string>("jornada3", CreatePPr.jornada3PPr.ToString()),
                        new KeyValuePair<string, string>("jornada4", CreatePPr.jornada4PPr.ToString()),
                        new KeyValuePair<string, string>("jornada5", CreatePPr.jornada5PPr.ToString()),
                        new KeyValuePair<string, string>("jornada6", CreatePPr.jornada6PPr.ToString()),
                        new KeyValuePair<string, string>("jornada7", CreatePPr.jornada7PPr.ToString()),
                        new KeyValuePair<string, string>("jornada8", CreatePPr.jornada8PPr.ToString()),
                        new KeyValuePair<string, string>("jornada9", CreatePPr.jornada9PPr.ToString()),
                        new KeyValuePair<string, string>("jornada10", CreatePPr.jornada10PPr.ToString()),
                        new KeyValuePair<string, string>("jornada11", CreatePPr.jornada11PPr.ToString()),
                        new KeyValuePair<string, string>("jornada12", CreatePPr.jornada12PPr.ToString()),
                        new KeyValuePair<string, string>("jornada13", CreatePPr.jornada13PPr.ToString()),
                        new KeyValuePair<string, string>("jornada14", CreatePPr.jornada14PPr.ToString()),
                        new KeyValuePair<string, string>("jornada15", CreatePPr.jornada15PPr.ToString()),
                        new KeyValuePair<string, string>("jornada16", CreatePPr.jornada16PPr.ToString()),
                        new KeyValuePair<string, string>("jornada17", CreatePPr.jornada17PPr.ToString()),
                        new KeyValuePair<string, string>("jornada18", CreatePPr.jornada18PPr.ToString()),
                        new KeyValuePair<string, string>("jornada19", CreatePPr.jornada19PPr.ToString()),
                        new KeyValuePair<string, string>("jornada20", CreatePPr.jornada20PPr.ToString()),
                        new KeyValuePair<string, string>("friends", ObjectFriends)
                    });
					var result = await client.PostAsync(uri, formContent);
					if (result.IsSuccessStatusCode)
					{
						// Convert.ToInt16 accepts surrounding whitespace, so " 1\n" counts as
						// success here. A non-numeric body throws FormatException into the catch.
						if (Convert.ToInt16(result.Content.ReadAsStringAsync().Result) == 1)
						{
							if (Device.OS == TargetPlatform.Android)
							{
								DependencyService.Get<IMessage>().LongAlert("Correcto, ya los envio sus invitados");
							}
							if (Device.OS == TargetPlatform.iOS)
							{
								DependencyService.Get<IMessage>().LongAlert("Correcto, ya los envio sus invitados");
							}
							await Navigation.PopPopupAsync(true);
							await this.Navigation.PopModalAsync();
						}
						else
						{
							await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
							await Navigation.PopPopupAsync(true);
						}
					}
					else
					{
						await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
						await Navigation.PopPopupAsync(true);
					}
				}
				else
				{
					// Nothing was posted, so the only work left is to close the popup.
					ObjectFriends = null;
					client = null;
					await Navigation.PopPopupAsync(true);
				}
			}
			}catch{
				// The catch swallows every exception from the block, including navigation errors
				// after a successful post, and shows the same generic alert.
				await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
				await Navigation.PopPopupAsync(true);
			}
        }
		#endregion

		#region SearchFriendsFacebook_TextChanged
		/// <summary>
		/// Blank or whitespace-only text restores the model's Items. Other text shows friends whose
		/// name contains it, using a case-sensitive ordinal match.
		/// </summary>
		private async void SearchFriendsFacebook_TextChanged(object sender, TextChangedEventArgs e)
        {
			try
			{
				if (string.IsNullOrWhiteSpace(e.NewTextValue))
				{
					lvMyFriendsFacebook.ItemsSource = myFriendsFacebookModel.Items;
				}else{
					// The filtered source is a lazy query, not an IList, so the ItemAppearing
					// handler's cast yields null and paging stops while a filter is active.
					lvMyFriendsFacebook.ItemsSource = myFriendsFacebookModel.loadFriendsFacebook.friendsFacebook.Where(i => (i.name.Contains(e.NewTextValue)));
				}
				// Ends any refresh indicator the list might show after its source changes.
				lvMyFriendsFacebook.EndRefresh();
			}catch(Exception){
				await DisplayAlert("Error", "Error en el servidor, intente más tarde", "ok");
			}
        }
        #endregion

        #region MyFriendsFacebook_Refreshing
        /// <summary>
        /// Pull-to-refresh reloads nothing; it only stops the spinner.
        /// </summary>
        private void MyFriendsFacebook_Refreshing(object sender, EventArgs e)
        {
            lvMyFriendsFacebook.EndRefresh();
        }
        #endregion

        #region MyFriendsFacebook_ItemAppearing
        /// <summary>
        /// Infinite scroll: when the last item of the bound list appears, the model is asked to
        /// load the next friends under a loading popup.
        /// </summary>
        private async void MyFriendsFacebook_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // ItemsSource is cast to IList only to find the last element. A non-list source, such
            // as a search result, gives null and skips paging.
            var item = lvMyFriendsFacebook.ItemsSource as System.Collections.IList;

            if (item != null)
                if (e.Item == item[item.Count - 1])
                {
					await Navigation.PushPopupAsync(new TransparentLoading(), true);
                    // The call is not awaited, so the popup is popped as soon as it returns.
                    myFriendsFacebookModel.LoadListFriendsFacebook();
					await Navigation.PopPopupAsync(true);
                }

        }
        #endregion
    }
}
