// Stand-in for the Toasts.Forms.Plugin plugin (not served by any registry here): a notification is printed to
// Console.Out as "toast: TITLE | DESCRIPTION". The notificator is found through DependencyService.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(Plugin.Toasts.ToastNotification))]

namespace Plugin.Toasts
{
    public class NotificationOptions
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public bool IsClickable { get; set; }
    }

    public interface IToastNotificator
    {
        Task<bool> Notify(NotificationOptions options);
    }

    public class ToastNotification : IToastNotificator
    {
        public Task<bool> Notify(NotificationOptions options)
        {
            Console.Out.WriteLine($"toast: {options.Title} | {options.Description}");
            return Task.FromResult(true);
        }
    }
}

namespace Toasts.Forms.Plugin.Abstractions
{
    public enum ToastNotificationType { Info, Success, Warning, Error }
}

namespace ToastsForms.Plugin.Abstractions
{
    // The app imports this namespace; nothing in it is called.
    internal static class NamespaceMarker { }
}
