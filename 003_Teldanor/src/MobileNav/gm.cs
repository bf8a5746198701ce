/*
 * Shows the ship's position on a Google Maps fragment in a full-screen activity, with position,
 * course and speed readouts, a rotating compass and anchor-port markers. Location fixes arrive in
 * OnLocationChanged, are kept in lastKnownShipPos and passed to SetNewChartLocation (camera) and
 * SetNewShipLocation (ship marker). Camera moves come back through _map_CameraChange into
 * zoomLevel, the compass and currentChartPosition. Both redraw methods branch on modeChart
 * (monitor follows the ship with gestures locked, chart lets the user pan and rotate) and
 * modeCourse (north-up or course-up). The map exists only after OnResume has run SetupMapIfNeeded,
 * and position and modes can be handed in through intent extras read by ReopenedActivitySetup.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Locations;
using Android.Net;

using ParseViewerData;
using System.IO;

using Teldanor.Mobile;

using Android.Support.V4.App;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;


namespace Teldanor.MobileNav
{
	[Activity (Label = "Google maps", MainLauncher = false, NoHistory = false)]
	public class gm : FragmentActivity, ILocationListener, GoogleMap.IOnMarkerClickListener
	{
		/// <summary>
		/// Course-up is the starting orientation; compassArrow_Click toggles it, and only while
		/// modeChart is monitor.
		/// </summary>
		private courseMode modeCourse = courseMode.mUp;
		/// <summary>
		/// Zoom used for the next camera move; set by the zoom buttons, mode switches and the first
		/// fix, and overwritten with the real zoom on every camera change.
		/// </summary>
		private float zoomLevel = 14f;
		/// <summary>
		/// Monitor starts active, matching MonitorButton being checked in OnCreate.
		/// </summary>
		private chartMode modeChart = chartMode.mMonitor;
		/// <summary>
		/// Cleared at the end of the first OnResume so launch extras are applied there once; later
		/// intents arrive through OnNewIntent.
		/// </summary>
		private bool justOpenedActivity = true;
		/// <summary>
		/// Makes the first fix in monitor mode reset zoom to 14, once per activity instance.
		/// </summary>
		private bool firstReceivedLocation = true;
		private string TeldanorFolder = "";

		public static readonly int InstallGooglePlayServicesId = 1000;
		public double currLat;
		public double currLon;
		public double currCOG;
		public double currSOG;
		public   bool IsActivityActive;
		private bool _isGooglePlayServicesInstalled;
		/// <summary>
		/// Null until SetupMapIfNeeded gets it from the fragment in OnResume; handlers that use it
		/// assume OnResume has run.
		/// </summary>
		private GoogleMap _map;
		private SupportMapFragment _mapFragment;
		private LatLng Start;
		/// <summary>
		/// One MarkerOptions reused for every redraw of the ship marker; title, icon and anchor are
		/// set in SetupMapIfNeeded and the map-type button swaps the icon.
		/// </summary>
		private MarkerOptions ship;
		/// <summary>
		/// The marker currently on the map; SetNewShipLocation removes it and adds a fresh one from
		/// ship each time.
		/// </summary>
		private Marker shipMarker;
		private LocationManager LocMgr;
		private string locationProvider;
		private Criteria locationCriteria;

		/// <summary>
		/// Latest fix from OnLocationChanged; null until the first one arrives, which
		/// SetNewShipLocation and the compass and mode handlers check for.
		/// </summary>
		public Mobile.Common.Positie lastKnownShipPos;
		/// <summary>
		/// Point the camera is centred on, with the camera bearing rounded to 15 degrees as
		/// Heading. SetNewChartLocation stores the object it is given here without copying it, and
		/// _map_CameraChange then writes into that same object.
		/// </summary>
		public Mobile.Common.Positie currentChartPosition;
		private float currBearing;

		private TextView txtLat;
		private TextView txtLon;
		private TextView txtSog;
		private TextView txtCog;
		private TextView txtDateTime;
		private ImageView compassArrow;
		private ToggleButton tbtnAnchorState;

		private ToggleButton ChartButton;
		private ToggleButton MonitorButton;
		private ToggleButton tbtnGoogleMap;
		private ToggleButton zoomIn;
		private ToggleButton zoomOut;
		private ToggleButton tbtnGps;
		private ToggleButton tbtnWifi;
		private ToggleButton tbtnSimulate;
		private ToggleButton CenterButton;
		private ToggleButton tbtnMenu;
		private ToggleButton tbtnBrightness;
		private ToggleButton RotateLeftState;
		private ToggleButton RotateRightState;
		private ToggleButton tbtnBackToNavigaton;

		private ImageView btnMapType;
		private RelativeLayout compass;
		private ImageView compassBackground;

		/// <summary>
		/// Built in the same order as anchorPortsList; AnchorPortsVisibility walks it to show or
		/// hide every port marker.
		/// </summary>
		private List<Marker> anchorPortsMarkerList;
		private List<AnchorPorts> anchorPortsList;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// Both window settings have to be requested before SetContentView, which Android
			// requires for window features.
			Window.AddFlags(WindowManagerFlags.Fullscreen);
			RequestWindowFeature(WindowFeatures.NoTitle);

			SetContentView (Resource.Layout.GoogleMaps);

			// Makes sure the charts, db and symbols folders exist under the app folder.
			CheckAppPath ();

			currentChartPosition = new Mobile.Common.Positie ();

			txtLat = FindViewById<TextView> (Resource.Id.txtLat);
			txtLon = FindViewById<TextView> (Resource.Id.txtLon);
			txtCog = FindViewById<TextView> (Resource.Id.txtCog);
			txtSog = FindViewById<TextView> (Resource.Id.txtSog);
			txtDateTime = FindViewById<TextView> (Resource.Id.txtDateTime);
			// Only the date is shown, set once here and not refreshed.
			txtDateTime.Text = DateTime.Now.Date.ToShortDateString();

			CenterButton = FindViewById<ToggleButton>(Resource.Id.btn_Center);
			zoomIn = FindViewById<ToggleButton> (Resource.Id.zoomIn);
			zoomOut = FindViewById<ToggleButton> (Resource.Id.zoomOut);
			tbtnWifi = FindViewById<ToggleButton> (Resource.Id.tbtnWifi);
			tbtnGps = FindViewById<ToggleButton> (Resource.Id.tbtnGps);
			tbtnMenu = FindViewById<ToggleButton> (Resource.Id.tbtnMenu);

			RotateLeftState = FindViewById<ToggleButton>(Resource.Id.RotateLeftState);
			RotateRightState = FindViewById<ToggleButton>(Resource.Id.RotateRightState);

			tbtnSimulate = FindViewById<ToggleButton> (Resource.Id.tbtnSimulate);
			compassArrow = FindViewById<ImageView> (Resource.Id.compass_image_small);
			compassArrow.Click += compassArrow_Click;
			compassBackground = FindViewById<ImageView> (Resource.Id.compass_image_large);

			compass = FindViewById<RelativeLayout> (Resource.Id.compass_container);

			tbtnBackToNavigaton = FindViewById<ToggleButton> (Resource.Id.alarmOcxButton);

			CenterButton.Click += center_Click;
			zoomIn.Click += zoomIn_Click;
			zoomOut.Click += zoomOut_Click;
			tbtnWifi.Click += tbtnWifi_Click;
			tbtnGps.Click += tbtnGps_Click;
			tbtnMenu.Click += tbtnMenu_Click;
			tbtnBackToNavigaton.Click += tbtnBackToNavigaton_Click;

			MonitorButton = FindViewById<ToggleButton>(Resource.Id.btn_Monitor);
			MonitorButton.Checked = true;
			MonitorButton.Click += MonitorButton_Click;

			ChartButton = FindViewById<ToggleButton>(Resource.Id.btn_Chart);
			ChartButton.Click += ChartButton_Click;

			RotateLeftState.Click += RotateLeftState_Click;
			RotateRightState.Click += RotateRightState_Click;

			tbtnAnchorState = FindViewById<ToggleButton>(Resource.Id.AnchorStateButton);
			tbtnAnchorState.Click += tbtnAnchorState_Click;
			
			// Rotate buttons are shown only in chart mode; ChartButton_Click and
			// SetModeButtonState make them visible.
			RotateLeftState.Visibility = ViewStates.Invisible;
			RotateRightState.Visibility = ViewStates.Invisible;

			tbtnBrightness = FindViewById<ToggleButton>(Resource.Id.tbtnBrightness);
			tbtnBrightness.Click += tbtnBrightness_Click;

			btnMapType = FindViewById<ImageView>(Resource.Id.btnMapType);
			btnMapType.Visibility = ViewStates.Gone;
			btnMapType.Click += btnMapType_Click;

			// Runs after compass and tbtnBrightness are found, because it changes both.
			GetAppSettings();

			_isGooglePlayServicesInstalled = TestIfGooglePlayServicesIsInstalled();

			// Only adds the fragment; the GoogleMap itself is fetched later in OnResume by
			// SetupMapIfNeeded.
			InitMapFragment();

			// Has to exist before OnResume, where SetupMapIfNeeded sets its title, icon and
			// anchor.
			ship = new MarkerOptions();
			LocMgr = GetSystemService(Context.LocationService) as LocationManager;

			Start = new LatLng(currLat, currLon);

		}

		/// <summary>
		/// Opens the place picker with "anchorPorts" as tab; its OK handler moves the chart to the
		/// chosen place.
		/// </summary>
		void tbtnAnchorState_Click(object sender, EventArgs e)
		{
			ShowGoToChartDialog("anchorPorts");
		}

		/// <summary>
		/// Toggles north-up and course-up in monitor mode only; in chart mode a click does nothing.
		/// After the switch the chart is recentred on the last fix so SetNewChartLocation applies
		/// the new bearing and tilt; going north-up also turns the compass to 0 at once.
		/// </summary>
		void compassArrow_Click(object sender, EventArgs e)
		{
			if (modeChart == chartMode.mMonitor)
			{
				if (modeCourse == courseMode.mUp)
				{
					modeCourse = courseMode.mNorth;
					compassBackground.SetImageResource(Resource.Drawable.img_background_compass_large);
					doCompassRotation(0);
				}
				else
				{
					modeCourse = courseMode.mUp;
					compassBackground.SetImageResource(Resource.Drawable.img_compass_background_north_white);
				}

				if (lastKnownShipPos != null)
				{
					SetNewChartLocation(lastKnownShipPos);
				}
			}
		}

		/// <summary>
		/// Switches between normal and satellite map and swaps the ship icon with it; any other map
		/// type is left unchanged. The icon lives on the shared ship options, so the marker is
		/// redrawn through SetNewShipLocation, which does nothing before the first fix.
		/// </summary>
		void btnMapType_Click(object sender, EventArgs e)
		{
			switch (_map.MapType)
			{

				case GoogleMap.MapTypeNormal:
					btnMapType.SetImageResource(Resource.Drawable.img_btn_satelite_red);
					ship.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.img_icon_ship_red_250x250));
					_map.MapType = GoogleMap.MapTypeSatellite;
					break;
				case GoogleMap.MapTypeSatellite:
					btnMapType.SetImageResource(Resource.Drawable.img_btn_map_red);
					ship.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.img_icon_ship_250x250));
					_map.MapType = GoogleMap.MapTypeNormal;
					break;
			}

			SetNewShipLocation(lastKnownShipPos);
		}

		/// <summary>
		/// Reads display settings stored as strings in the MyAppSettings preferences and applies
		/// them to the window and layout. A missing key (null) means the screen may sleep, the
		/// compass is shown and both info panels are shown.
		/// </summary>
		void GetAppSettings()
		{
			ISharedPreferences AppSettingsMobileNav = global::Android.App.Application.Context.GetSharedPreferences("MyAppSettings", FileCreationMode.Private);

			string Brightness = AppSettingsMobileNav.GetString("BrightnessStr", null);
			string showStandby = AppSettingsMobileNav.GetString("showStandby", null);
			string showShipInfo = AppSettingsMobileNav.GetString("showShipInfoStr", null);
			string showPosInfo = AppSettingsMobileNav.GetString("showPositionInfoStr", null);
			string showCompass = AppSettingsMobileNav.GetString("showCompassStr", null);

			LinearLayout LLBottomInfoHolder = FindViewById<LinearLayout>(Resource.Id.LLBottomInfoHolder);
			LinearLayout LLShipPos = FindViewById<LinearLayout>(Resource.Id.LLShipPos);
			LinearLayout LLPosLeftSide = FindViewById<LinearLayout>(Resource.Id.LLPosLeftSide);

			// Any stored value other than "false" keeps the screen on.
			if (showStandby == "false" || showStandby == null)
			{
				this.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
			}
			else
			{
				this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
			}

			// The compass is hidden only for a stored value other than "true".
			if (showCompass == "true" || showCompass == null)
			{
				compass.Visibility = ViewStates.Visible;
			}
			else
			{
				compass.Visibility = ViewStates.Gone;
			}

			
			if (Brightness != null)
			{
				WindowManagerLayoutParams lp = new WindowManagerLayoutParams();
				lp.CopyFrom(this.Window.Attributes);
				lp.ScreenBrightness = (float)System.Convert.ToDouble(Brightness);
				this.Window.Attributes = lp;

				// Picks the button image from brightness times ten, tested in order: 0.35 gives
				// 3.5 and counts as low, 0.65 gives 6.5 (medium), 0.9 gives 9 (high).
				if (System.Convert.ToDouble(Brightness) * 10 < 4)
				{
					tbtnBrightness.SetBackgroundResource(Resource.Drawable.btn_brightness_percentage_low);
				}
				else if ((System.Convert.ToDouble(Brightness) * 10 > 3) && (System.Convert.ToDouble(Brightness) * 10 < 7))
				{
					tbtnBrightness.SetBackgroundResource(Resource.Drawable.btn_brightness_percentage_med);
				}
				else if (System.Convert.ToDouble(Brightness) * 10 > 6)
				{
					tbtnBrightness.SetBackgroundResource(Resource.Drawable.btn_brightness_percentage_high);
				}

			}

			bool showPositionInfo = false;
			bool showShipInformation = false;


			if (showShipInfo == "true" || showShipInfo == null) { showShipInformation = true; } else { showShipInformation = false; }
			if (showPosInfo == "true" || showPosInfo == null) { showPositionInfo = true; } else { showPositionInfo = false; }


			if (showPositionInfo)
			{
				LLPosLeftSide.Visibility = ViewStates.Visible;
			}
			else
			{
				LLPosLeftSide.Visibility = ViewStates.Gone;
			}

			if (showShipInformation)
			{
				LLShipPos.Visibility = ViewStates.Visible;
			}
			else
			{
				LLShipPos.Visibility = ViewStates.Gone;
			}

            // The bottom holder is hidden only when both panels inside it are hidden.
            if ((showShipInformation) | (showPositionInfo))
            {
				LLBottomInfoHolder.Visibility = ViewStates.Visible;
			}
			else
			{
				LLBottomInfoHolder.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Directory.CreateDirectory does nothing for a folder that already exists, so this can run
		/// on every OnCreate.
		/// </summary>
		private void CheckAppPath()
		{
			TeldanorFolder = Teldanor.Mobile.MobileNav.Global.TeldanorFolder.AbsolutePath + "/";
			Directory.CreateDirectory(TeldanorFolder + "charts");
			Directory.CreateDirectory(TeldanorFolder + "db");
			Directory.CreateDirectory(TeldanorFolder + "symbols");
		}

		/// <summary>
		/// Runs after every camera move, both the animated moves from SetNewChartLocation and user
		/// gestures, and syncs state back from the camera. The compass turns opposite to the
		/// bearing: bearing 30 gives 330. Anchor ports are hidden below zoom 8. Target and rounded
		/// bearing go into currentChartPosition, so the zoom and rotate buttons start from what is
		/// on screen.
		/// </summary>
		void _map_CameraChange(object sender, GoogleMap.CameraChangeEventArgs e)
		{
			zoomLevel = e.P0.Zoom;
			currBearing = e.P0.Bearing;
			doCompassRotation(360 - e.P0.Bearing);

			if (zoomLevel < 8)
			{
				AnchorPortsVisibility(false);
			}
			else
			{
				AnchorPortsVisibility(true);
			}

			if (currentChartPosition != null)
			{
				currentChartPosition.Lat = e.P0.Target.Latitude;
				currentChartPosition.Lon = e.P0.Target.Longitude;

				currentChartPosition.Heading = RoundNumNearestTo15(e.P0.Bearing);
			}
		}

		public void doCompassRotation(float rotation)
		{
			compassArrow.Rotation = rotation;
			compassBackground.Rotation = rotation;
		}

		/// <summary>
		/// Drops the fraction, then rounds to the nearest multiple of 15: 21.9 becomes 21, rest 6,
		/// giving 15; 22 has rest 7 and gives 30. Inputs from 352 up give 360.
		/// </summary>
		private int RoundNumNearestTo15(float nmbr)
		{
			int intNmbr = (int)nmbr;
			int rest = intNmbr % 15;

			if (rest < 7)
			{
				return intNmbr - rest;
			}
			else
			{
				return (intNmbr - rest) + 15;
			}
		}

		public override void OnBackPressed()
		{
			base.OnBackPressed();
		}

		/// <summary>
		/// Steps the camera bearing down by 15 from the rounded bearing, wrapping below 0: bearing
		/// 5 rounds to 0, giving -15 and then 345. Centre and zoom are kept; the marker is redrawn
		/// because in chart mode its rotation depends on the camera bearing.
		/// </summary>
		private void RotateRightState_Click(object sender, EventArgs e)
		{
			if (currentChartPosition != null)
			{
				Android.Gms.Maps.Model.LatLng latLng = new Android.Gms.Maps.Model.LatLng(currentChartPosition.Lat, currentChartPosition.Lon);
				Android.Gms.Maps.Model.CameraPosition.Builder cpb = new CameraPosition.Builder();

				float next = RoundNumNearestTo15(_map.CameraPosition.Bearing) - 15;
				if (next < 0)
				{
					next = 360 + next;
				}

				cpb.Bearing(next);
				cpb.Target(latLng);
				cpb.Zoom(_map.CameraPosition.Zoom);
				CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cpb.Build());
				_map.MoveCamera(cameraUpdate);

				SetNewShipLocation(lastKnownShipPos);
			}
		}

		/// <summary>
		/// Steps the bearing up by 15, wrapping past 360: bearing 352 rounds to 360, giving 375 and
		/// then 15. A result of exactly 360 is kept, which points the same way as 0.
		/// </summary>
		private void RotateLeftState_Click(object sender, EventArgs e)
		{
			if (currentChartPosition != null)
			{
				Android.Gms.Maps.Model.LatLng latLng = new Android.Gms.Maps.Model.LatLng(currentChartPosition.Lat, currentChartPosition.Lon);
				Android.Gms.Maps.Model.CameraPosition.Builder cpb = new CameraPosition.Builder();

				float next = RoundNumNearestTo15(_map.CameraPosition.Bearing) + 15;

				if (next > 360)
				{
					next = next - 360;
				}

				cpb.Bearing(next);
				cpb.Target(latLng);
				cpb.Zoom(_map.CameraPosition.Zoom);

				CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cpb.Build());
				_map.MoveCamera(cameraUpdate);

				SetNewShipLocation(lastKnownShipPos);
			}
		}

		/// <summary>
		/// On OK the settings are read again and applied through GetAppSettings.
		/// </summary>
		private void tbtnBrightness_Click(object sender, EventArgs e)
		{
			CustomSettingsDialogFragment dialog = new CustomSettingsDialogFragment("google");
			dialog.OkPressed += new DialogAppSettingsHandler(dialog_OkPressed);
			dialog.Show(this.SupportFragmentManager, "settingsDialog");
		}

		void dialog_OkPressed(object sender, DialogAppSettingsArgs args)
		{
			GetAppSettings();
		}

		/// <summary>
		/// Switches to chart mode like SetModeButtonState("chart"), but leaves the compass image
		/// and the camera as they are.
		/// </summary>
		private void ChartButton_Click(object sender, EventArgs e)
		{
			MonitorButton.Checked = false;
			CenterButton.Checked = true;

			RotateLeftState.Visibility = ViewStates.Visible;
			RotateRightState.Visibility = ViewStates.Visible;

			modeChart = chartMode.mChart;
			_map.UiSettings.RotateGesturesEnabled = true;
			_map.UiSettings.ScrollGesturesEnabled = true;
		}

		/// <summary>
		/// The toggle has already flipped when Click fires, so its new state picks the mode.
		/// </summary>
		private void MonitorButton_Click(object sender, EventArgs e)
		{
			if (MonitorButton.Checked)
			{
				SetModeButtonState("ship");
			}
			else
			{
				SetModeButtonState("chart");
			}
		}

		/// <summary>
		/// Hands the chart centre and modes to MainActivity, the enums as their int values. The
		/// zoom extra is 19 minus the map zoom, truncated and capped at 6: map zoom 14.5 gives 4,
		/// zoom 10 gives 9 and then 6.
		/// </summary>
		private void tbtnGoogleMap_Click(object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(MainActivity));
			intent.SetFlags(ActivityFlags.ReorderToFront);
			intent.PutExtra("lat", currentChartPosition.Lat);
			intent.PutExtra("lon", currentChartPosition.Lon);
			int zoomlvl = (int)(19 - _map.CameraPosition.Zoom);
			if (zoomlvl > 6)
				zoomlvl = 6;
			intent.PutExtra("zoomLevel", zoomlvl);
			intent.PutExtra("chartRotation", (double)compassArrow.Rotation);
			intent.PutExtra("modechart", (int)modeChart);
			intent.PutExtra("modecourse", (int)modeCourse);
			StartActivity(intent);
		}

		/// <summary>
		/// Brings MainActivity to the front without passing a position.
		/// </summary>
		private void tbtnBackToNavigaton_Click(object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(MainActivity));
			intent.SetFlags(ActivityFlags.ReorderToFront);

			StartActivity(intent);
		}

		/// <summary>
		/// The menu is built each time it opens; charts opens the place picker with "regions" as
		/// tab, help and settings open their dialogs.
		/// </summary>
		private void tbtnMenu_Click(object sender, EventArgs e)
		{
			PopupMenu menu = new PopupMenu(this, tbtnMenu);
			menu.MenuInflater.Inflate(Resource.Menu.menu_neptune_h, menu.Menu);

			//no use for anything google for now.
			menu.Menu.FindItem(Resource.Id.tbtnGoogleMap).SetVisible(false);

			menu.MenuItemClick += (s1, arg1) =>
			{
				int itemid = arg1.Item.ItemId;
				if (itemid == Resource.Id.menuCharts)
				{
					ShowGoToChartDialog("regions");
				}
				else if (itemid == Resource.Id.menuHelp)
				{
					ShowHelpDialog();
				}
				else if (itemid == Resource.Id.menuSettings)
				{
					CustomSettingsDialogFragment dialog = new CustomSettingsDialogFragment("google");
					dialog.OkPressed += new DialogAppSettingsHandler(dialog_OkPressed);
					dialog.Show(this.SupportFragmentManager, "settingsDialog");
				}
			};

			menu.Show();
		}

		private void tbtnGps_Click(object sender, EventArgs e)
		{
			// Both this and the Wi-Fi button open the system settings screens rather than changing
			// anything themselves.
			Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
			StartActivity(intent);
		}

		private void tbtnWifi_Click(object sender, EventArgs e)
		{
			Intent intent = new Intent(Android.Provider.Settings.ActionWifiSettings);
			StartActivity(intent);
		}

		/// <summary>
		/// Reacts only when the button becomes checked; unlike SetModeButtonState it changes no
		/// gestures, rotate buttons or camera.
		/// </summary>
		private void center_Click(object sender, EventArgs e)
		{
			if (CenterButton.Checked)
			{
				//go to chart mode...
				ChartButton.Checked = true;
				MonitorButton.Checked = false;
				modeChart = chartMode.mChart;
			}
		}

		/// <summary>
		/// Zooms out one level around the current centre, passing a copy so SetNewChartLocation
		/// stores a new object. checkZoomButtons disables the button once zoomLevel reaches 0.
		/// </summary>
		private void zoomOut_Click(object sender, EventArgs e)
		{
			if (currentChartPosition != null)
			{
				Mobile.Common.Positie newPos = new Mobile.Common.Positie();
				zoomLevel = zoomLevel - 1;
				newPos.Cog = currentChartPosition.Cog;
				newPos.Sog = currentChartPosition.Sog;
				newPos.Lat = currentChartPosition.Lat;
				newPos.Lon = currentChartPosition.Lon;
				newPos.Heading = currentChartPosition.Heading;

				SetNewChartLocation(newPos);
			}
		}

		/// <summary>
		/// Same as zoomOut_Click one level in; the button is disabled at 21.
		/// </summary>
		private void zoomIn_Click(object sender, EventArgs e)
		{
			if (currentChartPosition != null)
			{
				Mobile.Common.Positie newPos = new Mobile.Common.Positie();
				zoomLevel = zoomLevel + 1;
				newPos.Cog = currentChartPosition.Cog;
				newPos.Sog = currentChartPosition.Sog;
				newPos.Lat = currentChartPosition.Lat;
				newPos.Lon = currentChartPosition.Lon;
				newPos.Heading = currentChartPosition.Heading;
				SetNewChartLocation(newPos);
			}
		}

		/// <summary>
		/// Applies the position and modes from the intent extras. Missing mode extras default to 1,
		/// which is mMonitor and mUp; missing coordinates default to 0,0, which SetNewChartLocation
		/// replaces with its fixed default point. Camera bearing comes from chartHeading.
		/// </summary>
		public void ReopenedActivitySetup()
		{
			Mobile.Common.Positie pos = new Mobile.Common.Positie();

			modeChart = (gm.chartMode)this.Intent.GetIntExtra("modechart", 1);
			modeCourse = (gm.courseMode) this.Intent.GetIntExtra("modecourse", 1);

			currLat = this.Intent.GetDoubleExtra("lat", 0);
			currLon = this.Intent.GetDoubleExtra("lon", 0);
			currCOG = this.Intent.GetDoubleExtra("cog", 0);
			currSOG = this.Intent.GetDoubleExtra("sog", 0);

			zoomLevel = this.Intent.GetIntExtra("zoomLevel", 14);

			// Only a negative incoming rotation pushes this over 360: -20 gives 380 and then 20.
			double rot = 360 - this.Intent.GetDoubleExtra("chartRotation", 0);
			if (rot > 360)
				rot = rot - 360;
			currBearing = (float) this.Intent.GetDoubleExtra("chartHeading", 0);

			Start = new LatLng(currLat, currLon);

			pos.Lat = currLat;
			pos.Lon = currLon;
			pos.Cog = rot;
			pos.Sog = currSOG;
			pos.Heading = currBearing;

			// The ship branch resets zoomLevel to 14, so in monitor mode the zoomLevel extra is
			// replaced; the call below then moves to the passed position.
			if(modeChart == chartMode.mChart)
			{
				SetModeButtonState("chart");
			}
			else if(modeChart == chartMode.mMonitor)
			{
				SetModeButtonState("ship");
			}

			SetNewChartLocation(pos);

		}

		/// <summary>
		/// The numeric values (mChart 0, mMonitor 1) travel as int intent extras, so reordering
		/// them changes what those extras mean.
		/// </summary>
		private enum chartMode
		{
			mChart,
			mMonitor
		};

		/// <summary>
		/// mNorth is 0 and mUp 1, sent and read as ints like chartMode.
		/// </summary>
		private enum courseMode
		{
			mNorth,
			mUp
		};

		/// <summary>
		/// The intent is replaced first because ReopenedActivitySetup reads this.Intent.
		/// </summary>
		protected override void OnNewIntent(Intent intent)
		{
			this.Intent = intent;
			ReopenedActivitySetup();
		}

		/// <summary>
		/// The map is fetched first, because location updates and ReopenedActivitySetup lead to
		/// calls that use _map. Updates are requested here and removed in OnPause, so they run only
		/// while the activity is in the foreground.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

			SetupMapIfNeeded();

			Mobile.Common.Positie pos = new Mobile.Common.Positie();
			pos.Lat = currLat;
			pos.Lon = currLon;
			pos.Cog = currCOG;
			pos.Sog = currSOG;

			SetNewLocationCriteria(Accuracy.Fine, Power.High);

			// The first time the screen opens, a position handed in by the caller is shown too.
			if (justOpenedActivity && Intent.HasExtra("lat"))
			{
				ReopenedActivitySetup();
			}
			justOpenedActivity = false;
		}

		protected override void OnStop()
		{
			base.OnStop();

			// IsActivityActive is true between OnStart and OnStop and gates map updates in
			// OnLocationChanged.
			IsActivityActive = false;
		}

		protected override void OnPause()
		{
			base.OnPause();


			LocMgr.RemoveUpdates(this);
		}

		protected override void OnStart()
		{
			base.OnStart();
			IsActivityActive = true;
		}

		/// <summary>
		/// Checks whether any network is connected, not only Wi-Fi.
		/// </summary>
		private void checkWifiConnections()
		{
			ConnectivityManager connectionManager = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
			NetworkInfo activeConnection = connectionManager.ActiveNetworkInfo;
			if (activeConnection != null && activeConnection.IsConnected)
			{
				tbtnWifi.SetBackgroundResource(Resource.Drawable.btn_wifi_con);
			}
			else
			{
				tbtnWifi.SetBackgroundResource(Resource.Drawable.btn_wifi_noc);
			}
		}

		/// <summary>
		/// Each fix sets the GPS button image by provider, becomes a Positie and is stored in
		/// lastKnownShipPos. Heading is 0 only in monitor north-up, keeping the camera north;
		/// otherwise it follows the course. The map is updated only while active, and in monitor
		/// mode the camera follows the ship.
		/// </summary>
		public void OnLocationChanged(Android.Locations.Location location) //must be public to work!!!!
		{
			switch (location.Provider)
			{
				case "gps":
					tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_fix);
					break;
				case "network":
					tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_inaccurate);
					break;
				default:
					tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_noc);
					break;
			}

			Mobile.Common.Positie pos = new Mobile.Common.Positie();
			pos.Lat = location.Latitude;
			pos.Lon = location.Longitude;
			// Location.Bearing is clockwise from north, as are the course shown, the marker
			// rotation and the camera bearing.
			pos.Cog = location.Bearing;

			if (modeChart == chartMode.mMonitor && modeCourse == courseMode.mNorth)
			{
				pos.Heading = 0;
			}
			else
			{
				pos.Heading = location.Bearing;
			}

			//ms * 3600 / 1000 met *3,6 
			pos.Sog = location.Speed * 3.6;

			// Stored even while inactive, so the last fix is available when the activity returns.
			lastKnownShipPos = pos;

			if (IsActivityActive)
			{
				if (modeChart == chartMode.mMonitor)
				{
					if (firstReceivedLocation)
					{
						zoomLevel = 14;
						firstReceivedLocation = false;
					}
					SetNewChartLocation(pos);
				}
				SetNewShipLocation(pos);
			}
		}

		public void OnProviderEnabled(string provider)
		{

			if (provider == "gps")
			{
				tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_enabled);
			}
			else if (provider == "network")
			{
				tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_nofix);
			}
			// Requests updates again with medium power, so the provider in use follows what is
			// enabled now.
			SetNewLocationCriteria(Accuracy.Fine, Power.Medium);

			checkWifiConnections();
		}

		public void OnProviderDisabled(string provider)
		{
			if (provider == "gps")
			{
				tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_nofix);
			}
			else if (provider == "network")
			{
				tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_enabled);
			}
			SetNewLocationCriteria(Accuracy.Fine, Power.Medium);

			checkWifiConnections();
		}

		public void OnStatusChanged(string provider, Availability status, Bundle extras)
		{

			if (provider == "gps")
			{
				if (status == Availability.Available)
				{
					tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_fix);
				}
				else
				{
					tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_enabled);
				}
			}
			else if (provider == "network")
			{
				if (status == Availability.Available)
				{
					tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_inaccurate);
				}
				else
				{
					tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_nofix);
				}
			}

			checkWifiConnections();
		}

		/// <summary>
		/// GetBestProvider only decides whether any enabled provider fits; when GPS is enabled it
		/// is used regardless, otherwise network is used only if it was the chosen provider.
		/// Updates come every 1000 ms with no minimum distance, to this activity's
		/// OnLocationChanged.
		/// </summary>
		public void SetNewLocationCriteria(Accuracy accuracy, Power power)
		{
			locationCriteria = new Criteria();
			locationCriteria.Accuracy = accuracy;
			locationCriteria.PowerRequirement = power;

			locationProvider = LocMgr.GetBestProvider(locationCriteria, true);

			if (locationProvider != null)
			{
				if (LocMgr.IsProviderEnabled(LocationManager.GpsProvider))
				{
				LocMgr.RequestLocationUpdates(LocationManager.GpsProvider, 1000, 0, this);

					if (LocMgr.IsProviderEnabled(LocationManager.GpsProvider))
					{
						tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_enabled);
					}
					else
					{
						tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_nofix);
					}
				}
				else if (locationProvider == "network")
				{
					LocMgr.RequestLocationUpdates(LocationManager.NetworkProvider, 1000, 0, this);

					if (LocMgr.IsProviderEnabled(LocationManager.NetworkProvider))
					{
						tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_inaccurate);
					}
					else
					{
						tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_nofix);
					}
				}
				else
				{
					tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_nofix);
				}
			}
			else
			{
				tbtnGps.SetBackgroundResource(Resource.Drawable.btn_gps_nofix);
				Android.Util.Log.Info("Test", locationProvider + " is not available. Does the device have location services enabled?");

			}
		}

		public void ShowHelpDialog()
		{
			HelpDialogFragment myDialog = new HelpDialogFragment();

			myDialog.Show(this.SupportFragmentManager, "dialog");

		}

		public void ShowGoToChartDialog(string tab)
		{
			PickPlaceDialogFragment dialog = new PickPlaceDialogFragment(tab);

			dialog.okPressed += new OkPressedPickChartHandler(dialogPickChart_okPressed);

			dialog.Show(this.SupportFragmentManager, "dialog");
		}

		/// <summary>
		/// Switches to chart mode first, or the next fix in monitor mode would pull the camera back
		/// to the ship. Zoom is raised to at least 8 so the anchor ports, hidden below 8, show at
		/// the new place. Without a Position in args, newPos keeps Positie's initial Lat and Lon.
		/// </summary>
		private void dialogPickChart_okPressed(object sender, DialogPickChartArgs args)
		{
			modeChart = chartMode.mChart;
			SetModeButtonState("chart");

			Mobile.Common.Positie newPos = new Mobile.Common.Positie();

			if (args.Position != null)
			{
				newPos.Lat = args.Position.Latitude;
				newPos.Lon = args.Position.Longitude;
			}
			if (zoomLevel < 8)
			{
				zoomLevel = 8;
			}

			SetNewChartLocation(newPos);
		}

		/// <summary>
		/// Any string other than "chart" or "ship" changes nothing. Chart mode frees scroll and
		/// rotate gestures and recentres on the current centre; ship mode locks them, resets zoom
		/// to 14 and moves both chart and marker to the last fix.
		/// </summary>
		private void SetModeButtonState(string mode)
		{
			if (mode == "chart")
			{
				MonitorButton.Checked = false;
				CenterButton.Checked = true;

				RotateLeftState.Visibility = ViewStates.Visible;
				RotateRightState.Visibility = ViewStates.Visible;

				modeChart = chartMode.mChart;
				_map.UiSettings.RotateGesturesEnabled = true;
				_map.UiSettings.ScrollGesturesEnabled = true;
				compassBackground.SetImageResource(Resource.Drawable.img_compass_background_north_white);// .. back to North!

				if (currentChartPosition != null)
				{
					SetNewChartLocation(currentChartPosition);
				}

			}
			else if (mode == "ship")
			{
				MonitorButton.Checked = true;
				CenterButton.Checked = false;

				RotateLeftState.Visibility = ViewStates.Invisible;
				RotateRightState.Visibility = ViewStates.Invisible;

				modeChart = chartMode.mMonitor;
				_map.UiSettings.RotateGesturesEnabled = false;
				_map.UiSettings.ScrollGesturesEnabled = false;

				zoomLevel = 14;

				if (modeCourse == courseMode.mUp)
				{
					compassBackground.SetImageResource(Resource.Drawable.img_compass_background_north_white);
				}
				else
				{
					compassBackground.SetImageResource(Resource.Drawable.img_background_compass_large);
				}

				//chart and ship at once
				if (lastKnownShipPos != null)
				{
					SetNewChartLocation(lastKnownShipPos);
					SetNewShipLocation(lastKnownShipPos);
				}
			}
		}

		/// <summary>
		/// The chart text shows the map centre, while SetShipText shows the course and speed of the
		/// fix.
		/// </summary>
		public void SetChartPosText(Mobile.Common.Positie pos)
		{
			txtLat.Text = Converters.ToLatitudeString(pos.Lat);
			txtLon.Text = Converters.ToLongitudeString(pos.Lon);
		}

		public void SetShipText(Mobile.Common.Positie pos)
		{
			txtCog.Text = Converters.ToCogString(pos.Cog);
			txtSog.Text = Converters.ToSogString(pos.Sog);
		}

		/// <summary>
		/// Moves the camera on the UI thread. Both-NaN or both-zero coordinates become a fixed
		/// default point at zoom 6, written back into pos, and pos is then kept as
		/// currentChartPosition. Monitor north-up uses bearing 0 and no tilt, monitor course-up
		/// uses Heading and a tilt from the current camera zoom, and chart mode uses Heading with
		/// no tilt.
		/// </summary>
		private void SetNewChartLocation(Mobile.Common.Positie pos)
		{
			RunOnUiThread(() =>
			{
				//if the pos is 0,0 use a default location..
				LatLng latLng;

				if (((Double.IsNaN(pos.Lat)) && (Double.IsNaN(pos.Lon)))
					|| (pos.Lat == 0 && pos.Lon == 0))
				{
					latLng = new LatLng(51.128991, 5.925363);
					zoomLevel = 6;
					pos.Lat = latLng.Latitude;
					pos.Lon = latLng.Longitude;
				}

				//remember the current chart position 
				//used in chart mode!
				currentChartPosition = pos;

				latLng = new LatLng(pos.Lat, pos.Lon);

				CameraPosition.Builder cpb = new CameraPosition.Builder();
				cpb.Target(latLng);
				cpb.Zoom(zoomLevel);

				// Updated before the move, so the buttons reflect the target zoom.
				checkZoomButtons();

				if (modeChart == chartMode.mMonitor)
				{
					if (modeCourse == courseMode.mNorth)
					{
						cpb.Bearing(0);
						cpb.Tilt(0);
						doCompassRotation(0);
					}
					else if (modeCourse == courseMode.mUp)
					{
						cpb.Bearing((float)pos.Heading);
						cpb.Tilt(getMaximumTilt(_map.CameraPosition.Zoom));
						// The compass turns against the heading: heading 60 gives 300.
						doCompassRotation(360 - (float)pos.Heading);
					}
				}
				else
				{
					doCompassRotation((float)pos.Heading);
					cpb.Bearing((float)pos.Heading);
					cpb.Tilt(0);
				}

				CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cpb.Build());
				_map.AnimateCamera(cameraUpdate);
				SetChartPosText(pos);
			});
		}

		/// <summary>
		/// Greys out and disables each zoom button at its limit: out at 0 or below, in at 21 or
		/// above.
		/// </summary>
		public void checkZoomButtons()
		{
			if (zoomLevel <= 0)
			{
				zoomOut.Alpha = 0.25f;
				zoomOut.Enabled = false;
			}
			else
			{
				zoomOut.Alpha = 1f;
				zoomOut.Enabled = true;
			}

			if (zoomLevel >= 21)
			{
				zoomIn.Alpha = 0.25f;
				zoomIn.Enabled = false;
			}
			else
			{
				zoomIn.Alpha = 1f;
				zoomIn.Enabled = true;
			}
		}

		/// <summary>
		/// Tilt grows with zoom: 30 up to zoom 10, linear to 45 at 14, linear to 67.5 at 15.5, then
		/// 67.5. Zoom 12 gives 37.5; zoom 14.75 gives 56.25.
		/// </summary>
		public static float getMaximumTilt(float zoom)
		{
			float maximumTilt = 30f;
			if (zoom > 15.5f)
			{ // Google maps has a tilt limit for higher zooms
				maximumTilt = 67.5f;
			}
			else if (zoom >= 14)
			{ // linear interpolation in range 14 - 15.5
				maximumTilt = (zoom - 14) / (15.5f - 14) * (67.5f - 45) + 45;
			}
			else if (zoom >= 10)
			{ // linear interpolation in range 10 - 14
				maximumTilt = (zoom - 10f) / (14f - 10f) * (45 - 30) + 30;
			}
			return maximumTilt;
		}

		/// <summary>
		/// Redraws the ship marker on the UI thread by removing the old one and adding a new one
		/// from the shared options. Monitor north-up rotates it by the course; monitor course-up
		/// uses 0, since the camera bearing is set from Heading; chart mode uses 360 minus camera
		/// bearing plus course, e.g. bearing 30 and course 90 give 420.
		/// </summary>
		private void SetNewShipLocation(Mobile.Common.Positie pos)
		{
			if (pos == null)
			{
				return;
			}

			RunOnUiThread(() =>
			{

				if (shipMarker != null)
				{
					shipMarker.Remove();
				}

				LatLng latLng = new LatLng(pos.Lat, pos.Lon);
				ship.SetPosition(latLng);

				if (modeChart == chartMode.mMonitor)
				{
					if (modeCourse == courseMode.mNorth)
					{
						ship.InvokeRotation((float)pos.Cog);
					}
					else if (modeCourse == courseMode.mUp)
					{
						ship.InvokeRotation(0);
					}
				}
				else
				{
					ship.InvokeRotation(360 - _map.CameraPosition.Bearing + (float)pos.Cog);
				}

				shipMarker = _map.AddMarker(ship);
				SetShipText(pos);
			});
		}

		/// <summary>
		/// The commit is asynchronous, so the fragment's map is read later in OnResume.
		/// </summary>
		private void InitMapFragment()
		{
			_mapFragment = new SupportMapFragment();

			FragmentTransaction fragTx = this.SupportFragmentManager.BeginTransaction();
			fragTx.Add(Resource.Id.mapFragment, _mapFragment);

			fragTx.Commit();
		}

		/// <summary>
		/// Works once: while _map is null it asks the fragment, and if the map is not ready yet the
		/// next OnResume tries again. On success it moves to a fixed start point at zoom 10, hides
		/// the built-in zoom controls and compass, hooks camera and marker events, sets gestures
		/// for the mode, prepares the ship options and draws the ports.
		/// </summary>
		private void SetupMapIfNeeded()
		{
			if (_map == null)
			{
				_map = _mapFragment.Map;

				if (_map != null)
				{
					CameraUpdate cameraHolland = CameraUpdateFactory.NewLatLngZoom(new LatLng(51.128991, 5.925363), 10);
					_map.MoveCamera(cameraHolland);


					_map.MapType = GoogleMap.MapTypeNormal;
					_map.UiSettings.ZoomControlsEnabled = false;
					_map.UiSettings.CompassEnabled = false;

					_map.CameraChange += _map_CameraChange;
					_map.SetOnMarkerClickListener(this);

					if (modeChart == chartMode.mMonitor)
					{
						_map.UiSettings.RotateGesturesEnabled = false;
						_map.UiSettings.ScrollGesturesEnabled = false;
					}
					else
					{
						_map.UiSettings.RotateGesturesEnabled = true;
						_map.UiSettings.ScrollGesturesEnabled = true;
					}

					//set the ship's position.
					ship.SetTitle("My Ship");
					ship.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.img_icon_ship_250x250));
					ship.Anchor(0.5f, 0.5f);
					ship.Visible(true);

					DrawAnchorPorts();
				}
			}
		}

		/// <summary>
		/// Returns true only when Google Play Services reports Success.
		/// </summary>
		private bool TestIfGooglePlayServicesIsInstalled()
		{
			int queryResult = GooglePlayServicesUtil.IsGooglePlayServicesAvailable(this);
			if (queryResult == ConnectionResult.Success)
			{
				Log.Info("MobileNav", "Google Play Services is installed on this device.");
				return true;
			}

			GooglePlayServicesUtil.IsUserRecoverableError(queryResult);

			return false;
		}

		/// <summary>
		/// Adds one marker per port with the port name as title; OnMarkerClick finds the port again
		/// by that title.
		/// </summary>
		public void DrawAnchorPorts()
		{
			AnchorPortManager apManager = new AnchorPortManager();
			anchorPortsList = apManager.GetAllAnchorPorts();

			anchorPortsMarkerList = new List<Marker>();
		   
			Android.Gms.Maps.Model.BitmapDescriptor icon = BitmapDescriptorFactory.FromResource(Resource.Drawable.img_ankeractive);

			foreach (AnchorPorts portInfo in anchorPortsList)
			{

				Android.Gms.Maps.Model.MarkerOptions markerOptions = new Android.Gms.Maps.Model.MarkerOptions();
				markerOptions.InvokeIcon(icon);
				markerOptions.SetPosition(new LatLng(portInfo.lat, portInfo.lon));
				markerOptions.Anchor(0.5f, 0.5f);

				Marker pm = _map.AddMarker(markerOptions);
				pm.Title = portInfo.name;
				anchorPortsMarkerList.Add(pm);
			}
		}

		/// <summary>
		/// Does nothing before DrawAnchorPorts has run.
		/// </summary>
		public void AnchorPortsVisibility(bool visible)
		{
			if (anchorPortsMarkerList != null)
			{
				foreach (Marker marker in anchorPortsMarkerList)
				{
					marker.Visible = visible;
				}
			}
		}

		/// <summary>
		/// The ship marker's title "My Ship" finds no port unless one has that name, so no dialog
		/// opens for it. Returning true consumes the click, so the map skips its default info
		/// window and camera move.
		/// </summary>
		public bool OnMarkerClick(Marker marker)
		{
			AnchorPorts ap = FindAnchorPort(marker.Title);

			if (ap != null)
			{
				AnchorPortInfoDialog dialog = new AnchorPortInfoDialog(ap.name, ap.lat, ap.lon, ap.color, ap.place, ap.waterway, ap.contact, ap.address, ap.website, ap.email);
				dialog.Show(this.SupportFragmentManager, "dialog");
			}
			return true;
		}

		public AnchorPorts FindAnchorPort(string name)
		{
			AnchorPorts portInfo = new AnchorPorts();

			if (anchorPortsList != null)
			{
				// List.Find returns the first match or null, so ports sharing a name all resolve
				// to the first one.
				portInfo = anchorPortsList.Find(s => s.name == name);
			}
			return portInfo;
		}

	}
}
