// Stand-in for group.php's leave/delete as the group board TransparentGroup sends them (the same jobs as
// adminRemoveRoom/userRemoveRoom in Group.cs, with the same stakes back, under this page's action keys).
namespace Server.Endpoints
{
    [Php("group.php")]
    static class GroupRemoveRoom
    {
        public static void Map(PhpRoute r) => r
            // idUsuario_crear, room, removeRoomCreate → "1" (the creator deletes it: half the creator's stake back,
            // members' stakes back) or "0"
            .On("removeRoomCreate", q =>
            {
                var g = q.Store.GroupByRoom(q.Int("room", -1));
                if (g == null || g.CreatorId != q.Int("idUsuario_crear", -1)) return "0";
                foreach (var id in g.Members)
                {
                    var a = q.Store.AccountById(id);
                    if (a != null) a.Coins += id == g.CreatorId ? g.Stake / 2 : g.Stake;
                }
                q.Store.RemoveGroup(g);
                return "1";
            })
            // idUsuario_invitado, room, removeRoomClient → "1" (a member leaves with half the stake back), "0"
            .On("removeRoomClient", q =>
            {
                var g = q.Store.GroupByRoom(q.Int("room", -1));
                var a = q.User("idUsuario_invitado");
                if (g == null || a == null || a.Id == g.CreatorId || !g.Members.Remove(a.Id)) return "0";
                a.Coins += g.Stake / 2;
                q.Store.GroupPicks.RemoveAll(p => p.Room == g.Room && p.UserId == a.Id);
                return "1";
            });
    }
}
