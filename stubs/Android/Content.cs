// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res (Mono.Android):
// contexts, intents, services, preferences and permissions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.OS;
using AndroidHost;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string LocationService = "location";
        public const string ConnectivityService = "connectivity";

        public Res.Resources Resources { get; } = new Res.Resources();

        public virtual void StartActivity(Intent intent) => Device.StartActivity(null, intent);

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public PM.Permission CheckCallingOrSelfPermission(string permission) =>
            Device.Granted.Contains(permission) ? PM.Permission.Granted : PM.Permission.Denied;

        public string GetString(int resId) => AndroidHost.Resources.GetString(resId);

        public object GetSystemService(string name) => Device.SystemService(name);

        /// <summary>
        /// Each call makes a new object that reads the file afresh and ignores mode. Android keeps
        /// one instance per name for the process, so here values put but not yet committed through
        /// one object are not seen through another.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(name);

        public ComponentName StartService(Intent service) => Device.StartService(service);

        public virtual bool StopService(Intent name) => Device.StopService(name.Component);

        public bool BindService(Intent service, IServiceConnection conn, Bind flags) => Device.BindService(service, conn, flags);

        public void UnbindService(IServiceConnection conn) => Device.UnbindService(conn);
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1
    }

    [Flags]
    public enum ActivityFlags
    {
        ReorderToFront = 131072
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public class ComponentName : Java.Lang.Object { }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        public Type Component { get; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent() { }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Bundle Extras { get; } = new Bundle();

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, double value) => Put(name, value);

        Intent Put(string name, object value)
        {
            Extras.Values[name] = value;
            return this;
        }

        public bool HasExtra(string name) => Extras.Values.ContainsKey(name);

        public string GetStringExtra(string name) => Extras.Get<string>(name, null);
        public int GetIntExtra(string name, int defaultValue) => Extras.Get(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras.Get(name, defaultValue);
        public double GetDoubleExtra(string name, double defaultValue) => Extras.Get(name, defaultValue);

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        /// <summary>
        /// Gives the action, the data, "type" with the type, then " key=value" for each extra, with
        /// string arrays joined by commas. Android's own Intent.toString writes an "Intent {
        /// act=... }" form instead.
        /// </summary>
        public override string ToString() =>
            string.Join(" ", new[] { Action, Data?.ToString(), Type == null ? null : "type " + Type }.Where(s => s != null))
            + string.Concat(Extras.Values.Select(p => $" {p.Key}={(p.Value is string[] a ? string.Join(",", a) : p.Value)}"));
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        bool Commit();
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        float GetFloat(string key, float defValue);
        ISharedPreferencesEditor Edit();
    }

    /// <summary>One XML file a name in the device folder's prefs/, as Android keeps them.</summary>
    internal class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string path;
        readonly Dictionary<string, string> values;

        internal SharedPreferences(string name)
        {
            path = Path.Combine(Device.Folder, "prefs", name + ".xml");
            values = File.Exists(path)
                ? XDocument.Load(path).Root.Elements().ToDictionary(e => (string)e.Attribute("name"), e => (string)e.Attribute("value") ?? e.Value)
                : new Dictionary<string, string>();
        }

        public string GetString(string key, string defValue) => values.TryGetValue(key, out string v) ? v : defValue;
        public int GetInt(string key, int defValue) => values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defValue;
        public float GetFloat(string key, float defValue) => values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defValue;

        /// <summary>
        /// The editor is this same object, so each put changes what the getters return at once,
        /// before Commit. On Android an editor's changes are seen only after commit or apply.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;

        public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
        public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value.ToString(CultureInfo.InvariantCulture));
        public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value.ToString(CultureInfo.InvariantCulture));

        ISharedPreferencesEditor Put(string key, string value)
        {
            values[key] = value;
            return this;
        }

        public bool Commit()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Writes every value as a string element with a value attribute and returns true.
            // Android writes typed elements such as int and float, and its commit returns false
            // when the write fails rather than throwing.
            new XElement("map", values.Select(p => new XElement("string", new XAttribute("name", p.Key), new XAttribute("value", p.Value ?? "")))).Save(path);
            return true;
        }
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
        Portrait = 1,
        Sensor = 4,
        ReverseLandscape = 8,
        ReversePortrait = 9
    }
}

namespace Android.Content.Res
{
    public enum Orientation
    {
        Portrait = 1,
        Landscape = 2
    }

    public class Configuration : Java.Lang.Object
    {
        /// <summary>
        /// Always landscape, whatever Rotate does, whereas on Android this follows how the device
        /// is held.
        /// </summary>
        public Orientation Orientation => Orientation.Landscape;
    }

    public class Resources : Java.Lang.Object
    {
        public Configuration Configuration { get; } = new Configuration();

        public string GetString(int id) => AndroidHost.Resources.GetString(id);
    }
}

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
