/*
 * Settings dialog shown over the chart activity. It loads display options from the "MyAppSettings"
 * shared preferences into checkboxes and seek bars, previews screen brightness live on the host
 * window, and on save applies the choices to layouts in the host activity, writes them back and
 * raises OkPressed. Brightness can end three ways: save keeps the new value, while cancel and
 * disposal go back to oldBrightness, which is read from the window when the view is created.
 * mapShown decides which controls apply: "local" loads the buoy, text and text size settings,
 * "google" disables them, and the value survives recreation through the saved instance state.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using Android.Content.PM;
using Android.Content;
using Android.App;

using Android.Runtime;

using Android.Graphics.Drawables;

using Android.Bluetooth;
using System.Text;
using Android.Support.V4.App;
using Teldanor.Mobile;

namespace Teldanor.MobileNav
{
	class CustomSettingsDialogFragment : Android.Support.V4.App.DialogFragment
		{
			Button btnSaveSettings;
			Button btnCancelSettings;
			SeekBar seekbarBrightness;
			ToggleButton tbtnBrightness;
			CheckBox chbxCompass;
			CheckBox chbxShipInfo;
			CheckBox chbxBuoys;
			CheckBox chbxTexts;
			CheckBox chbxPositionInfo;
			SeekBar TextSize;
			CheckBox chbxStandby;
			/// <summary>
			/// Chooses which chart-specific controls are loaded or disabled; it stays "local" when
			/// the fragment is built through the parameterless constructor and has no saved state.
			/// </summary>
			private string mapShown = "local";
			/// <summary>
			/// Window brightness to go back to on cancel or disposal; a value of -1 is turned into
			/// 0.7 by setBrightness.
			/// </summary>
			private float oldBrightness;

			public CustomSettingsDialogFragment()
			{
				// Empty constructor required for DialogFragment
			}

			public CustomSettingsDialogFragment(string mapShown)
			{
				this.mapShown = mapShown;
			}

			/// <summary>
			/// Raised only from saveSettings, after the preferences are committed; its arguments
			/// carry only the buoy checkbox state.
			/// </summary>
			public event DialogAppSettingsHandler OkPressed;

			#region Overrides

			/// <summary>
			/// Called to create the view
			/// </summary>
			/// <param name="inflater"></param>
			/// <param name="container"></param>
			/// <param name="savedInstanceState"></param>
			/// <returns></returns>
			public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
			{
				// Removes the dialog title; window features have to be requested before the
				// dialog's content is set.
				Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

				View view = inflater.Inflate(Resource.Layout.Settings, container, true);

				//try to restore mapShown variable
				if (savedInstanceState != null)
				{
					mapShown = savedInstanceState.GetString("mapShown");
				}

				ToggleButton tbtnBrightnessNight = view.FindViewById<ToggleButton>(Resource.Id.tbtnBrightnessNight);
				ToggleButton tbtnBrightnessDay = view.FindViewById<ToggleButton>(Resource.Id.tbtnBrightnessDay);
				btnSaveSettings = view.FindViewById<Button>(Resource.Id.btnSaveSettings);
				btnCancelSettings = view.FindViewById<Button>(Resource.Id.btnCancelSettings);
				seekbarBrightness = view.FindViewById<SeekBar>(Resource.Id.SeekBarBrightness);
				// This toggle belongs to the host activity, not to the dialog, so it is looked up
				// through Activity; setBrightness changes its background to show the current
				// level.
				tbtnBrightness = Activity.FindViewById<ToggleButton>(Resource.Id.tbtnBrightness);
				chbxCompass = view.FindViewById<CheckBox>(Resource.Id.chbxCompass);
				chbxShipInfo = view.FindViewById<CheckBox>(Resource.Id.chbxShipInfo);
				chbxBuoys = view.FindViewById<CheckBox>(Resource.Id.chbxBuoys);
				chbxTexts = view.FindViewById<CheckBox>(Resource.Id.chbxText);
				TextSize = view.FindViewById<SeekBar>(Resource.Id.SeekBarTextSize);
				chbxStandby = view.FindViewById<CheckBox>(Resource.Id.chbxStandby);
				chbxPositionInfo = view.FindViewById<CheckBox>(Resource.Id.chbxPositionInfo);

				// Handlers are attached before the stored values are applied below, so setting
				// seekbarBrightness.Progress there fires brightnessChanged when the value changes
				// and already previews the stored brightness.
				seekbarBrightness.ProgressChanged += brightnessChanged;
				tbtnBrightnessDay.Click += brightnessDay;
				tbtnBrightnessNight.Click += brightnessNight;
				btnSaveSettings.Click += saveSettings;
				btnCancelSettings.Click += cancelSettings;

				WindowManagerLayoutParams layoutpars = new WindowManagerLayoutParams();
				layoutpars.CopyFrom(Activity.Window.Attributes);
				// Captured before any preview so cancel can undo it; a window that does not
				// override the system brightness reports -1 here.
				oldBrightness = layoutpars.ScreenBrightness;

				ISharedPreferences prefs = Application.Context.GetSharedPreferences("MyAppSettings", FileCreationMode.Private);
				// Each flag is stored as the string "true" or "false"; a missing key reads as null
				// and counts as checked.
				var retrieveShowShipInfo = prefs.GetString("showShipInfoStr", null);
				var retrieveShowCompass = prefs.GetString("showCompassStr", null);
				var retrieveShowBuoys = prefs.GetString("showBuoyStr", null);
				var retrieveShowTexts = prefs.GetString("ShowTextStr", null);
				var retrieveShowPositionInfo = prefs.GetString("showPositionInfoStr", null);
				var retrieveStandby = prefs.GetString("showStandby", null);
				var retrieveTextSize = prefs.GetString("TextSizeStr", "");
				var retrieveBrightness = prefs.GetString("BrightnessStr", null);

				if (mapShown == "local") //check if settings are relevant to the local chart
				{
					//check buoy checkbox
					if (retrieveShowBuoys == "true" || retrieveShowBuoys == null)
					{
						chbxBuoys.Checked = true;
					}
					else
					{
						chbxBuoys.Checked = false;
					}

					//check texts checkbox
					if (retrieveShowTexts == "true" || retrieveShowBuoys == null)
					{
						chbxTexts.Checked = true;
					}
					else
					{
						chbxTexts.Checked = false;
					}


					//set text size seek bar value
					if (retrieveTextSize == "")
					{
						TextSize.Progress = 0;
					}
					else
					{
						// saveSettings stores the seek bar's progress as a plain integer string,
						// so it parses straight back; a missing key gives "" and progress 0.
						TextSize.Progress = Convert.ToInt16(retrieveTextSize);
					}
				}

				if (retrieveShowCompass == "true" || retrieveShowCompass == null)
				{
					chbxCompass.Checked = true;
				}
				else
				{
					chbxCompass.Checked = false;
				}

				if (retrieveShowShipInfo == "true" || retrieveShowShipInfo == null)
				{
					chbxShipInfo.Checked = true;
				}
				else
				{
					chbxShipInfo.Checked = false;
				}

				if (retrieveStandby == "true" || retrieveStandby == null)
				{
					chbxStandby.Checked = true;
				}
				else
				{
					chbxStandby.Checked = false;
				}

				if (retrieveShowPositionInfo == "true" || retrieveShowPositionInfo == null)
				{
					chbxPositionInfo.Checked = true;
				}
				else
				{
					chbxPositionInfo.Checked = false;
				}


				// With no stored brightness the dialog shows and applies the current window value.
				// Otherwise the stored fraction is turned back into a seek bar step: "0.5" times
				// 10 minus 1 gives progress 4. Saving and parsing both use the current culture's
				// number format.
				if (retrieveBrightness == null)
				{
					setBrightness(oldBrightness);
				}
				else
				{
					seekbarBrightness.Progress = Convert.ToInt16( Convert.ToDouble(retrieveBrightness) * 10 - 1);
				}

				// For the Google map the local-only options keep their defaults and are greyed
				// out, yet saveSettings still writes their values.
				if (mapShown == "google")
				{
					chbxBuoys.Enabled = false;
					chbxTexts.Enabled = false;
					TextSize.Enabled = false;
				}

				return view;
			}

			public override void OnSaveInstanceState(Bundle outState)
			{
				base.OnSaveInstanceState(outState);
				outState.PutString("mapShown", mapShown);
			}



			#endregion

			#region EventHandling

			/// <summary>
			/// Applies each checkbox to the host activity at once, persists all eight settings,
			/// then notifies the listener and closes. The host layouts and the compass control are
			/// looked up in the activity on every save.
			/// </summary>
			private void saveSettings(object sender, EventArgs e)
			{
				//boolstr save show ship info
				string saveShowShipInfo = "true";
				//boolstr save show compass
				string saveShowCompass = "true";
				//boolstr save show buoys
				string saveShowBuoys = "true";
				//boolstr save show texts
				string saveShowTexts = "true";
				string saveStandBy = "true";
				string saveshowPositionInfo = "true";
				//get text size
				string saveTextSize = TextSize.Progress.ToString();

				//get brightness
				string saveBrightness = ((seekbarBrightness.Progress + 1) / 10f).ToString();

				LinearLayout llMenu = Activity.FindViewById<LinearLayout>(Resource.Id.llMenu);
				LinearLayout llShipInfo = Activity.FindViewById<LinearLayout>(Resource.Id.llShipInfo);
				LinearLayout llPositionInfo = Activity.FindViewById<LinearLayout>(Resource.Id.llPositionInfo);



				//set show position info
				if (chbxPositionInfo.Checked)
				{
					llPositionInfo.Visibility = ViewStates.Visible;
					saveshowPositionInfo = "true";
				}
				else
				{
					llPositionInfo.Visibility = ViewStates.Gone;
					saveshowPositionInfo = "false";
				}

				//set show ship info
				if (chbxShipInfo.Checked)
				{
					llShipInfo.Visibility = ViewStates.Visible;
					saveShowShipInfo = "true";
				}
				else
				{
					llShipInfo.Visibility = ViewStates.Gone;
					saveShowShipInfo = "false";
				}

				//display ll max or min 
				if (chbxPositionInfo.Checked || chbxShipInfo.Checked)
				{
					// The menu container stays visible while at least one of its two panels is
					// shown, and is hidden when both are off.
					llMenu.Visibility = ViewStates.Visible;

				}
				else
				{
					llMenu.Visibility = ViewStates.Gone;

				}

				var llCompassControl = Activity.FindViewById<RelativeLayout>(Resource.Id.llAngleAndCompassControl);
				//set compass visibility
				if (chbxCompass.Checked)
				{
					llCompassControl.Visibility = ViewStates.Visible;
					saveShowCompass = "true";
				}
				else
				{
					llCompassControl.Visibility = ViewStates.Gone;
					saveShowCompass = "false";
				}
				//save show buoy states
				if (chbxBuoys.Checked)
				{
					saveShowBuoys = "true";
				}
				else
				{
					saveShowBuoys = "false";
				}
				//save show texts states
				if (chbxTexts.Checked)
				{
					saveShowTexts = "true";
				}
				else
				{
					saveShowTexts = "false";
				}

				if (chbxStandby.Checked)
				{
					// Keep-screen-on is applied to the host window here, not left to the OkPressed
					// listener.
					Activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
					saveStandBy = "true";
				}
				else
				{
					Activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
					saveStandBy = "false";
				}
				//save perrefences
				//get prefs
				ISharedPreferences prefs = Application.Context.GetSharedPreferences("MyAppSettings", FileCreationMode.Private);
				//get editor
				ISharedPreferencesEditor editor = prefs.Edit();
				//save values
				editor.PutString("showShipInfoStr", saveShowShipInfo);
				editor.PutString("showCompassStr", saveShowCompass);
				editor.PutString("showBuoyStr", saveShowBuoys);
				editor.PutString("ShowTextStr", saveShowTexts);
				editor.PutString("showStandby", saveStandBy);
				editor.PutString("showPositionInfoStr", saveshowPositionInfo);
				editor.PutString("TextSizeStr", saveTextSize);
				// Brightness is written as the fraction the seek bar maps to: progress 4 saves (4
				// + 1) / 10 = 0.5.
				editor.PutString("BrightnessStr", saveBrightness);
				//commit
				editor.Commit();

				//raise ok event
				if (OkPressed != null)
				{
					OkPressed(this, new DialogAppSettingsArgs() { ShowBuoys = chbxBuoys.Checked });
				}

				//the saved brightness stays when the dialog is disposed
				oldBrightness = (seekbarBrightness.Progress + 1) / 10f;

				//close dialog
				Dismiss();
			}

			/// <summary>
			/// Undoes any brightness preview by going back to the value read when the view was
			/// created or last saved; the other settings were never applied, so nothing else needs
			/// restoring.
			/// </summary>
			private void cancelSettings(object sender, EventArgs e)
			{
				//set brightness to old value
				setBrightness(oldBrightness);

				//close dialog
				Dismiss();
			}

			/// <summary>
			/// Applies a brightness fraction to the host window, moves the seek bar to match and
			/// sets the activity toggle's icon. The step is value times 10 minus 1, so 1.0 gives
			/// step 9; steps below 4 show the night icon, 4 to 6 the mid icon and above 6 the day
			/// icon.
			/// </summary>
			private void setBrightness(float value)
			{
				// -1 means the window does not override the system brightness; it is replaced by
				// 0.7 so the seek bar gets a real step.
				if (value == -1)
				{
					value = 0.7f;
				}

				//set brightness of the window
				WindowManagerLayoutParams layoutpars = new WindowManagerLayoutParams();
				layoutpars.CopyFrom(Activity.Window.Attributes);
				layoutpars.ScreenBrightness = value;
				Activity.Window.Attributes = layoutpars;

				//set seekbar position
				int seekbarprogress = (int)(value * 10) - 1;
				// If this changes the progress, brightnessChanged calls back into this method with
				// the fraction for that step.
				seekbarBrightness.Progress = seekbarprogress;

				//check brightness level
				if (seekbarprogress < 4)
				{
					tbtnBrightness.SetBackgroundResource(Resource.Drawable.Brightness_Night_On);
				}
				else if (seekbarprogress > 3 && seekbarprogress < 7)
				{
					tbtnBrightness.SetBackgroundResource(Resource.Drawable.Brightness_Mid);
				}
				else if (seekbarprogress > 6)
				{
					tbtnBrightness.SetBackgroundResource(Resource.Drawable.Brightness_Day_On);
				}
			}

			private void brightnessNight(object sender, EventArgs e)
			{
				// Night preset: 0.1 maps to step 0 and the night icon.
				setBrightness(0.1f);
			}

			private void brightnessDay(object sender, EventArgs e)
			{
				// Day preset: full brightness, step 9 and the day icon.
				setBrightness(1.0f);
			}

			private void brightnessChanged(object sender, SeekBar.ProgressChangedEventArgs e)
			{
				// Live preview: each seek bar step sets the window brightness at once, step 0
				// giving 0.1 and step 9 giving 1.0; nothing is stored until saveSettings.
				setBrightness((e.Progress + 1) / 10f);
			}

			#endregion

			public override void OnResume()
			{
				// Sizes the window to its content and clears the default background, so only the
				// layout's own drawing shows.
				Dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
				Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent ));
				SetStyle((int)DialogFragmentStyle.NoFrame, 16973829);
				base.OnResume();
			}

			protected override void Dispose(bool disposing)
			{
				base.Dispose(disposing);
				// Brightness goes back to the last saved or opening value, while the dialog still
				// has its activity.
				if (Activity != null)
				{
					setBrightness(oldBrightness);
				}
			}

	}
}
