/*
 * Extends StackLayout with two bindable properties, a corner radius and a background color, whose
 * values are kept in the bindable property system; the class itself never reads them.
 */
using Xamarin.Forms;

namespace belvivex.Controllers
{
    public class StackLayoutRadius : StackLayout
    {

        /// <summary>
        /// Defaults to 12.0; the property is registered as double, so any value set must be a
        /// double.
        /// </summary>
        public static readonly BindableProperty CurvedCornerRadiusProperty =
    BindableProperty.Create("CurvedCornerRadius", typeof(double), typeof(StackLayoutRadius), 12.0);


        public double CurvedCornerRadius
        {
            set { SetValue(CurvedCornerRadiusProperty, value); }
            get { return (double)GetValue(CurvedCornerRadiusProperty); }
        }

        /// <summary>
        /// Defaults to Color.Default when never set.
        /// </summary>
        public static readonly BindableProperty CurvedBackgroundColorProperty = BindableProperty.Create("CurvedBackgroundColor", typeof(Xamarin.Forms.Color), typeof(StackLayoutRadius), Color.Default);
        public Color CurvedBackgroundColor
        {
            set { SetValue(CurvedBackgroundColorProperty, value); }
            get { return (Color)GetValue(CurvedBackgroundColorProperty); }
        }

        public StackLayoutRadius()
        {
        }
    }
}
