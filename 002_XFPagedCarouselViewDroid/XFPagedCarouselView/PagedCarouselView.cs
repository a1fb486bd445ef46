using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace XFPagedCarouselView
{
    /// <summary>How the position of the carousel is shown: a row of dots (one per item) or nothing.</summary>
    public enum PagerStyle { None, Dots }

    /// <summary>The screen orientation the carousel is laid out for (held for the platform parts).</summary>
    public enum OrientationMode { Portrait, Landscape }

    /// <summary>An item that chooses how its own dot looks when it is the selected one.</summary>
    public abstract class BasePageableItem
    {
        public Color CustomSelectedColor { get; set; } = Color.DimGray;
        public Size CustomSize { get; set; } = new Size(8, 8);
    }

    /// <summary>
    /// Shows the item at <see cref="Position"/> (made from <see cref="ItemTemplate"/>, its BindingContext the item;
    /// without ItemsSource the views written inside it are the items) and one dot per item.
    /// A swipe along <see cref="NavigationOrientation"/> or a tap on a dot moves to another item.
    /// </summary>
    [ContentProperty(nameof(Pages))]
    public class PagedCarouselView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = Create(nameof(ItemsSource), typeof(IEnumerable), null, OnItemsChanged);
        public static readonly BindableProperty ItemTemplateProperty = Create(nameof(ItemTemplate), typeof(DataTemplate), null, OnItemsChanged);
        public static readonly BindableProperty PositionProperty = Create(nameof(Position), typeof(int), 0, OnPositionChanged, BindingMode.TwoWay);
        public static readonly BindableProperty PagerStyleProperty = Create(nameof(PagerStyle), typeof(PagerStyle), PagerStyle.Dots, OnLayoutChanged);
        public static readonly BindableProperty ShowIndicatorsProperty = Create(nameof(ShowIndicators), typeof(bool), true, OnLayoutChanged);
        public static readonly BindableProperty NumberOfItemsPerViewProperty = Create(nameof(NumberOfItemsPerView), typeof(int), 1, OnLayoutChanged);
        public static readonly BindableProperty ItemSpacingProperty = Create(nameof(ItemSpacing), typeof(Thickness), default(Thickness), OnLayoutChanged);
        public static readonly BindableProperty OrientationProperty = Create(nameof(Orientation), typeof(StackOrientation), StackOrientation.Horizontal, OnLayoutChanged);
        public static readonly BindableProperty LayoutOptionsProperty = Create(nameof(LayoutOptions), typeof(StackOrientation), StackOrientation.Vertical, OnLayoutChanged);
        public static readonly BindableProperty NavigationOrientationProperty = Create(nameof(NavigationOrientation), typeof(StackOrientation), StackOrientation.Horizontal, null);
        public static readonly BindableProperty OrientationModeProperty = Create(nameof(OrientationMode), typeof(OrientationMode), OrientationMode.Portrait, null);
        public static readonly BindableProperty AnimatePagingProperty = Create(nameof(AnimatePaging), typeof(bool), false, null);

        /// <summary>Raised when <see cref="Position"/> changes; SelectedPosition is the new position.</summary>
        public event EventHandler<SelectedPositionChangedEventArgs> PositionSelected;

        readonly StackLayout _pages = new StackLayout { Spacing = 0, VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand };
        readonly StackLayout _dots = new StackLayout { Spacing = 6, HorizontalOptions = Xamarin.Forms.LayoutOptions.Center, VerticalOptions = Xamarin.Forms.LayoutOptions.Center };
        readonly StackLayout _root;
        readonly List<object> _items = new List<object>();
        readonly List<View> _views = new List<View>();
        INotifyCollectionChanged _observed;

        public PagedCarouselView()
        {
            Content = _root = new StackLayout { Spacing = 8, Children = { _pages, _dots } };
            Pages.CollectionChanged += (s, e) => { if (ItemsSource == null) Rebuild(); };
            foreach (var direction in new[] { SwipeDirection.Left, SwipeDirection.Right, SwipeDirection.Up, SwipeDirection.Down })
            {
                var swipe = new SwipeGestureRecognizer { Direction = direction };
                swipe.Swiped += (s, e) => OnSwiped(e.Direction);
                GestureRecognizers.Add(swipe);
            }
            Render();
        }

        /// <summary>The items written inside the carousel in XAML; used when ItemsSource is not set.</summary>
        public System.Collections.ObjectModel.ObservableCollection<View> Pages { get; } = new System.Collections.ObjectModel.ObservableCollection<View>();

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public int Position { get => (int)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        /// <summary>Another name for <see cref="Position"/>.</summary>
        public int CurrentPosition { get => Position; set => Position = value; }
        public PagerStyle PagerStyle { get => (PagerStyle)GetValue(PagerStyleProperty); set => SetValue(PagerStyleProperty, value); }
        /// <summary>Whether the dots are shown (with PagerStyle Dots).</summary>
        public bool ShowIndicators { get => (bool)GetValue(ShowIndicatorsProperty); set => SetValue(ShowIndicatorsProperty, value); }
        /// <summary>Another name for <see cref="ShowIndicators"/>.</summary>
        public bool IsIndicatorVisible { get => ShowIndicators; set => ShowIndicators = value; }
        /// <summary>How many items are shown side by side, starting at Position.</summary>
        public int NumberOfItemsPerView { get => (int)GetValue(NumberOfItemsPerViewProperty); set => SetValue(NumberOfItemsPerViewProperty, value); }
        /// <summary>Space kept around each shown item.</summary>
        public Thickness ItemSpacing { get => (Thickness)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }
        /// <summary>The direction the shown items and the dots are lined up in.</summary>
        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        /// <summary>Vertical: the dots stand under the items; Horizontal: beside them.</summary>
        public StackOrientation LayoutOptions { get => (StackOrientation)GetValue(LayoutOptionsProperty); set => SetValue(LayoutOptionsProperty, value); }
        /// <summary>The direction of the swipe that pages (left/right or up/down).</summary>
        public StackOrientation NavigationOrientation { get => (StackOrientation)GetValue(NavigationOrientationProperty); set => SetValue(NavigationOrientationProperty, value); }
        public OrientationMode OrientationMode { get => (OrientationMode)GetValue(OrientationModeProperty); set => SetValue(OrientationModeProperty, value); }
        /// <summary>Fade the new item in when paging.</summary>
        public bool AnimatePaging { get => (bool)GetValue(AnimatePagingProperty); set => SetValue(AnimatePagingProperty, value); }

        /// <summary>The number of items.</summary>
        public int Count => _items.Count;

        static BindableProperty Create(string name, Type type, object defaultValue, BindableProperty.BindingPropertyChangedDelegate changed, BindingMode mode = BindingMode.OneWay) =>
            BindableProperty.Create(name, type, typeof(PagedCarouselView), defaultValue, mode, propertyChanged: changed);

        static void OnItemsChanged(BindableObject b, object o, object n) => ((PagedCarouselView)b).Rebuild();
        static void OnLayoutChanged(BindableObject b, object o, object n) => ((PagedCarouselView)b).Render();

        static void OnPositionChanged(BindableObject b, object o, object n)
        {
            var view = (PagedCarouselView)b;
            view.Render();
            view.PositionSelected?.Invoke(view, new SelectedPositionChangedEventArgs((int)n));
            if (view.AnimatePaging)
            {
                view._pages.Opacity = 0;
                view._pages.FadeTo(1, 250);
            }
        }

        void OnSwiped(SwipeDirection direction)
        {
            bool horizontal = direction == SwipeDirection.Left || direction == SwipeDirection.Right;
            if (horizontal != (NavigationOrientation == StackOrientation.Horizontal)) return;
            int next = Position + (direction == SwipeDirection.Left || direction == SwipeDirection.Up ? 1 : -1);
            if (next >= 0 && next < Count) Position = next;
        }

        /// <summary>Makes one view per item (kept while the items stay the same), then shows them.</summary>
        void Rebuild()
        {
            if (_observed != null) _observed.CollectionChanged -= OnSourceChanged;
            _observed = ItemsSource as INotifyCollectionChanged;
            if (_observed != null) _observed.CollectionChanged += OnSourceChanged;

            _items.Clear();
            _views.Clear();
            _items.AddRange(ItemsSource?.Cast<object>() ?? Pages);
            foreach (var item in _items)
                _views.Add(ViewFor(item));
            Render();
        }

        void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        View ViewFor(object item)
        {
            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
            if (template == null)
                return item as View ?? new Label { Text = item?.ToString() };
            var content = template.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View;
            view.BindingContext = item;
            return view;
        }

        /// <summary>Shows the items from Position on, and the dots.</summary>
        void Render()
        {
            _root.Orientation = LayoutOptions;
            _pages.Orientation = _dots.Orientation = Orientation;

            foreach (var shown in _pages.Children.OfType<ContentView>()) shown.Content = null;
            _pages.Children.Clear();
            int first = Math.Max(0, Math.Min(Position, Count - 1));
            int last = Math.Min(Count, first + Math.Max(1, NumberOfItemsPerView));
            for (int i = first; i < last; i++)
                _pages.Children.Add(new ContentView
                {
                    Padding = ItemSpacing,
                    Content = _views[i],
                    HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                    VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                });

            _dots.Children.Clear();
            _dots.IsVisible = PagerStyle == PagerStyle.Dots && ShowIndicators && Count > 0;
            for (int i = 0; i < Count; i++)
            {
                var look = _items[i] as BasePageableItem;
                var size = look?.CustomSize ?? new Size(8, 8);
                var dot = new BoxView
                {
                    WidthRequest = size.Width,
                    HeightRequest = size.Height,
                    CornerRadius = Math.Min(size.Width, size.Height) / 2,
                    Color = i == Position ? (look?.CustomSelectedColor ?? Color.DimGray) : Color.LightGray,
                };
                int index = i;
                dot.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Position = index) });
                _dots.Children.Add(dot);
            }
        }

        /// <summary>The views shown now (the item views from Position on).</summary>
        public IReadOnlyList<View> ShownViews => _pages.Children.OfType<ContentView>().Select(c => c.Content).ToList();

        /// <summary>The dots, one per item.</summary>
        public IReadOnlyList<BoxView> Dots => _dots.IsVisible ? _dots.Children.OfType<BoxView>().ToList() : new List<BoxView>();
    }
}
