// Stand-in for Android.Widget (Mono.Android): the widgets the app's layouts and code name. They
// hold their state and raise their events when the host touches them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using AndroidHost;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup { }

    public class RelativeLayout : ViewGroup { }

    public class FrameLayout : ViewGroup { }

    public class ScrollView : FrameLayout { }

    public enum TextView_BufferType { Normal }

    public class TextView : View
    {
        public enum BufferType { Normal, Editable, Spannable }

        string text = "";

        public string Text
        {
            get => text;
            set => SetText(value, BufferType.Normal);
        }


        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public void SetText(string value, BufferType type)
        {
            text = value ?? "";
            // These event arguments carry none of the text, start and count values that Xamarin's
            // give.
            TextChanged?.Invoke(this, new TextChangedEventArgs());
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
        }

        /// <summary>
        /// The colour is ignored here.
        /// </summary>
        public void SetTextColor(Color color) { }

        protected internal override void Apply(string name, string value)
        {
            base.Apply(name, value);
            if (name == "text")
            {
                text = AndroidHost.Resources.Text(value);
            }
        }

        protected internal override string Describe() => (Text.Length > 0 ? " \"" + Text + "\"" : "") + base.Describe();
    }

    public class EditText : TextView
    {
        public EditText() { }

        public EditText(Context context) { }

        /// <summary>The error mark beside the field; null clears it.</summary>
        public string Error { get; set; }

        protected internal override string Describe() => base.Describe() + (Error != null ? " [error: " + Error + "]" : "");
    }

    public class Button : TextView { }

    public class CompoundButton : Button
    {
        /// <summary>
        /// Setting Checked raises no CheckedChange event here, unlike Android.
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>A touch toggles the button before its click handlers run, as on Android.</summary>
        public override bool PerformClick()
        {
            Checked = !Checked;
            return base.PerformClick();
        }

        protected internal override void Apply(string name, string value)
        {
            base.Apply(name, value);
            if (name == "checked")
            {
                Checked = bool.Parse(value);
            }
        }

        protected internal override string Describe() => base.Describe() + (Checked ? " [checked]" : "");
    }

    public class ToggleButton : CompoundButton { }

    public class CheckBox : CompoundButton { }

    public class ImageView : View
    {
        public int ImageResource { get; private set; }
        public Graphics.Drawables.Drawable Drawable { get; private set; }

        /// <summary>
        /// The resource and the bitmap are kept apart here, and each call leaves the other field as
        /// it was, while on Android either one replaces the shown image.
        /// </summary>
        public void SetImageResource(int resId) => ImageResource = resId;

        public void SetImageBitmap(Bitmap bm) => Drawable = new Graphics.Drawables.BitmapDrawable(bm);

        protected internal override void Apply(string name, string value)
        {
            base.Apply(name, value);
            if (name == "src")
            {
                ImageResource = AndroidHost.Resources.Reference(value);
            }
        }

        protected internal override string Describe() =>
            (ImageResource != 0 ? " image " + AndroidHost.Resources.Name("Drawable", ImageResource) : "") + base.Describe();
    }

    public class ProgressBar : View
    {
        int progress;

        /// <summary>Kept in 0 to Max; a change is reported as not made by the user.</summary>
        public int Progress
        {
            get => progress;
            set => SetProgress(value, false);
        }

        /// <summary>
        /// Lowering Max does not pull Progress down here, while Android clamps the progress to the
        /// new max.
        /// </summary>
        public int Max { get; set; } = 100;

        internal void SetProgress(int value, bool fromUser)
        {
            value = Math.Max(0, Math.Min(Max, value));
            if (value != progress)
            {
                progress = value;
                OnProgressChanged(fromUser);
            }
        }

        internal virtual void OnProgressChanged(bool fromUser) { }

        protected internal override string Describe() => " " + Progress + "/" + Max + base.Describe();
    }

    public class SeekBar : ProgressBar
    {
        public class ProgressChangedEventArgs : EventArgs
        {
            public int Progress { get; set; }
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>A drag of the thumb to a value, as the console's seek command gives it.</summary>
        public void Seek(int progress) => SetProgress(progress, true);

        /// <summary>
        /// The event is raised for every change with no FromUser flag in its arguments, though
        /// Xamarin's arguments report it.
        /// </summary>
        internal override void OnProgressChanged(bool fromUser) =>
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs { Progress = Progress });

        protected internal override void Apply(string name, string value)
        {
            base.Apply(name, value);
            if (name == "max")
            {
                Max = int.Parse(value);
            }
        }
    }

    public class DatePicker : FrameLayout
    {
        public int Year { get; private set; } = DateTime.Today.Year;
        public int Month { get; private set; } = DateTime.Today.Month - 1;
        public int DayOfMonth { get; private set; } = DateTime.Today.Day;

        public DateTime DateTime
        {
            get => new DateTime(Year, Month + 1, DayOfMonth);
            set
            {
                Year = value.Year;
                Month = value.Month - 1;
                DayOfMonth = value.Day;
            }
        }

        protected internal override string Describe() => $" {Year:0000}-{Month + 1:00}-{DayOfMonth:00}" + base.Describe();
    }

    public class TimePicker : FrameLayout
    {
        public Java.Lang.Integer CurrentHour { get; set; } = new Java.Lang.Integer(DateTime.Now.Hour);
        public Java.Lang.Integer CurrentMinute { get; set; } = new Java.Lang.Integer(DateTime.Now.Minute);

        protected internal override string Describe() => $" {CurrentHour.IntValue():00}:{CurrentMinute.IntValue():00}" + base.Describe();
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1
    }

    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        /// <summary>
        /// This does nothing here, and rows are rebuilt only when Refresh runs.
        /// </summary>
        public void NotifyDataSetChanged() { }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => null;
    }

    /// <summary>One row a string, built from the given row layout's first TextView.</summary>
    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly int resource;
        int dropDownResource;
        readonly IList<T> objects;

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            resource = textViewResourceId;
            this.objects = objects;
        }

        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, (IList<T>)objects) { }

        /// <summary>
        /// The resource is stored only, and no drop-down row is built from it here.
        /// </summary>
        public void SetDropDownViewResource(int resource) => dropDownResource = resource;

        public override int Count => objects.Count;
        public override T this[int position] => objects[position];
        public override Java.Lang.Object GetItem(int position) => new Java.Lang.String(objects[position]?.ToString());
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = AndroidHost.Resources.Inflate(resource);
            // A row whose root is not a TextView uses its first TextView here, while Android's
            // ArrayAdapter with this constructor throws IllegalStateException instead.
            TextView text = row as TextView ?? row.FindAll<TextView>().First();
            text.Text = objects[position]?.ToString();
            return row;
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        internal abstract IAdapter RawAdapter { get; }

        /// <summary>A touch on row N, as the console's item command gives it.</summary>
        public virtual void PerformItemClick(int position)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(position));
        }

        /// <summary>The rows are built again from the adapter whenever the screen is drawn.</summary>
        internal void Refresh()
        {
            Children.Clear();
            IAdapter adapter = RawAdapter;
            for (int i = 0; adapter != null && i < adapter.Count; i++)
            {
                AddView(adapter.GetView(i, null, this));
            }
        }
    }

    public class ListView : AdapterView
    {
        public ListView() { }

        public ListView(Context context) { }

        public IListAdapter Adapter { get; set; }
        public ChoiceMode ChoiceMode { get; set; }
        public int CheckedItemPosition { get; private set; } = -1;

        internal override IAdapter RawAdapter => Adapter;

        /// <summary>
        /// Android ignores this call when ChoiceMode is None and clears a check only for the row
        /// that is checked, but here any call sets or clears CheckedItemPosition.
        /// </summary>
        public void SetItemChecked(int position, bool value) => CheckedItemPosition = value ? position : -1;

        public void InvalidateViews() => Refresh();

        public override void PerformItemClick(int position)
        {
            if (ChoiceMode == ChoiceMode.Single)
            {
                CheckedItemPosition = position;
            }
            base.PerformItemClick(position);
        }
    }

    public class Spinner : AdapterView
    {
        public ISpinnerAdapter Adapter { get; set; }
        public int SelectedItemPosition { get; private set; }

        internal override IAdapter RawAdapter => Adapter;

        public Java.Lang.Object SelectedItem => SelectedItemPosition < Adapter?.Count ? Adapter.GetItem(SelectedItemPosition) : null;

        /// <summary>
        /// No ItemSelected event is raised here, unlike Android.
        /// </summary>
        public void SetSelection(int position) => SelectedItemPosition = position;

        /// <summary>A choice of row N, as the console's select command gives it.</summary>
        public void Select(int position) => SelectedItemPosition = position;

        protected internal override string Describe() => " selected " + SelectedItemPosition + (SelectedItem != null ? " \"" + SelectedItem + "\"" : "") + base.Describe();
    }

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

        /// <summary>
        /// The duration is ignored here.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Device.Print("toast: " + text);
    }

    /// <summary>A popup menu: the console's menu command chooses one of its visible items.</summary>
    public class PopupMenu : Java.Lang.Object
    {
        public class MenuItemClickEventArgs : EventArgs
        {
            public IMenuItem Item { get; set; }
        }

        public PopupMenu(Context context, View anchor) { }

        public IMenu Menu { get; } = new Views.Menu();
        public MenuInflater MenuInflater { get; } = new MenuInflater();

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public void Show() => Device.ShowPopup(this);

        internal void Choose(IMenuItem item) => MenuItemClick?.Invoke(this, new MenuItemClickEventArgs { Item = item });
    }
}
