/*
 * Handles the knockout-round actions of the prediction pool page: round of 16, quarter-finals,
 * semi-finals, third place and final. Each *_1, *_1_update and *_1_loadResult handler first reads
 * a shared static stage cache on StaticList. If that cache already holds matches, it shows a
 * notice and stops. Otherwise it asks StaticList, once per favourite team in App.USER, for that
 * team's matches in the round, and opens results when any are found. The *_0 handlers only await
 * GoToLoading. All notices go through App.toast with the page's duration value.
 */
using System;
using System.Threading.Tasks;
using FFImageLoading.Forms;
using belvivex.Models;
using belvivex.Resources;
using belvivex.ViewModels;
using Plugin.Share;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;

namespace belvivex.Views
{
	public partial class PoolsGroup : ContentPage {

		/// <summary>
		/// Only forwards the layout pass to the base page; no size-dependent layout is done here.
		/// </summary>
		protected override void OnSizeAllocated(double width, double height) {
			base.OnSizeAllocated(width, height);

		}

		/// <summary>
		/// Round 16 handler for the second-leg stage: it checks stage_1B and queries round 2 with
		/// phase 3; every later round keeps the pattern of phase being round plus one.
		/// </summary>
		public async void Octavos_1_loadResult() {
			int round = 2;
			int fase = 3;

			// The null checks run left to right and stop early, so a missing stage or a missing
			// match list falls through to the per-team lookup instead of throwing. An empty list
			// falls through the same way.
			if(StaticList.stage_1B != null && StaticList.stage_1B.matches != null && StaticList.stage_1B.matches.Count > 0) {
				// Shows the msg_loading_1 notice, then waits five seconds before returning; no
				// lookup or navigation happens on this path.
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			// Each favourite-team value is turned into text with ToString before it is sent as the
			// team argument.
			foreach(float item in App.USER.availability.favorite_team) {
				// A new StaticList for each team keeps one team's matches from being counted for
				// the next team.
				StaticList list = new StaticList();
				// Round and phase are sent as strings, so for the round of 16 the call receives
				// "2" and "3".
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				// The loop does not break on a hit, so every favourite team with a match in this
				// round shows its own notice and calls GoToResults.
				if(list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}

		/// <summary>
		/// Quarter-final entry that goes straight to the loading screen, without any stage or team
		/// check.
		/// </summary>
		private async void Cuartos_0() {
			await GoToLoading();
		}

		/// <summary>
		/// Quarter-final handler: it uses round 3 and phase 4 and checks the cached stage_2A.
		/// </summary>
		private async void Cuartos_1() {
			int round = 3;
			int fase = 4;

			if (StaticList.stage_2A != null && StaticList.stage_2A.matches != null && StaticList.stage_2A.matches.Count > 0) {
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			foreach (float item in App.USER.availability.favorite_team) {
				StaticList list = new StaticList();
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				if (list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}

		/// <summary>
		/// Runs the same stage_2A check and round 3, phase 4 lookup as Cuartos_1.
		/// </summary>
		private async void Cuartos_1_update() {
			int round = 3;
			int fase = 4;

			if (StaticList.stage_2A != null && StaticList.stage_2A.matches != null && StaticList.stage_2A.matches.Count > 0) {
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			foreach (float item in App.USER.availability.favorite_team) {
				StaticList list = new StaticList();
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				if (list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}

		/// <summary>
		/// Same flow as Cuartos_1, but the early exit depends on stage_2B instead of stage_2A.
		/// </summary>
		public async void Cuartos_1_loadResult() {
			int round = 3;
			int fase = 4;

			if (StaticList.stage_2B != null && StaticList.stage_2B.matches != null && StaticList.stage_2B.matches.Count > 0) {
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			foreach (float item in App.USER.availability.favorite_team) {
				StaticList list = new StaticList();
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				if (list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}

		/// <summary>
		/// Semi-final entry that only awaits GoToLoading.
		/// </summary>
		private async void Semifinales_0() {
			await GoToLoading();
		}

		/// <summary>
		/// Semi-final handler: it uses round 4 and phase 5 and checks stage_3A.
		/// </summary>
		private async void Semifinales_1() {
			int round = 4;
			int fase = 5;

			if (StaticList.stage_3A != null && StaticList.stage_3A.matches != null && StaticList.stage_3A.matches.Count > 0) {
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			foreach (float item in App.USER.availability.favorite_team) {
				StaticList list = new StaticList();
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				if (list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}

		/// <summary>
		/// Runs the same stage_3A check and round 4, phase 5 lookup as Semifinales_1.
		/// </summary>
		private async void Semifinales_1_update() {
			int round = 4;
			int fase = 5;

			if (StaticList.stage_3A != null && StaticList.stage_3A.matches != null && StaticList.stage_3A.matches.Count > 0) {
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			foreach (float item in App.USER.availability.favorite_team) {
				StaticList list = new StaticList();
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				if (list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}

		/// <summary>
		/// Semi-final variant that exits early on stage_3B, with the same round 4, phase 5 lookup.
		/// </summary>
		public async void Semifinales_1_loadResult() {
			int round = 4;
			int fase = 5;

			if (StaticList.stage_3B != null && StaticList.stage_3B.matches != null && StaticList.stage_3B.matches.Count > 0) {
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			foreach (float item in App.USER.availability.favorite_team) {
				StaticList list = new StaticList();
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				if (list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}

		/// <summary>
		/// Third-place entry that only awaits GoToLoading.
		/// </summary>
		private async void Puesto_0() {
			await GoToLoading();
		}

		/// <summary>
		/// Third-place handler: it uses round 5 and phase 6 and checks stage_4A.
		/// </summary>
		private async void Puesto_1() {
			int round = 5;
			int fase = 6;

			if (StaticList.stage_4A != null && StaticList.stage_4A.matches != null && StaticList.stage_4A.matches.Count > 0) {
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			foreach (float item in App.USER.availability.favorite_team) {
				StaticList list = new StaticList();
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				if (list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}

		/// <summary>
		/// Runs the same stage_4A check and round 5, phase 6 lookup as Puesto_1.
		/// </summary>
		private async void Puesto_1_update() {
			int round = 5;
			int fase = 6;

			if (StaticList.stage_4A != null && StaticList.stage_4A.matches != null && StaticList.stage_4A.matches.Count > 0) {
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			foreach (float item in App.USER.availability.favorite_team) {
				StaticList list = new StaticList();
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				if (list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}

		/// <summary>
		/// Third-place variant that exits early on stage_4B.
		/// </summary>
		public async void Puesto_1_loadResult() {
			int round = 5;
			int fase = 6;

			if (StaticList.stage_4B != null && StaticList.stage_4B.matches != null && StaticList.stage_4B.matches.Count > 0) {
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			foreach (float item in App.USER.availability.favorite_team) {
				StaticList list = new StaticList();
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				if (list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}

		/// <summary>
		/// Final entry that only awaits GoToLoading.
		/// </summary>
		private async void Final_0() {
			await GoToLoading();
		}

		/// <summary>
		/// Final handler: it uses round 6 and phase 7 and checks stage_5A.
		/// </summary>
		private async void Final_1() {
			int round = 6;
			int fase = 7;

			if (StaticList.stage_5A != null && StaticList.stage_5A.matches != null && StaticList.stage_5A.matches.Count > 0) {
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			foreach (float item in App.USER.availability.favorite_team) {
				StaticList list = new StaticList();
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				if (list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}

		/// <summary>
		/// Runs the same stage_5A check and round 6, phase 7 lookup as Final_1.
		/// </summary>
		private async void Final_1_update() {
			int round = 6;
			int fase = 7;

			if (StaticList.stage_5A != null && StaticList.stage_5A.matches != null && StaticList.stage_5A.matches.Count > 0) {
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			foreach (float item in App.USER.availability.favorite_team) {
				StaticList list = new StaticList();
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				if (list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}

		/// <summary>
		/// Final variant that exits early on stage_5B, with the round 6, phase 7 lookup.
		/// </summary>
		public async void Final_1_loadResult() {
			int round = 6;
			int fase = 7;

			if (StaticList.stage_5B != null && StaticList.stage_5B.matches != null && StaticList.stage_5B.matches.Count > 0) {
				await App.toast.Show(AppResources.msg_loading_1, ToastNotificationType.Info, AppResources.msg_notif, duration);
				await Task.Delay(5000);

				return;
			}

			// If the user has no favourite teams, the loop does not run, and the method ends
			// without a notice or navigation.
			foreach (float item in App.USER.availability.favorite_team) {
				StaticList list = new StaticList();
				await list.getPhaseWithTeam(item.ToString(), round.ToString(), fase.ToString());

				// GoToResults is called without await, so the loop goes on to the next team's
				// lookup right away.
				if (list.matches.Count > 0) {
					await App.toast.Show(AppResources.msg_loading, ToastNotificationType.Info, AppResources.msg_notif, duration);
					GoToResults();
				}
			}
		}
	}
}
