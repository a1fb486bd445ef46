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
            .On("removeRoomCreate", q => q.Store.DeleteGroup(q.Int("room", -1), q.Int("idUsuario_crear", -1)) ? "1" : "0")
            // idUsuario_invitado, room, removeRoomClient → "1" (a member leaves with half the stake back), "0"
            .On("removeRoomClient", q => q.Store.LeaveGroup(q.Int("room", -1), q.User("idUsuario_invitado")) ? "1" : "0");
    }
}
