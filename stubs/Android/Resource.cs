// Stand-in for Android.Resource, the platform's own resources, with the layouts it builds in.
using System.Linq;
using System.Reflection;
using Android.Views;

namespace Android
{
    public static class Resource
    {
        public static class Layout
        {
            internal static View Build(int id) => null;
        }

        internal static string Name(int id) =>
            typeof(Resource).GetNestedTypes().SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(f => f.IsLiteral && (int)f.GetValue(null) == id)?.Name;
    }
}
