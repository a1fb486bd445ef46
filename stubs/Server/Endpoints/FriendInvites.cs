// Stand-in for the invite-by-e-mail actions of group.php (SelectionSendPG, SelectionJornadasInvite): look an
// e-mail up, create the room, then one invitation per filled slot. A slot's form carries the marker
// statusInviteN-S (slot N, status S) and the keys emailInviteN/nameInviteN; it is served here, before
// Group's sendEmailWithExistUser (which takes the friend-list form), since this class's name sorts first.
namespace Server.Endpoints
{
    [Php("group.php")]
    static class FriendInvites
    {
        public static void Map(PhpRoute r)
        {
            r
            // email, sendExisteEmail → UserInvite{existe "1"/"0", idUsuario, name}
            .On("sendExisteEmail", q =>
            {
                var a = q.Store.AccountByEmail(q["email"]);
                return a == null ? new { existe = "0", idUsuario = "", name = "" } : new { existe = "1", idUsuario = a.Id.ToString(), name = a.Name };
            })
            // id, email, name, namePools, prize, coinsPPr, buyPPr, jornada1–17, createRoomUser → UserRomm{exist "1", room}
            // (the group made, the creator debited buy + stake); exist "0" for an unknown creator or too few coins
            .On("createRoomUser", q =>
            {
                var creator = q.User("id");
                int stake = q.Int("coinsPPr"), buy = q.Int("buyPPr");
                if (creator == null || creator.Coins < stake + buy) return new { exist = "0", room = 0 };
                creator.Coins -= stake + buy;
                var g = q.Store.AddGroup(creator, q["namePools"], q.Int("prize"), stake,
                                         Enumerable.Range(1, 20).Where(n => q.Int("jornada" + n) == 1));
                return new { exist = "1", room = g.Room };
            });
            for (int slot = 1; slot <= 9; slot++)
                for (int status = 1; status <= 2; status++)
                {
                    int n = slot;
                    // id, name, emailInviteN, nameInviteN, room, …, sendEmailWithNewUser | sendEmailWithExistUser → "1"
                    r.On($"statusInvite{n}-{status}", q =>
                    {
                        var g = q.Store.GroupByRoom(q.Int("room", -1));
                        if (g == null || g.CreatorId != q.Int("id", -1)) return "0";
                        if (q.Has("sendEmailWithNewUser"))
                        {
                            // A guest without an account: the web service e-mails the invitation; kept here.
                            q.Store.GuestInvites.Add((g.Room, q["nameInvite" + n] ?? "", q["emailInvite" + n] ?? ""));
                            return "1";
                        }
                        var a = q.Store.AccountByEmail(q["emailInvite" + n]);
                        if (a == null || a.Id == g.CreatorId) return "0";
                        q.Store.InviteToGroup(g, a.Id);
                        return "1";
                    });
                }
        }
    }
}

namespace Server
{
    public partial class Store
    {
        /// <summary>Invitations to people without an account (group.php sendEmailWithNewUser).</summary>
        public List<(int Room, string Name, string Email)> GuestInvites { get; } = new();
    }
}
