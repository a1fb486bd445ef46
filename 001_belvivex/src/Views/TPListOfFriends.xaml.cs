/*
 * The friend picker that finishes a pool's creation (opened from CreatePoolsGroupSJ): a tabbed page
 * whose tabs send the invitations; WhereGoFriends.whereGoFriends tells which pool is being created
 * (1: a public pool, 2: a group pool).
 */
using belvivex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TPListOfFriends : TabbedPage
    {
        public TPListOfFriends()
        {
            InitializeComponent();
            if (WhereGoFriends.whereGoFriends == 2)
                Children.Add(new CreatePoolsGroupFriends());
            if (WhereGoFriends.whereGoFriends == 1)
                Children.Add(new CreatePoolsPublicFriends());
        }
    }
}
