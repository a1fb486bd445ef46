// The main page's own jobs (issue 4): home tabs, notifications, profile, push, settings menu.
using System.IO;
using System.Linq;
using Server;
using Xunit;

namespace belvivex.Tests
{
    public class MainPageTests
    {
        /// <summary>
        /// When no harness is passed, a default one is created; the caller owns the result and
        /// disposes it with using, including harnesses built with options such as a culture.
        /// </summary>
        static AppHarness LoggedIn(string email = "demo@quiniela.test", string password = "demo", AppHarness app = null)
        {
            app ??= new AppHarness();
            app.LogIn(email, password);
            return app;
        }

        [Fact]
        public void Home_tabs_show_the_advertising_and_the_matches_of_the_day_an_image_full_size_and_the_fast_menu()
        {
            using var app = LoggedIn();
            // The advertising tab lists two images; item 1 opens full size with the same URL.
            var ads = app.WaitFor("lvImages: ListView, 2 items");
            Assert.Contains("[1] img http://quiniela-app.example/Mundial/anuncios/kinis.png", ads);
            app.Run("item lvImages 1");
            Assert.Contains("imgFullSize: CachedImage src=http://quiniela-app.example/Mundial/anuncios/kinis.png", app.WaitForPage("TransparentImageFullSize"));
            app.Run("tap btnClose");
            app.Run("tap btnHome");
            // The home tab lists the four matches of the next round, Uruguay–Francia first and
            // Rusia–Croacia last.
            var home = app.WaitFor("matchesDayListView: ListView, 4 items");
            Assert.Contains("lbJornada: Label \"Próxima ", home);
            Assert.Contains("[0] Uruguay | vs | Francia | ", home);
            Assert.Contains("[3] Rusia | vs | Croacia | ", home);
            app.Run("tap btnFastMenu");
            app.Run("tap Vaxal Grupal");
            app.WaitFor("detail: HomePoolsGroup");
        }

        [Fact]
        public void On_a_phone_whose_dates_use_dots_the_home_still_shows_the_matches_of_the_day()
        {
            // German dates use dots, and the home tab must still list the same four matches.
            using var app = LoggedIn(app: new AppHarness(culture: "de-DE"));
            app.Run("tap btnHome");
            Assert.Contains("[0] Uruguay | vs | Francia | ", app.WaitFor("matchesDayListView: ListView, 4 items"));
        }

        [Fact]
        public void Notifications_badge_list_detail_remove_and_accept_a_group_invitation()
        {
            using var app = new AppHarness();
            PoolGroup g;
            lock (app.Store.Sync)
            {
                var demo = app.Store.AccountByEmail("demo@quiniela.test");
                // A prize argument of 1 and a stake of 150 produce the "Premio: 1er = 100% |
                // Kinis: 150" text checked later.
                g = app.Store.AddGroup(app.Store.AccountByEmail("carla@quiniela.test"), "Amigos", 1, 150, new[] { 18 });
                app.Store.InviteToGroup(g, demo.Id);
            }
            LoggedIn(app: app);
            // The demo account already gets 2 invitations, as the OneSignal test shows, so this
            // group invite makes 3.
            app.WaitFor("btnHMRequest: Button \"3\"");
            Assert.Contains("notification: Notificación Vaxal | Tienes 3 invitaciones", app.Transcript);
            app.Run("tap btnSolicitud");
            var list = app.WaitFor("[2] Vaxal Grupal | Carla te invita a Amigos | Invitación");
            Assert.Contains("[0] Tienda | Compraste 100 Kinis | Aviso", list);

            app.Run("tap Compraste 100 Kinis");
            Assert.Contains("Compra | Compraste 100 Kinis | Tenías: 100 | Ahora tienes: 200 | Eliminar", app.WaitForPage("TransparentInformationNotification"));
            Assert.Contains("message: Ha eliminado notificación fue exito", app.Run("tap Eliminar"));
            // Deleting the purchase notice drops the list from 3 items to 2.
            app.WaitFor("lvNotificationsAll: ListView, 2 items");

            app.Run("tap Carla te invita a Amigos");
            Assert.Contains("Invitación | Amigos | Administrador: Carla | Premio: 1er = 100% | Kinis: 150", app.WaitForPage("TransparentInformationNotification"));
            // Demo cannot pay the stake of 150 at first; once coins are set to 200, accepting
            // leaves 50.
            Assert.Contains("alert: Disculpa | No tienes Kinis", app.Run("tap Aceptar"));
            lock (app.Store.Sync) app.Store.AccountByEmail("demo@quiniela.test").Coins = 200;
            app.Run("tap Aceptar");
            app.WaitFor("detail: HomePoolsGroup");
            // The badge falls from 3 to 1: one notice was deleted and one invitation accepted.
            app.WaitFor("btnHMRequest: Button \"1\"");

            lock (app.Store.Sync)
            {
                var demo = app.Store.AccountByEmail("demo@quiniela.test");
                Assert.Contains(demo.Id, g.Members);
                Assert.Equal(50, demo.Coins);
                // After both actions, only the "sala" notice is left for Demo.
                Assert.Equal(new[] { "sala" }, app.Store.NoticesOf(demo.Id).Select(n => n.Modo));
            }
        }

