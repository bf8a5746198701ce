// Stand-in for Android.Resource, the platform's own resources, with the row layouts it builds in.
using System.Linq;
using System.Reflection;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SelectDialogSingleChoice = 17367058;

            /// <summary>
            /// Both built-in rows are a bare TextView with id Text1, while Android's single-choice
            /// row is a CheckedTextView.
            /// </summary>
            internal static View Build(int id) =>
                id == SimpleListItem1 || id == SelectDialogSingleChoice ? new TextView { Id = Resource.Id.Text1 } : null;
        }

        public static class Id
        {
            public const int Text1 = 16908308;
        }

        public static class Drawable
        {
            public const int IcDialogInfo = 17301659;
        }

        public static class Style
        {
            public const int ThemeDeviceDefaultDialog = 16974126;
            public const int ThemeBlackNoTitleBarFullscreen = 16973841;
        }

        internal static string Name(int id) =>
            typeof(Resource).GetNestedTypes().SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(f => f.IsLiteral && (int)f.GetValue(null) == id)?.Name;
    }
}
