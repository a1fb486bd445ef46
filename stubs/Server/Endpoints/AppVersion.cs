// Stand-in for appVersion.php: the current app version (App.cs compares it with IAppVersion's).
namespace Server.Endpoints
{
    [Php("appVersion.php")]
    static class AppVersion
    {
        public static void Map(PhpRoute r) => r
            // platforms=1 (Android) / 2 (iOS) → the version text
            .On("platforms", q => q.Options.AppVersion);
    }
}
