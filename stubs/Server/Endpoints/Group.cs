// Stand-in for group.php: group pools (Settings.GROUP). A creator makes a group with a stake and the
// rounds it plays, inviting registered friends; an invited user accepts (pays the stake) or declines;
// members pick per round; results, hits and points come from the stored picks against the seeded
// results. The app names a round's matches round×10+slot (round 3: 31, 32 …), in kickoff order.
using System.Text.Json;

namespace Server.Endpoints
{
    [Php("group.php")]
    static class Group
    {
        public static void Map(PhpRoute r) => r
            // idUsuario, loadListGroup → {listGroup[{room, namePools, prize, nameCreate, statusGroup}]}: the user's groups
            .On("loadListGroup", q => new
            {
                listGroup = q.Store.GroupsOf(q.Int("idUsuario", -1)).Select(g => new
                {
                    room = g.Room.ToString(), namePools = g.Name, prize = g.PrizeText, nameCreate = g.CreatorName, statusGroup = "1",
                }).ToList(),
            })
            // idUsuario_id, solicitudExistInvite → the number of pending invitations
            .On("solicitudExistInvite", q => q.Store.PendingGroupInvites(q.Int("idUsuario_id", -1)).Count().ToString())
            // idUsuario, thereAreCoins → the coin balance
            .On("thereAreCoins", q => q.User("idUsuario")?.Coins ?? 0)
            // idUsuario_crear, nameCreate, email, namePools, prize, coinsPPr, buyPPr, jornada1–20,
            // friends={"sendFriends":[{idUsuario,name,email}]}, sendEmailWithExistUser → "1" (group made,
            // creator debited buy + stake, friends invited), "0" unknown creator / too few coins / bad list
            .On("sendEmailWithExistUser", q =>
            {
                var creator = q.User("idUsuario_crear");
                int stake = q.Int("coinsPPr"), buy = q.Int("buyPPr");
                if (creator == null || creator.Coins < stake + buy) return "0";
                List<int> friends;
                try
                {
                    using var doc = JsonDocument.Parse(q["friends"] ?? "");
                    friends = doc.RootElement.GetProperty("sendFriends").EnumerateArray()
                        .Select(f => int.TryParse(f.GetProperty("idUsuario").ToString(), out var n) ? n : -1).ToList();
                }
                catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException) { return "0"; }
                creator.Coins -= stake + buy;
                var g = q.Store.AddGroup(creator, q["namePools"], q.Int("prize"), stake,
                                         Enumerable.Range(1, 20).Where(n => q.Int("jornada" + n) == 1));
                foreach (var id in friends.Distinct())
                    if (id != creator.Id && q.Store.AccountById(id) != null) q.Store.InviteToGroup(g, id);
                return "1";
            })
            // idUsuario, loadRequestInvite → {request[{idInvitadoEU, idUsuario_id, nameCreate, namePools, prize, prizeS, coins, room, idUsuario_invitado, jornada1–20}]}
            .On("loadRequestInvite", q => new
            {
                request = q.Store.PendingGroupInvites(q.Int("idUsuario", -1)).Select(i => Invitation(q.Store, i, new()
                {
                    ["idUsuario_id"] = q.Store.GroupByRoom(i.Room).CreatorId,
                    ["prize"] = q.Store.GroupByRoom(i.Room).Prize,
                    ["prizeS"] = q.Store.GroupByRoom(i.Room).PrizeText,
                })).ToList(),
            })
            // idInvitadoEU, idUsuario, coins, room, RequestInviteAccept → 1 the room is gone, 2 joined (stake paid), 3 too few coins
            .On("RequestInviteAccept", q => Accept(q.Store, q.Int("idInvitadoEU", -1), q.Int("idUsuario", -1)) switch { Joined.Gone => 1, Joined.Yes => 2, _ => 3 })
            // idInvitadoEU, idUsuario, RequestInviteNoAccept → 1
            .On("RequestInviteNoAccept", q => Decline(q.Store, q.Int("idInvitadoEU", -1), q.Int("idUsuario", -1)))
            // idUsuario_invitado, solicitudInvite → {solicitud[{idInvitadoEU, idUsuario_crear, nameCreate, namePools, prize, coins, room, idUsuario_invitado, jornada1–20}]}
            .On("solicitudInvite", q => new
            {
                solicitud = q.Store.PendingGroupInvites(q.Int("idUsuario_invitado", -1)).Select(i => Invitation(q.Store, i, new()
                {
                    ["idUsuario_crear"] = q.Store.GroupByRoom(i.Room).CreatorId,
                    ["prize"] = q.Store.GroupByRoom(i.Room).PrizeText,
                })).ToList(),
            })
            // idInvitadoEU, idUsuario_invitado, room, solicitudAccept → "1" joined (stake paid), "0" otherwise
            .On("solicitudAccept", q => Accept(q.Store, q.Int("idInvitadoEU", -1), q.Int("idUsuario_invitado", -1)) == Joined.Yes ? "1" : "0")
            // idInvitadoEU, idUsuario_invitado, solicitudNoAccept → "1"
            .On("solicitudNoAccept", q => Decline(q.Store, q.Int("idInvitadoEU", -1), q.Int("idUsuario_invitado", -1)).ToString())
            // idUsuario, room, myGroup → {group[{room, namePools, prize, nameCreate, idUsuario_crear, statusGroup, jornada1–20,
            // groupFriends[{rank, name, success, fail, points, statusGroup, idUsuario_id}]}]} (members 1 by points, then the invited 0)
            .On("myGroup", q =>
            {
                var g = q.Store.GroupByRoom(q.Int("room", -1));
                var list = new List<Dictionary<string, object>>();
                if (g != null && (g.Members.Contains(q.Int("idUsuario", -1)) || g.CreatorId == q.Int("idUsuario", -1)))
                {
                    var row = new Dictionary<string, object>
                    {
                        ["room"] = g.Room, ["namePools"] = g.Name, ["prize"] = g.PrizeText, ["nameCreate"] = g.CreatorName,
                        ["idUsuario_crear"] = g.CreatorId, ["statusGroup"] = 1,
                    };
                    foreach (var (k, v) in Rounds(g)) row[k] = v;
                    var members = g.Members.Select(id => (id, score: q.Store.GroupScore(g, id)))
                        .OrderByDescending(m => m.score.points).ThenBy(m => m.id).ToList();
                    var friends = members.Select((m, i) => new Dictionary<string, object>
                    {
                        ["rank"] = (i + 1).ToString(), ["name"] = q.Store.AccountById(m.id)?.Name ?? "",
                        ["success"] = m.score.hits.ToString(), ["fail"] = m.score.misses.ToString(), ["points"] = m.score.points.ToString(),
                        ["statusGroup"] = 1, ["idUsuario_id"] = m.id,
                    }).ToList();
                    foreach (var i in q.Store.GroupInvites.Where(i => i.Room == g.Room && i.Status == GroupInviteStatus.Pending))
                        friends.Add(new Dictionary<string, object>
                        {
                            ["rank"] = "", ["name"] = q.Store.AccountById(i.UserId)?.Name ?? "", ["success"] = "", ["fail"] = "", ["points"] = "",
                            ["statusGroup"] = 0, ["idUsuario_id"] = i.UserId,
                        });
                    row["groupFriends"] = friends;
                    list.Add(row);
                }
                return new { group = list };
            })
            // idUsuario, room, adminRemoveRoom → "correctRemoveRoom" (the creator deletes it: half the creator's stake
            // back, members' stakes back) or "0"
            .On("adminRemoveRoom", q =>
            {
                return q.Store.DeleteGroup(q.Int("room", -1), q.Int("idUsuario", -1)) ? "correctRemoveRoom" : "0";
            })
            // idUsuario, room, userRemoveRoom → "1" (a member leaves with half the stake back), "0"
            .On("userRemoveRoom", q =>
            {
                return q.Store.LeaveGroup(q.Int("room", -1), q.User("idUsuario")) ? "1" : "0";
            })
            // idJornada, loadMatches → {partidos[{idPartido, descripcionJornada, Local, LocalImagen, Visitante, VisitanteImagen}]}
            .On("loadMatches", q => new
            {
                partidos = q.Store.RoundMatches(q.Int("idJornada")).Select(s => new
                {
                    idPartido = s.id, descripcionJornada = s.match.Round.Name, Local = s.match.Local, LocalImagen = q.Store.ShieldOf(s.match.Local),
                    Visitante = s.match.Visitor, VisitanteImagen = q.Store.ShieldOf(s.match.Visitor),
                }).ToList(),
            })
            // idUsuario, idJornada, room, existPools → "1" picks saved, "0" none
            .On("existPools", q => q.Store.GroupPicksOf(q.Int("room", -1), q.Int("idUsuario", -1), q.Int("idJornada")).Any() ? "1" : "0")
            // email, idPartidoP1–8, selectionP1–8, room, idJornada, saveGroupPools → "1", "0" (not a member / round closed)
            .On("saveGroupPools", q => SavePicks(q))
            // the same fields, saveUpdateGroupPools → "1" (picks replaced), "0"
            .On("saveUpdateGroupPools", q => SavePicks(q))
            // email, idJornada, room, loadPools → {quiniela[{idJornada_id, idPartido, valor}]}
            .On("loadPools", q => new
            {
                quiniela = q.Store.GroupPicksOf(q.Int("room", -1), q.Store.AccountByEmail(q["email"])?.Id ?? -1, q.Int("idJornada"))
                    .Select(p => new { idJornada_id = p.Round.ToString(), idPartido = p.Match, valor = p.Value }).ToList(),
            })
            // email, idJornada, room, loadResult → {resultado[{partido1–9 ("acierto"/"noacierto", "" no match), acierto, noacierto, puntos}]}
            .On("loadResult", q =>
            {
                var list = new List<Dictionary<string, object>>();
                var g = q.Store.GroupByRoom(q.Int("room", -1));
                var a = q.Store.AccountByEmail(q["email"]);
                if (g != null && a != null) list.Add(q.Store.GroupRoundResult(g.Room, a.Id, q.Int("idJornada")));
                return new { resultado = list };
            });

