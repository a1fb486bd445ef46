// Phone stand-in: reads the screen — a page's named views (x:Name fields), their text and state, list rows
// (made from the list's ItemTemplate with the item as BindingContext) — and finds a view by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Xamarin.Forms;

namespace PhoneHost
{
    static class Screen
    {
        const int MaxRows = 50;

        /// <summary>The page and the pages it shows inside it (navigation/tabbed current page, master and detail).</summary>
        public static void Expand(Page page, List<Page> into)
        {
            if (page == null || into.Contains(page)) return;
            into.Add(page);
            if (page is FlyoutPage flyout)
            {
                Expand(flyout.Flyout, into);
                Expand(flyout.Detail, into);
            }
            else if (page is IPageContainer<Page> container)
                Expand(container.CurrentPage, into);
        }

        /// <summary>The x:Name fields (and other view fields) of the page class, in declaration order.</summary>
        public static IEnumerable<(string Name, Element View)> NamedViews(Element owner)
        {
            var types = new List<Type>();
            for (var t = owner.GetType(); t != null && t.Assembly != typeof(Element).Assembly; t = t.BaseType) types.Insert(0, t);
            var seen = new HashSet<Element>();
            foreach (var t in types)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                                   .OrderBy(f => f.MetadataToken))
                {
                    if (f.Name.Contains('<') || !typeof(Element).IsAssignableFrom(f.FieldType)) continue;
                    if (f.GetValue(owner) is Element e && !(e is Page) && seen.Add(e)) yield return (f.Name, e);
                }
            // Views with a XAML of their own inside a page (Home, Advertising …): their named views too.
            if (owner is Page)
                foreach (var inner in InPage(owner).Where(e => e != owner && e.GetType().GetMethod("InitializeComponent", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null))
                    foreach (var named in NamedViews(inner)) if (seen.Add(named.View)) yield return named;
        }

        /// <summary>The elements of a page, without those of the pages it holds.</summary>
        static IEnumerable<Element> InPage(Element root) =>
            new[] { root }.Concat(((IElementController)root).LogicalChildren.Where(c => !(c is Page)).SelectMany(InPage));

        /// <summary>Prints the page's named views (with list rows), else its texts, and its toolbar items;
        /// `listed` holds what an outer page already printed.</summary>
        public static void Show(StringBuilder sb, Page page, string indent, List<ToolbarItem> tools, HashSet<Element> listed)
        {
            // A tab written inside its TabbedPage's XAML: its named views are fields of the TabbedPage.
            var owner = page.Parent is MultiPage<Page> tabs ? NamedViews(tabs).Where(n => Tree(page).Contains(n.View)) : Enumerable.Empty<(string Name, Element View)>();
            var named = NamedViews(page).Concat(owner).Where(n => !listed.Contains(n.View)).ToList();
            foreach (var (name, view) in named)
            {
                listed.Add(view);
                sb.Append(indent).Append(name).Append(": ").AppendLine(Describe(view));
                foreach (var row in Rows(view)) sb.Append(indent).Append("  ").AppendLine(row);
            }
            if (named.Count == 0 && !(page is FlyoutPage) && !Tree(page).Any(listed.Contains))
            {
                var texts = Texts(page);
                if (texts.Count > 0) sb.Append(indent).Append("texts: ").AppendLine(string.Join(" | ", texts));
            }
            // Buttons without a name (XAML Clicked="…"): tap them by their text.
            var buttons = Tree(page).Where(e => !listed.Contains(e) && (e is Button || e is ImageButton) && IsShown((VisualElement)e) && !InsideOtherPage(e, page))
                                    .Select(e => e is Button b && !string.IsNullOrEmpty(b.Text) ? b.Text : Describe(e)).ToList();
            if (buttons.Count > 0) sb.Append(indent).Append("buttons: ").AppendLine(string.Join(" ", buttons.Select(b => "[" + b + "]")));
            var unnamed = tools.Where(t => !listed.Contains(t)).ToList();
            if (unnamed.Count > 0) sb.Append(indent).Append("toolbar: ").AppendLine(string.Join(" ", unnamed.Select(t => "[" + t.Text + "]")));
        }

