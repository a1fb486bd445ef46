// Stand-in for advertisements.php: the images of the home's "Noticias" tab (Models/Advertisements.cs),
// seeded from the data file's "advertisements" list.
using System.Text.Json;

namespace Server.Endpoints
{
    [Php("advertisements.php")]
    static class Advertisements
    {
        public static void Map(PhpRoute r) => r
            // loadImages → {advertisements[{idAdvertisement, imageUrl}]}
            .On("loadImages", q => new
            {
                advertisements = q.Store.Advertisements.Select(a => new { idAdvertisement = a.Id.ToString(), imageUrl = a.ImageUrl }).ToList(),
            });
    }
}

namespace Server
{
    public partial class Store
    {
        List<Advertisement> advertisements;

        /// <summary>The data file's "advertisements" (read on first use).</summary>
        public List<Advertisement> Advertisements => advertisements ??= SeedList<Advertisement>("advertisements");

        /// <summary>A list of the data file that the Store's seed does not read itself (empty when absent).</summary>
        public List<T> SeedList<T>(string key)
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(DataFile),
                new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            return doc.RootElement.TryGetProperty(key, out var list)
                ? list.Deserialize<List<T>>(new JsonSerializerOptions { PropertyNameCaseInsensitive = true })
                : new List<T>();
        }
    }

    public class Advertisement
    {
        public int Id { get; set; }
        public string ImageUrl { get; set; }
    }
}
