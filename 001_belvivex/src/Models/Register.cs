/*
 * User profile shapes returned by login and lookup calls, plus two static holders of session-wide
 * flags that any page can read or change.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;

namespace belvivex.Models
{
    /// <summary>
    /// Static, so whereLogin starts at 0 and mRunning at false, and both are shared by every caller
    /// in the process.
    /// </summary>
    public static class IsLogin
    {
        public static int whereLogin;
        public static bool mRunning;
    }

    /// <summary>
    /// Full profile; UserId and UserIdEmail carry subsets of these fields, and UserIdEmail adds the
    /// email.
    /// </summary>
    public class UserData
    {
        public int id { get; set; }
        public string nickname { get; set; }
        public int coins { get; set; }
        public string img { get; set; }

        public string idOnesignal { get; set; }
        public int statusOnesignal { get; set; }
    }

    public class UserId
    {
        public int id { get; set; }
        public int coins { get; set; }

        public string idOnesignal { get; set; }
        public int statusOnesignal { get; set; }
    }

    public class UserIdEmail
    {
        public int id { get; set; }
        public int coins { get; set; }
        public string email { get; set; }

        public string idOnesignal { get; set; }
        public int statusOnesignal { get; set; }
    }

    /// <summary>
    /// Lookup result for an invitee; existe is text, not a bool.
    /// </summary>
    public class UserInvite
    {
        public string existe { get; set; }
        public string idUsuario { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// Answer to a room lookup: exist is text and room is a number.
    /// </summary>
    public class UserRomm
    {
        public string exist { get; set; }
        public int room { get; set; }
    }

    /// <summary>
    /// Static int shared across the process; it starts at 0.
    /// </summary>
    public static class UserImageActual
    {
        public static int ifImageActual;
    }
}
