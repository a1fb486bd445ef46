// Friends and invitations (issue 9): friend groups, Facebook friends, invitations to a pool being created.
using System.Linq;
using Server;
using Xunit;

namespace belvivex.Tests
{
    public class FriendsTests
    {
        /// <summary>From the start to the friend picker of a new group pool playing rounds 17 and 18.</summary>
        static void NewGroupUpToFriends(AppHarness app, string poolName)
        {
            // Needs a logged-in user on MainPage. Each answer is queued before the tap whose
            // question it replies to, and btnJ17 and btnJ18 pick the two rounds before the friend
            // picker opens.
            app.WaitForPage("MainPage");
            app.Run("tap slBelbenixGroup");
            app.WaitFor("detail: HomePoolsGroup");
            app.Run("answer Continuar");
            app.Run("tap btnNew");
            app.WaitForPage("CreatePoolsGroup");
            app.Run("type ePools " + poolName);
            app.Run("tap imgW2");
            app.Run("tap btnNext");
            app.WaitForPage("CreatePoolsGroupSJ");
            app.Run("tap btnJ17");
            app.Run("tap btnJ18");
            app.Run("tap btnNext");
            app.WaitForPage("CreatePoolsGroupFriends");
        }

        /// <summary>
        /// Returns the e-mails of the accounts invited to g's Room, sorted so tests can compare
        /// them without regard to order; callers hold Store.Sync.
        /// </summary>
        static string[] Invited(AppHarness app, PoolGroup g) =>
            app.Store.GroupInvites.Where(i => i.Room == g.Room).Select(i => app.Store.AccountById(i.UserId).Email).OrderBy(e => e).ToArray();

        [Fact]
        public void Make_a_friend_group_add_two_friends_and_invite_the_group_to_a_new_pool()
        {
            using var app = new AppHarness();
            app.LogIn("carla@quiniela.test", "carla");
            NewGroupUpToFriends(app, "Amigos");
            // A user who logs in by e-mail is offered Mis Amigos but not Mi Facebook.
            Assert.Contains("[Mis Amigos]", app.Show());
            Assert.DoesNotContain("[Mi Facebook]", app.Show());

            app.Run("tap Mis Amigos");
            app.Run("answer Fam");
            // The answer sets the new group's name: Fam is under four characters and is refused,
            // while Familia is accepted.
            Assert.Contains("Debe de ingresar 4 o mas cadenas", app.Run("tap imgAdd"));
            app.Run("answer Familia");
            app.Run("tap imgAdd");
            app.WaitFor("[0] Familia");
            app.Run("item lvMyFriends 0");
            app.WaitFor("[5] 6 | Dani | unchecked");
            // Rows 4 and 5 are Beto and Dani, ids 5 and 6, as the saved members below show.
            app.Run("toggle lvMyGroupFriends 4");
            app.Run("toggle lvMyGroupFriends 5");
            // Saving while offline must end in the apology alert with no crash; back online, the
            // same save succeeds.
            app.Offline(true);
            app.Run("tap btnSave");
            app.WaitPrinted("alert: ¡Lo sentimos! | Tenemos un problema");
            app.Offline(false);
            Assert.DoesNotContain("crash:", app.Transcript);
            Assert.Contains("message: ¡Exito!", app.Run("tap btnSave"));
            app.Run("tap btnClose");
            app.Run("item lvMyFriends 0");
            var members = app.WaitFor("[1] 6 | Dani | checked");
            Assert.Contains("[0] 5 | Beto | checked", members);

            // btnSend invites the group's members to the new pool, whose name then appears first
            // in the pools list.
            app.Run("tap btnSend");
            app.WaitFor("[0] Amigos");
            lock (app.Store.Sync)
            {
                var family = Assert.Single(app.Store.FriendGroups);
                Assert.Equal("Familia", family.Name);
                Assert.Equal(new[] { 5, 6 }, family.MemberIds);
                Assert.Equal(new[] { "beto@quiniela.test", "dani@quiniela.test" }, Invited(app, Assert.Single(app.Store.Groups)));
            }
        }

        [Fact]
        public void Invite_facebook_friends_to_a_new_pool()
        {
            using var app = new AppHarness();
            app.WaitForPage("Main");
            app.Run("tap btnLogin");
            app.Run("tap imgFacebook");
            // Signing in through the facebook command with Carla's e-mail makes the Mi Facebook
            // list available.
            app.Run("facebook 1001 Carla carla@quiniela.test");
            NewGroupUpToFriends(app, "Facebook");

            app.Run("tap Mi Facebook");
            var friends = app.WaitFor("[2] Sofía | off");
            // The friends list loads without the no-connection message.
            Assert.DoesNotContain("No hay conexión", app.Transcript);
            Assert.Contains("[0] Mario | off", friends);
            // Sending with no row toggled is refused by the tap itself.
            Assert.Contains("Necesitas seleciona a una o mas", app.Run("tap btnSendFacebook"));
            app.Run("toggle lvMyFriendsFacebook 0");
            app.Run("toggle lvMyFriendsFacebook 2");
            Assert.Contains("message: Correcto, ya los envio sus invitados", app.Run("tap btnSendFacebook"));
            app.WaitFor("[0] Facebook");
            // Rows 0 and 2 were toggled, yet only Mario's invitation is stored.
            lock (app.Store.Sync)
                Assert.Equal(new[] { "mario@quiniela.test" }, Invited(app, Assert.Single(app.Store.Groups)));

            // After logging out and back in as Mario, the invitation opens TransparentRIGroup with
            // both chosen rounds shown.
            app.Run("answer Si");
            app.Run("tap btnLogout");
            app.LogIn("mario@quiniela.test", "mario");
            app.Run("tap slBelbenixGroup");
            app.Run("tap imgBtnSolicitud");
            app.WaitFor("[0] Facebook");
            app.Run("item lvRequest 0");
            var invitation = app.WaitForPage("TransparentRIGroup");
            Assert.Contains("lbJornada18: Label \"Jornada 18\"", invitation);
            Assert.DoesNotContain("\"Jornada 17\" (hidden)", invitation);
            Assert.DoesNotContain("\"Jornada 18\" (hidden)", invitation);
        }
    }
}
