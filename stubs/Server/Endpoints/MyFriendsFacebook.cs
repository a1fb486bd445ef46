// Stand-in for myFriendsFacebook.php: the Facebook friends of the signed-in user (MyFriendsFacebook).
// The web service asks Facebook for them with the user's token; here Facebook's answer comes from the
// data file's "facebookUsers" (token, id, name, friends: ids of other entries).
using System.Text.Json;

namespace Server.Endpoints
{
    [Php("myFriendsFacebook.php")]
    static class MyFriendsFacebook
    {
        public static void Map(PhpRoute r) => r
            // tokenFB, loadMyFriendsFacebook → LoadFriendsFacebook{friendsFacebook[{name, picture{is_silhouette, url}, id}]}
            .On("loadMyFriendsFacebook", q =>
            {
                var me = q.Store.FacebookUsers.FirstOrDefault(u => u.Token == q["tokenFB"]);
                if (me == null) return "0";
                return new
                {
                    friendsFacebook = me.Friends.Select(id => q.Store.FacebookUsers.FirstOrDefault(u => u.Id == id)).Where(u => u != null)
                        .Select(u => new
                        {
                            name = u.Name,
                            picture = new { is_silhouette = string.IsNullOrEmpty(u.Picture), url = string.IsNullOrEmpty(u.Picture) ? q.Store.Data.DefaultImage : u.Picture },
                            id = u.Id,
                        }).ToList(),
                };
            })
            // tokenFB, idFacebook, idUsuario_crear, nameCreate, email, namePools, prize, coinsPPr, buyPPr, jornada1–17,
            // friends={"sendFriends":[{idFacebook,name}]}, sendGroupFriendsFacebook → "1" (group made as group.php's
            // sendEmailWithExistUser makes it; the friends who have an account invited), "0" unknown creator / too few coins / bad list
            .On("sendGroupFriendsFacebook", q =>
            {
                var creator = q.User("idUsuario_crear");
                int stake = q.Int("coinsPPr"), buy = q.Int("buyPPr");
                var friends = FacebookIds(q["friends"]);
                if (creator == null || creator.Coins < stake + buy || friends == null) return "0";
                creator.Coins -= stake + buy;
                var g = q.Store.AddGroup(creator, q["namePools"], q.Int("prize"), stake,
                                         Enumerable.Range(1, 20).Where(n => q.Int("jornada" + n) == 1));
                foreach (var a in q.Store.Accounts.Where(a => a.Id != creator.Id && a.FacebookId != null && friends.Contains(a.FacebookId)).ToList())
                    q.Store.InviteToGroup(g, a.Id);
                return "1";
            })
            // tokenFB, idFacebook, idUsuario_crear, room (and the pool's fields), friends={"sendFriends":[{idFacebook,name}]},
            // sendPublicFriendsFacebook → "1" (the friends who have an account invited, as public.php's sendFriends does),
            // "0" unknown pool / not its creator / bad list
            .On("sendPublicFriendsFacebook", q =>
            {
                var p = q.Store.PublicPoolByRoom(q.Int("room", -1));
                var friends = FacebookIds(q["friends"]);
                if (p == null || p.CreatorId != q.Int("idUsuario_crear", -1) || friends == null) return "0";
                foreach (var a in q.Store.Accounts.Where(a => a.FacebookId != null && friends.Contains(a.FacebookId)).ToList())
                    if (!p.Members.Contains(a.Id) && !q.Store.PendingPublicInvites(a.Id).Any(i => i.Room == p.Room))
                        q.Store.PublicInvites.Add(new PublicInvite { Id = ++q.Store.LastPublicInviteId, Room = p.Room, UserId = a.Id });
                return "1";
            });

        /// <summary>The idFacebook values of {"sendFriends":[{idFacebook,name}]}, or null when it isn't that.</summary>
        static List<string> FacebookIds(string json)
        {
            try
            {
                using var doc = JsonDocument.Parse(json ?? "");
                return doc.RootElement.GetProperty("sendFriends").EnumerateArray().Select(f => f.GetProperty("idFacebook").ToString()).ToList();
            }
            catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException) { return null; }
        }
    }
}

namespace Server
{
    public partial class Store
    {
        List<FacebookUser> facebookUsers;

        /// <summary>What Facebook knows (the data file's "facebookUsers"), read on first use.</summary>
        public List<FacebookUser> FacebookUsers
        {
            get
            {
                if (facebookUsers != null) return facebookUsers;
                using var doc = JsonDocument.Parse(File.ReadAllText(DataFile), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
                facebookUsers = doc.RootElement.TryGetProperty("facebookUsers", out var list)
                    ? list.Deserialize<List<FacebookUser>>(new JsonSerializerOptions { PropertyNameCaseInsensitive = true }) ?? new()
                    : new();
                return facebookUsers;
            }
        }
    }

    public class FacebookUser
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>The access token the Facebook SDK hands the phone at sign-in.</summary>
        public string Token { get; set; }
        public string Picture { get; set; }
        public List<string> Friends { get; set; } = new();
    }
}
