/*
 * Exercises the main navigation screen through the emulated device: the no-charts start dialog,
 * every menu entry, the two position input dialogs, GPS fixes reaching the screen, track replay,
 * and a route that is built, saved, reopened and deleted. All tests share one device and app
 * folder through the "app" collection, so each begins with StartGranted or OpenMain instead of
 * relying on an earlier test's state. The last two tests drive RoutePlan and GPSSim directly,
 * without the screen, to check waypoint advance, zero-speed ETA, off-track sign and simulation
 * percentage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AndroidHost;
using Teldanor.Mobile;
using Teldanor.Mobile.Common;
using Teldanor.Mobile.MobileNav;
using Teldanor.Mobile.Route;
using Teldanor.Mobile.Simulation;
using Teldanor.MobileNav;
using Xunit;
using static Teldanor.Tests.AppFixture;

namespace Teldanor.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, which matters because these
    /// classes share one emulated device and one app folder.
    /// </summary>
    [Collection("app")]
    public class MainTests
    {
        /// <summary>
        /// Reads the activity's private routePlan field by reflection, so tests can check waypoints
        /// and stored routes the screen does not show. If the field is renamed, GetField returns
        /// null and the call fails at run time with a null reference.
        /// </summary>
        private static RoutePlan Route(MainActivity main) =>
            (RoutePlan)typeof(MainActivity).GetField("routePlan", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);

        /// <summary>
        /// The screen dump is split into lines, and the last line starting with "  -- dialog" is
        /// taken as the topmost dialog; Last throws when no dialog is open.
        /// </summary>
        private static string TopDialog => Device.Screen().Split('\n').Last(l => l.StartsWith("  -- dialog"));

        [Fact]
        public void WithoutRegionsTheNoChartsDialogOffersAPositionAndNoShop()
        {
            StartGranted();
            Assert.Equal("No chart region is installed on this device.", Text("txtNoChartsMessage"));
            Device.Click("btnGoToTeldanorShopNS");
            Assert.Contains("toast: The shop is not part of this program", Device.Screen());
            // The app is restarted before each button so that every check begins at the no-charts
            // dialog. The final rotation checks that the message survives a configuration change.
            StartGranted();
            Device.Click("btnGoToPositionNS");
            Assert.Contains("GoToLatLonDialogFragment", TopDialog);
            StartGranted();
            Device.Rotate();
            Assert.Equal("No chart region is installed on this device.", Text("txtNoChartsMessage"));
        }

        [Fact]
        public void EachMenuItemOpensItsPart()
        {
            OpenMain();
            // Each pair is a menu id and the dialog class name expected on top. Back closes that
            // dialog so the next item starts from the bare main screen.
            foreach (var (item, dialog) in new[] { ("menuCharts", "PickPlaceDialogFragment"), ("menuHelp", "HelpDialogFragment"), ("menuSettings", "CustomSettingsDialogFragment"), ("menuGoToLatLon", "GoToLatLonDialogFragment"), ("menuJumpTo", "JumpToDialogFragment") })
            {
                Menu(item);
                Assert.Contains(dialog, TopDialog);
                Device.Back();
            }
            // The brightness toolbar button opens the same settings dialog as the settings menu
            // entry.
            Device.Click("tbtnBrightness");
            Assert.Contains("CustomSettingsDialogFragment", TopDialog);
            Device.Back();
            Menu("menuCharts");
            // Rotating while the charts picker is open must recreate the picker rather than drop
            // it.
            Device.Rotate();
            Assert.Contains("PickPlaceDialogFragment", TopDialog);
            Device.Back();
            // Unlike the entries above, this one is checked by the type of the top activity, not
            // by a dialog line.
            Menu("tbtnGoogleMap");
            Assert.IsType<gm>(Device.Top);
        }

        [Fact]
        public void BothInputDialogsOpenTheMapAtTheirPlace()
        {
            OpenMain();
            Menu("menuJumpTo");
            // Confirming a place name opens gm with its camera centred on that place; both
            // latitude and longitude are compared exactly.
            Device.Type("edittextinput", "Roermond");
            Device.Click("buttonok");
            Assert.IsType<gm>(Device.Top);
            Assert.Equal((51.1942, 5.987), (Device.Map.CameraPosition.Target.Latitude, Device.Map.CameraPosition.Target.Longitude));

            // This button leads back from gm to MainActivity, so the second dialog starts from the
            // main screen.
            Device.Click("alarmOcxButton");
            Assert.IsType<MainActivity>(Device.Top);
            Menu("menuGoToLatLon");
            // Each coordinate is typed as whole degrees plus minutes. -33 and 15 give -33.25, so
            // the minutes take the sign of the degrees; 18 and 25.5 give 18 + 25.5/60 = 18.425.
            Device.Type("edfirstlat", "-33");
            Device.Type("edsecondlat", "15");
            Device.Type("edfirstlon", "18");
            Device.Type("edsecondlon", "25.5");
            Device.Click("buttonok");
            Assert.IsType<gm>(Device.Top);
            // A count of two shows that leaving through alarmOcxButton kept no earlier map
            // activity on the stack.
            Assert.Equal(2, Device.Activities.Count);
            Assert.Equal((-33.25, 18.425), (Device.Map.CameraPosition.Target.Latitude, Device.Map.CameraPosition.Target.Longitude));
        }

        [Fact]
        public void AFixReachesTheMainScreenThroughTheLocationService()
        {
            OpenMain();
            // The fix is sent again on every poll until the latitude field has text, so a fix that
            // arrives before the service is ready is not the only one sent.
            WaitFor(() =>
            {
                // Arguments are latitude, longitude, course and speed. Speed 5 is shown as 18.0
                // km/h (5 × 3.6), and 0.37° becomes 0.37 × 60 = 22.2 minutes.
                Device.Fix(51.37, 6.17, 45, 5);
                return Text("txtLat") != "";
            });
            Assert.Equal("51° 22.200' N", Text("txtLat"));
            Assert.Equal("45.0°", Text("txtCog"));
            Assert.Equal("18.0 km/h", Text("txtSog"));
            Assert.NotNull(Device.Service<LocationService>());
        }

        [Fact]
        public void TheRecordedTrackReplaysInOrder()
        {
            OpenMain();
            // The test subscribes to the shared simulator, so it sees the same replay that the
            // toolbar toggle starts.
            GPSSim sim = Global.GpsSimulator;
            var seen = new List<double>();
            // PosChanged can fire on another thread, so the list is locked both where it is filled
            // and where it is counted.
            sim.PosChanged += (s, e) => { lock (seen) seen.Add(sim.CurrPos.Lat); };
            // A short step interval keeps the replay quick.
            sim.Interval = 30;
            Menu("tbtnSimulate");
            WaitFor(() => { lock (seen) return seen.Count >= 6; });
            // Past the track's end the simulator stops by itself.
            WaitFor(() => !sim.Status);
            // The second press toggles simulation off again, so later tests start without it.
            Menu("tbtnSimulate");
            // Only the first six positions are compared. The screen shows 51° 25.200' N because
            // the last position, 51.42, gives 0.42 × 60 = 25.2 minutes.
            Assert.Equal(new[] { 51.3704, 51.38, 51.39, 51.40, 51.41, 51.42 }, seen.Take(6));
            // A percentage of 100 shows the pointer reached the end of the track.
            Assert.Equal(100, sim.SimPercentage);
            Assert.Equal("51° 25.200' N", Text("txtLat"));
        }

        [Fact]
        public void ARouteIsBuiltSavedReopenedAndDeleted()
        {
            MainActivity main = OpenMain();
            // A random suffix keeps the route name unique in the shared database, so a leftover
            // route from an earlier run cannot match the name lookups below.
            string name = "Maas " + Guid.NewGuid().ToString("N").Substring(0, 6);
            foreach (var (lat, lon) in new[] { (51.37, 6.17), (51.40, 6.17), (51.40, 6.22) })
            {
                // The fix is sent until the latitude field starts with its whole degrees; then the
                // current position is added as a route point.
                WaitFor(() => { Device.Fix(lat, lon, 0, 0); return Text("txtLat").StartsWith(((int)lat).ToString()); });
                Menu("tbtnAddRoutePoint");
            }
            // After three points the first waypoint is selected, which the screen shows as "WP
            // 1/3".
            Assert.Equal("WP 1/3", Text("txtWP"));
            Menu("tbtnSaveRoute");
            // Saving asks for confirmation first, then for a name in an EditText, which a second
            // positive button confirms.
            Device.Button("positive");
            Device.Type("EditText", name);
            Device.Button("positive");
            // Clearing empties the in-memory plan and blanks the waypoint, distance and ETA
            // fields; the saved copy stays in the database.
            Menu("tbtnClearRoute");
            Device.Button("positive");
            Assert.Empty(Route(main).WayPointList);
            Assert.Equal(("", "", ""), (Text("txtWP"), Text("txtDistance"), Text("txtETA")));

            Menu("tbtnOpenRoute");
            // The list position is found from the database headers, which assumes the open dialog
            // lists routes in the order GetHeaderObjects returns.
            List<routeHeader> headers = Route(main).DbRoutes.GetHeaderObjects();
            Device.Item("ListView", headers.FindIndex(h => h.Name == name));
            Device.Button("positive");
            // The rounded Degrees values, north and then east, show that the points came back in
            // their saved order.
            Assert.Equal(new[] { 0, 0, 90 }, Route(main).WayPointList.Select(w => (int)Math.Round(w.Degrees)));
            Assert.Equal("WP 1/3", Text("txtWP"));

            // Deleting takes a pick from the list and two confirmations. The headers read earlier
            // still give the right index, because the route had not been removed when they were
            // read.
            Menu("tbtnDeleteRoute");
            Device.Item("ListView", headers.FindIndex(h => h.Name == name));
            Device.Button("positive");
            Device.Button("positive");
            // The headers are read afresh from the database to show that the row is gone.
            Assert.DoesNotContain(Route(main).DbRoutes.GetHeaderObjects(), h => h.Name == name);
        }

        [Fact]
        public void TheSelectedWaypointAdvancesOncePassedInsideTheWheelOverRadius()
        {
            // Two waypoints 0.05° apart on one meridian, with the first selected, let waypoint
            // advance be tested without the screen.
            var plan = new RoutePlan(AppFolder + "/db", null);
            plan.WayPointList.Add(new WayPoint(51.40, 6.17, 0, 0, true));
            plan.WayPointList.Add(new WayPoint(51.45, 6.17, 1, 0, false));
            plan.SelectedWayPoint = plan.WayPointList[0];
            // Starting the last distance at infinity means any real distance measured next is
            // smaller.
            plan.LastDistanceToWayPoint = double.PositiveInfinity;
            plan.CalculateWayPointValues(51.39, 6.17, 0, 10);
            // With speed 10, the time to the next waypoint in hours equals its distance divided by
            // 10. The duration is read from the time-of-day part of TimeToNextWP.
            Assert.Equal(plan.SelectedWayPoint.DistanceToNextPoint / 10, plan.SelectedWayPoint.TimeToNextWP.TimeOfDay.TotalHours, 2);
            // At 51.398 the boat is about 0.22 km short of the waypoint and still approaching, so
            // waypoint 0 stays selected.
            plan.CalculateWayPointValues(51.398, 6.17, 0, 10);
            Assert.Equal(0, plan.SelectedWayPoint.Id);
            // Passing the waypoint and then moving further from it advances the selection;
            // waypoint 1 is checked only after both calls.
            plan.CalculateWayPointValues(51.401, 6.17, 0, 10);
            plan.CalculateWayPointValues(51.403, 6.17, 0, 10);
            Assert.Equal(1, plan.SelectedWayPoint.Id);
            // Advancing also moves the Selected flag, so only the new waypoint is marked.
            Assert.True(plan.WayPointList[1].Selected && !plan.WayPointList[0].Selected);
        }

        [Fact]
        public void WaypointRulesAtZeroSpeedAndOffTrack()
        {
            var plan = new RoutePlan(AppFolder + "/db", null);
            // On an empty list RemoveLastRoutePoint returns false instead of throwing.
            Assert.False(plan.RemoveLastRoutePoint());
            plan.WayPointList.Add(new WayPoint(51.50, 6.17, 0, 0, true));
            plan.SelectedWayPoint = plan.WayPointList[0];
            // At speed 0 no ETA is computed: ETA stays DateTime.MinValue and TotalTime stays 0.
            // The waypoint is 0.1° due north, about 11.12 km away, so a 30° heading gives 11.12 ×
            // sin 30° ≈ 5.56 off track.
            plan.CalculateWayPointValues(51.40, 6.17, 30, 0);
            Assert.Equal(DateTime.MinValue, plan.SelectedWayPoint.ETA);
            Assert.Equal(0, plan.SelectedWayPoint.TotalTime);
            // Heading 30° to starboard of the bearing puts the boat's track to the right: positive.
            Assert.Equal(11.12 * Math.Sin(Math.PI / 6), plan.SelectedWayPoint.OffTrackDistance, 2);
            // A heading of 330° is 30° to port, which flips the sign.
            plan.CalculateWayPointValues(51.40, 6.17, 330, 0);
            Assert.True(plan.SelectedWayPoint.OffTrackDistance < 0);
            // Removing the only point also clears the selection.
            Assert.True(plan.RemoveLastRoutePoint());
            Assert.Null(plan.SelectedWayPoint);

            var sim = new GPSSim();
            // With no positions loaded, the percentage is an integer division by zero, so the
            // getter throws.
            Assert.Throws<DivideByZeroException>(() => sim.SimPercentage);
            for (int i = 0; i < 8; i++) sim.posItems.Add(new Positie());
            // With the pointer at step 5 of 8 positions the result is 62, matching 5 × 100 / 8 =
            // 62.5 cut to an integer.
            sim.MovePointerToStep(5);
            Assert.Equal(62, sim.SimPercentage);
        }
    }
}
