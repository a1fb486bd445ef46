/*
 * Shows the members of one friends group and lets the user filter them, check entries, and either
 * save the checked friends to the group or send them as invitees to a pool being created. The
 * constructor reads the signed-in user's id, account, name and email from
 * Application.Current.Properties, builds a MyfriendsModel for the group, binds the list and wires
 * the events. Both button handlers take the checked items from
 * myfriendsModel.loadMyGroupFriends.myGroupFriends, stop if the user's own account is among them,
 * build a JSON array string by hand, and POST it as one form field. Each handler pushes a loading
 * popup first and pops it on every exit path it takes. Sending reads the static
 * WhereGoFriends.whereGoFriends to pick the public or group endpoint, takes pool details from
 * static CreatePPuRequest or CreatePPr values that must be filled before the send, and on success
 * posts a OneSignal push and closes two modal pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Com.OneSignal;
using belvivex.Controllers;
using belvivex.Models;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class MyGroupFriends: ContentPage
    {
        /// <summary>
        /// Both click handlers declare their own local inviteNumber, which hides this field inside
        /// them.
        /// </summary>
        int inviteNumber;
        MyfriendsModel myfriendsModel;
        /// <summary>
        /// A new HttpClient is created on each click and stored here, replacing the one from the
        /// previous click.
        /// </summary>
        HttpClient clientSaveMyFriends, clientSendFriends;
        /// <summary>
        /// Raw values from Application.Current.Properties; name and email are turned into text with
        /// ToString or string concatenation when they are sent or put into the push text.
        /// </summary>
        object user,email,name;
        /// <summary>
        /// id is the signed-in user's numeric id and is compared against every checked friend;
        /// idGroupFriend is the group id passed to the constructor and is sent when saving.
        /// </summary>
        int id, idGroupFriend, idUsuario_crear, prize, coins ,room,jornada1, jornada2, jornada3, jornada4, jornada5, jornada6, jornada7, jornada8, jornada9, jornada10,jornada11, jornada12, jornada13, jornada14, jornada15, jornada16, jornada17;
        string nameCreate, email2, namePools, prizeS;
        /// <summary>
        /// idG identifies the group whose members are listed; it goes both to the model and to the
        /// idGroupFriend field.
        /// </summary>
        public MyGroupFriends(int idG)
        {
            InitializeComponent();
            try
            {  
                // The Properties indexer throws if a key was never stored, and Convert.ToInt32
                // throws on non-numeric text; either way control jumps to the catch, the events
                // below are never wired, and the page shows only the alert. id must be set here
                // before either button handler runs, since both compare it against the checked
                // friends.
                id = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties[Settings.ID_SHARED_PREF]);
                user = Xamarin.Forms.Application.Current.Properties[Settings.CUENTA_SHARED_PREF];
                name = Xamarin.Forms.Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];
                email = Xamarin.Forms.Application.Current.Properties[Settings.EMAIL_SHARED_PREF];
                idGroupFriend = idG;
             
                //asignación del model 
                myfriendsModel = new MyfriendsModel(idG);

                //load first ever
                loadListFriends();

                //Evendo del searbar
                sbFriends.TextChanged += SbFriends_TextChanged;

                //evento para refrescar 
                lvMyGroupFriends.Refreshing += LvListsFriends_Refreshing;

                //evento para cuando están baceando 
                lvMyGroupFriends.ItemAppearing += LvListsFriends_ItemAppearing;

                //eventos de envios invitaciones 
                btnSend.Clicked += BtnSend_Clicked;
                btnSave.Clicked += BtnSave_Clicked ;
                btnClose.Clicked += BtnClose_Clicked;   

                }
            
            catch
            {
                // A constructor cannot await, so this alert is started without waiting for the
                // user to dismiss it.
                DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }
        /// <summary>
        /// Closes this page, which is shown modally.
        /// </summary>
        async void BtnClose_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
        /// <summary>
        /// Saves the checked friends into the group. Example: with two friends checked, ids 7 and
        /// 9, it posts friends = {"saveMyFriends":[{...7...},{...9...}]} together with the group id
        /// and the user's id, and treats a body that parses to 1 as success. Unlike sending, a
        /// successful save leaves this page open.
        /// </summary>
        async void BtnSave_Clicked(object sender, EventArgs e)
        {
            // The loading popup goes up before any work, so every branch below, the catch
            // included, must pop it once.
            await Navigation.PushPopupAsync(new TransparentLoading());//Loading....
            try{
            int inviteNumber = 0;
            // Where is lazy: each Count() call and the foreach below re-run the filter, so all of
            // them see IsChecked as it is at that moment.
            System.Collections.Generic.IEnumerable<belvivex.Models.MyGroupFriends> myGroupFriendsList= myfriendsModel.loadMyGroupFriends.myGroupFriends.Where(i => i.IsChecked == true);


            int resut = myGroupFriendsList.Count();
            // With nothing checked nothing is posted; the alert is shown and the popup removed.
            if (resut == 0)
            {
                await DisplayAlert("Atención", "No se puedes sin amigos(as) para guardar", "Ok");
                await Navigation.PopPopupAsync(true);
            }
            else {
                // Index of the last checked entry, used by the loop below to decide which entry
                // gets no trailing comma.
                int countlimit = myGroupFriendsList.Count() - 1;
                string[] idUsuarioList = new string[myGroupFriendsList.Count()];
                string[] NameList = new string[myGroupFriendsList.Count()];
                string[] emailList = new string[myGroupFriendsList.Count()];
                
                // If any checked entry is the user's own account, the whole save stops and nothing
                // is sent, even when other friends are checked. Convert.ToInt32 throws on a
                // non-numeric idUsuario, which lands in the outer catch.
                foreach (belvivex.Models.MyGroupFriends myfriends in myGroupFriendsList)
                {
                    if (Convert.ToInt32(myfriends.idUsuario) == id)
                    {
                        await DisplayAlert("Atención", "No puedes seleccionar tu cuenta", "Ok");
                        await Navigation.PopPopupAsync(true);
                        return;
                    }
                    else {
                        // inviteNumber fills the three arrays in step, so index i in each array
                        // belongs to the same friend.
                        idUsuarioList[inviteNumber] = myfriends.idUsuario;
                        NameList[inviteNumber] = myfriends.name;
                        emailList[inviteNumber] = myfriends.email;

                        inviteNumber++;
                      
                    }
                }

                string jsonIdUsuario = "";
                
                // Example: with 3 checked friends countlimit is 2; entries 0 and 1 end with "},"
                // and entry 2 ends with "}", giving {…},{…},{…} with no trailing comma.
                for (int i = 0; i <= countlimit; i++)
                {
                    if (i != countlimit)
                    {
                        jsonIdUsuario += "{";
                        // Each value goes through JsonText.Escape before it is placed between
                        // quotes, so quotes or backslashes in a name or email stay inside their
                        // string.
                        jsonIdUsuario += String.Format("\"idUsuario\":\"{0}\",\"name\":\"{1}\",\"email\":\"{2}\"", JsonText.Escape(idUsuarioList[i]), JsonText.Escape(NameList[i]), JsonText.Escape(emailList[i]));
                        jsonIdUsuario += "},";
                    }
                    else {
                        jsonIdUsuario += "{";
                        jsonIdUsuario += String.Format("\"idUsuario\":\"{0}\",\"name\":\"{1}\",\"email\":\"{2}\"", JsonText.Escape(idUsuarioList[i]), JsonText.Escape(NameList[i]), JsonText.Escape(emailList[i]));
                        jsonIdUsuario += "}";
                    }
                

                }
                // The entries are wrapped as an object whose single key, saveMyFriends, holds the
                // array.
                string friends = "{\"saveMyFriends\":[" + jsonIdUsuario + "]}"; //pasar la lista de amigos a un solo string 

                //peticion al servidor
                clientSaveMyFriends = new System.Net.Http.HttpClient();
                // Caps the buffered response at 256000 bytes; a larger response makes the request
                // throw, which the catch turns into the error alert.
                clientSaveMyFriends.MaxResponseContentBufferSize = 256000;
                // string.Format with string.Empty fills any {0} placeholder in the configured
                // address with nothing.
                var uri = new System.Uri(string.Format(Settings.MY_FRIENDS, string.Empty));
                // Sent as form fields: an action flag whose key and value are both saveMyFriends,
                // the group id, the signed-in user's id, and the JSON text built above.
                var content = new FormUrlEncodedContent(new[]
                                          {
                                          new KeyValuePair<string, string>("saveMyFriends", "saveMyFriends"),
                                          new KeyValuePair<string, string>("idGroupFriend", idGroupFriend.ToString()),
                                          new KeyValuePair<string, string>("idUsuario", id.ToString()),
                                          new KeyValuePair<string, string>("friends", friends),
                                              
                                           });
                HttpResponseMessage response = await clientSaveMyFriends.PostAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    // The body must parse as a number equal to 1 to count as success; a
                    // non-numeric body throws in Convert.ToInt16 and ends up in the catch.
                    if (Convert.ToInt16(response.Content.ReadAsStringAsync().Result) == 1)
                    {
                        // Both platform checks show the same toast through the IMessage dependency
                        // service; on any other platform no toast is shown.
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert("¡Exito!");
                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert("¡Exito!");
                        }
                      

                        await Navigation.PopPopupAsync(true);//cerrando dialogo 
                    }
                    else {
                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                        await Navigation.PopPopupAsync(true);//cerrando dialogo 
                    }
                }
                else {
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                    await Navigation.PopPopupAsync(true);//cerrando dialogo 
                }

            }
            }catch{
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                await Navigation.PopPopupAsync(true);//cerrando dialogo 
            }

           
            
        }

        /// <summary>
        /// Sends the checked friends as invitees to the pool being created. The same selection,
        /// self-check and JSON steps as saving are used, plus each friend's OneSignal id is
        /// collected for a push. The target endpoint and the form fields depend on
        /// WhereGoFriends.whereGoFriends.
        /// </summary>
        async void BtnSend_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new TransparentLoading());//Loading....
            try{
            int inviteNumber = 0;
         
            //obtener la usuarios seleccionados 
            System.Collections.Generic.IEnumerable<belvivex.Models.MyGroupFriends> myGroupFriendsList = myfriendsModel.loadMyGroupFriends.myGroupFriends.Where(i => i.IsChecked == true);


            //Comprovar si hay al menos uno  
            int result = myGroupFriendsList.Count();
            if (result == 0)
            {
                // Sending with nothing checked stops here without a request.
                await DisplayAlert("Atención", "Necesitas seleciona a una o mas", "Ok");
                await Navigation.PopPopupAsync(true);
            }
            else {
                // Index of the last checked entry; the JSON loop below relies on it to leave the
                // last entry without a trailing comma.
                int countlimit = myGroupFriendsList.Count() - 1;//la cantidad maxima 
                //Crear un lista de Ids con la lista seleccionada y mostras lo cuales no son el id del creador
                string[] idUsuarioList = new string[myGroupFriendsList.Count()]; //posicion 
                string[] NameList = new string[myGroupFriendsList.Count()]; 
                string[] emailList = new string[myGroupFriendsList.Count()];
                // Kept at the same index as the other arrays so a friend's OneSignal id lines up
                // with their other data.
                string[] idOnesignalList = new string[myGroupFriendsList.Count()];

                // As in saving, one checked entry matching the user's own id aborts the whole
                // send.
                foreach (belvivex.Models.MyGroupFriends myfriends in myGroupFriendsList)
                {
                    if (Convert.ToInt32(myfriends.idUsuario) == id)
                    {
                        await DisplayAlert("Atención", "No puedes seleccionar tu cuenta", "Ok");
                        await Navigation.PopPopupAsync(true);
                        return;
                    }
                    else {
                        idUsuarioList[inviteNumber] = myfriends.idUsuario;
                        NameList[inviteNumber] = myfriends.name;
                        emailList[inviteNumber] = myfriends.email;
                        idOnesignalList[inviteNumber] = myfriends.idOnesignal;

                        inviteNumber++; 

                    }
                }

                string jsonIdUsuario=""; //Variable donde se guardas los id de los seleccionados
                // inviteOnesignal counts friends with a non-null OneSignal id; ListPlaceOnesignal
                // keeps each id at the friend's own index. Example: 3 friends where the middle one
                // has no id gives a count of 2 and the array [a, null, c].
                int inviteOnesignal = 0;
                string[] ListPlaceOnesignal = new string[myGroupFriendsList.Count()];
              
                //formato file 
                for (int i = 0; i <= countlimit; i++)
                {
                    //formatenado y pasar a la variable
                    if (i != countlimit)
                    {
                        jsonIdUsuario += "{";
                        jsonIdUsuario +=String.Format("\"idUsuario\":\"{0}\",\"name\":\"{1}\",\"email\":\"{2}\"", JsonText.Escape(idUsuarioList[i]), JsonText.Escape(NameList[i]), JsonText.Escape(emailList[i]));
                        jsonIdUsuario += "},";
                    }
                    else
                    {
                        jsonIdUsuario += "{";
                        jsonIdUsuario += String.Format("\"idUsuario\":\"{0}\",\"name\":\"{1}\",\"email\":\"{2}\"", JsonText.Escape(idUsuarioList[i]), JsonText.Escape(NameList[i]), JsonText.Escape(emailList[i]));
                        jsonIdUsuario += "}";
                    }

                    //Obtener la lista de id de Onesignal 
                    if (idOnesignalList[i] != null)
                    {
                        inviteOnesignal++;
                        ListPlaceOnesignal[i] = idOnesignalList[i];
                    }


                }


                // Same array format as saving, but wrapped under the key sendFriends.
                string sendFriends = "{\"sendFriends\":[" + jsonIdUsuario + "]}"; //pasar la lista de invitados a un solo string en formato abajo 
                clientSendFriends = new System.Net.Http.HttpClient();
                clientSendFriends.MaxResponseContentBufferSize = 256000;


                // A value of 1 selects the public endpoint with details from CreatePPuRequest; any
                // other value selects the group endpoint with details from CreatePPr.
                if (WhereGoFriends.whereGoFriends == 1) //invitados en publicos
                {

                    //peticion al servidor de PPublic
                    var uri = new System.Uri(string.Format(Settings.PUBLIC, string.Empty));

                    // Creator id, name and email here come from the static CreatePPuRequest
                    // values, not from this page's session fields, together with prize, coins,
                    // room and seventeen jornada values.
                    var content = new FormUrlEncodedContent(new[]
                                          {
                                          new KeyValuePair<string, string>("sendFriends", "sendFriends"),
                                          new KeyValuePair<string, string>("idUsuario_crear", CreatePPuRequest.idUsuario_crearPPu.ToString()),
                                          new KeyValuePair<string, string>("nameCreate", CreatePPuRequest.nameCreatePPu),
                                          new KeyValuePair<string, string>("email", CreatePPuRequest.emailCreatePPu),//email de la cuenta del creador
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

                                          new KeyValuePair<string, string>("friends", sendFriends),
                                           });

                    // Posts the form to the public endpoint.
                    HttpResponseMessage response = await clientSendFriends.PostAsync(uri, content);
                    if (response.IsSuccessStatusCode)
                    {
                        // Success here means the body equals "1" exactly; unlike the
                        // Convert.ToInt16 check in the group branch, surrounding whitespace makes
                        // it count as failure.
                        if (response.Content.ReadAsStringAsync().Result.Equals("1")) //Coinciden con la publica 
                        {
                            


                            if (Device.OS == TargetPlatform.Android)
                            {
                                // Toast confirming the invitations were sent, shown on Android and
                                // iOS only.
                                DependencyService.Get<IMessage>().LongAlert("Correcto, ya los envio sus invitados");
                            }

                            if (Device.OS == TargetPlatform.iOS)
                            {
                                DependencyService.Get<IMessage>().LongAlert("Correcto, ya los envio sus invitados");
                            }


                            //envio de notificación 
                            if (inviteOnesignal > 0)
                            {
                                // The push carries a heading and body under the "en" language key,
                                // and include_player_ids lists the collected OneSignal ids;
                                // PostNotification is called without waiting for any result.
                                var message = new Dictionary<string, object>();
                                message["headings"] = new Dictionary<string, string> { { "en", "Vaxal" } };
                                message["contents"] = new Dictionary<string, string> { { "en", name + " te invitó a jugar Vaxal en publica" } };
                                message["include_player_ids"] = new List<string>(ListPlaceOnesignal);
                                OneSignal.Current.PostNotification(message);
                            }

                            // The loading popup is removed first; the two PopModalAsync calls then
                            // close this page and the page beneath it, as their comments say.
                            await Navigation.PopPopupAsync(true);//cerrando dialogo 
                            Navigation.PopModalAsync(); //cerrando la actual vista
                            Navigation.PopModalAsync(); //cerrando la vista anterior 
                        }
                        else {
                            // A successful status with any body other than "1" shows the error
                            // alert and only closes the popup, leaving this page open.
                            await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                            await Navigation.PopPopupAsync(true);//cerrando dialogo 
                        }

                    }
                    else {
                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                        await Navigation.PopPopupAsync(true);//cerrando dialogo 
                    }


                }
                else { // invitados en grupales

                    //peticion al servidor de grupales
                    var uri = new System.Uri(string.Format(Settings.GROUP, string.Empty));

                    // In the group branch the creator id, name and email come from this page's
                    // session values, while the pool details come from CreatePPr, with twenty
                    // jornada values plus coinsPPr and buyPPr. The action key is
                    // sendEmailWithExistUser.
                    var content = new FormUrlEncodedContent(new[]
                                          {
                                              new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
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
                                              new KeyValuePair<string, string>("friends", sendFriends),

                           });

                    // Posts the form to the group endpoint.
                    HttpResponseMessage response = await clientSendFriends.PostAsync(uri, content);
                    if (response.IsSuccessStatusCode)
                    {
                        // Here the body is parsed as a number, so "1" with surrounding whitespace
                        // still counts as success.
                        if (Convert.ToInt16(response.Content.ReadAsStringAsync().Result) == 1)
                        {
                            
                            if (Device.OS == TargetPlatform.Android)
                            {
                                // Same confirmation toast as the public branch, shown only on
                                // Android and iOS.
                                DependencyService.Get<IMessage>().LongAlert("Correcto, ya los envio sus invitados");
                            }

                            if (Device.OS == TargetPlatform.iOS)
                            {
                                DependencyService.Get<IMessage>().LongAlert("Correcto, ya los envio sus invitados");
                            }

                            //envio de notificación 
                            if (inviteOnesignal > 0)
                            {
                                // Same push as the public branch, with body text naming the group
                                // pool.
                                var message = new Dictionary<string, object>();
                                message["headings"] = new Dictionary<string, string> { { "en", "Vaxal" } };
                                message["contents"] = new Dictionary<string, string> { { "en", name + " te invitó a jugar Vaxal en grupal" } };
                                message["include_player_ids"] = new List<string>(ListPlaceOnesignal);
                                OneSignal.Current.PostNotification(message);
                            }

                            // As in the public branch, the popup is removed before this page and
                            // the one beneath it are closed.
                            await Navigation.PopPopupAsync(true);//cerrando dialogo 
                            Navigation.PopModalAsync(); //cerrando la actual vista
                            Navigation.PopModalAsync(); //cerrando la vista anterior 
                        }
                        else {
                            // A body that parses to any number other than 1 shows the error alert
                            // and closes only the popup.
                            await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                            await Navigation.PopPopupAsync(true);//cerrando dialogo 
                        }

                    }
                    else {
                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                        await Navigation.PopPopupAsync(true);//cerrando dialogo 
                    }



                }

            }
            }catch{
                // Catches anything thrown above, such as failed id parsing, network errors or a
                // response over the buffer cap, and always removes the loading popup.
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                await Navigation.PopPopupAsync(true);//cerrando dialogo 
            }
           
        }

        /// <summary>
        /// Loads more friends when the last bound item scrolls into view. When the search bar has
        /// bound a LINQ query, ItemsSource is not an IList, items is null, and no further page is
        /// loaded.
        /// </summary>
        async void LvListsFriends_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var items = lvMyGroupFriends.ItemsSource as IList;

            //well as the item that appears
            if (items != null && e.Item == items[items.Count - 1])
            {
                //call loading 
                await Navigation.PushPopupAsync(new TransparentLoading());
                // Called without await, so the popup is removed as soon as this call returns.
                myfriendsModel.LoadListOFFriends();
                await Navigation.PopPopupAsync(true); //hide loading
            }
        }

        void LvListsFriends_Refreshing(object sender, EventArgs e)
        {
            // Pull-to-refresh only stops the refresh indicator; no data is reloaded.
            lvMyGroupFriends.EndRefresh();
        }
        /// <summary>
        /// Filters the list as the user types. Empty or whitespace text rebinds
        /// myfriendsModel.Items; other text binds a lazy query over
        /// loadMyGroupFriends.myGroupFriends matching name or idUsuario by substring. Example:
        /// typing "12" keeps a friend whose idUsuario is "4123".
        /// </summary>
        async void SbFriends_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(e.NewTextValue))
                {
                    lvMyGroupFriends.ItemsSource = myfriendsModel.Items;
                }
                else
                {
                    // string.Contains is ordinal here, so the match is case-sensitive: typing
                    // "ana" does not match "Ana".
                    lvMyGroupFriends.ItemsSource = myfriendsModel.loadMyGroupFriends.myGroupFriends.Where(i => i.name.Contains(e.NewTextValue) || i.idUsuario.Contains(e.NewTextValue));
                }

                // Stops any refresh indicator left running after the list is rebound.
                lvMyGroupFriends.EndRefresh();
            }
            catch (Exception)
            {
                await DisplayAlert("Lo sentimos", "VAXAL Se ha detenido la aplicación", "Aceptar");
            }
        }

        /// <summary>
        /// Binds the model's items to the list; called once from the constructor after the model is
        /// built.
        /// </summary>
        public async void loadListFriends()
        {
            //cargaar los datos del Model
            lvMyGroupFriends.ItemsSource = myfriendsModel.Items;

            //error de internet ó servidor 
            if (myfriendsModel.msj == 1)
            {
                // msj equal to 1 is the model's failure flag; the list is still bound, and the
                // alert is shown on top of it.
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }
    }
}
