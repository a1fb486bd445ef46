/*
 * Subclasses Entry with an empty constructor, adding no members or behavior of its own.
 */
using Xamarin.Forms;

namespace belvivex.Controllers
{
    public class EntryBorder : Entry
    {
        public EntryBorder()
        {
        }
    }
}
