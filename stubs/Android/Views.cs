// Stand-in for Android.Views (Mono.Android): views hold their state and raise their events when
// the host touches them; windows, menus and the layout inflater.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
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

    public enum SurfaceOrientation
    {
        Rotation0 = 0,
        Rotation90 = 1,
        Rotation180 = 2,
        Rotation270 = 3
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public float ScreenBrightness { get; set; } = -1;

        public void CopyFrom(WindowManagerLayoutParams o) => ScreenBrightness = o.ScreenBrightness;
    }

    public class Window
    {
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public string Title { get; private set; }

        /// <summary>
        /// Flags are not recorded here, so window flags such as KeepScreenOn have no effect, unlike
        /// on Android.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags) { }

        public void ClearFlags(WindowManagerFlags flags) { }

        /// <summary>
        /// This always gives true here, while on Android a call made after the content is set
        /// throws.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;

        public void SetTitle(string title) => Title = title;

        public void SetLayout(int width, int height) { }

        public void SetBackgroundDrawable(Graphics.Drawables.Drawable drawable) { }
    }

    public class Display
    {
        /// <summary>
        /// Rotation is fixed at Rotation0 here, however the device is turned.
        /// </summary>
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    internal class WindowManager : IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        public int Id { get; set; } = NoId;
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Focusable { get; set; } = true;
        public float Alpha { get; set; } = 1;
        public float Rotation { get; set; }
        public int BackgroundResource { get; private set; }
        public ViewGroup Parent { get; internal set; }

        public event EventHandler Click;

        /// <summary>A touch on the view, as the console's click command gives it.</summary>
        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        /// <summary>
        /// Only Focusable is checked here, while on Android a view that is not visible also refuses
        /// focus.
        /// </summary>
        public bool RequestFocus() => Focusable;

        public void SetBackgroundResource(int resid) => BackgroundResource = resid;

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewById(int id) => FindAll<View>().FirstOrDefault(v => v.Id == id);

        /// <summary>This view and all below it, in layout order.</summary>
        public virtual IEnumerable<T> FindAll<T>() where T : View
        {
            if (this is T self)
            {
                yield return self;
            }
        }

        /// <summary>Takes one android: attribute of a layout file.</summary>
        protected internal virtual void Apply(string name, string value)
        {
            switch (name)
            {
                case "id": Id = AndroidHost.Resources.Reference(value); break;
                case "visibility": Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), value, true); break;
                case "enabled": Enabled = bool.Parse(value); break;
                case "background":
                    // Only @drawable/ backgrounds are kept, so a colour value is ignored here,
                    // while Android takes it as a colour drawable.
                    if (value.StartsWith("@drawable/"))
                    {
                        BackgroundResource = AndroidHost.Resources.Reference(value);
                    }
                    break;
            }
        }

        /// <summary>What the screen shows of the view besides its id and type.</summary>
        protected internal virtual string Describe() =>
            (BackgroundResource != 0 ? " background " + AndroidHost.Resources.Name("Drawable", BackgroundResource) : "")
            + (Rotation != 0 ? " rotation " + Rotation : "")
            + (Alpha != 1 ? " alpha " + Alpha : "")
            + (Enabled ? "" : " [disabled]");
    }

    public class ViewGroup : View
    {
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
        }

        internal readonly List<View> Children = new List<View>();

        public int ChildCount => Children.Count;

        public View GetChildAt(int index) => Children[index];

        /// <summary>
        /// A child that already has a parent is added again without complaint, while Android throws
        /// IllegalStateException.
        /// </summary>
        public void AddView(View child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        public override IEnumerable<T> FindAll<T>() => base.FindAll<T>().Concat(Children.SelectMany(c => c.FindAll<T>()));
    }

    public class LayoutInflater : Java.Lang.Object
    {
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>Builds the layout; attached, it is added to root and root comes back.</summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            View view = AndroidHost.Resources.Inflate(resource);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        bool IsVisible { get; }
        IMenuItem SetVisible(bool visible);
    }

    public interface IMenu
    {
        IMenuItem FindItem(int id);
    }

    internal class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
        public string TitleFormatted { get; set; }
        public bool IsVisible { get; set; } = true;

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }
    }

    internal class Menu : IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
    }

    /// <summary>Reads the app's menu files under Resources/menu.</summary>
    public class MenuInflater : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public void Inflate(int menuRes, IMenu menu)
        {
            string path = AndroidHost.Resources.File("menu", AndroidHost.Resources.Name("Menu", menuRes) + ".xml");
            // Items at any depth, submenu items included, go into the one menu here, while Android
            // gives a submenu its own SubMenu.
            foreach (XElement item in XDocument.Load(path).Descendants("item"))
            {
                ((Menu)menu).Items.Add(new MenuItem
                {
                    ItemId = AndroidHost.Resources.Reference((string)item.Attribute(android + "id")),
                    TitleFormatted = AndroidHost.Resources.Text((string)item.Attribute(android + "title")),
                    IsVisible = (string)item.Attribute(android + "visible") != "false"
                });
            }
        }
    }
}
