/*
 * Runs the main navigation screen: it shows the current position and the selected route waypoint,
 * and turns menu choices into dialogs, route edits, map launches and AIS service actions.
 * Positions come from two sources, the process-wide location service and the GPS track simulator.
 * Both end in SetCurrentPosition on the UI thread, which updates the route plan and then redraws
 * the waypoint fields through ShowWayPoint. The AIS and transponder services are bound on demand.
 * Their connection objects call back into AisServiceConnected and TransponderServiceConnected,
 * which store the service and, for the transponder, run the job parked in transponderJob. OnCreate
 * must set the layout before StartSetup, because setup looks up views by id.
 */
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
using System;
using System.Globalization;
using System.IO;
using ParseViewerData;
using Teldanor.Mobile;
using Teldanor.Mobile.AIS;
using Teldanor.MobileNav.AIS;
using Teldanor.Mobile.Common;
using Teldanor.Mobile.MobileNav;
using Teldanor.Mobile.Route;
using Teldanor.Mobile.Simulation;
using Teldanor.MobileNav.PurchaseRegionApp;

namespace Teldanor.MobileNav
{
    /// <summary>
    /// Declaring Orientation in ConfigurationChanges keeps the activity alive through rotation
    /// instead of recreating it, so the fields below and the static shown reference survive a turn
    /// of the device.
    /// </summary>
    [Activity(Label = "MobileNav", MainLauncher = false, Icon = "@drawable/icon",
    NoHistory = false, ConfigurationChanges = ConfigChanges.Orientation)]
    public class MainActivity : Android.Support.V4.App.FragmentActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Window features have to be requested before SetContentView, since Android rejects
            // RequestWindowFeature once content is set, so the order of these calls matters.
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            RequestWindowFeature(WindowFeatures.NoTitle);                        

            SetContentView(Resource.Layout.activity_main);

