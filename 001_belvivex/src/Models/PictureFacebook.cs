/*
 * A friend's profile picture: the image URL and the silhouette flag.
 */
namespace belvivex.Models
{
    public class PictureFacebook
    {
        public bool is_silhouette { get; set; }
        public string url { get; set; }
    }
}
