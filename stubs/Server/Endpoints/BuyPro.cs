// Stand-in for buyPro.php: the store's PRO purchase. Nothing here sells PRO, so every account answers unpaid;
// ProUsers stays empty unless a test fills it.
namespace Server.Endpoints
{
    [Php("buyPro.php")]
    static class BuyPro
    {
        public static void Map(PhpRoute r) => r
            // existPro, idUsuario → 1 the account is PRO, 0 not
            .On("existPro", q => q.Store.ProUsers.Contains(q.Int("idUsuario", -1)) ? 1 : 0);
    }
}

namespace Server
{
    public partial class Store
    {
        public HashSet<int> ProUsers { get; } = new();
    }
}
