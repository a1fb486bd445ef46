using System.Net.Http;
using belvivex.Helpers;
using belvivex.Models;
using belvivex.Services;
using belvivex.Services.Authorization;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.LocalNotifications;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json.Linq;
using Acr.UserDialogs;

namespace belvivex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PoolsGroupSeeScores : ContentPage
	{
	}
}
