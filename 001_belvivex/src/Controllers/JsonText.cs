using System.Text;

namespace belvivex.Controllers
{
    /// <summary>
    /// Text placed inside the quotes of a JSON string that a page builds by hand (the friends lists
    /// sent with an invitation): quotes, backslashes and control characters are escaped.
    /// </summary>
    public static class JsonText
    {
        public static string Escape(string s)
        {
            if (s == null) return "";
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c);
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
