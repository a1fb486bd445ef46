/*
 * Process-wide screen width and height, both zero until some code assigns them.
 */
using Xamarin.Forms;

namespace belvivex.Models
{
    public class SizeDisplay
    {
        public static double width = 0;
        public static double height = 0;
    }
}
