/*
 * Lets the user pick a map position from one of four tabs: named places, chart regions, anchor
 * ports or typed degrees and minutes. It hands that position to okPressed subscribers as a
 * DialogPickChartArgs. OnCreateView loads the three lists once and switchTabs shows one tab at a
 * time. The search box filters the list of the active tab, and each item click stores the
 * selection and enables OK. Because the lists on show may be filtered, clicks translate the
 * clicked title back to its entry in the full list. Places wraps the place names read through
 * DbObjects, and AnchorPorts maps a row of the SQLite table named AnchorPorts.
 */
using System;
using Android.Content;
using Android.Content.PM;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Net;
using Teldanor.Mobile;
using System.Linq;
using Teldanor.MobileNav.PurchaseRegionApp;
using System.Globalization;
using SQLite;
using Region = Teldanor.MobileNav.PurchaseRegionApp.Region;

namespace Teldanor.MobileNav
{


    public class PickPlaceDialogFragment : DialogFragment
    {
        
        /// <summary>
        /// Place names and the current place selection; its DataItems list is the one the places
        /// adapter is built from.
        /// </summary>
        private Places place;



        /// <summary>
        /// Raised from Button_ok_Click with the chosen position; the dialog closes right after.
        /// </summary>
        public event OkPressedPickChartHandler okPressed;

        private Button Button_Dismiss, Button_ok;
        private EditText searchText;

        private ListView placesListView, regionsListView, anchorPortsListView;
        private LinearLayout GoToLatLonContainer;

        private Button btnPlacesTab, btnRegionsTab, btnLatLonTab, btnAnchorPortsTab;
        private EditText txtLat1, txtLat2, txtLon1, txtLon2;

        /// <summary>
        /// Unfiltered list of every region. Selections are resolved against it, while
        /// regionTitlesList holds the shown, possibly filtered titles.
        /// </summary>
        private List<Region> regionList;

        private Region selectedRegion;
        private List<AnchorPorts> anchorPortsList;
        /// <summary>
        /// Colours paired by index with anchorPortsTitlesList; the two are rebuilt together.
        /// </summary>
        private List<string> anchorPortsColorsList;
        private AnchorPorts selectedAnchorPort;
        private List<string> regionTitlesList;
        private List<string> anchorPortsTitlesList;

        private string DbFolder = Teldanor.Mobile.MobileNav.Global.TeldanorFolder.AbsolutePath + "/db/";

        /// <summary>
        /// Key of the tab on show: regions, places, latlon or anchorPorts. The parameterless
        /// constructor, which Android uses when it recreates a fragment, leaves it at regions.
        /// </summary>
        string activeTab = "regions";
        public PickPlaceDialogFragment()
        {
        }

