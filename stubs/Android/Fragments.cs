// Stand-in for the Android support library v4 (Android.Support.V4.App): fragment activities,
// fragments and dialog fragments, shown over the activity by the host.
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidHost;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Android.App.Activity
    {
        public FragmentManager SupportFragmentManager { get; }

        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly Android.App.Activity Activity;

        internal FragmentManager(Android.App.Activity activity)
        {
            Activity = activity;
        }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        Action commit;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        /// <summary>The fragment's view goes into the container view of the activity's layout.</summary>
        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            commit += () =>
            {
                fragment.Attach(manager);
                View view = fragment.OnCreateView(new LayoutInflater(), manager.Activity.FindViewById<ViewGroup>(containerViewId), null);
                if (view != null)
                {
                    manager.Activity.FindViewById<ViewGroup>(containerViewId).AddView(view);
                }
            };
            return this;
        }

        public int Commit()
        {
            // Runs every queued Add at once and returns 0. Android schedules the commit for the
            // main thread and returns a negative number for a transaction not on the back stack.
            commit?.Invoke();
            return 0;
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; private set; }
        public FragmentManager FragmentManager { get; private set; }
        public Android.Content.Res.Resources Resources => Activity.Resources;

        internal void Attach(FragmentManager manager)
        {
            FragmentManager = manager;
            Activity = (FragmentActivity)manager.Activity;
        }

        public string GetString(int resId) => AndroidHost.Resources.GetString(resId);

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnResume() { }

        public virtual void OnStop() { }

        public virtual void OnSaveInstanceState(Bundle outState) { }
    }

    public class DialogFragment : Fragment
    {
        public const int StyleNormal = 0;

        public Dialog Dialog { get; private set; }

        /// <summary>
        /// Does nothing here, while on Android the style and theme shape the dialog.
        /// </summary>
        public void SetStyle(int style, int theme) { }

        /// <summary>Shows the fragment in a dialog over its activity: OnCreateView, then OnResume.</summary>
        public void Show(FragmentManager manager, string tag) => Show(manager, (Bundle)null);

        internal void Show(FragmentManager manager, Bundle savedInstanceState)
        {
            Attach(manager);
            Dialog = new Dialog(manager.Activity);
            var content = new Android.Widget.FrameLayout();
            View view = OnCreateView(new LayoutInflater(), content, savedInstanceState);
            Dialog.ContentView = view ?? content;
            Dialog.Fragment = this;
            Dialog.Show();
            OnResume();
        }

        public void Dismiss()
        {
            Dialog.Dismiss();
            // Only OnStop follows here, where Android also takes a dismissed dialog fragment
            // through onDestroyView and onDestroy.
            OnStop();
        }
    }
}
