// Group pools (issue 8): create a group and invite friends, answer an invitation, picks per round, leave/delete.
using System.Linq;
using Server;
using Xunit;

namespace belvivex.Tests
{
    public class GroupPoolsTests
    {
        static void LogIn(AppHarness app, string email, string password)
        {
            app.WaitForPage("Main");
            app.Run("tap btnLogin");
            app.Run("type eEmail " + email);
            app.Run("type ePassword " + password);
            app.Run("tap Continuar");
            app.WaitForPage("MainPage");
        }

        static void OpenGroups(AppHarness app)
        {
            app.Run("tap slBelbenixGroup");
            app.WaitFor("detail: HomePoolsGroup");
        }

        [Fact]
        public void Create_a_group_with_two_friends_and_two_rounds_and_pay_for_it()
        {
            using var app = new AppHarness();
            LogIn(app, "carla@quiniela.test", "carla");
            var carla = app.Store.AccountByEmail("carla@quiniela.test");
            lock (app.Store.Sync) carla.Coins = 250;
            OpenGroups(app);
            app.Run("answer Continuar");
            app.Run("tap btnNew");
            app.WaitForPage("CreatePoolsGroup");
            app.Run("type ePools Amigos");
            app.Run("tap imgW2");
            Assert.Contains("alert: Disculpa | No tienes coins", app.Run("tap btnNext"));

            lock (app.Store.Sync) carla.Coins = 1000;
            app.Run("tap btnNext");
            app.WaitForPage("CreatePoolsGroupSJ");
            app.Run("tap btnJ17");
            app.Run("tap btnJ18");
            app.Run("tap btnNext");
            var friends = app.WaitFor("Dani | unchecked");
            Assert.Contains("[0] Beto", friends);
            app.Run("toggle lvListsFriends 0");
            app.Run("toggle lvListsFriends 2");
            app.Run("tap btnSend");
            app.WaitFor("[0] Amigos");

            lock (app.Store.Sync)
            {
                var g = Assert.Single(app.Store.Groups);
                Assert.Equal(new[] { 17, 18 }, g.Rounds.OrderBy(n => n));
                Assert.Equal(100, g.Stake);
                Assert.Equal(700, carla.Coins);
                Assert.Equal(new[] { "beto@quiniela.test", "dani@quiniela.test" },
                    app.Store.GroupInvites.Where(i => i.Room == g.Room && i.Status == GroupInviteStatus.Pending)
                        .Select(i => app.Store.AccountById(i.UserId).Email).OrderBy(e => e));
            }
        }
    }
}
