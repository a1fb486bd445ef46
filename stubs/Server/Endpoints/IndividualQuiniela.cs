// Stand-in for individualQuiniela.php: a user's individual pools (up to five per round, "numero" 0–4).
// The app names a match idPartido = round × 10 + slot (slot 1–8 in kickoff order); picks are
// "local" / "empate" / "visitante". Picks are taken only while the round is open.
namespace Server.Endpoints
{
    [Php("individualQuiniela.php")]
    static class IndividualQuiniela
    {
        public static void Map(PhpRoute r) => r
            // idJornada, cargarPartidos → {partidos[{idPartido, descripcionJornada, Local, LocalImagen, Visitante, VisitanteImagen}]}
            .On("cargarPartidos", q =>
            {
                var round = q.Store.RoundById(q.Int("idJornada"));
                var matches = round == null ? new List<Match>() : q.Store.MatchesOf(round.Id).ToList();
                return new
                {
                    partidos = matches.Select(m => new
                    {
                        idPartido = q.Store.AppMatchId(m),
                        descripcionJornada = round.Name,
                        Local = m.Local,
                        LocalImagen = q.Store.ShieldOf(m.Local),
                        Visitante = m.Visitor,
                        VisitanteImagen = q.Store.ShieldOf(m.Visitor),
                    }).ToList(),
                };
            })
            // idUsuario, idJornada, numero, cargar → {quiniela[{idJornada_id, idPartido, valor}]}
            .On("cargar", q =>
            {
                var pool = q.Store.IndividualPool(q.Int("idUsuario", -1), q.Int("idJornada"), q["numero"]);
                return new
                {
                    quiniela = (pool?.Picks ?? new Dictionary<int, string>()).OrderBy(p => p.Key)
                        .Select(p => new { idJornada_id = pool.RoundId.ToString(), idPartido = p.Key, valor = p.Value }).ToList(),
                };
            })
            // idUsuario, idJornada, numero, idPartidoP1..8, selectionP1..8, guardar → "1" saved, "0" refused
            .On("guardar", q => Save(q, create: true))
            // the same with actualizar → "1" saved, "0" refused (no such pool, or the round is closed)
            .On("actualizar", q => Save(q, create: false))
            // idUsuario, idJornada, numero, eliminar → "0" deleted, "1" no such pool
            .On("eliminar", q =>
            {
                var pool = q.Store.IndividualPool(q.Int("idUsuario", -1), q.Int("idJornada"), q["numero"]);
                if (pool == null) return "1";
                q.Store.IndividualPools.Remove(pool);
                return "0";
            })
            // idUsuario, idJornada[, numero], existeQuiniela → "1" when that pool (any pool without numero) exists, else "0"
            .On("existeQuiniela", q =>
                q.Store.IndividualPools.Any(p => p.UserId == q.Int("idUsuario", -1) && p.RoundId == q.Int("idJornada")
                                                 && (!q.Has("numero") || p.Numero == q["numero"])) ? "1" : "0")
            // email, idJornada, existeCasaQuinielaIndividual → {numeros[{numero1..numero5}]}: 1 where pool 0..4 exists
            .On("existeCasaQuinielaIndividual", q =>
            {
                var user = q.Store.AccountByEmail(q["email"]);
                int round = q.Int("idJornada");
                int Has(int n) => user != null && q.Store.IndividualPool(user.Id, round, n.ToString()) != null ? 1 : 0;
                return new { numeros = new[] { new { numero1 = Has(0), numero2 = Has(1), numero3 = Has(2), numero4 = Has(3), numero5 = Has(4) } } };
            });

        static string Save(PhpRequest q, bool create)
        {
            var user = q.User("idUsuario");
            var round = q.Store.RoundById(q.Int("idJornada"));
            string numero = string.IsNullOrEmpty(q["numero"]) ? "0" : q["numero"];
            if (user == null || round == null || !round.IsOpen) return "0";
            var pool = q.Store.IndividualPool(user.Id, round.Id, numero);
            if (pool == null)
            {
                if (!create) return "0";
                pool = new IndividualPoolEntry { UserId = user.Id, RoundId = round.Id, Numero = numero };
                q.Store.IndividualPools.Add(pool);
            }
            for (int k = 1; k <= 8; k++)
            {
                string valor = q["selectionP" + k];
                if (int.TryParse(q["idPartidoP" + k], out int idPartido) && q.Store.MatchByAppId(idPartido) is Match m
                    && m.RoundId == round.Id && (valor == "local" || valor == "empate" || valor == "visitante"))
                    pool.Picks[idPartido] = valor;
            }
            return "1";
        }
    }
}

namespace Server
{
    public partial class Store
    {
        public List<IndividualPoolEntry> IndividualPools { get; } = new();

        public IndividualPoolEntry IndividualPool(int userId, int roundId, string numero) =>
            IndividualPools.FirstOrDefault(p => p.UserId == userId && p.RoundId == roundId && p.Numero == (string.IsNullOrEmpty(numero) ? "0" : numero));

        /// <summary>The id the app gives a match: round × 10 + its slot (1-based, kickoff order).</summary>
        public int AppMatchId(Match m) => m.RoundId * 10 + MatchesOf(m.RoundId).ToList().IndexOf(m) + 1;

        public Match MatchByAppId(int appId) => MatchesOf(appId / 10).Skip(appId % 10 - 1).FirstOrDefault();

        /// <summary>Per slot "acierto" / "noacierto" of a pool whose round has its results, with hits and misses
        /// (a match without a pick is a miss); null while the round's results are not out.</summary>
        public (List<string> Slots, int Hits, int Misses)? IndividualResult(IndividualPoolEntry pool)
        {
            if (RoundById(pool.RoundId) is not { IsFinished: true }) return null;
            var slots = new List<string>();
            foreach (var m in MatchesOf(pool.RoundId))
            {
                pool.Picks.TryGetValue(AppMatchId(m), out var valor);
                string pick = valor == "local" ? "L" : valor == "empate" ? "E" : valor == "visitante" ? "V" : null;
                slots.Add(pick != null && pick == m.Outcome ? "acierto" : "noacierto");
            }
            int hits = slots.Count(s => s == "acierto");
            return (slots, hits, slots.Count - hits);
        }

        /// <summary>A player's hits and misses over all individual pools of rounds with results; a hit is a point.</summary>
        public (int Points, int Hits, int Misses) IndividualScore(int userId)
        {
            int hits = 0, misses = 0;
            foreach (var pool in IndividualPools.Where(p => p.UserId == userId))
                if (IndividualResult(pool) is { } r) { hits += r.Hits; misses += r.Misses; }
            return (hits, hits, misses);
        }
    }

    public class IndividualPoolEntry
    {
        public int UserId { get; set; }
        public int RoundId { get; set; }
        /// <summary>"0".."4": the pool's place among the user's five pools of the round.</summary>
        public string Numero { get; set; }
        /// <summary>App match id → "local" / "empate" / "visitante".</summary>
        public Dictionary<int, string> Picks { get; } = new();
    }
}
