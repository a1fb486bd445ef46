// Stand-in for notificationsAll.php: the invitations/notifications of a user.
namespace Server.Endpoints
{
    [Php("notificationsAll.php")]
    static class NotificationsAll
    {
        public static void Map(PhpRoute r) => r
            // idUsuario_id, howManyRequest → the number of pending invitations (MainPage's 3-second poll)
            .On("howManyRequest", q => q.Store.PendingRequestCount(q.Int("idUsuario_id", -1)));
    }
}

namespace Server
{
    public partial class Store
    {
        /// <summary>Pending invitations/notifications of a user. Nothing stores them yet; the issue
        /// that brings in invitations counts them here.</summary>
        public int PendingRequestCount(int userId) => 0;
    }
}
