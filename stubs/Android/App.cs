// Stand-in for Android.App (Mono.Android): activities, services, dialogs and their attributes.
// The lifecycle calls come from the host (AndroidHost.Device) in Android's order.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidHost;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute { }

    public static class Application
    {
        public static Context Context { get; } = new Context();
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public Window Window { get; } = new Window();
        public AssetManager Assets { get; } = new AssetManager();
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public IWindowManager WindowManager { get; } = new Views.WindowManager();
        public LayoutInflater LayoutInflater { get; } = new LayoutInflater();
        internal View ContentView;
        internal readonly List<Dialog> Dialogs = new List<Dialog>();

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnNewIntent(Intent intent) { }
        protected internal virtual void OnSaveInstanceState(Bundle outState) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// Always gives true here; Android gives false for a feature it does not support and throws
        /// if the content view is already set.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;

        public void SetContentView(int layoutResID) => ContentView = AndroidHost.Resources.Inflate(layoutResID);

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        public void RequestPermissions(string[] permissions, int requestCode) => Device.RequestPermissions(this, permissions, requestCode);

        public override void StartActivity(Intent intent) => Device.StartActivity(this, intent);

        public void RunOnUiThread(Action action)
        {
            if (Device.OnUiThread)
            {
                action();
            }
            else
            {
                Device.Post(action);
            }
        }

        public void Finish() => Device.Finish(this);
    }

    /// <summary>Opens the files of the app's Assets folder.</summary>
    public class AssetManager
    {
        /// <summary>
        /// Reads a file from the Assets folder under the host's app directory on disk, whereas
        /// Android reads the assets packed into the app.
        /// </summary>
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Device.AppDir, "Assets", fileName));
    }

    public enum StartCommandResult
    {
        NotSticky = 2,
        Sticky = 1,
        RedeliverIntent = 3
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2
    }

    /// <summary>Started with StartService, bound with BindService; the host runs one of each type.</summary>
    public abstract class Service : Context
    {
        public virtual void OnCreate() { }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            OnStart(intent, startId);
            return StartCommandResult.Sticky;
        }

        public virtual void OnStart(Intent intent, int startId) { }

        public abstract IBinder OnBind(Intent intent);

        public virtual void OnDestroy() { }

        /// <summary>
        /// Only prints the notification; Android shows it and makes the service a foreground
        /// service.
        /// </summary>
        public void StartForeground(int id, Notification notification) => Device.Print($"notification {id}: {notification}");

        public void StopSelf() => Device.StopService(GetType());
    }

    public class Notification : Java.Lang.Object
    {
        readonly string tickerText;
        string title, text;

        /// <summary>
        /// The icon is ignored here, unlike Android, which shows it with the notification.
        /// </summary>
        public Notification(int icon, string tickerText)
        {
            this.tickerText = tickerText;
        }

        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            title = contentTitle;
            text = contentText;
        }

        public override string ToString() => $"{tickerText} ({title}: {text})";
    }

    public class PendingIntent : Java.Lang.Object
    {
        /// <summary>
        /// Gives an empty object that ignores the context, request code, intent and flags; in
        /// Android it wraps the intent so the notification can start that activity.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, int flags) => new PendingIntent();
    }

    public enum DialogFragmentStyle
    {
        Normal = 0,
        NoTitle = 1,
        NoFrame = 2
    }

    /// <summary>A window over the activity that opened it; the screen shows the top one.</summary>
    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context)
        {
            Owner = context as Activity ?? Device.Top;
        }

        /// <summary>
        /// The theme is ignored here, while Android styles the dialog with it.
        /// </summary>
        public Dialog(Context context, int theme) : this(context) { }

        internal Activity Owner;
        internal View ContentView;
        internal Android.Support.V4.App.DialogFragment Fragment;
        public Window Window { get; } = new Window();

        public void SetContentView(int layoutResID) => ContentView = AndroidHost.Resources.Inflate(layoutResID);

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        public void SetTitle(int titleId) => Window.SetTitle(AndroidHost.Resources.GetString(titleId));

        public virtual void Show() => Owner.Dialogs.Add(this);

        public void Dismiss() => Owner.Dialogs.Remove(this);
    }

    public class AlertDialog : Dialog
    {
        public const int ThemeTraditional = 1;

        internal string Message;
        internal readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        AlertDialog(Context context) : base(context) { }

        /// <summary>
        /// Does nothing here; Android shows the icon in the dialog's title.
        /// </summary>
        public void SetIcon(int iconId) { }

        public void SetView(View view) => ContentView = view;

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => Buttons[(int)DialogButtonType.Positive] = (text, handler);

        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => Buttons[(int)DialogButtonType.Negative] = (text, handler);

        /// <summary>A touch on one of its buttons: the handler runs, then the dialog closes.</summary>
        internal void Press(DialogButtonType which)
        {
            Dismiss();
            if (Buttons.TryGetValue((int)which, out var button))
            {
                button.Handler?.Invoke(this, new DialogClickEventArgs((int)which));
            }
        }

        public class Builder
        {
            readonly AlertDialog dialog;

            public Builder(Context context, int theme)
            {
                dialog = new AlertDialog(context);
            }

            public Builder SetIcon(int iconId) => this;

            public Builder SetTitle(int titleId)
            {
                dialog.SetTitle(titleId);
                return this;
            }

            public Builder SetMessage(int messageId)
            {
                dialog.Message = AndroidHost.Resources.GetString(messageId);
                return this;
            }

            public Builder SetView(View view)
            {
                dialog.SetView(view);
                return this;
            }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons[(int)DialogButtonType.Positive] = (AndroidHost.Resources.GetString(textId), handler);
                return this;
            }

            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons[(int)DialogButtonType.Negative] = (AndroidHost.Resources.GetString(textId), handler);
                return this;
            }

            /// <summary>
            /// Gives the same dialog on every call; in Android each Create builds a new AlertDialog
            /// from the builder's settings.
            /// </summary>
            public AlertDialog Create() => dialog;

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }
}
