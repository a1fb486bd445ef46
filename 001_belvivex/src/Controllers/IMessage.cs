/*
 * Declares a contract with LongAlert and ShortAlert, each taking one message string.
 */
namespace belvivex.Controllers
{
    public interface IMessage
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }
}
