// Stand-in for public.php: public pools (Settings.PUBLIC). A creator pays 200 coins plus a stake to open a
// pool for some rounds and may invite friends; anyone can find it in the public list and buy in (the stake),
// an invited user accepts (pays the stake) or declines; members pick per round; results, hits and points come
// from the stored picks against the seeded results. The app names a round's matches round×10+slot (round 3:
// 31, 32 …), slots in kickoff order.
using System.Text.Json;

namespace Server.Endpoints
{
    [Php("public.php")]
    static class Public
    {
        public static void Map(PhpRoute r) => r
            // idUsuario, thereAreCoins → the coin balance
            .On("thereAreCoins", q => q.User("idUsuario")?.Coins ?? 0)
            // idUsuario, loadMyPoolsPublic → {loadMyPoolsPublic[{idUsuario_crear, namePools, prize, prizeS, room, coinsForPools, totalCoins, jornada1–17}]}
            .On("loadMyPoolsPublic", q => new
            {
                loadMyPoolsPublic = q.Store.PublicPools.Where(p => p.Members.Contains(q.Int("idUsuario", -1))).Select(p => Row(p, new()
                {
                    ["coinsForPools"] = p.Stake, ["totalCoins"] = p.Stake * p.Members.Count,
                })).ToList(),
            })
            // idUsuario_id, requestInvite → the number of pending invitations
            .On("requestInvite", q => q.Store.PendingPublicInvites(q.Int("idUsuario_id", -1)).Count().ToString())
            // id, email, name, image, namePools, prize, coinsPPu, buyPPu, jornada1–20, createPublic →
            // {success, idUsuario_crear, nameCreate, emailCreate, namePools, prize, prizeS, coins, room, jornada1–17}
            // (success 1: pool made, creator debited buy + stake; 0: unknown creator or too few coins)
            .On("createPublic", q =>
            {
                var creator = q.User("id");
                int stake = q.Int("coinsPPu"), buy = q.Int("buyPPu");
                if (creator == null || creator.Coins < stake + buy) return new Dictionary<string, object> { ["success"] = 0 };
                creator.Coins -= stake + buy;
                var p = new PublicPool
                {
                    Room = q.Store.PublicPools.Count == 0 ? 1 : q.Store.PublicPools.Max(x => x.Room) + 1,
                    CreatorId = creator.Id, Name = q["namePools"] ?? "", Prize = q.Int("prize"), Stake = stake,
                    Rounds = Enumerable.Range(1, 20).Where(n => q.Int("jornada" + n) == 1).ToHashSet(),
                };
                p.Members.Add(creator.Id);
                q.Store.PublicPools.Add(p);
                return Row(p, new()
                {
                    ["success"] = 1, ["nameCreate"] = creator.Name, ["emailCreate"] = creator.Email, ["coins"] = p.Stake,
                });
            })
            // idUsuario_crear, room, friends={"sendFriends":[{idUsuario,name,email}]} (and the pool's fields), sendFriends →
            // "1" (the friends are invited), "0" unknown pool / not its creator / bad list
            .On("sendFriends", q =>
            {
                var p = q.Store.PublicPoolByRoom(q.Int("room", -1));
                if (p == null || p.CreatorId != q.Int("idUsuario_crear", -1)) return "0";
                List<int> friends;
                try
                {
                    using var doc = JsonDocument.Parse(q["friends"] ?? "");
                    friends = doc.RootElement.GetProperty("sendFriends").EnumerateArray()
                        .Select(f => int.TryParse(f.GetProperty("idUsuario").ToString(), out var n) ? n : -1).ToList();
                }
                catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException) { return "0"; }
                foreach (var id in friends.Distinct())
                    if (!p.Members.Contains(id) && q.Store.AccountById(id) != null && !q.Store.PendingPublicInvites(id).Any(i => i.Room == p.Room))
                        q.Store.PublicInvites.Add(new PublicInvite { Id = ++q.Store.LastPublicInviteId, Room = p.Room, UserId = id });
                return "1";
            })
            // idUsuario_invitado, loadRequestInvite → {request[{idIPublico, idUsuario_crear, nameCreate, namePools, prize, prizeS, coins, room, idUsuario_invitado, jornada1–17}]}
            .On("loadRequestInvite", q => new
            {
                request = q.Store.PendingPublicInvites(q.Int("idUsuario_invitado", -1)).Select(i =>
                {
                    var p = q.Store.PublicPoolByRoom(i.Room);
                    return Row(p, new()
                    {
                        ["idIPublico"] = i.Id, ["nameCreate"] = q.Store.AccountById(p.CreatorId)?.Name ?? "", ["coins"] = p.Stake,
                        ["idUsuario_invitado"] = i.UserId,
                    });
                }).ToList(),
            })
            // idIPublico, idUsuario_invitado, RequestInviteAccept → 1 the pool is gone, 2 joined (stake paid), 3 too few coins
            .On("RequestInviteAccept", q =>
            {
                var i = q.Store.PublicInvites.FirstOrDefault(x => x.Id == q.Int("idIPublico", -1));
                var p = i == null ? null : q.Store.PublicPoolByRoom(i.Room);
                var a = i == null ? null : q.Store.AccountById(i.UserId);
                if (p == null || a == null)
                {
                    if (i != null) q.Store.PublicInvites.Remove(i);
                    return 1;
                }
                if (!p.Members.Contains(a.Id))
                {
                    if (a.Coins < p.Stake) return 3;
                    a.Coins -= p.Stake;
                    p.Members.Add(a.Id);
                }
                q.Store.PublicInvites.Remove(i);
                return 2;
            })
            // idIPublico, RequestInviteNoAccept → 1 (the invitation is dropped), 0 unknown
            .On("RequestInviteNoAccept", q => q.Store.PublicInvites.RemoveAll(x => x.Id == q.Int("idIPublico", -1)) > 0 ? 1 : 0)
            // loadListOfPublic → {loadListOfPublic[{idLOPublic, idUsuario_crear, nameCreate, emailCreate, imageCreate, namePools, prize, prizeS, coins, room, jornada1–17}]}
            .On("loadListOfPublic", q => new
            {
                loadListOfPublic = q.Store.PublicPools.Select(p =>
                {
                    var c = q.Store.AccountById(p.CreatorId);
                    return Row(p, new()
                    {
                        ["idLOPublic"] = p.Room, ["nameCreate"] = c?.Name ?? "", ["emailCreate"] = c?.Email ?? "",
                        ["imageCreate"] = c?.Image ?? "", ["coins"] = p.Stake,
                    });
                }).ToList(),
            })
            // idUsuario_crear, room, loadHowManyPeople → the number of members
            .On("loadHowManyPeople", q => (q.Store.PublicPoolByRoom(q.Int("room", -1))?.Members.Count ?? 0).ToString())
            // idUsuario, room (and the pool's fields), buyPoolsPublic → 0 too few coins (or no such pool), 1 already in, 2 joined (stake paid)
            .On("buyPoolsPublic", q =>
            {
                var p = q.Store.PublicPoolByRoom(q.Int("room", -1));
                var a = q.User("idUsuario");
                if (p == null || a == null) return 0;
                if (p.Members.Contains(a.Id)) return 1;
                if (a.Coins < p.Stake) return 0;
                a.Coins -= p.Stake;
                p.Members.Add(a.Id);
                q.Store.PublicInvites.RemoveAll(i => i.Room == p.Room && i.UserId == a.Id);
                return 2;
            })
            // idJornada, loadMatches → {partidos[{idPartido, descripcionJornada, Local, LocalImagen, Visitante, VisitanteImagen}]}
            .On("loadMatches", q => new
            {
                partidos = q.Store.PublicRoundMatches(q.Int("idJornada")).Select(s => new
                {
                    idPartido = s.id, descripcionJornada = s.match.Round.Name, Local = s.match.Local, LocalImagen = q.Store.ShieldOf(s.match.Local),
                    Visitante = s.match.Visitor, VisitanteImagen = q.Store.ShieldOf(s.match.Visitor),
                }).ToList(),
            })
            // idUsuario, idJornada, room, existPools → "1" picks saved, "0" none
            .On("existPools", q => q.Store.PublicPicksOf(q.Int("room", -1), q.Int("idUsuario", -1), q.Int("idJornada")).Any() ? "1" : "0")
            // idUsuario, idPartidoP1–8, selectionP1–8, room, idJornada, savePoolsPublic → "1", "0" (not a member / round closed)
            .On("savePoolsPublic", q => SavePicks(q))
            // the same fields, saveUpdatePoolsPublic → "1" (picks replaced), "0"
            .On("saveUpdatePoolsPublic", q => SavePicks(q))
            // idUsuario, idJornada, room, loadPools → {quiniela[{idJornada_id, idPartido, valor}]}
            .On("loadPools", q => new
            {
                quiniela = q.Store.PublicPicksOf(q.Int("room", -1), q.Int("idUsuario", -1), q.Int("idJornada"))
                    .Select(p => new { idJornada_id = p.Round.ToString(), idPartido = p.Match, valor = p.Value }).ToList(),
            })
            // idUsuario, idJornada, room, loadResult → {resultado[{partido1–8 ("acierto"/"noacierto", "" no match), acierto, noacierto, puntos}]}
            .On("loadResult", q =>
            {
                var list = new List<Dictionary<string, object>>();
                var p = q.Store.PublicPoolByRoom(q.Int("room", -1));
                if (p != null && p.Members.Contains(q.Int("idUsuario", -1)))
                    list.Add(q.Store.PublicRoundResult(p.Room, q.Int("idUsuario", -1), q.Int("idJornada")).row);
                return new { resultado = list };
            })
            // idUsuario, idUsuario_crear, room, loadPeolpePointsPublic → {publicPeoplePoints[{rank, name, points}]} (by points)
            .On("loadPeolpePointsPublic", q =>
            {
                var p = q.Store.PublicPoolByRoom(q.Int("room", -1));
                var members = p == null ? new List<(int id, int points)>()
                    : p.Members.Select(id => (id, points: q.Store.PublicPoints(p, id))).OrderByDescending(m => m.points).ThenBy(m => m.id).ToList();
                return new
                {
                    publicPeoplePoints = members.Select((m, i) => new { rank = i + 1, name = q.Store.AccountById(m.id)?.Name ?? "", points = m.points }).ToList(),
                };
            })
            // idUsuario, room, loadUserPoints → {publicUserPoints[{points}]}
            .On("loadUserPoints", q =>
            {
                var p = q.Store.PublicPoolByRoom(q.Int("room", -1));
                int id = q.Int("idUsuario", -1);
                return new
                {
                    publicUserPoints = p == null || !p.Members.Contains(id) ? new List<object>() : new List<object> { new { points = q.Store.PublicPoints(p, id) } },
                };
            })
            // idUsuario, room, kinisForRoom, adminRemoveRoom → "correctRemoveRoom" (the creator deletes it: half the
            // creator's stake back, members' stakes back) or "0"
            .On("adminRemoveRoom", q =>
            {
                var p = q.Store.PublicPoolByRoom(q.Int("room", -1));
                if (p == null || p.CreatorId != q.Int("idUsuario", -1)) return "0";
                foreach (var id in p.Members)
                {
                    var a = q.Store.AccountById(id);
                    if (a != null) a.Coins += id == p.CreatorId ? p.Stake / 2 : p.Stake;
                }
                q.Store.PublicPools.Remove(p);
                q.Store.PublicInvites.RemoveAll(i => i.Room == p.Room);
                q.Store.PublicPicks.RemoveAll(x => x.Room == p.Room);
                return "correctRemoveRoom";
            })
            // idUsuario, room, kinisForRoom, userRemoveRoom → "1" (a member leaves with half the stake back), "0"
            .On("userRemoveRoom", q =>
            {
                var p = q.Store.PublicPoolByRoom(q.Int("room", -1));
                var a = q.User("idUsuario");
                if (p == null || a == null || a.Id == p.CreatorId || !p.Members.Remove(a.Id)) return "0";
                a.Coins += p.Stake / 2;
                q.Store.PublicPicks.RemoveAll(x => x.Room == p.Room && x.UserId == a.Id);
                return "1";
            });

