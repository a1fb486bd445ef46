/*
 * Runs the whole pool-creation flow when the finish button is tapped. It first checks that at least one
 * of seventeen jornada values is nonzero, then shows a loading popup and posts a createRoomUser
 * form to the Settings.GROUP address, keeping the room value from the JSON reply. With that room
 * it goes through nine invitation slots twice: first the slots whose InvitesSend status is 1, then
 * those whose status is 2, posting one form for each active slot to the same address. Each reply
 * that is exactly "1" adds one to a counter, and that counter alone decides between the error
 * alert and homePoolsGroup. All inputs come from fields and from values read through CreatePPr and
 * InvitesSend, so they must be set before the button is tapped.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System.Net.Http;
using Rg.Plugins.Popup.Pages;
using belvivex.Models;


namespace belvivex.Views
{
	public partial class SelectionJornadasInvite : ContentPage
	{
		/// <summary>
		/// The finish button ("Terminar"). Because it is async void, Xamarin.Forms regains control at
		/// the first await and never sees its exceptions; the try/catch below is the only handler for
		/// failures after validation.
		/// </summary>
		async void BtnNext_Clicked(object sender, EventArgs e)
		{
			// All seventeen values are compared with zero, and any nonzero value counts as a
			// chosen day. Example: if jornada4 is 1 and the rest are 0, the condition is false and
			// the flow continues. If every value is 0, nothing is sent.
			if(jornada1 == 0 && jornada2 == 0 && jornada3 == 0 && jornada4 == 0 && jornada5 == 0 &&
			   jornada6 == 0 && jornada7 == 0 && jornada8 == 0 && jornada9 == 0 && jornada10 == 0 &&
			   jornada11 == 0 && jornada12 == 0 && jornada13 == 0 && jornada14 == 0 && jornada15 == 0 &&
			   jornada16 == 0 && jornada17 == 0) 
			{
				// The alert is awaited, so the method stops until the user dismisses it. This exit
				// happens before the loading popup is pushed, so there is nothing to pop here.
				await DisplayAlert("¡Lo sentimos!", "Debes selecciona al menos una jornada para continuar", "ok");
				return;
			}

			// Everything from the popup onward runs inside this try. A failed connection, a JSON
			// error or a null reference while building a form all end in the same generic alert in
			// the catch.
			try
			{

				// The failure paths below pop this popup before they return, so each of them is
				// paired with this push. Any new early return added after this line needs the same
				// PopPopupAsync call.
				await Navigation.PushPopupAsync(new TransparentLoading(), true);

				// Counts invitations whose reply body was exactly "1". Each of the eighteen status
				// checks below adds at most one. A slot's status cannot be both 1 and 2, so at
				// most nine increments can happen. Example: slots 1 and 2 at status 1 plus slot 7
				// at status 2, all replying "1", give 3.
				int responseSend = 0;

				// A single URI serves every request in this method. The create call and all
				// invitation posts go to Settings.GROUP, and the first form pair tells the server
				// which action is meant. The Uri constructor throws if the setting is not a valid
				// absolute address, and that exception lands in the catch.
				Uri uri = new Uri(Settings.GROUP);
				string response = string.Empty;

				// The create form sends the owner's id, email and name, the pool name, prize,
				// coinsPPr and buyPPr from CreatePPr, and all seventeen jornada values as text. A
				// value left at 0 is still sent, not left out. If id, email or name is a null
				// reference, its ToString call throws before any request goes out.
				var formContentCreateRoomUser = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("createRoomUser", "createRoomUser"),
					new KeyValuePair<string, string>("id", id.ToString()),
					new KeyValuePair<string, string>("email", email.ToString()),
					new KeyValuePair<string, string>("name", name.ToString()),
					new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
					new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
					new KeyValuePair<string, string>("coinsPPr", CreatePPr.coinsPPr.ToString()),
					new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
					new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
					new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
					new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
					new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
					new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
					new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
					new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
					new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
					new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
					new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
					new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
					new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
					new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
					new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
					new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
					new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
					new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
				});

				// Awaited so the room value is known before any invitation form is built, because
				// every invitation below includes room. The create request uses
				// clientCreateRoomUser, while all invitation posts use clientSendInvites.
				var clResponseUser = await clientCreateRoomUser.PostAsync(uri, formContentCreateRoomUser);

			
				if (clResponseUser.IsSuccessStatusCode)
				{
					// Reads the reply body as text through Result instead of await. The text is
					// then handed to the JSON parser unchanged.
					var jsonResponseCU = clResponseUser.Content.ReadAsStringAsync().Result;

					// Parses the body into UserRomm; only its exist and room members are used
					// afterwards. If the body is the JSON literal null, so is null, and the exist
					// access below throws into the catch.
					var so = JsonConvert.DeserializeObject<UserRomm>(jsonResponseCU);

					// The pool counts as created only when exist equals the string "1". If exist
					// is a null reference, calling Equals on it throws, and the catch shows its
					// alert.
					if (so.exist.Equals("1"))
					{
						// Stored in a field so that every invitation form below can send the same
						// value as room.ToString().
						room = so.room;
					}
					else
					{

						// Any exist value other than "1" stops the flow here, before any
						// invitation is posted, so no emails are requested for a pool the server
						// did not confirm.
						await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
						// The alert is awaited first, so the loading popup closes only after the
						// user dismisses the message.
						await Navigation.PopPopupAsync(true);
						return;
					}
				}
				else
				{
					// A failed create request stops the flow the same way, so no invitation is
					// posted with a room the server did not give.
					await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
					await Navigation.PopPopupAsync(true);
					return;
				}


				// First pass: slots 1 to 9 whose InvitesSend status is 1. Slots 1 to 4 at status 1
				// post the sendEmailWithNewUser action. From slot 5 onward, status 1 posts
				// sendEmailWithExistUser, the same action the second pass uses.
				if(InvitesSend.statusInvite1 == 1)
				{

					// Invitation forms send room instead of email and coinsPPr. They also carry
					// the invitee's address and name under slot-numbered keys, and a final pair
					// whose key and value both read statusInvite1-1, naming the slot and its
					// status.
					var formContentCrateUser1 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithNewUser", "sendEmailWithNewUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite1", InvitesSend.emailInvite1),
						new KeyValuePair<string, string>("nameInvite1", InvitesSend.nameInvite1),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite1-1", "statusInvite1-1"),
					});

					// Each invitation is awaited in turn, so nine active slots mean nine round
					// trips one after another. An exception here skips every later slot and jumps
					// to the catch, which ignores the count gathered so far.
					var clP1C1 = await clientSendInvites.PostAsync(uri, formContentCrateUser1);

					// A non-success status code is not counted and shows no alert of its own; the
					// flow simply moves on to the next slot.
					if (clP1C1.IsSuccessStatusCode)
					{
						String response1CrateUser = await clP1C1.Content.ReadAsStringAsync();

						// string.Equals compares exactly and ordinally, so only the one-character
						// body 1 counts. A body such as 1 followed by a newline leaves
						// responseSend unchanged. Calling ToString on a string returns that same
						// string.
						if(response1CrateUser.ToString().Equals("1"))
						{
							// Example: if slot 1 is the only active slot and it replies "1",
							// responseSend ends at 1, which later leads to homePoolsGroup.
							responseSend++;
						}
					}
				}


				// Slot 2 at status 1 is checked independently of slot 1, so a failed reply for
				// slot 1 does not prevent this post.
				if (InvitesSend.statusInvite2 == 1)
				{

					// Same action and fields as slot 1, but with the keys emailInvite2 and
					// nameInvite2 and the marker statusInvite2-1. The jornada values and room are
					// the same in every invitation form.
					var formContentCrateUser2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithNewUser", "sendEmailWithNewUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite2", InvitesSend.emailInvite2),
						new KeyValuePair<string, string>("nameInvite2", InvitesSend.nameInvite2),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite2-1", "statusInvite2-1"),
					});

					// Posts to the same uri as the create call, through the shared
					// clientSendInvites.
					var clP1C2 = await clientSendInvites.PostAsync(uri, formContentCrateUser2);

					if (clP1C2.IsSuccessStatusCode)
					{
						String response1CrateUser = await clP1C2.Content.ReadAsStringAsync();

						// Example: if slots 1 and 2 both reply "1", responseSend goes from 0 to 1
						// to 2 across these two checks.
						if (response1CrateUser.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 3 at status 1. The local name formContentCrateUser2 appears again, but each
				// if block has its own scope, so the declarations do not clash.
				if (InvitesSend.statusInvite3 == 1)
				{

					// Carries emailInvite3, nameInvite3 and the marker statusInvite3-1; every
					// other pair matches the forms for slots 1 and 2.
					var formContentCrateUser2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithNewUser", "sendEmailWithNewUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite3", InvitesSend.emailInvite3),
						new KeyValuePair<string, string>("nameInvite3", InvitesSend.nameInvite3),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite3-1", "statusInvite3-1"),
					});

					// clP1C3 holds the slot 3 response. Its body is read only when the status code
					// is a success.
					var clP1C3 = await clientSendInvites.PostAsync(uri, formContentCrateUser2);

					if (clP1C3.IsSuccessStatusCode)
					{
						String response1CrateUser = await clP1C3.Content.ReadAsStringAsync();

						// Only the exact text 1 counts. Any other body, including an empty one,
						// leaves the counter unchanged.
						if (response1CrateUser.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 4 at status 1, the last slot in this method that posts the
				// sendEmailWithNewUser action.
				if (InvitesSend.statusInvite4 == 1)
				{

					// The invitee's name goes under nameInvite4, and the closing marker is
					// statusInvite4-1.
					var formContentCrateUser2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithNewUser", "sendEmailWithNewUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite4", InvitesSend.emailInvite4),
						new KeyValuePair<string, string>("nameInvite4", InvitesSend.nameInvite4),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite4-1", "statusInvite4-1"),
					});

					// Still the same uri and client. The room sent here is whatever the successful
					// create step stored.
					var clP1C4 = await clientSendInvites.PostAsync(uri, formContentCrateUser2);

					if (clP1C4.IsSuccessStatusCode)
					{
						String response1CrateUser = await clP1C4.Content.ReadAsStringAsync();

						// Example: if slots 1 to 4 are all active at status 1 and each replies
						// "1", responseSend reaches 4 here.
						if (response1CrateUser.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 5 at status 1 posts sendEmailWithExistUser. From here to the end of the
				// first pass, only the final marker, such as statusInvite5-1, shows that the slot
				// was at status 1.
				if (InvitesSend.statusInvite5 == 1)
				{

					// Uses the keys emailInvite5 and nameInvite5. As in every invitation form, the
					// seventeen jornada values are sent again in full.
					var formContentFriend1 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite5", InvitesSend.emailInvite5),
						new KeyValuePair<string, string>("nameInvite5", InvitesSend.nameInvite5),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite5-1", "statusInvite5-1"),
					});

					// clP1F1 holds the slot 5 response. A network exception here jumps to the
					// catch, and slots 6 to 9 of both passes are then never tried.
					var clP1F1 = await clientSendInvites.PostAsync(uri, formContentFriend1);

					if (clP1F1.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F1.Content.ReadAsStringAsync();

						// A success status alone is not enough to count; the body must also be
						// exactly 1.
						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 6 at status 1, checked regardless of what happened to earlier slots.
				if (InvitesSend.statusInvite6 == 1)
				{

					// Slot 6 form with the keys emailInvite6 and nameInvite6 and the marker
					// statusInvite6-1.
					var formContentFriend2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite6", InvitesSend.emailInvite6),
						new KeyValuePair<string, string>("nameInvite6", InvitesSend.nameInvite6),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite6-1", "statusInvite6-1"),
					});

					// Same endpoint as before. The action key in the form, not the URI, tells the
					// server this is an invitation.
					var clP1F2 = await clientSendInvites.PostAsync(uri, formContentFriend2);

					if (clP1F2.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F2.Content.ReadAsStringAsync();

						// Example: if slots 1 to 6 are all active at status 1 and all reply "1",
						// responseSend is 6 after this check.
						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 7 at status 1. The local name formContentFriend2 is reused in a new block
				// scope.
				if (InvitesSend.statusInvite7 == 1)
				{

					var formContentFriend2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite7", InvitesSend.emailInvite7),
						new KeyValuePair<string, string>("nameInvite7", InvitesSend.nameInvite7),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite7-1", "statusInvite7-1"),
					});

					// clP1F3 carries the slot 7 reply. Only its status code and body text are
					// inspected.
					var clP1F3 = await clientSendInvites.PostAsync(uri, formContentFriend2);

					if (clP1F3.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F3.Content.ReadAsStringAsync();

						// A slot 7 reply of 1 adds one. For example, with slots 5 and 7 active,
						// responseSend moves from 1 to 2.
						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 8 at status 1. Like every slot, it is skipped entirely if its status is any
				// value other than 1.
				if (InvitesSend.statusInvite8 == 1)
				{

					var formContentFriend2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite8", InvitesSend.emailInvite8),
						new KeyValuePair<string, string>("nameInvite8", InvitesSend.nameInvite8),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite8-1", "statusInvite8-1"),
					});

					// The slot 8 post waits for all earlier posts to finish, since every call
					// before it was awaited.
					var clP1F4 = await clientSendInvites.PostAsync(uri, formContentFriend2);

					if (clP1F4.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F4.Content.ReadAsStringAsync();

						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 9 at status 1, the last check of the first pass.
				if (InvitesSend.statusInvite9 == 1)
				{

					// Slot 9 form with the keys emailInvite9 and nameInvite9 and the marker
					// statusInvite9-1.
					var formContentFriend2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite9", InvitesSend.emailInvite9),
						new KeyValuePair<string, string>("nameInvite9", InvitesSend.nameInvite9),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite9-1", "statusInvite9-1"),
					});

					// clP1F5 holds the slot 9 response; a thrown exception here still skips the
					// whole second pass.
					var clP1F5 = await clientSendInvites.PostAsync(uri, formContentFriend2);

					if (clP1F5.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F5.Content.ReadAsStringAsync();

						// After this check the first pass is over, and responseSend holds 0 to 9
						// from status-1 slots alone.
						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}



				// Second pass: the same nine slots, now those at status 2. Every one of them posts
				// sendEmailWithExistUser with a marker ending in -2. A slot whose status is
				// neither 1 nor 2, for example 0, is skipped by both passes and never contacted.
				if (InvitesSend.statusInvite1 == 2)
				{

					// Slot 1 at status 2 sends the same slot-1 keys as the first pass, under the
					// existing-user action and the marker statusInvite1-2.
					var formContentFriend1 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite1", InvitesSend.emailInvite1),
						new KeyValuePair<string, string>("nameInvite1", InvitesSend.nameInvite1),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite1-2", "statusInvite1-2"),
					});

					// The second pass uses the same client and uri. Only the action, the slot keys
					// and the marker differ between the posts.
					var clP1F6 = await clientSendInvites.PostAsync(uri, formContentFriend1);

					if (clP1F6.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F6.Content.ReadAsStringAsync();

						// Example: slot 1 at status 2 replying "1", after a first pass that
						// counted nothing, makes responseSend 1.
						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 2 at status 2. It is mutually exclusive with the slot 2 check of the first
				// pass, because one status value cannot equal both 1 and 2.
				if (InvitesSend.statusInvite2 == 2)
				{

					// Slot 2 form with the marker statusInvite2-2; the pool name, prize, room and
					// buyPPr match every other invitation form.
					var formContentFriend2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite2", InvitesSend.emailInvite2),
						new KeyValuePair<string, string>("nameInvite2", InvitesSend.nameInvite2),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite2-2", "statusInvite2-2"),
					});

					// clP1F7 holds the slot 2 response; its status code is checked before the body
					// is read.
					var clP1F7 = await clientSendInvites.PostAsync(uri, formContentFriend2);

					if (clP1F7.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F7.Content.ReadAsStringAsync();

						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 3 at status 2.
				if (InvitesSend.statusInvite3 == 2)
				{

					var formContentFriend2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite3", InvitesSend.emailInvite3),
						new KeyValuePair<string, string>("nameInvite3", InvitesSend.nameInvite3),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite3-2", "statusInvite3-2"),
					});

					// Awaited like every other post, so the slot 3 reply is handled before slot 4
					// is looked at.
					var clP1F8 = await clientSendInvites.PostAsync(uri, formContentFriend2);

					if (clP1F8.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F8.Content.ReadAsStringAsync();

						// Example: slots 1 to 3 at status 2 each replying "1" give responseSend 3
						// here, assuming the first pass counted nothing.
						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 4 at status 2. It is sent with the existing-user action, unlike slot 4 at
				// status 1.
				if (InvitesSend.statusInvite4 == 2)
				{

					// Uses the keys emailInvite4 and nameInvite4 and the marker statusInvite4-2.
					var formContentFriend2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite4", InvitesSend.emailInvite4),
						new KeyValuePair<string, string>("nameInvite4", InvitesSend.nameInvite4),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite4-2", "statusInvite4-2"),
					});

					// clP1F9 holds the slot 4 response; a non-success code leaves the counter as
					// it is.
					var clP1F9 = await clientSendInvites.PostAsync(uri, formContentFriend2);

					if (clP1F9.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F9.Content.ReadAsStringAsync();

						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 5 at status 2.
				if (InvitesSend.statusInvite5 == 2)
				{

					// Apart from the marker statusInvite5-2, this form has the same pairs as the
					// slot 5 form of the first pass, since both passes post sendEmailWithExistUser
					// for slot 5.
					var formContentCrateUser1 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite5", InvitesSend.emailInvite5),
						new KeyValuePair<string, string>("nameInvite5", InvitesSend.nameInvite5),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite5-2", "statusInvite5-2"),
					});

					// The slot 5 post for status 2 reuses the shared client, and the reply is
					// checked the same way as every other slot's.
					var clP1F10 = await clientSendInvites.PostAsync(uri, formContentCrateUser1);

					if (clP1F10.IsSuccessStatusCode)
					{
						String response1CrateUser = await clP1F10.Content.ReadAsStringAsync();

						// The reply must be exactly the text 1. Counting happens here and nowhere
						// else, so the server's other replies never raise the count.
						if (response1CrateUser.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}



				// Slot 6 at status 2.
				if (InvitesSend.statusInvite6 == 2)
				{

					// Slot 6 form with the marker statusInvite6-2; the invitee keys are
					// emailInvite6 and nameInvite6.
					var formContentFriend2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite6", InvitesSend.emailInvite6),
						new KeyValuePair<string, string>("nameInvite6", InvitesSend.nameInvite6),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite6-2", "statusInvite6-2"),
					});

					// clP1F11 holds the slot 6 response.
					var clP1F11 = await clientSendInvites.PostAsync(uri, formContentFriend2);

					if (clP1F11.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F11.Content.ReadAsStringAsync();

						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 7 at status 2.
				if (InvitesSend.statusInvite7 == 2)
				{

					// Slot 7 form with the marker statusInvite7-2.
					var formContentFriend2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite7", InvitesSend.emailInvite7),
						new KeyValuePair<string, string>("nameInvite7", InvitesSend.nameInvite7),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite7-2", "statusInvite7-2"),
					});

					// An exception from this post skips slots 8 and 9 and goes to the catch, which
					// shows the error alert even if earlier slots already replied "1".
					var clP1F12 = await clientSendInvites.PostAsync(uri, formContentFriend2);

					if (clP1F12.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F12.Content.ReadAsStringAsync();

						// Example: with only slots 6 and 7 at status 2, both replying "1",
						// responseSend is 2 after this check.
						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}



				// Slot 8 at status 2.
				if (InvitesSend.statusInvite8 == 2)
				{

					// Slot 8 form with the keys emailInvite8 and nameInvite8 and the marker
					// statusInvite8-2.
					var formContentFriend2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite8", InvitesSend.emailInvite8),
						new KeyValuePair<string, string>("nameInvite8", InvitesSend.nameInvite8),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite8-2", "statusInvite8-2"),
					});

					// clP1F13 holds the slot 8 response; only a success code leads to reading its
					// body.
					var clP1F13 = await clientSendInvites.PostAsync(uri, formContentFriend2);

					if (clP1F13.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F13.Content.ReadAsStringAsync();

						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}


				// Slot 9 at status 2, the last invitation check in this method.
				if (InvitesSend.statusInvite9 == 2)
				{

					// Slot 9 form with the marker statusInvite9-2.
					var formContentFriend2 = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sendEmailWithExistUser", "sendEmailWithExistUser"),
						new KeyValuePair<string, string>("id", id.ToString()),
						new KeyValuePair<string, string>("name", name.ToString()),
						new KeyValuePair<string, string>("emailInvite9", InvitesSend.emailInvite9),
						new KeyValuePair<string, string>("nameInvite9", InvitesSend.nameInvite9),
						new KeyValuePair<string, string>("namePools", CreatePPr.namePPr),
						new KeyValuePair<string, string>("prize", CreatePPr.prizePPr),
						new KeyValuePair<string, string>("room", room.ToString()),
						new KeyValuePair<string, string>("buyPPr", CreatePPr.buyPPr.ToString()),
						new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
						new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
						new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
						new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
						new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
						new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
						new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
						new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
						new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
						new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
						new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
						new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
						new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
						new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
						new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
						new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
						new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
						new KeyValuePair<string, string>("statusInvite9-2", "statusInvite9-2"),
					});

					// The last post; once it finishes, the flow moves on to the decision on
					// responseSend.
					var clP1F14 = await clientSendInvites.PostAsync(uri, formContentFriend2);

					if (clP1F14.IsSuccessStatusCode)
					{
						String response1Friend = await clP1F14.Content.ReadAsStringAsync();

						// Last counting check; responseSend is final after it. Example: three
						// status-1 slots and two status-2 slots, all replying "1", give 5.
						if (response1Friend.ToString().Equals("1"))
						{
							responseSend++;
						}
					}
				}

				// Zero means no active slot got a reply of exactly 1. That includes the case where
				// no slot had status 1 or 2 at all, even though the create step was confirmed with
				// exist "1".
				if(responseSend == 0)
				{
					// Shows the same text as the other failure paths, so the user cannot tell
					// whether the create step or the invitations failed.
					await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
					// Closes the loading popup pushed at the start, after the alert is dismissed,
					// and then returns.
					await Navigation.PopPopupAsync(true);
					return;
				}

				// Any count from 1 to 9 calls homePoolsGroup. At most nine increments are
				// possible, so every nonzero count lands in one of these branches, and each branch
				// makes the same call.
				if(responseSend == 1)
				{
					// homePoolsGroup is not awaited here, so the method continues as soon as the
					// call returns.
					homePoolsGroup();
				}
				else if(responseSend == 2)
				{
					// Reached when exactly two slots replied "1", for example slot 1 at status 1
					// and slot 6 at status 2.
					homePoolsGroup();
				}
				else if (responseSend == 3)
				{
					// Reached for three counted replies, for example slots 2, 3 and 4 at status 1.
					homePoolsGroup();
				}
				else if (responseSend == 4)
				{
					// Four counted replies, for example slots 1 and 2 at status 1 and slots 8 and
					// 9 at status 2.
					homePoolsGroup();
				}
				else if (responseSend == 5)
				{
					// Five counted replies.
					homePoolsGroup();
				}
				else if (responseSend == 6)
				{
					// Six counted replies, which needs at least six of the nine slots active at
					// status 1 or 2.
					homePoolsGroup();
				}
				else if (responseSend == 7)
				{
					// Seven counted replies.
					homePoolsGroup();
				}
				else if (responseSend == 8)
				{
					// Eight counted replies, so every slot but one was active and answered "1".
					homePoolsGroup();
				}
				else if (responseSend == 9)
				{
					// Nine is the highest possible count: all nine slots active at one of the two
					// statuses, and each replying "1".
					homePoolsGroup();
				}






				uri = null;
			
			}
			catch
			{
				// Reached for any exception in the try, such as a network failure, an invalid URI,
				// a JSON error or a null reference. The count of invitations already sent is
				// discarded, and the same generic message is shown.
				await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Aceptar");
				// Closes the loading popup after the alert is dismissed, matching the push at the
				// start of the try.
				await Navigation.PopPopupAsync(true);
				return;
			}

		
		
		}






	}
}
