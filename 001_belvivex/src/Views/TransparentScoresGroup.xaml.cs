/*
 * Fetches one group's score table from the server and fills up to ten fixed rows of labels and
 * buttons on the page. The constructor reads the user id from the application properties and the
 * room from its string argument, creates the HTTP client and starts the load without awaiting it,
 * so the constructor returns before any data arrives. The load posts a form to Settings.SCORES,
 * deserializes the reply into MyScoresGroups, sets the pool name and prize, and assigns friend
 * entries to rows in the order they arrive. Each filled row's button opens PoolsGroupSeeScores for
 * that friend. The loader is hidden on success, on a non-success status and on any exception.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using belvivex.Views;
using belvivex.Models;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace belvivex.Views
{
    public partial class TransparentScoresGroup : ContentPage
    {
        /// <summary>
        /// Created once per page in the constructor and used only by loadListScoresGroup.
        /// </summary>
        HttpClient clientGroup;
        /// <summary>
        /// Set once in the constructor and read both when posting and, later, inside each row's
        /// click handler.
        /// </summary>
        int room;
        int id;

        public TransparentScoresGroup(string rm)
        {
            InitializeComponent();

            // The indexer throws if the key is absent, so the page cannot be constructed without a
            // stored id; a null stored value converts to 0.
            id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
            // A non-numeric rm throws FormatException here, outside any try, while a null rm
            // converts to 0.
            room = Convert.ToInt32(rm);

            clientGroup = new HttpClient();
            // Limits buffered response bodies to 256000 bytes; a larger reply makes PostAsync
            // throw, which lands in the catch and leaves every row unfilled.
            clientGroup.MaxResponseContentBufferSize = 256000;

            btnGoBack.Clicked += (s, e) => 
            {
                // The returned task is not awaited, and popping assumes the page was pushed
                // modally.
                Navigation.PopModalAsync();
            };

            // As an async void call it runs until its first await and then returns; the labels are
            // filled later, when the response completes.
            loadListScoresGroup();
        }

        async void loadListScoresGroup()
        {
            try
            {
                Uri uri = new Uri(Settings.SCORES);
                // The server receives the literal myScoreGroup pair plus the user id and room as
                // decimal strings.
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("myScoreGroup", "myScoreGroup"),
                    new KeyValuePair<string, string>("idUsuario", id.ToString()),
                    new KeyValuePair<string, string>("room", room.ToString()),
                });
                var response = await clientGroup.PostAsync(uri, content);

                if (response.IsSuccessStatusCode)
                {
                    // Blocks on reading the body even though the POST itself was awaited.
                    var contents = response.Content.ReadAsStringAsync().Result;
                    // Throws if the body is not a JSON object, which sends control to the catch
                    // before any label changes.
                    var jsonp = JObject.Parse(contents);
                    // If scoreGroup comes back null, the foreach below throws and the catch hides
                    // the loader with only the rows written so far shown.
                    var scores = JsonConvert.DeserializeObject<MyScoresGroups>(contents);

                    // With several groups, each one overwrites the name and prize labels, so the
                    // last group's values remain. A later group with friends also rewrites rows
                    // from row 1 upward.
                    foreach (var sg in scores.scoreGroup)
                    {
                        lbNamePools.Text = sg.namePools;
                        lbPrize.Text = "Premio: " + sg.prize;

                        // A group without friends sets only the name and prize and leaves the rows
                        // unchanged.
                        if (sg.scoresFriends != null)
                        {
                            // One-based row counter that restarts for each group. With 12 friends,
                            // entries 1 to 10 fill rows 1 to 10 and entries 11 and 12 match no
                            // row, so they are skipped.
                            int statusCode = 1;
                            foreach (var sf in sg.scoresFriends)
                            {
                                if (statusCode == 1)
                                {
                                    lbRank1Score.Text = sf.rank;
                                    lbName1Score.Text = sf.name;
                                    lbSuccess1Score.Text = sf.success;
                                    lbFail1Score.Text = sf.fail;
                                    btn1Score.IsVisible = true;
                                    // The lambda captures this iteration's sg and sf, so each
                                    // button opens its own friend. The ids are converted when
                                    // clicked, not when loaded. Handlers are added with +=, and
                                    // the load runs once per page, so each button has one handler.
                                    btn1Score.Clicked += async (s, e) =>
                                    {
                                        // Shows the loading popup before pushing the detail page;
                                        // this handler never closes the popup.
                                        await Navigation.PushPopupAsync(new TransparentLoading());
                                        // Passes the room, the creator id of the group and the
                                        // chosen friend's id, in that order.
                                        await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, Convert.ToInt32(sg.idUsuario_crear), Convert.ToInt32(sf.idUsuario_id)));
                                    };
                                }
                                // Rows 2 to 10 repeat row 1's steps with their own labels and
                                // button, each selected by its own counter value.
                                if (statusCode == 2)
                                {
                                    lbRank2Score.Text = sf.rank;
                                    lbName2Score.Text = sf.name;
                                    lbSuccess2Score.Text = sf.success;
                                    lbFail2Score.Text = sf.fail;
                                    btn2Score.IsVisible = true;
                                    btn2Score.Clicked += async (s, e) =>
                                    {
                                        await Navigation.PushPopupAsync(new TransparentLoading());
                                        await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, Convert.ToInt32(sg.idUsuario_crear), Convert.ToInt32(sf.idUsuario_id)));
                                    };
                                }
                                if (statusCode == 3)
                                {
                                    lbRank3Score.Text = sf.rank;
                                    lbName3Score.Text = sf.name;
                                    lbSuccess3Score.Text = sf.success;
                                    lbFail3Score.Text = sf.fail;
                                    btn3Score.IsVisible = true;
                                    btn3Score.Clicked += async (s, e) =>
                                    {
                                        await Navigation.PushPopupAsync(new TransparentLoading());
                                        await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, Convert.ToInt32(sg.idUsuario_crear), Convert.ToInt32(sf.idUsuario_id)));
                                    };
                                }
                                if (statusCode == 4)
                                {
                                    lbRank4Score.Text = sf.rank;
                                    lbName4Score.Text = sf.name;
                                    lbSuccess4Score.Text = sf.success;
                                    lbFail4Score.Text = sf.fail;
                                    btn4Score.IsVisible = true;
                                    btn4Score.Clicked += async (s, e) =>
                                    {
                                        await Navigation.PushPopupAsync(new TransparentLoading());
                                        await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, Convert.ToInt32(sg.idUsuario_crear), Convert.ToInt32(sf.idUsuario_id)));
                                    };
                                }
                                if (statusCode == 5)
                                {
                                    lbRank5Score.Text = sf.rank;
                                    lbName5Score.Text = sf.name;
                                    lbSuccess5Score.Text = sf.success;
                                    lbFail5Score.Text = sf.fail;
                                    btn5Score.IsVisible = true;
                                    btn5Score.Clicked += async (s, e) =>
                                    {
                                        await Navigation.PushPopupAsync(new TransparentLoading());
                                        await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, Convert.ToInt32(sg.idUsuario_crear), Convert.ToInt32(sf.idUsuario_id)));
                                    };
                                }
                                if (statusCode == 6)
                                {
                                    lbRank6Score.Text = sf.rank;
                                    lbName6Score.Text = sf.name;
                                    lbSuccess6Score.Text = sf.success;
                                    lbFail6Score.Text = sf.fail;
                                    btn6Score.IsVisible = true;
                                    btn6Score.Clicked += async (s, e) =>
                                    {
                                        await Navigation.PushPopupAsync(new TransparentLoading());
                                        await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, Convert.ToInt32(sg.idUsuario_crear), Convert.ToInt32(sf.idUsuario_id)));
                                    };
                                }
                                if (statusCode == 7)
                                {
                                    lbRank7Score.Text = sf.rank;
                                    lbName7Score.Text = sf.name;
                                    lbSuccess7Score.Text = sf.success;
                                    lbFail7Score.Text = sf.fail;
                                    btn7Score.IsVisible = true;
                                    btn7Score.Clicked += async (s, e) =>
                                    {
                                        await Navigation.PushPopupAsync(new TransparentLoading());
                                        await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, Convert.ToInt32(sg.idUsuario_crear), Convert.ToInt32(sf.idUsuario_id)));
                                    };
                                }
                                if (statusCode == 8)
                                {
                                    lbRank8Score.Text = sf.rank;
                                    lbName8Score.Text = sf.name;
                                    lbSuccess8Score.Text = sf.success;
                                    lbFail8Score.Text = sf.fail;
                                    btn8Score.IsVisible = true;
                                    btn8Score.Clicked += async (s, e) =>
                                    {
                                        await Navigation.PushPopupAsync(new TransparentLoading());
                                        await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, Convert.ToInt32(sg.idUsuario_crear), Convert.ToInt32(sf.idUsuario_id)));
                                    };
                                }
                                if (statusCode == 9)
                                {
                                    lbRank9Score.Text = sf.rank;
                                    lbName9Score.Text = sf.name;
                                    lbSuccess9Score.Text = sf.success;
                                    lbFail9Score.Text = sf.fail;
                                    btn9Score.IsVisible = true;
                                    btn9Score.Clicked += async (s, e) =>
                                    {
                                        await Navigation.PushPopupAsync(new TransparentLoading());
                                        await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, Convert.ToInt32(sg.idUsuario_crear), Convert.ToInt32(sf.idUsuario_id)));
                                    };
                                }
                                // Row 10 is the last row; counter values of 11 and above match
                                // none of these checks.
                                if (statusCode == 10)
                                {
                                    lbRank10Score.Text = sf.rank;
                                    lbName10Score.Text = sf.name;
                                    lbSuccess10Score.Text = sf.success;
                                    lbFail10Score.Text = sf.fail;
                                    btn10Score.IsVisible = true;
                                    btn10Score.Clicked += async (s, e) =>
                                    {
                                        await Navigation.PushPopupAsync(new TransparentLoading());
                                        await Navigation.PushModalAsync(new PoolsGroupSeeScores(room, Convert.ToInt32(sg.idUsuario_crear), Convert.ToInt32(sf.idUsuario_id)));
                                    };
                                }
                                // Incremented after all the checks, so each entry lands in exactly
                                // one row, and the next entry moves on to the next row.
                                statusCode += 1;
                            }
                        }
                    }
                    // Reached only after every group has been processed, so the spinner stays on
                    // until all rows are written.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                else
                {
                    // A non-success status leaves all labels as they were and shows no message.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
            }
            catch
            {
                // Catches any failure in the request, the parsing or the deserialization. The page
                // shows only what was written before the exception.
                loader.IsRunning = false;
                loader.IsVisible = false;
            }
        }
    }
}
