// Stand-in for cuentadefacebook.php: sign-in with Facebook (Login.FacebookData).
namespace Server.Endpoints
{
    [Php("cuentadefacebook.php")]
    static class CuentaDeFacebook
    {
        public static void Map(PhpRoute r) => r
            // name, email, idFacebook, login → "1" new account, "2" existing one (by e-mail)
            .On("login", q =>
            {
                string email = q["email"]?.Trim();
                if (string.IsNullOrEmpty(email)) return "0";
                var a = q.Store.AccountByEmail(email);
                if (a != null)
                {
                    if (string.IsNullOrEmpty(a.FacebookId)) a.FacebookId = q["idFacebook"];
                    return "2";
                }
                a = q.Store.AddAccount(q["name"], email, null);
                a.FacebookId = q["idFacebook"];
                return "1";
            });
    }
}
