// Group pools (issue 8): create a group and invite friends, answer an invitation, picks per round, leave/delete.
using System.Linq;
using Server;
using Xamarin.Forms;
using Xunit;

namespace belvivex.Tests
{
    public class GroupPoolsTests
    {
        static void LogIn(AppHarness app, string email, string password)
        {
            app.LogIn(email, password);
        }

        static void OpenGroups(AppHarness app)
        {
            app.Run("tap slBelbenixGroup");
            app.WaitFor("detail: HomePoolsGroup");
        }

        [Fact]
        public void Create_a_group_with_two_friends_and_two_rounds_and_pay_for_it()
        {
            // The harness starts from the default data file, so rounds 17 and 18 can still be
            // chosen when the group is created.
            using var app = new AppHarness();
            LogIn(app, "carla@quiniela.test", "carla");
            var carla = app.Store.AccountByEmail("carla@quiniela.test");
            // With 250 coins the first payment is refused, and with 1000 the balance ends at 700,
            // so this group costs 300 coins here, which is more than 250.
            lock (app.Store.Sync) carla.Coins = 250;
            OpenGroups(app);
            app.Run("answer Continuar");
            app.Run("tap btnNew");
            app.WaitForPage("CreatePoolsGroup");
            app.Run("type ePools Amigos");
            // A stake of 1000 leaves btnPlus disabled, and the stake is then set back to 100, the
            // value that g.Stake must hold at the end.
            app.Run("type lbCoins 1000");
            Assert.Contains("btnPlus is disabled", app.Run("tap btnPlus"));
            app.Run("type lbCoins 100");
            app.Run("tap imgW2");
            Assert.Contains("alert: Disculpa | No tienes coins", app.Run("tap btnNext"));

            // Coins are raised in the store while the page stays open, so the next btnNext goes
            // through without any step being repeated.
            lock (app.Store.Sync) carla.Coins = 1000;
            app.Run("tap btnNext");
            app.WaitForPage("CreatePoolsGroupSJ");
            app.Run("tap btnJ17");
            app.Run("tap btnJ18");
            app.Run("tap btnNext");
            // Waiting for Dani's unchecked row makes sure the friend list has loaded; rows 0 and 2
            // are Beto and Dani, the two emails later found with pending invites.
            var friends = app.WaitFor("Dani | unchecked");
            Assert.Contains("[0] Beto", friends);
            app.Run("toggle lvListsFriends 0");
            app.Run("toggle lvListsFriends 2");
            app.Run("tap btnSend");
            app.WaitFor("[0] Amigos");

            lock (app.Store.Sync)
            {
                // Assert.Single also proves that the refused first attempt left no group behind.
                var g = Assert.Single(app.Store.Groups);
                // The rounds are sorted before comparing, so the order in which btnJ17 and btnJ18
                // were tapped does not matter.
                Assert.Equal(new[] { 17, 18 }, g.Rounds.OrderBy(n => n));
                Assert.Equal(100, g.Stake);
                Assert.Equal(700, carla.Coins);
                Assert.Equal(new[] { "beto@quiniela.test", "dani@quiniela.test" },
                    app.Store.GroupInvites.Where(i => i.Room == g.Room && i.Status == GroupInviteStatus.Pending)
                        .Select(i => app.Store.AccountById(i.UserId).Email).OrderBy(e => e));
            }
        }

        /// <summary>Carla's group "Amigos" (rounds 17 and 18, stake 100) with Beto and Dani invited, made on the server.</summary>
        static PoolGroup SeedGroup(AppHarness app, bool accepted = false)
        {
            lock (app.Store.Sync)
            {
                var store = app.Store;
                var g = store.AddGroup(store.AccountByEmail("carla@quiniela.test"), "Amigos", 2, 100, new[] { 17, 18 });
                foreach (var email in new[] { "beto@quiniela.test", "dani@quiniela.test" })
                {
                    // With accepted set, each invite is marked Accepted and the user is added to
                    // Members directly in the store, so no app step runs for Beto or Dani; without
                    // it, both invites stay pending.
                    var i = store.InviteToGroup(g, store.AccountByEmail(email).Id);
                    if (accepted) { i.Status = GroupInviteStatus.Accepted; g.Members.Add(i.UserId); }
                }
                return g;
            }
        }

