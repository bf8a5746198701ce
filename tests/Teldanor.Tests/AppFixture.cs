using System;
using System.IO;
using System.Threading;
using AndroidHost;
using Xunit;

namespace Teldanor.Tests
{
    /// <summary>
    /// One device folder for every test that launches the app: the app folder is process-wide.
    /// </summary>
    public class AppFixture
    {
        public AppFixture()
        {
            Device.Start(Path.Combine(Path.GetTempPath(), "teldanor-tests-" + Environment.ProcessId), typeof(Teldanor.MobileNav.SplashActivity).Assembly);
        }

        public static string AppFolder => Teldanor.Mobile.MobileNav.Global.TeldanorFolder.Path;

        /// <summary>Launches the app with storage granted and waits until MainActivity shows.</summary>
        public static void StartGranted()
        {
            Device.Granted.Add(Android.Manifest.Permission.ReadExternalStorage);
            Device.Granted.Add(Android.Manifest.Permission.WriteExternalStorage);
            Device.Launch();
        }

        /// <summary>The map screen opened over the main screen, with the app's settings as new.</summary>
        public static Teldanor.MobileNav.gm OpenMap()
        {
            string prefs = Path.Combine(Device.Folder, "prefs");
            if (Directory.Exists(prefs))
            {
                Directory.Delete(prefs, true);
            }
            StartGranted();
            Device.Am(new[] { "Teldanor.MobileNav.gm" });
            return (Teldanor.MobileNav.gm)Device.Top;
        }

        /// <summary>The main screen, its no-charts dialog closed.</summary>
        public static Teldanor.MobileNav.MainActivity OpenMain()
        {
            StartGranted();
            Device.Back();
            return (Teldanor.MobileNav.MainActivity)Device.Top;
        }

        public static void Menu(string item)
        {
            Device.Click("tbtnMenu");
            Device.ChooseMenuItem(item);
        }

        public static string Text(string id) => ((Android.Widget.TextView)Device.Find(id)).Text;

        /// <summary>Waits for work the app posted to the UI thread or to timers.</summary>
        public static void WaitFor(Func<bool> condition, int ms = 10000)
        {
            for (int waited = 0; !condition(); waited += 50)
            {
                Assert.True(waited < ms, "timed out");
                Thread.Sleep(50);
                Device.Idle();
            }
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