        /// <summary>
        /// Opens on the named tab; MainActivity passes regions.
        /// </summary>
        public PickPlaceDialogFragment(string tab)
        {
            activeTab = tab;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            string title = GetString(Resource.String.locationSearch);
            Dialog.Window.SetTitle(title);
            View view = inflater.Inflate(Resource.Layout.dialog_picklocation, container, true);

            btnPlacesTab = view.FindViewById<Button>(Resource.Id.btnPlacesTab);
            btnRegionsTab = view.FindViewById<Button>(Resource.Id.btnRegionsTab);
            btnLatLonTab = view.FindViewById<Button>(Resource.Id.btnGoToLatLonTab);
            btnAnchorPortsTab = view.FindViewById<Button>(Resource.Id.btnAnchorPortsTab);

            btnPlacesTab.Click += new EventHandler(btnPlacesTab_Click);
            btnRegionsTab.Click += new EventHandler(btnRegionsTab_Click);
            btnLatLonTab.Click += new EventHandler(btnLatLonTab_Click);
            btnAnchorPortsTab.Click += new EventHandler(btnAnchorPortsTab_Click);

            Button_Dismiss = view.FindViewById<Button>(Resource.Id.picklocation_Dismiss);
            Button_Dismiss.Click += new EventHandler(Button_Dismiss_Click);
            Button_ok = view.FindViewById<Button>(Resource.Id.picklocation_Ok);
            Button_ok.Click += new EventHandler(Button_ok_Click);
            // OK stays disabled until the active tab has a selection; switchTabs reapplies this
            // rule on every tab change.
            Button_ok.Enabled = false;

            placesListView = view.FindViewById<ListView>(Resource.Id.dialog_picklocation_placesListview);
            regionsListView = view.FindViewById<ListView>(Resource.Id.dialog_picklocation_regionsListview);
            anchorPortsListView = view.FindViewById<ListView>(Resource.Id.dialog_picklocation_anchorPortsListview);
            searchText = view.FindViewById<EditText>(Resource.Id.dialog_picklocation_searchText);
            searchText.AfterTextChanged += searchText_AfterTextChanged;

            GoToLatLonContainer = view.FindViewById<LinearLayout>(Resource.Id.goToLatLonContainer);
            txtLat1 = (EditText)view.FindViewById(Resource.Id.txtLat1);
            txtLat2 = (EditText)view.FindViewById(Resource.Id.txtLat2);
            txtLon1 = (EditText)view.FindViewById(Resource.Id.txtLon1);
            txtLon2 = (EditText)view.FindViewById(Resource.Id.txtLon2);

            place = new Places(DbFolder);
            // The adapter is handed place.DataItems itself, and filtering refills that same list.
            placesListView.Adapter = new AlertListViewAdapter(Activity, place.DataItems);
            placesListView.ChoiceMode = ChoiceMode.Single;
            placesListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(listViewChartItemClick);

            RegionManager rm = new RegionManager();
            regionList = rm.GetAllRegions();
            // Titles are cleaned before display. Regions without a "(" after the first character
            // are left out of the list entirely.
            regionTitlesList = CleanRegionTitleList(regionList);
            regionsListView.Adapter = new AlertListViewAdapter(Activity, regionTitlesList);
            regionsListView.ChoiceMode = ChoiceMode.Single;
            regionsListView.ItemClick += regionsListView_ItemClick;

            new AnchorPortManager();
            AnchorPortManager anchorPortManager = new AnchorPortManager();
            anchorPortsList = anchorPortManager.GetAllAnchorPorts();
            // Titles and colours come from the same list in the same order, so index i of each
            // belongs to the same port.
            anchorPortsTitlesList = anchorPortTitleList(anchorPortsList);
            anchorPortsColorsList = anchorPortColorList(anchorPortsList);
            anchorPortsListView.Adapter = new AlertListViewAdapterWithColor(Activity, anchorPortsTitlesList, anchorPortsColorsList);
            anchorPortsListView.ChoiceMode = ChoiceMode.Single;
            anchorPortsListView.ItemClick += anchorPortsListView_ItemClick;

            // Init active tab
            switchTabs(activeTab);

            return view;

        }

        void btnAnchorPortsTab_Click(object sender, EventArgs e)
        {
            switchTabs("anchorPorts");
        }

        void btnLatLonTab_Click(object sender, EventArgs e)
        {
            switchTabs("latlon");
        }
        /// <summary>
        /// When two regions clean to the same title, FindIndex returns the first, so the earlier
        /// region is selected.
        /// </summary>
        void regionsListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The shown list may be filtered, so the clicked title is looked up again in the
            // unfiltered cleaned list, whose index counts only the regions that
            // CleanRegionTitleList keeps: those with a "(" after the first character.
            selectedRegion = regionList.Where(r => r.title.IndexOf("(") > 0).ElementAt(CleanRegionTitleList(regionList).FindIndex(s => s == regionTitlesList[e.Position]));
            Button_ok.Enabled = true;

        }