        [Fact]
        public void A_friend_accepts_the_invitation_and_another_declines_it()
        {
            using var app = new AppHarness();
            var g = SeedGroup(app);
            LogIn(app, "beto@quiniela.test", "beto");
            OpenGroups(app);
            // The badge reads 1 because Beto has exactly one pending invitation, this group's.
            Assert.Contains("btnSolicitud: ButtonNormal \"1\"", app.Show());
            app.Run("tap imgBtnSolicitud");
            // The group was made with 2 as its prize argument and a stake of 100, and the row
            // shows two prize places and 100 coins.
            Assert.Contains("[0] Amigos | Recompensa: 1er = 80% y 2do = 20% | Coins: 100 | Creado: Carla", app.WaitFor("[0] Amigos"));
            app.Run("item lvRequest 0");
            // The invitation page lists the group's rounds; waiting for Jornada 18 checks that the
            // later of rounds 17 and 18 is shown.
            Assert.Contains("lbJornada18: Label \"Jornada 18\"", app.WaitForPage("TransparentRIGroup"));
            app.Run("tap btnYes");
            app.WaitFor("[0] Amigos | >");

            // The "Si" answer is queued before the tap that raises the confirmation, here logging
            // out.
            app.Run("answer Si");
            app.Run("tap btnLogout");
            LogIn(app, "dani@quiniela.test", "dani");
            OpenGroups(app);
            // Dani reaches her invitation through btnSolicitud and lvSolicitud, while Beto used
            // imgBtnSolicitud and lvRequest, so both paths are covered.
            app.Run("tap btnSolicitud");
            app.WaitFor("[0] Amigos");
            app.Run("item lvSolicitud 0");
            app.WaitForPage("TransparentSolicitud");
            app.Run("tap btnNo");
            // Declining leaves Dani's group list empty and her badge at 0 and disabled.
            Assert.Contains("lvListGroups: ListView, 0 items", app.WaitFor("btnSolicitud: ButtonNormal \"0\" (disabled)"));

            lock (app.Store.Sync)
            {
                var beto = app.Store.AccountByEmail("beto@quiniela.test");
                Assert.Contains(beto.Id, g.Members);
                Assert.Equal(400, beto.Coins);
                // Dani's invite is marked Declined rather than removed, because Single still finds
                // it.
                Assert.Equal(GroupInviteStatus.Declined, app.Store.GroupInvites.Single(i => i.UserId == app.Store.AccountByEmail("dani@quiniela.test").Id).Status);
            }
        }

        [Fact]
        public void A_member_leaves_a_group_and_the_creator_deletes_it()
        {
            using var app = new AppHarness();
            PoolGroup g;
            lock (app.Store.Sync)
            {
                g = SeedGroup(app, accepted: true);
                g.Rounds = new() { 18, 19 }; // not started yet: leaving is still allowed
            }
            LogIn(app, "beto@quiniela.test", "beto");
            OpenGroups(app);
            app.WaitFor("[0] Amigos");
            app.Run("item lvListGroups 0");
            // The Salir label shows that Beto sees the member view, while the creator later sees
            // Eliminar; Dani is the third row of the member list.
            Assert.Contains("[2] 3 | Dani", app.WaitFor("btnRemoveRoom: ButtonNormal \"Salir\""));
            // The server refuses (Beto was dropped meanwhile): the page says so and stays.
            int beto = app.Store.AccountByEmail("beto@quiniela.test").Id;
            // Taking Beto out of Members while he is on the page makes the server refuse his leave
            // request.
            lock (app.Store.Sync) g.Members.Remove(beto);
            app.Run("answer Si");
            app.Run("tap btnRemoveRoom");
            app.WaitPrinted("alert: ¡Lo sentimos! | Tenemos un problema");
            // A refused leave must not also print the success message.
            Assert.DoesNotContain("Se ha eliminado correctamente", app.Transcript);
            // The page stays on HomePoolsGroupInfo, so the retry below taps the same button once
            // membership is restored.
            app.WaitFor("detail: HomePoolsGroupInfo");
            lock (app.Store.Sync) g.Members.Add(beto);
            app.Run("answer Si");
            app.Run("tap btnRemoveRoom");
            app.WaitFor("lvListGroups: ListView, 0 items");

            app.Run("answer Si");
            app.Run("tap btnLogout");
            LogIn(app, "carla@quiniela.test", "carla");
            OpenGroups(app);
            app.WaitFor("[0] Amigos");
            app.Run("item lvListGroups 0");
            Assert.DoesNotContain("Beto", app.WaitFor("btnRemoveRoom: ButtonNormal \"Eliminar\""));
            app.Run("answer Si");
            // The creator's Eliminar removes the whole group, which is why Groups is empty
            // afterwards.
            Assert.Contains("message: Se ha eliminado correctamente", app.Run("tap btnRemoveRoom"));
            app.WaitFor("lvListGroups: ListView, 0 items");

            lock (app.Store.Sync)
            {
                Assert.Empty(app.Store.Groups);
                Assert.Equal(550, app.Store.AccountByEmail("beto@quiniela.test").Coins); // half the stake back
                Assert.Equal(600, app.Store.AccountByEmail("dani@quiniela.test").Coins); // the whole stake back
                Assert.Equal(1050, app.Store.AccountByEmail("carla@quiniela.test").Coins); // half the stake back
            }
        }

