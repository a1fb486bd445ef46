// Phone stand-in: the app's side of the platform — creating belvivex.App, the platform implementations of the
// app's DependencyService interfaces, the file picker's next file and the Facebook SDK's sign-in.
using System;
using System.Linq;
using Xamarin.Forms;

namespace PhoneHost
{
    static class AppSide
    {
        public static Application CreateApp() => new belvivex.App();

        public static void RegisterServices()
        {
            DependencyService.Register<belvivex.Controllers.IAppVersion, AppVersion>();
            DependencyService.Register<belvivex.Controllers.IMessage, Message>();
            DependencyService.Register<belvivex.Models.ICloseApp, CloseApp>();
            // Plugin stand-ins' platform parts (by name, so the phone builds before and after they exist).
            RegisterImplementation("Plugin.Toasts.IToastNotificator");
        }

        static Type FindType(string fullName) =>
            Device.GetAssemblies().Select(a => a.GetType(fullName, false)).FirstOrDefault(t => t != null);

        static void RegisterImplementation(string interfaceName)
        {
            var contract = FindType(interfaceName);
            if (contract == null) return;
            var impl = contract.Assembly.GetTypes().FirstOrDefault(t => contract.IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
            if (impl == null) return;
            var register = typeof(DependencyService).GetMethods().First(m => m.Name == "Register" && m.GetGenericArguments().Length == 2);
            register.MakeGenericMethod(contract, impl).Invoke(null, null);
        }

        /// <summary>`file PATH`: the file the next file pick returns.</summary>
        public static void SetNextFile(string path)
        {
            var picker = FindType("Plugin.FilePicker.CrossFilePicker");
            var property = picker?.GetProperty("NextFile");
            var field = picker?.GetField("NextFile");
            if (property != null) property.SetValue(null, path);
            else if (field != null) field.SetValue(null, path);
            else Phone.Current?.Print("(this phone has no file picker)");
        }

        /// <summary>`facebook ID NAME EMAIL`: what the Facebook SDK fills on a successful sign-in, then the app's success message.</summary>
        public static void FacebookSignIn(string id, string name, string email)
        {
            belvivex.Services.FacebookSaveData.fId = id;
            belvivex.Services.FacebookSaveData.fFirstName = name;
            belvivex.Services.FacebookSaveData.fEmail = email;
            belvivex.Services.FacebookSaveData.fPhoto = "https://graph.facebook.com/" + id + "/picture?type=large";
            belvivex.Services.FacebookSaveData.fToken = "fb-token-" + id;
            MessagingCenter.Send<belvivex.App>((belvivex.App)Application.Current, "SuccessFacebook");
        }

        sealed class AppVersion : belvivex.Controllers.IAppVersion
        {
            public string GetVersion() => "1.0";
            public int GetBuild() => 1;
        }

        sealed class Message : belvivex.Controllers.IMessage
        {
            public void LongAlert(string message) => Phone.Current?.Print("message: " + message);
            public void ShortAlert(string message) => Phone.Current?.Print("message: " + message);
        }

        sealed class CloseApp : belvivex.Models.ICloseApp
        {
            void belvivex.Models.ICloseApp.CloseApp() => Phone.Current?.CloseApp();
        }
    }
}
