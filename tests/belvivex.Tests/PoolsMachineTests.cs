// Pools against the machine (issue 7): buy pools with coins, pick and save, reopen, delete, a finished round's result.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xunit;

namespace belvivex.Tests
{
    /// <summary>
    /// Each test builds its own AppHarness, which the using statement disposes. It drives the app
    /// through text commands and checks both the printed screen and the server's Store, so a
    /// passing step means the UI and the stored data agree.
    /// </summary>
    public class PoolsMachineTests
    {
        // The seed's "Maquina" account has 500 coins.
        static void LogIn(AppHarness app)
        {
            app.LogIn("maquina@quiniela.test", "maquina");
            // Every test calls this right after creating the harness, before any other tap.
            app.Run("tap slVaxal");
        }

        /// <summary>Continues in the stake popup after `plus` taps of "+" and waits for the new pool's page.</summary>
        static void Buy(AppHarness app, int plus, string poolName)
        {
            // The "+" taps are sent only after the popup's confirm button is present.
            app.WaitFor("btnYes");
            for (int i = 0; i < plus; i++) app.Run("tap btnPlus");
            app.Run("tap btnYes");
            // Returning only once the pool's name and the fourth match row's team are shown lets
            // callers tap picks or go back straight away.
            app.WaitFor("lbNamePools: Label \"" + poolName + "\"");
            app.WaitFor("lbL4: AutoLabel \"Rusia\"");
        }

        /// <summary>
        /// The account is looked up again on every call, so coin checks read the Store's current
        /// balance rather than a copy taken at login.
        /// </summary>
        static Server.Account Me(AppHarness app) => app.Store.AccountByEmail("maquina@quiniela.test");

        /// <summary>
        /// This keeps only this account's pools for round 17, sorted by Numero, so index 0 is
        /// always the first pool bought; the second test's Pools(app)[0] depends on that order.
        /// </summary>
        static Server.Endpoints.MachinePool[] Pools(AppHarness app) =>
            app.Store.MachinePools.Where(p => p.UserId == Me(app).Id && p.RoundId == 17).OrderBy(p => p.Numero).ToArray();

        [Fact]
        public void Two_pools_are_bought_with_their_stakes_and_a_stake_over_the_balance_is_refused()
        {
            using var app = new AppHarness();
            LogIn(app);
            app.Run("tap btnCreatePoolVsMachine");
            Buy(app, 0, "Quiniela 1");
            app.Run("back");
            app.WaitFor("[0] Quiniela 1 | 100Kini | Ver");
            Assert.Contains("[0] Quiniela 1 | 100Kini | Ver", app.Show());
            app.Run("tap +");
            Buy(app, 5, "Quiniela 2");
            Assert.Equal(new[] { (0, 100), (1, 150) }, Pools(app).Select(p => (p.Numero, p.Stake)));
            Assert.Equal(250, Me(app).Coins);

            app.Run("back");
            app.WaitFor("[1] Quiniela 2 | 150Kini | Ver");
            app.Run("tap +");
            app.WaitFor("btnYes");
            // Twenty taps raise the stake to 100 + 20 × 10 = 300, which the lbCoins check below
            // confirms, and 300 is over the 250 left.
            for (int i = 0; i < 20; i++) app.Run("tap btnPlus");
            // The reply is set before the tap that raises the alert.
            app.Run("answer No");
            app.Run("tap btnYes");
            app.WaitPrinted("No tienes Kinis");
            Assert.Contains("lbCoins: Entry \"300\"", app.WaitForPage("TransparentPVM"));
            // After the refusal there are still two pools and 250 coins, so nothing was charged.
            Assert.Equal(2, Pools(app).Length);
            Assert.Equal(250, Me(app).Coins);

            // The server can't be reached: the purchase says so and the stake popup stays, the app goes on.
            app.Server.StopAsync().Wait();
            app.Run("tap btnYes");
            app.WaitPrinted("Tenemos un problema");
            app.WaitForPage("TransparentPVM");
            Assert.DoesNotContain("crash:", app.Transcript);
        }

