// Stand-in for calendario.php: one round's matches for the Calendar and Results pages
// (Models/Ranking.cs Matches{match:[Match]}), in the shape partidodia.php answers. Goals are ""
// until the round's results are out; an unknown round answers no matches.
namespace Server.Endpoints
{
    [Php("calendario.php")]
    static class Calendario
    {
        public static void Map(PhpRoute r) => r
            // round (1–20) → {match:[{local, visitor, local_goals, visitor_goals, schedule, local_shield, visitor_shield}]}
            .On("round", q => new
            {
                match = q.Store.MatchesOf(q.Int("round", -1)).Select(m => Row(q.Store, m)).ToList(),
            });

        /// <summary>A match as the app's Models.Match reads it (also the matches of the day).</summary>
        internal static object Row(Store store, Match m) => new
        {
            local = m.Local,
            visitor = m.Visitor,
            local_goals = m.LocalGoals?.ToString() ?? "",
            visitor_goals = m.VisitorGoals?.ToString() ?? "",
            schedule = Store.SqlDate(m.Kickoff),
            local_shield = store.ShieldOf(m.Local),
            visitor_shield = store.ShieldOf(m.Visitor),
        };
    }
}
