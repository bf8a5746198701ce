// Stand-in for Android.Net, Android.Net.Http, Android.Provider and Java.Net (Mono.Android).
using AndroidHost;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => text;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        /// <summary>
        /// Always true in this stub; on Android it reports whether the active network is actually
        /// connected.
        /// </summary>
        public bool IsConnected => true;
    }

    /// <summary>The device is on a network: the machine's own.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo { get; } = new NetworkInfo();
    }
}

namespace Android.Net.Http { internal class Namespace { } }

namespace Java.Net { internal class Namespace { } }

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
        public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";
    }
}
