// Stand-in for notificationsAll.php: the notifications of a user. The server makes one for every invitation
// to a group (group.php) or public pool (public.php) that the user has not answered, and keeps the ones the
// data file seeds ("notices": a purchase "compra" or a deleted room "sala"). Removing one hides it;
// accepting one answers the invitation.
namespace Server.Endpoints
{
    [Php("notificationsAll.php")]
    static class NotificationsAll
    {
        public static void Map(PhpRoute r) => r
            // idUsuario_id, howManyRequest → the number of pending invitations (MainPage's 3-second poll)
            .On("howManyRequest", q => q.Store.PendingRequestCount(q.Int("idUsuario_id", -1)))
            // idUsuario, requestNotifications → {notifications[{modoVaxal, modo, idNotification, idModoVaxal, subject, tag}]}
            .On("requestNotifications", q => new
            {
                notifications = q.Store.NoticesOf(q.Int("idUsuario", -1)).Select(n => new
                {
                    modoVaxal = n.ModoVaxal, modo = n.Modo, idNotification = n.Id.ToString(), idModoVaxal = n.RefId.ToString(),
                    subject = q.Store.SubjectOf(n), tag = n.Tag,
                }).ToList(),
            })
            // idNotification, informationNotification → {informationNotifications[{informationPublicAndGroup | informationPurchase |
            // informationRemoveRoom, and the three *Visible flags}]}
            .On("informationNotification", q =>
            {
                var n = q.Store.Notices.FirstOrDefault(x => x.Id == q.Int("idNotification", -1) && !x.Removed);
                var list = new List<Dictionary<string, object>>();
                if (n != null) list.Add(Information(q.Store, n));
                return new { informationNotifications = list };
            })
            // idNotification, acceptNotification → 1 the room is gone, 2 joined the public pool, 3 joined the group, 4 too few coins
            .On("acceptNotification", q =>
            {
                var n = q.Store.Notices.FirstOrDefault(x => x.Id == q.Int("idNotification", -1) && !x.Removed);
                var a = n == null ? null : q.Store.AccountById(n.UserId);
                if (n == null || a == null || (n.Modo != "grupal" && n.Modo != "publico")) return 0;
                var g = n.Modo == "grupal" ? q.Store.GroupByRoom(n.Room) : null;
                var p = n.Modo == "publico" ? q.Store.PublicPoolByRoom(n.Room) : null;
                if (g == null && p == null)
                {
                    n.Removed = true;
                    return 1;
                }
                int stake = g?.Stake ?? p.Stake;
                if (a.Coins < stake) return 4;
                a.Coins -= stake;
                n.Removed = true;
                if (g != null)
                {
                    q.Store.GroupInvites.First(i => i.Id == n.RefId).Status = GroupInviteStatus.Accepted;
                    if (!g.Members.Contains(a.Id)) g.Members.Add(a.Id);
                    return 3;
                }
                q.Store.PublicInvites.RemoveAll(i => i.Id == n.RefId);
                if (!p.Members.Contains(a.Id)) p.Members.Add(a.Id);
                return 2;
            })
            // idNotification, removeNotification → 1 (hidden), 0 unknown
            .On("removeNotification", q =>
            {
                var n = q.Store.Notices.FirstOrDefault(x => x.Id == q.Int("idNotification", -1) && !x.Removed);
                if (n == null) return 0;
                n.Removed = true;
                return 1;
            });

        static Dictionary<string, object> Information(Store store, Notice n)
        {
            var row = new Dictionary<string, object>
            {
                ["informationPublicAndGroupVisible"] = new { publicAndGroupVisible = (n.Modo == "grupal" || n.Modo == "publico") ? "true" : "false" },
                ["informationPurchaseVisible"] = new { purchaseVisible = n.Modo == "compra" ? "true" : "false" },
                ["informationRemoveRoomVisible"] = new { removeRoomVisible = n.Modo == "sala" ? "true" : "false" },
            };
            if (n.Modo == "compra")
                row["informationPurchase"] = new { idNotification = n.Id, idPurchase = n.RefId.ToString(), buyCoins = n.Seed.BuyCoins, coinsNow = n.Seed.CoinsNow, coinsActual = n.Seed.CoinsActual };
            else if (n.Modo == "sala")
                row["informationRemoveRoom"] = new { idNotification = n.Id, idUserRemoveRoom = n.UserId.ToString(), modo = n.Seed.PoolKind, namePools = n.Seed.NamePools, nameAdmin = n.Seed.NameAdmin, note = n.Seed.Note, recoverKinis = n.Seed.RecoverKinis };
            else
            {
                var g = n.Modo == "grupal" ? store.GroupByRoom(n.Room) : null;
                var p = n.Modo == "publico" ? store.PublicPoolByRoom(n.Room) : null;
                var rounds = g?.Rounds ?? p?.Rounds ?? new HashSet<int>();
                var info = new Dictionary<string, object>
                {
                    ["idNotification"] = n.Id, ["idInvitadoEU"] = n.RefId.ToString(), ["namePools"] = g?.Name ?? p?.Name ?? n.PoolName,
                    ["prizeS"] = g?.PrizeText ?? p?.PrizeText ?? "", ["coins"] = (g?.Stake ?? p?.Stake ?? 0).ToString(),
                    ["nameCreate"] = store.AccountById(g?.CreatorId ?? p?.CreatorId ?? -1)?.Name ?? "",
                };
                for (int i = 1; i <= 20; i++) info["jornada" + i] = rounds.Contains(i) ? "1" : "0";
                row["informationPublicAndGroup"] = info;
            }
            return row;
        }
    }
}

