// Public pools (issue 11): create and invite, buy in from the public list, picks and results per round, leave.
using System.Linq;
using Server;
using Xunit;

namespace belvivex.Tests
{
    /// <summary>
    /// All writes to app.Store and reads of members or balances are made under Store.Sync.
    /// </summary>
    public class PublicPoolsTests
    {
        /// <summary>The app and server, with rounds 1 and 2 open for picks (the seed's are long finished). The
        /// administrative round 0 moves too: the main page reloads the round dates when its date changes.</summary>
        static AppHarness Start(string culture = "es-MX")
        {
            var app = new AppHarness(culture: culture);
            lock (app.Store.Sync)
            {
                foreach (var r in app.Store.Rounds.Where(r => r.Id == 1 || r.Id == 2))
                {
                    // The offsets behave as minutes from Store.Start: a later AddMinutes(−200)
                    // makes the results at 120 lie 80 minutes in the past. So −60, 60 and 120 mean
                    // the round opened an hour ago, closes in an hour and has results in two.
                    r.StartOffset = -60; r.CloseOffset = 60; r.ResultOffset = 120;
                }
                app.Store.RoundById(0).StartOffset = -1;
            }
            return app;
        }

        static void LogIn(AppHarness app, string email, string password)
        {
            // This only forwards to the harness; unlike the machine tests, no further tap follows
            // the login.
            app.LogIn(email, password);
        }

        static string OpenMyPools(AppHarness app)
        {
            app.Run("tap slBelbenixPublic");
            app.WaitFor("detail: ListOfPublic");
            app.Run("tap Mis Quinielas");
            // The HomePoolsPublic screen text is returned so callers can check it, as the
            // invite-count check does.
            return app.WaitFor("detail: HomePoolsPublic");
        }

        /// <summary>A pool of Eva's (stake 100, rounds 1 and 2) with the given members besides her.</summary>
        static PublicPool SeedPool(AppHarness app, params string[] members)
        {
            lock (app.Store.Sync)
            {
                // The pool is built with stake 100 and rounds 1 and 2, and the creator is added as
                // the first member. The leave test relies on the creator alone remaining.
                var p = new PublicPool { Room = 1, CreatorId = app.Store.AccountByEmail("eva@quiniela.test").Id, Name = "Copa Eva", Prize = 1, Stake = 100, Rounds = { 1, 2 } };
                p.Members.Add(p.CreatorId);
                foreach (var m in members) p.Members.Add(app.Store.AccountByEmail(m).Id);
                app.Store.PublicPools.Add(p);
                return p;
            }
        }

        static void OpenRound(AppHarness app, int row)
        {
            OpenMyPools(app);
            app.Run("item lvListPoolsPublic 0");
            app.WaitFor("detail: HomePoolsPublicInfo");
            app.Run("tap btnMyPools");
            // Waiting for the second round's row ensures both rows exist before one is chosen. Row
            // 0 opens round 1 and row 1 opens round 2, as the added match and the pick checks
            // show.
            app.WaitFor("Jornada 2 | Ver");
            app.Run("item lvListPublicJornadas " + row);
            app.WaitForPage("PoolsPublic");
        }

