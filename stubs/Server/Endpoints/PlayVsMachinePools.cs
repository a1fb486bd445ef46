// Stand-in for playVsMachine.php, the pools against the machine (PoolsMachine, HomePoolsMachine, TransparentPVM,
// PoolsMachineSJ): a pool is bought with coins for one round, holds one pick per match, and its result counts the
// picks against the seeded results. The app numbers a round's matches round*10+1, +2, … (by kickoff); a pool's
// numero counts from 0 within the user's round (the first pool the app opens is numero 0).
namespace Server.Endpoints
{
    [Php("playVsMachine.php")]
    static class PlayVsMachinePools
    {
        public static void Map(PhpRoute r) => r
            // idJornada, loadMatches → {partidos[{idPartido, descripcionJornada, Local, LocalImagen, Visitante, VisitanteImagen}]}
            .On("loadMatches", q => new
            {
                partidos = Slots(q.Store, q.Int("idJornada")).Select(s => new
                {
                    idPartido = s.id,
                    descripcionJornada = s.match.Round.Name,
                    Local = s.match.Local,
                    LocalImagen = q.Store.ShieldOf(s.match.Local),
                    Visitante = s.match.Visitor,
                    VisitanteImagen = q.Store.ShieldOf(s.match.Visitor),
                }).ToList(),
            })
            // idUsuario, idJornada[, numero], existPlayVsMachine → with numero: 1 when that pool holds picks, else 0;
            // without: how many pools the user holds in the round
            .On("existPlayVsMachine", q => q.Has("numero")
                ? (Pool(q)?.Picks.Count > 0 ? 1 : 0)
                : PoolsOf(q).Count())
            // idUsuario, idJornada, coins, howManyCoins, buyPools → 1 (the stake is debited, a pool added), 0 too few coins
            .On("buyPools", q =>
            {
                var user = q.User("idUsuario");
                int stake = q.Int("howManyCoins"), round = q.Int("idJornada");
                if (user == null || q.Store.RoundById(round) == null || stake <= 0 || user.Coins < stake) return 0;
                user.Coins -= stake;
                var mine = PoolsOf(q).ToList();
                q.Store.MachinePools.Add(new MachinePool
                {
                    Id = q.Store.MachinePools.Count == 0 ? 1 : q.Store.MachinePools.Max(p => p.Id) + 1,
                    UserId = user.Id, RoundId = round, Stake = stake,
                    Numero = mine.Count == 0 ? 0 : mine.Max(p => p.Numero) + 1,
                });
                return 1;
            })
            // idUsuario, idJornada, NumberPoolsMachine → the numero of the user's newest pool in the round
            .On("NumberPoolsMachine", q => PoolsOf(q).Select(p => p.Numero).DefaultIfEmpty(0).Max())
            // idUsuario, idJornada, loadNumberPools → the name the next pool will have
            .On("loadNumberPools", q => "Quiniela " + (PoolsOf(q).Count() + 1))
            // idUsuario, idJornada, loadListPoolsMachine → {listPoolsMachine[{idMachine, idUsuario_id, idJornada_id, getCoins, numero, numberPools}]}
            .On("loadListPoolsMachine", q => new
            {
                listPoolsMachine = PoolsOf(q).OrderBy(p => p.Numero).Select(p => new
                {
                    idMachine = p.Id.ToString(),
                    idUsuario_id = p.UserId.ToString(),
                    idJornada_id = p.RoundId.ToString(),
                    getCoins = p.Stake.ToString(),
                    numero = p.Numero.ToString(),
                    numberPools = Name(p),
                }).ToList(),
            })
            // idUsuario, idJornada, numero, loadNamePoolsMachine → {idMaquina, idUsuario_id, idJornada_id, getCoins, numero, numeroQuiniela}
            .On("loadNamePoolsMachine", q => Pool(q) is not MachinePool p ? "" : new
            {
                idMaquina = p.Id.ToString(),
                idUsuario_id = p.UserId.ToString(),
                idJornada_id = p.RoundId.ToString(),
                getCoins = p.Stake.ToString(),
                numero = p.Numero.ToString(),
                numeroQuiniela = Name(p),
            })
            // idUsuario, loadExistPoolsMachine → {existPoolsMachines[{jornada1 … jornada20}]}: the user's pools per round
            .On("loadExistPoolsMachine", q =>
            {
                var row = new Dictionary<string, int>();
                for (int n = 1; n <= 20; n++)
                    row["jornada" + n] = q.Store.MachinePools.Count(p => p.UserId == q.Int("idUsuario") && p.RoundId == n);
                return new { existPoolsMachines = new[] { row } };
            })
            // idUsuario, idJornada, numero, idPartidoP1…8, selectionP1…8 (local/empate/visitante), savePools → 1
            .On("savePools", Save)
            .On("updatePoolsMachine", Save)
            // idUsuario, idJornada, numero, loadPools → {quiniela[{idJornada_id, idPartido, valor}]}
            .On("loadPools", q => new
            {
                quiniela = (Pool(q)?.Picks ?? new()).OrderBy(x => x.Key).Select(x => new
                {
                    idJornada_id = q.Int("idJornada").ToString(),
                    idPartido = x.Key,
                    valor = x.Value,
                }).ToList(),
            })
            // idUsuario, idJornada, numero, loadResultPoolsMachine → {result[{partido1…8: acierto/noacierto, acierto, noacierto, coins, …}]}
            .On("loadResultPoolsMachine", q =>
            {
                var p = Pool(q);
                if (p == null) return new { result = new List<Dictionary<string, string>>() };
                var slots = Slots(q.Store, p.RoundId);
                var row = new Dictionary<string, string>
                {
                    ["idIndividualQuinielaResultados"] = p.Id.ToString(), ["idUsuario_id"] = p.UserId.ToString(),
                    ["idJornada_id"] = p.RoundId.ToString(), ["numero"] = p.Numero.ToString(), ["existe"] = "1",
                };
                int hits = 0;
                for (int k = 1; k <= 9; k++) row["partido" + k] = "";
                foreach (var (id, match) in slots)
                {
                    p.Picks.TryGetValue(id, out var pick);
                    bool hit = match.Outcome != null && pick == Pick(match.Outcome);
                    if (hit) hits++;
                    row["partido" + (id % 10)] = hit ? "acierto" : "noacierto";
                }
                row["acierto"] = hits.ToString();
                row["noacierto"] = (slots.Count - hits).ToString();
                row["puntos"] = hits.ToString();
                row["coins"] = Won(p.Stake, hits, slots.Count).ToString();
                return new { result = new[] { row } };
            })
            // idUsuario, idJornada, numero, removePoolsMachine → 1 (the pool and its picks go; the stake is not returned), 0 unknown
            .On("removePoolsMachine", q => Pool(q) is MachinePool p && q.Store.MachinePools.Remove(p) ? 1 : 0);