        public static string Describe(Element e)
        {
            var sb = new StringBuilder(e.GetType().Name);
            void Quote(string s) { if (s != null) sb.Append(" \"").Append(s).Append('"'); }
            switch (e)
            {
                case Label l: Quote(LabelText(l)); break;
                case Button b: Quote(b.Text); break;
                case SearchBar s: Quote(s.Text ?? ""); if (!string.IsNullOrEmpty(s.Placeholder)) sb.Append(" placeholder \"").Append(s.Placeholder).Append('"'); break;
                case Entry en:
                    Quote(en.Text ?? "");
                    if (!string.IsNullOrEmpty(en.Placeholder)) sb.Append(" placeholder \"").Append(en.Placeholder).Append('"');
                    if (en.IsPassword) sb.Append(" password");
                    break;
                case Editor ed: Quote(ed.Text ?? ""); break;
                case Picker p:
                    Quote(p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "");
                    if (!string.IsNullOrEmpty(p.Title)) sb.Append(" title \"").Append(p.Title).Append('"');
                    sb.Append(" [").Append(string.Join(" | ", p.Items.Select((x, i) => i + ":" + x))).Append(']');
                    break;
                case DatePicker d: sb.Append(' ').Append(d.Date.ToString("yyyy-MM-dd")); break;
                case TimePicker tp: sb.Append(' ').Append(tp.Time); break;
                case Switch sw: sb.Append(sw.IsToggled ? " on" : " off"); break;
                case CheckBox cb: sb.Append(cb.IsChecked ? " checked" : " unchecked"); break;
                case Image img: AppendSource(sb, img.Source); break;
                case ImageButton ib: AppendSource(sb, ib.Source); break;
                case ActivityIndicator ai: sb.Append(ai.IsRunning ? " running" : " stopped"); break;
                case ProgressBar pb: sb.Append(' ').Append(pb.Progress.ToString("0.##")); break;
                case MenuItem mi: Quote(mi.Text); break;
                default:
                    if (e.GetType().GetProperty("Text")?.GetValue(e) is string text) Quote(text);
                    else if (e.GetType().GetProperty("Source")?.GetValue(e) is ImageSource src) AppendSource(sb, src);
                    break;
            }
            var items = ItemsOf(e);
            if (items != null)
            {
                sb.Append(", ").Append(items.Count).Append(items.Count == 1 ? " item" : " items");
                if (e.GetType().GetProperty("Position")?.GetValue(e) is int position) sb.Append(", at ").Append(position);
            }
            if (e is VisualElement ve)
            {
                if (!IsShown(ve)) sb.Append(" (hidden)");
                else if (ve.Opacity == 0) sb.Append(" (opacity 0)");
                if (!ve.IsEnabled) sb.Append(" (disabled)");
            }
            return sb.ToString();
        }

        static void AppendSource(StringBuilder sb, ImageSource source)
        {
            var s = SourceText(source);
            if (s != null) sb.Append(" src=").Append(s);
        }

        static string SourceText(ImageSource source) => source switch
        {
            null => null,
            UriImageSource u => u.Uri?.ToString(),
            FileImageSource f => f.File,
            FontImageSource f => "glyph " + f.Glyph,
            StreamImageSource _ => "(stream)",
            _ => source.GetType().Name,
        };

        public static string LabelText(Label l) => l.FormattedText != null ? l.FormattedText.ToString() : l.Text;

        /// <summary>Visible (it and every parent).</summary>
        public static bool IsShown(VisualElement ve)
        {
            for (Element e = ve; e != null; e = e.Parent)
                if (e is VisualElement v && !v.IsVisible) return false;
            return true;
        }

