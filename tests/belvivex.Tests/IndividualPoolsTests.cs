// Individual pools (issue 5): first picks, a pool of the round, a finished round's result, score and ranking.
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xunit;

namespace belvivex.Tests
{
    public class IndividualPoolsTests
    {
        /// <summary>
        /// Besides logging in, this helper taps slBelbenixFree, so every test here starts in the
        /// individual section.
        /// </summary>
        static void LogIn(AppHarness app, string email, string password)
        {
            app.LogIn(email, password);
            app.Run("tap slBelbenixFree");
        }

        /// <summary>First picks of the open round (Cuartos, four matches) through "Crear quiniela".</summary>
        static void FirstPicks(AppHarness app, params string[] picks)
        {
            app.Run("tap btnCreatePool");
            // Waiting for Rusia, the fourth home team, makes sure all four match rows are loaded
            // before any tap.
            app.WaitFor("lbL4: Label \"Rusia\"");
            // Each pick becomes a control name with "P" and its match number, so picks[0] =
            // "visitante" taps visitanteP1.
            for (int k = 0; k < picks.Length; k++) app.Run("tap " + picks[k] + "P" + (k + 1));
            app.Run("tap btnSave");
            app.WaitFor("detail: HomePages");
        }

        /// <summary>Makes the seeded results of round 17 come out: the server's clock start moves back, and the
        /// app re-reads the round dates when the main page shows again after a modal page.</summary>
        static void FinishRound17(AppHarness app)
        {
            app.Store.Start = app.Store.Start.AddMinutes(-1700);
            app.Run("tap slSubBelbenixFreeMyResults");
            app.WaitForPage("SelectionDayIndividual");
            app.Run("tap btnGoBack");
            // The two pauses let the main page finish re-reading the round dates before the caller
            // opens a result page.
            Thread.Sleep(500);
            app.Run("wait 300");
        }

        [Fact]
        public void First_picks_say_which_match_is_missing_then_save_and_the_pool_shows_up()
        {
            using var app = new AppHarness();
            LogIn(app, "demo@quiniela.test", "demo");
            app.Run("tap btnCreatePool");
            app.WaitFor("lbL4: Label \"Rusia\"");
            app.Run("tap visitanteP1");
            app.Run("tap localP2");
            app.Run("tap empateP4");
            // Match 3 has no pick, so the save is refused with a message naming match 3 and
            // nothing reaches the store.
            Assert.Contains("Selecciona el partido 3", app.Run("tap btnSave"));
            Assert.Empty(app.Store.IndividualPools);

            app.Run("tap visitanteP3");
            app.Offline(true);
            app.Run("tap btnSave");
            app.WaitPrinted("message: ¡Lo Sentimos!, tenemos un problema");
            Assert.Empty(app.Store.IndividualPools);
            app.Offline(false);
            // After the offline failure, the same picks save once the app is back online.
            Assert.Contains("Ha guardado correctamente", app.Run("tap btnSave"));
            var pool = Assert.Single(app.Store.IndividualPools);
            // Sorted by key, the picks for matches 1 to 4 read visitante, local, visitante,
            // empate, since match 3 was tapped last.
            Assert.Equal((1, 17, "0"), (pool.UserId, pool.RoundId, pool.Numero));
            Assert.Equal(new[] { "visitante", "local", "visitante", "empate" }, pool.Picks.OrderBy(p => p.Key).Select(p => p.Value));

            app.Run("tap slSubBelbenixFreeMyPools");
            // The new pool appears in My pools as "Quiniela 1" under Jornada 17.
            Assert.Contains("btnPools1: ButtonNormal \"Quiniela 1\"", app.WaitFor("Jornada 17"));
        }

        [Fact]
        public void A_pool_of_the_round_opens_with_its_picks_saves_two_changes_and_is_deleted()
        {
            using var app = new AppHarness();
            LogIn(app, "demo@quiniela.test", "demo");
            FirstPicks(app, "local", "local", "local", "local");

            app.Run("tap slSubBelbenixFreeMyPools");
            app.WaitFor("btnPools1");
            app.Run("tap btnPools1");
            app.WaitFor("localP4: Image src=Checked.png");
            // Only matches 1 and 3 change, so the stored picks become visitante, local, empate,
            // local.
            app.Run("tap visitanteP1");
            app.Run("tap empateP3");
            Assert.Contains("Ha guardado correctamente", app.Run("tap Guardar"));
            Assert.Equal(new[] { "visitante", "local", "empate", "local" },
                         app.Store.IndividualPools.Single().Picks.OrderBy(p => p.Key).Select(p => p.Value));

            app.Run("tap btnPools1");
            var screen = app.WaitFor("localP4: Image src=Checked.png");
            Assert.Contains("visitanteP1: Image src=Checked.png", screen);
            Assert.Contains("empateP3: Image src=Checked.png", screen);
            Assert.Contains("localP1: Image src=Unchecked.png", screen);

            // "Si" is queued for the delete confirmation that the next tap raises.
            app.Run("answer Si");
            Assert.Contains("Se ha eliminado correctamente", app.Run("tap Eliminar quiniela"));
            Assert.Empty(app.Store.IndividualPools);
        }

