// Stand-in for the Android device itself: the one UI thread, the activity stack and its
// lifecycle, permissions, toasts, the log and what the screen shows. The console in stubs/Device
// and the tests drive the app through this class.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    public static class Device
    {
        /// <summary>The device folder: external storage under sdcard/, preferences under prefs/.</summary>
        public static string Folder { get; private set; }
        public static Assembly App { get; private set; }
        public static string AppDir => Path.GetDirectoryName(App.Location);
        public static string ExternalStorage => Path.Combine(Folder, "sdcard");
        /// <summary>Permissions stay granted from one start of the app to the next.</summary>
        static string PermissionsFile => Path.Combine(Folder, "permissions");

        public static readonly List<Activity> Activities = new List<Activity>();
        public static Activity Top => Activities.LastOrDefault();
        public static readonly HashSet<string> Granted = new HashSet<string>();
        public static string[] RequestedPermissions;
        static Activity requester;
        static int requestCode;
        static readonly List<string> output = new List<string>();

        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static Thread ui;

        /// <summary>Starts the device on a folder with the app's assembly; call once a process.</summary>
        public static void Start(string folder, Assembly app)
        {
            Folder = Path.GetFullPath(folder);
            App = app;
            Directory.CreateDirectory(ExternalStorage);
            Granted.Clear();
            if (File.Exists(PermissionsFile))
            {
                Granted.UnionWith(File.ReadAllLines(PermissionsFile));
            }
            if (ui != null)
            {
                return;
            }
            ui = new Thread(Loop) { IsBackground = true, Name = "main" };
            ui.Start();
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            foreach (Action action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Print("FATAL EXCEPTION: " + ex);
                }
            }
        }

        class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => Run(() => d(state));
        }

        public static bool OnUiThread => Thread.CurrentThread == ui;

        public static void Post(Action action) => queue.Add(action);

        /// <summary>Runs the action on the UI thread and waits for it; its exception comes back here.</summary>
        public static void Run(Action action)
        {
            if (OnUiThread)
            {
                action();
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    try { action(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
            {
                throw new TargetInvocationException(error.Message, error);
            }
        }

        /// <summary>Lets the UI thread handle what was posted until now.</summary>
        public static void Idle() => Run(() => { });

        public static void Print(string line)
        {
            lock (output)
            {
                output.Add(line);
            }
        }

        /// <summary>
        /// Starts the app afresh, as a tap on its icon after its process has ended does: the
        /// activity marked MainLauncher.
        /// </summary>
        public static Activity Launch()
        {
            Run(() =>
            {
                while (Top != null)
                {
                    Finish(Top);
                }
                RequestedPermissions = null;
            });
            Type main = App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Run(() => StartActivity(null, new Intent(null, main)));
            return Top;
        }

        /// <summary>am start CLASS [--es|--ei|--ez|--ed KEY VALUE]...: an intent from outside the app.</summary>
        public static void Am(string[] args)
        {
            Type type = App.GetTypes().FirstOrDefault(t => t.FullName == args[0] || t.Name == args[0])
                ?? throw new ArgumentException("no class " + args[0] + " in the app");
            Intent intent = new Intent(null, type);
            for (int i = 1; i + 2 < args.Length + 1; i += 3)
            {
                string key = args[i + 1], value = args[i + 2];
                switch (args[i])
                {
                    case "--es": intent.PutExtra(key, value); break;
                    case "--ei": intent.PutExtra(key, int.Parse(value)); break;
                    case "--ez": intent.PutExtra(key, bool.Parse(value)); break;
                    case "--ed": intent.PutExtra(key, double.Parse(value, System.Globalization.CultureInfo.InvariantCulture)); break;
                    default: throw new ArgumentException("unknown extra " + args[i]);
                }
            }
            Run(() => StartActivity(Top, intent));
        }

        internal static void StartActivity(Activity from, Intent intent)
        {
            Type type = intent.Component ?? throw new ActivityNotFoundException("No activity for " + intent.Action);
            Activity activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            from?.OnPause();
            Activities.Add(activity);
            activity.OnCreate(null);
            activity.OnStart();
            activity.OnResume();
            if (from != null)
            {
                from.OnStop();
                if (from.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                {
                    Destroy(from);
                }
            }
        }

        internal static void Finish(Activity activity)
        {
            bool wasTop = activity == Top;
            if (wasTop)
            {
                activity.OnPause();
            }
            Destroy(activity);
            if (wasTop && Top != null)
            {
                Top.OnStart();
                Top.OnResume();
            }
        }

        static void Destroy(Activity activity)
        {
            if (activity == Top)
            {
                activity.OnStop();
            }
            Activities.Remove(activity);
            activity.OnDestroy();
        }

        public static readonly Android.Locations.LocationManager Locations = new Android.Locations.LocationManager();
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        static int startId;
        static PopupMenu popup;

        internal static object SystemService(string name) => name switch
        {
            Context.LocationService => Locations,
            Context.ConnectivityService => new Android.Net.ConnectivityManager(),
            _ => null
        };

        static Service Running(Type type, bool create)
        {
            if (!services.TryGetValue(type, out Service service) && create)
            {
                service = (Service)Activator.CreateInstance(type);
                services[type] = service;
                service.OnCreate();
            }
            return service;
        }

        /// <summary>Creates the service once, then hands it each start (OnStartCommand).</summary>
        internal static ComponentName StartService(Intent intent)
        {
            Run(() => Running(intent.Component, true).OnStartCommand(intent, 0, ++startId));
            return new ComponentName(intent.Component);
        }

        internal static bool StopService(Type type)
        {
            bool stopped = false;
            Run(() =>
            {
                if (services.Remove(type, out Service service))
                {
                    service.OnDestroy();
                    stopped = true;
                }
            });
            return stopped;
        }

        /// <summary>The connection hears of the service's binder on the UI thread, after the call.</summary>
        internal static bool BindService(Intent intent, IServiceConnection connection, Bind flags)
        {
            Post(() =>
            {
                Service service = Running(intent.Component, flags.HasFlag(Bind.AutoCreate));
                if (service != null)
                {
                    connection.OnServiceConnected(new ComponentName(intent.Component), service.OnBind(intent));
                }
            });
            return true;
        }

        public static T Service<T>() where T : Service => (T)Running(typeof(T), false);

        internal static void ShowPopup(PopupMenu menu) => popup = menu;

        /// <summary>Chooses the item with this id name in the open popup menu.</summary>
        public static void ChooseMenuItem(string id)
        {
            Run(() =>
            {
                PopupMenu menu = popup ?? throw new InvalidOperationException("no popup menu is open");
                IMenuItem item = menu.Menu.FindItem(Resources.Id("Id", id));
                if (item == null || !item.IsVisible)
                {
                    throw new ArgumentException("no menu item " + id);
                }
                popup = null;
                menu.Choose(item);
            });
        }

        internal static void RequestPermissions(Activity activity, string[] permissions, int code)
        {
            requester = activity;
            requestCode = code;
            RequestedPermissions = permissions;
        }

        /// <summary>Answers the open permission request, as the system dialog does.</summary>
        public static void AnswerPermissions(bool grant)
        {
            Run(() =>
            {
                string[] permissions = RequestedPermissions ?? throw new InvalidOperationException("no permission request is open");
                RequestedPermissions = null;
                if (grant)
                {
                    Granted.UnionWith(permissions);
                    File.WriteAllLines(PermissionsFile, Granted);
                }
                Permission[] results = permissions.Select(p => Granted.Contains(p) ? Permission.Granted : Permission.Denied).ToArray();
                requester.OnRequestPermissionsResult(requestCode, permissions, results);
            });
        }

        /// <summary>The top screen as text, with what was printed since the last call.</summary>
        public static string Screen()
        {
            var text = new StringBuilder();
            Run(() =>
            {
                Activity top = Top;
                text.AppendLine(top == null ? "== (no activity)" : "== " + top.GetType().FullName);
                if (top?.ContentView != null)
                {
                    Describe(top.ContentView, text);
                }
                if (RequestedPermissions != null)
                {
                    text.AppendLine("  permission request: " + string.Join(", ", RequestedPermissions) + " (grant | deny)");
                }
            });
            lock (output)
            {
                foreach (string line in output)
                {
                    text.AppendLine("  " + line);
                }
                output.Clear();
            }
            return text.ToString();
        }

        internal static void Describe(View view, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            string line = view.Describe();
            if (view.Id != View.NoId || line.Length > 0)
            {
                text.AppendLine("  " + (view.Id == View.NoId ? "-" : Resources.Name("Id", view.Id)) + " " + view.GetType().Name + line);
            }
            if (view is ViewGroup group)
            {
                foreach (View child in group.Children)
                {
                    Describe(child, text);
                }
            }
        }
    }
}