        static object SavePicks(PhpRequest q)
        {
            var p = q.Store.PublicPoolByRoom(q.Int("room", -1));
            var a = q.User("idUsuario");
            var round = q.Store.RoundById(q.Int("idJornada"));
            if (p == null || a == null || round == null || !p.Members.Contains(a.Id) || q.Store.Now >= round.CloseAt) return "0";
            q.Store.PublicPicks.RemoveAll(x => x.Room == p.Room && x.UserId == a.Id && x.Round == round.Id);
            for (int n = 1; n <= 8; n++)
            {
                string value = q["selectionP" + n];
                if (int.TryParse(q["idPartidoP" + n], out var match) && Store.OutcomeOf(value) != null)
                    q.Store.PublicPicks.Add(new PublicPick { Room = p.Room, UserId = a.Id, Round = round.Id, Match = match, Value = value });
            }
            return "1";
        }

        /// <summary>A pool's common fields (idUsuario_crear, namePools, prize, prizeS, room, jornada1–17) plus extra ones.</summary>
        static Dictionary<string, object> Row(PublicPool p, Dictionary<string, object> extra)
        {
            var row = new Dictionary<string, object>
            {
                ["idUsuario_crear"] = p.CreatorId, ["namePools"] = p.Name, ["prize"] = p.Prize, ["prizeS"] = p.PrizeText, ["room"] = p.Room,
            };
            for (int n = 1; n <= 17; n++) row["jornada" + n] = p.Rounds.Contains(n) ? 1 : 0;
            foreach (var (k, v) in extra) row[k] = v;
            return row;
        }
    }
}

