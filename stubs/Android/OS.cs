// Stand-in for Android.OS, Android.Runtime and Android.Util (Mono.Android).
using System;
using System.Collections.Generic;
using System.Threading;
using AndroidHost;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
    }

    public static class Environment
    {
        public static Java.IO.File DataDirectory { get; } = new Java.IO.File("/data");

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Device.ExternalStorage);

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Device.ExternalStorage, type);
    }

    public static class SystemClock
    {
        public static void Sleep(long ms) => Thread.Sleep((int)ms);
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Error(string tag, string msg) => Write("E", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Debug(string tag, string msg) => Write("D", tag, msg);

        static int Write(string level, string tag, string msg)
        {
            Device.Print($"log {level}/{tag}: {msg}");
            return 0;
        }
    }
}

// The app names these namespaces in using lines; a namespace needs a type to exist.
namespace Android.Net { internal class Namespace { } }

namespace Android.Text { internal class Namespace { } }

namespace Android.Preferences { internal class Namespace { } }