        [Fact]
        public void A_member_picks_an_open_round_sees_the_picks_again_and_a_finished_round_shows_its_result()
        {
            using var app = new AppHarness();
            PoolGroup g;
            lock (app.Store.Sync)
            {
                // Rounds 16 and 17 are used so that, with the default data, one round is finished
                // and the other is open.
                g = SeedGroup(app, accepted: true);
                g.Rounds = new() { 16, 17 };
                int carla = app.Store.AccountByEmail("carla@quiniela.test").Id;
                // Round 16 (finished: 4-3, 2-1, 1-1, 1-1) was picked while it was open: two hits.
                foreach (var (match, value) in new[] { (161, "local"), (162, "visitante"), (163, "empate"), (164, "local") })
                    app.Store.GroupPicks.Add(new GroupPick { Room = g.Room, UserId = carla, Round = 16, Match = match, Value = value });
            }
            LogIn(app, "carla@quiniela.test", "carla");
            OpenGroups(app);
            app.WaitFor("[0] Amigos");
            app.Run("item lvListGroups 0");
            // Round 16's results are local, local, empate and empate, against picks of local,
            // visitante, empate and local. That gives hits on 161 and 163 and misses on 162 and
            // 164, so Carla's row carries the 2s. There are three rows, for Carla, Beto and Dani.
            Assert.Contains("[0] 1 | Carla | 2 | 2 | 2", app.WaitFor("lvPeolpePoints: ListView, 3 items"));
            app.Run("item lvPeolpePoints 0");
            app.WaitFor("lvListGroupJornadas: ListView, 2 items");

            // Item 1 is round 17, the open round; Rusia is its fourth home team.
            app.Run("item lvListGroupJornadas 1");
            Assert.Contains("lbL4: AutoLabel \"Rusia\"", app.WaitFor("lbV1: AutoLabel \"Francia\""));
            // Three taps cover only two matches: visitanteP2 replaces empateP2 as the pick for
            // match 2, as the unchecked empateP2 and the stored (172, "visitante") show.
            app.Run("tap localP1");
            app.Run("tap empateP2");
            app.Run("tap visitanteP2");
            // While offline, the save fails and the page stays on PoolsGroup with the picks still
            // set, so the save after going back online sends the same picks.
            app.Offline(true);
            app.Run("tap btnSave");
            app.WaitPrinted("message: ¡Lo Sentimos!, tenemos un problema");
            Assert.DoesNotContain("Ha guardado correctamente", app.Transcript);
            app.WaitForPage("PoolsGroup");
            app.Offline(false);
            app.Run("tap btnSave");
            app.WaitForPage("PoolsGroupLJ");
            app.Run("item lvListGroupJornadas 1");
            var again = app.WaitFor("localP1: Image src=Checked.png");
            Assert.Contains("empateP2: Image src=Unchecked.png", again);
            Assert.Contains("visitanteP2: Image src=Checked.png", again);

            app.Run("back");
            app.WaitForPage("PoolsGroupLJ");
            // Item 0 is round 16, which is finished. It shows 2 hits, 2 misses and 2 points, the
            // save button is hidden, and the details for matches 1 to 4 are Green, Red, Green,
            // Red, as traced above.
            app.Run("item lvListGroupJornadas 0");
            var result = app.WaitFor("Aciertos: 2");
            Assert.Contains("Fallos: 2", result);
            Assert.Contains("Puntos: 2", result);
            Assert.Contains("btnSave: Button \"Guardar\" (hidden)", result);
            app.AssertDetailsToggle(Color.Green, Color.Red, Color.Green, Color.Red);

            lock (app.Store.Sync)
            {
                // Only 171 and 172 are stored, so a group round saves without all four matches
                // being picked.
                var picks = app.Store.GroupPicksOf(g.Room, app.Store.AccountByEmail("carla@quiniela.test").Id, 17).ToList();
                Assert.Equal(new[] { (171, "local"), (172, "visitante") }, picks.Select(p => (p.Match, p.Value)));
            }
        }

        [Fact]
        public void Accepting_an_invitation_without_coins_for_the_stake_is_refused()
        {
            using var app = new AppHarness();
            var g = SeedGroup(app);
            var beto = app.Store.AccountByEmail("beto@quiniela.test");
            // 50 coins is below the group's stake of 100.
            lock (app.Store.Sync) beto.Coins = 50;
            LogIn(app, "beto@quiniela.test", "beto");
            OpenGroups(app);
            app.Run("tap imgBtnSolicitud");
            app.WaitFor("[0] Amigos");
            app.Run("item lvRequest 0");
            app.WaitForPage("TransparentRIGroup");
            Assert.Contains("alert: Disculpa | No tienes coins", app.Run("tap btnYes"));
            lock (app.Store.Sync)
            {
                Assert.DoesNotContain(beto.Id, g.Members);
                Assert.Equal(50, beto.Coins);
                // The invitation is still pending after the refusal, so Beto could accept it
                // later.
                Assert.Single(app.Store.PendingGroupInvites(beto.Id));
            }
        }
    }
}
