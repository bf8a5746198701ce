// Stand-in for Android.OS, Android.Runtime, Android.Util and Java.Interop (Mono.Android): bundles,
// binders, parcels, storage folders and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using AndroidHost;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        internal T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public void PutString(string key, string value) => Values[key] = value;
        public void PutDouble(string key, double value) => Values[key] = value;
        public void PutBoolean(string key, bool value) => Values[key] = value;
        public void PutParcelableArrayList(string key, IList<IParcelable> value) => Values[key] = value;

        public string GetString(string key) => Get<string>(key, null);
        public double GetDouble(string key) => Get(key, 0.0);
        public bool GetBoolean(string key) => Get(key, false);
        public System.Collections.IList GetParcelableArrayList(string key) => Get<System.Collections.IList>(key, null);

        /// <summary>
        /// The bundle as it comes back from a parcel: each parcelable is written and read back
        /// through its type's CREATOR.
        /// </summary>
        internal Bundle Parcelled()
        {
            var copy = new Bundle();
            foreach (var pair in Values)
            {
                copy.Values[pair.Key] = pair.Value is IList<IParcelable> list ? list.Select(Unparcel).ToList() : pair.Value;
            }
            return copy;
        }

        static IParcelable Unparcel(IParcelable item)
        {
            var parcel = new Parcel();
            item.WriteToParcel(parcel, ParcelableWriteFlags.None);
            MethodInfo creator = item.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static)
                .First(m => m.GetCustomAttribute<Java.Interop.ExportFieldAttribute>()?.Name == "CREATOR");
            return (IParcelable)((IParcelableCreator)creator.Invoke(null, null)).CreateFromParcel(parcel);
        }
    }

    public interface IBinder { }

    public class Binder : Java.Lang.Object, IBinder { }

    [Flags]
    public enum ParcelableWriteFlags
    {
        None = 0
    }

    public interface IParcelable
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, ParcelableWriteFlags flags);
    }

    public interface IParcelableCreator
    {
        Java.Lang.Object CreateFromParcel(Parcel source);
        Java.Lang.Object[] NewArray(int size);
    }

    /// <summary>An in-memory queue of bytes: each value takes its own width, so reads must follow the writes.</summary>
    public class Parcel : Java.Lang.Object
    {
        readonly MemoryStream data = new MemoryStream();
        /// <summary>
        /// Reads keep their own position from the start, so no SetDataPosition(0) is needed before
        /// reading, unlike Android's Parcel, which shares one position for reads and writes.
        /// </summary>
        long readAt;

        void Write(Action<BinaryWriter> write)
        {
            data.Seek(0, SeekOrigin.End);
            using (var writer = new BinaryWriter(data, Encoding.UTF8, true))
            {
                write(writer);
            }
        }

        T Read<T>(Func<BinaryReader, T> read)
        {
            data.Position = readAt;
            using (var reader = new BinaryReader(data, Encoding.UTF8, true))
            {
                T value = read(reader);
                readAt = data.Position;
                return value;
            }
        }

        public void WriteInt(int val) => Write(w => w.Write(val));
        public void WriteByte(sbyte val) => Write(w => w.Write(val));
        public void WriteDouble(double val) => Write(w => w.Write(val));
        public void WriteString(string val) => Write(w =>
        {
            w.Write(val != null);
            if (val != null)
            {
                w.Write(val);
            }
        });

        public int ReadInt() => Read(r => r.ReadInt32());
        public sbyte ReadByte() => Read(r => r.ReadSByte());
        public double ReadDouble() => Read(r => r.ReadDouble());
        public string ReadString() => Read(r => r.ReadBoolean() ? r.ReadString() : null);
    }

    public static class Environment
    {
        public static Java.IO.File DataDirectory { get; } = new Java.IO.File("/data");

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Device.ExternalStorage, type);
    }

    public static class SystemClock
    {
        /// <summary>
        /// Thread.Sleep throws ThreadInterruptedException when the thread is interrupted, whereas
        /// Android's SystemClock.sleep defers interrupts.
        /// </summary>
        public static void Sleep(long ms) => Thread.Sleep((int)ms);
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Does nothing here; in Mono.Android it updates the resource ids of referenced libraries.
        /// </summary>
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
            // Always 0 here, while Android's Log returns the number of bytes written.
            return 0;
        }
    }
}

namespace Java.Interop
{
    /// <summary>Marks the static method that gives a Parcelable's CREATOR.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportFieldAttribute : Attribute
    {
        public ExportFieldAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs { }

    public class AfterTextChangedEventArgs : EventArgs { }
}

// The app names these namespaces in using lines; a namespace needs a type to exist.
namespace Android.Text.Method { internal class Namespace { } }

namespace Android.Preferences { internal class Namespace { } }

namespace Android.Database { internal class Namespace { } }

namespace Android.Bluetooth { internal class Namespace { } }
