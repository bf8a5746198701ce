// Stand-in for Android.Views (Mono.Android): views hold their state and raise their events when
// the host touches them.
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidHost;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128,
        Fullscreen = 1024
    }

    public enum WindowFeatures
    {
        NoTitle = 1
    }

    public class Window
    {
        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        public int Id { get; set; } = NoId;
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public ViewGroup Parent { get; internal set; }

        public event EventHandler Click;

        /// <summary>A touch on the view, as the console's click command gives it.</summary>
        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => Id == id ? this : null;

        /// <summary>Takes one android: attribute of a layout file.</summary>
        protected internal virtual void Apply(string name, string value)
        {
            switch (name)
            {
                case "id": Id = AndroidHost.Resources.Reference(value); break;
                case "visibility": Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), value, true); break;
                case "enabled": Enabled = bool.Parse(value); break;
            }
        }

        /// <summary>What the screen shows of the view besides its id and type.</summary>
        protected internal virtual string Describe() => Enabled ? "" : " [disabled]";
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public int ChildCount => Children.Count;

        public View GetChildAt(int index) => Children[index];

        public void AddView(View child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        internal override View Find(int id) => base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
    }
}
