/*
 * Fetches the signed-in user's profile from the Facebook Graph API with an access token. It
 * deserializes the JSON into the nested Data/Picture/LoadFacebookData shapes. It then copies the
 * token, id, first name, email and picture URL into the static FacebookSaveData fields, where any
 * code can read them.
 */
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace belvivex.Services
{
    /// <summary>
    /// Property names match the JSON keys letter for letter, so Json.NET maps them without
    /// attributes.
    /// </summary>
    public class Data
    {
        public int height { get; set; }
        public bool is_silhouette { get; set; }
        public string url { get; set; }
        public int width { get; set; }
    }

    public class Picture
    {
        public Data data { get; set; }
    }

    public class LoadFacebookData
    {
        public string id { get; set; }
        public string first_name { get; set; }
        public string email { get; set; }
        public Picture picture { get; set; }
    }

    /// <summary>
    /// App-wide mutable state. Each successful GetEmailAsync call overwrites all five values.
    /// </summary>
    public static class FacebookSaveData
    {
        public static string fToken = "";
        public static string fId = "";
        public static string fFirstName = "";
        public static string fEmail = "";
        public static string fPhoto = "";
    }

    public class FacebookService
    {
        /// <summary>
        /// One static client is shared by every FacebookService instance.
        /// </summary>
        private static readonly System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient();

        public async Task GetEmailAsync(string accessToken)
        {
            // Requests id, first name, email and a picture sized 1000 by 1000. A failed request
            // throws before any saved field changes.
            var content = await httpClient.GetStringAsync(string.Format("https://graph.facebook.com/me?fields=id,first_name,email,picture.width(1000).height(1000)&access_token={0}", accessToken));

            var loadFacebookData = JsonConvert.DeserializeObject<LoadFacebookData>(content);

            FacebookSaveData.fToken = accessToken;
            FacebookSaveData.fId = loadFacebookData.id;
            FacebookSaveData.fFirstName = loadFacebookData.first_name;
            FacebookSaveData.fEmail = loadFacebookData.email;
            // If the reply has no picture, this line throws after the first four fields were
            // already updated, which leaves them mixed with the previous user's photo.
            FacebookSaveData.fPhoto = loadFacebookData.picture.data.url;
        }
    }


}
