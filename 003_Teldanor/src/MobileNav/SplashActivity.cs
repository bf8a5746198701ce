/*
 * Launcher activity that holds start-up until storage read and write permissions are granted, then
 * prepares the data folder and opens MainActivity. OnCreate calls DoPermissionsCheck(1); when
 * either permission is missing, it requests both. OnRequestPermissionsResult then calls
 * DoPermissionsCheck(2), which shows a toast and waits three seconds before asking again, so the
 * cycle repeats until both permissions are granted. ContinueStartUp unpacks the bundled
 * App_Data.zip when the folder is missing or CompareBuildIds reports a different BuildId.
 * NoHistory drops the splash from the back stack.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.App;
using System.IO;
using Teldanor.MobileNav.PurchaseRegionApp;
using static Teldanor.Mobile.MobileNav.Global;
using Android.Preferences;
using Android.Content.PM;
using Android.Content;
using Android.Runtime;
using Android.Widget;

namespace Teldanor.MobileNav
{
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
        readonly string[] PermissionsStorage =
        {
          Android.Manifest.Permission.ReadExternalStorage,
          Android.Manifest.Permission.WriteExternalStorage
        };
        /// <summary>
        /// Request code sent with the request; OnRequestPermissionsResult does not check it, so any
        /// permission result reruns the check.
        /// </summary>
        const int RequestStorageId = 0;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            DoPermissionsCheck(1);
        }

        /// <summary>
        /// async void lets the three-second wait be awaited without blocking; nr 1 marks the first
        /// check, and 2 marks a check after a request result.
        /// </summary>
        public async void DoPermissionsCheck(int nr)
        {
            Permission readPermissionCheck = CheckCallingOrSelfPermission(Android.Manifest.Permission.ReadExternalStorage.ToString());
            Permission writePermissionCheck = CheckCallingOrSelfPermission(Android.Manifest.Permission.WriteExternalStorage.ToString());
            if (readPermissionCheck == Permission.Granted && writePermissionCheck == Permission.Granted)
            {
                ContinueStartUp();
            }
            else
            {
                //Finally request permissions with the list of permissions and Id
                if (nr == 2)
                {
                    Toast.MakeText(this, "We really need your permission for the app to work!", ToastLength.Long).Show();
                    // The await frees the UI thread while the toast is visible; the request is
                    // then repeated.
                    await Task.Delay(3000);
                }
                
                RequestPermissions(PermissionsStorage, RequestStorageId);
            }
        }
        public void ContinueStartUp()
        {

            //DATA PATH:
            Directory.CreateDirectory(TeldanorFolder.AbsolutePath);
            //If the main folder doesn't exist, create it and uncompress AppData

            var dataPath = TeldanorFolder;
            if (dataPath.Exists() == false || CompareBuildIds(dataPath.ToString()) == true)
            {

                string serverPath = "";
                // Target folder path with a trailing separator, handed to Decompress together with
                // an empty server path.
                string pathToNewFolder = dataPath + "/";
                Decompress d = new Decompress(serverPath, pathToNewFolder);
                Stream fileStream = Assets.Open("App_Data.zip");
                d.unzip(fileStream);
            }

            StartActivity(typeof(MainActivity));
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            DoPermissionsCheck(2);
        }

        /// <summary>
        /// Returns true, meaning the data should be unpacked again, when the on-disk App_Info.ini
        /// is missing or its BuildId differs from the bundled one. Each line is split at ':' and
        /// only the text between the first and second colon is taken, so BuildId:7 gives 7; a line
        /// without ':' makes split[1] throw IndexOutOfRangeException.
        /// </summary>
        private bool CompareBuildIds(string dataPath)
        {
            // The two defaults differ, so if neither file has a BuildId line, the comparison still
            // reports a mismatch and the data is unpacked.
            string buildFromAppData = "Empty";
            string buildFromApp = "NotDefined";

            using (var textReader = new StreamReader(Assets.Open("App_Info.ini")))
            {
                while (true)
                {
                    var line = textReader.ReadLine();
                    if (line == null)
                        break;

                    var split = line.Split(':');
                    var key = split[0];
                    var value = split[1];
                    if (key == "BuildId")
                    {
                        // The BuildId from the bundled asset; the last BuildId line wins.
                        buildFromApp = value;
                    }
                }
            }
            bool exists = System.IO.File.Exists(dataPath + "/App_Info.ini");
            if (!exists)
            {
                return true;
            } else
            {
                using (var _textReader = new StreamReader(dataPath + "/App_Info.ini"))
                {
                    while (true)
                    {
                        var line = _textReader.ReadLine();
                        if (line == null)
                            break;

                        var split = line.Split(':');
                        var key = split[0];
                        var value = split[1];
                        if (key == "BuildId")
                        {
                            // The BuildId from the unpacked copy on disk.
                            buildFromAppData = value;
                        }
                    }
                }

                // Exact, case-sensitive string comparison; a trailing space on one side counts as
                // a difference.
                if (buildFromApp != buildFromAppData)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
