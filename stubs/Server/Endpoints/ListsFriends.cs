// Stand-in for listsFriends.php (GET): the players a user can invite (every registered account), for the
// friend pickers (Models/ListFriends.cs LoadFriends{friends[{idUsuario, name, email, idOnesignal}]}).
// idOnesignal is null for an account with no push id (the pickers only push to the others).
namespace Server.Endpoints
{
    [Php("listsFriends.php")]
    static class ListsFriends
    {
        public static void Map(PhpRoute r) => r.Otherwise(q => new
        {
            friends = q.Store.Accounts.OrderBy(a => a.Name).Select(a => new
            {
                idUsuario = a.Id.ToString(),
                name = a.Name,
                email = a.Email,
                idOnesignal = string.IsNullOrEmpty(a.IdOnesignal) ? null : a.IdOnesignal,
            }).ToList(),
        });
    }
}
