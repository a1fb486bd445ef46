/*
 * Declares a contract with one method taking two URL strings, an app link and a preview image.
 */
namespace belvivex.Controllers
{
    public interface FacebookInvite
    {
        void InviteFriends(string appLinkURL, string previewImageURL);
    }
}
