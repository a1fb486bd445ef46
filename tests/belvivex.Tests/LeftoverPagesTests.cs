// Pages nothing opens (ListsPoolsIndividual, Rank, TransparentGroup): the tests open them through their constructors.
using System.Threading;
using Xamarin.Forms;
using Xunit;

namespace belvivex.Tests
{
    public class LeftoverPagesTests
    {
        static void LogIn(AppHarness app, string email, string password)
        {
            app.LogIn(email, password);
        }

        /// <summary>
        /// Open pushes the page modally on the main thread and blocks until the push completes, so
        /// the next WaitFor sees the new page.
        /// </summary>
        static void Open(Page page) =>
            Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.Navigation.PushModalAsync(page)).Wait();

        [Fact]
        public void The_round_list_shows_the_saved_pool_and_opens_its_result_and_Rank_lists_the_player()
        {
            using var app = new AppHarness();
            LogIn(app, "demo@quiniela.test", "demo");
            app.Run("tap slBelbenixFree");
            app.Run("tap btnCreatePool");
            app.WaitFor("lbL4: Label \"Rusia\"");
            // These are the same picks as in the individual tests, giving 3 hits and 1 miss once
            // round 17 finishes.
            foreach (var pick in new[] { "visitanteP1", "localP2", "visitanteP3", "empateP4" }) app.Run("tap " + pick);
            app.Run("tap btnSave");
            app.WaitFor("detail: HomePages");
            // Round 17 finishes: the app re-reads the round dates when the main page shows again after a modal page.
            app.Store.Start = app.Store.Start.AddMinutes(-1700);
            app.Run("tap slSubBelbenixFreeMyResults");
            app.WaitForPage("SelectionDayIndividual");
            app.Run("tap btnGoBack");
            // The sleep and the wait give the main page time to re-read the round dates before the
            // list page opens.
            Thread.Sleep(500);

            app.Run("wait 300");
            // The round id is passed as the string "17"; with only one pool saved, the Quiniela 2
            // button is hidden.
            Open(new belvivex.Views.ListsPoolsIndividual("17"));
            var screen = app.WaitFor("btnPools1: ButtonNormal \"Quiniela 1\"\n");
            Assert.Contains("lbJornada: Label \"Jornada 17\"", screen);
            Assert.Contains("btnPools2: ButtonNormal \"Quiniela 2\" (hidden)", screen);
            app.Run("tap btnPools1");
            screen = app.WaitFor("lbAciertosResult: Label \"3\"");
            Assert.Contains("lbNoAciertosResult: Label \"1\"", screen);

            Open(new belvivex.Views.Rank());
            // Rank lists a single item because only Demo has a pool.
            screen = app.WaitFor("lvRank: ListView, 1 item\n");
            Assert.Contains("[0] 1 | Demo | 3 pts", screen);
            // Going back from Rank returns to PoolsIndividualResult, the page beneath it.
            app.Run("tap btnGoBack");
            app.WaitForPage("PoolsIndividualResult");
        }

        [Fact]
        public void The_group_board_lists_the_members_opens_ones_picks_and_a_member_leaves()
        {
            using var app = new AppHarness();
            var beto = app.Store.AccountByEmail("beto@quiniela.test");
            Server.PoolGroup g;
            lock (app.Store.Sync)
            {
                // Carla creates the group and Beto is added straight to Members, with no
                // invitation step.
                g = app.Store.AddGroup(app.Store.AccountByEmail("carla@quiniela.test"), "Amigos", 1, 100, new[] { 14, 15 });
                g.Members.Add(beto.Id);
            }
            LogIn(app, "beto@quiniela.test", "beto");
            // TransparentGroup is built from the group's room number.
            Open(new belvivex.Views.TransparentGroup(g.Room));
            var screen = app.WaitFor("btnRemovePools: ButtonNormal \"Salir de grupo\"");
            Assert.Contains("lbNamePools: Label \"Amigos\"", screen);
            Assert.Contains("lbStatus2Group: Label \"✓\"", screen);
            // The third row's button is hidden because the group has only two members, Carla and
            // Beto.
            Assert.Contains("btn3Group: ButtonNormal \">\" (hidden)", screen);
            // Row 2's button opens PoolsGroupSeeScores, and back returns to the board.
            app.Run("tap btn2Group");
            app.WaitForPage("PoolsGroupSeeScores");
            app.Run("back");
            app.WaitForPage("TransparentGroup");

            app.Run("tap btnRemovePools");
            app.WaitFor("detail: HomePoolsGroup");
            // Leaving takes Beto out of the server's Members list and returns to HomePoolsGroup.
            Assert.DoesNotContain(beto.Id, g.Members);
        }
    }
}
