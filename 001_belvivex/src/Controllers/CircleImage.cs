/*
 * Subclasses Image with an empty constructor, adding no members or behavior of its own.
 */
using Xamarin.Forms;

namespace belvivex.Controllers
{
    public class CircleImage : Image
    {
        public CircleImage()
        {
        }
    }
}
