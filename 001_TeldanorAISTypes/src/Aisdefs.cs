/*
 * Defines the numeric codes this AIS library uses for position-fixing devices, navigational
 * status, station kinds, cargo and load states, position limits, many one-bit flags and waterway
 * weather reports. Most enums are byte-backed, so a small decoded integer can be cast straight to
 * a named member. PositionLimits, StationType and a few others use the default int type. In C#,
 * casting a number that has no listed member still succeeds and yields an unnamed value, so
 * callers must check it with Enum.IsDefined or a range test.
 */
namespace Teldanor.AIS.Types
{
  /// <summary>
  /// Codes 0 through 9 are named: 0 means the device type is undefined and 9 is a named unused
  /// code.
  /// </summary>
  public enum TypeOfElectronicPositionFixingDevice : byte
  {
    Undefine       = 0,
    GPS            = 1,
    GLONASS        = 2,
    GPSGLONASSCombo= 3,
    Loran_C        = 4,
    Chayka         = 5,
    IntegratedNavigationSystem = 6,
    Surveyed       = 7,
    Galileo        = 8,
    NotUsed        = 9,
  }

  /// <summary>
  /// Codes 0 to 15 are all named, so every 4-bit value maps to a member. Codes 11 to 14 are
  /// reserved placeholders and 15 means not defined.
  /// </summary>
  public enum NavigationalStatus : byte
  {
    UnderWayUsingEngine = 0,
    AtAnchor = 1,
    NotUnderCommand = 2,
    RestrictedManouvrability = 3,
    ConstrainedByHerDraught = 4,
    Moored = 5,
    Aground = 6,
    EngagedInFishing = 7,
    UnderWaySailing = 8,
    ReservedForSpecialCargoHSC = 9,
    ReservedForSpecialCargoWIG = 10,
    Reserved1 = 11,
    Reserved2 = 12,
    Reserved3 = 13,
    Reserved4 = 14,
    NotDefined = 15
  }

  public enum BlueSign : byte
  {
    NotAvailable = 0,
    NotEngagedInSpecialManoevre = 1,
    EngagedInSpecialManoevre = 2,
  }

  /// <summary>
  /// Coordinates are scaled by 600000 per degree, which is 1/10000 of a minute. For example, 90
  /// degrees becomes 54,000,000 and 180 becomes 108,000,000. Each not-available marker sits one
  /// degree past its valid maximum, so a range check against MaxLat or MaxLon separates it from a
  /// real position.
  /// </summary>
  public enum PositionLimits
  {
    MinLon = -180 * 600000,
    MinLat = -90 * 600000,
    MaxLat = 90 * 600000,
    NotAvailableLat = 91 * 600000, // this value indicate that the postion of the boat is invalid
    MaxLon = 180 * 600000,
    NotAvailableLon = 181 * 600000, // this value indicate that the postion of the boat is invalid
  }

  /// <summary>
  /// Not byte-backed: codes 0 to 10 are named, with 1 and 10 reserved and 7 to 9 kept for regional
  /// use.
  /// </summary>
  public enum StationType
  {
    AllTypesOfMobiles = 0,
    ReservedForFutureUse1 = 1,
    AllTypesOfClassBMobiles = 2,
    SARAirbornMobileStation = 3,
    AtoNStation = 4,
    ClassBShipBornMobileStation = 5,
    InlandWaterways = 6,
    RegionalUse1 = 7,
    RegionalUse2 = 8,
    RegionalUse3 = 9,
    ForFutureuse2 = 10
  }

  public enum HazardousCargo
  {
    BlueConesAndLights0 = 0,
    BlueConesAndLights1 = 1,
    BlueConesAndLights2 = 2,
    BlueConesAndLights3 = 3,
    BFlag = 4,
    Unknown = 5
  }

  public enum LoadStatus
  {
    NotAvailable = 0,
    Loaded = 1,
    Unloaded = 2
  }

  public enum LockBridgeTerminalStatus : byte
  {
    Operational = 0,
    LimitedOperation = 1,
    OutOfOrder = 2,
    NotAvailable = 3
  }

  public enum AtoNOffpositionIndicator : byte
  {
    OnPosition = 0,
    OffPosition = 1
  }

  public enum PowerMode : byte
  {
    High = 0,
    Low = 1
  }

  public enum QualityInformation : byte
  {
    Low = 0,
    High = 1
  }

  public enum TxRxMode : byte
  {
    TxABRxAB = 0,
    TxARxAB = 1,
    TxBRxAB = 2
  }

  public enum ChannelBandwith : byte
  {
    DefaultBandWidth = 0,
    SpareBandWidth = 1
  }

  /// <summary>
  /// This enum and the flag enums that follow each name only the codes 0 and 1, matching a single
  /// bit.
  /// </summary>
  public enum ClassBUnitFlag : byte
  {
    SOTDMA = 0,
    CS = 1
  }

  public enum ClassBDisplayFlag : byte
  {
    NoDisplayAvailable = 0,
    IntegratedDisplay = 1
  }

  public enum ClassBBandFlag : byte
  {
    OnlyUpperMarineBand = 0,
    WholeMarineBand = 1
  }

  public enum ClassBMessage22Flag : byte
  {
    NoFrequencyManagement = 0,
    FrequencyManagementThroughMessage22 = 1
  }
  
  public enum AssignedModeFlag : byte
  { 
      AutonomousAndContinuousMode = 0,
      AssignedMode = 1
  }

  public enum CommunicationStateSelectorFlag : byte
  {
    SOTDMA = 0,
    ITDMA = 1
  }

  public enum RaimFlag : byte
  {
    NotInUse = 0,
    InUse = 1
  }

  public enum DTEFlag : byte
  {
    Available = 0,
    NotAvailable = 1
  }

  public enum VirtualAtoNFlag : byte
  {
    RealAtoN = 0,
    VirtualAtoN = 1
  }

  public enum AltitudeSensor
  {
    GNSS        = 0,
    Barometric  = 1,
  } 

  public enum DestinationIndicator : byte
  {
    BroadCast = 0,
    Addressed = 1
  }

  public enum BinaryDataFlag : byte
  {
    UnstructuredBinaryData = 0,
    StructuredBinaryData = 1
  }

  public enum RetransmitFlag : byte
  {
    NoRetransmit = 0,
    Retransmitted = 1
  }

  #region waterways
  public enum ClassBDSCFlag : byte
  {
    NoDSCFunctionality = 0,
    HasDSCFunctionality = 1
  }

  public enum AisWeatherType : byte
    {
    Unknown = 0,
    Wind = 1,
    Rain =2,
    SnowAndIce = 3,
    ThunderStorm = 4,
    Fog = 5,
    LowTemperature =6,
    HighTemperature = 7,
    Flood = 8,
    FireInTheForests = 9
    }
  /// <summary>
  /// Severity runs from 0 to 3, and 0 means unknown, as it does in the weather type and impact
  /// direction enums.
  /// </summary>
  public enum WeatherClasification : byte
  {
    Unknown = 0,
    Slight = 1,
    Medium =2,
    Heavy = 3
  }
  public enum DirectionOfImpact : byte
  {
    Unknown = 0,
    Upstream = 1,
    Downstream = 2,
    ToTheLeftBank = 3,
    ToTheRightBank = 4,
  }

  #endregion
}
