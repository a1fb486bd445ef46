// Stand-in for cuenta.php: e-mail accounts (Login, Register, ForgotPasswordSendEmail).
namespace Server.Endpoints
{
    [Php("cuenta.php")]
    static class Cuenta
    {
        public const string Welcome = "Bienvenido";           // Settings.LOGIN_SUCCESS
        public const string UnknownEmail = "El correo no está registrado";
        public const string WrongPassword = "La contraseña es incorrecta";

        public static void Map(PhpRoute r) => r
            // correo, password, login → "Bienvenido" or the error text Login shows
            .On("login", q =>
            {
                var a = q.Store.AccountByEmail(q["correo"]);
                if (a == null) return UnknownEmail;
                return a.Password != null && a.Password == q["password"] ? Welcome : WrongPassword;
            })
            // correo, password, nombre, register → "correcto" / "incorrecto" (e-mail taken)
            .On("register", q =>
            {
                string email = q["correo"]?.Trim(), password = q["password"], name = q["nombre"]?.Trim();
                if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(name))
                    return "error: faltan datos";
                if (q.Store.AccountByEmail(email) != null) return "incorrecto";
                q.Store.AddAccount(name, email, password);
                return "correcto";
            })
            // email, verifyEmail → "1" when the account exists, else "0"
            .On("verifyEmail", q => q.Store.AccountByEmail(q["email"]) != null ? "1" : "0")
            // email, newPassword, forgotPassword → "1" (password changed), "0" unknown e-mail
            .On("forgotPassword", q =>
            {
                var a = q.Store.AccountByEmail(q["email"]);
                if (a == null || string.IsNullOrEmpty(q["newPassword"])) return "0";
                a.Password = q["newPassword"];
                return "1";
            });
    }
}