        [Fact]
        public void Accepting_an_invitation_to_a_deleted_room_says_so_and_drops_it()
        {
            using var app = new AppHarness();
            lock (app.Store.Sync)
            {
                var p = new PublicPool { Room = 7, CreatorId = app.Store.AccountByEmail("eva@quiniela.test").Id, Name = "Mundialistas", Prize = 1, Stake = 10 };
                app.Store.PublicPools.Add(p);
                app.Store.PublicInvites.Add(new PublicInvite { Id = 1, Room = 7, UserId = app.Store.AccountByEmail("demo@quiniela.test").Id });
            }
            LoggedIn(app: app);
            app.WaitFor("btnHMRequest: Button \"3\"");
            app.Run("tap btnSolicitud");
            app.WaitFor("Eva te invita a Mundialistas");
            // Clearing the pools after the list has loaded removes the room between listing and
            // accepting.
            lock (app.Store.Sync) app.Store.PublicPools.Clear();
            app.Run("tap Eva te invita a Mundialistas");
            app.WaitForPage("TransparentInformationNotification");
            Assert.Contains("alert: ¡Lo sentimos! | El creador ha eliminado la sala, buscas otra", app.Run("tap Aceptar"));
            // The invitation is dropped, taking the list from 3 items to 2.
            app.WaitFor("lvNotificationsAll: ListView, 2 items");
        }

        [Fact]
        public void Change_the_photo_refusing_a_text_file_and_the_nickname_both_kept_after_logging_in_again()
        {
            var dir = Directory.CreateTempSubdirectory("issue4").FullName;
            File.WriteAllText(Path.Combine(dir, "notas.txt"), "no soy una imagen");
            // The file written here is 11 bytes long, and at the end the store must hold exactly
            // that many bytes for account 1.
            File.WriteAllBytes(Path.Combine(dir, "yo.png"), new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 1, 2, 3 });
            using var app = LoggedIn();
            // Tapping imgUser before any file is chosen raises no alert.
            Assert.DoesNotContain("alert:", app.Run("tap imgUser"));
            app.Run("file " + Path.Combine(dir, "notas.txt"));
            Assert.Contains("alert: Tipo de imagen | Disculpa, No es tipo de imagen", app.Run("tap imgUser"));
            app.Run("file " + Path.Combine(dir, "yo.png"));
            Assert.Contains("alert: Perfecto | Ya cambiaste la imagen", app.Run("tap imgUser"));
            // The nickname answer is queued before the tap on lbUserName that asks for it.
            app.Run("answer Demoledor");
            Assert.Contains("alert: Correcto | Ya cambiaste nombre es: Demoledor", app.Run("tap lbUserName"));

            app.Run("answer Si");
            app.Run("tap btnLogout");
            // After logging in again on the same harness, the photo URL ends in
            // profiles/images/1/yo.png and the nickname is still Demoledor.
            var main = LoggedIn(app: app).Show();
            Assert.Contains("imgUser: CachedImage src=http://sportsapp.example/app/profiles/images/1/yo.png", main);
            Assert.Contains("lbUserName: Label \"Demoledor\"", main);
            lock (app.Store.Sync) Assert.Equal(11, app.Store.ProfileImages[1].Length);
        }

        [Fact]
        public void OneSignal_registration_reaches_the_server_and_the_invitation_poll_notifies()
        {
            using var app = LoggedIn();
            // The badge and the notification both report the 2 seeded invitations.
            app.WaitFor("btnHMRequest: Button \"2\"");
            Assert.Contains("notification: Notificación Vaxal | Tienes 2 invitaciones", app.Transcript);
            lock (app.Store.Sync)
            {
                var demo = app.Store.AccountByEmail("demo@quiniela.test");
                // Registration stores the app's OneSignal player id on the account and sets its
                // status to 1.
                Assert.Equal(Com.OneSignal.OneSignal.PlayerId, demo.IdOnesignal);
                Assert.Equal(1, demo.StatusOnesignal);
            }
        }

        [Fact]
        public void Settings_menu_shows_terms_and_privacy_and_the_pro_check_answers_not_pro()
        {
            using var app = LoggedIn();
            // The menu choice is queued before the tap that opens the settings menu.
            app.Run("answer Términos y condiciones");
            app.Run("tap tbiSetting");
            app.WaitForPage("TransparentTermsAndConditions");
            app.Run("tap btnClose");
            app.Run("answer Privacidad");
            app.Run("tap tbiSetting");
            app.WaitForPage("TransparentPrivacy");
            app.Run("tap btnClose");
            // Once both pages are closed, MainPage is on top again.
            Assert.Equal("MainPage", AppHarness.TopPageName(app.Show()));
            Assert.DoesNotContain("Tu cuenta es Pro", app.Transcript);
            lock (app.Store.Sync) Assert.DoesNotContain(app.Store.Misses, m => m.Contains("buyPro"));
        }

        [Fact]
        public void A_pro_account_is_told_to_open_the_pro_app_and_the_app_closes()
        {
            using var app = new AppHarness();
            // The account is marked pro before logging in; the login page is then driven field by
            // field.
            lock (app.Store.Sync) app.Store.ProUsers.Add(app.Store.AccountByEmail("demo@quiniela.test").Id);
            app.WaitForPage("Main");
            app.Run("tap btnLogin");
            app.Run("type eEmail demo@quiniela.test");
            app.Run("type ePassword demo");
            app.Run("tap Continuar");
            app.Run("wait 500");
            Assert.Contains("alert: Atención | Tu cuenta es Pro", app.Transcript);
            // After the alert the harness phone is off, which is how closing the app shows up.
            Assert.False(app.Phone.IsOn);
        }
    }
}
