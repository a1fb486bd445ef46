/*
 * Edits the profile photo and display name. On Android, ChangeImage lets the user pick a file and
 * uploads it as multipart form data to Settings.NICKNAME. It maps the numeric reply codes to
 * alerts, and on code 5 it stores and shows the new photo URL. On iOS it swaps Detail to
 * TransparentUploadImage instead. ChangeName prompts for text through Acr.UserDialogs and posts it
 * to the same endpoint with a different flag field. On reply "1" it saves the name to
 * Application.Current.Properties and the label. The Android upload and ChangeName push a
 * TransparentLoading popup before the request and pop it on every outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using Acr.UserDialogs;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace belvivex.Views
{
	public partial class MainPage : MasterDetailPage
	{
		#region <-- Mehtods -->
		public async void ChangeImage()
		{
			try
			{
				if (Device.OS == TargetPlatform.Android)
				{
					await Navigation.PushPopupAsync(new TransparentLoading());
					var fileData = new FileData();
					fileData = await CrossFilePicker.Current.PickFile();
					// The picker returns null when the user cancels, so the loading popup is
					// removed and nothing is uploaded.
					if (fileData == null)
					{
						await Navigation.PopPopupAsync();
						return;
					}

					byte[] dataArray = fileData.DataArray;
					string fileName = fileData.FileName;

					clientChangeImage = new HttpClient();
					MultipartFormDataContent form = new MultipartFormDataContent();

					// The three text parts carry the user id, the user name and the
					// changeImageUser flag field, which the endpoint receives alongside the file
					// part.
					var content = new StringContent(id.ToString());

					var contentName = new StringContent(name.ToString());

					var contenChangeImage = new StringContent("changeImageUser");

					form.Add(content, "idUsuario");
					form.Add(contentName, "name");
					form.Add(contenChangeImage, "changeImageUser");
					var streamContent = new StreamContent(new MemoryStream(dataArray));



					streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
					{
						Name = "profileImage",
						FileName = fileName
					};
					form.Add(streamContent);



					var wamageInfo = await clientChangeImage.PostAsync(Settings.NICKNAME, form);
					// A non-2xx status throws here and is handled by the catch block, which shows
					// the generic alert and pops the popup.
					wamageInfo.EnsureSuccessStatusCode();

					if (wamageInfo.IsSuccessStatusCode == true)
					{
						var scheduleResponse = await wamageInfo.Content.ReadAsStringAsync();
						// The reply is parsed as Int16. Codes 0 to 4 map to specific error alerts,
						// 5 means success, and any other number gives the generic alert.
						// Non-numeric text throws into the catch.
						switch (Convert.ToInt16(scheduleResponse.ToString()))
						{
							case 0:
								await DisplayAlert("No hay imagen", "Disculpa, no hay imagen puedes buscar un imagen, por favor", "De acuerdo");
								await Navigation.PopPopupAsync();
								break;
							case 1:
								await DisplayAlert("Tipo de imagen", "Disculpa, No es tipo de imagen, intente otra vez con la imagen", "De acuerdo");
								await Navigation.PopPopupAsync();
								break;
							case 2:
								await DisplayAlert("Demasiado tamaño", "Disculpa, la imagen esta demasiado tamaño y debe ser maximo de 5MB", "De acuerdo");
								await Navigation.PopPopupAsync();
								break;
							case 3:
								await DisplayAlert("Error la imagen", "Disculpa, la imagen algo esta mnal, intente otra vez, por favor", "De acuerdo");
								await Navigation.PopPopupAsync();
								break;
							case 4:
								await DisplayAlert("Error en el servidor", "Disculpa, pequeño problema en el servidor, intente mas tarde, por favor", "De acuerdo");
								await Navigation.PopPopupAsync();
								break;
							case 5:
								await DisplayAlert("Perfecto", "Ya cambiaste la imagen, disfruta con la imagen", "De acuerdo");
								// The photo URL is built as the base path plus the user id, a
								// slash and the file name. It is stored under FOTO_SHARED_PREF,
								// the key OnAppearing reads when reloading the photo.
								Application.Current.Properties[Settings.FOTO_SHARED_PREF] = "http://sportsapp.example/app/profiles/images/" + id + "/" + fileName;
								imgUser.Source = "http://sportsapp.example/app/profiles/images/" + id + "/" + fileName;
								await Navigation.PopPopupAsync();
								break;
							default:
								await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
								await Navigation.PopPopupAsync();
								break;
						}
					}
					else
					{
						await Navigation.PopPopupAsync();
						return;
					}
					fileName = null;
				}
				// This is a separate check rather than an else, so on iOS no picker or upload runs
				// here and the upload page replaces Detail instead.
				if (Device.OS == TargetPlatform.iOS)
				{
					Detail = new NavigationPage((Page)Activator.CreateInstance(typeof(TransparentUploadImage))) { BarTextColor = Color.White };
					IsPresented = false;
				}
			}
			catch (Exception ex)
			{
				await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
				await Navigation.PopPopupAsync();
			}
		}

		public async void ChangeName ()
		{
			PromptConfig prompt = new PromptConfig();
			prompt.InputType = Acr.UserDialogs.InputType.Name;
			prompt.IsCancellable = true;
			prompt.Message = "¿Que quieres poner nombre?";
			var result = await Acr.UserDialogs.UserDialogs.Instance.PromptAsync(prompt);

			// result.Ok is false when the prompt is cancelled, in which case nothing is posted and
			// no popup is shown.
			if (result.Ok)
			{
				try
				{
					await Navigation.PushPopupAsync(new TransparentLoading());
					//post
					var uri = new Uri(Settings.NICKNAME);


					// Posts to the same endpoint as the image upload, but with changeName holding
					// the new text and changeNameUser as the flag field.
					var data = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
				{
					new KeyValuePair<string, string>("idUsuario", id.ToString()),
					new KeyValuePair<string, string>("changeName", result.Text),
					new KeyValuePair<string, string>("changeNameUser", "changeNameUser")
				});

					// Uses the shared clientQuiniela, whereas ChangeImage creates a new HttpClient
					// for each upload.
					var response = await clientQuiniela.PostAsync(uri, data);
					//end post

					if (response.Content.ReadAsStringAsync().Result.Equals("1"))
					{
						await DisplayAlert("Correcto", "Ya cambiaste nombre es: " + result.Text, "De acuerdo");
						// The name is persisted and shown only when the reply is exactly "1"; any
						// other reply shows the generic error.
						Application.Current.Properties[Settings.NOMBRE_SHARED_PREF] = result.Text;
						lbUserName.Text = result.Text;
						await Navigation.PopPopupAsync();
					}
					else
					{
						await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
						await Navigation.PopPopupAsync();

					}

				}
				catch
				{
					await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
					await Navigation.PopPopupAsync();
				}
			}

		}
		#endregion
	}
}
