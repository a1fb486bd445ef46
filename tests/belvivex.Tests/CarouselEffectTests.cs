/*
 * Checks that CollectionViewEffect copies a CarouselViewEffect's settings onto a RecyclerView when
 * an EffectHost joins a PagedCarouselView to that list. Each test attaches inside a using block
 * and reads OverScrollMode and both scroll-bar flags after the block ends, so the applied values
 * must stay on the list.
 */
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using XFPagedCarouselView;
using XFPagedCarouselView.Droid;
using XFPagedCarouselView.Effects;

namespace belvivex.Tests
{
    /// <summary>002's Android effect: the Android stand-in attaches it to a carousel's RecyclerView.</summary>
    public class CarouselEffectTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the effect assembly is registered before
        /// every test; the Effect.Resolve call below depends on this.
        /// </summary>
        public CarouselEffectTests() => EffectHost.Init(typeof(CollectionViewEffect).Assembly);

        /// <summary>
        /// The host is disposed at once, yet the settings written on attach stay on the returned
        /// list.
        /// </summary>
        static RecyclerView Attach(PagedCarouselView carousel)
        {
            var list = new RecyclerView();
            using (new EffectHost(carousel, list)) { }
            return list;
        }

        /// <summary>
        /// Bounces alone picks OverScrollMode: true gives Always and false gives Never. Each
        /// indicator flag sets its own scroll bar, so the first row yields Never, horizontal on and
        /// vertical off.
        /// </summary>
        [Theory]
        [InlineData(false, true, false, OverScrollMode.Never)]
        [InlineData(true, false, true, OverScrollMode.Always)]
        [InlineData(true, true, true, OverScrollMode.Always)]
        [InlineData(false, false, false, OverScrollMode.Never)]
        public void Attaching_sets_the_native_list_from_the_effect(bool bounces, bool horizontal, bool vertical, OverScrollMode expected)
        {
            var carousel = new PagedCarouselView();
            carousel.Effects.Add(new CarouselViewEffect { Bounces = bounces, ShowsHorizontalScrollIndicator = horizontal, ShowsVerticalScrollIndicator = vertical });

            var list = Attach(carousel);

            Assert.Equal(expected, list.OverScrollMode);
            Assert.Equal(horizontal, list.HorizontalScrollBarEnabled);
            Assert.Equal(vertical, list.VerticalScrollBarEnabled);
        }

        /// <summary>
        /// The effect is added while the host is attached and is still applied;
        /// ShowsHorizontalScrollIndicator is left unset, and the horizontal bar ends enabled.
        /// </summary>
        [Fact]
        public void An_effect_added_after_the_control_is_attached_then()
        {
            var carousel = new PagedCarouselView();
            var list = new RecyclerView();
            using (new EffectHost(carousel, list))
                carousel.Effects.Add(new CarouselViewEffect { Bounces = false, ShowsVerticalScrollIndicator = false });

            Assert.Equal(OverScrollMode.Never, list.OverScrollMode);
            Assert.True(list.HorizontalScrollBarEnabled);
            Assert.False(list.VerticalScrollBarEnabled);
        }

        [Fact]
        public void An_element_without_a_CarouselViewEffect_leaves_the_control_as_it_was()
        {
            var bare = new PagedCarouselView();
            // The platform effect itself, resolved by its id, with no CarouselViewEffect beside it.
            var withPlatformEffectOnly = new PagedCarouselView();
            withPlatformEffectOnly.Effects.Add(Effect.Resolve("XFPagedCarouselView.CollectionViewEffect"));
            Assert.IsType<CollectionViewEffect>(withPlatformEffectOnly.Effects[0]);

            foreach (var element in new[] { bare, withPlatformEffectOnly })
            {
                // The list starts with IfContentScrolls, a mode the effect never sets in the other
                // tests, so any write to OverScrollMode would show.
                var list = new RecyclerView { OverScrollMode = OverScrollMode.IfContentScrolls, HorizontalScrollBarEnabled = true, VerticalScrollBarEnabled = false };
                using (new EffectHost(element, list)) { }

                Assert.Equal(OverScrollMode.IfContentScrolls, list.OverScrollMode);
                Assert.True(list.HorizontalScrollBarEnabled);
                Assert.False(list.VerticalScrollBarEnabled);
            }
        }
    }
}
