// Stand-in for partidodia.php (GET): the matches of the active round, for the main page's Home
// (Models/Ranking.cs Matches{match:[Match]}). schedule is a database date ("yyyy-MM-dd HH:mm:ss"),
// which Match.schedule reads with Convert.ToDateTime; goals are "" until the round's results are out.
namespace Server.Endpoints
{
    [Php("partidodia.php")]
    static class PartidoDia
    {
        public static void Map(PhpRoute r) => r.Otherwise(q =>
        {
            var round = q.Store.CurrentRound();
            var matches = round == null ? new List<Match>() : q.Store.MatchesOf(round.Id).ToList();
            return new
            {
                match = matches.Select(m => Calendario.Row(q.Store, m)).ToList(),
            };
        });
    }
}
