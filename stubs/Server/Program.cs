// Stand-in for the pools web service: `dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
// [--data FILE] [--app-version TEXT] [--round N] [--verbose]`.
using Microsoft.Extensions.DependencyInjection;
using Server;

ServerOptions options;
try { options = ServerOptions.Parse(args); }
catch (ArgumentException e) { Console.Error.WriteLine(e.Message); return 2; }

var app = PoolsServer.Create(options);
await app.StartAsync();
var store = app.Services.GetRequiredService<Store>();
Console.WriteLine($"[server] listening on {app.BoundUrl()} (data {options.DataFile}, {store.Rounds.Count} rounds, " +
                  $"{store.Matches.Count} matches, app version {options.AppVersion}); route by path, e.g. /Mundial/cuenta.php");
await app.WaitForShutdownAsync();
return 0;
