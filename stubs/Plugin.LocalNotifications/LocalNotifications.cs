// Stand-in for the Plugin.LocalNotifications plugin (not served by any registry here): a notification is printed
// to Console.Out as "notification: TITLE | BODY".
using System;

namespace Plugin.LocalNotifications
{
    public interface ILocalNotifications
    {
        void Show(string title, string body, int id = 0);
    }

    public static class CrossLocalNotifications
    {
        public static ILocalNotifications Current { get; } = new LocalNotifications();

        class LocalNotifications : ILocalNotifications
        {
            public void Show(string title, string body, int id = 0) =>
                Console.Out.WriteLine($"notification: {title} | {body}");
        }
    }
}
