/*
 * Shows one pool room. The constructor reads the signed-in user id and the room number, then
 * loadListScoresGroup posts both to Settings.GROUP and fills the name and prize labels, the member
 * list and twenty round flags from the reply. The flags and the creator id are kept in shared
 * fields that later handlers read: tapping a member opens PoolsGroupLJ with them, and the remove
 * button sends a delete request when the user is the creator and a leave request otherwise.
 * TimeJornadas runs after the data loads and disables that button once the date of the first
 * flagged round has passed. Errors while loading or selecting end in empty catch blocks, while the
 * remove handler reports its errors in an alert.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class HomePoolsGroupInfo : ContentPage
    {
        /// <summary>
        /// id is the signed-in user, room the pool being shown and idUsuario_crear the pool's
        /// creator. Comparing id with idUsuario_crear decides both the button label and which
        /// remove request is sent. items holds the member count from the last load.
        /// </summary>
        int items, id, room, idUsuario_crear;
        /// <summary>
        /// Round flags copied from the server reply, where a value of 1 marks a round as part of
        /// this pool. TimeJornadas reads them, and the selection handler forwards all twenty to
        /// PoolsGroupLJ.
        /// </summary>
        int jornada1, jornada2, jornada3, jornada4, jornada5, jornada6, jornada7, jornada8, jornada9, jornada10, jornada11, jornada12, jornada13, jornada14, jornada15, jornada16, jornada17, jornada18, jornada19, jornada20;

        /// <summary>
        /// A new client is assigned to each of these fields on every request, replacing the
        /// previous one.
        /// </summary>
        global::System.Net.Http.HttpClient clientGroup, clientRemoveRoom;

        public HomePoolsGroupInfo(int r)
        {
            InitializeComponent();

            try
            {
                // The user id comes from the application property store. If the key is absent, the
                // indexer throws, the catch below absorbs it, and the page is left with no data
                // and no handlers attached.
                id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
                room = Convert.ToInt32(r);

                // This async void call runs until its first await and then returns, so the
                // handlers below are attached while the request is still in flight. Its errors
                // never reach this catch.
                loadListScoresGroup();

                lvPeolpePoints.ItemSelected += LvPeolpePoints_ItemSelected;
                btnRemoveRoom.Clicked += BtnRemoveRoom_Clicked;
            }
            catch
            {

            }
        }

        async void loadListScoresGroup()
        {
            try
            {
                clientGroup = new global::System.Net.Http.HttpClient();
                // Replies larger than 256000 bytes make the read fail. That exception ends in the
                // empty catch, and the loader keeps spinning.
                clientGroup.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(Settings.GROUP);

                // The myGroup key, whose value equals its name, marks this as the load request.
                // The same endpoint also serves the remove requests, which are told apart by their
                // own marker keys.
                global::System.Net.Http.FormUrlEncodedContent content = new global::System.Net.Http.FormUrlEncodedContent(new[]
                {
                    new global::System.Collections.Generic.KeyValuePair<string, string>("myGroup", "myGroup"),
                    new global::System.Collections.Generic.KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new global::System.Collections.Generic.KeyValuePair<string, string>("room", room.ToString())
                });

                // The body is read before the status is checked. Failures while sending or reading
                // fall into the empty catch.
                global::System.Net.Http.HttpResponseMessage response = await clientGroup.PostAsync(uri, content);
                var data = await response.Content.ReadAsStringAsync();

                // Only a success status updates the page. On any other status nothing is shown and
                // the loader stays visible, because it is hidden only at the end of this branch.
                if (response.IsSuccessStatusCode)
                {
                    // If the reply has no group list, the loop below throws, and the empty catch
                    // absorbs it with the loader still visible.
                    var consulta = JsonConvert.DeserializeObject<Groups>(data);

                    // Each entry overwrites the same fields, so when there are several entries the
                    // last one wins. With an empty list, idUsuario_crear stays 0 and the list
                    // stays unset, so the button reads Salir unless the user id itself is 0.
                    foreach (var g in consulta.group)
                    {

                        idUsuario_crear = g.idUsuario_crear;

                        // room is replaced by the server's value, and later requests and
                        // navigation use that value.
                        room = g.room;
                        lbNamePools.Text = g.namePools;
                        lbPrize.Text = "Premio: " + g.prize;

                        jornada1 = g.jornada1;
                        jornada2 = g.jornada2;
                        jornada3 = g.jornada3;
                        jornada4 = g.jornada4;
                        jornada5 = g.jornada5;
                        jornada6 = g.jornada6;
                        jornada7 = g.jornada7;
                        jornada8 = g.jornada8;
                        jornada9 = g.jornada9;
                        jornada10 = g.jornada10;
                        jornada11 = g.jornada11;
                        jornada12 = g.jornada12;
                        jornada13 = g.jornada13;
                        jornada14 = g.jornada14;
                        jornada15 = g.jornada15;
                        jornada16 = g.jornada16;
                        jornada17 = g.jornada17;
                        jornada18 = g.jornada18;
                        jornada19 = g.jornada19;
                        jornada20 = g.jornada20;

                        lvPeolpePoints.ItemsSource = g.groupFriends.ToList();
                        items = g.groupFriends.Count();
                    }

                    // The creator gets the Eliminar label and everyone else gets Salir.
                    // BtnRemoveRoom_Clicked repeats the same comparison to choose which request to
                    // send.
                    if(idUsuario_crear == id)
                    {
                        btnRemoveRoom.Text = "Eliminar";
                    }
                    else
                    {
                        btnRemoveRoom.Text = "Salir";
                    }

                    // This call runs inside the same try. If any round date in Settings fails to
                    // parse, the exception skips the loader lines below.
                    TimeJornadas();

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the picks page for a tapped member, but only when that member's statusGroup is 1.
        /// </summary>
        async void LvPeolpePoints_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // The cast yields null when the selection has been cleared; see the reset at the
                // end of this method.
                var friends = e.SelectedItem as GroupFriends;

                if (friends.statusGroup == 1)
                {
                    // Android shows the page modally and iOS pushes it onto the navigation stack;
                    // on any other platform nothing opens. Both calls pass the same arguments:
                    // room, creator id, member id and the twenty round flags narrowed to Int16.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        await Navigation.PushModalAsync(new PoolsGroupLJ(Convert.ToInt32(room), 
                                                                         Convert.ToInt32(idUsuario_crear),
                                                                         Convert.ToInt32(friends.idUsuario_id), 
                                                                         Convert.ToInt16(jornada1),
                                                                         Convert.ToInt16(jornada2),
                                                                         Convert.ToInt16(jornada3),
                                                                         Convert.ToInt16(jornada4),
                                                                         Convert.ToInt16(jornada5),
                                                                         Convert.ToInt16(jornada6),
                                                                         Convert.ToInt16(jornada7),
                                                                         Convert.ToInt16(jornada8),
                                                                         Convert.ToInt16(jornada9),
                                                                         Convert.ToInt16(jornada10),
                                                                         Convert.ToInt16(jornada11),
                                                                         Convert.ToInt16(jornada12),
                                                                         Convert.ToInt16(jornada13),
                                                                         Convert.ToInt16(jornada14),
                                                                         Convert.ToInt16(jornada15),
                                                                         Convert.ToInt16(jornada16),
                                                                         Convert.ToInt16(jornada17),
                                                                         Convert.ToInt16(jornada18),
                                                                         Convert.ToInt16(jornada19),
                                                                         Convert.ToInt16(jornada20)));
                    }
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        await Navigation.PushAsync(new PoolsGroupLJ(Convert.ToInt32(room),
                                                                    Convert.ToInt32(idUsuario_crear),
                                                                    Convert.ToInt32(friends.idUsuario_id),
                                                                    Convert.ToInt16(jornada1),
                                                                    Convert.ToInt16(jornada2),
                                                                    Convert.ToInt16(jornada3),
                                                                    Convert.ToInt16(jornada4),
                                                                    Convert.ToInt16(jornada5),
                                                                    Convert.ToInt16(jornada6),
                                                                    Convert.ToInt16(jornada7),
                                                                    Convert.ToInt16(jornada8),
                                                                    Convert.ToInt16(jornada9),
                                                                    Convert.ToInt16(jornada10),
                                                                    Convert.ToInt16(jornada11),
                                                                    Convert.ToInt16(jornada12),
                                                                    Convert.ToInt16(jornada13),
                                                                    Convert.ToInt16(jornada14),
                                                                    Convert.ToInt16(jornada15),
                                                                    Convert.ToInt16(jornada16),
                                                                    Convert.ToInt16(jornada17),
                                                                    Convert.ToInt16(jornada18),
                                                                    Convert.ToInt16(jornada19),
                                                                    Convert.ToInt16(jornada20)));
                    }
                }

                // Clearing the selection lets the same row be tapped again. It also raises
                // ItemSelected a second time with a null item; reading statusGroup then throws,
                // and the empty catch ends that second call.
                lvPeolpePoints.SelectedItem = null;
                friends = null;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Deletes the pool when the user is its creator and leaves it otherwise. Each path asks
        /// for confirmation, shows the TransparentLoading popup and posts to Settings.GROUP. On
        /// success it shows a toast, closes the popup and then pops this page. Declining the prompt
        /// does nothing.
        /// </summary>
        async void BtnRemoveRoom_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (idUsuario_crear == id)
                {
                    // The creator's warning says the creator loses half of the staked Kinicoins
                    // while the other users get all of theirs back.
                    bool answerUserRoom = await DisplayAlert("¿Estas seguro?", "Si eliminas la quiniela actual perderás el 50% de los Kinicoins apostado y 100% de regresan los Kinicoins a usuarios", "Si", "No");

                    if (answerUserRoom)
                    {
                        // The popup is pushed before the request, so every exit below has to pop
                        // it; the catch block pops it as well.
                        await Navigation.PushPopupAsync(new TransparentLoading());

                        // This uses the same endpoint as the load, but with a 50000-byte reply
                        // limit. A larger reply throws into the catch, which closes the popup and
                        // shows an alert.
                        clientRemoveRoom = new global::System.Net.Http.HttpClient();
                        clientRemoveRoom.MaxResponseContentBufferSize = 50000;

                        var URI = new Uri(Settings.GROUP);

                        global::System.Net.Http.FormUrlEncodedContent content = new global::System.Net.Http.FormUrlEncodedContent(new[]
                        {
                            new global::System.Collections.Generic.KeyValuePair<string, string>("adminRemoveRoom", "adminRemoveRoom"),
                            new global::System.Collections.Generic.KeyValuePair<string, string>("idUsuario", id.ToString()),
                            new global::System.Collections.Generic.KeyValuePair<string, string>("room", room.ToString())
                        });

                        global::System.Net.Http.HttpResponseMessage response = await clientRemoveRoom.PostAsync(URI, content);
                        var data = await response.Content.ReadAsStringAsync();

                        // Success here is judged only by the exact body text correctRemoveRoom,
                        // not by the status code. Any other body shows the failure alert.
                        if(data.Equals("correctRemoveRoom"))
                        {
                            if (Device.OS == TargetPlatform.Android)
                            {
                                DependencyService.Get<IMessage>().LongAlert("Se ha eliminado correctamente");
                            }
                            if (Device.OS == TargetPlatform.iOS)
                            {
                                DependencyService.Get<IMessage>().LongAlert("Se ha eliminado correctamente");
                            }

                            // Closing the popup first and then popping this page returns the user
                            // to the previous page.
                            await Navigation.PopPopupAsync();

                            if (Device.OS == TargetPlatform.Android)
                            {
                                await Navigation.PopAsync();
                            }
                            if (Device.OS == TargetPlatform.iOS)
                            {
                                await Navigation.PopAsync();
                            }
                        }
                        else
                        {
                            // On failure the page stays open, so the request can be tried again.
                            await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                            await Navigation.PopPopupAsync();
                        }
                    }


                }
                else
                {
                    // Members who are not the creator are warned only that they lose half of their
                    // stake.
                    bool answerUserRoom = await DisplayAlert("¿Estas seguro?", "Si eliminas la quiniela actual perderás el 50% de los Kinicoins apostado", "Si", "No");

                    if (answerUserRoom)
                    {
                        await Navigation.PushPopupAsync(new TransparentLoading());

                        clientRemoveRoom = new global::System.Net.Http.HttpClient();
                        clientRemoveRoom.MaxResponseContentBufferSize = 50000;

                        var URI = new Uri(Settings.GROUP);

                        global::System.Net.Http.FormUrlEncodedContent content = new global::System.Net.Http.FormUrlEncodedContent(new[]
                        {
                            new global::System.Collections.Generic.KeyValuePair<string, string>("userRemoveRoom", "userRemoveRoom"),
                            new global::System.Collections.Generic.KeyValuePair<string, string>("idUsuario", id.ToString()),
                            new global::System.Collections.Generic.KeyValuePair<string, string>("room", room.ToString())
                        });

                        global::System.Net.Http.HttpResponseMessage response = await clientRemoveRoom.PostAsync(URI, content);
                        var data = await response.Content.ReadAsStringAsync();
                        // Leaving needs both a success status and the exact body 1. If either
                        // check fails, the popup closes after the alert and the method returns
                        // without leaving the page.
                        if (!response.IsSuccessStatusCode || !data.Equals("1"))
                        {
                            await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                            await Navigation.PopPopupAsync();
                            return;
                        }

                        // Both platform branches show the same toast through the IMessage
                        // dependency service; other platforms get no toast.
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Se ha eliminado correctamente");
                        }
                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Se ha eliminado correctamente");
                        }

                        await Navigation.PopPopupAsync();

                        // The page is popped only on Android and iOS; on other platforms it stays
                        // open after the popup closes.
                        if (Device.OS == TargetPlatform.Android)
                        {
                            await Navigation.PopAsync();
                        }
                        if (Device.OS == TargetPlatform.iOS)
                        {
                            await Navigation.PopAsync();
                        }
                    }
                }
            }
            catch
            {
                // The popup may not be on screen when the exception happened, for example if the
                // failure came before it was pushed, so its pop is wrapped to ignore errors before
                // the alert is shown.
                try { await Navigation.PopPopupAsync(); } catch { }
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
        }

        /// <summary>
        /// Disables the remove button once the date of the lowest-numbered round whose flag is 1
        /// has passed. Later flagged rounds are never checked, and nothing here enables the button
        /// again.
        /// </summary>
        void TimeJornadas()
        {
            // Every date string in Settings must match this pattern exactly: a 24-hour time with
            // seconds, then month, day and a four-digit year. ParseExact throws on any mismatch.
            string pattern = "HH:mm:ss MM/dd/yyyy";
            CultureInfo provider = new CultureInfo("es-MX");

            DateTime hoy = DateTime.Now;
            // Formatting the current time and parsing it back drops fractions of a second, so the
            // comparisons below work at whole-second precision.
            DateTime dateHoy = DateTime.ParseExact(hoy.ToString(pattern, provider), pattern, provider);

            // Rounds 1 to 15 read the numbered dates, and rounds 16 to 20 read the octavos,
            // cuartos, semifinales, puesto and final dates in that order. All twenty are parsed,
            // even though at most one is compared.
            DateTime jornada1Date = DateTime.ParseExact(Settings.fechaJornada1FQ, pattern, provider);
            DateTime jornada2Date = DateTime.ParseExact(Settings.fechaJornada2FQ, pattern, provider);
            DateTime jornada3Date = DateTime.ParseExact(Settings.fechaJornada3FQ, pattern, provider);
            DateTime jornada4Date = DateTime.ParseExact(Settings.fechaJornada4FQ, pattern, provider);
            DateTime jornada5Date = DateTime.ParseExact(Settings.fechaJornada5FQ, pattern, provider);
            DateTime jornada6Date = DateTime.ParseExact(Settings.fechaJornada6FQ, pattern, provider);
            DateTime jornada7Date = DateTime.ParseExact(Settings.fechaJornada7FQ, pattern, provider);
            DateTime jornada8Date = DateTime.ParseExact(Settings.fechaJornada8FQ, pattern, provider);
            DateTime jornada9Date = DateTime.ParseExact(Settings.fechaJornada9FQ, pattern, provider);
            DateTime jornada10Date = DateTime.ParseExact(Settings.fechaJornada10FQ, pattern, provider);
            DateTime jornada11Date = DateTime.ParseExact(Settings.fechaJornada11FQ, pattern, provider);
            DateTime jornada12Date = DateTime.ParseExact(Settings.fechaJornada12FQ, pattern, provider);
            DateTime jornada13Date = DateTime.ParseExact(Settings.fechaJornada13FQ, pattern, provider);
            DateTime jornada14Date = DateTime.ParseExact(Settings.fechaJornada14FQ, pattern, provider);
            DateTime jornada15Date = DateTime.ParseExact(Settings.fechaJornada15FQ, pattern, provider);
            DateTime jornada16Date = DateTime.ParseExact(Settings.fechaOctavos, pattern, provider);
            DateTime jornada17Date = DateTime.ParseExact(Settings.fechaCuartos, pattern, provider);
            DateTime jornada18Date = DateTime.ParseExact(Settings.fechaSemifinales, pattern, provider);
            DateTime jornada19Date = DateTime.ParseExact(Settings.fechaPuesto, pattern, provider);
            DateTime jornada20Date = DateTime.ParseExact(Settings.fechaFinal, pattern, provider);

            // The else-if chain stops at the first flag equal to 1. For example, with flags 0, 1,
            // 1 for rounds 1 to 3, only jornada2Date is checked. If that date is one second
            // earlier than dateHoy, the button is disabled; an equal date leaves it enabled,
            // because CompareTo must return less than 0. With no flag equal to 1, the button stays
            // enabled.
            if (jornada1 == 1)
            {
                if (jornada1Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada2 == 1)
            {
                if (jornada2Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada3 == 1)
            {
                if (jornada3Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada4 == 1)
            {
                if (jornada4Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada5 == 1)
            {
                if (jornada5Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada6 == 1)
            {
                if (jornada6Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada7 == 1)
            {
                if (jornada7Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada8 == 1)
            {
                if (jornada8Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada9 == 1)
            {
                if (jornada9Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada10 == 1)
            {
                if (jornada10Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada11 == 1)
            {
                if (jornada11Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada12 == 1)
            {
                if (jornada12Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada13 == 1)
            {
                if (jornada13Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada14 == 1)
            {
                if (jornada14Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada15 == 1)
            {
                if (jornada15Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada16 == 1)
            {
                if (jornada16Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada17 == 1)
            {
                if (jornada17Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada18 == 1)
            {
                if (jornada18Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada19 == 1)
            {
                if (jornada19Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
            else if (jornada20 == 1)
            {
                // This is the last link of the chain; round 20 is checked against the final date.
                if (jornada20Date.CompareTo(dateHoy) < 0)
                {
                    btnRemoveRoom.IsEnabled = false;
                }
            }
        }
    }
}
