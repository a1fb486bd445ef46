/*
 * Checks that PagedCarouselView shows one templated view for the item at Position, keeps one dot
 * per item and raises PositionSelected when Position changes. A dot takes its item's
 * CustomSelectedColor when selected and LightGray otherwise, and the selected dot's width follows
 * its item's CustomSize.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xunit;
using XFPagedCarouselView;

namespace belvivex.Tests
{
    /// <summary>002's core: the carousel shows the item at Position and one dot per item.</summary>
    public class CarouselPagingTests
    {
        /// <summary>
        /// Name feeds the Label binding, while the base type supplies each dot's colour and size.
        /// </summary>
        class Slide : BasePageableItem { public string Name { get; set; } }

        [Fact]
        public void Moving_Position_shows_the_other_item_and_raises_PositionSelected()
        {
            var carousel = new PagedCarouselView
            {
                PagerStyle = PagerStyle.Dots,
                ItemTemplate = new DataTemplate(() => { var l = new Label(); l.SetBinding(Label.TextProperty, "Name"); return l; }),
                ItemsSource = new List<Slide>
                {
                    new Slide { Name = "one", CustomSelectedColor = Color.Red, CustomSize = new Size(10, 10) },
                    new Slide { Name = "two", CustomSelectedColor = Color.Blue, CustomSize = new Size(12, 12) },
                },
            };
            var selected = new List<object>();
            carousel.PositionSelected += (s, e) => selected.Add(e.SelectedPosition);

            Assert.Equal("one", ((Label)carousel.ShownViews.Single()).Text);
            Assert.Equal(new[] { Color.Red, Color.LightGray }, carousel.Dots.Select(d => d.Color));

            carousel.Position = 1;

            Assert.Equal("two", ((Label)carousel.ShownViews.Single()).Text);
            // Exactly one event is raised, and it carries the new position 1.
            Assert.Equal(new object[] { 1 }, selected);
            Assert.Equal(new[] { Color.LightGray, Color.Blue }, carousel.Dots.Select(d => d.Color));
            // The 12 comes from the second slide's CustomSize.
            Assert.Equal(12, carousel.Dots[1].WidthRequest);
        }
    }
}
