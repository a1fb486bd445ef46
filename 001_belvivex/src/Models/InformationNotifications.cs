/*
 * JSON root holding the list of InformationNotification entries.
 */
using System.Collections.Generic;

namespace belvivex.Models
{
    public class InformationNotifications
    {
        public List<InformationNotification> informationNotifications { get; set; }
    }
}
