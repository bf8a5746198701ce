// Stand-in for Android.Widget (Mono.Android): the widgets the app's layouts and code name.
using System;
using Android.Content;
using Android.Views;
using AndroidHost;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup { }

    public class RelativeLayout : ViewGroup { }

    public class FrameLayout : ViewGroup { }

    public class TextView : View
    {
        public string Text { get; set; } = "";

        protected internal override void Apply(string name, string value)
        {
            base.Apply(name, value);
            if (name == "text")
            {
                Text = AndroidHost.Resources.Text(value);
            }
        }

        protected internal override string Describe() => (Text.Length > 0 ? " \"" + Text + "\"" : "") + base.Describe();
    }

    public class Button : TextView { }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Device.Print("toast: " + text);
    }
}
