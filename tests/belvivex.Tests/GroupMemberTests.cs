// A group member's picks and results, group scores (issue 10). The group and the other member's picks are put
// in the server's store (making them is the group-pools issue's job); the rest goes through the app. The data
// file is the seed with every round moved 9400 minutes on, so round 15 is open and round 14 finished (or moved
// 1700 minutes back, so round 17, a knockout round, is finished).
using System.IO;
using System.Text.Json.Nodes;
using Server;
using Xunit;

namespace belvivex.Tests
{
    public class GroupMemberTests
    {
        static string ShiftedData(int minutes = 9400)
        {
            var data = JsonNode.Parse(File.ReadAllText(ServerOptions.DefaultDataFile));
            foreach (var round in data["rounds"].AsArray())
                if ((int)round["id"] > 0)
                    foreach (var key in new[] { "start", "close", "result" }) round[key] = (double)round[key] + minutes;
            var path = Path.Combine(Path.GetTempPath(), "group-member-data" + minutes + ".json");
            File.WriteAllText(path, data.ToJsonString());
            return path;
        }

        /// <summary>Carla's group (room 40000, rounds 14 and 15) with Beto; Beto picked both rounds.</summary>
        static PoolGroup GroupWithPicks(AppHarness app)
        {
            lock (app.Store.Sync)
            {
                var carla = app.Store.AccountByEmail("carla@quiniela.test");
                var beto = app.Store.AccountByEmail("beto@quiniela.test");
                var g = app.Store.AddGroup(carla, "Amigos", 1, 100, new[] { 14, 15 });
                g.Room = 40000;
                g.Members.Add(beto.Id);
                // round 14: Bélgica 5-2 Túnez (local: hit), Corea del Sur 1-2 México (empate: miss)
                app.Store.GroupPicks.Add(new GroupPick { Room = g.Room, UserId = beto.Id, Round = 14, Match = 141, Value = "local" });
                app.Store.GroupPicks.Add(new GroupPick { Room = g.Room, UserId = beto.Id, Round = 14, Match = 142, Value = "empate" });
                app.Store.GroupPicks.Add(new GroupPick { Room = g.Room, UserId = beto.Id, Round = 15, Match = 151, Value = "visitante" });
                app.Store.GroupPicks.Add(new GroupPick { Room = g.Room, UserId = beto.Id, Round = 15, Match = 152, Value = "empate" });
                return g;
            }
        }

        static void LogInAsCarla(AppHarness app)
        {
            app.LogIn("carla@quiniela.test", "carla");
        }

        /// <summary>Carla logs in and opens the group's detail, then Beto's row: his rounds.</summary>
        static void OpenBetosRoundsAsCarla(AppHarness app)
        {
            LogInAsCarla(app);
            app.Run("tap slBelbenixGroup");
            app.WaitFor("detail: HomePoolsGroup");
            app.WaitFor("[0] Amigos");
            app.Run("item lvListGroups 0");
            app.WaitFor("Beto");
            app.Run("item lvPeolpePoints 0");
            app.WaitForPage("PoolsGroupLJ");
        }

        [Fact]
        public void See_another_members_picks_for_the_open_round_and_a_finished_rounds_result()
        {
            using var app = new AppHarness(ShiftedData());
            GroupWithPicks(app);
            OpenBetosRoundsAsCarla(app);

            app.Run("item lvListGroupJornadas 1");
            var open = app.WaitFor("lbL1: AutoLabel \"Alemania\"");
            Assert.Contains("visitanteP1: Image src=Checked.png", open);
            Assert.Contains("empateP2: Image src=Checked.png", open);
            Assert.Contains("localP1: Image src=Unchecked.png", open);
            Assert.Contains("slP3: StackLayout (hidden)", open);
            app.Run("back");

            app.WaitForPage("PoolsGroupLJ");
            app.Run("item lvListGroupJornadas 0");
            var finished = app.WaitFor("Aciertos: 1");
            Assert.Contains("lbL1: AutoLabel \"Bélgica\"", finished);
            Assert.Contains("localP1: Image src=Checked.png (disabled)", finished);
            Assert.Contains("Fallos: 1", finished);
        }

        [Fact]
        public void See_another_members_picks_and_result_for_a_finished_knockout_round()
        {
            using var app = new AppHarness(ShiftedData(-1700));
            lock (app.Store.Sync)
            {
                var carla = app.Store.AccountByEmail("carla@quiniela.test");
                var beto = app.Store.AccountByEmail("beto@quiniela.test");
                var g = app.Store.AddGroup(carla, "Amigos", 1, 100, new[] { 17 });
                g.Members.Add(beto.Id);
                // round 17: Uruguay 0-2 Francia, Brasil 1-2 Bélgica, Suecia 0-2 Inglaterra, Rusia 2-2 Croacia
                foreach (var (match, value) in new[] { (171, "visitante"), (172, "local"), (173, "visitante"), (174, "empate") })
                    app.Store.GroupPicks.Add(new GroupPick { Room = g.Room, UserId = beto.Id, Round = 17, Match = match, Value = value });
            }
            OpenBetosRoundsAsCarla(app);

            app.Run("item lvListGroupJornadas 0");
            var finished = app.WaitFor("Aciertos: 3");
            Assert.Contains("lbL1: AutoLabel \"Uruguay\"", finished);
            Assert.Contains("visitanteP1: Image src=Checked.png (disabled)", finished);
            Assert.Contains("localP2: Image src=Checked.png (disabled)", finished);
            Assert.Contains("empateP4: Image src=Checked.png (disabled)", finished);
            Assert.Contains("Fallos: 1", finished);
            Assert.Contains("Puntos: 3", finished);
        }

        /// <summary>Group scores has no menu row or page that opens it: the test opens it as the main page would.</summary>
        [Fact]
        public void Group_scores_list_one_groups_table_and_a_members_picks_over_all_rounds()
        {
            using var app = new AppHarness(ShiftedData());
            GroupWithPicks(app);
            LogInAsCarla(app);
            Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
                Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(new belvivex.Views.ScoresGroup())).Wait();
            app.WaitFor("[0] Amigos");

            app.Run("tap lvListScoresGroup 0");
            var table = app.WaitFor("lbName1Score: Label \"Beto\"");
            Assert.Contains("lbSuccess1Score: Label \"1\"", table);
            Assert.Contains("lbFail1Score: Label \"1\"", table);
            Assert.Contains("lbName2Score: Label \"Carla\"", table);
            Assert.Contains("btn3Score: ButtonNormal \">\" (hidden)", table);

            app.Run("tap btn1Score");
            var rounds = app.WaitFor("Aciertos: 1");
            Assert.Contains("slJornada14: StackLayout\n", rounds);
            Assert.Contains("slJornada13: StackLayout (hidden)", rounds);
            Assert.Contains("lbL1J14: Label \"Bélgica\"", rounds);
            Assert.Contains("localP1J14: Image src=Checked.png", rounds);
            Assert.Contains("visitanteP1J15: Image src=Checked.png", rounds);
            Assert.Contains("empateP2J15: Image src=Checked.png", rounds);
        }
    }
}
