/*
 * Subclasses ContentPage with an empty constructor, adding no members or behavior of its own.
 */
using Xamarin.Forms;


namespace belvivex.Controllers
{
    public class NavigationOutToolbar : ContentPage
    {
        public NavigationOutToolbar()
        {
        }
    }
}
