// Stand-in for the PHP scripts of the pools web service: the small routing layer.
// Each *.php is a static class marked [Php("name.php")] with `public static void Map(PhpRoute r)`;
// PoolsServer finds them by reflection, so a new endpoint is one new file under Endpoints/.
// An action is chosen by which form (or query) key is present, in the order the actions were mapped.
using System.Reflection;
using Microsoft.AspNetCore.Http;

namespace Server
{
    /// <summary>Marks a static class that serves one .php path. A bare name ("cuenta.php") means
    /// "/Mundial/cuenta.php"; a name starting with '/' is the whole path. Several classes may map
    /// actions onto the same path.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class PhpAttribute : Attribute
    {
        public PhpAttribute(string name) { Path = PhpRoute.Normalize(name); }
        public string Path { get; }
    }

    /// <summary>A handler answers a request. Its return value is the response body:
    /// a string or number is sent as plain text, null means "not served here" (404 + a console
    /// line), an IResult is sent as it is, anything else is sent as JSON (property names as
    /// declared, so use the app's lower-case names).</summary>
    public delegate object PhpHandler(PhpRequest q);

    public sealed class PhpRoute
    {
        public const string DefaultFolder = "/Mundial/";
        readonly List<(string key, PhpHandler handler)> actions = new();
        PhpHandler otherwise;

        public PhpRoute(string path) { Path = path; }
        public string Path { get; }

        /// <summary>Serve the action whose key (e.g. "login") is present in the form or query.</summary>
        public PhpRoute On(string actionKey, PhpHandler handler)
        {
            actions.Add((actionKey, handler));
            return this;
        }

        /// <summary>Serve requests that carry none of the action keys (e.g. a plain GET).</summary>
        public PhpRoute Otherwise(PhpHandler handler)
        {
            otherwise = handler;
            return this;
        }

        internal PhpHandler Find(PhpRequest q, out string action)
        {
            foreach (var (key, handler) in actions)
                if (q.Has(key)) { action = key; return handler; }
            action = null;
            return otherwise;
        }

        public static string Normalize(string name)
        {
            if (!name.StartsWith("/")) name = DefaultFolder + name;
            return name.ToLowerInvariant();
        }

        /// <summary>Collects every [Php] class of the given assembly into path → route.</summary>
        internal static Dictionary<string, PhpRoute> Discover(Assembly assembly)
        {
            var routes = new Dictionary<string, PhpRoute>();
            foreach (var type in assembly.GetTypes().OrderBy(t => t.FullName, StringComparer.Ordinal))
            {
                foreach (var attr in type.GetCustomAttributes<PhpAttribute>())
                {
                    var map = type.GetMethod("Map", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static,
                                             null, new[] { typeof(PhpRoute) }, null)
                              ?? throw new InvalidOperationException($"{type.Name} has [Php] but no static Map(PhpRoute)");
                    if (!routes.TryGetValue(attr.Path, out var route))
                        routes[attr.Path] = route = new PhpRoute(attr.Path);
                    map.Invoke(null, new object[] { route });
                }
            }
            return routes;
        }
    }

    /// <summary>One request as the handlers see it: the form and query fields merged (form wins),
    /// uploaded files, the store and the server options.</summary>
    public sealed class PhpRequest
    {
        public PhpRequest(HttpContext http, Dictionary<string, string> fields, IFormFileCollection files,
                          Store store, ServerOptions options)
        {
            Http = http; Fields = fields; Files = files; Store = store; Options = options;
        }

        public HttpContext Http { get; }
        public Dictionary<string, string> Fields { get; }
        public IFormFileCollection Files { get; }
        public Store Store { get; }
        public ServerOptions Options { get; }
        public string Method => Http.Request.Method;

        public bool Has(string key) => Fields.ContainsKey(key);

        /// <summary>The field's text, or null when absent.</summary>
        public string this[string key] => Fields.TryGetValue(key, out var v) ? v : null;

        /// <summary>The field as an integer, or <paramref name="fallback"/> when absent or not a number.</summary>
        public int Int(string key, int fallback = 0) =>
            int.TryParse(this[key], out var n) ? n : fallback;

        /// <summary>The account named by an id field (e.g. "idUsuario"), or null.</summary>
        public Account User(string idKey) => Store.AccountById(Int(idKey, -1));
    }
}
