// Stand-in for the pools web service (quiniela-app.example): builds the ASP.NET Core app.
// Requests come through an HTTP proxy setting, so they arrive in absolute form
// ("POST http://quiniela-app.example/Mundial/cuenta.php"); routing looks at the path only.
using System.Text.Encodings.Web;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Server
{
    public static class PoolsServer
    {
        public static readonly JsonSerializerOptions Json = new()
        {
            PropertyNamingPolicy = null,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        /// <summary>Builds the server (not started). Start it with app.Start()/RunAsync(); the store is
        /// app.Services.GetRequiredService&lt;Store&gt;().</summary>
        public static WebApplication Create(string url, string dataFile = null, string appVersion = "1.0") =>
            Create(new ServerOptions { Url = url, DataFile = dataFile, AppVersion = appVersion ?? "1.0" });

        public static WebApplication Create(ServerOptions options)
        {
            options.DataFile ??= ServerOptions.DefaultDataFile;
            var store = Store.Load(options.DataFile);
            if (options.Round is int n)
            {
                var round = store.RoundById(n) ?? throw new ArgumentException($"--round {n}: the data file has no such round");
                store.Start = store.Start.AddMinutes(10 - round.CloseOffset);
                round.ResultOffset = round.CloseOffset + 5;
            }

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = Array.Empty<string>(),
                ContentRootPath = AppContext.BaseDirectory,
            });
            builder.Logging.ClearProviders();
            builder.Logging.AddSimpleConsole(c => c.SingleLine = true);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(options.Url);
            builder.Services.AddSingleton(store);
            builder.Services.AddSingleton(options);

            var app = builder.Build();
            var routes = PhpRoute.Discover(typeof(PoolsServer).Assembly);
            app.Run(ctx => Serve(ctx, routes, store, options));
            return app;
        }

        /// <summary>The address actually bound (useful with port 0), once the app has started.</summary>
        public static string BoundUrl(this WebApplication app) =>
            app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()?.Addresses.FirstOrDefault()
            ?? app.Urls.FirstOrDefault();

        static async Task Serve(HttpContext ctx, Dictionary<string, PhpRoute> routes, Store store, ServerOptions options)
        {
            var req = ctx.Request;
            var fields = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var (k, v) in req.Query) fields[k] = v.ToString();
            IFormFileCollection files = null;
            if (req.HasFormContentType)
            {
                var form = await req.ReadFormAsync();
                foreach (var (k, v) in form) fields[k] = v.ToString();
                files = form.Files;
            }

            string path = req.Path.Value?.ToLowerInvariant() ?? "/";
            object body = null;
            string action = null;
            bool known = routes.TryGetValue(path, out var route);
            if (known)
            {
                var q = new PhpRequest(ctx, fields, files, store, options);
                var handler = route.Find(q, out action);
                if (handler != null)
                {
                    try
                    {
                        lock (store.Sync) body = handler(q);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine($"[server] 500 {req.Method} {req.Path} {action}: {e.GetType().Name}: {e.Message}");
                        ctx.Response.StatusCode = 500;
                        await ctx.Response.WriteAsync(e.Message);
                        return;
                    }
                }
            }

            if (body == null)
            {
                string line = $"[server] 404 {req.Method} {req.Path} " +
                              (known ? "unknown action" : "unknown path") +
                              $", keys: {(fields.Count == 0 ? "(none)" : string.Join(", ", fields.Keys))}";
                lock (store.Sync) store.Misses.Add(line);
                if (options.LogMisses) Console.WriteLine(line);
                ctx.Response.StatusCode = 404;
                await ctx.Response.WriteAsync("not served by the stand-in: " + req.Path);
                return;
            }

            if (options.LogHits)
                Console.WriteLine($"[server] {req.Method} {req.Path} {action ?? "-"}");

            switch (body)
            {
                case IResult result:
                    await result.ExecuteAsync(ctx);
                    break;
                case string s:
                    ctx.Response.ContentType = "text/plain; charset=utf-8";
                    await ctx.Response.WriteAsync(s);
                    break;
                case int or long or decimal or double:
                    ctx.Response.ContentType = "text/plain; charset=utf-8";
                    await ctx.Response.WriteAsync(Convert.ToString(body, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                default:
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                    await ctx.Response.WriteAsync(JsonSerializer.Serialize(body, body.GetType(), Json));
                    break;
            }
        }
    }
}