        [Fact]
        public void Create_a_public_pool_invite_a_friend_who_accepts()
        {
            using var app = Start();
            LogIn(app, "eva@quiniela.test", "eva");
            OpenMyPools(app);
            app.Run("answer Si");
            app.Run("tap addPoolsPublic");
            app.WaitForPage("CreatePoolsPublic");
            app.Run("type eName Copa Eva");
            app.Run("type lbCoins 105");
            // The disabled-button message shows the stake can't go lower from this point. The pool
            // is later listed with a stake of 100.
            Assert.Contains("btnMinus is disabled", app.Run("tap btnMinus"));
            app.Run("tap imgW2");
            app.Run("tap btnNext");
            app.WaitForPage("CreatePoolsPublicSJ");
            app.Run("tap btnJ1");
            app.Run("tap btnJ2");
            app.Run("tap btnNext");
            app.WaitFor("[0] Beto | unchecked");
            app.Run("toggle lvListsFriends 0");
            Assert.Contains("message: Correcto, ya los envio sus invitados", app.Run("tap btnSend"));
            // Total Coins equals one stake because the creator is so far the only member.
            app.WaitFor("[0] Copa Eva | Coins: | 100 | Total Coins: | 100");

            PublicPool pool;
            lock (app.Store.Sync)
            {
                pool = Assert.Single(app.Store.PublicPools);
                Assert.Equal(new[] { 1, 2 }, pool.Rounds.OrderBy(n => n));
                Assert.Equal(700, app.Store.AccountByEmail("eva@quiniela.test").Coins);
                // Exactly one invite is stored, and it is addressed to the friend toggled at row
                // 0.
                Assert.Equal("beto@quiniela.test", app.Store.AccountById(Assert.Single(app.Store.PublicInvites).UserId).Email);
            }

            app.Run("answer Si");
            app.Run("tap btnLogout");
            LogIn(app, "beto@quiniela.test", "beto");
            // The request button's label counts the pending invites, here 1.
            Assert.Contains("btnRequestInvite: ButtonNormal \"1\"", OpenMyPools(app));
            app.Run("tap btnRequestInvite");
            app.WaitFor("[0] Copa Eva | Creador: | Eva | Coins: | 100");
            app.Run("item lvRequest 0");
            app.WaitForPage("TransparentRIPublic");
            app.Run("tap btnYes");
            // Accepting doubles Total Coins to 2 × 100, takes the stake from the invitee's
            // balance, and consumes the invite.
            app.WaitFor("[0] Copa Eva | Coins: | 100 | Total Coins: | 200");
            lock (app.Store.Sync)
            {
                Assert.Contains(app.Store.AccountByEmail("beto@quiniela.test").Id, pool.Members);
                Assert.Equal(400, app.Store.AccountByEmail("beto@quiniela.test").Coins);
                Assert.Empty(app.Store.PublicInvites);
            }
        }

        [Fact]
        public void Buy_into_a_pool_from_the_public_list_refused_without_coins()
        {
            using var app = Start();
            var pool = SeedPool(app);
            // 150 other pools: a list of about 70 KB.
            lock (app.Store.Sync)
                for (int room = 2; room <= 151; room++)
                    app.Store.PublicPools.Add(new PublicPool { Room = room, CreatorId = pool.CreatorId, Name = "Copa " + room, Prize = 1, Stake = 100, Rounds = { 1 } });
            LogIn(app, "fede@quiniela.test", "fede");
            var fede = app.Store.AccountByEmail("fede@quiniela.test");
            // A balance of 50 is below the stake of 100, so the purchase is refused and the member
            // list is unchanged.
            lock (app.Store.Sync) fede.Coins = 50;
            app.Run("tap slBelbenixPublic");
            app.WaitFor("[0] Copa Eva | Administrador: | Eva | Kinicoins: | 100");
            app.Run("item lvListOfPublic 0");
            app.WaitFor("btnPeople: ButtonNormal \"Personas: 1\"");
            Assert.Contains("alert: Disculpa | No tienes coins", app.Run("tap btnBuy"));
            lock (app.Store.Sync) Assert.DoesNotContain(fede.Id, pool.Members);

            // With 150 coins the purchase goes through and leaves 150 − 100 = 50.
            lock (app.Store.Sync) fede.Coins = 150;
            // This sets the choice for the success alert that the next tap shows.
            app.Run("answer Ir a mi publico");
            Assert.Contains("alert: ¡Exito!", app.Run("tap btnBuy"));
            app.WaitFor("[0] Copa Eva | Coins: | 100 | Total Coins: | 200");
            lock (app.Store.Sync)
            {
                Assert.Contains(fede.Id, pool.Members);
                Assert.Equal(50, fede.Coins);
            }
        }

