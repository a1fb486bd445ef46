// Phone stand-in (plays the Android platform): what Xamarin.Forms asks of the platform — Device.PlatformServices,
// Device.Info, the animation ticker, the system styles and the app's file store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    sealed class PhonePlatformServices : IPlatformServices
    {
        readonly Phone phone;
        public PhonePlatformServices(Phone phone) { this.phone = phone; }

        public bool IsInvokeRequired => !phone.Main.IsCurrent;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light in this stub, whereas Android reports the device's current light or dark
        /// setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => phone.Main.Post(action);
        public Ticker CreateTicker() => new PhoneTicker(phone);

        /// <summary>
        /// Unlike Xamarin.Forms on Android, which returns the app domain's loaded assemblies, this
        /// stub also loads the assemblies that the phone's and the app's assemblies reference,
        /// recursively, skipping names starting with System or Microsoft, netstandard, mscorlib and
        /// any that fail to load.
        /// </summary>
        public Assembly[] GetAssemblies()
        {
            // The loaded assemblies plus everything the phone and the app reference (plugins with [assembly: Dependency]).
            var seen = new Dictionary<string, Assembly>();
            void Add(Assembly a)
            {
                if (a == null || a.IsDynamic || seen.ContainsKey(a.FullName)) return;
                seen[a.FullName] = a;
                foreach (var r in a.GetReferencedAssemblies())
                {
                    if (r.Name.StartsWith("System", StringComparison.Ordinal) || r.Name.StartsWith("Microsoft", StringComparison.Ordinal)
                        || r.Name == "netstandard" || r.Name == "mscorlib") continue;
                    try { Add(Assembly.Load(r)); } catch { }
                }
            }
            Add(typeof(Phone).Assembly);
            if (phone.App != null) Add(phone.App.GetType().Assembly);
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) if (!a.IsDynamic && !seen.ContainsKey(a.FullName)) seen[a.FullName] = a;
            return seen.Values.ToArray();
        }

        public string GetHash(string input) => Hash(input);
        public string GetMD5Hash(string input) => Hash(input);
        static string Hash(string input)
        {
            var bytes = MD5.HashData(Encoding.UTF8.GetBytes(input));
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default:
                    return targetElementType == typeof(Button) || typeof(Button).IsAssignableFrom(targetElementType) ? 14
                         : typeof(InputView).IsAssignableFrom(targetElementType) ? 18 : 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using var client = new HttpClient();
            var response = await client.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode) return null;
            return new MemoryStream(await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => AppStore.Instance;

        /// <summary>
        /// Only prints the URI, whereas Android opens it in another app such as the browser.
        /// </summary>
        public void OpenUriAction(Uri uri) => phone.Print("browser: " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => phone.StartTimer(interval, callback);

        public void QuitApplication() => phone.CloseApp();

        /// <summary>
        /// Android measures the native view; this stub guesses instead: a view with a string Text
        /// property gets 8 units a character (at least 20) by 20 high, so "Hello" gives 40 by 20,
        /// and any other view gets 40 by 40, each side clipped to a finite, non-negative
        /// constraint.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // A rough size: text views by their text, others a small square.
            double w = 40, h = 40;
            var text = view.GetType().GetProperty("Text")?.GetValue(view) as string;
            if (text != null) { w = Math.Max(20, text.Length * 8); h = 20; }
            if (!double.IsInfinity(widthConstraint) && widthConstraint >= 0) w = Math.Min(w, widthConstraint);
            if (!double.IsInfinity(heightConstraint) && heightConstraint >= 0) h = Math.Min(h, heightConstraint);
            return new SizeRequest(new Size(w, h));
        }
    }

    /// <summary>Animation clock: ticks every 16 ms on the main thread while animations run.</summary>
    sealed class PhoneTicker : Ticker
    {
        readonly Phone phone;
        Timer timer;
        int pending;
        public PhoneTicker(Phone phone) { this.phone = phone; }
        public bool Running => timer != null;

        protected override void EnableTimer()
        {
            // Driven by a 16 ms thread-pool timer rather than Android's frame callbacks, and a
            // tick is dropped while the previous one still waits on the main thread.
            timer ??= new Timer(_ =>
            {
                if (Interlocked.Exchange(ref pending, 1) == 1) return;
                phone.Main.Post(() => { pending = 0; if (timer != null) SendSignals(-1); });
            }, null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }

        public void Stop() => DisableTimer();
    }

    sealed class PhoneDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed sizes, unlike Android, which reads them from the device's display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            Style Text(double size) => new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
            return new ResourceDictionary
            {
                [Device.Styles.TitleStyleKey] = Text(24),
                [Device.Styles.SubtitleStyleKey] = Text(16),
                [Device.Styles.BodyStyleKey] = Text(16),
                [Device.Styles.CaptionStyleKey] = Text(12),
                [Device.Styles.ListItemTextStyleKey] = Text(16),
                [Device.Styles.ListItemDetailTextStyleKey] = Text(14),
            };
        }
    }

    /// <summary>Application.Properties: kept by the phone, and in its PropertiesFile between starts when it has one.</summary>
    sealed class PhoneProperties : IDeserializer
    {
        static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            var phone = Phone.Current;
            if (phone?.PropertiesFile != null && File.Exists(phone.PropertiesFile))
                using (var file = File.OpenRead(phone.PropertiesFile)) phone.SavedProperties = (Dictionary<string, object>)Serializer.ReadObject(file);
            return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(phone?.SavedProperties ?? new Dictionary<string, object>()));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            var phone = Phone.Current;
            if (phone == null) return Task.CompletedTask;
            phone.SavedProperties = new Dictionary<string, object>(properties);
            if (phone.PropertiesFile != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(phone.PropertiesFile)));
                using (var file = File.Create(phone.PropertiesFile)) Serializer.WriteObject(file, phone.SavedProperties);
            }
            return Task.CompletedTask;
        }
    }

    /// <summary>The app's private files (image cache …), in a temporary folder of this process.</summary>
    sealed class AppStore : IIsolatedStorageFile
    {
        public static readonly AppStore Instance = new AppStore();
        /// <summary>
        /// Unlike an app's isolated storage on a device, this folder sits under the temporary path,
        /// is named by process ID and is deleted when the process exits, so nothing in it persists
        /// between runs.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "phonehost-" + Environment.ProcessId);

        AppStore()
        {
            Directory.CreateDirectory(root);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(root, true); } catch { } };
        }

        string Full(string path) => Path.Combine(root, path.TrimStart('/', '\\'));
        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
