// Phone stand-in (plays the Android platform that starts the app): sets up Xamarin.Forms' platform services,
// creates the app on a main thread, shows its pages (IsPlatformEnabled, Appearing/Disappearing as they come and go),
// prints and answers dialogs, and runs the user's commands (show, tap, type, item, pick, toggle, answer, file,
// facebook, back, wait, quit), letting the app settle after each.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using StackTrace = System.Diagnostics.StackTrace;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public sealed class Phone : IDisposable
    {
        /// <summary>The phone that is running (one at a time); the platform services print through it.</summary>
        public static Phone Current { get; private set; }

        readonly PhoneWriter writer;
        readonly Func<Application> createApp;
        readonly PhoneNavigation navigation = new PhoneNavigation();
        readonly List<Page> shown = new List<Page>();
        readonly Queue<string> answers = new Queue<string>();
        readonly List<Timer> timers = new List<Timer>();
        TextWriter previousOut;
        PhoneTicker ticker;
        Page lastTop;
        bool tracking;
        static bool tracingExceptions;

        internal MainThread Main { get; private set; }

        /// <summary>The app (null before Start).</summary>
        public Application App { get; private set; }

        /// <summary>False once the app closed itself, the user left it with back, or quit.</summary>
        public bool IsOn { get; private set; }

        /// <summary>Everything printed so far.</summary>
        public string Transcript => writer.All;

        /// <summary>Application.Properties as last saved by the app (SavePropertiesAsync).</summary>
        public IDictionary<string, object> SavedProperties { get; internal set; } = new Dictionary<string, object>();

        /// <summary>The file that keeps Application.Properties between starts (null: kept in memory only).</summary>
        public string PropertiesFile { get; set; }

        /// <summary>The phone's language and region: Spanish (Mexico), as the app's users have it, unless set.</summary>
        public string Culture { get; set; } = "es-MX";

        /// <summary>Longest wait for the app to settle after a command, in milliseconds.</summary>
        public int SettleLimitMs { get; set; } = 5000;

        public Phone(TextWriter output, Func<Application> createApp = null)
        {
            writer = new PhoneWriter(output ?? TextWriter.Null);
            this.createApp = createApp ?? AppSide.CreateApp;
        }

        /// <summary>Sets up the platform, creates and starts the app, shows its MainPage and waits for it to settle.</summary>
        public void Start()
        {
            if (Current != null && Current != this) Current.Dispose();
            Current = this;
            IsOn = true;
            HttpWatch.Ensure();
            if (Environment.GetEnvironmentVariable("PHONE_EXCEPTIONS") == "1" && !tracingExceptions)
            {
                // Debug aid: print every exception the app throws, even those it catches.
                tracingExceptions = true;
                AppDomain.CurrentDomain.FirstChanceException += (s, e) =>
                {
                    var trace = new StackTrace(1, false).GetFrames().Select(f => f.GetMethod()).FirstOrDefault(m => m?.DeclaringType?.Namespace?.StartsWith("belvivex") == true);
                    if (trace != null && Current == this) Print("exception: " + e.Exception.GetType().Name + ": " + e.Exception.Message + " (in " + trace.DeclaringType.FullName + "." + trace.Name + ")");
                };
            }
            previousOut = Console.Out;
            Console.SetOut(writer);
            Main = new MainThread(Crash, TrackPages, Culture);
            Main.Invoke(() =>
            {
                Device.PlatformServices = new PhonePlatformServices(this);
                Device.Info = new PhoneDeviceInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                Ticker.SetDefault(ticker = new PhoneTicker(this));
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                DependencyService.Register<IDeserializer, PhoneProperties>();
                AppSide.RegisterServices();

                foreach (var old in PopupNavigation.Instance.PopupStack.ToList()) PopupNavigation.Instance.RemovePageAsync(old, false);
                PopupNavigation.Changed += OnPopupChanged;
                // One app runs on a phone: a new start keeps no message subscriptions of an earlier app.
                typeof(MessagingCenter).GetMethod("ClearSubscribers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                    ?.Invoke(null, null);
                MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, OnAlert);
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, OnActionSheet);
                MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, OnPrompt);

                try
                {
                    App = createApp();
                }
                catch (Exception ex)
                {
                    Crash(ex);
                    return;
                }
                App.NavigationProxy.Inner = navigation;
                App.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(Application.MainPage)) navigation.Modals.Clear(); // a new root closes the modals
                };
                App.SendStart();
            });
            Settle();
        }

        /// <summary>Runs one command line and returns what the phone printed meanwhile (the command's echo left out).</summary>
        public string Run(string command)
        {
            command = (command ?? "").Trim();
            writer.Echo("> " + command);
            if (!IsOn) { Print("(the phone is off)"); return writer.Take(); }
            var space = command.IndexOf(' ');
            var verb = space < 0 ? command : command.Substring(0, space);
            var rest = space < 0 ? "" : command.Substring(space + 1).Trim();
            try
            {
                switch (verb)
                {
                    case "": break;
                    case "show": OnMain(ShowTop); break;
                    case "tap": { var (name, n) = LastNumber(rest); OnMain(() => { if (name != rest && IsList(name)) TapRow(name, n); else Tap(rest); }); break; }
                    case "type":
                        {
                            var (name, text) = FirstWord(rest);
                            OnMain(() => TypeText(name, text));
                            break;
                        }
                    case "item": { var (name, n) = LastNumber(rest); OnMain(() => Item(name, n)); break; }
                    case "pick": { var (name, n) = LastNumber(rest); OnMain(() => Pick(name, n)); break; }
                    case "toggle": { var (name, n) = LastNumber(rest); OnMain(() => { if (name != rest) ToggleRow(name, n); else Toggle(rest); }); break; }
                    case "answer": lock (answers) answers.Enqueue(rest); break;
                    case "file": OnMain(() => AppSide.SetNextFile(rest)); break;
                    case "facebook":
                        {
                            var words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                            if (words.Length < 3) { Print("usage: facebook ID NAME EMAIL"); break; }
                            var name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
                            OnMain(() => AppSide.FacebookSignIn(words[0], name, words[words.Length - 1]));
                            break;
                        }
                    case "back": OnMain(Back); break;
                    case "wait":
                        if (int.TryParse(rest, out var ms) && ms > 0) Thread.Sleep(ms);
                        break;
                    case "quit": OnMain(() => App.SendSleep()); Print("phone off"); End(); break;
                    default: Print("commands: show, tap NAME [N], type NAME TEXT, item NAME N, pick NAME N, toggle NAME [N], answer TEXT, file PATH, facebook ID NAME EMAIL, back, wait MS, quit"); break;
                }
            }
            catch (TimeoutException ex) { Print("phone: " + ex.Message); }
            catch (AggregateException ex) { Crash(ex.InnerException ?? ex); }
            Settle();
            return writer.Take();
        }

        /// <summary>Runs `show` and returns what it printed.</summary>
        public string Show() => Run("show");

        void OnMain(Action action)
        {
            Main.Invoke(() =>
            {
                EnableAll();
                action();
            });
        }

        static (string, string) FirstWord(string s)
        {
            var i = s.IndexOf(' ');
            return i < 0 ? (s, "") : (s.Substring(0, i), s.Substring(i + 1));
        }

        static (string, int) LastNumber(string s)
        {
            var i = s.LastIndexOf(' ');
            if (i > 0 && int.TryParse(s.Substring(i + 1), out var n)) return (s.Substring(0, i).Trim(), n);
            return (s, 0);
        }

        /// <summary>Waits (bounded) until the main queue is idle, no HTTP request is in flight and animations ended.</summary>
        public void Settle()
        {
            var clock = Stopwatch.StartNew();
            int quiet = 0;
            while (IsOn && clock.ElapsedMilliseconds < SettleLimitMs)
            {
                bool busy = !Main.IsIdle || HttpWatch.InFlight > 0 || (ticker != null && ticker.Running && clock.ElapsedMilliseconds < SettleLimitMs / 2);
                quiet = busy ? 0 : quiet + 1;
                if (quiet >= 5) break;
                Thread.Sleep(20);
            }
        }

        // ---------------------------------------------------------------- printing

        public void Print(string line) => writer.WriteLine(line);

        void Crash(Exception ex)
        {
            while (ex is AggregateException agg && agg.InnerException != null) ex = agg.InnerException;
            while (ex is System.Reflection.TargetInvocationException tie && tie.InnerException != null) ex = tie.InnerException;
            var where = (ex.StackTrace ?? "").Split('\n').Select(l => l.Trim())
                .Where(l => l.StartsWith("at ") && !l.StartsWith("at System.") && !l.StartsWith("at Xamarin.Forms.") && !l.StartsWith("at PhoneHost."))
                .Take(2).ToList();
            Print("crash: " + ex.GetType().Name + ": " + ex.Message);
            foreach (var w in where) Print("  " + (w.Contains(" in ") ? w.Substring(0, w.IndexOf(" in ", StringComparison.Ordinal)) : w));
        }

        // ---------------------------------------------------------------- pages on screen

        /// <summary>The layer on top: the last popup, else the last modal page, else the MainPage.</summary>
        public Page TopLayer
        {
            get
            {
                var popups = PopupNavigation.Instance.PopupStack;
                if (popups.Count > 0) return popups[popups.Count - 1];
                if (navigation.Modals.Count > 0) return navigation.Modals[navigation.Modals.Count - 1];
                return App?.MainPage;
            }
        }

        /// <summary>The page a user sees on top (inside navigation/master-detail containers).</summary>
        public Page TopPage { get { var v = VisiblePages(); return v.Count > 0 ? v[v.Count - 1] : null; } }

        List<Page> VisiblePages()
        {
            var list = new List<Page>();
            if (App == null) return list;
            Screen.Expand(navigation.Modals.Count > 0 ? navigation.Modals[navigation.Modals.Count - 1] : App.MainPage, list);
            foreach (var popup in PopupNavigation.Instance.PopupStack.ToList()) Screen.Expand(popup, list);
            return list;
        }

        void OnPopupChanged(PopupPage page, bool pushed)
        {
            if (pushed && page.NavigationProxy.Inner == null && App != null) page.NavigationProxy.Inner = App.NavigationProxy;
            if (Main.IsCurrent) TrackPages(); else Main.Post(TrackPages);
        }

        /// <summary>Sends Disappearing to pages gone from the screen and Appearing to pages come onto it.</summary>
        void TrackPages()
        {
            if (tracking || App == null || !IsOn) return;
            tracking = true;
            try
            {
                for (int step = 0; step < 100 && IsOn; step++)
                {
                    var visible = VisiblePages();
                    var top = visible.Count > 0 ? visible[visible.Count - 1] : null;
                    if (top != lastTop && top != null) { lastTop = top; Print("page: " + top.GetType().Name); }
                    var gone = shown.LastOrDefault(p => !visible.Contains(p));
                    if (gone != null)
                    {
                        shown.Remove(gone);
                        Try(gone.SendDisappearing);
                        continue;
                    }
                    var fresh = visible.FirstOrDefault(p => !shown.Contains(p));
                    if (fresh == null) break;
                    shown.Add(fresh);
                    Enable(fresh);
                    Try(fresh.SendAppearing);
                }
            }
            finally { tracking = false; }
        }

        void Try(Action action)
        {
            try { action(); } catch (Exception ex) { Crash(ex); }
        }

        /// <summary>
        /// Root pages are laid out at this fixed 360 by 640 size, whereas Android lays them out at
        /// the device's actual screen size.
        /// </summary>
        static readonly Rectangle ScreenBounds = new Rectangle(0, 0, 360, 640);

        void Enable(Page page)
        {
            Try(() =>
            {
                foreach (var e in Enumerable.Prepend(((IElementController)page).Descendants(), page))
                    if (e is VisualElement ve && !ve.IsPlatformEnabled) ve.IsPlatformEnabled = true;
                if (!(page.Parent is Page) && page.Bounds.Width <= 0) page.Layout(ScreenBounds);
            });
        }

        void EnableAll()
        {
            foreach (var p in VisiblePages()) Enable(p);
        }

        // ---------------------------------------------------------------- dialogs

        string NextAnswer()
        {
            lock (answers) return answers.Count > 0 ? answers.Dequeue() : null;
        }

        void OnAlert(Page sender, AlertArguments args)
        {
            var answer = NextAnswer();
            // No dialog waits for a user here: the alert is answered at once from the queued
            // answers, and only an answer equal to Accept (ignoring case) gives true. For example,
            // Accept "OK" with a queued "ok" gives true, a queued "no" gives false, and an empty
            // queue gives Cancel. Android keeps the dialog open until a button is tapped.
            bool result = answer != null && args.Accept != null && string.Equals(answer, args.Accept.Trim(), StringComparison.OrdinalIgnoreCase);
            var buttons = args.Accept != null ? args.Accept + "/" + args.Cancel : args.Cancel;
            var chosen = result ? args.Accept : args.Cancel;
            Print("alert: " + args.Title + " | " + args.Message + " [" + buttons + "] -> " + chosen?.Trim());
            Main.Post(() => args.SetResult(result));
        }

        void OnActionSheet(Page sender, ActionSheetArguments args)
        {
            var answer = NextAnswer();
            var options = (args.Buttons ?? Enumerable.Empty<string>()).ToList();
            var all = options.Concat(new[] { args.Destruction, args.Cancel }).Where(o => o != null).ToList();
            // An answer that matches no button (ignoring case), or no answer at all, chooses
            // Cancel, which is null when the sheet has none. Android keeps the sheet open until
            // the user picks instead of dismissing it at once.
            var chosen = answer == null ? null : all.FirstOrDefault(o => string.Equals(o.Trim(), answer, StringComparison.OrdinalIgnoreCase));
            if (chosen == null) chosen = args.Cancel;
            var extra = (args.Destruction != null ? " destroy=" + args.Destruction : "") + (args.Cancel != null ? " cancel=" + args.Cancel : "");
            Print("sheet: " + args.Title + " [" + string.Join("/", options) + "]" + extra + " -> " + (chosen ?? "(dismissed)"));
            Main.Post(() => args.SetResult(chosen));
        }

        void OnPrompt(Page sender, PromptArguments args)
        {
            // The queued answer is returned exactly as given: the prompt's MaxLength, Keyboard and
            // InitialValue are not applied. With no answer the result is null, as if cancelled,
            // instead of a dialog waiting for input.
            var answer = NextAnswer();
            Print("prompt: " + args.Title + " | " + args.Message + " [" + args.Accept + "/" + args.Cancel + "] -> " + (answer ?? "(cancelled)"));
            Main.Post(() => args.SetResult(answer));
        }

        // ---------------------------------------------------------------- commands

        void ShowTop()
        {
            var layer = TopLayer;
            if (layer == null) { Print("(no page)"); return; }
            var kind = layer is PopupPage ? " (popup)" : navigation.Modals.Contains(layer) ? " (modal)" : "";
            var sb = new StringBuilder();
            ShowPage(sb, layer, "page: ", kind, "", new List<ToolbarItem>(), new HashSet<Element>());
            writer.Write(sb.ToString());
        }

        /// <summary>Prints a page; containers (navigation, tabs) print as the page they show, with their toolbar items.</summary>
        static void ShowPage(StringBuilder sb, Page page, string role, string kind, string indent, List<ToolbarItem> tools, HashSet<Element> listed)
        {
            if (page == null) return;
            tools.AddRange(page.ToolbarItems);
            if (page is IPageContainer<Page> container && !(page is FlyoutPage) && container.CurrentPage != null)
            {
                if (page is MultiPage<Page> tabs) // tap a tab by its title
                    sb.Append(indent).Append("tabs: ").AppendLine(string.Join(" ", tabs.Children.Select(t => "[" + t.Title + (t == tabs.CurrentPage ? "*]" : "]"))));
                ShowPage(sb, container.CurrentPage, role, kind, indent, tools, listed);
                return;
            }
            sb.Append(indent).Append(role).Append(page.GetType().Name).Append(kind);
            if (!string.IsNullOrEmpty(page.Title)) sb.Append(" \"").Append(page.Title).Append('"');
            if (page.IsBusy) sb.Append(" (busy)");
            sb.AppendLine();
            Screen.Show(sb, page, indent + "  ", tools, listed);
            if (page is FlyoutPage flyout)
            {
                ShowPage(sb, flyout.Flyout, "master: ", "", indent + " ", new List<ToolbarItem>(), listed);
                ShowPage(sb, flyout.Detail, "detail: ", "", indent + " ", new List<ToolbarItem>(), listed);
            }
        }

        /// <summary>The pages of the top layer (what a user can touch), outermost first.</summary>
        List<Page> TouchablePages()
        {
            var chain = new List<Page>();
            Screen.Expand(TopLayer, chain);
            return chain;
        }

        Element Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var pages = TouchablePages();
            pages.Reverse();
            foreach (var page in pages)
            {
                foreach (var (n, view) in Screen.NamedViews(page)) if (n == name) return view;
                object byName = null;
                try { byName = page.FindByName(name); } catch (InvalidOperationException) { } // no XAML name scope
                if (byName is Element found) return found;
            }
            // Not a name: a button, menu item or text the user reads, tappable ones first.
            var byText = new List<Element>();
            foreach (var page in pages)
            {
                foreach (var t in page.ToolbarItems) if (string.Equals(t.Text?.Trim(), name, StringComparison.OrdinalIgnoreCase)) byText.Add(t);
                if (page is MultiPage<Page> tabs) byText.AddRange(tabs.Children.Where(t => string.Equals(t.Title?.Trim(), name, StringComparison.OrdinalIgnoreCase)));
                foreach (var e in Screen.Tree(page))
                    if (!(e is Page) && string.Equals(Screen.TextOf(e)?.Trim(), name, StringComparison.OrdinalIgnoreCase)
                        && (!(e is VisualElement ve) || Screen.IsShown(ve))) byText.Add(e);
            }
            // Else a text inside a row of a list (the row made with its item bound).
            if (byText.Count == 0)
                foreach (var list in pages.SelectMany(Screen.Tree).OfType<ListView>().Where(Screen.IsShown).ToList())
                    foreach (var item in Screen.ItemsOf(list))
                        if (Screen.MakeRow(list, item) is Element row)
                            byText.AddRange(Screen.Tree(row).Where(e => string.Equals(Screen.TextOf(e)?.Trim(), name, StringComparison.OrdinalIgnoreCase)
                                                                         && (!(e is VisualElement ve) || Screen.IsShown(ve))));
            var match = byText.FirstOrDefault(Screen.IsTappable) ?? byText.FirstOrDefault();
            if (match != null) return match;
            Print("no " + name + " on " + (TopPage?.GetType().Name ?? "the screen"));
            return null;
        }

        bool Usable(Element e, string name)
        {
            if (e is VisualElement ve)
            {
                if (!Screen.IsShown(ve)) { Print(name + " is hidden"); return false; }
                if (!ve.IsEnabled) { Print(name + " is disabled"); return false; }
            }
            if (e is MenuItem mi && !mi.IsEnabled) { Print(name + " is disabled"); return false; }
            return true;
        }

        void Tap(string name)
        {
            var e = Find(name);
            if (e == null || !Usable(e, name)) return;
            switch (e)
            {
                case Button b: b.SendPressed(); b.SendReleased(); b.SendClicked(); return;
                case ImageButton ib: ib.SendPressed(); ib.SendReleased(); ib.SendClicked(); return;
                case MenuItem mi: ((IMenuItemController)mi).Activate(); return;
                case Page tab when tab.Parent is MultiPage<Page> tabs: tabs.CurrentPage = tab; return;
                case Switch _:
                case CheckBox _: Toggle(name); return;
            }
            if (!TapGestures(e)) Print("nothing happens on " + name);
        }

        /// <summary>Fires the tap gesture of the element or of the nearest parent that has one.</summary>
        static bool TapGestures(Element e)
        {
            for (; e != null && !(e is Page); e = e.Parent)
            {
                if (!(e is View view)) continue;
                var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                if (taps.Count == 0) continue;
                foreach (var tap in taps) tap.SendTapped(view);
                return true;
            }
            return false;
        }

        void TypeText(string name, string text)
        {
            var e = Find(name);
            if (e == null || !Usable(e, name)) return;
            if (e is InputView input)
            {
                // The user focuses the field, types and leaves it: Focused, then Unfocused.
                var platform = (IElementController)input;
                platform.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                // Text is set in one assignment, so TextChanged fires once with the whole text and
                // replaces what the field held. Typing on a device changes it one key at a time.
                input.Text = text;
                platform.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                return;
            }
            Print(name + " is not a text field");
        }

        void Toggle(string name)
        {
            var e = Find(name);
            if (e == null || !Usable(e, name)) return;
            if (e is Switch sw) sw.IsToggled = !sw.IsToggled;
            else if (e is CheckBox cb) cb.IsChecked = !cb.IsChecked;
            else Print(name + " is not a switch or check box");
        }

        /// <summary>`toggle LIST N`: flips the switch or check box of row N of a list (bound to the row's item).</summary>
        void ToggleRow(string name, int index)
        {
            var e = Find(name);
            if (e == null || !Usable(e, name)) return;
            var items = Screen.ItemsOf(e);
            if (items == null || index < 0 || index >= items.Count) { Print(name + " has no row " + index); return; }
            var row = Screen.MakeRow(e, items[index]);
            switch (row == null ? null : Screen.Tree(row).FirstOrDefault(x => x is Switch || x is CheckBox))
            {
                case Switch sw: sw.IsToggled = !sw.IsToggled; break;
                case CheckBox cb: cb.IsChecked = !cb.IsChecked; break;
                default: Print("row " + index + " of " + name + " has no switch or check box"); break;
            }
        }

        bool IsList(string name) => TouchablePages().Any(p => Screen.NamedViews(p).Any(v => v.Name == name && Screen.ItemsOf(v.View) != null));

        /// <summary>`tap LIST N`: clicks the button of row N of a list.</summary>
        void TapRow(string name, int index)
        {
            var e = Find(name);
            var items = Screen.ItemsOf(e);
            if (index < 0 || index >= items.Count) { Print(name + " has no row " + index); return; }
            var row = Screen.MakeRow(e, items[index]);
            var button = row == null ? null : Screen.Tree(row).OfType<Button>().FirstOrDefault();
            if (button == null) Print("row " + index + " of " + name + " has no button"); else button.SendClicked();
        }

        void Pick(string name, int index)
        {
            var e = Find(name);
            if (e == null || !Usable(e, name)) return;
            if (!(e is Picker picker)) { Print(name + " is not a picker"); return; }
            if (index < 0 || index >= picker.Items.Count) { Print(name + " has no option " + index); return; }
            picker.SelectedIndex = index;
        }

        void Item(string name, int index)
        {
            var e = Find(name);
            if (e == null || !Usable(e, name)) return;
            var items = Screen.ItemsOf(e);
            if (items == null) { Print(name + " is not a list"); return; }
            if (index < 0 || index >= items.Count) { Print(name + " has no row " + index); return; }
            var item = items[index];
            switch (e)
            {
                case ListView lv when lv.SelectionMode != ListViewSelectionMode.None:
                    if (lv.IsGroupingEnabled)
                    {
                        int g = 0, left = index;
                        foreach (var group in (System.Collections.IEnumerable)lv.ItemsSource)
                        {
                            var count = ((System.Collections.IEnumerable)group).Cast<object>().Count();
                            if (left < count) break;
                            left -= count;
                            g++;
                        }
                        lv.NotifyRowTapped(g, left, null);
                    }
                    else lv.NotifyRowTapped(index, null);
                    return;
                case SelectableItemsView sv when sv.SelectionMode != SelectionMode.None:
                    sv.SelectedItem = item;
                    return;
            }
            // Rows that react to their own taps (bindable layouts, unselectable collections, carousels …).
            var row = item as Element ?? Screen.MakeRow(e, item);
            if (row != null)
            {
                var target = Screen.Tree(row).FirstOrDefault(x => x is Button || x is ImageButton || (x is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()));
                if (target is Button b) { b.SendClicked(); return; }
                if (target is ImageButton ib) { ib.SendClicked(); return; }
                if (target != null && TapGestures(target)) return;
            }
            var selected = e.GetType().GetProperty("SelectedItem");
            if (selected != null && selected.CanWrite) { selected.SetValue(e, item); return; }
            var position = e.GetType().GetProperty("Position") ?? e.GetType().GetProperty("SelectedIndex");
            if (position != null && position.CanWrite && position.PropertyType == typeof(int)) { position.SetValue(e, index); return; }
            Print("nothing happens on " + name + " row " + index);
        }

        void Back()
        {
            var layer = TopLayer;
            if (layer == null) return;
            if (layer.SendBackButtonPressed()) return;
            if (layer is PopupPage popup) { PopupNavigation.Instance.RemovePageAsync(popup); return; }
            if (navigation.Modals.Contains(layer)) { App.MainPage.Navigation.PopModalAsync(); return; }
            Print("app left with back");
            CloseApp();
        }

        // ---------------------------------------------------------------- platform parts

        internal void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            // Each callback runs on the main queue as Device.StartTimer's does. Here the timer
            // also stops for good once the phone is off. An exception from the callback is printed
            // as a crash and ends only that timer rather than the app.
            timer = new Timer(_ => Main.Post(() =>
            {
                if (!IsOn) return;
                bool again = false;
                try { again = callback(); }
                catch (Exception ex) { Crash(ex); }
                lock (timers)
                {
                    if (again && IsOn) timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else { timers.Remove(timer); timer.Dispose(); }
                }
            }));
            lock (timers) timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        /// <summary>The app closed itself (or the user left it): it goes to sleep, and the phone prints it and turns off.</summary>
        public void CloseApp()
        {
            if (!IsOn) return;
            App.SendSleep();
            Print("app closed");
            End();
        }

        void End()
        {
            IsOn = false;
            lock (timers) { foreach (var t in timers) t.Dispose(); timers.Clear(); }
            ticker?.Stop();
            Main?.Stop();
        }

        public void Dispose()
        {
            if (Main == null) return;
            End();
            PopupNavigation.Changed -= OnPopupChanged;
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            if (Console.Out == writer) Console.SetOut(previousOut);
            if (Current == this) Current = null;
            writer.Flush();
        }

        /// <summary>The platform's modal navigation (the Application's INavigation): a stack of modal pages.</summary>
        sealed class PhoneNavigation : INavigation
        {
            public readonly List<Page> Modals = new List<Page>();
            public IReadOnlyList<Page> ModalStack => Modals.ToList();
            public IReadOnlyList<Page> NavigationStack => new List<Page>();

            public Task PushModalAsync(Page page) => PushModalAsync(page, true);
            public Task PushModalAsync(Page page, bool animated)
            {
                // The animated argument is ignored: the page joins the stack at once, with no
                // transition.
                Modals.Add(page);
                return Shown();
            }

            public Task<Page> PopModalAsync() => PopModalAsync(true);
            public async Task<Page> PopModalAsync(bool animated)
            {
                if (Modals.Count == 0) throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
                var page = Modals[Modals.Count - 1];
                Modals.RemoveAt(Modals.Count - 1);
                await Shown();
                return page;
            }

            /// <summary>Completes once the phone has shown the change (Appearing/Disappearing sent).</summary>
            static Task Shown()
            {
                var phone = Current;
                if (phone == null || !phone.IsOn) return Task.CompletedTask;
                var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                phone.Main.Post(() => { phone.TrackPages(); done.TrySetResult(true); });
                return done.Task;
            }

            static InvalidOperationException Global(string what) =>
                new InvalidOperationException(what + " is not supported globally on Android, please use a NavigationPage.");
            public Task PushAsync(Page page) => throw Global("PushAsync");
            public Task PushAsync(Page page, bool animated) => throw Global("PushAsync");
            public Task<Page> PopAsync() => throw Global("PopAsync");
            public Task<Page> PopAsync(bool animated) => throw Global("PopAsync");
            public Task PopToRootAsync() => throw Global("PopToRootAsync");
            public Task PopToRootAsync(bool animated) => throw Global("PopToRootAsync");
            public void InsertPageBefore(Page page, Page before) => throw Global("InsertPageBefore");
            public void RemovePage(Page page) => throw Global("RemovePage");
        }
    }

    /// <summary>Writes to the phone's output and keeps what was written, for Run's result and the transcript.</summary>
    sealed class PhoneWriter : TextWriter
    {
        readonly TextWriter output;
        readonly StringBuilder pending = new StringBuilder();
        readonly StringBuilder all = new StringBuilder();
        public PhoneWriter(TextWriter output) { this.output = output; }
        public override Encoding Encoding => Encoding.UTF8;

        public string All { get { lock (all) return all.ToString(); } }

        public override void Write(char value) => Write(value.ToString());
        public override void Write(char[] buffer, int index, int count) => Write(new string(buffer, index, count));
        public override void Write(string value)
        {
            if (string.IsNullOrEmpty(value)) return;
            lock (all)
            {
                output.Write(value);
                pending.Append(value);
                all.Append(value);
                if (value.IndexOf('\n') >= 0) output.Flush();
            }
        }

        public void Echo(string line)
        {
            lock (all)
            {
                output.WriteLine(line);
                output.Flush();
                all.AppendLine(line);
            }
        }

        public string Take()
        {
            lock (all) { var s = pending.ToString(); pending.Clear(); return s; }
        }

        public override void Flush() { lock (all) output.Flush(); }
    }
}
