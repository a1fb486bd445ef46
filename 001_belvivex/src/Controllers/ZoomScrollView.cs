/*
 * Subclasses ScrollView with an empty constructor, adding no members or behavior of its own.
 */
using Xamarin.Forms;

namespace belvivex.Controllers
{
    public class ZoomScrollView : ScrollView
    {
        public ZoomScrollView()
        {

        }


    }
}
