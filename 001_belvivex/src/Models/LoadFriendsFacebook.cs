/*
 * JSON root whose friendsFacebook list MyFriendsFacebookModel parses and pages.
 */
using System.Collections.Generic;

namespace belvivex.Models
{
    public class LoadFriendsFacebook
    {
        public List<FriendsFacebook> friendsFacebook { get; set; }
    }
}
