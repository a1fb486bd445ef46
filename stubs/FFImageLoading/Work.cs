// Stand-in for the core assembly of the FFImageLoading plugin (not served by any registry here): only the
// transformation contract that CachedImage.Transformations holds. Images are shown by Xamarin.Forms itself.
namespace FFImageLoading.Work
{
    /// <summary>A transformation that a CachedImage keeps in its Transformations list; it only holds its values.</summary>
    public interface ITransformation
    {
        string Key { get; }
    }
}

namespace FFImageLoading
{
    // The app imports this namespace; nothing in it is called.
    internal static class NamespaceMarker { }
}