        /// <summary>Coins a pool wins: twice the stake for all picks right, in proportion for fewer.</summary>
        public static int Won(int stake, int hits, int matches) => matches == 0 ? 0 : 2 * stake * hits / matches;

        static object Save(PhpRequest q)
        {
            var p = Pool(q);
            if (p == null) return 0;
            var slots = Slots(q.Store, p.RoundId).Select(s => s.id).ToHashSet();
            for (int k = 1; k <= 8; k++)
            {
                string choice = q["selectionP" + k];
                if (int.TryParse(q["idPartidoP" + k], out int id) && slots.Contains(id) && Pick(choice) != null)
                    p.Picks[id] = choice;
            }
            return 1;
        }

        /// <summary>The app's pick word for an outcome ("L"/"E"/"V"), or the word itself when it is one.</summary>
        static string Pick(string s) => s switch
        {
            "L" or "local" => "local",
            "E" or "empate" => "empate",
            "V" or "visitante" => "visitante",
            _ => null,
        };

        static string Name(MachinePool p) => "Quiniela " + (p.Numero + 1);

        /// <summary>The round's matches with the ids the app gives them (round*10 + 1…8).</summary>
        static List<(int id, Match match)> Slots(Store s, int round) =>
            s.MatchesOf(round).Take(8).Select((m, i) => (round * 10 + i + 1, m)).ToList();

        static IEnumerable<MachinePool> PoolsOf(PhpRequest q) =>
            q.Store.MachinePools.Where(p => p.UserId == q.Int("idUsuario") && p.RoundId == q.Int("idJornada"));

        static MachinePool Pool(PhpRequest q) => PoolsOf(q).FirstOrDefault(p => p.Numero == q.Int("numero", -1));
    }

    public class MachinePool
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int RoundId { get; set; }
        public int Numero { get; set; }
        public int Stake { get; set; }
        /// <summary>idPartido (round*10 + slot) → local / empate / visitante.</summary>
        public Dictionary<int, string> Picks { get; } = new();
    }
}

namespace Server
{
    public partial class Store
    {
        /// <summary>The pools against the machine (playVsMachine.php).</summary>
        public List<Endpoints.MachinePool> MachinePools { get; } = new();
    }
}
