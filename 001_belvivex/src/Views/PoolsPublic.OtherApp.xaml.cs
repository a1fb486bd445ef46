/*
 * Creates pools from the page and sends per-round values to Constants.loteria. Save_Clicked checks
 * the Name and Clave entries and posts them with the user token to the pool create address.
 * Depending on the JSON reply, it then pushes one of two pages, each given an invite address built
 * from the pool id. For each round from 1 to 15, the _0, _1 and _1_update helpers put one value
 * into a fresh ProfilesBelvivex, together with the user token and Constants.app_token, and await
 * the matching updateJornada call. The _0 and _1 helpers read the round's JornadaN entry, the
 * _1_update helpers read ar[0], and PoolsLoad calls the shown round's _1 helper when the server
 * reports saved picks. Every helper is async void and catches and logs its own exceptions, so
 * callers neither wait for the update nor see a failure.
 */
using System;
using System.Collections.Generic;
using Toasts.Forms.Plugin.Abstractions;
using System.Net.Http;
using System.Diagnostics;
using Com.OneSignal;
using Com.OneSignal.Abstractions;
using Plugin.Share;


using Xamarin.Forms;
using belvivex.Views;

using Newtonsoft.Json;
using belvivex.ViewModels;

using Rg.Plugins.Popup.Pages;

namespace belvivex.Views
{
    public partial class PoolsPublic : ContentPage
    {

       	/// <summary>
       	/// Being async void, the caller does not wait for this handler. Validation, the network
       	/// call and navigation all happen here, and an exception thrown in this method's own code
       	/// ends in one of the two catch blocks below.
       	/// </summary>
       	async void Save_Clicked(object sender, EventArgs e)
		{
            // The outer try only logs, with no message to the user. It covers failures outside the
            // inner try: a validation alert that throws, building the form body, or the alert
            // shown by the inner catch.
            try { 
                // IsNullOrEmpty lets whitespace through, so a name of a single space passes. The
                // name is checked before the key, so when both are empty only the name alert
                // appears.
                if (String.IsNullOrEmpty(Name.Text))
                {
                    await DisplayAlert(AppResources.Oops, AppResources.NameInvalid, AppResources.Close);
                    // Returning here sends nothing and leaves the entries as they are.
                    return;
                }

                // The same rule applies to Clave: null or empty stops the save after an alert, and
                // any other text, spaces included, goes on.
                if (String.IsNullOrEmpty(Clave.Text))
                {
                    await DisplayAlert(AppResources.Oops, AppResources.MissingClave, AppResources.Close);
                    return;
                }

                // A new HttpClient is made on each click and disposed in the finally below, once
                // the reply has been read or the call has failed.
                var scores = new HttpClient();
                // The body is sent url-encoded with three keys. The owner comes from
                // Settings.UserToken, not from anything typed on the page.
                var request = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "belongsTo", Settings.UserToken },
                    { "name", Name.Text },
                    { "clave", Clave.Text }
                });

