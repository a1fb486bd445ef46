// Stand-in for nickname.php's profile changes (MainPage.Profile): the photo (multipart upload) and the nickname,
// which the account keeps, so the next log-in (nickname.php cuenta) answers them.
namespace Server.Endpoints
{
    [Php("nickname.php")]
    static class Profile
    {
        /// <summary>Where the app shows an uploaded photo from (MainPage.ChangeImage builds the same address).</summary>
        public const string ImageFolder = "http://sportsapp.example/app/profiles/images/";

        public static void Map(PhpRoute r) => r
            // idUsuario, name, changeImageUser, file profileImage → 5 stored; 0 no image, 1 not an image, 2 over 5 MB, 4 unknown user
            .On("changeImageUser", q =>
            {
                var a = q.User("idUsuario");
                var file = q.Files?.GetFile("profileImage");
                if (file == null || file.Length == 0) return 0;
                if (file.Length > 5 * 1024 * 1024) return 2;
                using var stream = new MemoryStream();
                file.CopyTo(stream);
                var bytes = stream.ToArray();
                if (!IsImage(bytes)) return 1;
                if (a == null) return 4;
                q.Store.ProfileImages[a.Id] = bytes;
                a.Image = ImageFolder + a.Id + "/" + Path.GetFileName(file.FileName);
                return 5;
            })
            // idUsuario, changeName, changeNameUser → "1" stored, "0" unknown user
            .On("changeNameUser", q =>
            {
                var a = q.User("idUsuario");
                if (a == null) return "0";
                a.Name = q["changeName"] ?? "";
                return "1";
            });

        /// <summary>PNG, JPEG or GIF by their first bytes.</summary>
        static bool IsImage(byte[] b) =>
            (b.Length > 3 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            || (b.Length > 2 && b[0] == 0xFF && b[1] == 0xD8 && b[2] == 0xFF)
            || (b.Length > 3 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F' && b[3] == '8');
    }
}

namespace Server
{
    public partial class Store
    {
        /// <summary>The uploaded profile photos by account id.</summary>
        public Dictionary<int, byte[]> ProfileImages { get; } = new();
    }
}
