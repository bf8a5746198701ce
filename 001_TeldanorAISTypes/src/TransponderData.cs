/*
 * Holds one transponder's static, voyage and inland data as properties, each backed by a private
 * field, and raises ChangedAisData on every assignment through RaiseChangedEvent. The constructor
 * fills every property with a neutral value, so the compare methods and FromOther can read nested
 * objects without null checks. The five Compare methods each check one group of properties against
 * another instance and together cover every settable property. FromOther copies all settable
 * properties from another instance and clones the two nested objects, so the instances share
 * nothing mutable. The bow and port antenna properties are derived from ship length or beam and
 * the stored back or starboard offsets.
 */
using System;

namespace Teldanor.AIS.Types
{
    /// <summary>Class for exchanging transponder data.</summary>
    public class TransponderData
    {
        /// <summary>
        /// Backing fields are set only through the properties, except inside the getters, so every
        /// change raises ChangedAisData.
        /// </summary>
        private bool _inlandMode;
        private bool _externalGPS;
        private bool _acrSilentMode;
        private ReportingRate _reportingRate;
        private double _draught;
        private double _airDraught;
        private NavigationalStatus _navigationStatus;
        private short _assistingTugs;
        private BlueSign _blueSign;
        private int _shipType;
        private int _shipTypeInland;
        private HazardousCargo _hazardousCargo;
        private LoadStatus _loadStatus;
        /// <summary>
        /// PersonsOnBoard and ETA are mutable objects, so changing their members through the
        /// getter, such as PersonsOnBoard.Crew, raises no ChangedAisData; only assigning a new
        /// object does.
        /// </summary>
        private PersonsOnBoard _personsOnBoard;
        private string _destination;
        private ETA _eta;
        private string _mmsi;
        private string _newMmsi;
        private int _imo;
        private string _eri;
        private string _callsign;
        private string _shipName;
        private double _shipLength;
        private double _shipBeam;
        /// <summary>
        /// The four antenna offsets are nullable; a null offset makes the matching bow or port
        /// property return null.
        /// </summary>
        private double? _internalAntennaFromBack;
        private double? _internalAntennaFromStarboard;
        private double? _externalAntennaFromBack;
        private double? _externalAntennaFromStarboard;

        /// <summary>Called when data has changed.</summary>
        public event OnChangedAisData ChangedAisData;
        
        /// <summary>The vessels operate in inland mode.</summary>
        public bool InlandMode
        {
            get { return _inlandMode; }
            // No setter checks whether the value changed, so assigning the same value still raises
            // ChangedAisData.
            set { _inlandMode = value; RaiseChangedEvent(); }
        }

        /// <summary>External GPS is connected.</summary>
        public bool ExternalGPS
        {
            get { return _externalGPS; }
            set { _externalGPS = value; RaiseChangedEvent(); }
        }

        /// <summary>Reporint rate.</summary>
		public ReportingRate  ReportingRate
        {
            get { return _reportingRate; }
            set { _reportingRate = value; RaiseChangedEvent(); }
        }

        /// <summary>Draught<para /></summary>
        public double Draught
        {
            get { return _draught; }
            set { _draught = value; RaiseChangedEvent(); }
        }

        /// <summary>Air Draught<para /></summary>
        public double AirDraught
        {
            get { return _airDraught; }
            set { _airDraught = value; RaiseChangedEvent(); }
        }

        /// <summary>Navigational Status<para /></summary>
        public NavigationalStatus NavigationStatus
        {
            get { return _navigationStatus; }
            set { _navigationStatus = value; RaiseChangedEvent(); }
        }

        /// <summary>number of assisting tugs</summary>
        public short AssistingTugs
        {
            get { return _assistingTugs; }
            set { _assistingTugs = value; RaiseChangedEvent(); }
        }

        /// <summary>BlueSign<para /></summary>
        public BlueSign BlueSign
        {
            get { return _blueSign; }
            set { _blueSign = value; RaiseChangedEvent(); }
        }

        /// <summary>ShipType</summary>
        public int ShipType
        {
            get { return _shipType; }
            set { _shipType = value; RaiseChangedEvent(); }
        }

        /// <summary>ShipType Inland</summary>
        public int ShipTypeInland
        {
            get { return _shipTypeInland; }
            set { _shipTypeInland = value; RaiseChangedEvent(); }
        }

