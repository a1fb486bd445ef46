// Stand-in for the Plugin.Share plugin (not served by any registry here): sharing is printed to Console.Out as
// "share: TEXT URL".
using System;
using System.Threading.Tasks;

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
    }

    public interface IShare
    {
        Task<bool> Share(ShareMessage message);
    }
}

namespace Plugin.Share
{
    using Plugin.Share.Abstractions;

    public static class CrossShare
    {
        public static IShare Current { get; } = new ShareImplementation();

        class ShareImplementation : IShare
        {
            public Task<bool> Share(ShareMessage message)
            {
                Console.Out.WriteLine(("share: " + message.Text + " " + message.Url).TrimEnd());
                return Task.FromResult(true);
            }
        }
    }
}
