/*
 * Loads one group room from the server and fills a fixed table of up to ten member rows, then
 * offers a bottom button that deletes or leaves the room. get_myGroup posts the user's id and the
 * room, parses the reply into Groups and, for each member in list order, writes rank, name,
 * success, fail and a status mark into that row's named controls. Members whose statusGroup is 1
 * get a button that opens their scores in PoolsGroupSeeScores. The room's creator gets a delete
 * action that runs removeRoom, and anyone else gets a leave action. Every failed request in both
 * methods ends in the same apology alert.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using belvivex.Controllers;
using Plugin.LocalNotifications;
using Newtonsoft.Json;
using belvivex.Models;
using System.Net.Http.Headers;
using Acr.UserDialogs;
using System.Diagnostics;

namespace belvivex.Views
{
    public partial class TransparentGroup : ContentPage
    {
        /// <summary>
        /// Runs as async void, so callers cannot await it. All of its work sits inside the try, and
        /// the loader is switched off on every exit: a 2xx reply, another status, or an exception.
        /// </summary>
        async void get_myGroup()
        {
            try
            {
                // Both methods here post to the same Settings.GROUP address and differ only in
                // their form fields, each led by a field whose key and value are the action's
                // name.
                var uri = new Uri(Settings.GROUP);
                Debug.WriteLine("url" + uri.ToString());
                String dataJson = String.Empty;

                // The body is form-encoded, so id and room travel as decimal text. For example, id
                // 42 and room 7 send myGroup=myGroup&idUsuario=42&room=7.
                var service = new FormUrlEncodedContent(new[]
                    {
                    new KeyValuePair<string, string> ("myGroup", "myGroup"),
                    new KeyValuePair<string, string> ("idUsuario", id.ToString()),
                    new KeyValuePair<string, string> ("room", room.ToString())
                    });

                // clientGroup is a field of the page. A network failure or timeout here throws and
                // lands in the catch at the end.
                HttpResponseMessage response = await clientGroup.PostAsync(uri, service);
                // Only a 2xx status is parsed. Any other status hides the loader and shows the
                // apology without reading the body.
                if (response.IsSuccessStatusCode)
                {
                    // The whole body is read as text first. A body that is not valid JSON for
                    // Groups makes DeserializeObject throw, and the catch turns that into the
                    // apology alert.
                    var res = response.Content.ReadAsStringAsync().Result;
                    // If the JSON has no group list, the foreach below throws on null and ends in
                    // the same catch. An empty list fills nothing and only hides the loader.
                    var salas_json = JsonConvert.DeserializeObject<Groups>(res);

                    // Every entry of the group list writes the same header labels, so with several
                    // entries the name and prize of the last one are what remain on screen.
                    foreach (var group in salas_json.group)
                    {
                        lbNamePools.Text = group.namePools;
                        // The prize is appended as sent, with no number or currency formatting.
                        // For example, a prize of 500 shows as Premio: 500.
                        lbPrize.Text = "Premio: " + group.prize;

                        // With no member list, no row is touched and the bottom button is not set
                        // up, because its setup sits inside this check.
                        if (group.groupFriends != null)
                        {
                            // position is the 1-based row for the current member and follows list
                            // order, not rank. It goes up by one per member, so members past the
                            // tenth match no branch and are not shown; a list of 12 fills rows 1
                            // to 10 and drops the last two.
                            int position = 1;
                            // The foreach variable is new on each pass, so every Clicked lambda
                            // below keeps its own member and group rather than the last ones of
                            // the loop.
                            foreach (var gf in group.groupFriends)
                            {
                                // Each of the ten position blocks works on its own named controls
                                // (lbRankNGroup, lbNameNGroup, lbSuccessNGroup, lbFailNGroup,
                                // lbStatusNGroup, btnNGroup), so a row is reached by these names,
                                // not by an index.
                                if (position == 1)
                                {
                                    // When rank is null, the row shows its position as the rank
                                    // and leaves the success and fail labels as they were.
                                    if (gf.rank == null)
                                    {
                                        // The fixed row number stands in for the rank, so an
                                        // unranked member in row 1 displays 1.
                                        lbRank1Group.Text = "1";
                                        lbName1Group.Text = gf.name;

                                        // Only a statusGroup equal to 1 gets the check mark and
                                        // the scores button. Any other value shows X.
                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus1Group.Text = "✓";

                                            // The button is revealed only for this status; this
                                            // method never sets IsVisible to false.
                                            btn1Group.IsVisible = true;
                                            // The handler passes the room, the group's creator id
                                            // and this member's id to PoolsGroupSeeScores, which
                                            // opens modally on this page's Navigation.
                                            btn1Group.Clicked += async delegate {

                                                // The loader shows while the scores page is being
                                                // pushed.
                                                loader.IsRunning = true;
                                                loader.IsVisible = true;


                                                // PushModalAsync completes once the page is on
                                                // screen, not when it is closed. So the loader is
                                                // hidden right after the push, not after the user
                                                // comes back.
                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;

                                            };
                                        }
                                        else
                                        {
                                            // X marks a member whose status is not 1, and no
                                            // scores button is revealed for them.
                                            lbStatus1Group.Text = "X";
                                        }
                                    }
                                    else
                                    {
                                        // With a rank present, the rank text comes from the
                                        // server, not from position. Row 1 can therefore show, for
                                        // example, 3 if that member is listed first but ranked
                                        // third.
                                        lbRank1Group.Text = gf.rank;
                                        lbName1Group.Text = gf.name;
                                        // Success and fail are written only in ranked rows, copied
                                        // as the server sends them. A null value leaves the label
                                        // showing nothing.
                                        lbSuccess1Group.Text = gf.success;
                                        lbFail1Group.Text = gf.fail;

                                        // The same check-mark and button rule as in the unranked
                                        // branch applies, so status and ranking are decided
                                        // independently.
                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus1Group.Text = "✓";

                                            btn1Group.IsVisible = true;
                                            btn1Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;


                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;

                                            };
                                        }
                                        else
                                        {
                                            lbStatus1Group.Text = "X";
                                        }
                                    }
                                }

                                // Rows 2 to 10 repeat the row-1 logic with their own controls.
                                // Only the fallback rank text changes to the row number, so an
                                // unranked second member shows 2.
                                if (position == 2)
                                {
                                    if (gf.rank == null)
                                    {
                                        lbRank2Group.Text = "2";
                                        lbName2Group.Text = gf.name;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus2Group.Text = "✓";

                                            btn2Group.IsVisible = true;
                                            btn2Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus2Group.Text = "X";
                                        }
                                    }
                                    else
                                    {
                                        // A ranked second member shows the server's rank even if
                                        // it differs from 2, along with that member's success and
                                        // fail counts.
                                        lbRank2Group.Text = gf.rank;
                                        lbName2Group.Text = gf.name;
                                        lbSuccess2Group.Text = gf.success;
                                        lbFail2Group.Text = gf.fail;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus2Group.Text = "✓";

                                            btn2Group.IsVisible = true;
                                            btn2Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus2Group.Text = "X";
                                        }
                                    }
                                }

                                // Row 3 is filled only when the list has at least three members.
                                // With two members, rows 3 to 10 are not touched by this load.
                                if (position == 3)
                                {
                                    if (gf.rank == null)
                                    {
                                        lbRank3Group.Text = "3";
                                        lbName3Group.Text = gf.name;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus3Group.Text = "✓";

                                            btn3Group.IsVisible = true;
                                            btn3Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus3Group.Text = "X";
                                        }
                                    }
                                    else
                                    {
                                        lbRank3Group.Text = gf.rank;
                                        lbName3Group.Text = gf.name;
                                        lbSuccess3Group.Text = gf.success;
                                        lbFail3Group.Text = gf.fail;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus3Group.Text = "✓";

                                            btn3Group.IsVisible = true;
                                            btn3Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus3Group.Text = "X";
                                        }
                                    }
                                }

                                // Example for row 4: a fourth member with a null rank and
                                // statusGroup 1 shows 4, the name, a check mark and a visible
                                // btn4Group, while success and fail stay as they were.
                                if (position == 4)
                                {
                                    if (gf.rank == null)
                                    {
                                        lbRank4Group.Text = "4";
                                        lbName4Group.Text = gf.name;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus4Group.Text = "✓";

                                            btn4Group.IsVisible = true;
                                            btn4Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus4Group.Text = "X";
                                        }
                                    }
                                    else
                                    {
                                        lbRank4Group.Text = gf.rank;
                                        lbName4Group.Text = gf.name;
                                        lbSuccess4Group.Text = gf.success;
                                        lbFail4Group.Text = gf.fail;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus4Group.Text = "✓";

                                            btn4Group.IsVisible = true;
                                            btn4Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus4Group.Text = "X";
                                        }
                                    }
                                }

                                // The positions are tested with separate if statements, but at
                                // most one matches, because position stays fixed during each pass.
                                if (position == 5)
                                {
                                    if (gf.rank == null)
                                    {
                                        lbRank5Group.Text = "5";
                                        lbName5Group.Text = gf.name;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus5Group.Text = "✓";

                                            btn5Group.IsVisible = true;
                                            btn5Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus5Group.Text = "X";
                                        }
                                    }
                                    else
                                    {
                                        lbRank5Group.Text = gf.rank;
                                        lbName5Group.Text = gf.name;
                                        lbSuccess5Group.Text = gf.success;
                                        lbFail5Group.Text = gf.fail;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus5Group.Text = "✓";

                                            btn5Group.IsVisible = true;
                                            btn5Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus5Group.Text = "X";
                                        }
                                    }
                                }


                                // The handler on btn6Group captures this pass's member, so a tap
                                // opens the scores of the sixth listed member even after later
                                // members have been processed.
                                if (position == 6)
                                {
                                    if (gf.rank == null)
                                    {
                                        lbRank6Group.Text = "6";
                                        lbName6Group.Text = gf.name;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus6Group.Text = "✓";

                                            btn6Group.IsVisible = true;
                                            btn6Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus6Group.Text = "X";
                                        }
                                    }
                                    else
                                    {
                                        lbRank6Group.Text = gf.rank;
                                        lbName6Group.Text = gf.name;
                                        lbSuccess6Group.Text = gf.success;
                                        lbFail6Group.Text = gf.fail;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus6Group.Text = "✓";

                                            btn6Group.IsVisible = true;
                                            btn6Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus6Group.Text = "X";
                                        }
                                    }
                                }

                                // Example for row 7: a ranked member with statusGroup 0 shows
                                // rank, name, success, fail and X, and btn7Group gets no handler
                                // on this pass.
                                if (position == 7)
                                {
                                    if (gf.rank == null)
                                    {
                                        lbRank7Group.Text = "7";
                                        lbName7Group.Text = gf.name;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus7Group.Text = "✓";

                                            btn7Group.IsVisible = true;
                                            btn7Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus7Group.Text = "X";
                                        }
                                    }
                                    else
                                    {
                                        lbRank7Group.Text = gf.rank;
                                        lbName7Group.Text = gf.name;
                                        lbSuccess7Group.Text = gf.success;
                                        lbFail7Group.Text = gf.fail;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus7Group.Text = "✓";

                                            btn7Group.IsVisible = true;
                                            btn7Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus7Group.Text = "X";
                                        }
                                    }
                                }

                                // Row 8 follows the same split: ranked and unranked members differ
                                // only in the rank text and in whether success and fail are
                                // written.
                                if (position == 8)
                                {
                                    if (gf.rank == null)
                                    {
                                        lbRank8Group.Text = "8";
                                        lbName8Group.Text = gf.name;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus8Group.Text = "✓";

                                            btn8Group.IsVisible = true;
                                            btn8Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus8Group.Text = "X";
                                        }
                                    }
                                    else
                                    {
                                        lbRank8Group.Text = gf.rank;
                                        lbName8Group.Text = gf.name;
                                        lbSuccess8Group.Text = gf.success;
                                        lbFail8Group.Text = gf.fail;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus8Group.Text = "✓";

                                            btn8Group.IsVisible = true;
                                            btn8Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus8Group.Text = "X";
                                        }
                                    }
                                }

                                // Row 9 is filled only when at least nine members are listed.
                                if (position == 9)
                                {
                                    if (gf.rank == null)
                                    {
                                        lbRank9Group.Text = "9";
                                        lbName9Group.Text = gf.name;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus9Group.Text = "✓";

                                            btn9Group.IsVisible = true;
                                            btn9Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus9Group.Text = "X";
                                        }
                                    }
                                    else
                                    {
                                        lbRank9Group.Text = gf.rank;
                                        lbName9Group.Text = gf.name;
                                        lbSuccess9Group.Text = gf.success;
                                        lbFail9Group.Text = gf.fail;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus9Group.Text = "✓";

                                            btn9Group.IsVisible = true;
                                            btn9Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus9Group.Text = "X";
                                        }
                                    }
                                }

                                // Row 10 is the last slot, so the tenth listed member is the final
                                // one shown, whatever the list length.
                                if (position == 10)
                                {
                                    if (gf.rank == null)
                                    {
                                        lbRank10Group.Text = "10";
                                        lbName10Group.Text = gf.name;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus10Group.Text = "✓";

                                            btn10Group.IsVisible = true;
                                            btn10Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus10Group.Text = "X";
                                        }
                                    }
                                    else
                                    {
                                        lbRank10Group.Text = gf.rank;
                                        lbName10Group.Text = gf.name;
                                        lbSuccess10Group.Text = gf.success;
                                        lbFail10Group.Text = gf.fail;

                                        if (gf.statusGroup.Equals(1))
                                        {
                                            lbStatus10Group.Text = "✓";

                                            btn10Group.IsVisible = true;
                                            btn10Group.Clicked += async delegate {

                                                loader.IsRunning = true;
                                                loader.IsVisible = true;

                                                await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, group.idUsuario_crear, gf.idUsuario_id));

                                                loader.IsRunning = false;
                                                loader.IsVisible = false;
                                            };
                                        }
                                        else
                                        {
                                            lbStatus10Group.Text = "X";
                                        }
                                    }
                                }

                                // Incremented after all ten checks, so each member fills at most
                                // one row.
                                position = position + 1;
                            }

                            // The creator is found by comparing the group's idUsuario_crear,
                            // converted to int, with this page's id. If the value cannot be
                            // converted, Convert.ToInt32 throws and the catch shows the apology.
                            if (Convert.ToInt32(group.idUsuario_crear) == this.id)
                            {
                                // The creator gets the delete action, and removeRoom receives this
                                // user's own id as the creator id.
                                btnRemovePools.Text = "Eliminar sala";
                                btnRemovePools.Clicked += delegate { removeRoom(id, room); };
                            }
                            else
                            {
                                // Anyone else gets the leave action, which calls salirDelGrupo
                                // with the same id and room.
                                btnRemovePools.Text = "Salir de grupo";
                                btnRemovePools.Clicked += delegate { salirDelGrupo(id, room); };
                            }
                        }
                    }


                    // Reached after any 2xx reply, whether or not any member rows were filled.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                else
                {
                    // The loader is stopped before the alert, so the spinner is not left running
                    // behind it.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                }
            }catch
            {
                // Any exception from the request, parsing, conversion or label updates ends here.
                // The specific error is discarded and the user sees the generic message.
                loader.IsRunning = false;
                loader.IsVisible = false;
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }

        /// <summary>
        /// Asks the server to delete room rm on behalf of creator idU_c. Only a reply body of
        /// exactly 1 counts as success, which closes this page and sets the main page's detail to a
        /// new HomePoolsGroup inside a NavigationPage.
        /// </summary>
        async void removeRoom(int idU_c, int rm)
        {

            try
            {
                var uri = new Uri(Settings.GROUP);
                Debug.WriteLine("url" + uri.ToString());
                String dataJson = String.Empty;

                System.Diagnostics.Debug.WriteLine("id usuario creador" + idU_c);
                System.Diagnostics.Debug.WriteLine("id sala" + rm);
                // The form sends the action name, the creator id and the room. For example, idU_c
                // 42 and rm 7 give removeRoomCreate=removeRoomCreate&idUsuario_crear=42&room=7.
                var service = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string> ("removeRoomCreate", "removeRoomCreate"),
                new KeyValuePair<string, string> ("idUsuario_crear", idU_c.ToString()),
                new KeyValuePair<string, string> ("room", rm.ToString())
            });

                // clientRemoveRoom is a separate client field from the one get_myGroup uses.
                HttpResponseMessage response = await clientRemoveRoom.PostAsync(uri, service);

                if (response.IsSuccessStatusCode)
                {
                    // The body is compared as raw text, not parsed as JSON.
                    var result = await response.Content.ReadAsStringAsync();

                    // The comparison is exact and case-sensitive, so a body such as 1 followed by
                    // a newline, or 1 wrapped in quotes, counts as failure.
                    if (result.Equals("1"))
                    {
                        // Device.OS picks how this page is closed: Android pops the modal stack
                        // and iOS pops the navigation stack. On any other platform neither branch
                        // runs, and only the detail is replaced.
                        if (Device.OS == TargetPlatform.Android)
                        {
                            // IMessage is resolved through DependencyService, so each platform
                            // supplies its own LongAlert. The message is shown before the page
                            // closes.
                            DependencyService.Get<IMessage>().LongAlert("Se ha eliminado correctamente");

                            await Navigation.PopModalAsync();

                        }

                        if (Device.OS == TargetPlatform.iOS)
                        {

                            DependencyService.Get<IMessage>().LongAlert("Se ha eliminado correctamente");

                            // On iOS the page is popped from the navigation stack rather than the
                            // modal stack.
                            await Navigation.PopAsync();                       

                        }

                        ((MainPage)((App)Xamarin.Forms.Application.Current).MainPage).Detail = new NavigationPage(new HomePoolsGroup());
                    }
                    else
                    {
                        // A 2xx reply with any body other than 1 is treated as a failed deletion,
                        // and the page stays open.
                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                    }
                }
                else
                {
                    // A non-2xx status shows the same apology and leaves the page open.
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
                }
            }
            catch
            {
                // Network errors, an unregistered IMessage returning null, or a MainPage that is
                // not of type MainPage all land here with the same message.
                await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
            }
        }
    }
}