namespace Server
{
    public partial class Store
    {
        public List<PublicPool> PublicPools { get; } = new();
        public List<PublicInvite> PublicInvites { get; } = new();
        public List<PublicPick> PublicPicks { get; } = new();
        public int LastPublicInviteId { get; set; }

        public PublicPool PublicPoolByRoom(int room) => PublicPools.FirstOrDefault(p => p.Room == room);

        /// <summary>A user's invitations to public pools that still exist.</summary>
        public IEnumerable<PublicInvite> PendingPublicInvites(int userId) =>
            PublicInvites.Where(i => i.UserId == userId && PublicPoolByRoom(i.Room) != null);

        /// <summary>A round's matches with the app's ids (round×10+slot, slots in kickoff order).</summary>
        public List<(int id, Match match)> PublicRoundMatches(int roundId) =>
            MatchesOf(roundId).Select((m, i) => (roundId * 10 + i + 1, m)).ToList();

        public IEnumerable<PublicPick> PublicPicksOf(int room, int userId, int roundId) =>
            PublicPicks.Where(p => p.Room == room && p.UserId == userId && p.Round == roundId).OrderBy(p => p.Match);

        /// <summary>One round of a member's picks against the results: partido1–8, acierto, noacierto, puntos (a point a hit).</summary>
        public (Dictionary<string, object> row, int hits) PublicRoundResult(int room, int userId, int roundId)
        {
            var picks = PublicPicksOf(room, userId, roundId).ToList();
            var matches = PublicRoundMatches(roundId);
            var row = new Dictionary<string, object>();
            int hits = 0, misses = 0;
            for (int slot = 1; slot <= 8; slot++)
            {
                string mark = "";
                if (slot <= matches.Count && matches[slot - 1].match.HasResult)
                {
                    var (id, m) = matches[slot - 1];
                    bool hit = picks.Any(p => p.Match == id && OutcomeOf(p.Value) == m.Outcome);
                    mark = hit ? "acierto" : "noacierto";
                    if (hit) hits++; else misses++;
                }
                row["partido" + slot] = mark;
            }
            row["acierto"] = hits.ToString();
            row["noacierto"] = misses.ToString();
            row["puntos"] = hits.ToString();
            return (row, hits);
        }

