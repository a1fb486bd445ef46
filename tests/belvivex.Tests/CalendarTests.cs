// Calendar, results by round and group standings (issue 6), opened from the main menu's Mundial rows.
using System.IO;
using System.Text.Json.Nodes;
using Server;
using Xunit;

namespace belvivex.Tests
{
    /// <summary>A match row reads well at its first showing only (Match.schedule rewrites itself when read, and
    /// the phone makes rows anew at each `show`), so rows are looked for in everything shown.</summary>
    public class CalendarTests
    {
        /// <summary>The app on a server whose seed has every round moved by the given minutes (later = the season is less far on).</summary>
        static AppHarness AppWithRoundsMovedBy(double minutes)
        {
            var data = JsonNode.Parse(File.ReadAllText(ServerOptions.DefaultDataFile));
            foreach (var round in data["rounds"].AsArray())
                if ((int)round["id"] > 0)
                    foreach (var key in new[] { "start", "close", "result" })
                        round[key] = (double)round[key] + minutes;
            var file = Path.GetTempFileName();
            File.WriteAllText(file, data.ToJsonString());
            var app = new AppHarness(file);
            File.Delete(file);
            return app;
        }

        /// <summary>From the start, as a guest, to the page behind one of the Mundial menu rows.</summary>
        static void OpenFromMenu(AppHarness app, string row, string page)
        {
            app.WaitForPage("Main");
            app.Run("tap btnPlay");
            app.WaitForPage("MainPage");
            app.Run("tap slLigaMx");
            app.Run("tap " + row);
            app.WaitFor("detail: " + page);
        }

        [Fact]
        public void Calendar_shows_the_current_round_and_the_ones_after_it()
        {
            // Round 8 started 160 minutes ago; round 9 starts in 1280.
            using var app = AppWithRoundsMovedBy(20000);
            OpenFromMenu(app, "slSubLigaMxCalendar", "Calendar");
            for (int round = 8; round <= 15; round++)
            {
                var screen = app.WaitFor("lvJ" + round + ": ListView, 2 items\n");
                Assert.Contains("fJ" + round + ": FrameShadow\n", screen);
                Assert.Contains("fJ7: FrameShadow (hidden)", screen);
                Assert.Contains("fOctavos: FrameShadow (hidden)", screen);
            }
            Assert.Contains("[0] Colombia | vs | Japón | ", app.Transcript);
        }

        [Fact]
        public void Results_show_a_finished_round_and_the_notice_of_the_next()
        {
            using var app = new AppHarness();
            OpenFromMenu(app, "slSubLigaMxResults", "Results");
            var screen = app.WaitFor("lvOctavos: ListView, 4 items\n");
            Assert.Contains("lbAvisoCuartos: Label \"Los resultados se verán al terminar la jornada\"\n", screen);
            Assert.Contains("btnCuartos: Button \"Cuartos de final\" (hidden)", screen);
            Assert.Contains("[3] Croacia | 1 | vs | 1 | Dinamarca | ", app.Transcript);

            app.Run("tap btnJ1");
            app.WaitFor("lvJ1: ListView, 2 items\n");
            Assert.Contains("[0] Rusia | 5 | vs | 0 | Arabia Saudita | ", app.Transcript);
            Assert.Contains("[1] Egipto | 0 | vs | 1 | Uruguay | ", app.Transcript);
            app.Run("tap btnJ1");
            Assert.Contains("slLoadJ1: StackLayout (hidden)", app.Show());
        }

        [Fact]
        public void Standings_of_two_groups_count_the_seeded_results()
        {
            using var app = new AppHarness();
            OpenFromMenu(app, "slSubLigaMxPositions", "Positions");
            app.Run("tap btnGroupA");
            app.Run("tap btnGroupB");
            var screen = app.WaitFor("[3] 4 | Marruecos | 0 pts | PJ 2 | G 0 | E 0 | P 2");
            Assert.Contains("[0] 1 | Rusia | 6 pts | PJ 2 | G 2 | E 0 | P 0", screen);
            Assert.Contains("[1] 2 | Uruguay | 6 pts | PJ 2 | G 2 | E 0 | P 0", screen);
            Assert.Contains("[3] 4 | Arabia Saudita | 0 pts | PJ 2 | G 0 | E 0 | P 2", screen);
            Assert.Contains("[0] 1 | España | 4 pts | PJ 2 | G 1 | E 1 | P 0", screen);
            Assert.Contains("[2] 3 | Irán | 3 pts | PJ 2 | G 1 | E 0 | P 1", screen);
            Assert.Contains("lvGroupC: ListView, 0 items (hidden)", screen);
        }

        [Fact]
        public void Before_the_season_starts_calendar_and_results_say_so()
        {
            using var app = AppWithRoundsMovedBy(40000);
            OpenFromMenu(app, "slSubLigaMxCalendar", "Calendar");
            var screen = app.WaitFor("lbJornada1: Label \"Proximamente");
            Assert.Contains("lvJ1: ListView, 0 items", screen);
            Assert.Contains("fJ2: FrameShadow (hidden)", screen);

            app.Run("tap slSubLigaMxResults");
            screen = app.WaitFor("detail: Results");
            Assert.Contains("lbAvisoJornada1: Label \"Los resultados se verán al terminar la jornada\"\n", screen);
            Assert.Contains("btnJ1: Button \"Jornada 1\" (hidden)", screen);
        }
    }
}
