// Stand-in for individualQuinielaResultJson.php: the result of one individual pool of a finished round,
// computed from its stored picks against the seeded results.
namespace Server.Endpoints
{
    [Php("individualQuinielaResultJson.php")]
    static class IndividualQuinielaResultJson
    {
        // idUsuario, idJornada, numero (no action key) → {resultado[{partido1..9 "acierto"|"noacierto"|"", acierto, noacierto, puntos, …}]};
        // an empty list while the pool is missing or the round has no results yet.
        public static void Map(PhpRoute r) => r.Otherwise(q =>
        {
            var pool = q.Store.IndividualPool(q.Int("idUsuario", -1), q.Int("idJornada"), q["numero"]);
            var result = pool == null ? null : q.Store.IndividualResult(pool);
            if (result is not { } res) return new { resultado = new object[0] };
            string Slot(int k) => k <= res.Slots.Count ? res.Slots[k - 1] : "";
            return new
            {
                resultado = new[]
                {
                    new
                    {
                        idIndividualQuinielaResultados = (q.Store.IndividualPools.IndexOf(pool) + 1).ToString(),
                        idUsuario_id = pool.UserId.ToString(), idJornada_id = pool.RoundId.ToString(), numero = pool.Numero,
                        partido1 = Slot(1), partido2 = Slot(2), partido3 = Slot(3), partido4 = Slot(4), partido5 = Slot(5),
                        partido6 = Slot(6), partido7 = Slot(7), partido8 = Slot(8), partido9 = Slot(9),
                        acierto = res.Hits.ToString(), noacierto = res.Misses.ToString(), puntos = res.Hits.ToString(), existe = "1",
                    },
                },
            };
        });
    }
}
