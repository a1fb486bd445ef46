using System.Collections;
using Xamarin.Forms;

namespace XFPagedCarouselView
{
    public enum PagerStyle { None, Dots }

    public abstract class BasePageableItem
    {
        public Color CustomSelectedColor { get; set; }
        public Size CustomSize { get; set; }
    }

    public class PagedCarouselView : ContentView
    {
        public IEnumerable ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public PagerStyle PagerStyle { get; set; }
    }
}
