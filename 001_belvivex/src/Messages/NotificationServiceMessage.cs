/*
 * Plain holder for one settable Message string, with no behavior of its own.
 */
namespace belvivex.Messages
{
    public class NotificationServiceMessage
    {
        public string Message { get; set; }
    }
}
