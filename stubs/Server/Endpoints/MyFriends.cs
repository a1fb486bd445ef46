// Stand-in for myFriends.php: a user's friend groups (MyFriends) and their members (MyGroupFriends).
using System.Text.Json;

namespace Server.Endpoints
{
    /// <summary>
    /// Serves the friend-group actions from the in-memory Store. loadMyFriends lists the groups
    /// owned by idUsuario. addGroup appends a group whose id is one past the highest, or 1 when
    /// there are none. myGroupFriends lists the saved members first and checked, then every other
    /// account unchecked. saveMyFriends, for the owner only, replaces MemberIds with the distinct
    /// parsed ids that name existing accounts.
    /// </summary>
    [Php("myFriends.php")]
    static class MyFriends
    {
        public static void Map(PhpRoute r) => r
            // idUsuario, loadMyFriends → LoadMyFriends{myFriends[{idGroupFriend, nameGroup}]}
            .On("loadMyFriends", q => new
            {
                myFriends = q.Store.FriendGroups.Where(g => g.OwnerId == q.Int("idUsuario", -1))
                                   .Select(g => new { idGroupFriend = g.Id, nameGroup = g.Name }).ToList(),
            })
            // idUsuario, nameGroup, addGroup → 1
            .On("addGroup", q =>
            {
                if (q.User("idUsuario") == null || string.IsNullOrWhiteSpace(q["nameGroup"])) return "0";
                var s = q.Store;
                s.FriendGroups.Add(new FriendGroup
                {
                    Id = s.FriendGroups.Count == 0 ? 1 : s.FriendGroups.Max(g => g.Id) + 1,
                    OwnerId = q.Int("idUsuario"),
                    Name = q["nameGroup"].Trim(),
                });
                return "1";
            })
            // idGroupFriend, myGroupFriends → LoadMyGroupFriends{myGroupFriends[{idUsuario, name, email, idOnesignal, IsChecked}]}:
            // the accounts one can put in the group (as listsFriends.php lists them), its saved members first and checked
            .On("myGroupFriends", q =>
            {
                var g = q.Store.FriendGroupById(q.Int("idGroupFriend", -1));
                if (g == null) return new { myGroupFriends = new List<object>() };
                var accounts = g.MemberIds.Select(q.Store.AccountById).Where(a => a != null)
                                .Concat(q.Store.Accounts.Where(a => !g.MemberIds.Contains(a.Id)));
                return new
                {
                    myGroupFriends = accounts.Select(a => new
                    {
                        idUsuario = a.Id.ToString(),
                        name = a.Name,
                        email = a.Email,
                        idOnesignal = string.IsNullOrEmpty(a.IdOnesignal) ? null : a.IdOnesignal,
                        IsChecked = g.MemberIds.Contains(a.Id),
                    }).ToList(),
                };
            })
            // idGroupFriend, idUsuario, friends = {"saveMyFriends":[{idUsuario, name, email}]}, saveMyFriends → 1: the group's members
            .On("saveMyFriends", q =>
            {
                var g = q.Store.FriendGroupById(q.Int("idGroupFriend", -1));
                if (g == null || g.OwnerId != q.Int("idUsuario", -1)) return "0";
                using var doc = JsonDocument.Parse(q["friends"] ?? "{}");
                if (!doc.RootElement.TryGetProperty("saveMyFriends", out var list)) return "0";
                g.MemberIds = list.EnumerateArray()
                                  .Select(f => int.TryParse(f.GetProperty("idUsuario").GetString(), out var id) ? id : -1)
                                  .Where(id => q.Store.AccountById(id) != null).Distinct().ToList();
                return "1";
            });
    }
}

namespace Server
{
    public partial class Store
    {
        /// <summary>The friend groups users made (myFriends.php).</summary>
        public List<FriendGroup> FriendGroups { get; } = new();

        public FriendGroup FriendGroupById(int id) => FriendGroups.FirstOrDefault(g => g.Id == id);
    }

    public class FriendGroup
    {
        public int Id { get; set; }
        public int OwnerId { get; set; }
        public string Name { get; set; }
        public List<int> MemberIds { get; set; } = new();
    }
}