				try
				{
					// The address is the getPonudo_Server value followed by /pool/, the app token
					// and /create. With an app token T, the path ends in /pool/T/create.
					var response = await scores.PostAsync(Constants.getPonudo_Server() + "/pool/" + Constants.app_token + "/create", request);
					// A status outside the 2xx range throws HttpRequestException here. The body is
					// then never parsed, and the inner catch shows the exception message.
					response.EnsureSuccessStatusCode();
					var content = await response.Content.ReadAsStringAsync();
					// The raw reply goes to the debug output before parsing, so it can be seen
					// even when the deserializer below fails on it.
					Debug.WriteLine(content);
					// A body of JSON null gives a null jsondata, and the next line then throws
					// NullReferenceException into the inner catch. Keys missing from the reply
					// leave their fields at the default, so a reply without _response takes the
					// else branch.
					var jsondata = JsonConvert.DeserializeObject<CreateResponse>(content);
					// A true _response leads to DrawPoolSharedPopup with the invite address. A
					// false one leads to PoolsExistPopUp, which also receives the pool id as a
					// separate argument.
					if (jsondata._response)
					{
						// The push is queued on the UI thread rather than awaited here, so
						// Save_Clicked carries on to the finally and returns before the page
						// appears. An exception from PushAsync is raised inside the queued lambda,
						// outside these try blocks.
						Device.BeginInvokeOnMainThread(async () =>
						{
							// The invite address is app_web_server, then pool/, the app token,
							// /invite/, the user token and the pool id. With an id of 42 it ends
							// in /invite/, the user token and /42. No separator is added before
							// pool/, so app_web_server has to end with one itself.
							await Navigation.PushAsync(new DrawPoolSharedPopup(Constants.app_web_server + "pool/" + Constants.app_token + "/invite/" + Settings.UserToken + "/" + jsondata._id));
						});
					}
					else
					{
						// The else branch builds the same invite address from the same parts as
						// the branch above.
						String ca = Constants.app_web_server + "pool/" + Constants.app_token + "/invite/" + Settings.UserToken + "/" + jsondata._id;
						// When _owned is true, the invite address becomes an empty string.
						// jsondata._id is still passed to the popup as its second argument.
						if (jsondata._owned)
						{
							ca = "";
						}

						// Queued on the UI thread like the push above, with the same timing.
						Device.BeginInvokeOnMainThread(async () =>
						{
							await Navigation.PushAsync(new PoolsExistPopUp(ca, jsondata._id));
						});
					}
				}
				catch (Exception ex)
				{
					// The full exception text, stack trace included, goes to the debug output,
					// while the user sees only ex.Message.
					Debug.WriteLine(ex.ToString());
					// If this alert itself throws, the finally still disposes the client and the
					// outer catch then logs the exception.
					await DisplayAlert(AppResources.Oops, ex.Message, AppResources.Close);
				}
				finally
				{
					// Runs after a success, a handled failure or an exception, so each click
					// releases its own client. The queued navigation lambdas do not use it.
					scores.Dispose();
				}
			}
            catch (Exception ex) { Debug.WriteLine(ex.ToString()); }
		}
        /// <summary>
        /// Round 1, first helper: the Jornada1 entry text goes into j1_0 and is passed to
        /// updateJornada1_0.
        /// </summary>
        async void jornada1_0()
        {

            try
            {

                // A new ProfilesBelvivex is made on each call, and j1_0 is the only round value
                // assigned to it here.
                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                // Jornada1.Text is read when the helper runs, so the value sent is whatever the
                // entry holds at that moment. Null or empty text is sent as is, without any check.
                user.j1_0 = Jornada1.Text;
                // user carries Settings.UserToken and ponode carries Constants.app_token, the same
                // token used in the Save_Clicked addresses.
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                // The helper returns to its caller at this await. If the update fails, the catch
                // below only logs it, so neither the caller nor the user learns of it.
                await Constants.loteria.updateJornada1_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }



        }
        /// <summary>
        /// Fills j1_1 from the same Jornada1 entry and calls updateJornada1_1. PoolsLoad calls it
        /// without await for round 1, after the deadline lock, when the existPools reply parses to
        /// 1.
        /// </summary>
        async void jornada1_1()
        {
            try
            {
                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j1_1 = Jornada1.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada1_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Like jornada1_1, except that j1_1 takes the first element of ar instead of the entry
        /// text.
        /// </summary>
        async void jornada1_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                // ar[0] throws when ar is null or has no elements. The catch logs the exception
                // and no update call is made.
                user.j1_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada1_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada1_1_loadResult()
        {

            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Round 2 follows the round 1 pattern: the Jornada2 text goes into j2_0 for
        /// updateJornada2_0.
        /// </summary>
        async void jornada2_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j2_0 = Jornada2.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada2_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }



        }
        /// <summary>
        /// PoolsLoad calls this helper for round 2 when the reply is 1. It sends the Jornada2 text
        /// as j2_1.
        /// </summary>
        async void jornada2_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j2_1 = Jornada2.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada2_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j2_1 through updateJornada2_1, the same call the helper above uses.
        /// </summary>
        async void jornada2_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j2_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada2_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada2_1_loadResult()
        {

            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Round 3: the Jornada3 text goes into j3_0 for updateJornada3_0.
        /// </summary>
        async void jornada3_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j3_0 = Jornada3.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada3_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }



        }
        /// <summary>
        /// Called by PoolsLoad for round 3 when saved picks are reported. It sends the Jornada3
        /// text as j3_1.
        /// </summary>
        async void jornada3_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j3_1 = Jornada3.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada3_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Same update as jornada3_1, but the value comes from ar[0], which must have at least one
        /// element.
        /// </summary>
        async void jornada3_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j3_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada3_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        public async void jornada3_1_loadResult()
        {

            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Round 4: the Jornada4 text goes into j4_0 for updateJornada4_0.
        /// </summary>
        async void jornada4_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j4_0 = Jornada4.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada4_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
               


        }
        /// <summary>
        /// Round 4's _1 helper, which sends the Jornada4 text as j4_1 and is called from PoolsLoad
        /// for a reply of 1.
        /// </summary>
        async void jornada4_1()
        {
            try
            {
                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j4_1 = Jornada4.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada4_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j4_1. An empty or null ar ends in the catch without an update.
        /// </summary>
        async void jornada4_1_update()
        {
            try
            {
                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j4_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada4_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada4_1_loadResult()
        {
            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

        }

        /// <summary>
        /// Round 5: the Jornada5 text goes into j5_0 for updateJornada5_0.
        /// </summary>
        async void jornada5_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j5_0 = Jornada5.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada5_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

          

        }
        /// <summary>
        /// Sends the Jornada5 text as j5_1. PoolsLoad calls it for round 5 when the reply parses to
        /// 1.
        /// </summary>
        async void jornada5_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j5_1 = Jornada5.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada5_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j5_1 through updateJornada5_1.
        /// </summary>
        async void jornada5_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j5_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada5_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada5_1_loadResult()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
           
        }
        /// <summary>
        /// Round 6: the Jornada6 text goes into j6_0 for updateJornada6_0.
        /// </summary>
        async void jornada6_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j6_0 = Jornada6.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada6_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

         

        }
        /// <summary>
        /// Round 6's _1 helper, which sends the Jornada6 text as j6_1.
        /// </summary>
        async void jornada6_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j6_1 = Jornada6.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada6_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j6_1 through the same update.
        /// </summary>
        async void jornada6_1_update()
        {
            try
            {
                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j6_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada6_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada6_1_loadResult()
        {

            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Round 7: the Jornada7 text goes into j7_0 for updateJornada7_0.
        /// </summary>
        async void jornada7_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j7_0 = Jornada7.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada7_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
               


        }
        /// <summary>
        /// Sends the Jornada7 text as j7_1. PoolsLoad calls it for round 7 after the lock check.
        /// </summary>
        async void jornada7_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j7_1 = Jornada7.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada7_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j7_1 through updateJornada7_1.
        /// </summary>
        async void jornada7_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j7_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada7_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada7_1_loadResult()
        {
            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

        }
        /// <summary>
        /// Round 8: the Jornada8 text goes into j8_0 for updateJornada8_0.
        /// </summary>
        async void jornada8_0()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j8_0 = Jornada8.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada8_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }



        }
        /// <summary>
        /// Sends the Jornada8 text as j8_1 when PoolsLoad finds saved round 8 picks.
        /// </summary>
        async void jornada8_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j8_1 = Jornada8.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada8_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j8_1 through updateJornada8_1.
        /// </summary>
        async void jornada8_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j8_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada8_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada8_1_loadResult()
        {

            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Round 9: the Jornada9 text goes into j9_0 for updateJornada9_0.
        /// </summary>
        async void jornada9_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j9_0 = Jornada9.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada9_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }


        }
        /// <summary>
        /// Round 9's _1 helper, which sends the Jornada9 text as j9_1.
        /// </summary>
        async void jornada9_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j9_1 = Jornada9.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada9_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j9_1 through the same update.
        /// </summary>
        async void jornada9_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j9_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada9_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada9_1_loadResult()
        {

            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

        }
        /// <summary>
        /// Round 10, the first two-digit round number: the Jornada10 text goes into j10_0 for
        /// updateJornada10_0.
        /// </summary>
        async void jornada10_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j10_0 = Jornada10.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada10_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

       

        }
        /// <summary>
        /// Sends the Jornada10 text as j10_1. It is called from the round 10 branch of PoolsLoad.
        /// </summary>
        async void jornada10_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j10_1 = Jornada10.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada10_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j10_1 through updateJornada10_1.
        /// </summary>
        async void jornada10_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j10_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada10_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada10_1_loadResult()
        {
            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
           
        }

        /// <summary>
        /// Round 11: the Jornada11 text goes into j11_0 for updateJornada11_0.
        /// </summary>
        async void jornada11_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j11_0 = Jornada11.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada11_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }



        }
        /// <summary>
        /// Sends the Jornada11 text as j11_1 for a reply of 1 in round 11.
        /// </summary>
        async void jornada11_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j11_1 = Jornada11.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada11_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j11_1 through updateJornada11_1.
        /// </summary>
        async void jornada11_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j11_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada11_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada11_1_loadResult()
        {

            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Round 12: the Jornada12 text goes into j12_0 for updateJornada12_0.
        /// </summary>
        async void jornada12_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j12_0 = Jornada12.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada12_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
               


        }
        /// <summary>
        /// Round 12's _1 helper, which sends the Jornada12 text as j12_1.
        /// </summary>
        async void jornada12_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j12_1 = Jornada12.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada12_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j12_1 through the same update.
        /// </summary>
        async void jornada12_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j12_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada12_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada12_1_loadResult()
        {
            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

        }
        /// <summary>
        /// Round 13: the Jornada13 text goes into j13_0 for updateJornada13_0.
        /// </summary>
        async void jornada13_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j13_0 = Jornada13.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada13_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }


        }
        /// <summary>
        /// Sends the Jornada13 text as j13_1 when PoolsLoad reports saved round 13 picks.
        /// </summary>
        async void jornada13_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j13_1 = Jornada13.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada13_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j13_1 through updateJornada13_1.
        /// </summary>
        async void jornada13_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j13_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada13_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada13_1_loadResult()
        {

            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

        }
        /// <summary>
        /// Round 14: the Jornada14 text goes into j14_0 for updateJornada14_0.
        /// </summary>
        async void jornada14_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j14_0 = Jornada14.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada14_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }


        }
        /// <summary>
        /// Round 14's _1 helper, which sends the Jornada14 text as j14_1.
        /// </summary>
        async void jornada14_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j14_1 = Jornada14.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada14_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j14_1 through the same update.
        /// </summary>
        async void jornada14_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j14_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada14_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada14_1_loadResult()
        {

            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Round 15, the last one handled: the Jornada15 text goes into j15_0 for
        /// updateJornada15_0.
        /// </summary>
        async void jornada15_0()
        {

            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j15_0 = Jornada15.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada15_0(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }



        }
        /// <summary>
        /// Sends the Jornada15 text as j15_1. It is called from the round 15 branch of PoolsLoad.
        /// </summary>
        async void jornada15_1()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j15_1 = Jornada15.Text;
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada15_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Sends ar[0] as j15_1 through updateJornada15_1. As in every _1_update helper, a failure
        /// is only logged.
        /// </summary>
        async void jornada15_1_update()
        {
            try
            {

                belvivex.Models.ProfilesBelvivex user = new belvivex.Models.ProfilesBelvivex();
                user.j15_1 = ar[0];
                user.user = Settings.UserToken;
                user.ponode = Constants.app_token;

                await Constants.loteria.updateJornada15_1(user);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        public async void jornada15_1_loadResult()
        {
            try
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

       
    }
}
