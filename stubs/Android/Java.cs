// Stand-in for Java.Lang, Java.IO and Java.Util.Zip as Mono.Android binds them, working on real
// files through System.IO and System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose() => Dispose(true);

        /// <summary>
        /// Disposing releases nothing in this stub; in Mono.Android it releases the object's Java
        /// peer.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }

        public static implicit operator Object(int value) => new Integer(value);
    }

    public sealed class String : Object
    {
        readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString() => value;
    }

    /// <summary>A boxed int; Convert.ToInt32 takes it, as on Android.</summary>
    public sealed class Integer : Object, IConvertible
    {
        readonly int value;

        public Integer(int value)
        {
            this.value = value;
        }

        public int IntValue() => value;

        public override string ToString() => value.ToString();

        TypeCode IConvertible.GetTypeCode() => TypeCode.Int32;
        int IConvertible.ToInt32(IFormatProvider provider) => value;
        long IConvertible.ToInt64(IFormatProvider provider) => value;
        double IConvertible.ToDouble(IFormatProvider provider) => value;
        string IConvertible.ToString(IFormatProvider provider) => ToString();
        bool IConvertible.ToBoolean(IFormatProvider provider) => value != 0;
        byte IConvertible.ToByte(IFormatProvider provider) => Convert.ToByte(value);
        char IConvertible.ToChar(IFormatProvider provider) => Convert.ToChar(value);
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => throw new InvalidCastException();
        decimal IConvertible.ToDecimal(IFormatProvider provider) => value;
        short IConvertible.ToInt16(IFormatProvider provider) => Convert.ToInt16(value);
        sbyte IConvertible.ToSByte(IFormatProvider provider) => Convert.ToSByte(value);
        float IConvertible.ToSingle(IFormatProvider provider) => value;
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) => Convert.ChangeType(value, conversionType, provider);
        ushort IConvertible.ToUInt16(IFormatProvider provider) => Convert.ToUInt16(value);
        uint IConvertible.ToUInt32(IFormatProvider provider) => Convert.ToUInt32(value);
        ulong IConvertible.ToUInt64(IFormatProvider provider) => Convert.ToUInt64(value);
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            Path = Normalize(pathname);
        }

        public File(string parent, string child)
        {
            Path = Normalize(parent + "/" + child);
        }

        static string Normalize(string path)
        {
            while (path.Contains("//"))
            {
                path = path.Replace("//", "/");
            }
            return path.Length > 1 ? path.TrimEnd('/') : path;
        }

        public string Path { get; }
        /// <summary>
        /// GetFullPath also resolves . and .. segments, which Java's getAbsolutePath leaves in
        /// place.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public bool IsDirectory => Directory.Exists(Path);

        public File(File parent, string child) : this(parent.Path, child) { }

        /// <summary>
        /// On a path that is not a folder these throw from System.IO, whereas Java's list() and
        /// listFiles() return null.
        /// </summary>
        public string[] List() => Directory.EnumerateFileSystemEntries(Path).Select(System.IO.Path.GetFileName).ToArray();

        public File[] ListFiles() => Directory.EnumerateFileSystemEntries(Path).Select(p => new File(p)).ToArray();

        /// <summary>Like Java's, it deletes a file or an empty folder only.</summary>
        public bool Delete()
        {
            if (System.IO.File.Exists(Path))
            {
                System.IO.File.Delete(Path);
                return true;
            }
            if (Directory.Exists(Path) && !Directory.EnumerateFileSystemEntries(Path).Any())
            {
                Directory.Delete(Path);
                return true;
            }
            return false;
        }

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        public bool Mkdirs()
        {
            if (Exists())
            {
                return false;
            }
            Directory.CreateDirectory(Path);
            return true;
        }

        public override string ToString() => Path;
    }

    /// <summary>Like Java's, it does not create missing parent folders.</summary>
    public class FileOutputStream : Java.Lang.Object
    {
        readonly FileStream stream;

        public FileOutputStream(string name)
        {
            stream = new FileStream(name, FileMode.Create, FileAccess.Write);
        }

        public void Write(byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);

        public void Close() => stream.Dispose();
    }
}

namespace Java.Util.Zip
{
    public class ZipEntry : Java.Lang.Object
    {
        internal ZipEntry(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public bool IsDirectory => Name.EndsWith("/");
    }

    /// <summary>Reads the entries of a zip one after the other, as Java's stream does.</summary>
    public class ZipInputStream : Java.Lang.Object
    {
        readonly ZipArchive archive;
        readonly IEnumerator<ZipArchiveEntry> entries;
        Stream current;

        public ZipInputStream(Stream input)
        {
            archive = new ZipArchive(input, ZipArchiveMode.Read);
            entries = archive.Entries.GetEnumerator();
        }

        public ZipEntry NextEntry
        {
            get
            {
                CloseEntry();
                if (!entries.MoveNext())
                {
                    return null;
                }
                ZipArchiveEntry entry = entries.Current;
                if (!entry.FullName.EndsWith("/"))
                {
                    current = entry.Open();
                }
                return new ZipEntry(entry.FullName);
            }
        }

        /// <summary>-1 at the end of the current entry.</summary>
        public int Read(byte[] buffer)
        {
            // An empty buffer also gives -1 here, where Java's read returns 0 for a zero-length
            // request.
            int read = current == null ? 0 : current.Read(buffer, 0, buffer.Length);
            return read == 0 ? -1 : read;
        }

        public void CloseEntry()
        {
            current?.Dispose();
            current = null;
        }

        public void Close() => archive.Dispose();
    }
}