        [Fact]
        public void Pick_a_round_save_reopen_then_its_result_and_the_points_table()
        {
            using var app = Start();
            SeedPool(app, "dani@quiniela.test");
            LogIn(app, "dani@quiniela.test", "dani");
            OpenRound(app, 1);
            Assert.Contains("lbL2: Label \"Portugal\"", app.WaitFor("lbL1: Label \"Marruecos\""));
            app.Run("tap visitanteP1");
            app.Run("tap empateP2");
            app.Offline(true);
            app.Run("tap btnSave");
            app.WaitPrinted("message: ¡Lo Sentimos!, tenemos un problema");
            Assert.DoesNotContain("Ha guardado correctamente", app.Transcript);
            app.WaitForPage("PoolsPublic");
            app.Offline(false);
            Assert.Contains("message: Ha guardado correctamente", app.Run("tap btnSave"));
            // The two saved picks are stored against matches 21 and 22 of round 2.
            lock (app.Store.Sync)
                Assert.Equal(new[] { (21, "visitante"), (22, "empate") }, app.Store.PublicPicks.Select(p => (p.Match, p.Value)));

            app.Run("item lvListPublicJornadas 1");
            Assert.Contains("empateP2: Image src=Checked.png", app.WaitFor("visitanteP1: Image src=Checked.png"));
            app.Run("back");
            // Offline, opening the round shows an error alert, and the loader must end stopped and
            // hidden rather than spinning.
            app.Offline(true);
            app.Run("item lvListPublicJornadas 1");
            app.WaitPrinted("alert: Error | No se pudieron cargar los partidos.");
            Assert.Contains("loader: ActivityIndicator stopped (hidden)", app.Show());
            app.Offline(false);

            // The rounds finish; back on the main page the app reloads their dates.
            lock (app.Store.Sync) app.Store.Start = app.Store.Start.AddMinutes(-200);
            app.Run("back");
            app.Run("item lvListPublicJornadas 1");
            app.WaitFor("Aciertos: 2");
            // The tap's output and the current screen are joined, so the points label must be
            // present and not hidden in at least one of them.
            var result = app.Run("tap btnDetail") + app.Show();
            Assert.Contains("Puntos: 2\"", result);
            Assert.DoesNotContain("Puntos: 2\" (hidden)", result);

            app.Run("back");
            OpenMyPools(app);
            app.Run("item lvListPoolsPublic 0");
            // The points-table row reads position 1, the member, and 2 points, which matches the
            // two hits.
            Assert.Contains("lbPoints: Label \"2\"", app.WaitFor("[0] 1 | Dani | 2"));
        }

        [Fact]
        public void Leave_the_pool_as_a_member()
        {
            using var app = Start();
            var pool = SeedPool(app, "dani@quiniela.test");
            LogIn(app, "dani@quiniela.test", "dani");
            OpenMyPools(app);
            app.Run("item lvListPoolsPublic 0");
            app.WaitFor("[1] 2 | Eva | 0");
            app.Run("answer Si");
            // "Si" is the reply to the confirmation that btnRemoveRoom raises. Afterwards the list
            // is empty and only the creator stays a member.
            Assert.Contains("message: Se ha eliminado correctamente", app.Run("tap btnRemoveRoom"));
            app.WaitFor("lvListPoolsPublic: ListView, 0 items");
            lock (app.Store.Sync)
            {
                Assert.Equal(new[] { pool.CreatorId }, pool.Members);
                Assert.Equal(550, app.Store.AccountByEmail("dani@quiniela.test").Coins);
            }
        }

        [Fact]
        public void A_round_of_three_matches_shows_three_rows()
        {
            using var app = Start();
            SeedPool(app, "dani@quiniela.test");
            lock (app.Store.Sync)
                app.Store.Matches.Add(new Match(app.Store) { Id = 100, RoundId = 1, Local = "Japón", Visitor = "Senegal", KickoffAfterClose = 480 });
            LogIn(app, "dani@quiniela.test", "dani");
            OpenRound(app, 0);
            var screen = app.WaitFor("lbL3: Label \"Japón\"");
            // Row 3 is visible while row 4 stays hidden, so rows follow the number of matches.
            Assert.DoesNotContain("slP3: StackLayout (hidden)", screen);
            Assert.Contains("slP4: StackLayout (hidden)", screen);
        }

        [Fact]
        public void On_a_phone_whose_dates_use_dots_a_round_still_loads_its_matches()
        {
            // The de-DE culture writes dates with dots, and the round's matches must still load.
            using var app = Start("de-DE");
            SeedPool(app, "dani@quiniela.test");
            LogIn(app, "dani@quiniela.test", "dani");
            OpenRound(app, 1);
            app.WaitFor("lbL1: Label \"Marruecos\"");
        }
    }
}
