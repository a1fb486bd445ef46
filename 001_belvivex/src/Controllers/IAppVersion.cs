/*
 * Declares a contract that returns a version string and an integer build number.
 */
namespace belvivex.Controllers
{
    public interface IAppVersion
    {
        string GetVersion();
        int GetBuild();
    }
}
