// Stand-in for the Rg.Plugins.Popup plugin (not served by any registry here): a PopupPage is a ContentPage
// that PopupNavigation keeps on a popup stack above the app's pages; the platform (stubs/PhoneHost) shows it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>
    /// Empty in this stub, while the plugin's PopupPage adds members of its own, such as its
    /// animation and whether a tap on the background closes it.
    /// </summary>
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }

    public class PopupNavigation : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public static IPopupNavigation Instance { get; } = new PopupNavigation();

        /// <summary>Raised when a popup is pushed or popped; the platform shows the change.</summary>
        public static event Action<PopupPage, bool> Changed;

        public IReadOnlyList<PopupPage> PopupStack => stack;

        public static Task PushAsync(PopupPage page, bool animate = true) => Instance.PushAsync(page, animate);
        public static Task PopAsync(bool animate = true) => Instance.PopAsync(animate);
        public static Task PopAllAsync(bool animate = true) => Instance.PopAllAsync(animate);

        /// <summary>
        /// The animate argument is ignored and the returned task is already complete, whereas the
        /// plugin plays the page's animation when it is asked to.
        /// </summary>
        Task IPopupNavigation.PushAsync(PopupPage page, bool animate)
        {
            lock (stack) stack.Add(page);
            page.Parent = Application.Current;
            Changed?.Invoke(page, true);
            return Task.CompletedTask;
        }

        Task IPopupNavigation.PopAsync(bool animate)
        {
            PopupPage page;
            lock (stack)
            {
                if (stack.Count == 0) return Task.CompletedTask;
                page = stack[stack.Count - 1];
            }
            return ((IPopupNavigation)this).RemovePageAsync(page, animate);
        }

        Task IPopupNavigation.PopAllAsync(bool animate)
        {
            while (stack.Count > 0) ((IPopupNavigation)this).PopAsync(animate);
            return Task.CompletedTask;
        }

        Task IPopupNavigation.RemovePageAsync(PopupPage page, bool animate)
        {
            lock (stack) if (!stack.Remove(page)) return Task.CompletedTask;
            Changed?.Invoke(page, false);
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    using Rg.Plugins.Popup.Services;

    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page, bool animate = true) =>
            PopupNavigation.Instance.PushAsync(page, animate);

        public static Task PopPopupAsync(this INavigation navigation, bool animate = true) =>
            PopupNavigation.Instance.PopAsync(animate);
    }
}
