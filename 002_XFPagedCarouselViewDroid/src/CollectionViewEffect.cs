/*
 * Copies scrolling settings from a CarouselViewEffect on the same element onto an Android
 * RecyclerView when this effect attaches: bounce behaviour and scroll indicators.
 */
using System.Linq;
using XFPagedCarouselView.Effects;
using Android.Support.V7.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
[assembly: ResolutionGroupName("XFPagedCarouselView")]
[assembly: ExportEffect(typeof(XFPagedCarouselView.Droid.CollectionViewEffect), "CollectionViewEffect")]

namespace XFPagedCarouselView.Droid
{
    public class CollectionViewEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            if (Control is RecyclerView recyclerView)
            {
                var effect = (CarouselViewEffect)Element.Effects.FirstOrDefault(e => e is CarouselViewEffect);
                // With no CarouselViewEffect on the element, the RecyclerView keeps its current
                // settings.
                if (effect is null) return;
                // Bounces true gives Always over-scroll, false gives Never.
                recyclerView.OverScrollMode = effect.Bounces ? Android.Views.OverScrollMode.Always : Android.Views.OverScrollMode.Never;
                recyclerView.HorizontalScrollBarEnabled = effect.ShowsHorizontalScrollIndicator;
                recyclerView.VerticalScrollBarEnabled = effect.ShowsVerticalScrollIndicator;
            }
        }

        /// <summary>
        /// Nothing is reverted here, so applied settings stay on the RecyclerView.
        /// </summary>
        protected override void OnDetached()
        {
        }
    }
}
