using Xamarin.Forms;

namespace XFPagedCarouselView.Effects
{
    /// <summary>
    /// Scroll settings for the native list behind a carousel; each platform's "XFPagedCarouselView.CollectionViewEffect"
    /// applies them (on Android: the RecyclerView's over-scroll mode and scroll bars).
    /// </summary>
    public class CarouselViewEffect : RoutingEffect
    {
        public CarouselViewEffect() : base("XFPagedCarouselView.CollectionViewEffect") { }

        /// <summary>Whether the list bounces (over-scrolls) at its ends.</summary>
        public bool Bounces { get; set; } = true;
        public bool ShowsHorizontalScrollIndicator { get; set; } = true;
        public bool ShowsVerticalScrollIndicator { get; set; } = true;
    }
}
