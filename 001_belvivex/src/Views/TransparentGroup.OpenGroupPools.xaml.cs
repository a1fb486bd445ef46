/*
 * Opens the group pools page for a room, using modal navigation on Android and normal stack
 * navigation on iOS. CreateGroupPoolsPage turns loosely typed values into PoolsGroupLJ constructor
 * arguments. The room, creator and user ids become 32-bit ints, and twenty matchday values become
 * 16-bit ints. On any other platform neither branch runs, so no page is pushed.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;
namespace belvivex.Views
{
    public partial class TransparentGroup : ContentPage
    {
        private async Task OpenGroupPoolsAsync(object room, object creatorId, object userId, object[] matchdays)
        {
            if (Device.OS == TargetPlatform.Android)
            {
                // A modal push places the page on the modal stack, not on the page's navigation
                // stack.
                await Navigation.PushModalAsync(CreateGroupPoolsPage(room, creatorId, userId, matchdays));
            }
            if (Device.OS == TargetPlatform.iOS)
            {
                await Navigation.PushAsync(CreateGroupPoolsPage(room, creatorId, userId, matchdays));
            }
        }

        private static Page CreateGroupPoolsPage(object room, object creatorId, object userId, object[] matchdays)
        {
            // Needs at least twenty matchday entries; a shorter array throws
            // IndexOutOfRangeException. A value outside the Int16 range throws OverflowException,
            // and a non-numeric string throws FormatException.
            return new PoolsGroupLJ(
                Convert.ToInt32(room),
                Convert.ToInt32(creatorId),
                Convert.ToInt32(userId),
                Convert.ToInt16(matchdays[0]),
                Convert.ToInt16(matchdays[1]),
                Convert.ToInt16(matchdays[2]),
                Convert.ToInt16(matchdays[3]),
                Convert.ToInt16(matchdays[4]),
                Convert.ToInt16(matchdays[5]),
                Convert.ToInt16(matchdays[6]),
                Convert.ToInt16(matchdays[7]),
                Convert.ToInt16(matchdays[8]),
                Convert.ToInt16(matchdays[9]),
                Convert.ToInt16(matchdays[10]),
                Convert.ToInt16(matchdays[11]),
                Convert.ToInt16(matchdays[12]),
                Convert.ToInt16(matchdays[13]),
                Convert.ToInt16(matchdays[14]),
                Convert.ToInt16(matchdays[15]),
                Convert.ToInt16(matchdays[16]),
                Convert.ToInt16(matchdays[17]),
                Convert.ToInt16(matchdays[18]),
                Convert.ToInt16(matchdays[19]));
        }
    }
}
