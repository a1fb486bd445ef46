// Settings of the pools web-service stand-in (command line: --urls, --data, --app-version, --round).
namespace Server
{
    public sealed class ServerOptions
    {
        /// <summary>Where Kestrel listens, e.g. http://127.0.0.1:5080 (port 0 = any free port).</summary>
        public string Url { get; set; } = "http://127.0.0.1:5080";

        /// <summary>The seed data file; null = server-data.json beside the server's assembly.</summary>
        public string DataFile { get; set; }

        /// <summary>What appVersion.php answers; the app offers the store when it differs from its own.</summary>
        public string AppVersion { get; set; } = "1.0";

        /// <summary>The round the server starts inside (null: the data file's offsets count from the start): it
        /// closes 10 minutes after the start and has its results 5 minutes later, the other rounds keeping
        /// their times relative to its close.</summary>
        public int? Round { get; set; }

        /// <summary>Print one console line per request that no endpoint serves (on by default).</summary>
        public bool LogMisses { get; set; } = true;

        /// <summary>Print one console line per request served (off by default).</summary>
        public bool LogHits { get; set; }

        public static string DefaultDataFile => Path.Combine(AppContext.BaseDirectory, "server-data.json");

        /// <summary>Reads --urls URL, --data FILE, --app-version TEXT, --round N, --verbose (also --key=value).</summary>
        public static ServerOptions Parse(string[] args)
        {
            var o = new ServerOptions();
            for (int i = 0; i < args.Length; i++)
            {
                string key = args[i], value = null;
                int eq = key.IndexOf('=');
                if (eq > 0) { value = key[(eq + 1)..]; key = key[..eq]; }
                string Next() => value ?? (i + 1 < args.Length ? args[++i] : throw new ArgumentException($"{key} needs a value"));
                switch (key)
                {
                    case "--urls": o.Url = Next(); break;
                    case "--data": o.DataFile = Next(); break;
                    case "--app-version": o.AppVersion = Next(); break;
                    case "--round": o.Round = int.Parse(Next()); break;
                    case "--verbose": o.LogHits = true; break;
                    default: throw new ArgumentException($"unknown argument {args[i]} (use --urls URL, --data FILE, --app-version TEXT, --round N, --verbose)");
                }
            }
            return o;
        }
    }
}
