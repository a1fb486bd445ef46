/*
 * One advertisement: its id and the image URL to show.
 */
namespace belvivex.Models
{
    public class Advertisement
    {
        public string idAdvertisement { get; set; }
        public string imageUrl { get; set; }
    }
}