        /// <summary>A member's points over the pool's rounds (a point a hit in a finished round).</summary>
        public int PublicPoints(PublicPool p, int userId) => p.Rounds.Sum(round => PublicRoundResult(p.Room, userId, round).hits);
    }

    public class PublicPool
    {
        public int Room { get; set; }
        public int CreatorId { get; set; }
        public string Name { get; set; }
        /// <summary>Number of winners (1–3).</summary>
        public int Prize { get; set; }
        public string PrizeText => Prize switch
        {
            1 => "1er = 100%",
            2 => "1er = 80% y 2do = 20%",
            3 => "1er = 60%, 2do = 30% y 3ro = 10%",
            _ => "",
        };
        /// <summary>The coins each member puts in.</summary>
        public int Stake { get; set; }
        public HashSet<int> Rounds { get; set; } = new();
        /// <summary>Member ids (the creator and those who joined).</summary>
        public List<int> Members { get; } = new();
    }

    public class PublicInvite
    {
        public int Id { get; set; }
        public int Room { get; set; }
        public int UserId { get; set; }
    }

    public class PublicPick
    {
        public int Room { get; set; }
        public int UserId { get; set; }
        public int Round { get; set; }
        /// <summary>The app's match id (round×10+slot).</summary>
        public int Match { get; set; }
        /// <summary>"local", "empate" or "visitante".</summary>
        public string Value { get; set; }
    }
}
