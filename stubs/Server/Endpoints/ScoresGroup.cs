// Stand-in for scores.php's group boards (ScoresGroup, TransparentScoresGroup): the user's groups and one group's
// table of members by points. Groups, picks and scores are Group.cs's store.
namespace Server.Endpoints
{
    [Php("scores.php")]
    static class ScoresGroup
    {
        public static void Map(PhpRoute r) => r
            // idUsuario, listScoreGroup → {listScoreGroup[{room, namePools, prize, nameCreate, statusGroup}]}
            .On("listScoreGroup", q => new
            {
                listScoreGroup = q.Store.GroupsOf(q.Int("idUsuario", -1)).Select(g => new
                {
                    room = g.Room.ToString(), namePools = g.Name, prize = g.PrizeText, nameCreate = g.CreatorName, statusGroup = "1",
                }).ToList(),
            })
            // idUsuario, room, myScoreGroup → {scoreGroup[{room, namePools, prize, nameCreate, idUsuario_crear, statusGroup,
            // scoresFriends[{rank, name, success, fail, points, idUsuario_id}]}]}, members by points
            .On("myScoreGroup", q =>
            {
                var g = q.Store.GroupByRoom(q.Int("room", -1));
                if (g == null || !g.Members.Contains(q.Int("idUsuario", -1))) return new { scoreGroup = new List<object>() };
                var members = g.Members.Select(id => (id, score: q.Store.GroupScore(g, id)))
                    .OrderByDescending(m => m.score.points).ThenBy(m => m.id).ToList();
                return new
                {
                    scoreGroup = new List<object>
                    {
                        new
                        {
                            room = g.Room.ToString(), namePools = g.Name, prize = g.PrizeText, nameCreate = g.CreatorName,
                            idUsuario_crear = g.CreatorId.ToString(), statusGroup = "1",
                            scoresFriends = members.Select((m, i) => new
                            {
                                rank = (i + 1).ToString(), name = q.Store.AccountById(m.id)?.Name ?? "", success = m.score.hits.ToString(),
                                fail = m.score.misses.ToString(), points = m.score.points.ToString(), idUsuario_id = m.id.ToString(),
                            }).ToList(),
                        },
                    },
                };
            });
    }
}
