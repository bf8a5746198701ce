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
                    // An exception from posted work is only printed and the loop goes on. On
                    // Android an uncaught exception on the main thread ends the app's process.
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

        /// <summary>A touch or other input: it runs on the UI thread with what it posts there.</summary>
        static void Do(Action action)
        {
            Run(action);
            Idle();
        }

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
            // Every open activity gets its pause, stop and destroy callbacks here, and running
            // services stay. A process that Android ended gets no callbacks and keeps no services.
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
            // An intent with no class is only printed. Android would look for an activity that
            // handles it and throw ActivityNotFoundException when none does.
            if (intent.Component == null)
            {
                // Another app's screen: the host only shows what was asked of it.
                Print("intent: " + intent);
                return;
            }
            Type type = intent.Component;
            Activity running = Activities.FirstOrDefault(a => a.GetType() == type);
            if (running != null && intent.Flags.HasFlag(ActivityFlags.ReorderToFront))
            {
                // The running screen comes to the front and hears of the new intent.
                from?.OnPause();
                Activities.Remove(running);
                Activities.Add(running);
                running.OnNewIntent(intent);
                // No OnRestart comes before OnStart here, though Android calls it for a stopped
                // activity brought back.
                running.OnStart();
                running.OnResume();
                from?.OnStop();
                return;
            }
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
            // The finished activity is stopped and destroyed before the one below it starts and
            // resumes, with no OnRestart. Android restarts and resumes the one below first, then
            // stops and destroys the finished one.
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
        static readonly HashSet<Type> started = new HashSet<Type>();
        static readonly List<(Type Service, IServiceConnection Connection)> bindings = new List<(Type, IServiceConnection)>();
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
            // OnStartCommand runs before StartService returns, with flags 0 and one startId
            // counter shared by all services. Android delivers the start later on the main thread
            // and numbers the starts of each service separately.
            Run(() =>
            {
                started.Add(intent.Component);
                Running(intent.Component, true).OnStartCommand(intent, 0, ++startId);
            });
            return new ComponentName();
        }

        /// <summary>A started service ends once it is stopped and no connection is bound to it.</summary>
        internal static bool StopService(Type type)
        {
            bool stopped = false;
            Run(() =>
            {
                stopped = started.Remove(type);
                EndIfUnused(type);
            });
            return stopped;
        }

        static void EndIfUnused(Type type)
        {
            if (!started.Contains(type) && !bindings.Any(b => b.Service == type) && services.Remove(type, out Service service))
            {
                service.OnDestroy();
            }
        }

        internal static void UnbindService(IServiceConnection connection) => Run(() =>
        {
            // A connection that was never bound is passed over silently, while Android throws
            // IllegalArgumentException for it.
            foreach (var binding in bindings.Where(b => b.Connection == connection).ToList())
            {
                bindings.Remove(binding);
                EndIfUnused(binding.Service);
            }
        });

        /// <summary>The connection hears of the service's binder on the UI thread, after the call.</summary>
        internal static bool BindService(Intent intent, IServiceConnection connection, Bind flags)
        {
            // When the service isn't running and AutoCreate is not set, nothing is recorded and
            // the connection never hears of it. Android keeps the binding and connects once the
            // service starts. The call returns true in every case, where Android gives false when
            // it finds no service.
            Post(() =>
            {
                Service service = Running(intent.Component, flags.HasFlag(Bind.AutoCreate));
                if (service != null)
                {
                    bindings.Add((intent.Component, connection));
                    connection.OnServiceConnected(new ComponentName(), service.OnBind(intent));
                }
            });
            return true;
        }

        public static T Service<T>() where T : Service => (T)Running(typeof(T), false);

        internal static void ShowPopup(PopupMenu menu) => popup = menu;

        /// <summary>Chooses the item with this id name in the open popup menu.</summary>
        public static void ChooseMenuItem(string id)
        {
            Do(() =>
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
                foreach (Dialog dialog in top?.Dialogs ?? new List<Dialog>())
                {
                    string title = dialog.Window.Title == null ? "" : " \"" + dialog.Window.Title + "\"";
                    text.AppendLine("  -- dialog " + (dialog.Fragment?.GetType().FullName ?? dialog.GetType().Name) + title);
                    if (dialog is AlertDialog alert)
                    {
                        if (alert.Message != null)
                        {
                            text.AppendLine("  message \"" + alert.Message + "\"");
                        }
                        foreach (var button in alert.Buttons)
                        {
                            text.AppendLine("  button " + ((DialogButtonType)button.Key).ToString().ToLowerInvariant() + " \"" + button.Value.Text + "\"");
                        }
                    }
                    if (dialog.ContentView != null)
                    {
                        Describe(dialog.ContentView, text);
                    }
                }
                if (popup != null)
                {
                    text.AppendLine("  -- popup menu: " + string.Join(", ", ((Android.Views.Menu)popup.Menu).Items.Where(i => i.IsVisible).Select(i => Resources.Name("Id", i.ItemId) + " \"" + i.TitleFormatted + "\"")));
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

        static void Describe(View view, StringBuilder text)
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
            if (view is Android.Gms.Maps.MapView map)
            {
                map.Map.Describe(text);
            }
            else if (view is ListView list)
            {
                list.Refresh();
                for (int i = 0; i < list.ChildCount; i++)
                {
                    string row = string.Concat(list.GetChildAt(i).FindAll<TextView>().Select(t => t.Text));
                    text.AppendLine($"    [{i}] {row}" + (list.CheckedItemPosition == i ? " [checked]" : ""));
                }
            }
            else if (view is ViewGroup group && !(view is AdapterView))
            {
                foreach (View child in group.Children)
                {
                    Describe(child, text);
                }
            }
        }

        /// <summary>
        /// The visible view with this id name: in the top dialog first, then the activity. A view
        /// made in code has no id; its type name (EditText, ListView) finds it.
        /// </summary>
        public static View Find(string id)
        {
            int number = Resources.Has("Id", id) ? Resources.Id("Id", id) : View.NoId;
            Activity top = Top ?? throw new InvalidOperationException("no activity");
            IEnumerable<View> roots = top.Dialogs.Select(d => d.ContentView).Reverse().Append(top.ContentView).Where(v => v != null);
            return roots.Select(r => r.FindAll<View>().FirstOrDefault(v => (number == View.NoId ? v.GetType().Name == id : v.Id == number) && Shown(v))).FirstOrDefault(v => v != null)
                ?? throw new ArgumentException("no visible view " + id);
        }

        static bool Shown(View view) => view.Visibility == ViewStates.Visible && (view.Parent == null || Shown(view.Parent));

        /// <summary>click ID: a touch, which a disabled view ignores.</summary>
        public static void Click(string id) => Do(() =>
        {
            View view = Find(id);
            if (view.Enabled)
            {
                view.PerformClick();
            }
        });

        /// <summary>type ID TEXT: the text of a field, the date of a date picker, hh:mm of a time picker.</summary>
        public static void Type(string id, string text) => Do(() =>
        {
            switch (Find(id))
            {
                case DatePicker date: date.DateTime = DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture); break;
                case TimePicker time:
                    string[] parts = text.Split(':');
                    time.CurrentHour = new Java.Lang.Integer(int.Parse(parts[0]));
                    time.CurrentMinute = new Java.Lang.Integer(int.Parse(parts[1]));
                    break;
                case TextView field: field.Text = text; break;
            }
        });

        public static void Select(string id, int position) => Do(() => ((Spinner)Find(id)).Select(position));

        public static void Item(string id, int position) => Do(() =>
        {
            var list = (AdapterView)Find(id);
            list.Refresh();
            list.PerformItemClick(position);
        });

        public static void Seek(string id, int progress) => Do(() => ((SeekBar)Find(id)).Seek(progress));

        /// <summary>The map on the top screen, if it shows one.</summary>
        public static Android.Gms.Maps.GoogleMap Map => Top?.ContentView?.FindAll<Android.Gms.Maps.MapView>().FirstOrDefault()?.Map;

        public static IEnumerable<Android.Gms.Maps.Model.Marker> Markers => Map.Markers.Where(m => m.Visible);

        public static void Marker(string title) => Do(() => (Map ?? throw new InvalidOperationException("no map on the screen")).TapMarker(title));

        /// <summary>fix LAT LON BEARING SPEED [PROVIDER]: a position from the receiver, speed in m/s.</summary>
        public static void Fix(double latitude, double longitude, float bearing, float speed, string provider = "gps") =>
            Do(() => Locations.Deliver(new Android.Locations.Location(provider) { Latitude = latitude, Longitude = longitude, Bearing = bearing, Speed = speed }));

        /// <summary>back: closes the top dialog, or hands the key to the top activity.</summary>
        public static void Back() => Do(() =>
        {
            Activity top = Top ?? throw new InvalidOperationException("no activity");
            Dialog dialog = top.Dialogs.LastOrDefault();
            if (dialog?.Fragment != null)
            {
                dialog.Fragment.Dismiss();
            }
            else if (dialog != null)
            {
                dialog.Dismiss();
            }
            else
            {
                top.OnBackPressed();
            }
        });

        /// <summary>
        /// rotate: the top dialog, or else the top activity, is made anew from the state it saved,
        /// as after a turn of the device. The state goes through a parcel, as Android keeps it.
        /// </summary>
        public static void Rotate() => Do(() =>
        {
            Activity top = Top ?? throw new InvalidOperationException("no activity");
            var state = new Android.OS.Bundle();
            // Only the dialog fragment is made anew and the activity under it goes on. A rotation
            // on Android recreates the activity together with its fragments.
            if (top.Dialogs.LastOrDefault()?.Fragment is Android.Support.V4.App.DialogFragment fragment)
            {
                fragment.OnSaveInstanceState(state);
                fragment.Dismiss();
                var fresh = (Android.Support.V4.App.DialogFragment)Activator.CreateInstance(fragment.GetType());
                fresh.Show(fragment.FragmentManager, state.Parcelled());
                return;
            }
            // Only the top activity is made anew. On Android the activities below it are recreated
            // too, each when it next comes to the front.
            top.OnSaveInstanceState(state);
            top.OnPause();
            Destroy(top);
            var activity = (Activity)Activator.CreateInstance(top.GetType());
            activity.Intent = top.Intent;
            Activities.Add(activity);
            activity.OnCreate(state.Parcelled());
            activity.OnStart();
            activity.OnResume();
        });

        /// <summary>prefs FILE KEY VALUE: a setting, as the app's own preferences hold it.</summary>
        public static void Prefs(string file, string key, string value) =>
            Application.Context.GetSharedPreferences(file, FileCreationMode.Private).Edit().PutString(key, value).Commit();

        /// <summary>button positive|negative: a touch on a button of the top alert dialog.</summary>
        public static void Button(string which) => Do(() =>
        {
            var alert = Top?.Dialogs.LastOrDefault() as AlertDialog ?? throw new InvalidOperationException("no alert dialog is open");
            alert.Press(which == "positive" ? DialogButtonType.Positive : DialogButtonType.Negative);
        });
    }
}
