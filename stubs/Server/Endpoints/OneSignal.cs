// Stand-in for onesignal.php: stores the push player id of a user (MainPage.registerOnesignal).
namespace Server.Endpoints
{
    [Php("onesignal.php")]
    static class OneSignal
    {
        public static void Map(PhpRoute r) => r
            // register, idOnesignal, idUsuario → "1" (stored; statusOnesignal becomes 1), "0" unknown user
            .On("register", q =>
            {
                var a = q.User("idUsuario");
                if (a == null || string.IsNullOrEmpty(q["idOnesignal"])) return "0";
                a.IdOnesignal = q["idOnesignal"];
                a.StatusOnesignal = 1;
                return "1";
            });
    }
}