        void anchorPortsListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Names are looked up in the full list. With duplicate names FindIndex returns the
            // first, so the first port of that name is chosen.
            selectedAnchorPort = anchorPortsList[anchorPortTitleList(anchorPortsList).FindIndex(s => s == anchorPortsTitlesList[e.Position])];
            Button_ok.Enabled = true;

        }

        void btnRegionsTab_Click(object sender, EventArgs e)
        {
            switchTabs("regions");
        }

        void btnPlacesTab_Click(object sender, EventArgs e)
        {
            switchTabs("places");
        }

        public void switchTabs(string activatedTab)
        {
            // Each tab starts with OK disabled and enables it only if that tab already holds a
            // selection. The lat/lon tab is enabled outright because its fields are read only when
            // OK is pressed.
            Button_ok.Enabled = false;
            switch (activatedTab)
            {
                case "regions":
                    btnPlacesTab.SetTextColor(Color.ParseColor("#F7F7F7"));
                    btnPlacesTab.SetBackgroundResource(Resource.Drawable.tab_off);
                    btnLatLonTab.SetTextColor(Color.ParseColor("#F7F7F7"));
                    btnLatLonTab.SetBackgroundResource(Resource.Drawable.tab_off);
                    btnAnchorPortsTab.SetTextColor(Color.ParseColor("#F7F7F7"));
                    btnAnchorPortsTab.SetBackgroundResource(Resource.Drawable.tab_off);


                    btnRegionsTab.SetTextColor(Color.ParseColor("#0A0A0A"));
                    btnRegionsTab.SetBackgroundResource(Resource.Drawable.tab_on);
                    placesListView.Visibility = ViewStates.Gone;
                    GoToLatLonContainer.Visibility = ViewStates.Gone;
                    anchorPortsListView.Visibility = ViewStates.Gone;

                    searchText.Visibility = ViewStates.Visible;
                    regionsListView.Visibility = ViewStates.Visible;

                    if (selectedRegion != null) Button_ok.Enabled = true;
                    break;
                case "places":
                    btnRegionsTab.SetTextColor(Color.ParseColor("#F7F7F7"));
                    btnRegionsTab.SetBackgroundResource(Resource.Drawable.tab_off);
                    btnLatLonTab.SetTextColor(Color.ParseColor("#F7F7F7"));
                    btnLatLonTab.SetBackgroundResource(Resource.Drawable.tab_off);
                    btnAnchorPortsTab.SetTextColor(Color.ParseColor("#F7F7F7"));
                    btnAnchorPortsTab.SetBackgroundResource(Resource.Drawable.tab_off);

                    btnPlacesTab.SetTextColor(Color.ParseColor("#0A0A0A"));
                    btnPlacesTab.SetBackgroundResource(Resource.Drawable.tab_on);
                    placesListView.Visibility = ViewStates.Visible;
                    GoToLatLonContainer.Visibility = ViewStates.Gone;
                    anchorPortsListView.Visibility = ViewStates.Gone;

                    searchText.Visibility = ViewStates.Visible;
                    regionsListView.Visibility = ViewStates.Gone;

                    if (place.SelectedPlace != null) Button_ok.Enabled = true;
                    break;
                case "latlon":
                    btnRegionsTab.SetTextColor(Color.ParseColor("#F7F7F7"));
                    btnRegionsTab.SetBackgroundResource(Resource.Drawable.tab_off);
                    btnLatLonTab.SetTextColor(Color.ParseColor("#0A0A0A"));
                    btnLatLonTab.SetBackgroundResource(Resource.Drawable.tab_on);
                    btnPlacesTab.SetTextColor(Color.ParseColor("#F7F7F7"));
                    btnPlacesTab.SetBackgroundResource(Resource.Drawable.tab_off);
                    btnAnchorPortsTab.SetTextColor(Color.ParseColor("#F7F7F7"));
                    btnAnchorPortsTab.SetBackgroundResource(Resource.Drawable.tab_off);
                    placesListView.Visibility = ViewStates.Gone;
                    regionsListView.Visibility = ViewStates.Gone;
                    anchorPortsListView.Visibility = ViewStates.Gone;

                    GoToLatLonContainer.Visibility = ViewStates.Visible;
                    // The search box is hidden on this tab, so no filtering happens while
                    // coordinates are typed.
                    searchText.Visibility = ViewStates.Gone;
                    Button_ok.Enabled = true;
                    break;

                case "anchorPorts":
                    btnRegionsTab.SetTextColor(Color.ParseColor("#F7F7F7"));
                    btnRegionsTab.SetBackgroundResource(Resource.Drawable.tab_off);
                    btnLatLonTab.SetTextColor(Color.ParseColor("#F7F7F7"));
                    btnLatLonTab.SetBackgroundResource(Resource.Drawable.tab_off);
                    btnPlacesTab.SetTextColor(Color.ParseColor("#F7F7F7"));
                    btnPlacesTab.SetBackgroundResource(Resource.Drawable.tab_off);

                    btnAnchorPortsTab.SetTextColor(Color.ParseColor("#0A0A0A"));
                    btnAnchorPortsTab.SetBackgroundResource(Resource.Drawable.tab_on);
                    placesListView.Visibility = ViewStates.Gone;
                    regionsListView.Visibility = ViewStates.Gone;
                    GoToLatLonContainer.Visibility = ViewStates.Gone;
                    anchorPortsListView.Visibility = ViewStates.Visible;
                    searchText.Visibility = ViewStates.Visible;

                    if (selectedAnchorPort != null) Button_ok.Enabled = true;
                    break;
            }
            // Recorded last so the search handler and the OK button act on this tab. An unknown
            // key changes no views but is still stored.
            activeTab = activatedTab;
        }

        void searchText_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            // Regions and anchor ports get new list objects from their filter methods, so a new
            // adapter is built for them. Places are refilled in place and only redrawn. The
            // lat/lon tab has no case.
            switch (activeTab)
            {
                case "regions":
                    FilterRegions(searchText.Text);
                    regionsListView.Adapter = new AlertListViewAdapter(Activity, regionTitlesList);
                    break;
                case "places":
                    place.GetFilteredPlaces(searchText.Text);
                    placesListView.InvalidateViews();
                    break;
                case "anchorPorts":
                    FilterAnchorPorts(searchText.Text);
                    anchorPortsListView.Adapter = new AlertListViewAdapterWithColor(Activity, anchorPortsTitlesList, anchorPortsColorsList);
                    break;
            }


        }
        public void FilterRegions(string filter)
        {
            // Filters the full cleaned list each time, not the last result, so deleting characters
            // widens the list again. Matching ignores case, and an empty filter keeps every title.
            regionTitlesList = CleanRegionTitleList(regionList).Where(p => p.ToUpper().Contains(filter.ToUpper())).ToList();
        }

        /// <summary>
        /// Rebuilds the colour list alongside the filtered titles so the two lists stay the same
        /// length and order for the coloured adapter.
        /// </summary>
        public void FilterAnchorPorts(string filter)
        {
            
            anchorPortsColorsList = new List<string>();
            // The filter is matched against names the same way in both loops, so a port's colour
            // lands at its title's index. For example, with ports A red, B blue and C green and
            // the filter "b", the titles hold B and the colours hold blue.
            anchorPortsTitlesList = anchorPortTitleList(anchorPortsList).Where(p => p.ToUpper().Contains(filter.ToUpper())).ToList();
            foreach (var ap in anchorPortsList)
            {
                if (ap.name.ToUpper().Contains(filter.ToUpper())) anchorPortsColorsList.Add(ap.color);
            }
            
        }


        void listViewChartItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // DataItems holds the titles as shown, filtered or not, so the position maps straight
            // to the clicked name.
            place.SelectedPlace = place.DataItems[e.Position];
            Button_ok.Enabled = true;
        }




        public override void OnResume()
        {
            // Sizes the dialog window to its content each time it resumes.
            Dialog.Window.SetLayout(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
            SetStyle(DialogFragment.StyleNormal, Android.Resource.Style.ThemeDeviceDefaultDialog);
            base.OnResume();
        }



        void Button_ok_Click(object sender, EventArgs e)
        {
            // With no subscriber nothing is computed, but the dialog still closes.
            if (okPressed != null)
            {
                switch (activeTab)
                {
                    case "places":

                        // The chosen name is resolved to its database object only now, when OK is
                        // pressed.
                        place.SelectedObject = place.GetPlace(place.SelectedPlace);
                        var pos = new Position(place.SelectedObject.Lat, place.SelectedObject.Lon);
                        okPressed(this, new DialogPickChartArgs() { Position = pos });
                        break;
                    case "regions":
                        pos = new Position(selectedRegion.centerLat, selectedRegion.centerLon);
                        okPressed(this, new DialogPickChartArgs() { Position = pos });
                        break;
                    case "latlon":
                        string lat1 = txtLat1.Text.TrimEnd().TrimStart();
                        string lat2 = txtLat2.Text.TrimEnd().TrimStart();
                        string lon1 = txtLon1.Text.TrimEnd().TrimStart();
                        double lonDeg = Convert.ToDouble(lon1, CultureInfo.InvariantCulture);
                        double lonMin = Convert.ToDouble(txtLon2.Text.TrimEnd().TrimStart(), CultureInfo.InvariantCulture) / 60;
                        double latDeg = Convert.ToDouble(lat1, CultureInfo.InvariantCulture);
                        double latMin = Convert.ToDouble(lat2, CultureInfo.InvariantCulture) / 60;
                        pos = new Position(lat1.StartsWith("-") ? latDeg - latMin : latDeg + latMin, lon1.StartsWith("-") ? lonDeg - lonMin : lonDeg + lonMin);
                        okPressed(this, new DialogPickChartArgs() { Position = pos });
                        break;
                    case "anchorPorts":
                        pos = new Position(selectedAnchorPort.lat, selectedAnchorPort.lon);
                        okPressed(this, new DialogPickChartArgs() { Position = pos });
                        break;

                }

            }
            Dismiss();
        }

        void Button_Dismiss_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // A new delegate for the same method and target compares equal to the one added,
                // so this removes the original subscription.
                Button_Dismiss.Click -= new EventHandler(Button_Dismiss_Click);
                Button_ok.Click -= new EventHandler(Button_ok_Click);
            }
        }

        /// <summary>
        /// Cuts each title at the character before its first "(", normally a space: "North Sea
        /// (NL)" has "(" at index 10 and becomes "North Sea". Titles with no "(" or one at index 0
        /// are dropped, so indexes here line up only with regions filtered the same way, as the
        /// region click handler does.
        /// </summary>
        public List<string> CleanRegionTitleList(List<Region> regions)
        {
            var list = new List<string>();
            foreach (var r in regions)
            {
                var t = r.title;
                int i = t.IndexOf("(");
                if (i > 0) list.Add(t.Substring(0, i - 1));
            }
            return list;
        }

        public List<string> anchorPortTitleList(List<AnchorPorts> aps)
        {
            var list = new List<string>();
            foreach (var ap in aps)
            {
                list.Add(ap.name);
            }
            return list;
        }

        public List<string> anchorPortColorList(List<AnchorPorts> aps)
        {
            var list = new List<string>();
            foreach (var ap in aps)
            {
                list.Add(ap.color);
            }
            return list;
        }
    }



    /// <summary>
    /// Holds the place names for the list and maps a chosen name back to its database object.
    /// </summary>
    public class Places
    {
        public string DbFolder { get; set; }
        /// <summary>
        /// The list shown in the places tab; both methods here clear and refill it rather than
        /// replace it.
        /// </summary>
        public List<string> DataItems = new List<string>();

        IEnumerable<EcdisObjects> placesList = new List<EcdisObjects>();
        /// <summary>
        /// Names in the order of placesList, fixed at construction, so an index here is an index
        /// into placesList even after DataItems is filtered.
        /// </summary>
        List<string> placesNameList = new List<string>();

        public EcdisObjects SelectedObject { get; set; }
        public string SelectedPlace { get; set; }

        DbObjects DbObj;

        public Places(string folder)
        {
            DbFolder = folder;
            DataItems.Clear();
            DbObj = new DbObjects(folder);
            placesList = DbObj.GetPlaces();
            foreach (var item in placesList)
            {
                DataItems.Add(item.ObjectName);
                placesNameList.Add(item.ObjectName);
            }
        }

        public EcdisObjects GetPlace(string selected)
        {
            // A name not in the list gives index -1, which ElementAt rejects with
            // ArgumentOutOfRangeException. Duplicate names resolve to the first.
            return placesList.ElementAt(placesNameList.FindIndex(s => s == selected));
        }

        /// <summary>
        /// Keeps only entries with Object "TEXTS" and Type 1 whose name contains the filter,
        /// ignoring case, and sorts them by name, as the list was when the dialog opened.
        /// </summary>
        internal void GetFilteredPlaces(string filter)
        {
            // Filters the full placesList each time, so a shorter filter brings entries back.
            var filtered = placesList.Where(s => s.Object == "TEXTS" && s.Type == 1 && s.ObjectName.ToUpper().Contains(filter.ToUpper())).OrderBy(s => s.ObjectName);
            DataItems.Clear();
            foreach (var item in filtered)
            {
                DataItems.Add(item.ObjectName);
            }
        }
    }


    /// <summary>
    /// ID is assigned by the database on insert.
    /// </summary>
    [Table("AnchorPorts")]
    public class AnchorPorts
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string name { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
        public string color { get; set; }
        public string place { get; set; }
        public string waterway { get; set; }
        public string contact { get; set; }
        public string address { get; set; }
        public string website { get; set; }
        public string email { get; set; }
       
       
        /// <summary>
        /// sqlite-net builds rows through a public parameterless constructor, so this one has to
        /// stay.
        /// </summary>
        public AnchorPorts() { }

    }


}
