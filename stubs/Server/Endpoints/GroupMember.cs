// Stand-in for group.php's member views: another member's picks and results in a group (PoolsGroupSee) and
// every round of the group at once (PoolsGroupSeeScores). Picks, groups and results are Group.cs's store.
namespace Server.Endpoints
{
    [Php("group.php")]
    static class GroupMember
    {
        public static void Map(PhpRoute r) => r
            // idUsuario_invitado, idJornada, room, idUsuario_crear, existPoolsInvitado → "1" the member picked the round, "0" not
            .On("existPoolsInvitado", q => q.Store.MemberPicks(q).Any() ? "1" : "0")
            // the same fields, loadPoolsInvitado → {quiniela[{idJornada_id, idPartido, valor}]}
            .On("loadPoolsInvitado", q => new
            {
                quiniela = q.Store.MemberPicks(q).Select(p => new { idJornada_id = p.Round.ToString(), idPartido = p.Match, valor = p.Value }).ToList(),
            })
            // the same fields, loadResultInvitado → {resultado[{partido1–9, acierto, noacierto, puntos}]}
            .On("loadResultInvitado", q => new
            {
                resultado = q.Store.MemberGroup(q) == null ? new List<Dictionary<string, object>>()
                    : new List<Dictionary<string, object>> { q.Store.GroupRoundResult(q.Int("room"), q.Int("idUsuario_invitado"), q.Int("idJornada")) },
            })
            // loadJornadasMatches → {partidos[{idPartido, descripcionJornada, Local, LocalImagen, Visitante, VisitanteImagen}]}, every round
            .On("loadJornadasMatches", q => new
            {
                partidos = q.Store.PlayRounds.SelectMany(x => q.Store.RoundMatches(x.Id)).Select(s => new
                {
                    idPartido = s.id, descripcionJornada = s.match.Round.Name, Local = s.match.Local, LocalImagen = q.Store.ShieldOf(s.match.Local),
                    Visitante = s.match.Visitor, VisitanteImagen = q.Store.ShieldOf(s.match.Visitor),
                }).ToList(),
            })
            // idUsuario_invitado, room, idUsuario_crear, loadJornadasInvitado → {jornadas[{jornada1–20}]}: 1 for the group's rounds
            .On("loadJornadasInvitado", q =>
            {
                var g = q.Store.MemberGroup(q);
                var list = new List<Dictionary<string, int>>();
                if (g != null) list.Add(Enumerable.Range(1, 20).ToDictionary(n => "jornada" + n, n => g.Rounds.Contains(n) ? 1 : 0));
                return new { jornadas = list };
            });
    }
}

namespace Server
{
    public partial class Store
    {
        /// <summary>The group of room/idUsuario_crear when idUsuario_invitado is one of its members, else null.</summary>
        public PoolGroup MemberGroup(PhpRequest q)
        {
            var g = GroupByRoom(q.Int("room", -1));
            return g != null && g.CreatorId == q.Int("idUsuario_crear", -1) && g.Members.Contains(q.Int("idUsuario_invitado", -1)) ? g : null;
        }

        /// <summary>The picks of idUsuario_invitado in round idJornada of that group.</summary>
        public IEnumerable<GroupPick> MemberPicks(PhpRequest q) =>
            MemberGroup(q) == null ? Enumerable.Empty<GroupPick>() : GroupPicksOf(q.Int("room"), q.Int("idUsuario_invitado"), q.Int("idJornada"));
    }
}