        [Fact]
        public void Picks_are_saved_once_all_are_made_come_back_on_reopening_and_the_other_pool_is_deleted()
        {
            using var app = new AppHarness();
            LogIn(app);
            app.Run("tap btnCreatePoolVsMachine");
            Buy(app, 0, "Quiniela 1");
            // Three of the four matches get a pick and match 2 is left out. "answer Ok" is the
            // reply to the alert that the save raises.
            app.Run("tap localP1");
            app.Run("tap visitanteP3");
            app.Run("tap empateP4");
            app.Run("answer Ok");
            Assert.Contains("Por favor selecciona el partido 2", app.Run("tap btnSave"));
            // The refused save wrote nothing to the Store.
            Assert.Empty(Pools(app)[0].Picks);

            app.Run("tap empateP2");
            app.Run("tap visitanteP4");
            // While the harness is offline the save fails. The test then checks that no success
            // text appeared and that the picks page is still open before it retries online.
            app.Offline(true);
            app.Run("tap btnSave");
            app.WaitPrinted("message: ¡Lo Sentimos!, tenemos un problema");
            Assert.DoesNotContain("Ha guardado correctamente", app.Transcript);
            app.WaitForPage("PoolsMachine");
            app.Offline(false);
            app.Run("tap btnSave");
            app.WaitPrinted("Ha guardado correctamente");
            // Sorting by Key puts the picks in match order: P1 local, P2 empate, P3 visitante, P4
            // visitante.
            Assert.Equal(new[] { "local", "empate", "visitante", "visitante" },
                Pools(app)[0].Picks.OrderBy(p => p.Key).Select(p => p.Value));

            app.WaitFor("[0] Quiniela 1 | 100Kini | Ver");
            app.Run("tap +");
            Buy(app, 0, "Quiniela 2");
            app.Run("back");
            app.WaitFor("[1] Quiniela 2");
            // Row 0 reopens the first pool, and the Checked images show that the saved picks were
            // loaded back.
            app.Run("item lvListPoolsMachine 0");
            var screen = app.WaitFor("empateP2: Image src=Checked.png");
            Assert.Contains("visitanteP4: Image src=Checked.png", screen);
            Assert.Contains("localP1: Image src=Checked.png", screen);

            app.Run("back");
            app.WaitFor("[1] Quiniela 2");
            app.Run("item lvListPoolsMachine 1");
            app.WaitFor("lbNamePools: Label \"Quiniela 2\"");
            // "Si" is set as the reply to the confirmation that btnRemove raises, so only Numero 0
            // should remain.
            app.Run("answer Si");
            app.Run("tap btnRemove");
            app.WaitPrinted("Se ha eliminado correctamente");
            Assert.Equal(new[] { 0 }, Pools(app).Select(p => p.Numero));
        }

        [Fact]
        public void A_finished_round_shows_hits_misses_and_coins_of_the_saved_picks_from_the_past_rounds()
        {
            using var app = new AppHarness();
            LogIn(app);
            app.Run("tap btnCreatePoolVsMachine");
            Buy(app, 0, "Quiniela 1");
            // Round 17 ends Uruguay 0-2, Brasil 1-2, Suecia 0-2, Rusia 2-2: one hit of four.
            foreach (var tap in new[] { "localP1", "empateP2", "visitanteP3", "visitanteP4" }) app.Run("tap " + tap);
            app.Run("tap btnSave");
            app.WaitPrinted("Ha guardado correctamente");

            // The results come out; the app re-reads the round dates when the main page shows again.
            app.Store.Start = app.Store.Start.AddMinutes(-1700);
            string resultsOut = Server.Store.AppDate(app.Store.RoundById(17).ResultAt);
            app.Run("tap slSubBelbenixResults");
            app.WaitForPage("PoolsMachineSJ");
            app.Run("back");
            var clock = Stopwatch.StartNew();
            while (Settings.fechaCuartosR != resultsOut && clock.ElapsedMilliseconds < 10000) Thread.Sleep(100);

            app.Run("tap slSubBelbenixResults");
            app.WaitForPage("PoolsMachineSJ");
            app.Run("tap btnJ17");
            app.WaitFor("[0] Quiniela 1 | 100Kini | Ver");
            Assert.Contains("detail: HomePoolsMachineSJ", app.Show());
            app.Run("tap lvListPoolsMachine 0");
            var screen = app.WaitFor("Aciertos: 1");
            Assert.Contains("Fallos: 3", screen);
            Assert.Contains("Coins: 50", screen);
            // Colours run in match order, so only the third match, the one hit, is green.
            app.AssertDetailsToggle(Color.Red, Color.Red, Color.Green, Color.Red);
        }
    }
}
