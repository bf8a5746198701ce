/*
 * Shows and edits a vessel's AIS voyage settings in a dialog with three tabs: general, voyage and
 * ship settings. OnCreateView binds the widgets and opens a local SQLite database of lookup
 * tables. It fills the spinners from those tables, then calls initializeSettings, which fills each
 * field from the aisVoyage property where that is set and otherwise from the "AisVoyageSettings"
 * shared preferences. On OK, validation flags empty fields; if there are none, saveSettings builds
 * savedAisVoyage through settingsToObject and writes the preferences, then
 * OkAisVoyageSettingsPressed is raised and the dialog closes. The reload icon builds the same
 * object from the form but raises LoadAisVoyageSettingsPressed instead. Screen rotation is locked
 * from OnCreateView until OnStop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Teldanor.AIS.Types;
using Teldanor.Mobile;
using Teldanor.MobileNav.AIS;
using SQLite;

namespace Teldanor.MobileNav
{
	/// <summary>
	/// A support-library dialog fragment. The caller may set aisVoyage before showing it and
	/// subscribes to the two events to receive the edited settings.
	/// </summary>
	class CustomAisVoyageSettingsDialog : Android.Support.V4.App.DialogFragment
	{
		/// <summary>
		/// Rebuilt from scratch by every settingsToObject call and handed to both events. It stays
		/// null until the first such call.
		/// </summary>
		private AisVoyage savedAisVoyage;
		private Button btnOkAisVoyageSettings;
		private Button btnCancelAisVoyageSettings;
		private Button btnGeneralTab;
		private Button btnVoyageTab;
		private Button btnShipSettingsTab;
		private LinearLayout llGenTab;
		private LinearLayout llVoyage;
		private LinearLayout llShipSettings;
		private EditText txtMMSI;
		private EditText txtENI;
		private EditText txtCallSign;
		private EditText txtShipName;
		private Spinner spRepRate;
		private EditText txtDraught;
		private EditText txtAirdraught;
		private Spinner spNavStat;
		private EditText txtAssistingTugs;
		private TextView txtStatusBlueSign;
		private Spinner spShipTypeImo;
		private Spinner spShipTypeEri;
		private Spinner spHazardousCargo;
		private Spinner spLoaded;
		private EditText txtCrew;
		private EditText txtSupportingPersonnel;
		private EditText txtPassengers;
		private EditText txtPersonsOnBoard;
		private EditText txtDestination;
		private EditText txtEta;
		private EditText txtLength;
		private EditText txtBeam;
		private Spinner spTransponder;
		private ImageView imgReload;
		private ProgressBar pgbLoadingData;
		private LinearLayout aisVoyageSettingsEmptyFields;
		/// <summary>
		/// Holds the tab name last passed to switchTabs.
		/// </summary>
		private string activeTab = "general";
		/// <summary>
		/// Static, so one connection is shared by every instance of the dialog; OnCreateView closes
		/// it and replaces it each time a view is built.
		/// </summary>
		internal static SQLiteConnection aisTypesDB;
		private Java.IO.File dir;
		private Java.IO.File dirDB;
		/// <summary>
		/// Rows in query order. The names lists below follow the same order, so a spinner position
		/// indexes both a row here and its string there.
		/// </summary>
		private IList<ShipTypeImo> shipTypeImoList;
		private IList<ShipTypeEri> shipTypeEriList;
		private IList<ReportingRate> reportingRateList;
		private IList<AIS.NavigationalStatus> navigationalStatusList;
		private IList<AIS.HazardousCargo> hazardousCargoList;
		private IList<Loaded> loadedList;
		private IList<Transponder> transponderList;

		/// <summary>
		/// Display strings projected from the row lists in the same order. They serve as spinner
		/// adapter data and let a selection be found or matched back by its text.
		/// </summary>
		private List<string> shipTypeImoListDescriptions;
		private List<string> shipTypeEriListDescriptions;
		private List<string> reportingRateNames;
		private List<string> navigationalStatusNames;
		private List<string> hazardousCargoNames;
		private List<string> loadedNames;
		private List<string> transponderNames;

		/// <summary>
		/// Values that are set (non-zero numbers, non-null strings) take precedence over stored
		/// preferences in initializeSettings. Its StatusBlueSign is copied unchanged into every
		/// saved object, because the dialog offers no way to edit it.
		/// </summary>
		public AisVoyage aisVoyage { get; set; }
		public event DialogAisVoyagesSettingsHandler OkAisVoyageSettingsPressed;
		public event DialogLoadAisVoyagesSettingsHandler LoadAisVoyageSettingsPressed;

		/// <summary>
		/// Binds the widgets, wires the handlers, loads the lookup tables into the spinners and
		/// only then fills the fields. That order matters because SetSelection positions refer to
		/// adapter items that must already be in place.
		/// </summary>
		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			// Set this to Dialog.NoTitle
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
			Android.Views.View view = inflater.Inflate(Resource.Layout.CustomAisVoyageSettingsDialog, container, true);
			// General tab initializations
			aisVoyageSettingsEmptyFields = view.FindViewById<LinearLayout>(Resource.Id.aisVoyageSettingsEmptyFields1);
			btnOkAisVoyageSettings = view.FindViewById<Button>(Resource.Id.btnOkAisVoyageSettings);
			btnCancelAisVoyageSettings = view.FindViewById<Button>(Resource.Id.btnCancelAisVoyageSettings);
			btnGeneralTab = view.FindViewById<Button>(Resource.Id.btnGeneralTab);
			btnVoyageTab = view.FindViewById<Button>(Resource.Id.btnVoyageTab);
			btnShipSettingsTab = view.FindViewById<Button>(Resource.Id.btnShipSettingsTab);
			llGenTab = view.FindViewById<LinearLayout>(Resource.Id.llGenTab);
			llVoyage = view.FindViewById<LinearLayout>(Resource.Id.llVoyage);
			llShipSettings = view.FindViewById<LinearLayout>(Resource.Id.llShipSettings);
			txtMMSI = view.FindViewById<EditText>(Resource.Id.txtMMSI);
			txtENI = view.FindViewById<EditText>(Resource.Id.txtENI);
			txtCallSign = view.FindViewById<EditText>(Resource.Id.txtCallSign);
			txtShipName = view.FindViewById<EditText>(Resource.Id.txtShipName);
			spRepRate = view.FindViewById<Spinner>(Resource.Id.spRepRate);
			txtDraught = view.FindViewById<EditText>(Resource.Id.txtDraught);
			txtAirdraught = view.FindViewById<EditText>(Resource.Id.txtAirdraught);
			spNavStat = view.FindViewById<Spinner>(Resource.Id.spNavStat);
			txtAssistingTugs = view.FindViewById<EditText>(Resource.Id.txtAssistingTugs);
			txtStatusBlueSign = view.FindViewById<TextView>(Resource.Id.txtStatusBlueSignText);
			spShipTypeImo = view.FindViewById<Spinner>(Resource.Id.spShipTypeImo);
			spShipTypeEri = view.FindViewById<Spinner>(Resource.Id.spShipTypeEri);
			spHazardousCargo = view.FindViewById<Spinner>(Resource.Id.spHazardousCargo);
			spLoaded = view.FindViewById<Spinner>(Resource.Id.spLoaded);
			txtCrew = view.FindViewById<EditText>(Resource.Id.txtCrew);
			txtSupportingPersonnel = view.FindViewById<EditText>(Resource.Id.txtSupportingPersonnel);
			txtPassengers = view.FindViewById<EditText>(Resource.Id.txtPassengers);
			txtPersonsOnBoard = view.FindViewById<EditText>(Resource.Id.txtPersonsOnBoard);
			txtDestination = view.FindViewById<EditText>(Resource.Id.txtDestination);
			txtEta = view.FindViewById<EditText>(Resource.Id.txtEta);
			txtLength = view.FindViewById<EditText>(Resource.Id.txtLength);
			txtBeam = view.FindViewById<EditText>(Resource.Id.txtBeam);
			spTransponder = view.FindViewById<Spinner>(Resource.Id.spTransponder);
			imgReload = view.FindViewById<ImageView>(Resource.Id.imgReload);
            pgbLoadingData = view.FindViewById<ProgressBar>(Resource.Id.pgbLoadingData);
			imgReload.Click += imgReload_Click;
			// Event listeners
			txtEta.Focusable = false;
			// ETA is chosen only through the picker, since the field is not focusable. The picker
			// starts at today when the field is empty, otherwise at the parsed current text, and
			// its OK handler writes the result back.
			txtEta.Click += (s, e) => {
                DateTime dateTime;
                if (txtEta.Text == "")
                {
                    dateTime = DateTime.Today;
                } else
                {
                    // Parses in the current culture, the same culture DateTime.ToString used when
                    // the text was written, so the value round-trips.
                    dateTime = System.Convert.ToDateTime(txtEta.Text);
                }
				CustomDateTimePickerDialog dialog = new CustomDateTimePickerDialog() 
				{
                    dateTime = dateTime
				};
				dialog.okDateTimePickerPressed += customDateTimePickerDialog_okDateTimePickerPressed;
				dialog.Show(FragmentManager, "DateTimePicker");
			};
			// Each of the three count fields recomputes the persons-on-board total on every
			// change.
			txtCrew.TextChanged += txtCrew_TextChanged;
			txtSupportingPersonnel.TextChanged += txtSupportingPersonnel_TextChanged;
			txtPassengers.TextChanged += txtPassengers_TextChanged;
			btnOkAisVoyageSettings.Click += btnOkAisVoyageSettings_Click;
			btnCancelAisVoyageSettings.Click += btnCancelAisVoyageSettings_Click;
			btnGeneralTab.Click += btnGeneralTab_Click;
			btnVoyageTab.Click += btnVoyageTab_Click;
			btnShipSettingsTab.Click += btnShipSettingsTab_Click;
			// Initialize Ais Types DB in case it's not already and get values from db
			dir = Teldanor.Mobile.MobileNav.Global.TeldanorFolder;
			// The database lives in a "db" subfolder of the app folder. Mkdirs creates missing
			// parents and does nothing when the folders already exist.
			dirDB = new Java.IO.File(dir + "/db");
			dir.Mkdirs();
			dirDB.Mkdirs();
			// A new connection is made on every OnCreateView and placed in the shared static
			// field, after the one before is closed. CreateTable leaves existing tables and rows as
			// they are, so data kept on disk is preserved.
			aisTypesDB?.Close();
			aisTypesDB = new SQLite.SQLiteConnection(System.IO.Path.Combine(dirDB + "/", "aisTypes.db"));
			aisTypesDB.CreateTable<ShipTypeImo>();
			aisTypesDB.CreateTable<ShipTypeEri>();
			aisTypesDB.CreateTable<ReportingRate>();
			aisTypesDB.CreateTable<AIS.NavigationalStatus>();
			aisTypesDB.CreateTable<AIS.HazardousCargo>();
			aisTypesDB.CreateTable<Loaded>();
            aisTypesDB.CreateTable<Transponder>();

			// On a freshly created database these tables are empty, which leaves the spinners with
			// no items.
			shipTypeImoList = aisTypesDB.Query<ShipTypeImo>("SELECT * FROM ShipTypeImo");
			shipTypeEriList = aisTypesDB.Query<ShipTypeEri>("SELECT * FROM ShipTypeEri");
			reportingRateList = aisTypesDB.Query<ReportingRate>("SELECT * FROM ReportingRate");
			navigationalStatusList = aisTypesDB.Query<AIS.NavigationalStatus>("SELECT * FROM NavigationalStatus");
			hazardousCargoList = aisTypesDB.Query<AIS.HazardousCargo>("SELECT * FROM HazardousCargo");
			loadedList = aisTypesDB.Query<Loaded>("SELECT * FROM Loaded");
			transponderList = aisTypesDB.Query<Transponder>("SELECT * FROM Transponder");

			// Transponders are shown by ShortName while the other tables use Description or Name;
			// later lookups compare against these same strings.
			shipTypeImoListDescriptions = shipTypeImoList.Select(stil => stil.Description).ToList();
			shipTypeEriListDescriptions = shipTypeEriList.Select(stel => stel.Description).ToList();
			reportingRateNames = reportingRateList.Select(repRate => repRate.Name).ToList();
			navigationalStatusNames = navigationalStatusList.Select(navStat => navStat.Name).ToList();
			hazardousCargoNames = hazardousCargoList.Select(hazCar => hazCar.Name).ToList();
			loadedNames = loadedList.Select(load => load.Name).ToList();
			transponderNames = transponderList.Select(trans => trans.ShortName).ToList();

			// Each adapter uses the same layout for the closed spinner and for its drop-down rows.
			ArrayAdapter<string> adapterShipTypeImo = new ArrayAdapter<string>(
                Activity,
                Resource.Layout.SpinnerTextView,
				shipTypeImoListDescriptions
			);
			adapterShipTypeImo.SetDropDownViewResource(Resource.Layout.SpinnerTextView);
			spShipTypeImo.Adapter = adapterShipTypeImo;

			ArrayAdapter<string> adapterShipTypeEri = new ArrayAdapter<string>(
                Activity,
                Resource.Layout.SpinnerTextView,
				shipTypeEriListDescriptions
			);
			adapterShipTypeEri.SetDropDownViewResource(Resource.Layout.SpinnerTextView);
			spShipTypeEri.Adapter = adapterShipTypeEri;

			ArrayAdapter<string> adapterReportingRate = new ArrayAdapter<string>(
                Activity, 
                Resource.Layout.SpinnerTextView, 
				reportingRateNames
			);
			adapterReportingRate.SetDropDownViewResource(Resource.Layout.SpinnerTextView);
            spRepRate.Adapter = adapterReportingRate;

			ArrayAdapter<string> adapterNavigationalStatus = new ArrayAdapter<string>(
				Activity, 
				Resource.Layout.SpinnerTextView, 
				navigationalStatusNames
			);
			adapterNavigationalStatus.SetDropDownViewResource(Resource.Layout.SpinnerTextView);
			spNavStat.Adapter = adapterNavigationalStatus;

			ArrayAdapter<string> adapterHazCar = new ArrayAdapter<string>(
				Activity, 
				Resource.Layout.SpinnerTextView, 
				hazardousCargoNames
			);
			adapterHazCar.SetDropDownViewResource(Resource.Layout.SpinnerTextView);
			spHazardousCargo.Adapter = adapterHazCar;

			ArrayAdapter<string> adapterLoad = new ArrayAdapter<string>(
				Activity, 
				Resource.Layout.SpinnerTextView, 
				loadedNames
			);
			adapterLoad.SetDropDownViewResource(Resource.Layout.SpinnerTextView);
			spLoaded.Adapter = adapterLoad;

			ArrayAdapter<string> adapterTrans = new ArrayAdapter<string>(
				Activity, 
				Resource.Layout.SpinnerTextView, 
				transponderNames
			);
			adapterTrans.SetDropDownViewResource(Resource.Layout.SpinnerTextView);
			spTransponder.Adapter = adapterTrans;

			// Guarantees initializeSettings and settingsToObject can read aisVoyage without a null
			// check.
			if (aisVoyage == null)
			{
				aisVoyage = new AisVoyage();
			}
			initializeSettings();
			// Locks the screen to its current orientation while the dialog is shown; OnStop
			// releases it.
			blockRotation (true);
			return view;
		}

		/// <summary>
		/// Swaps the reload icon for a progress bar and sends the current form contents, not the
		/// stored preferences, to the LoadAisVoyageSettingsPressed subscriber. Without a subscriber
		/// the progress bar stays visible. initializeSettings swaps the two views back.
		/// </summary>
		void imgReload_Click(object sender, EventArgs e)
		{
			// Show loadingbar and hide button
			imgReload.Visibility = ViewStates.Gone;
			pgbLoadingData.Visibility = ViewStates.Visible;
			settingsToObject ();
			if (LoadAisVoyageSettingsPressed != null)
			{
				LoadAisVoyageSettingsPressed(this, new DialogAisVoyageArgs{ aisVoyage = savedAisVoyage });
			}
		}

        /// <summary>
        /// Adds nothing to the base state, so field contents are not kept here across recreation.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

        }

		/// <summary>
		/// Returns orientation control to the sensor so the rest of the app can rotate again.
		/// </summary>
		public override void OnStop ()
		{
			// Unblock rotation for rest of application
			blockRotation (false);
			base.OnStop ();
		}

		/// <summary>
		/// Fills every field with one precedence rule: a set value in aisVoyage wins, otherwise the
		/// stored preference. For example, with aisVoyage.MMSI at 0 and a stored MMSI of 123456789
		/// the field shows 123456789, and with both at 0 it shows "0". A genuine zero in aisVoyage
		/// is therefore treated as unset.
		/// </summary>
		public void initializeSettings()
		{
			// Show button to reload settings (and hide progress bar when dialog has to be reloaded after a rotation of the device (fe. when you fill in a address)
			imgReload.Visibility = ViewStates.Visible;
			pgbLoadingData.Visibility = ViewStates.Gone;
			// The file name and keys must match those written in saveSettings.
			ISharedPreferences prefs = Android.App.Application.Context.GetSharedPreferences("AisVoyageSettings", FileCreationMode.Private);
			string transponderStr = prefs.GetString("transponder", null);
			int mmsi = prefs.GetInt("MMSI", 0);
			string eni = prefs.GetString("eni", null);
			string callSign = prefs.GetString("callSign", null);
			string shipName = prefs.GetString("shipName", null);
			string reportingRateStr = prefs.GetString("reportingRate", null);
			float draught = prefs.GetFloat("draught", 0);
			float airDraught = prefs.GetFloat ("airDraught", 0);
			int navStat = prefs.GetInt("navStat", 0);
			int assTugs = prefs.GetInt("assTugs", 0);
			string blueSign = prefs.GetString("blueSign", null);
			int shipTypeImoInt = prefs.GetInt("shipTypeImo", 0);
			int shipTypeEriInt = prefs.GetInt("shipTypeEri", 0);
			int hazCar = prefs.GetInt("hazardousCargo", 0);
			int load = prefs.GetInt("loaded", 0);
			int crew = prefs.GetInt("crew", 0);
			int supPers = prefs.GetInt("supportingPersonnel", 0);
			int passengers = prefs.GetInt("passengers", 0);
			string destination = prefs.GetString("destination", null);
			string etaStr = prefs.GetString("eta", null);
			float length = prefs.GetFloat("length", 0);
			float beam = prefs.GetFloat("beam", 0);
			// Transponders are matched by ShortName text. An unknown name gives index -1, which
			// Math.Max or the explicit check turns into the first item.
			if (aisVoyage.Transponder != null)
				spTransponder.SetSelection(Math.Max(transponderNames.FindIndex(x => x.Equals(aisVoyage.Transponder)), 0));
			else
			{
				int transponderInt = transponderNames.FindIndex(x => x.Equals(transponderStr));
				if (transponderInt == -1) {
					transponderInt = 0;
				}
				spTransponder.SetSelection(transponderInt);
			}
			if (aisVoyage.MMSI != 0)
				txtMMSI.Text = aisVoyage.MMSI.ToString();
			else
				txtMMSI.Text = mmsi.ToString();
			// For string fields only null counts as unset, so an empty string in aisVoyage is
			// shown as empty rather than replaced by the stored value.
			if (aisVoyage.ENI != null)
				txtENI.Text = aisVoyage.ENI.ToString();
			else if (!String.IsNullOrEmpty(eni))
				txtENI.Text = eni;
			if (aisVoyage.CallSign != null)
				txtCallSign.Text = aisVoyage.CallSign.ToString();
			else if (!String.IsNullOrEmpty(callSign))
				txtCallSign.Text = callSign;
			if (aisVoyage.ShipName != null)
				txtShipName.Text = aisVoyage.ShipName.ToString();
			else if (!String.IsNullOrEmpty(shipName))
				txtShipName.Text = shipName;
			// Reporting rates are matched by their display name, the same string saveSettings
			// stores.
			if (!String.IsNullOrEmpty(aisVoyage.ReportingRate))
				spRepRate.SetSelection(reportingRateNames.FindIndex(x => x.Equals(aisVoyage.ReportingRate)));
			else
			{
				int reportingRateInt = reportingRateNames.FindIndex(x => x.Equals(reportingRateStr));
				if (reportingRateInt == -1) {
					reportingRateInt = 0;
				}
				spRepRate.SetSelection(reportingRateInt);
			}
			// Decimal fields are written with the invariant culture, so a value such as 2.5 always
			// shows a dot, matching the invariant parsing in saveSettings and settingsToObject.
			if (aisVoyage.Draught != 0)
				txtDraught.Text = aisVoyage.Draught.ToString(CultureInfo.InvariantCulture);
			else
                txtDraught.Text = draught.ToString(CultureInfo.InvariantCulture);
			if (aisVoyage.AirDraught != 0)
				txtAirdraught.Text = aisVoyage.AirDraught.ToString(CultureInfo.InvariantCulture);
			else
				txtAirdraught.Text = airDraught.ToString(CultureInfo.InvariantCulture);
			// Navigational status takes its spinner position directly from the enum value of
			// aisVoyage, with no preference fallback, so the table order must follow the enum
			// order. The same holds for hazardous cargo and loaded below.
			spNavStat.SetSelection ((int)aisVoyage.NavStat);
			if (aisVoyage.AssistingTugs != 0)
				txtAssistingTugs.Text = aisVoyage.AssistingTugs.ToString();
			else
				txtAssistingTugs.Text = assTugs.ToString();
			// Shows aisVoyage's blue sign when its string form is non-empty, else the stored text,
			// else "N/A".
			if (!String.IsNullOrEmpty(aisVoyage.StatusBlueSign.ToString()))
				txtStatusBlueSign.Text = aisVoyage.StatusBlueSign.ToString();
			else if (!String.IsNullOrEmpty(blueSign))
				txtStatusBlueSign.Text = blueSign;
			else
				txtStatusBlueSign.Text = "N/A";
			// Ship types are stored by database id, not by position, so the id is mapped to its
			// description and the description to a spinner index. For example, an id whose row
			// sits fourth in the list selects index 3. An id with no row gives a null description
			// and index -1, which falls back to the first item.
			if (aisVoyage.ShipTypeImo != 0)
			{
				string imoStr = shipTypeImoList.Where(stil => stil.id == aisVoyage.ShipTypeImo).Select(stil => stil.Description).FirstOrDefault();
				int shipTypeImoIndex = shipTypeImoListDescriptions.FindIndex(x => x.Equals(imoStr));
				if (shipTypeImoIndex == -1) {
					shipTypeImoIndex = 0;
				}
				spShipTypeImo.SetSelection(shipTypeImoIndex);
			}
			else
			{
				string imoStr = shipTypeImoList.Where(stil => stil.id == shipTypeImoInt).Select(stil => stil.Description).FirstOrDefault();
				int shipTypeImoIndex = shipTypeImoListDescriptions.FindIndex(x => x.Equals(imoStr));
				if (shipTypeImoIndex == -1) {
					shipTypeImoIndex = 0;
				}
				spShipTypeImo.SetSelection(shipTypeImoIndex);
			}
			// Same id-to-description-to-index lookup as for the IMO type, using the ERI table.
			if (aisVoyage.ShipTypeEri != 0)
			{
				string eriStr = shipTypeEriList.Where(stel => stel.id == aisVoyage.ShipTypeEri).Select(stel => stel.Description).FirstOrDefault();
				int shipTypeEriIndex = shipTypeEriListDescriptions.FindIndex(x => x.Equals(eriStr));
				if (shipTypeEriIndex == -1) {
					shipTypeEriIndex = 0;
				}
				spShipTypeEri.SetSelection(shipTypeEriIndex);
			}
			else
			{
				string eriStr = shipTypeEriList.Where(stil => stil.id == shipTypeEriInt).Select(stil => stil.Description).FirstOrDefault();
				int shipTypeEriIndex = shipTypeEriListDescriptions.FindIndex(x => x.Equals(eriStr));
				if (shipTypeEriIndex == -1) {
					shipTypeEriIndex = 0;
				}
				spShipTypeEri.SetSelection(shipTypeEriIndex);
			}
            spHazardousCargo.SetSelection((int)aisVoyage.HazardousCargo);
            spLoaded.SetSelection((int)aisVoyage.Loaded);
			if (aisVoyage.Crew != 0)
				txtCrew.Text = aisVoyage.Crew.ToString();
			else
				txtCrew.Text = crew.ToString();
			if (aisVoyage.SupportingPersonnel != 0)
				txtSupportingPersonnel.Text = aisVoyage.SupportingPersonnel.ToString();
			else
				txtSupportingPersonnel.Text = supPers.ToString();
			if (aisVoyage.Passengers != 0)
				txtPassengers.Text = aisVoyage.Passengers.ToString();
			else
				txtPassengers.Text = passengers.ToString();
			// Auto fill-in the amount of persons on board
			txtPersonsOnBoard.Text = (Convert.ToInt32(txtCrew.Text) + Convert.ToInt32(txtSupportingPersonnel.Text) + Convert.ToInt32(txtPassengers.Text)).ToString();
			if (!String.IsNullOrEmpty(aisVoyage.Destination))
				txtDestination.Text = aisVoyage.Destination;
			else
				txtDestination.Text = destination;
			// ETA carries only month, day, hour and minutes, so the displayed date takes the
			// current year and zero seconds.
			if (aisVoyage.ETA != null)
			{
				DateTime eta = new DateTime(DateTime.Today.Year, aisVoyage.ETA.Month, aisVoyage.ETA.Day, aisVoyage.ETA.Hour, aisVoyage.ETA.Minutes, 0);
				txtEta.Text = eta.ToString();
			}
			else if (!String.IsNullOrEmpty(etaStr))
			{
				// Stored ETA text is parsed and reformatted in the current culture, the form the
				// picker handler also writes.
				DateTime eta = Convert.ToDateTime(etaStr);
				txtEta.Text = eta.ToString();
			}
            if (aisVoyage.Length != 0)
				txtLength.Text = aisVoyage.Length.ToString(CultureInfo.InvariantCulture);
			else
				txtLength.Text = length.ToString(CultureInfo.InvariantCulture);
			if (aisVoyage.Beam != 0)
				txtBeam.Text = aisVoyage.Beam.ToString(CultureInfo.InvariantCulture);
			else
				txtBeam.Text = beam.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Calls settingsToObject first, because the ship type ids stored below are read from
		/// savedAisVoyage rather than from the spinners. Each value is written under the same key
		/// initializeSettings reads, and Commit writes synchronously.
		/// </summary>
		public void saveSettings()
		{
			settingsToObject ();
			Java.Lang.Object selectedTransponder = spTransponder.SelectedItem;
            ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences("AisVoyageSettings", FileCreationMode.Private).Edit();
			// Stored as the displayed ShortName, which initializeSettings matches by text.
			editor.PutString("transponder", selectedTransponder.ToString());
			editor.PutInt("MMSI", Convert.ToInt32(txtMMSI.Text));
			editor.PutString("eni", txtENI.Text);
			editor.PutString("callSign", txtCallSign.Text);
			editor.PutString("shipName", txtShipName.Text);
			editor.PutString("reportingRate", spRepRate.SelectedItem.ToString());
            editor.PutFloat("draught", float.Parse(txtDraught.Text, CultureInfo.InvariantCulture));
            editor.PutFloat("airDraught", float.Parse(txtAirdraught.Text, CultureInfo.InvariantCulture));
			// Navigational status, hazardous cargo and loaded are stored as spinner positions,
			// while ship types are stored as database ids.
			editor.PutInt("navStat", spNavStat.SelectedItemPosition);
			editor.PutInt("assTugs", Convert.ToInt32(txtAssistingTugs.Text));
			// Stores whatever text is displayed, including "N/A" when no blue sign was known.
			editor.PutString("blueSign", txtStatusBlueSign.Text);
			editor.PutInt("shipTypeImo", savedAisVoyage.ShipTypeImo);
			editor.PutInt("shipTypeEri", savedAisVoyage.ShipTypeEri);
			editor.PutInt("hazardousCargo", spHazardousCargo.SelectedItemPosition);
			editor.PutInt("loaded", spLoaded.SelectedItemPosition);
			editor.PutInt("crew", Convert.ToInt32(txtCrew.Text));
			editor.PutInt("supportingPersonnel", Convert.ToInt32(txtSupportingPersonnel.Text));
			editor.PutInt("passengers", Convert.ToInt32(txtPassengers.Text));
			editor.PutString("destination", txtDestination.Text);
			// ETA is stored as the displayed text in the current culture, not as a separate date
			// value.
			editor.PutString("eta", txtEta.Text);
            editor.PutFloat("length", float.Parse(txtLength.Text, CultureInfo.InvariantCulture));
            editor.PutFloat("beam", float.Parse(txtBeam.Text, CultureInfo.InvariantCulture));
			editor.Commit();
		}

		/// <summary>
		/// Builds a fresh savedAisVoyage from the widgets. Empty numeric fields keep the AisVoyage
		/// defaults, and spinner choices are converted back to names, enum values or ids.
		/// </summary>
		public void settingsToObject()
		{
			savedAisVoyage = new AisVoyage();
			if (txtMMSI.Text != "")
				savedAisVoyage.MMSI = Convert.ToInt32(txtMMSI.Text);
			savedAisVoyage.ENI = txtENI.Text;
			savedAisVoyage.CallSign = txtCallSign.Text;
			savedAisVoyage.ShipName = txtShipName.Text;
			savedAisVoyage.Transponder = spTransponder.SelectedItem.ToString();
			savedAisVoyage.ReportingRate = spRepRate.SelectedItem.ToString();
			if (txtDraught.Text != "")
				savedAisVoyage.Draught = Convert.ToDouble(txtDraught.Text, CultureInfo.InvariantCulture);
			if (txtAirdraught.Text != "")
				savedAisVoyage.AirDraught = Convert.ToDouble(txtAirdraught.Text, CultureInfo.InvariantCulture);
			// The list must stay short enough that positions fit the enum's range.
			savedAisVoyage.NavStat = (Teldanor.AIS.Types.NavigationalStatus) spNavStat.SelectedItemPosition;
			if (txtAssistingTugs.Text != "")
				savedAisVoyage.AssistingTugs = Convert.ToInt32(txtAssistingTugs.Text, CultureInfo.InvariantCulture);
            // The blue sign is not editable here, so it is carried over from the input object.
            savedAisVoyage.StatusBlueSign = aisVoyage.StatusBlueSign;
			// Maps the selected description back to its row id; FirstOrDefault yields 0 when no
			// row matches. With duplicate descriptions the first matching row's id is used.
			int shipTypeImoId = shipTypeImoList.Where(stil => stil.Description == spShipTypeImo.SelectedItem.ToString()).Select(stil => stil.id).FirstOrDefault();
			savedAisVoyage.ShipTypeImo = shipTypeImoId;
			int shipTypeEriId = shipTypeEriList.Where(stel => stel.Description == spShipTypeEri.SelectedItem.ToString()).Select(stel => stel.id).FirstOrDefault();
			savedAisVoyage.ShipTypeEri = shipTypeEriId;
            savedAisVoyage.HazardousCargo = (Teldanor.AIS.Types.HazardousCargo) spHazardousCargo.SelectedItemPosition;
            savedAisVoyage.Loaded = (LoadStatus) spLoaded.SelectedItemPosition;
			// Optellen aantal personen aan t bord
			int crew = 0;
			int supportingPersonnel = 0;
			int passengers = 0;
			if (!String.IsNullOrEmpty (txtCrew.Text)) {
				crew = Convert.ToInt32 (txtCrew.Text);
			}
			if (!String.IsNullOrEmpty (txtSupportingPersonnel.Text)) {
				supportingPersonnel = Convert.ToInt32 (txtSupportingPersonnel.Text);
			}
			if (!String.IsNullOrEmpty (txtPassengers.Text)) {
				passengers = Convert.ToInt32 (txtPassengers.Text);
			}
			int personsOnBoard = crew + supportingPersonnel + passengers;
			savedAisVoyage.Crew = crew;
			savedAisVoyage.SupportingPersonnel = supportingPersonnel;
			savedAisVoyage.Passengers = passengers;
			savedAisVoyage.PersonsOnBoard = personsOnBoard;
			savedAisVoyage.Destination = txtDestination.Text;
			// Only day, month, hour and minute of the parsed ETA are kept; year and seconds are
			// dropped.
			try
			{
				DateTime selectedTime = Convert.ToDateTime(txtEta.Text);
				ETA eta = new ETA ();
				eta.Day = Convert.ToInt16(selectedTime.Day);
				eta.Month = Convert.ToInt16(selectedTime.Month);
				eta.Hour = Convert.ToInt16(selectedTime.Hour);
				eta.Minutes = Convert.ToInt16(selectedTime.Minute);
                savedAisVoyage.ETA = eta;
			}
			catch (Exception)
			{
				//ETA is de enige vorm die niet optioneel is (sinds 20 April 2018), maar om toch geen validatie error te krijgen 
				//als de ingegeven ETA niet automatisch geparsed zou worden zet degene die de AisVoyage in de database zet 
				// zelf de ETA bij een exception op nul.
                savedAisVoyage.ETA = null;
			}
			// An empty number field leaves the AisVoyage default in place instead of throwing.
			if (txtLength.Text != "")
				savedAisVoyage.Length = Convert.ToDouble(txtLength.Text, CultureInfo.InvariantCulture);
			if (txtBeam.Text != "")
				savedAisVoyage.Beam = Convert.ToDouble(txtBeam.Text, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Checks fields from the bottom of the form to the top, so the last assignment left
		/// standing is the topmost empty field and its tab. For example, with ENI and Beam both
		/// empty, Beam first sets "shipsettings", then ENI overrides it with "general" and gets
		/// focus. Every empty field still receives its error marker. Returns true when anything is
		/// empty.
		/// </summary>
		public bool validation()
		{
			// Hides the empty-fields banner before checking, so it reappears only when a field is
			// still empty.
			aisVoyageSettingsEmptyFields.Visibility = ViewStates.Gone;
			string activateTab = "";
			EditText firstEmptyEditText = null;
			if (txtBeam.Text == "")
			{
				txtBeam.Error = "Veld mag niet leeg zijn!";
				activateTab = "shipsettings";
				firstEmptyEditText = txtBeam;
			}
			if (txtLength.Text == "")
			{
				txtLength.Error = "Veld mag niet leeg zijn!";
				activateTab = "shipsettings";
				firstEmptyEditText = txtLength;
			}
			if (txtEta.Text == "")
			{
				txtEta.Error = "Veld mag niet leeg zijn!";
				activateTab = "voyage";
				firstEmptyEditText = txtEta;
			}
			if (txtDestination.Text == "")
			{
				txtDestination.Error = "Veld mag niet leeg zijn!";
				activateTab = "voyage";
				firstEmptyEditText = txtDestination;
			}
			if (txtPersonsOnBoard.Text == "")
			{
				txtPersonsOnBoard.Error = "Veld mag niet leeg zijn!";
				activateTab = "voyage";
				firstEmptyEditText = txtPersonsOnBoard;
			}
			if (txtSupportingPersonnel.Text == "")
			{
				txtSupportingPersonnel.Error = "Veld mag niet leeg zijn!";
				activateTab = "voyage";
				firstEmptyEditText = txtSupportingPersonnel;
			}
			if (txtCrew.Text == "")
			{
				txtCrew.Error = "Veld mag niet leeg zijn!";
				activateTab = "voyage";
				firstEmptyEditText = txtCrew;
			}
			if (txtAssistingTugs.Text == "")
			{
				txtAssistingTugs.Error = "Veld mag niet leeg zijn!";
				activateTab = "voyage";
				firstEmptyEditText = txtAssistingTugs;
			}
			if (txtAirdraught.Text == "")
			{
				txtAirdraught.Error = "Veld mag niet leeg zijn!";
				activateTab = "voyage";
				firstEmptyEditText = txtAirdraught;
			}
			if (txtDraught.Text == "")
			{
				txtDraught.Error = "Veld mag niet leeg zijn!";
				activateTab = "voyage";
				firstEmptyEditText = txtDraught;
			}
			if (txtShipName.Text == "")
			{
				txtShipName.Error = "Veld mag niet leeg zijn!";
				activateTab = "general";
				firstEmptyEditText = txtShipName;
			}
			if (txtCallSign.Text == "")
			{
				txtCallSign.Error = "Veld mag niet leeg zijn!";
				activateTab = "general";
				firstEmptyEditText = txtCallSign;
			}
			if (txtENI.Text == "")
			{
				txtENI.Error = "Veld mag niet leeg zijn!";
				activateTab = "general";
				firstEmptyEditText = txtENI;
			}
			if (txtMMSI.Text == "")
			{
				txtMMSI.Error = "Veld mag niet leeg zijn!";
				activateTab = "general";
				firstEmptyEditText = txtMMSI;
			}
			// Switches tabs before requesting focus, so the focused field is on the visible panel.
			if (activateTab != "")
			{
				switchTabs (activateTab);
			}
			if (firstEmptyEditText != null)
			{
				firstEmptyEditText.RequestFocus();
				aisVoyageSettingsEmptyFields.Visibility = ViewStates.Visible;
                return true; // Return true if there is an invalid item (and an errormessage will be shown)
			}
            return false; // Return false if there are no invalid items (and progress should be run)
		}

        void customDateTimePickerDialog_okDateTimePickerPressed(object sender, DialogDateTimePickerArgs args)
		{
			// Formats in the current culture, which the ETA click handler and settingsToObject
			// parse back with Convert.ToDateTime.
			txtEta.Text = args.dateTime.ToString();
		}

		void txtPassengers_TextChanged (object sender, Android.Text.TextChangedEventArgs e)
		{
			countPersonsOnBoard ();
		}

		void txtSupportingPersonnel_TextChanged (object sender, Android.Text.TextChangedEventArgs e)
		{
			countPersonsOnBoard ();
		}

		void txtCrew_TextChanged (object sender, Android.Text.TextChangedEventArgs e)
		{
			countPersonsOnBoard ();
		}

		/// <summary>
		/// Empty fields count as 0. For example, crew 5, supporting personnel 2 and passengers
		/// empty give 7.
		/// </summary>
		private void countPersonsOnBoard()
		{
			int personsOnBoard = 0;
			int crew = 0;
			int supportingPersonnel = 0;
			int passengers = 0;
			if (txtCrew.Text != "") {
                crew = Convert.ToInt16 (txtCrew.Text);
			}
			if (txtSupportingPersonnel.Text != "") {
                supportingPersonnel = Convert.ToInt16 (txtSupportingPersonnel.Text);
			}
			if (txtPassengers.Text != "") {
                passengers = Convert.ToInt16 (txtPassengers.Text);
			}
			personsOnBoard = crew + supportingPersonnel + passengers;
			txtPersonsOnBoard.Text = personsOnBoard.ToString();
		}

		void btnShipSettingsTab_Click (object sender, EventArgs e)
		{
			switchTabs ("shipsettings");
		}

		void btnVoyageTab_Click (object sender, EventArgs e)
		{
			switchTabs ("voyage");
		}

		void btnGeneralTab_Click (object sender, EventArgs e)
		{
			switchTabs ("general");
		}

		/// <summary>
		/// Highlights the chosen tab button, dims the other two and shows only the matching panel.
		/// An unrecognised name changes no view but is still stored in activeTab.
		/// </summary>
		public void switchTabs(string activatedTab)
		{
			switch (activatedTab )
			{
				case "general":
					// Activate selected tab
					btnVoyageTab.SetTextColor(Color.ParseColor ("#F7F7F7"));
					btnVoyageTab.SetBackgroundResource(Resource.Drawable.deactivatetabborder);
					btnShipSettingsTab.SetTextColor(Color.ParseColor ("#F7F7F7"));
					btnShipSettingsTab.SetBackgroundResource(Resource.Drawable.deactivatetabborder);
					btnGeneralTab.SetTextColor(Color.ParseColor ("#0A0A0A"));
					btnGeneralTab.SetBackgroundResource(Resource.Drawable.activatetabborder);
					// Show fieldset
					llGenTab.Visibility = ViewStates.Visible;
					llShipSettings.Visibility = ViewStates.Gone;
					llVoyage.Visibility = ViewStates.Gone;
					break;
				case "voyage":
					// Activate selected tab
					btnShipSettingsTab.SetTextColor(Color.ParseColor ("#F7F7F7"));
					btnShipSettingsTab.SetBackgroundResource(Resource.Drawable.deactivatetabborder);
					btnGeneralTab.SetTextColor(Color.ParseColor ("#F7F7F7"));
					btnGeneralTab.SetBackgroundResource(Resource.Drawable.deactivatetabborder);
					btnVoyageTab.SetTextColor(Color.ParseColor ("#0A0A0A"));
					btnVoyageTab.SetBackgroundResource(Resource.Drawable.activatetabborder);
					// Show fieldset
					llGenTab.Visibility = ViewStates.Gone;
					llShipSettings.Visibility = ViewStates.Gone;
					llVoyage.Visibility = ViewStates.Visible;
					break;
				case "shipsettings":
					// Activate selected tab
					btnGeneralTab.SetTextColor(Color.ParseColor ("#F7F7F7"));
					btnGeneralTab.SetBackgroundResource(Resource.Drawable.deactivatetabborder);
					btnShipSettingsTab.SetTextColor(Color.ParseColor ("#0A0A0A"));
					btnShipSettingsTab.SetBackgroundResource(Resource.Drawable.activatetabborder);
					btnVoyageTab.SetTextColor(Color.ParseColor ("#F7F7F7"));
					btnVoyageTab.SetBackgroundResource(Resource.Drawable.deactivatetabborder);
					// Show fieldset
					llGenTab.Visibility = ViewStates.Gone;
					llShipSettings.Visibility = ViewStates.Visible;
					llVoyage.Visibility = ViewStates.Gone;
					break;
			}
			activeTab = activatedTab;
		}

		void btnCancelAisVoyageSettings_Click (object sender, EventArgs e)
		{
			Dismiss();
		}

		/// <summary>
		/// validation returns false only when no field is empty. In that case the settings are
		/// saved, the subscriber gets savedAisVoyage and the dialog closes; otherwise the dialog
		/// stays open showing the errors.
		/// </summary>
		void btnOkAisVoyageSettings_Click(object sender, EventArgs eventArgs) 
		{
			if (validation () == false) {
                saveSettings();
			    if (OkAisVoyageSettingsPressed != null)
                {
					OkAisVoyageSettingsPressed (this, new DialogAisVoyageArgs{aisVoyage = savedAisVoyage});
				}
				Dismiss();
			}
		}

		/// <summary>
		/// With false it hands orientation back to the sensor. With true it fixes the orientation
		/// that matches the current rotation, taking into account whether the device is naturally
		/// landscape or portrait. For example, a naturally portrait device at Rotation90 is locked
		/// to Landscape.
		/// </summary>
		public void blockRotation(bool modeOn)
		{
			if (modeOn == false) {
				Activity.RequestedOrientation = ScreenOrientation.Sensor;
				return;
			}
			// Use the physical orientation
			SurfaceOrientation orientation = Activity.WindowManager.DefaultDisplay.Rotation;
			// The natural orientation decides how the rotation maps to a fixed orientation,
			// because the same rotation value means a different screen orientation on the two
			// kinds of device.
			if ( getDeviceDefaultOrientation() == Android.Content.Res.Orientation.Landscape )
			{
				switch ( orientation )
				{
					case SurfaceOrientation.Rotation0:
						Activity.RequestedOrientation = ScreenOrientation.Landscape;
						break;
					case SurfaceOrientation.Rotation90:
						Activity.RequestedOrientation = ScreenOrientation.ReversePortrait;
						break;
					case SurfaceOrientation.Rotation180:
						Activity.RequestedOrientation = ScreenOrientation.ReverseLandscape;
						break;
					case SurfaceOrientation.Rotation270:
						Activity.RequestedOrientation = ScreenOrientation.Portrait;
						break;
				}
			}
			else if ( getDeviceDefaultOrientation() == Android.Content.Res.Orientation.Portrait )
			{
				switch ( orientation )
				{
					case SurfaceOrientation.Rotation0:
						Activity.RequestedOrientation = ScreenOrientation.Portrait;
						break;
					case SurfaceOrientation.Rotation90:
						Activity.RequestedOrientation = ScreenOrientation.Landscape;
						break;
					case SurfaceOrientation.Rotation180:
						Activity.RequestedOrientation = ScreenOrientation.ReversePortrait;
						break;
					case SurfaceOrientation.Rotation270:
						Activity.RequestedOrientation = ScreenOrientation.ReverseLandscape;
						break;
				}
			}
		}

		//this function will return the default device orientation. 
		//this is the orientation the device physically has. 
		//This technique is described here:
		//https://developer.android.com/reference/android/content/res/Configuration.html#ORIENTATION_LANDSCAPE
		public Android.Content.Res.Orientation getDeviceDefaultOrientation()
		{
			// Compares the display rotation against the configuration's current orientation. When
			// they disagree, the device's natural orientation is landscape.
			SurfaceOrientation rotation = Activity.WindowManager.DefaultDisplay.Rotation;

			// Get the configuration of the device
			Android.Content.Res.Configuration config = this.Resources.Configuration;

			// See if they are not equal and the rotation is 90 or 270 degrees OR
			// See if current rotation is 0 or 180 degrees and the display is in landscape
			// Then the default orientation is landscape
			if( (( rotation == SurfaceOrientation.Rotation0 || rotation == SurfaceOrientation.Rotation180) &&
				config.Orientation == Android.Content.Res.Orientation.Landscape ) ||
				(( rotation == SurfaceOrientation.Rotation90 || rotation == SurfaceOrientation.Rotation270) &&
					config.Orientation == Android.Content.Res.Orientation.Portrait) ) 
			{
				return Android.Content.Res.Orientation.Landscape;
			}

			// Otherwise the orientation is Portrait
			return Android.Content.Res.Orientation.Portrait;
		}

	}
}