        /// <summary>Hazardous Cargo<para /></summary>
		public HazardousCargo HazardousCargo
        {
            get { return _hazardousCargo; }
            set { _hazardousCargo = value; RaiseChangedEvent(); }
        }

        /// <summary>Load Status<para /></summary>
		public LoadStatus Loaded
        {
            get { return _loadStatus; }
            set { _loadStatus = value; RaiseChangedEvent(); }
        }

        /// <summary>Persons On Board Status<para /></summary>
        public PersonsOnBoard PersonsOnBoard
        {
            get { return _personsOnBoard; }
            set { _personsOnBoard = value; RaiseChangedEvent(); }
        }

        /// <summary>destination</summary>
        public string Destination
        {
            get { return _destination; }
            set { _destination = value; RaiseChangedEvent(); }
        }

        /// <summary>Estimated Time of Arrival<para /></summary>
        public ETA ETA
        {
            get { return _eta; }
            set { _eta = value; RaiseChangedEvent(); }
        }       

        /// <summary>eri certificate number</summary>
        public string ERI
        {
            get { return _eri; }
            set { _eri = value; RaiseChangedEvent(); }
        }

        /// <summary>user id (mmsi)</summary>
        public string MMSI
        {
            get { return _mmsi; }
            set { _mmsi = value; RaiseChangedEvent(); }
        }

        /// <summary>(new) mmsi</summary>
        public string NewMMSI
        {
            get { return _newMmsi; }
            set { _newMmsi = value; RaiseChangedEvent(); }
        }

        /// <summary>imo number</summary>
        public int IMO
        {
            get { return _imo; }
            set { _imo = value; RaiseChangedEvent(); }
        }

        /// <summary>callsign of radio station</summary>
        public string CallSign
        {
            get { return _callsign; }
            set { _callsign = value; RaiseChangedEvent(); }
        }

        /// <summary>name of vessel</summary>
        public string ShipName
        {
            get { return _shipName; }
            set { _shipName = value; RaiseChangedEvent(); }
        }

        /// <summary>Length of vessel</summary>
        public double ShipLength
        {
            get { return _shipLength; }
            set { _shipLength = value; RaiseChangedEvent(); }
        }


        /// <summary>Breadth of vessel</summary>
        public double ShipBeam
        {
            get { return _shipBeam; }
            set { _shipBeam = value; RaiseChangedEvent(); }
        }


        /// <summary>Internal antenna from the back of the vessel</summary>
        public double? InternalAntennaFromBack
        {
            get { return _internalAntennaFromBack; }
            set { _internalAntennaFromBack = value; RaiseChangedEvent(); }
        }


        /// <summary>Internal antenna from the starboard of the vessel</summary>
        public double? InternalAntennaFromStarboard
        {
            get { return _internalAntennaFromStarboard; }
            set { _internalAntennaFromStarboard = value; RaiseChangedEvent(); }
        }


        /// <summary>External antenna from the back of the vessel</summary>
        public double? ExternalAntennaFromBack
        {
            get { return _externalAntennaFromBack; }
            set { _externalAntennaFromBack = value; RaiseChangedEvent(); }
        }


        /// <summary>External antenna from the starboard of the vessel</summary>
        public double? ExternalAntennaFromStarboard
        {
            get { return _externalAntennaFromStarboard; }
            set { _externalAntennaFromStarboard = value; RaiseChangedEvent(); }
        }

        /// <summary>ACR silent mode is activated.</summary>
        public bool ACRSilentMode
        {
            get { return _acrSilentMode; }
            set { _acrSilentMode = value; RaiseChangedEvent(); }
        }

