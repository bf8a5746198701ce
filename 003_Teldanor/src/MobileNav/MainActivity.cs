using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Runtime;
using Android.Net;
using System.Diagnostics;

namespace Teldanor.MobileNav
{
    [Activity(Label = "MobileNav", MainLauncher = false, Icon = "@drawable/icon",
    NoHistory = false, ConfigurationChanges = ConfigChanges.Orientation)]
    public class MainActivity : Android.Support.V4.App.FragmentActivity
    {
        /// <summary>
        /// Hides the status bar before the layout is set; the title feature must be requested
        /// before SetContentView, otherwise Android throws.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Window.AddFlags(WindowManagerFlags.Fullscreen);
            RequestWindowFeature(WindowFeatures.NoTitle);                        

            // Content is set last, after the window flags and features are fixed.
            SetContentView(Resource.Layout.activity_main);
            
        }
        public void StartSetup()
        {
            
        }

        public void SetInstalledRegions()
        {
            
        }

        int retryDrawFullRoute = 0;
        System.Timers.Timer tm;
    }


}
