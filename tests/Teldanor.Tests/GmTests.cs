/*
 * Runs the map screen gm and its dialogs in the test host. It covers GPS fixes, saved display
 * settings, the place picker, harbour info with its reservation mail, and camera rotation, tilt
 * and zoom limits. Each UI test starts from OpenMap, which clears saved preferences and opens gm
 * over the main screen. The tests drive views by id and read either the Google Maps camera or the
 * host's screen dump. The helpers gm.getMaximumTilt and CleanRegionTitleList are checked directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Views;
using Android.Widget;
using AndroidHost;
using Teldanor.MobileNav;
using Teldanor.MobileNav.PurchaseRegionApp;
using Xunit;
using static Teldanor.Tests.AppFixture;

namespace Teldanor.Tests
{
    [Collection("app")]
    public class GmTests
    {
        /// <summary>
        /// Read afresh on each use, so it shows the camera after the last action.
        /// </summary>
        private static CameraPosition Camera => Device.Map.CameraPosition;

        [Fact]
        public void FixMovesTheShipAndFillsThePanels()
        {
            OpenMap();
            // Latitude, longitude, course 90 and speed 5, which the panel shows as 5 × 3.6 = 18.0
            // km/h.
            Device.Fix(51.9225, 4.4792, 90, 5);
            Marker ship = Device.Markers.Single(m => m.Title == "My Ship");
            Assert.Equal((51.9225, 4.4792), (ship.Position.Latitude, ship.Position.Longitude));
            Assert.Equal((51.9225, 4.4792, 14f), (Camera.Target.Latitude, Camera.Target.Longitude, Camera.Zoom));
            // 0.9225 × 60 = 55.350 minutes, and for the longitude 0.4792 × 60 = 28.752 minutes.
            Assert.Equal("51° 55.350' N", Text("txtLat"));
            Assert.Equal("004° 28.752' E", Text("txtLon"));
            Assert.Equal("90.0°", Text("txtCog"));
            Assert.Equal("18.0 km/h", Text("txtSog"));
        }

        [Fact]
        public void SavedSettingsComeBackIntoTheMapScreen()
        {
            gm map = OpenMap();
            Device.Click("tbtnBrightness");
            Device.Click("chbxCompass");
            Device.Click("chbxShipInfo");
            // Brightness step 1 gives the low-brightness icon and a window brightness of 0.2.
            Device.Seek("SeekBarBrightness", 1);
            Device.Click("btnSaveSettings");
            Assert.Equal(ViewStates.Gone, map.FindViewById<View>(Resource.Id.compass_container).Visibility);
            Assert.Equal(ViewStates.Gone, map.FindViewById<View>(Resource.Id.LLShipPos).Visibility);
            Assert.Equal(ViewStates.Visible, map.FindViewById<View>(Resource.Id.LLPosLeftSide).Visibility);
            Assert.Equal(Resource.Drawable.btn_brightness_percentage_low, map.FindViewById<View>(Resource.Id.tbtnBrightness).BackgroundResource);
            Assert.Equal(0.2f, map.Window.Attributes.ScreenBrightness, 3);

            // A new gm instance must restore the saved state by itself.
            Device.Am(new[] { "gm" });
            Assert.Equal(ViewStates.Gone, ((gm)Device.Top).FindViewById<View>(Resource.Id.compass_container).Visibility);
            Device.Click("tbtnBrightness");
            Assert.False(((CheckBox)Device.Find("chbxCompass")).Checked);
            Assert.Equal(1, ((SeekBar)Device.Find("SeekBarBrightness")).Progress);
        }

        [Fact]
        public void APlaceChosenOnEachTabMovesTheCamera()
        {
            OpenMap();
            Device.Click("tbtnMenu");
            // The map's menu holds exactly these three items.
            Assert.Contains("  -- popup menu: menuCharts \"Charts\", menuSettings \"Settings\", menuHelp \"Help\"\n", Device.Screen());
            Device.ChooseMenuItem("menuCharts");
            Device.Click("btnPlacesTab");
            Device.Item("dialog_picklocation_placesListview", 4);
            Device.Click("picklocation_Ok");
            // Choosing places row 4 centres the camera on it and switches centre mode on.
            Assert.Equal((51.3704, 6.1724), (Camera.Target.Latitude, Camera.Target.Longitude));
            Assert.True(Device.Find("btn_Center") is ToggleButton { Checked: true });

            Device.Click("AnchorStateButton");
            // The search keeps only matching anchor ports, here a single row.
            Device.Type("dialog_picklocation_searchText", "VENLO");
            string screen = Device.Screen();
            Assert.Contains("[0] Jachthaven Venlo", screen);
            Assert.DoesNotContain("[1]", screen);
            Device.Item("dialog_picklocation_anchorPortsListview", 0);
            Device.Click("picklocation_Ok");
            Assert.Equal((51.37, 6.172), (Camera.Target.Latitude, Camera.Target.Longitude));

            // A negative degree takes its minutes with it: -5 and 30 minutes is -5.5.
            Device.Click("tbtnMenu");
            Device.ChooseMenuItem("menuCharts");
            Device.Click("btnGoToLatLonTab");
            Device.Type("txtLat1", "-5");
            Device.Type("txtLat2", "30");
            Device.Type("txtLon1", "-70");
            // −70 and 15 minutes likewise give −70.25.
            Device.Type("txtLon2", "15");
            Device.Click("picklocation_Ok");
            Assert.Equal((-5.5, -70.25), (Camera.Target.Latitude, Camera.Target.Longitude));

            // A region listed after one with no bracket in its title is still the one chosen.
            var manager = new RegionManager();
            manager.AddRegion(new Region { ProductId = "zeeland", title = "Zeeland", experationDate = "12/31/2099", centerLat = 51.5, centerLon = 3.8 });
            manager.AddRegion(new Region { ProductId = "maas", title = "Maas (NL)", experationDate = "12/31/2099", centerLat = 51.2, centerLon = 5.9 });
            try
            {
                Device.Click("tbtnMenu");
                Device.ChooseMenuItem("menuCharts");
                // Zeeland has no bracket and is dropped from the list, so row 0 is Maas and the
                // camera moves to its centre.
                Device.Item("dialog_picklocation_regionsListview", 0);
                Device.Click("picklocation_Ok");
                Assert.Equal((51.2, 5.9), (Camera.Target.Latitude, Camera.Target.Longitude));
            }
            finally
            {
                // The added regions are deleted again so later tests do not see them.
                manager.GetAllRegions().ForEach(r => manager.DeleteRegion(r));
            }
        }

        [Fact]
        public void AHarbourMarkerOpensItsInfoAndBuildsTheReservationMail()
        {
            OpenMap();
            Device.Marker("Passantenhaven Roermond");
            Assert.Equal("Roermond", Text("txtPlaats"));
            // Roermond's info has neither a contact nor a reservation section, so Find throws for
            // both.
            Assert.Throws<ArgumentException>(() => Device.Find("contact_layout"));
            Assert.Throws<ArgumentException>(() => Device.Find("reservation_layout"));
            Device.Back();

            Device.Marker("Jachthaven Venlo");
            Assert.Equal("Mr. Peeters", Text("txtContact"));
            // The mail icon is disabled before the arrival, departure and signature are entered.
            Assert.False(Device.Find("imgEmail").Enabled);
            Device.Click("txtAankomstdatum");
            Device.Type("dtpDate", "2026-12-24");
            Device.Type("tmpTime", "14:30");
            Device.Click("btnDateTimePickerOk");
            // The expected text uses DateTime's default formatting in the current culture, which
            // is what the field must show.
            string arrival = new DateTime(2026, 12, 24, 14, 30, 0).ToString();
            Assert.Equal(arrival, Text("txtAankomstdatum"));
            Device.Type("txtVertrekdatum", "27-12-2026");
            Device.Type("txtOndertekening", "J. de Vries");
            Device.Screen();
            Device.Click("imgEmail");
            string screen = Device.Screen();
            Assert.Contains("intent: android.intent.action.SEND type message/rfc822 android.intent.extra.EMAIL=info@example.net", screen);
            // The mail body names the contact and both dates.
            Assert.Contains("Beste Mr. Peeters,\n\nGraag zou ik reserveren van " + arrival + " tot 27-12-2026.", screen);
        }

        [Fact]
        public void RotateButtonsStepFromTheBearingRoundedTo15()
        {
            OpenMap();
            Device.Click("btn_Chart");
            Assert.False(((ToggleButton)Device.Find("btn_Monitor")).Checked);
            // All three cases match taking the bearing up to the next multiple of 15, then adding
            // 15 for left or subtracting 15 for right, modulo 360. So 22 gives 30 and then 45 or
            // 15, and 353 gives 360 and then 15 or 345.
            foreach (var (bearing, left, right) in new[] { (52.9f, 75f, 45f), (22f, 45f, 15f), (353f, 15f, 345f) })
            {
                // The camera is reset to the case's bearing before each button, and Idle lets the
                // posted work run.
                Device.Run(() => Device.Map.MoveCamera(CameraUpdateFactory.NewCameraPosition(new CameraPosition(Camera.Target, 10, 0, bearing))));
                Device.Idle();
                Device.Click("RotateLeftState");
                Assert.Equal(left, Camera.Bearing);
                Device.Run(() => Device.Map.MoveCamera(CameraUpdateFactory.NewCameraPosition(new CameraPosition(Camera.Target, 10, 0, bearing))));
                Device.Idle();
                Device.Click("RotateRightState");
                Assert.Equal(right, Camera.Bearing);
            }
        }

        [Fact]
        public void MonitorCourseUpTiltsAndTurnsWhereNorthUpAndChartDoNot()
        {
            // The maximum tilt grows with zoom, from 30 at zoom 9 up to 67.5 at zoom 16.
            Assert.Equal(37.5f, gm.getMaximumTilt(12));
            Assert.Equal(56.25f, gm.getMaximumTilt(14.75f));
            Assert.Equal((30f, 67.5f), (gm.getMaximumTilt(9), gm.getMaximumTilt(16)));

            OpenMap();
            Device.Fix(51.9225, 4.4792, 90, 5);
            // Course-up turns the camera to the 90° course and tilts it to 30°.
            Assert.Equal((90f, 30f), (Camera.Bearing, Camera.Tilt));
            Device.Click("compass_image_small");
            // The small compass switches to north-up. Later fixes leave the camera at 0° while the
            // ship marker turns instead.
            Assert.Equal((0f, 0f), (Camera.Bearing, Camera.Tilt));
            Device.Fix(51.9225, 4.4792, 90, 5);
            Assert.Equal((0f, 0f), (Camera.Bearing, Camera.Tilt));
            Assert.Equal(90f, Device.Markers.Single(m => m.Title == "My Ship").Rotation);

            Device.Click("btn_Chart");
            // Chart mode shows the rotate buttons, while monitor mode removes them and goes back
            // to zoom 14.
            Assert.True(Device.Find("RotateLeftState").Visibility == ViewStates.Visible);
            Device.Click("btn_Monitor");
            Assert.Throws<ArgumentException>(() => Device.Find("RotateLeftState"));
            Assert.Equal(14f, Camera.Zoom);

            // A new map screen handed a heading turns course-up to it, not to the speed.
            Device.Back();
            // The extras give the new screen a position, speed 10 and heading 45.
            Device.Am(new[] { "gm", "--ed", "lat", "51.9", "--ed", "lon", "4.4", "--ed", "sog", "10", "--ed", "chartHeading", "45" });
            Assert.Equal(45f, Camera.Bearing);
        }

        [Fact]
        public void ZoomInStopsAtTheMapsLimit()
        {
            OpenMap();
            // Starting from zoom 14, seven steps reach the limit of 21.
            Device.Fix(51.9225, 4.4792, 0, 0);
            for (int i = 0; i < 7; i++)
            {
                Assert.True(Device.Find("zoomIn").Enabled);
                Device.Click("zoomIn");
            }
            Assert.Equal(21f, Camera.Zoom);
            Assert.False(Device.Find("zoomIn").Enabled);
            // At the limit the button is disabled and drawn at 25% opacity, and one zoom-out
            // enables it again.
            Assert.Equal(0.25f, Device.Find("zoomIn").Alpha);
            Device.Click("zoomOut");
            Assert.True(Device.Find("zoomIn").Enabled);
        }

        [Fact]
        public void RegionTitlesAreCutBeforeTheirBracket()
        {
            var regions = new List<Region> { new Region { title = "North Sea (NL)" }, new Region { title = "Maas" }, new Region { title = "(BE) Schelde" } };
            // Only a title with text before its bracket is kept, cut before the bracket. 'Maas'
            // has no bracket, and '(BE) Schelde' has nothing before it.
            Assert.Equal(new[] { "North Sea" }, new PickPlaceDialogFragment("regions").CleanRegionTitleList(regions));
        }
    }
}
