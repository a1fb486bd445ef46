/*
 * Declares a contract with a single parameterless method, CloseApp, that returns nothing.
 */
namespace belvivex.Models
{
    public interface ICloseApp
    {

        void CloseApp();
    }
}
