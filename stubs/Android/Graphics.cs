// Stand-in for Android.Graphics and its Drawables (Mono.Android): colours and images as plain data.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        Color(int argb)
        {
            this.argb = argb;
        }

        public static Color Transparent => new Color(0);

        /// <summary>#RRGGBB or #AARRGGBB.</summary>
        public static Color ParseColor(string colorString)
        {
            string hex = colorString.TrimStart('#');
            if (hex.Length != 6 && hex.Length != 8)
            {
                throw new ArgumentException("Unknown color " + colorString);
            }
            int value = int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return new Color(hex.Length == 6 ? unchecked((int)0xFF000000) | value : value);
        }

        public override string ToString() => "#" + argb.ToString("X8");
    }

    public class Bitmap : Java.Lang.Object { }

    public static class BitmapFactory
    {
        /// <summary>
        /// Always returns an empty Bitmap, whatever the bytes, where Android returns null for data
        /// it can't decode.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => new Bitmap();
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }
}

namespace Android.Graphics.Drawables.Shapes { internal class Namespace { } }
