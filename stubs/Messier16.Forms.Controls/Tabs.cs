// Stand-in for the Messier16.Forms.Controls plugin (not served by any registry here): Tabs is a tab container
// that shows a row of tab buttons (one per Tab, by Title) above the selected Tab's content.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Messier16.Forms.Controls
{
    public class Tab : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(Tab), null);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
    }

    public class Tabs : ContentView
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex), typeof(int), typeof(Tabs), 0, propertyChanged: (b, o, n) => ((Tabs)b).ShowSelected());

        readonly StackLayout header = new StackLayout { Orientation = StackOrientation.Horizontal };
        readonly StackLayout body = new StackLayout();

        public Tabs()
        {
            Children.CollectionChanged += OnChildrenChanged;
            Content = new StackLayout { Children = { header, body } };
        }

        public new ObservableCollection<Tab> Children { get; } = new ObservableCollection<Tab>();

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public Tab SelectedTab => SelectedIndex >= 0 && SelectedIndex < Children.Count ? Children[SelectedIndex] : null;

        void OnChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            header.Children.Clear();
            body.Children.Clear();
            foreach (var tab in Children)
            {
                var button = new Button();
                button.SetBinding(Button.TextProperty, new Binding(nameof(Tab.Title), source: tab));
                button.Clicked += (s, a) => SelectedIndex = Children.IndexOf(tab);
                header.Children.Add(button);
                body.Children.Add(tab);
            }
            ShowSelected();
        }

        // Every Tab stays in the page (so it keeps the page's binding context); only the selected one is visible.
        void ShowSelected()
        {
            for (int i = 0; i < Children.Count; i++) Children[i].IsVisible = i == SelectedIndex;
        }
    }
}
