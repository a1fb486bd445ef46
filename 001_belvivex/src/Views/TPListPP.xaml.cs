/*
 * Code-behind for a tabbed page whose tabs and bar styling are declared in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TPListPP : TabbedPage
    {
        public TPListPP()
        {
            // Without this call the page has no tabs.
            InitializeComponent();
        }
    }
}