        /// <summary>inits the data</summary>
        public TransponderData()
        {
            // Every setter raises the event here too, but nothing can have subscribed while the
            // constructor runs, so RaiseChangedEvent finds no handler and nothing fires.
            InlandMode = true;
            ExternalGPS = false;
            ReportingRate = ReportingRate.AutonomousMode;
            Draught = 0.0;
            AirDraught=0.0;
            NavigationStatus = NavigationalStatus.NotDefined;
            AssistingTugs = 0;
            BlueSign = BlueSign.NotAvailable;
            ShipType = 0;
            ShipTypeInland =0;
            HazardousCargo = HazardousCargo.Unknown;
            Loaded = LoadStatus.NotAvailable;            
            PersonsOnBoard = new PersonsOnBoard();
            // These member assignments change the new PersonsOnBoard object directly and raise no
            // event; they repeat the zeros its own constructor already set.
            PersonsOnBoard.Crew = 0;
            PersonsOnBoard.Staff = 0;
            PersonsOnBoard.Passengers = 0;            
            Destination="";
            ERI = "";
            MMSI="";
            NewMMSI = "";
            IMO =0;
            CallSign="";
            ShipName="";
            ShipLength=0.0;
            ShipBeam=0.0;
            // Offsets start at 0.0, not null, so the bow and port properties of a new instance
            // return ShipLength and ShipBeam, which are both 0.0.
            InternalAntennaFromBack = 0.0;
            InternalAntennaFromStarboard = 0.0;
            ExternalAntennaFromBack = 0.0;
            ExternalAntennaFromStarboard = 0.0;
            ACRSilentMode = false;
            // As with PersonsOnBoard, the following assignments go straight to the nested ETA and
            // repeat its default zeros.
            ETA = new ETA();
            ETA.Day = 0;
            ETA.Month = 0;
            ETA.Hour = 0;
            ETA.Minutes = 0;
        }

        /// <summary>Compares the VSD part with another TransponderData class</summary>
        public bool CompareVSD(TransponderData other)
        {
            // Each step uses &&, so once r is false the remaining comparisons are skipped. Both
            // instances must be non-null and have non-null ETA and PersonsOnBoard, because
            // ETA.Equals and PersonsOnBoard.Equals read the members of their argument.
            bool r = true;
            r = r && ETA.Equals(other.ETA);
            r = r && (Destination == other.Destination);
            r = r && (PersonsOnBoard.Equals(other.PersonsOnBoard));
            // Doubles are compared exactly, so 2.5 and 2.5000001 count as different; the same
            // holds for every double compared in this class.
            r = r && Draught == other.Draught;
            // Only the seagoing ShipType belongs to this group; ShipTypeInland is checked by
            // CompareIWWSSD.
            r = r && ShipType == other.ShipType;
            r = r && NavigationStatus == other.NavigationStatus;
            return r;
        }

        /// <summary>Compares the SSD part with another TransponderData class</summary>
        public bool CompareSSD(TransponderData other)
        {
            bool r = true;
            r = r && (CallSign == other.CallSign);
            r = r && (ShipName == other.ShipName);
            // Lifted equality on double? counts two nulls as equal and a null against any number,
            // including 0.0, as unequal.
            r = r && (InternalAntennaFromBack == other.InternalAntennaFromBack);
            r = r && (InternalAntennaFromStarboard == other.InternalAntennaFromStarboard);
            r = r && (ExternalAntennaFromBack == other.ExternalAntennaFromBack);
            r = r && (ExternalAntennaFromStarboard == other.ExternalAntennaFromStarboard);
            r = r && (ExternalGPS == other.ExternalGPS);
            return r;
        }

        /// <summary>Compares the Inland VSD part with another TransponderData class</summary>
        public bool CompareIWWVSD(TransponderData other)
        {
            bool r = true;
            // Draught and PersonsOnBoard are checked here and also in CompareVSD, so a change to
            // either makes both groups report a difference.
            r = r && (ReportingRate == other.ReportingRate);
            r = r && (BlueSign == other.BlueSign);
            r = r && (HazardousCargo == other.HazardousCargo);
            r = r && (Loaded == other.Loaded);
            r = r && (Draught == other.Draught);
            r = r && (AirDraught == other.AirDraught);
            r = r && (AssistingTugs == other.AssistingTugs);
            r = r && (PersonsOnBoard.Equals(other.PersonsOnBoard));
            return r;
        }

        /// <summary>Compares the Inland SSD part with another TransponderData class</summary>
        public bool CompareIWWSSD(TransponderData other)
        {
            bool r = true;
            // ERI, MMSI and the other strings use ordinal, case-sensitive string equality, so
            // "abc" and "ABC" differ.
            r = r && (ERI == other.ERI);
            r = r && (ShipTypeInland == other.ShipTypeInland);
            r = r && (ShipLength == other.ShipLength);
            r = r && (ShipBeam == other.ShipBeam);            
            return r;
        }


        /// <summary>Compares the Transponder specific part with another TransponderData class</summary>
        public bool CompareTransponderSpecific(TransponderData other)
        {
            bool r = true;
            // This group holds the identity and mode properties; ACRSilentMode and InlandMode
            // belong to no other group.
            r = r && (MMSI == other.MMSI);
            r = r && (NewMMSI == other.NewMMSI);
            r = r && (IMO == other.IMO);
            r = r && (InlandMode == other.InlandMode);
            r = r && (ACRSilentMode == other.ACRSilentMode);
            return r;
        }


