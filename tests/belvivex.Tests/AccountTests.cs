// The start's jobs (issue 2): tutorial, register, log in, forgot password, Facebook sign-in, guest and log out,
// and a returning user's start (issue 15).
using System.IO;
using System.Linq;
using Xunit;

namespace belvivex.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// Returns an app with the tutorial page (class Main) on top, after the phone's wait
        /// command with 1200, ready for a tap on btnLogin or btnPlay.
        /// </summary>
        static AppHarness AtTutorial()
        {
            var app = new AppHarness();
            app.WaitForPage("Main");
            app.Run("wait 1200");
            return app;
        }

        /// <summary>
        /// Needs goRegister on the page on top, as on Login. It types the same password twice,
        /// toggles sTAC and taps Registrar without waiting, so each caller waits for its own
        /// outcome.
        /// </summary>
        static void Register(AppHarness app, string email, string password, string name)
        {
            app.Run("tap goRegister");
            foreach (var c in new[] { "type eEmail " + email, "type ePassword " + password, "type ePassword2 " + password, "type eName " + name, "toggle sTAC" })
                app.Run(c);
            app.Run("tap Registrar");
        }

        [Fact]
        public void Register_two_accounts_and_the_page_says_when_a_field_is_empty_or_the_email_is_taken()
        {
            using var app = AtTutorial();
            app.Run("tap btnLogin");
            app.Run("tap goRegister");
            app.Run("type eEmail Ana@Example.com");
            // Run returns what the tap printed, so the empty-password message is checked without
            // polling.
            Assert.Contains("Debe de ingresar la contraseña", app.Run("tap Registrar"));
            app.Run("back");
            app.Run("tap btnLogin");

            Register(app, "Ana@Example.com", "secreta", "Ana");
            Assert.Contains("toast: Exito | Puedes entrar login", app.Transcript);
            // A successful registration returns to Login, so the next Register can start at once.
            app.WaitForPage("Login");
            Register(app, "beto@example.com", "clave2", "Beto");
            app.WaitForPage("Login");
            // This is the first e-mail in a different case, and it is refused, so the first
            // account keeps the password secreta and stays the only one with that e-mail.
            Register(app, "ana@example.com", "otra", "Ana2");
            app.WaitFor("Ya esta registrado correo");

            // The server keeps running beside the test, so its Store is read under the Sync lock.
            lock (app.Store.Sync)
            {
                Assert.Equal("secreta", app.Store.AccountByEmail("ana@example.com").Password);
                Assert.Equal("Beto", app.Store.AccountByEmail("beto@example.com").Name);
                Assert.Single(app.Store.Accounts, a => a.Email == "ana@example.com");
            }
        }

        [Fact]
        public void Log_in_with_a_wrong_then_the_right_password_shows_name_email_and_coins_from_the_server()
        {
            using var app = AtTutorial();
            // The coins are set on the server before login, so the 250 on MainPage must come from
            // the server's answer.
            lock (app.Store.Sync) app.Store.AccountByEmail("demo@quiniela.test").Coins = 250;
            app.Run("tap btnLogin");
            app.Run("type eEmail Demo@Quiniela.test");
            app.Run("type ePassword mala");
            app.Run("tap Continuar");
            app.WaitFor("lbMessage: Label \"La contraseña es incorrecta\"");

            // Only the password is retyped; eEmail keeps its text, and the e-mail is later shown
            // in lower case.
            app.Run("type ePassword demo");
            app.Run("tap Continuar");
            var main = app.WaitForPage("MainPage");
            Assert.Contains("lbUserName: Label \"Demo\"", main);
            Assert.Contains("lbUserEmail: Label \"demo@quiniela.test\"", main);
            Assert.Contains("btnUserCoins: Button \"250\"", main);
        }

        [Fact]
        public void Forgot_password_refuses_an_unknown_email_and_changes_a_known_one()
        {
            using var app = AtTutorial();
            app.Run("tap btnLogin");
            app.Run("tap goForgotPassword");
            app.Run("type eEmail nadie@example.com");
            app.Run("type eNewPassword nueva");
            app.Run("type eConfirmNewPassword nueva");
            // Both new-password fields stay filled, so only eEmail changes before the second send;
            // logging in with nueva afterwards proves the server saved the new password.
            Assert.Contains("Tu correo no esta registrado", app.Run("tap btnSend"));
            app.Run("type eEmail Demo@quiniela.test");
            Assert.Contains("alert: Correcto", app.Run("tap btnSend"));
            app.WaitForPage("Main");

            app.Run("tap btnLogin");
            app.Run("type eEmail demo@quiniela.test");
            app.Run("type ePassword nueva");
            app.Run("tap Continuar");
            Assert.Contains("lbUserName: Label \"Demo\"", app.WaitForPage("MainPage"));
        }

        [Fact]
        public void Facebook_sign_in_makes_an_account_once_and_logs_into_it_again()
        {
            using var app = AtTutorial();
            // The first pass makes the account from the facebook command and the second pass must
            // reuse it, so the test expects one welcome line and one account with FacebookId 9001.
            for (int i = 0; i < 2; i++)
            {
                app.Run("tap btnLogin");
                app.Run("tap imgFacebook");
                app.Run("facebook 9001 Carla carla@example.com");
                var main = app.WaitForPage("MainPage");
                Assert.Contains("lbUserName: Label \"Carla\"", main);
                Assert.Contains("lbUserEmail: Label \"carla@example.com\"", main);
                // This answer is given before the tap, as the reply to the confirmation that
                // btnLogout asks.
                app.Run("answer Si");
                app.Run("tap btnLogout");
                app.WaitForPage("Main");
            }
            Assert.Single(app.Transcript.Split('\n'), l => l.Contains("Bienvenido a Belbenix"));
            lock (app.Store.Sync) Assert.Single(app.Store.Accounts, a => a.FacebookId == "9001");
        }

        [Fact]
        public void A_guest_plays_from_the_tutorial_and_a_logged_in_user_starts_again_logged_in_until_logging_out()
        {
            using var app = AtTutorial();
            // A fresh properties file that Restart passes to the next phone, so any saved login
            // state comes from this test only.
            app.Phone.PropertiesFile = Path.Combine(Path.GetTempPath(), "phone-properties-" + System.Guid.NewGuid() + ".xml");
            app.Run("tap btnPlay");
            var guest = app.WaitForPage("MainPage");
            Assert.Contains("lbUserName: Label \"Invitado\"", guest);
            app.Run("tap btnLogout");
            app.WaitForPage("Login");
            app.Run("type eEmail demo@quiniela.test");
            app.Run("type ePassword demo");
            app.Run("tap Continuar");
            app.WaitForPage("MainPage");
            // The restarted app reads the saved login and opens on MainPage as Demo.
            app.Restart();
            Assert.Contains("lbUserName: Label \"Demo\"", app.WaitForPage("MainPage"));
            // Answering No cancels the logout, so MainPage stays on top.
            app.Run("answer No");
            app.Run("tap btnLogout");
            Assert.Equal("MainPage", AppHarness.TopPageName(app.Show()));
            app.Run("answer Si");
            app.Run("tap btnLogout");
            app.WaitForPage("Main");
            // A confirmed logout saves IsLoggedIn as false, so the next restart opens the
            // tutorial.
            Assert.False((bool)app.Phone.App.Properties["IsLoggedIn"]);
            app.Restart();
            app.WaitForPage("Main");
        }
    }
}