namespace Server
{
    public partial class Store
    {
        List<Notice> notices;

        /// <summary>Every notification made so far (removed ones included), the data file's "notices" first.</summary>
        public List<Notice> Notices => notices ??= SeedList<SeedNotice>("notices")
            .Select((s, i) => new Notice { Id = i + 1, UserId = AccountByEmail(s.To)?.Id ?? -1, Modo = s.Modo, RefId = i + 1, Seed = s })
            .ToList();

        /// <summary>A user's notifications to show: one for each unanswered invitation (made here on first sight)
        /// and the seeded ones, less those removed or answered.</summary>
        public List<Notice> NoticesOf(int userId)
        {
            foreach (var i in GroupInvites.Where(i => i.UserId == userId && i.Status == GroupInviteStatus.Pending))
                if (!Notices.Any(n => n.Modo == "grupal" && n.RefId == i.Id))
                    Notices.Add(new Notice { Id = Notices.Count + 1, UserId = userId, Modo = "grupal", RefId = i.Id, Room = i.Room, PoolName = GroupByRoom(i.Room)?.Name });
            foreach (var i in PublicInvites.Where(i => i.UserId == userId))
                if (!Notices.Any(n => n.Modo == "publico" && n.RefId == i.Id))
                    Notices.Add(new Notice { Id = Notices.Count + 1, UserId = userId, Modo = "publico", RefId = i.Id, Room = i.Room, PoolName = PublicPoolByRoom(i.Room)?.Name });
            return Notices.Where(n => n.UserId == userId && !n.Removed && !Answered(n)).ToList();
        }

        /// <summary>An invitation answered elsewhere (its pool still stands but the invitation is no longer pending).</summary>
        bool Answered(Notice n) => n.Modo switch
        {
            "grupal" => GroupByRoom(n.Room) != null && GroupInvites.Any(i => i.Id == n.RefId && i.Status != GroupInviteStatus.Pending),
            "publico" => PublicPoolByRoom(n.Room) != null && !PublicInvites.Any(i => i.Id == n.RefId),
            _ => false,
        };

        public int PendingRequestCount(int userId) => NoticesOf(userId).Count;

        public string SubjectOf(Notice n) => n.Modo switch
        {
            "compra" => "Compraste " + n.Seed.BuyCoins + " Kinis",
            "sala" => "Se eliminó la sala " + n.Seed.NamePools,
            _ => AccountById((n.Modo == "grupal" ? GroupByRoom(n.Room)?.CreatorId : PublicPoolByRoom(n.Room)?.CreatorId) ?? -1)?.Name
                 is string from ? from + " te invita a " + n.PoolName : "Invitación a " + n.PoolName,
        };
    }

    public class Notice
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        /// <summary>"grupal", "publico" (invitations), "compra" (a purchase) or "sala" (a room deleted).</summary>
        public string Modo { get; set; }
        /// <summary>The invitation's id (idInvitadoEU / idIPublico), for the seeded ones their own number.</summary>
        public int RefId { get; set; }
        public int Room { get; set; }
        public string PoolName { get; set; }
        public bool Removed { get; set; }
        public SeedNotice Seed { get; set; }
        public string ModoVaxal => Modo switch { "grupal" => "Vaxal Grupal", "publico" => "Vaxal Público", "compra" => "Tienda", _ => "Vaxal" };
        public string Tag => Modo == "grupal" || Modo == "publico" ? "Invitación" : "Aviso";
    }

    /// <summary>A notification of the data file: to (e-mail), modo "compra" (buyCoins, coinsActual, coinsNow) or
    /// "sala" (namePools, nameAdmin, note, recoverKinis, poolKind "grupal"/"publico").</summary>
    public class SeedNotice
    {
        public string To { get; set; }
        public string Modo { get; set; }
        public string BuyCoins { get; set; }
        public string CoinsActual { get; set; }
        public string CoinsNow { get; set; }
        public string PoolKind { get; set; }
        public string NamePools { get; set; }
        public string NameAdmin { get; set; }
        public string Note { get; set; }
        public string RecoverKinis { get; set; }
    }
}
