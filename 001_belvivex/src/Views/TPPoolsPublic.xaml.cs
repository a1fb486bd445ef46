/*
 * The public pools' tabs: the open public pools (ListOfPublic) and, at Children[1], the user's own
 * (HomePoolsPublic), where ListOfPublic sends the user after buying into one.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TPPoolsPublic : TabbedPage
    {
        public TPPoolsPublic()
        {
            InitializeComponent();
        }
    }
}