        /// <summary>The texts a user reads in a piece of the screen, in order.</summary>
        public static List<string> Texts(Element root)
        {
            var list = new List<string>();
            var images = new List<string>();
            void Walk(Element e)
            {
                if (e is VisualElement v && !v.IsVisible) return;
                string text = e switch
                {
                    Label l => LabelText(l),
                    Button b => b.Text,
                    Entry en => en.Text,
                    Editor ed => ed.Text,
                    Picker p => p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : null,
                    Switch sw => sw.IsToggled ? "on" : "off",
                    CheckBox cb => cb.IsChecked ? "checked" : "unchecked",
                    TextCell tc => string.Join(" | ", new[] { tc.Text, tc.Detail }.Where(s => !string.IsNullOrEmpty(s))),
                    EntryCell ec => string.Join(" | ", new[] { ec.Label, ec.Text }.Where(s => !string.IsNullOrEmpty(s))),
                    SwitchCell sc => sc.Text + (sc.On ? " on" : " off"),
                    _ => null,
                };
                if (!string.IsNullOrWhiteSpace(text)) list.Add(text.Trim());
                if (e is Image img && SourceText(img.Source) is string src) images.Add(src);
                if (e is ViewCell vc) { if (vc.View != null) Walk(vc.View); return; }
                foreach (var child in ((IElementController)e).LogicalChildren) Walk(child);
            }
            Walk(root);
            return list.Count > 0 ? list : images.Select(s => "img " + s).ToList();
        }

        /// <summary>The items of a list view (ListView, CollectionView, a bindable layout, any view with ItemsSource).</summary>
        public static IList ItemsOf(Element e)
        {
            if (e is Layout<View> layout && BindableLayout.GetItemsSource(layout) != null)
                return layout.Children.ToList();
            if (e is Picker) return null; // its options are printed with it
            var prop = e.GetType().GetProperty("ItemsSource");
            if (prop == null || !typeof(IEnumerable).IsAssignableFrom(prop.PropertyType)) return null;
            var source = prop.GetValue(e) as IEnumerable;
            if (source == null) return new List<object>();
            var items = new List<object>();
            if (IsGrouped(e))
                foreach (var group in source) { if (group is IEnumerable g) items.AddRange(g.Cast<object>()); }
            else items.AddRange(source.Cast<object>());
            return items;
        }

        public static bool IsGrouped(Element e) =>
            e is ListView lv ? lv.IsGroupingEnabled : e is GroupableItemsView g && g.IsGrouped;

        public static IEnumerable<string> Rows(Element e)
        {
            var items = ItemsOf(e);
            if (items == null) yield break;
            for (int i = 0; i < items.Count && i < MaxRows; i++)
            {
                var texts = items[i] is Element child ? Texts(child) : RowTexts(e, items[i]);
                yield return "[" + i + "] " + string.Join(" | ", texts);
            }
            if (items.Count > MaxRows) yield return "… " + (items.Count - MaxRows) + " more";
        }

        static List<string> RowTexts(Element list, object item)
        {
            try
            {
                var row = MakeRow(list, item);
                if (row != null) return Texts(row);
            }
            catch (Exception ex) { return new List<string> { "(row failed: " + ex.GetType().Name + ": " + ex.Message + ")" }; }
            return new List<string> { item?.ToString() ?? "" };
        }

        /// <summary>A row made from the list's ItemTemplate, with the item as its BindingContext (null without a template).</summary>
        public static Element MakeRow(Element list, object item)
        {
            if (item is Element child) return child;
            var template = list.GetType().GetProperty("ItemTemplate")?.GetValue(list) as DataTemplate;
            if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, list);
            if (template == null) return null;
            if (!(template.CreateContent() is Element row)) return null;
            row.BindingContext = item;
            row.Parent = list;
            return row;
        }

        static bool InsideOtherPage(Element e, Page page)
        {
            for (var p = e.Parent; p != null; p = p.Parent) if (p is Page) return p != page;
            return false;
        }

        /// <summary>Something a tap acts on: a button, menu item, switch, or a view with a tap gesture (or inside one).</summary>
        public static bool IsTappable(Element e)
        {
            if (e is Button || e is ImageButton || e is MenuItem || e is Switch || e is CheckBox) return true;
            for (; e != null && !(e is Page); e = e.Parent)
                if (e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) return true;
            return false;
        }

        /// <summary>All elements under root (root included), depth first, cells' views included.</summary>
        public static IEnumerable<Element> Tree(Element root)
        {
            yield return root;
            if (root is ViewCell vc && vc.View != null)
                foreach (var e in Tree(vc.View)) yield return e;
            foreach (var child in ((IElementController)root).LogicalChildren.ToList())
                foreach (var e in Tree(child)) yield return e;
        }

        public static string TextOf(Element e) => e switch
        {
            Label l => LabelText(l),
            Button b => b.Text,
            MenuItem m => m.Text,
            _ => null,
        };
    }
}
