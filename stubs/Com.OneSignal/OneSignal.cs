// Stand-in for the OneSignal push plugin (not served by any registry here): this device has one player id made
// once per process; posted notifications are printed to Console.Out as "push: ..." and reported as sent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.OneSignal.Abstractions;

namespace Com.OneSignal.Abstractions
{
    public class SubscriptionStatus
    {
        public string userId { get; set; }
        public string pushToken { get; set; }
        public bool subscribed { get; set; }
    }

    public class PermissionSubscriptionState
    {
        public SubscriptionStatus subscriptionStatus { get; set; }
    }
}

namespace Com.OneSignal
{
    public class OneSignalBuilder
    {
        internal OneSignalBuilder(string appId) { AppId = appId; }
        public string AppId { get; }
        public void EndInit() => OneSignal.Current.AppId = AppId;
    }

    public class OneSignal
    {
        public static OneSignal Current { get; } = new OneSignal();

        /// <summary>This device's player id (a GUID made once per process) and push token.</summary>
        public static string PlayerId { get; set; } = Guid.NewGuid().ToString();
        public static string PushToken { get; set; } = "push-token-" + PlayerId;

        public string AppId { get; internal set; }

        public OneSignalBuilder StartInit(string appId) => new OneSignalBuilder(appId);

        /// <summary>The ids come back later, on another thread, once the player is registered.</summary>
        public void IdsAvailable(Action<string, string> callback) => Task.Run(() => callback?.Invoke(PlayerId, PushToken));

        public Task<PermissionSubscriptionState> GetPermissionSubscriptionStateAsync() =>
            Task.FromResult(new PermissionSubscriptionState
            {
                subscriptionStatus = new SubscriptionStatus { userId = PlayerId, pushToken = PushToken, subscribed = true }
            });

        public void PostNotification(Dictionary<string, object> data,
            Action<Dictionary<string, object>> onSuccess = null, Action<Dictionary<string, object>> onFailure = null)
        {
            Console.Out.WriteLine("push: " + string.Join(" ", data.Select(kv => kv.Key + "=" + Show(kv.Value))));
            onSuccess?.Invoke(new Dictionary<string, object> { ["id"] = Guid.NewGuid().ToString() });
        }

        static string Show(object value)
        {
            if (value is IDictionary dictionary) return string.Join(",", dictionary.Values.Cast<object>().Select(Show));
            if (value is IEnumerable items && !(value is string)) return string.Join(",", items.Cast<object>().Select(Show));
            return value?.ToString();
        }
    }
}
