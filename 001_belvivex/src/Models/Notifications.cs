/*
 * JSON root holding the notifications list of Notification entries.
 */
using System.Collections.Generic;

namespace belvivex.Models
{
    public class Notifications
    {
        public List<Notification> notifications { get; set; }
    }
}
