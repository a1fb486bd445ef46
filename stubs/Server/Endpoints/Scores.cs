// Stand-in for scores.php: a player's points over the individual pools, and the overall ranking
// (players with an individual pool, most points first; a hit is a point).
namespace Server.Endpoints
{
    [Php("scores.php")]
    static class Scores
    {
        public static void Map(PhpRoute r) => r
            // idUsuario, myScore → {score[{points, success, fail, rank}]}
            .On("myScore", q =>
            {
                var me = q.Store.IndividualScore(q.Int("idUsuario", -1));
                var rank = Ranking(q.Store).FirstOrDefault(x => x.Id == q.Int("idUsuario", -1)).Rank;
                return new { score = new[] { new { points = me.Points.ToString(), success = me.Hits.ToString(), fail = me.Misses.ToString(), rank = rank.ToString() } } };
            })
            // rankAll → {rank[{rank, nombre, puntos}]}
            .On("rankAll", q => new
            {
                rank = Ranking(q.Store).Select(x => new { rank = x.Rank.ToString(), nombre = x.Name, puntos = x.Points.ToString() }).ToList(),
            });

        /// <summary>Players with an individual pool by points (ties share a rank), then by name.</summary>
        static List<(int Id, string Name, int Points, int Rank)> Ranking(Store store)
        {
            var rows = store.IndividualPools.Select(p => p.UserId).Distinct().Select(store.AccountById).Where(a => a != null)
                .Select(a => (a.Id, a.Name, Points: store.IndividualScore(a.Id).Points)).ToList();
            return rows.OrderByDescending(x => x.Points).ThenBy(x => x.Name)
                .Select(x => (x.Id, x.Name, x.Points, 1 + rows.Count(o => o.Points > x.Points))).ToList();
        }
    }
}
