// Stand-in for the Android resource system: the app's own Resource class (Resource.Designer.cs)
// names each id, and its layout and string files under Resources/ are read as they are.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Views;

namespace AndroidHost
{
    public static class Resources
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>();
        static Dictionary<string, string> strings;

        static Dictionary<string, int> Class(string kind)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(kind, out var map))
                {
                    Type type = Device.App.GetTypes().FirstOrDefault(t => t.Name == kind && t.DeclaringType?.Name == "Resource");
                    map = type == null ? new Dictionary<string, int>()
                        : type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral).ToDictionary(f => f.Name, f => (int)f.GetValue(null));
                    ids[kind] = map;
                }
                return map;
            }
        }

        public static int Id(string kind, string name) =>
            Class(kind).TryGetValue(name, out int id) ? id : throw new KeyNotFoundException($"Resource.{kind}.{name} is not in Resource.Designer.cs");

        public static bool Has(string kind, string name) => Class(kind).ContainsKey(name);

        public static string Name(string kind, int id) =>
            Class(kind).FirstOrDefault(p => p.Value == id).Key ?? Android.Resource.Name(id) ?? id.ToString();

        public static string File(string folder, string name) => Path.Combine(Device.AppDir, "Resources", folder, name);

        public static string GetString(int id)
        {
            if (strings == null)
            {
                strings = XDocument.Load(File("values", "strings.xml")).Root.Elements("string")
                    .ToDictionary(e => (string)e.Attribute("name"), e => e.Value.Replace("\\n", "\n").Replace("\\'", "'"));
            }
            return strings[Name("String", id)];
        }

        /// <summary>A text attribute: plain text or @string/name.</summary>
        public static string Text(string value) =>
            value != null && value.StartsWith("@string/") ? GetString(Id("String", value.Substring(8))) : value;

        public static View Inflate(int layoutId)
        {
            View built = Android.Resource.Layout.Build(layoutId);
            if (built != null)
            {
                return built;
            }
            string path = File("layout", Name("Layout", layoutId) + ".xml");
            return Build(XDocument.Load(path).Root);
        }

        static View Build(XElement element)
        {
            string name = element.Name.LocalName;
            // An unknown tag falls back to a plain ViewGroup or View here, where Android's
            // inflater throws an InflateException.
            Type type = typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.Name == name.Split('.').Last() && typeof(View).IsAssignableFrom(t))
                ?? (element.HasElements ? typeof(ViewGroup) : typeof(View));
            View view = (View)Activator.CreateInstance(type);
            foreach (XAttribute attribute in element.Attributes().Where(a => a.Name.Namespace == android))
            {
                view.Apply(attribute.Name.LocalName, attribute.Value);
            }
            foreach (XElement child in element.Elements())
            {
                ((ViewGroup)view).AddView(Build(child));
            }
            return view;
        }

        /// <summary>@+id/name, @drawable/name and the like as their number.</summary>
        public static int Reference(string value)
        {
            string[] parts = value.TrimStart('@', '+').Split('/');
            string kind = char.ToUpperInvariant(parts[0][0]) + parts[0].Substring(1);
            return Id(kind, parts[1]);
        }
    }
}
