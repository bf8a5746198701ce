// Stand-in for Android.Content and Android.Content.PM (Mono.Android): contexts, intents,
// permissions.
using System;
using System.Collections.Generic;
using Android.OS;
using AndroidHost;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public Context ApplicationContext => this;

        public virtual void StartActivity(Intent intent) => Device.StartActivity(null, intent);

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public PM.Permission CheckCallingOrSelfPermission(string permission) =>
            Device.Granted.Contains(permission) ? PM.Permission.Granted : PM.Permission.Denied;

        public string GetString(int resId) => AndroidHost.Resources.GetString(resId);
    }

    public class Intent : Java.Lang.Object
    {
        public Type Component { get; }
        public string Action { get; set; }

        public Intent() { }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Bundle Extras { get; } = new Bundle();

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, double value) => Put(name, value);

        Intent Put(string name, object value)
        {
            Extras.Values[name] = value;
            return this;
        }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }
}

namespace Android.Content.Res { internal class Namespace { } }

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
