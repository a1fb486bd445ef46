// Stand-in for requestPuAndPr.php: a user's pending invitations to public pools (public.php) and to group pools
// (group.php) in one list; "modo" tells them apart and idIPuAndPr is the invitation's id in its own service.
namespace Server.Endpoints
{
    [Php("requestPuAndPr.php")]
    static class RequestPuAndPr
    {
        public static void Map(PhpRoute r) => r
            // idUsuario_invitado, requestPuAndPr → {requestPuAndPr[{modo ("Publico"/"Grupal"), idIPuAndPr, idUsuario_crear, nameCreate,
            // namePools, prize, prizeS, coins, room, idUsuario_invitado, jornada1–17}]}
            .On("requestPuAndPr", q =>
            {
                int user = q.Int("idUsuario_invitado", -1);
                var list = new List<Dictionary<string, object>>();
                foreach (var i in q.Store.PendingPublicInvites(user))
                {
                    var p = q.Store.PublicPoolByRoom(i.Room);
                    list.Add(Row("Publico", i.Id, p.CreatorId, q.Store.AccountById(p.CreatorId)?.Name, p.Name, p.Prize, p.PrizeText, p.Stake, p.Room, user, p.Rounds));
                }
                foreach (var i in q.Store.PendingGroupInvites(user))
                {
                    var g = q.Store.GroupByRoom(i.Room);
                    list.Add(Row("Grupal", i.Id, g.CreatorId, g.CreatorName, g.Name, g.Prize, g.PrizeText, g.Stake, g.Room, user, g.Rounds));
                }
                return new { requestPuAndPr = list };
            });

        static Dictionary<string, object> Row(string modo, int id, int creator, string creatorName, string name, int prize, string prizeText,
                                              int stake, int room, int user, HashSet<int> rounds)
        {
            var row = new Dictionary<string, object>
            {
                ["modo"] = modo, ["idIPuAndPr"] = id, ["idUsuario_crear"] = creator, ["nameCreate"] = creatorName ?? "", ["namePools"] = name,
                ["prize"] = prize, ["prizeS"] = prizeText, ["coins"] = stake, ["room"] = room, ["idUsuario_invitado"] = user,
            };
            for (int n = 1; n <= 17; n++) row["jornada" + n] = rounds.Contains(n) ? 1 : 0;
            return row;
        }
    }
}