        [Fact]
        public void With_the_server_gone_saving_or_deleting_a_pool_says_so_and_the_pool_stays_open()
        {
            using var app = new AppHarness();
            LogIn(app, "demo@quiniela.test", "demo");
            FirstPicks(app, "local", "local", "local", "local");
            app.Run("tap slSubBelbenixFreeMyPools");
            app.WaitFor("btnPools1");
            app.Run("tap btnPools1");
            app.WaitFor("localP4: Image src=Checked.png");
            // Stopping the server makes both requests fail. Save and delete print different
            // messages, nothing crashes, and PoolsIndividual stays open.
            app.Server.StopAsync().Wait();
            app.Run("tap visitanteP1");
            app.Run("tap Guardar");
            app.WaitPrinted("message: ¡Lo Sentimos!, tenemos un problema");
            app.Run("answer Si");
            app.Run("tap Eliminar quiniela");
            app.WaitPrinted("message: Error, intente más tarde");
            Assert.DoesNotContain("crash:", app.Transcript);
            app.WaitForPage("PoolsIndividual");
        }

        [Fact]
        public void A_finished_round_shows_hits_misses_and_each_match_green_or_red_from_the_saved_picks()
        {
            using var app = new AppHarness();
            LogIn(app, "demo@quiniela.test", "demo");
            // Seeded: Uruguay 0-2 Francia, Brasil 1-2 Bélgica, Suecia 0-2 Inglaterra, Rusia 2-2 Croacia.
            FirstPicks(app, "visitante", "local", "visitante", "empate");
            // Against the results visitante, visitante, visitante, empate, the picks hit matches
            // 1, 3 and 4 and miss match 2. That gives 3 hits and 1 miss, with circles Green, Red,
            // Green, Green.
            FinishRound17(app);

            app.Run("tap slSubBelbenixFreeMyResults");
            app.Run("tap btnJ17");
            var screen = app.WaitFor("lbAciertosResult: Label \"3\"");
            Assert.Contains("lbNoAciertosResult: Label \"1\"", screen);
            app.Run("tap btnDetail");
            Assert.Contains("lbL2: AutoLabel \"Brasil\"", app.Show());
            Assert.Equal(new[] { Color.Green, Color.Red, Color.Green, Color.Green }, Enumerable.Range(1, 4).Select(app.Circle));
        }

        [Fact]
        public void My_score_and_the_ranking_of_two_players_come_from_their_picks()
        {
            using var app = new AppHarness();
            LogIn(app, "demo@quiniela.test", "demo");
            FirstPicks(app, "visitante", "local", "visitante", "empate");
            app.Run("answer Si");
            app.Run("tap btnLogout");
            LogIn(app, "carla@quiniela.test", "carla");
            // Carla also picks visitante for match 2, so all four of her picks hit: 4 points, 0
            // fails and rank 1, with Demo second on 3 points.
            FirstPicks(app, "visitante", "visitante", "visitante", "empate");
            // Only the server clock moves here, without the modal round trip that FinishRound17
            // makes, and the score page still counts round 17 as finished.
            app.Store.Start = app.Store.Start.AddMinutes(-1700);

            app.Run("tap slSubBelbenixFreeMyScore");
            var screen = app.WaitFor("lbPoints: Label \"4\"");
            Assert.Contains("lbSuccess: Label \"4\"", screen);
            Assert.Contains("lbFail: Label \"0\"", screen);
            Assert.Contains("lbRank: Label \"1\"", screen);
            app.Run("tap Rank");
            screen = app.WaitFor("lvRank: ListView, 2 items");
            Assert.Contains("[0] 1 | Carla | 4 pts", screen);
            Assert.Contains("[1] 2 | Demo | 3 pts", screen);
        }
    }
}