        static object SavePicks(PhpRequest q)
        {
            var g = q.Store.GroupByRoom(q.Int("room", -1));
            var a = q.Store.AccountByEmail(q["email"]);
            var round = q.Store.RoundById(q.Int("idJornada"));
            if (g == null || a == null || round == null || !g.Members.Contains(a.Id) || !round.IsOpen) return "0";
            q.Store.GroupPicks.RemoveAll(p => p.Room == g.Room && p.UserId == a.Id && p.Round == round.Id);
            for (int n = 1; n <= 8; n++)
            {
                string value = q["selectionP" + n];
                if (int.TryParse(q["idPartidoP" + n], out var match) && !string.IsNullOrEmpty(value))
                    q.Store.GroupPicks.Add(new GroupPick { Room = g.Room, UserId = a.Id, Round = round.Id, Match = match, Value = value });
            }
            return "1";
        }

        enum Joined { Gone, Yes, NoCoins }

        static Joined Accept(Store store, int inviteId, int userId)
        {
            var i = store.GroupInvites.FirstOrDefault(x => x.Id == inviteId && x.UserId == userId && x.Status == GroupInviteStatus.Pending);
            var g = i == null ? null : store.GroupByRoom(i.Room);
            var a = store.AccountById(userId);
            if (g == null || a == null) return Joined.Gone;
            if (a.Coins < g.Stake) return Joined.NoCoins;
            a.Coins -= g.Stake;
            i.Status = GroupInviteStatus.Accepted;
            if (!g.Members.Contains(a.Id)) g.Members.Add(a.Id);
            return Joined.Yes;
        }