            // StartSetup runs after the layout is inflated because it wires click handlers to
            // views found by id.
            StartSetup();
            SetInstalledRegions();
        }

        /// <summary>
        /// The instance on screen. The location callback registered once per process reads this
        /// field at each fix, so fixes reach the latest MainActivity rather than the one that
        /// subscribed.
        /// </summary>
        static MainActivity shown;
        AisService aisService;
        AisTransponderService transponderService;
        /// <summary>
        /// Job waiting for the transponder service to bind; UseTransponder sets it and
        /// TransponderServiceConnected runs it.
        /// </summary>
        Action<AisTransponderService> transponderJob;
        /// <summary>
        /// Run on the UI thread when the transponder service raises EndService. Each job sets or
        /// clears it, and only the value held when the event fires is run.
        /// </summary>
        Action transponderDone;
        AisServiceConnection aisConnection;
        RoutePlan routePlan;
        /// <summary>
        /// Last position received, or null before the first fix; menu actions that need a position
        /// read it.
        /// </summary>
        Positie currentPosition;

        /// <summary>
        /// Opens every part from the menu, and takes positions from the location service and the
        /// GPS simulator.
        /// </summary>
        public void StartSetup()
        {
            string dbFolder = Global.TeldanorFolder.AbsolutePath + "/db";
            routePlan = new RoutePlan(dbFolder, this);
            // Opening a route redraws the waypoint fields from the new selection.
            routePlan.RouteOpen += sender => ShowWayPoint();
            // RouteRemove comes before the list is emptied: the old route's lines go at once.
            routePlan.RouteRemove += sender => ShowWayPoint(true);

            Global.GpsSimulator = new GPSSim();
            // The reader is disposed as soon as LoadData returns, so the simulator has to take
            // what it needs from the track file during that call. A missing file makes the
            // StreamReader constructor throw, and setup stops here.
            using (var track = new StreamReader(Global.TeldanorFolder.AbsolutePath + "/simulation/track.xml"))
            {
                Global.GpsSimulator.LoadData(track);
            }
            Global.GpsSimulator.PosChanged += (sender, e) =>
            {
                // CurrPos is read on the raising thread and the view updates are posted to the UI
                // thread, since views may only be touched there.
                Positie pos = Global.GpsSimulator.CurrPos;
                RunOnUiThread(() => SetCurrentPosition(pos));
            };

            // The app and its location service live as long as the process, so they are joined
            // once and each fix goes to the main screen on show.
            if (shown == null)
            {
                // Location.Speed is in metres per second, so multiplying by 3.6 gives km/h: 5 m/s
                // becomes 18. Bearing is used as the course over ground.
                App.Current.LocationServiceConnected += (sender, e) =>
                {
                    ((LocationServiceBinder)e.Binder).Service.LocationChanged += (s, args) => shown.RunOnUiThread(() =>
                        shown.SetCurrentPosition(new Positie { Lat = args.Location.Latitude, Lon = args.Location.Longitude, Cog = args.Location.Bearing, Sog = args.Location.Speed * 3.6 }));
                };
            }
            // Set after the null check so the one-time subscription happens only on the first
            // StartSetup; every later instance just takes over as the target.
            shown = this;

            FindViewById<ToggleButton>(Resource.Id.tbtnMenu).Click += tbtnMenu_Click;
            // The brightness toggle opens the same settings dialog as the menu entry.
            FindViewById<ToggleButton>(Resource.Id.tbtnBrightness).Click += (sender, e) => MenuItemChosen(Resource.Id.menuSettings);
        }

        /// <summary>
        /// Without an installed chart region the no-charts dialog offers a position to go to.
        /// </summary>
        public void SetInstalledRegions()
        {
            if (new RegionManager().CountRegions() == 0)
            {
                NoChartsDialogFragment dialog = new NoChartsDialogFragment(true);
                dialog.goToPositionPressed += sender => ShowGoToLatLonDialog();
                dialog.teldanorShopPressed += sender => Toast.MakeText(this, "The shop is not part of this program", ToastLength.Long).Show();
                dialog.Show(SupportFragmentManager, "noCharts");
            }
        }

        void tbtnMenu_Click(object sender, System.EventArgs e)
        {
            // A new popup is built on each tap and anchored to the tapped toggle. Both menu
            // resources are inflated into one menu, so every item id from either lands in
            // MenuItemChosen.
            PopupMenu menu = new PopupMenu(this, (View)sender);
            menu.MenuInflater.Inflate(Resource.Menu.menu_neptune_h, menu.Menu);
            menu.MenuInflater.Inflate(Resource.Menu.menu_main, menu.Menu);
            menu.MenuItemClick += (s, args) => MenuItemChosen(args.Item.ItemId);
            menu.Show();
        }

        void MenuItemChosen(int itemId)
        {
            // Ids from the menus and the brightness toggle are matched one by one. An id that
            // matches no branch, or one whose guard fails, such as adding a route point before any
            // fix or AIS info without a bound service, does nothing.
            if (itemId == Resource.Id.tbtnGoogleMap)
            {
                // Before the first fix the map opens at 0,0.
                OpenMap(currentPosition?.Lat ?? 0, currentPosition?.Lon ?? 0);
            }
            else if (itemId == Resource.Id.menuCharts)
            {
                PickPlaceDialogFragment dialog = new PickPlaceDialogFragment("regions");
                dialog.okPressed += (sender, args) => OpenMap(args.Position.Latitude, args.Position.Longitude);
                dialog.Show(SupportFragmentManager, "dialog");
            }
            else if (itemId == Resource.Id.menuHelp)
            {
                new HelpDialogFragment().Show(SupportFragmentManager, "dialog");
            }
            else if (itemId == Resource.Id.menuSettings)
            {
                new CustomSettingsDialogFragment("local").Show(SupportFragmentManager, "settingsDialog");
            }
            else if (itemId == Resource.Id.menuGoToLatLon)
            {
                ShowGoToLatLonDialog();
            }
            else if (itemId == Resource.Id.menuJumpTo)
            {
                JumpToDialogFragment dialog = new JumpToDialogFragment();
                dialog.OkPressed += (sender, args) =>
                {
                    // Looks the typed name up in the db folder; a null result means no place by
                    // that name.
                    EcdisObjects place = new DbObjects(Global.TeldanorFolder.AbsolutePath + "/db").GetPlace(args.Text);
                    if (place != null)
                    {
                        OpenMap(place.Lat, place.Lon);
                    }
                    else
                    {
                        Toast.MakeText(this, args.Text + " is not a known place", ToastLength.Short).Show();
                    }
                };
                dialog.Show(SupportFragmentManager, "dialog");
            }
            else if (itemId == Resource.Id.tbtnAddRoutePoint && currentPosition != null)
            {
                AddRoutePoint(currentPosition);
            }
            else if (itemId == Resource.Id.tbtnDeleteRoutePoint)
            {
                // ShowWayPoint follows at once so the count in the WP field matches the shortened
                // list.
                routePlan.RemoveLastRoutePoint();
                ShowWayPoint();
            }
            else if (itemId == Resource.Id.tbtnSaveRoute)
            {
                routePlan.SaveRoute(this);
            }
            else if (itemId == Resource.Id.tbtnOpenRoute)
            {
                routePlan.OpenRoute(this);
            }
            else if (itemId == Resource.Id.tbtnDeleteRoute)
            {
                routePlan.DeleteRoute(this);
            }
            else if (itemId == Resource.Id.tbtnClearRoute)
            {
                routePlan.ClearRoute(this);
            }
            else if (itemId == Resource.Id.tbtnAIS)
            {
                // aisService stays null until the connection calls AisServiceConnected, so this
                // branch binds. Once the field is set, the same item unbinds and stops the service
                // and clears the field.
                if (aisService == null)
                {
                    aisConnection = new AisServiceConnection(this);
                    BindService(new Intent(this, typeof(AisService)), aisConnection, Bind.AutoCreate);
                }
                else
                {
                    UnbindService(aisConnection);
                    StopService(new Intent(this, typeof(AisService)));
                    aisService = null;
                }
            }
            else if (itemId == Resource.Id.tbtnAisInfo && aisService != null)
            {
                new AisInfoDialog { ListItems = aisService.AisDataItems() }.Show(SupportFragmentManager, "dialog");
            }
            else if (itemId == Resource.Id.aisVoyageSettingsItem)
            {
                CustomAisVoyageSettingsDialog dialog = new CustomAisVoyageSettingsDialog();
                // Saving writes the dialog's voyage data to the transponder with no follow-up.
                // transponderDone is cleared before the write so that an earlier load's refresh
                // does not run when this job ends.
                dialog.OkAisVoyageSettingsPressed += (sender, args) => UseTransponder(service =>
                {
                    service.AisVoyageData = args.aisVoyage;
                    transponderDone = null;
                    service.WriteToTransponder();
                });
                dialog.LoadAisVoyageSettingsPressed += (sender, args) => UseTransponder(service =>
                {
                    service.AisVoyageData = args.aisVoyage;
                    // Loading sets transponderDone so that, when the service ends, the dialog is
                    // refilled from args.aisVoyage, the object handed to the service before the
                    // read.
                    transponderDone = () =>
                    {
                        dialog.aisVoyage = args.aisVoyage;
                        dialog.initializeSettings();
                    };
                    service.ReadFromTransponder();
                });
                dialog.Show(SupportFragmentManager, "dialog");
            }
            else if (itemId == Resource.Id.tbtnSimulate)
            {
                if (Global.GpsSimulator.SimActive)
                {
                    Global.GpsSimulator.StopSim();
                }
                else
                {
                    Global.GpsSimulator.StartSim();
                }
                // The flag is flipped here after the start or stop call, so the branch taken reads
                // the state from before the tap.
                Global.GpsSimulator.SimActive = !Global.GpsSimulator.SimActive;
            }
        }

        /// <summary>
        /// The AIS service is bound first and started once it is here, so that it reads VDM and
        /// VDO sentences from the first one on; its feed is set in the AisSettings preferences.
        /// </summary>
        internal void AisServiceConnected(AisService service)
        {
            // Stored first so the AIS info and toggle menu items see the bound service.
            aisService = service;
            service.AllowVDM = true;
            service.AllowVDO = true;
            // Captured by the handler below so only the first TCP error of this connection shows a
            // toast; later ones are dropped.
            bool reported = false;
            service.TCIPCommError += (sender, args) => RunOnUiThread(() =>
            {
                if (!reported)
                {
                    Toast.MakeText(this, args.Message, ToastLength.Long).Show();
                }
                reported = true;
            });

            ISharedPreferences settings = GetSharedPreferences("AisSettings", FileCreationMode.Private);
            Intent intent = new Intent(this, typeof(AisService));
            intent.PutExtra("host", settings.GetString("host", null));
            // Preferences hold numbers as strings, parsed with the invariant culture. A missing
            // port gives 0 and a missing range gives 100, while stored text that is not an integer
            // makes int.Parse throw.
            intent.PutExtra("port", int.Parse(settings.GetString("port", "0"), CultureInfo.InvariantCulture));
            intent.PutExtra("range", int.Parse(settings.GetString("range", "100"), CultureInfo.InvariantCulture));
            intent.PutExtra("dbpath", Global.TeldanorFolder.AbsolutePath + "/db");
            // Only the exact string "true" turns storing on.
            intent.PutExtra("storeInDb", settings.GetString("storeInDb", "false") == "true");
            StartService(intent);
        }

        /// <summary>
        /// Starts the transponder service on the address in the TransponderSettings preferences
        /// and hands it the job once it is bound.
        /// </summary>
        void UseTransponder(Action<AisTransponderService> job)
        {
            ISharedPreferences settings = GetSharedPreferences("TransponderSettings", FileCreationMode.Private);
            Intent intent = new Intent(this, typeof(AisTransponderService));
            intent.PutExtra("host", settings.GetString("host", null));
            intent.PutExtra("port", int.Parse(settings.GetString("port", "0"), CultureInfo.InvariantCulture));
            // The service is started on every call, bound or not, so it keeps running beyond the
            // binding.
            StartService(intent);
            // Saved before binding so TransponderServiceConnected can run it once the connection
            // comes in. When the service is already bound, the job runs at once instead.
            transponderJob = job;
            if (transponderService != null)
            {
                job(transponderService);
            }
            else
            {
                BindService(intent, new AisTransponderServiceConnection(this), Bind.AutoCreate);
            }
        }

        internal void TransponderServiceConnected(AisTransponderService service)
        {
            transponderService = service;
            // The handler reads transponderDone when EndService fires, not when it is subscribed,
            // so it runs the callback of the latest job.
            service.EndService += sender => RunOnUiThread(() => transponderDone?.Invoke());
            transponderJob(service);
        }

        void ShowGoToLatLonDialog()
        {
            GoToLatLonDialogFragment dialog = new GoToLatLonDialogFragment();
            dialog.OkPressed += (sender, args) =>
            {
                double lat, lon;
                // Both parts must parse; otherwise a toast is shown and no map opens.
                if (ToDegrees(args.LatDegrees, args.LatMinutes, out lat) && ToDegrees(args.LonDegrees, args.LonMinutes, out lon))
                {
                    OpenMap(lat, lon);
                }
                else
                {
                    Toast.MakeText(this, "Not a position", ToastLength.Short).Show();
                }
            };
            dialog.Show(SupportFragmentManager, "dialog");
        }

        /// <summary>
        /// Degrees and minutes as typed; a negative degree takes its minutes with it, so -5 and 30
        /// give -5.5.
        /// </summary>
        static bool ToDegrees(string degreesText, string minutesText, out double value)
        {
            double degrees, minutes;
            // The non-short-circuit & runs both TryParse calls, so minutes is assigned even when
            // degrees fails, which the use on the next line needs.
            bool valid = double.TryParse(degreesText, NumberStyles.Float, CultureInfo.InvariantCulture, out degrees)
                & double.TryParse(minutesText, NumberStyles.Float, CultureInfo.InvariantCulture, out minutes);
            // The sign comes from the text, not the number, so "-0" with 30 gives -0.5. When
            // parsing fails, the value is still computed from the zeroes TryParse leaves, and the
            // false result tells callers to ignore it.
            value = degreesText.StartsWith("-") ? degrees - minutes / 60 : degrees + minutes / 60;
            return valid;
        }

        /// <summary>
        /// The map screen shows the position through the extras its ReopenedActivitySetup reads.
        /// </summary>
        void OpenMap(double lat, double lon)
        {
            Intent intent = new Intent(this, typeof(gm));
            // ReorderToFront brings a running map activity forward instead of starting another.
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra("lat", lat);
            intent.PutExtra("lon", lon);
            intent.PutExtra("modechart", 0);
            StartActivity(intent);
        }

        void AddRoutePoint(Positie pos)
        {
            // The first point has no predecessor and keeps bearing 0. Later ones get the
            // rhumb-line bearing from the previous last point to the new one.
            double bearing = 0;
            if (routePlan.WayPointList.Count > 0)
            {
                WayPoint last = routePlan.WayPointList[routePlan.WayPointList.Count - 1];
                bearing = new PositionHandler().CalculateRhumbBearing(new Position(last.Lat, last.Lon), new Position(pos.Lat, pos.Lon));
            }
            // Id is the list count before adding, so ids run 0, 1, 2 in step with list positions.
            // The last argument is true only when nothing is selected yet.
            routePlan.WayPointList.Add(new WayPoint(pos.Lat, pos.Lon, routePlan.WayPointList.Count, bearing, routePlan.SelectedWayPoint == null));
            if (routePlan.SelectedWayPoint == null)
            {
                routePlan.SelectedWayPoint = routePlan.WayPointList[routePlan.WayPointList.Count - 1];
                // Positive infinity is larger than any real distance, so a fresh selection starts
                // with no measured distance.
                routePlan.LastDistanceToWayPoint = double.PositiveInfinity;
            }
            ShowWayPoint();
        }

        /// <summary>
        /// Every new position, from the location service or the simulator, moves the route on.
        /// </summary>
        void SetCurrentPosition(Positie pos)
        {
            // Kept for the menu actions that need the latest fix.
            currentPosition = pos;
            FindViewById<TextView>(Resource.Id.txtLat).Text = Converters.ToLatitudeString(pos.Lat);
            FindViewById<TextView>(Resource.Id.txtLon).Text = Converters.ToLongitudeString(pos.Lon);
            FindViewById<TextView>(Resource.Id.txtCog).Text = Converters.ToCogString(pos.Cog);
            FindViewById<TextView>(Resource.Id.txtSog).Text = Converters.ToSogString(pos.Sog);
            // Waypoint values are recalculated before ShowWayPoint redraws them from the route
            // plan.
            routePlan.CalculateWayPointValues(pos.Lat, pos.Lon, pos.Cog, pos.Sog);
            ShowWayPoint();
        }

        void ShowWayPoint(bool removed = false)
        {
            // With removed set, the fields blank even though SelectedWayPoint may still point into
            // the route being removed.
            WayPoint wp = removed ? null : routePlan.SelectedWayPoint;
            // Ids start at 0, so the third of three points shows as WP 3/3.
            FindViewById<TextView>(Resource.Id.txtWP).Text = wp == null ? "" : "WP " + (wp.Id + 1) + "/" + routePlan.WayPointList.Count;
            FindViewById<TextView>(Resource.Id.txtBearing).Text = wp == null ? "" : Converters.ToCogString(wp.DegreesToNextPoint);
            // Two decimals with the invariant culture: 3.456 becomes 3.46 km.
            FindViewById<TextView>(Resource.Id.txtDistance).Text = wp == null ? "" : string.Format(CultureInfo.InvariantCulture, "{0:0.00} km", wp.DistanceToNextPoint);
            FindViewById<TextView>(Resource.Id.txtCX).Text = wp == null ? "" : string.Format(CultureInfo.InvariantCulture, "XTE {0:0.00} km", wp.OffTrackDistance);
            // ETA in 24-hour time with the invariant culture.
            FindViewById<TextView>(Resource.Id.txtETA).Text = wp == null ? "" : "ETA " + wp.ETA.ToString("HH:mm", CultureInfo.InvariantCulture);
        }

        int retryDrawFullRoute = 0;
        System.Timers.Timer tm;
    }


}
