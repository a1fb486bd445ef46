// Stand-in for the Acr.UserDialogs plugin (not served by any registry here). Loading and toasts are printed to
// Console.Out ("loading: ...", "toast: ..."); prompts go through Xamarin.Forms' own page dialogs on
// Application.Current.MainPage, so the platform answers them like any other prompt.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public enum InputType { Default, Name }

    public enum ToastPosition { Bottom, Top }

    public class PromptConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "OK";
        public string CancelText { get; set; } = "Cancel";
        public string Placeholder { get; set; }
        public bool IsCancellable { get; set; } = true;
        public int? MaxLength { get; set; }
        public InputType InputType { get; set; }
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text) { Ok = ok; Text = text; }
        public bool Ok { get; }
        public string Text { get; }
    }

    public class ToastConfig
    {
        public ToastConfig(string message) { Message = message; }
        public string Message { get; set; }
        public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(3);
        public ToastPosition Position { get; set; } = ToastPosition.Bottom;

        public ToastConfig SetDuration(int milliseconds) { Duration = TimeSpan.FromMilliseconds(milliseconds); return this; }
        public ToastConfig SetPosition(ToastPosition position) { Position = position; return this; }
    }

    public interface IUserDialogs
    {
        void ShowLoading(string title = null);
        void HideLoading();
        void Toast(string message);
        void Toast(ToastConfig config);
        Task<PromptResult> PromptAsync(PromptConfig config);
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogs();

        public void ShowLoading(string title = null) => Console.Out.WriteLine("loading: " + (title ?? "Loading"));

        public void HideLoading() => Console.Out.WriteLine("loading: hidden");

        public void Toast(string message) => Toast(new ToastConfig(message));

        /// <summary>
        /// Only Message is printed. Duration and Position are ignored here, whereas the plugin
        /// shows the toast for that duration at that position.
        /// </summary>
        public void Toast(ToastConfig config) => Console.Out.WriteLine("toast: " + config.Message);

        public async Task<PromptResult> PromptAsync(PromptConfig config)
        {
            var page = Application.Current?.MainPage;
            // With no MainPage this returns a cancelled result with empty text at once. The plugin
            // shows a native dialog and does not need a Forms page.
            if (page == null) return new PromptResult(false, "");
            var keyboard = config.InputType == InputType.Name ? Keyboard.Text : Keyboard.Default;
            var text = await page.DisplayPromptAsync(config.Title, config.Message, config.OkText,
                config.IsCancellable ? config.CancelText : null, config.Placeholder, config.MaxLength ?? -1, keyboard, "");
            return new PromptResult(text != null, text ?? "");
        }
    }
}
