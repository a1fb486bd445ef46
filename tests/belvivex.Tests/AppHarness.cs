// Test harness: the server stand-in in-process on a free loopback port, the app's fixed URLs sent to it through
// HttpClient.DefaultProxy, and the phone stand-in driving the app (Run a command, Show the screen, WaitFor a text).
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using PhoneHost;
using Server;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belvivex.Tests
{
    public sealed class AppHarness : IDisposable
    {
        readonly IWebProxy previousProxy;

        /// <summary>The server stand-in (its Store: <see cref="Store"/>).</summary>
        public WebApplication Server { get; }
        public string ServerUrl { get; }
        public Phone Phone { get; private set; }

        public Store Store => Server.Services.GetRequiredService<Store>();

        /// <summary>Everything the phone printed so far (commands echoed as "> cmd").</summary>
        public string Transcript => Phone.Transcript;

        /// <summary>Starts the server (seeded from dataFile, default its server-data.json) and the app on a phone
        /// set to a language and region (culture).</summary>
        public AppHarness(string dataFile = null, string appVersion = "1.0", string culture = "es-MX")
        {
            // Pages of earlier tests' apps stay subscribed to the global MessagingCenter until collected.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Server = PoolsServer.Create("http://127.0.0.1:0", dataFile, appVersion);
            Server.Start();
            ServerUrl = Server.BoundUrl();
            previousProxy = HttpClient.DefaultProxy;
            HttpClient.DefaultProxy = new WebProxy(ServerUrl);
            Phone = new Phone(TextWriter.Null) { Culture = culture };
            Phone.Start();
        }

        /// <summary>The user quits the app (it goes to sleep) and starts it again on a phone with the same properties file.</summary>
        public void Restart()
        {
            Run("quit");
            Phone.Dispose();
            Phone = new Phone(TextWriter.Null) { PropertiesFile = Phone.PropertiesFile, Culture = Phone.Culture };
            Phone.Start();
        }

        /// <summary>From the tutorial, logs in with an e-mail account; returns the main page's `show`.</summary>
        public string LogIn(string email, string password)
        {
            WaitForPage("Main");
            Run("tap btnLogin");
            Run("type eEmail " + email);
            Run("type ePassword " + password);
            Run("tap Continuar");
            return WaitForPage("MainPage");
        }

        /// <summary>Runs one phone command and returns what it printed.</summary>
        public string Run(string command) => Phone.Run(command);

        /// <summary>The page on top with its named views.</summary>
        public string Show() => Phone.Show();

        /// <summary>The colour of the hit/miss circle ivC{row} on the page on top.</summary>
        public Color Circle(int row) =>
            ((VisualElement)Phone.TopPage.GetType().GetField("ivC" + row, BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(Phone.TopPage)).BackgroundColor;

        /// <summary>On a finished round's page: slPools is hidden, "Detalles" shows it with the rows' hit/miss
        /// colours, and a second tap hides it again.</summary>
        public void AssertDetailsToggle(params Color[] colours)
        {
            Assert.Contains("slPools: StackLayout (hidden)", Show());
            Run("tap btnDetail");
            Assert.DoesNotContain("slPools: StackLayout (hidden)", Show());
            Assert.Equal(colours, Enumerable.Range(1, colours.Length).Select(Circle));
            Run("tap btnDetail");
            Assert.Contains("slPools: StackLayout (hidden)", Show());
        }

        /// <summary>Repeats `show` until its output contains text; returns that `show`.
        /// Fails with the transcript after ms milliseconds.</summary>
        public string WaitFor(string text, int ms = 10000) => WaitUntil(screen => screen.Contains(text), "\"" + text + "\"", ms);

        /// <summary>Waits until the app has printed text (an alert, a toast); fails with the transcript after ms milliseconds.</summary>
        public void WaitPrinted(string text, int ms = 10000) => WaitUntil(_ => Transcript.Contains(text), "\"" + text + "\"", ms);

        /// <summary>The phone loses (true) or gets back (false) its connection: new HTTP clients reach no server.</summary>
        public void Offline(bool off) => HttpClient.DefaultProxy = new WebProxy(off ? "http://127.0.0.1:9" : ServerUrl);

        /// <summary>Repeats `show` until the page on top is of the class named typeName; returns that `show`.</summary>
        public string WaitForPage(string typeName, int ms = 10000) =>
            WaitUntil(screen => TopPageName(screen) == typeName, "page " + typeName, ms);

        /// <summary>The page class named on the first line of a `show` ("page: Login (modal) …" gives Login).</summary>
        public static string TopPageName(string screen)
        {
            foreach (var line in screen.Split('\n'))
                if (line.StartsWith("page: ", StringComparison.Ordinal))
                    return line.Substring(6).Split(' ', '\r')[0];
            return null;
        }

        string WaitUntil(Func<string, bool> done, string what, int ms)
        {
            var clock = Stopwatch.StartNew();
            while (true)
            {
                var screen = Show();
                if (done(screen)) return screen;
                if (clock.ElapsedMilliseconds > ms || !Phone.IsOn)
                    throw new Xunit.Sdk.XunitException($"{what} did not appear within {ms} ms. Transcript:\n{Transcript}");
                Thread.Sleep(200);
            }
        }

        public void Dispose()
        {
            Phone.Dispose();
            HttpClient.DefaultProxy = previousProxy;
            Server.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)Server).Dispose();
        }
    }

    public class AppStartTests
    {
        [Fact]
        public void App_starts_and_shows_the_tutorial_after_the_splash()
        {
            using var app = new AppHarness();
            var screen = app.WaitForPage("Main");
            Assert.Contains("page: MainProgessBar", app.Transcript);
            Assert.Contains("btnPlay", screen);
            Assert.Contains("btnLogin", screen);
        }
    }
}
