/*
 * The friend picker that finishes a pool's creation (opened from CreatePoolsGroupSJ): a tabbed page
 * whose tabs send the invitations; WhereGoFriends.whereGoFriends tells which pool is being created
 * (1: a public pool, 2: a group pool). The Facebook tab needs the token of a Facebook sign-in, so only
 * such an account gets it; the friend groups tab (MyFriends) opens a group's members (MyGroupFriends).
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
            if (Application.Current.Properties[Settings.CUENTA_SHARED_PREF].Equals("facebook"))
                Children.Add(new MyFriendsFacebook());
            Children.Add(new MyFriends());
        }
    }
}
