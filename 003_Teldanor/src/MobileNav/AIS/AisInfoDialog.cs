/*
 * Shows AIS targets in a dialog: a list of MMSI numbers, plus text fields with identity, position,
 * motion, voyage and cargo data for the chosen target. The caller sets ListItems before the view
 * is built. OnCreateView turns each target into a parcelable copy and keeps that list in the same
 * order as the MMSI strings given to the adapter, so a clicked row position indexes straight into
 * it. OnSaveInstanceState stores the parcelable list under "ListItemsKey". When the dialog is
 * recreated with ListItems unset, OnCreateView rebuilds both lists from that bundle. SetAisInfo
 * fills the fields, opening a ship type database in the folder OnCreateView computed so it can
 * turn numeric type codes into descriptions.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.IO;
using Android.Runtime;
using SQLite;
using Teldanor.Mobile.AIS;
using Teldanor.Mobile.MobileNav;
using ParseViewerData;

namespace Teldanor.MobileNav.AIS
{
    /// <summary>
    /// Holds a database folder path and a selected target; the constructor only stores the folder.
    /// </summary>
    public class AisInfo
    {
        public string DbFolder { get; set; }
        AisDB DbObj;
        public AIS_NMEA SelectedTarget { get; set; }
        public AisInfo(string folder)
        {
            DbFolder = folder;
        }
    }
    //REF: FAN-024 part b
    public class AisInfoDialog : Android.Support.V4.App.DialogFragment
    {
        /// <summary>
        /// The Android theme passed to SetStyle in OnResume.
        /// </summary>
        private const int AlertDialogStyle = Android.Resource.Style.ThemeDeviceDefaultDialog;

        Button Button_ok;
        ListView aisInfoMmsiList;
        /// <summary>
        /// Targets to show, set by the caller before the view is created; null after the system
        /// recreates the dialog, which makes OnCreateView read the saved bundle instead.
        /// </summary>
        public IList<AIS_NMEA> ListItems{get;set;}
        IList<string> mmsiList;
        /// <summary>
        /// Parcelable copies of the targets in the same order as mmsiList, so a list position
        /// selects the matching entry; this is also the list written to the bundle.
        /// </summary>
        IList<AIS_NMEA_Parcelable> ListParcelableItems;
        TextView txtMMSI;
        TextView txtCallSign;
        TextView txtImo;
        TextView txtAISName;
        TextView txtWidth;
        TextView txtLength;
        TextView txtLat;
        TextView txtLon;
        TextView txtCog;
        TextView txtSog;
        TextView txtRot;
        TextView txtLastSeen;
        TextView txtTypeOfShip;
        TextView lblTypeOfShip;
        TextView txtDraught;
        TextView txtHeight;
        TextView txtDestination;
        TextView txtEta;
        TextView txtPob;
        TextView txtNavStat;
        TextView txtHazardousCargo;
        TextView txtLoaded;
        TextView txtBlueSign;
        public SQLite.SQLiteConnection ReadSqlConn;
        string TeldanorFolder = "";
        /// <summary>
        /// Database folder set in OnCreateView and read by SetAisInfo, so SetAisInfo must not run
        /// before the view is created.
        /// </summary>
        string dbfolder = "";
        AisDB aisDB;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            string caption = GetString(Resource.String.AisTargetInfo);
                
            Dialog.Window.SetTitle(caption);

            TeldanorFolder = Global.TeldanorFolder.AbsolutePath + "/";
            // With an AbsolutePath of /x/files, TeldanorFolder becomes /x/files/ and dbfolder
            // becomes /x/files/db/.
            dbfolder = TeldanorFolder + "db/";

            View view = inflater.Inflate(Resource.Layout.layoutAisInfo, container, true);
            aisInfoMmsiList = view.FindViewById<ListView>(Resource.Id.aisInfoMmsiList);
            Button_ok = view.FindViewById<Button>(Resource.Id.Button_ok);
            Button_ok.Click += Button_ok_Click;
            mmsiList = new List<string>();
            ListParcelableItems = new List<AIS_NMEA_Parcelable>();
            // Null means there is no caller data, as after the system recreates the dialog, so the
            // targets come from the bundle written by OnSaveInstanceState.
            if(ListItems==null)
            {
                // A saved bundle must exist on this path, or savedInstanceState is null.
                System.Collections.IList temp = savedInstanceState.GetParcelableArrayList("ListItemsKey");
                ListParcelableItems = convertToList(temp);
                foreach (AIS_NMEA_Parcelable dis in ListParcelableItems)
                {
                    mmsiList.Add(dis.UserId.ToString());
                }
            }
            else
            {
                foreach (AIS_NMEA dis in ListItems)
                {
                    mmsiList.Add(dis.UserId.ToString());
                    // Both lists are appended in the same step, which keeps their indexes aligned.
                    ListParcelableItems.Add(convertToParcelable(dis));
                }
            }
            aisInfoMmsiList.Adapter = new ArrayAdapter<string>(this.Activity, Resource.Layout.listitem_text, mmsiList);
            aisInfoMmsiList.ItemClick += aisInfoMmsiList_ItemClick;
            txtMMSI = view.FindViewById<TextView>(Resource.Id.txtMMSI);
            txtCallSign = view.FindViewById<TextView>(Resource.Id.txtCallSign);
            txtImo = view.FindViewById<TextView>(Resource.Id.txtImo);
            txtAISName = view.FindViewById<TextView>(Resource.Id.txtAISName);
            txtWidth = view.FindViewById<TextView>(Resource.Id.txtWidth);
            txtLength = view.FindViewById<TextView>(Resource.Id.txtLength);
            txtLat = view.FindViewById<TextView>(Resource.Id.txtLat);
            txtLon = view.FindViewById<TextView>(Resource.Id.txtLon);
            txtCog = view.FindViewById<TextView>(Resource.Id.txtCog);
            txtSog = view.FindViewById<TextView>(Resource.Id.txtSog);
            txtRot = view.FindViewById<TextView>(Resource.Id.txtRot);
            txtLastSeen = view.FindViewById<TextView>(Resource.Id.txtLastSeen);
            txtTypeOfShip = view.FindViewById<TextView>(Resource.Id.txtTypeOfShip);
            lblTypeOfShip = view.FindViewById<TextView>(Resource.Id.lblTypeOfShip);
            txtDraught = view.FindViewById<TextView>(Resource.Id.txtDraught);
            txtHeight = view.FindViewById<TextView>(Resource.Id.txtHeight);
            txtDestination = view.FindViewById<TextView>(Resource.Id.txtDestination);
            txtEta = view.FindViewById<TextView>(Resource.Id.txtEta);
            txtPob = view.FindViewById<TextView>(Resource.Id.txtPob);
            txtNavStat = view.FindViewById<TextView>(Resource.Id.txtNavStat);
            txtHazardousCargo = view.FindViewById<TextView>(Resource.Id.txtHazardousCargo);
            txtLoaded = view.FindViewById<TextView>(Resource.Id.txtLoaded);
            txtBlueSign = view.FindViewById<TextView>(Resource.Id.txtBlueSign);

            
            // The first target is shown at once; an empty list leaves every field at its layout
            // default.
            if (ListParcelableItems.Count > 0)
            {
                SetAisInfo(ListParcelableItems[0]);
            }
            return view;
        }
        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutParcelableArrayList("ListItemsKey", convertToParcelableList(ListParcelableItems));
            base.OnSaveInstanceState(outState);
        }

        private AIS_NMEA_Parcelable convertToParcelable(AIS_NMEA ais_nmea)
        {
            // Copies each field of the AIS record into the parcelable form so it can go into a
            // Bundle; the arguments are positional, so their order must match that constructor's
            // parameters.
            return new AIS_NMEA_Parcelable(ais_nmea.Id,ais_nmea.LastSeen,ais_nmea.UserId,ais_nmea.Latitude,ais_nmea.Longitude,ais_nmea.Cog,ais_nmea.Sog,ais_nmea.CallSign,ais_nmea.Destination,ais_nmea.Name,ais_nmea.TypeOfShipInland,ais_nmea.TypeOfShipImo,ais_nmea.IMO,ais_nmea.NavigationalStatus,ais_nmea.BlueSign,ais_nmea.Rot,ais_nmea.TimeStamp,ais_nmea.TrueHeading,ais_nmea.Width,ais_nmea.Lenght,ais_nmea.PosrefA,ais_nmea.PosrefB,ais_nmea.PosrefC,ais_nmea.PosrefD,ais_nmea.Depth,ais_nmea.Height,ais_nmea.Eta,ais_nmea.Persons,ais_nmea.DangerousCargo,ais_nmea.Loaded,ais_nmea.Update);
        }

        /// <summary>
        /// Re-types the list as IParcelable, the element type PutParcelableArrayList takes; the
        /// entries are the same objects.
        /// </summary>
        private IList<IParcelable> convertToParcelableList(IList<AIS_NMEA_Parcelable> anpList)
        {
            IList<IParcelable> parcelables = new List<IParcelable>();
            foreach(AIS_NMEA_Parcelable anp in anpList)
            {
                parcelables.Add(anp);
            }
            return parcelables;
        }
        private IList<AIS_NMEA_Parcelable> convertToList(System.Collections.IList list)
        {
            IList<AIS_NMEA_Parcelable> anpList = new List<AIS_NMEA_Parcelable>();
            foreach(var individual in list)
            {
                // The as-cast turns an element of any other type into a null entry instead of
                // dropping it, so the result has the same count as the input.
                anpList.Add(individual as AIS_NMEA_Parcelable);
            }
            return anpList;
        }

        public Stream serializeList(IList<AIS_NMEA> list)
        {
            Stream streamOutput = new MemoryStream();
            var formatter = new System.Xml.Serialization.XmlSerializer(typeof(List<string>));
            formatter.Serialize(streamOutput, mmsiList);
            return streamOutput;
        }

        private void aisInfoMmsiList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position indexes ListParcelableItems directly, relying on the adapter holding
            // mmsiList in the same order.
            SetAisInfo(ListParcelableItems[e.Position]);
        }

        public void SetAisInfo(AIS_NMEA_Parcelable selectedItem)
        {
            // Opened on each call and closed at the end; it supplies descriptions for the numeric
            // ship type codes below.
            ShipTypeDb shipTypes = new ShipTypeDb(dbfolder); //Create ShipTypeDB connection
            shipTypes.OpenConnection();


            // Nullable fields are blanked when the chosen target lacks them, so they do not keep
            // showing the previously selected target's values.
            if (selectedItem.UserId != null)
            {
                txtMMSI.Text = selectedItem.UserId.ToString();
            }
            else
            {
                txtMMSI.Text = "";
            }
            if (selectedItem.CallSign != null)
            {
                txtCallSign.Text = selectedItem.CallSign;
            }
            else
            {
                txtCallSign.Text = "";
            }

            if (selectedItem.IMO != null)
            {
                txtImo.Text = selectedItem.IMO;
            }
            else
            {
                txtImo.Text = "";
            }
            if (selectedItem.Name != null)
            {
                txtAISName.Text = selectedItem.Name.ToString();
            }
            else
            {
                txtAISName.Text = "";
            }
            txtWidth.Text = selectedItem.Width.ToString();
            txtLength.Text = selectedItem.Lenght.ToString();
            // The Converters helpers format position, course, speed and rate of turn into display
            // strings.
            txtLat.Text = Converters.ToLatitudeString(selectedItem.Latitude);
            txtLon.Text = Converters.ToLongitudeString(selectedItem.Longitude);
            txtCog.Text = Converters.ToCogString(selectedItem.Cog);
            txtSog.Text = Converters.ToSogString(selectedItem.Sog);
            txtRot.Text = Converters.ToRotString(selectedItem.Rot);
            if (selectedItem.LastSeen != null)
            {
                txtLastSeen.Text = selectedItem.LastSeen.ToString();
            }

            // The inland (ERI) code takes precedence. A target with TypeOfShipInland 5 and
            // TypeOfShipImo 3 shows the ERI description. The IMO code is used only when the inland
            // code is 0 or less, and with both at 0 or less the field is left empty.
            if (selectedItem.TypeOfShipInland > 0)
            {
                lblTypeOfShip.Text = "Type of ship (ERI)";
                txtTypeOfShip.Text = shipTypes.FindShipTypeEri(selectedItem.TypeOfShipInland).Description;
            }
            else if (selectedItem.TypeOfShipImo > 0)
            {
                lblTypeOfShip.Text = "Type of ship (IMO)";
                txtTypeOfShip.Text = shipTypes.FindShipTypeImo(selectedItem.TypeOfShipImo).Description;
            }
            else
            {
                lblTypeOfShip.Text = "Type of ship";
                txtTypeOfShip.Text = "";
            }

            txtDraught.Text = selectedItem.Depth.ToString();
            txtHeight.Text = selectedItem.Height.ToString();
            if (selectedItem.Destination != null)
            {
                txtDestination.Text = selectedItem.Destination;
            }
            else
            {
                txtDestination.Text = "";
            }
            if (selectedItem.Eta != null)
            {
                txtEta.Text = selectedItem.Eta;
            }
            else
            {
                txtEta.Text = "";
            }
            txtPob.Text = selectedItem.Persons.ToString();
            // Numeric status codes are cast to enums and shown by member name; a value with no
            // matching member prints as its number.
            txtNavStat.Text = ((Teldanor.Tools.NMEA.AisNavigationalStatus)selectedItem.NavigationalStatus).ToString();
            txtHazardousCargo.Text = ((Teldanor.Tools.NMEA.AisHazardousCargo)selectedItem.DangerousCargo).ToString();
            txtLoaded.Text = ((Teldanor.Tools.NMEA.AisLoadStatus)selectedItem.Loaded).ToString();
            txtBlueSign.Text = ((Teldanor.Tools.NMEA.AisBlueSign)selectedItem.BlueSign).ToString();
            // Closes the connection opened at the top of this method.
            shipTypes.ReadSqlConn.Close();
        }

        private void Button_ok_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }

        public override void OnResume()
        {
            // Sizes the dialog window to its content each time the fragment resumes.
            Dialog.Window.SetLayout(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
            SetStyle((int)DialogFragmentStyle.Normal, AlertDialogStyle);

            base.OnResume();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Detaches the OK handler when disposing so the button no longer refers to this
                // fragment.
                Button_ok.Click -= Button_ok_Click;
            }
        }

    }
}
