/*
 * One notification entry; every field, idNotification included, is a string here, unlike the int
 * in the detail classes.
 */
namespace belvivex.Models
{
    public class Notification
    {
        public string modoVaxal { get; set; }
        public string modo { get; set; }
        public string idNotification { get; set; }
        public string idModoVaxal { get; set; }
        public string subject { get; set; }
        public string tag { get; set; }
    }
}