        static int Decline(Store store, int inviteId, int userId)
        {
            var i = store.GroupInvites.FirstOrDefault(x => x.Id == inviteId && x.UserId == userId);
            if (i == null) return 0;
            i.Status = GroupInviteStatus.Declined;
            return 1;
        }

        static IEnumerable<(string, object)> Rounds(PoolGroup g) =>
            Enumerable.Range(1, 20).Select(n => ("jornada" + n, (object)(g.Rounds.Contains(n) ? 1 : 0)));

        static Dictionary<string, object> Invitation(Store store, GroupInvite i, Dictionary<string, object> extra)
        {
            var g = store.GroupByRoom(i.Room);
            var row = new Dictionary<string, object>
            {
                ["idInvitadoEU"] = i.Id, ["nameCreate"] = g.CreatorName, ["namePools"] = g.Name, ["coins"] = g.Stake,
                ["room"] = g.Room, ["idUsuario_invitado"] = i.UserId,
            };
            foreach (var (k, v) in extra) row[k] = v;
            foreach (var (k, v) in Rounds(g)) row[k] = v;
            return row;
        }
    }
}

namespace Server
{
    public partial class Store
    {
        public List<PoolGroup> Groups { get; } = new();
        public List<GroupInvite> GroupInvites { get; } = new();
        public List<GroupPick> GroupPicks { get; } = new();

        public PoolGroup GroupByRoom(int room) => Groups.FirstOrDefault(g => g.Room == room);

        /// <summary>The groups a user belongs to (creator included).</summary>
        public IEnumerable<PoolGroup> GroupsOf(int userId) => Groups.Where(g => g.Members.Contains(userId));

        public IEnumerable<GroupInvite> PendingGroupInvites(int userId) =>
            GroupInvites.Where(i => i.UserId == userId && i.Status == GroupInviteStatus.Pending && GroupByRoom(i.Room) != null);