        /// <summary>Internal antenna from the bow of the vessel</summary>
        public double? InternalAntennaFromBow
        {
            get 
            {
                if (InternalAntennaFromBack == null) { return null; };
                // The null case has already returned, so the difference is never null and the ??
                // never applies. Example: ShipLength 110.0 and InternalAntennaFromBack 20.0 give
                // 90.0.
                return ShipLength - InternalAntennaFromBack ?? 0.0; 
            }
        }

        /// <summary>Internal antenna from the port side of the vessel</summary>
        public double? InternalAntennaFromPortBeam
        {
            get 
            {
                if (InternalAntennaFromStarboard == null) { return null; }
                // Same pattern against the beam: ShipBeam 11.4 and InternalAntennaFromStarboard
                // 3.0 give 8.4. A starboard offset larger than the beam gives a negative result,
                // since nothing clamps it.
                return ShipBeam - InternalAntennaFromStarboard ?? 0.0; 
            }
        }

        /// <summary>External antenna from the bow of the vessel</summary>
        public double? ExternalAntennaFromBow
        {
            get 
            {
                if (ExternalAntennaFromBack == null) { return null; }
                // Uses the external back offset against ShipLength; with the defaults of 0.0 it
                // returns ShipLength unchanged.
                return ShipLength - ExternalAntennaFromBack ?? 0.0; 
            }
        }

        /// <summary>External antenna from the port side of the vessel</summary>
        public double? ExternalAntennaFromPortBeam
        {
            get
            {
                if (ExternalAntennaFromStarboard == null) { return null; }
                // Uses the external starboard offset against ShipBeam and returns null only when
                // that offset is null.
                return ShipBeam - ExternalAntennaFromStarboard ?? 0.0; 
            }
        }

        /// <summary>Copies data from another transponder data.</summary>
        public void FromOther(TransponderData other)
        {
            // Every setter here raises ChangedAisData, so one copy fires the
            // event many times. Handlers can see a half-copied state in between. The other
            // instance must not be null.
            InlandMode = other.InlandMode;
            ExternalGPS = other.ExternalGPS;
            ReportingRate = other.ReportingRate;
            Draught = other.Draught;
            AirDraught = other.AirDraught;
            NavigationStatus = other.NavigationStatus;
            AssistingTugs = other.AssistingTugs;
            BlueSign = other.BlueSign;
            ShipType = other.ShipType;
            ShipTypeInland = other.ShipTypeInland;
            HazardousCargo = other.HazardousCargo;
            Loaded = other.Loaded;
            // Cloning gives this instance its own PersonsOnBoard, so later changes to the source's
            // crew or passenger counts do not show up here; other.PersonsOnBoard must not be null.
            PersonsOnBoard = (PersonsOnBoard)other.PersonsOnBoard.Clone();
            Destination = other.Destination;
            // ETA is cloned for the same reason; its Clone copies the four short fields into a new
            // ETA.
            ETA = (ETA)other.ETA.Clone();
            // Strings are immutable, so the remaining strings and the value-type properties can be
            // assigned directly without sharing anything mutable.
            ERI = other.ERI;
            MMSI = other.MMSI;
            NewMMSI = other.NewMMSI;
            IMO = other.IMO;
            CallSign = other.CallSign;
            ShipName = other.ShipName;
            ShipLength = other.ShipLength;
            ShipBeam = other.ShipBeam;
            InternalAntennaFromBack = other.InternalAntennaFromBack;
            InternalAntennaFromStarboard = other.InternalAntennaFromStarboard;
            ExternalAntennaFromBack = other.ExternalAntennaFromBack;
            ExternalAntennaFromStarboard = other.ExternalAntennaFromStarboard;
            ACRSilentMode = other.ACRSilentMode;
        }

        /// <summary>Raise ChangedAISData Events.</summary>
        private void RaiseChangedEvent()
        {
            // With no subscriber the event field is null and nothing happens, which is what keeps
            // the constructor's assignments silent.
            if (ChangedAisData != null)
            {
                // Handlers get no arguments and no hint of which property changed, so they must
                // read the properties they need from this instance again.
                ChangedAisData();
            }
        }
    }
}
