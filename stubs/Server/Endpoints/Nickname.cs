// Stand-in for nickname.php: the signed-in user's data (Models/Register.cs UserData, UserId).
namespace Server.Endpoints
{
    [Php("nickname.php")]
    static class Nickname
    {
        public static void Map(PhpRoute r) => r
            // email, cuenta → UserData{id, nickname, coins, img, idOnesignal, statusOnesignal}
            .On("cuenta", q =>
            {
                var a = q.Store.AccountByEmail(q["email"]);
                if (a == null) return "0";
                return new { id = a.Id, nickname = a.Name, coins = a.Coins, img = a.Image ?? "", idOnesignal = a.IdOnesignal ?? "", statusOnesignal = a.StatusOnesignal };
            })
            // email, facebook → UserId{id, coins, idOnesignal, statusOnesignal}
            .On("facebook", q =>
            {
                var a = q.Store.AccountByEmail(q["email"]);
                if (a == null) return "0";
                return new { id = a.Id, coins = a.Coins, idOnesignal = a.IdOnesignal ?? "", statusOnesignal = a.StatusOnesignal };
            });
    }
}