        /// <summary>prize: 1, 2 or 3 winners (CreatePoolsGroup's split).</summary>
        public PoolGroup AddGroup(Account creator, string name, int prize, int stake, IEnumerable<int> rounds)
        {
            var g = new PoolGroup
            {
                Room = Groups.Count == 0 ? 1 : Groups.Max(x => x.Room) + 1,
                Name = name ?? "", Prize = prize, CreatorId = creator.Id, CreatorName = creator.Name, Stake = stake,
                Rounds = rounds.ToHashSet(),
            };
            g.Members.Add(creator.Id);
            Groups.Add(g);
            return g;
        }

        public GroupInvite InviteToGroup(PoolGroup g, int userId)
        {
            var i = new GroupInvite { Id = GroupInvites.Count + 1, Room = g.Room, UserId = userId, Status = GroupInviteStatus.Pending };
            GroupInvites.Add(i);
            return i;
        }

        public void RemoveGroup(PoolGroup g)
        {
            Groups.Remove(g);
            GroupInvites.RemoveAll(i => i.Room == g.Room);
            GroupPicks.RemoveAll(p => p.Room == g.Room);
        }

        /// <summary>A round's matches with the app's ids (round×10+slot, slots in kickoff order).</summary>
        public List<(int id, Match match)> RoundMatches(int roundId) =>
            MatchesOf(roundId).Select((m, i) => (roundId * 10 + i + 1, m)).ToList();

        public IEnumerable<GroupPick> GroupPicksOf(int room, int userId, int roundId) =>
            GroupPicks.Where(p => p.Room == room && p.UserId == userId && p.Round == roundId).OrderBy(p => p.Match);

        /// <summary>One round of a member's picks against the results: partido1–9, acierto, noacierto, puntos (a point a hit).</summary>
        public Dictionary<string, object> GroupRoundResult(int room, int userId, int roundId)
        {
            var picks = GroupPicksOf(room, userId, roundId).ToList();
            var row = new Dictionary<string, object>();
            int hits = 0, misses = 0;
            var matches = RoundMatches(roundId);
            for (int slot = 1; slot <= 9; slot++)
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
            return row;
        }

        /// <summary>A member's hits, misses and points over the group's finished rounds in which they picked.</summary>
        public (int hits, int misses, int points) GroupScore(PoolGroup g, int userId)
        {
            int hits = 0, misses = 0;
            foreach (var round in g.Rounds)
            {
                if (!GroupPicksOf(g.Room, userId, round).Any()) continue;
                var r = GroupRoundResult(g.Room, userId, round);
                hits += int.Parse((string)r["acierto"]);
                misses += int.Parse((string)r["noacierto"]);
            }
            return (hits, misses, hits);
        }

        /// <summary>The creator deletes the group: half the creator's stake back, the members' stakes back.</summary>
        public bool DeleteGroup(int room, int creatorId)
        {
            var g = GroupByRoom(room);
            if (g == null || g.CreatorId != creatorId) return false;
            foreach (var id in g.Members)
            {
                var a = AccountById(id);
                if (a != null) a.Coins += id == g.CreatorId ? g.Stake / 2 : g.Stake;
            }
            RemoveGroup(g);
            return true;
        }

        /// <summary>A member (not the creator) leaves the group with half the stake back.</summary>
        public bool LeaveGroup(int room, Account a)
        {
            var g = GroupByRoom(room);
            if (g == null || a == null || a.Id == g.CreatorId || !g.Members.Remove(a.Id)) return false;
            a.Coins += g.Stake / 2;
            GroupPicks.RemoveAll(p => p.Room == g.Room && p.UserId == a.Id);
            return true;
        }

        /// <summary>The app's pick words ("local", "empate", "visitante") as Match.Outcome letters.</summary>
        public static string OutcomeOf(string value) => value switch
        {
            "local" => "L",
            "empate" => "E",
            "visitante" => "V",
            _ => null,
        };
    }

    public class PoolGroup
    {
        public int Room { get; set; }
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
        public int CreatorId { get; set; }
        public string CreatorName { get; set; }
        /// <summary>The coins each member puts in.</summary>
        public int Stake { get; set; }
        public HashSet<int> Rounds { get; set; } = new();
        /// <summary>Member ids (the creator and those who accepted).</summary>
        public List<int> Members { get; } = new();
    }

    public enum GroupInviteStatus { Pending, Accepted, Declined }

    public class GroupInvite
    {
        public int Id { get; set; }
        public int Room { get; set; }
        public int UserId { get; set; }
        public GroupInviteStatus Status { get; set; }
    }

    public class GroupPick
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
