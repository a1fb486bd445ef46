// Stand-in for playVsMachine.php: coins and the pools against the machine.
namespace Server.Endpoints
{
    [Php("playVsMachine.php")]
    static class PlayVsMachine
    {
        public static void Map(PhpRoute r) => r
            // idUsuario, thereAreCoins → the coin balance (0 for an unknown user)
            .On("thereAreCoins", q => q.User("idUsuario")?.Coins ?? 0);
    }
}
