// Stand-in for posiciones.php: a group's table for the Positions page (Models/Positions.cs
// TablePositions{positions:[TablePosition]}), computed from the finished results of the group
// rounds (1–15) between the group's teams: 3 points a win, 1 a draw; ordered by points, goal
// difference, goals scored, then name. Every figure is text, as the model holds it.
namespace Server.Endpoints
{
    [Php("posiciones.php")]
    static class Posiciones
    {
        public const int LastGroupRound = 15;

        public static void Map(PhpRoute r) => r
            // group (A–H) → {positions:[{number, team, images, points, rounds, wins, draws, losses}]}
            .On("group", q =>
            {
                var teams = q.Store.Teams.Where(t => string.Equals(t.Group, q["group"], StringComparison.OrdinalIgnoreCase)).ToList();
                bool InGroup(string name) => teams.Any(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
                var played = q.Store.Matches.Where(m => m.RoundId <= LastGroupRound && m.HasResult && InGroup(m.Local) && InGroup(m.Visitor)).ToList();
                var rows = teams.Select(t =>
                {
                    var own = played.Select(m => string.Equals(m.Local, t.Name, StringComparison.OrdinalIgnoreCase) ? (gf: m.LocalGoals.Value, ga: m.VisitorGoals.Value)
                                               : string.Equals(m.Visitor, t.Name, StringComparison.OrdinalIgnoreCase) ? (gf: m.VisitorGoals.Value, ga: m.LocalGoals.Value)
                                               : ((int gf, int ga)?)null).Where(x => x != null).Select(x => x.Value).ToList();
                    int wins = own.Count(x => x.gf > x.ga), draws = own.Count(x => x.gf == x.ga);
                    return new { t, rounds = own.Count, wins, draws, losses = own.Count - wins - draws, points = 3 * wins + draws,
                                 diff = own.Sum(x => x.gf - x.ga), scored = own.Sum(x => x.gf) };
                }).OrderByDescending(x => x.points).ThenByDescending(x => x.diff).ThenByDescending(x => x.scored).ThenBy(x => x.t.Name).ToList();
                return new
                {
                    positions = rows.Select((x, i) => new
                    {
                        number = (i + 1).ToString(),
                        team = x.t.Name,
                        images = x.t.Shield,
                        points = x.points.ToString(),
                        rounds = x.rounds.ToString(),
                        wins = x.wins.ToString(),
                        draws = x.draws.ToString(),
                        losses = x.losses.ToString(),
                    }).ToList(),
                };
            });
    }
}
