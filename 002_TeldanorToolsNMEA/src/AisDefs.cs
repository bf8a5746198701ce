/*
 * Enums for the coded fields of decoded AIS messages and of their inland binary payloads, each
 * member named for one code of its field. Most use byte as their underlying type, but
 * AisHazardousCargo, AisLoadStatus and AltitudeSensor use int. A cast from a field value keeps the
 * code either way. Only the storage size and the type needed for an explicit conversion differ.
 */
namespace Teldanor.Tools.NMEA
{
  // The decoded field codes, with the same members and values as their counterparts in
  // Teldanor.AIS.Types; the underlying number is the code sent in the message.

  public enum AisTypeOfElectronicPositionFixingDevice : byte
  {
    /// <summary>
    /// A code with no member here, such as 10, still casts without error and gives an unnamed
    /// value, so Enum.IsDefined is needed to tell it apart from the named ones.
    /// </summary>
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

  public enum AisNavigationalStatus : byte
  {
    /// <summary>
    /// All sixteen codes of the 4-bit field are named, so any value read from it casts to a member;
    /// 15 marks a status that is not defined.
    /// </summary>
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

  public enum AisBlueSign : byte
  {
    /// <summary>
    /// Code 3 has no member and casts to an unnamed value.
    /// </summary>
    NotAvailable = 0,
    NotEngagedInSpecialManoevre = 1,
    EngagedInSpecialManoevre = 2,
  }

  public enum AisPositionAccuracy : byte
  {
    low     = 0,
    high    = 1
  }

  public enum AisHazardousCargo
  {
    BlueConesAndLights0 = 0,
    BlueConesAndLights1 = 1,
    BlueConesAndLights2 = 2,
    BlueConesAndLights3 = 3,
    BFlag = 4,
    Unknown = 5
  }

  public enum AisLoadStatus
  {
    NotAvailable = 0,
    Loaded = 1,
    Unloaded = 2
  }

  public enum AisLockBridgeTerminalStatus : byte
  {
    /// <summary>
    /// Every code of the 2-bit field has a member.
    /// </summary>
    Operational = 0,
    LimitedOperation = 1,
    OutOfOrder = 2,
    NotAvailable = 3
  }

  public enum AisAtoNOffPositionIndicator : byte
  {
    OnPosition = 0,
    OffPosition = 1
  }

  /// <summary>
  /// Type of aid to navigation (ITU-R M.1371, message 21).
  /// </summary>
  public enum AisTypeOfAtoN : byte
  {
    /// <summary>
    /// Code 4 is named Spare and names no kind of mark; each of the 32 codes of the 5-bit field has
    /// a member.
    /// </summary>
    NotSpecified = 0,
    ReferencePoint = 1,
    RACON = 2,
    FixedStructureOffShore = 3,
    Spare = 4,
    LightWithoutSectors = 5,
    LightWithSectors = 6,
    LeadingLightFront = 7,
    LeadingLightRear = 8,
    BeaconCardinalN = 9,
    BeaconCardinalE = 10,
    BeaconCardinalS = 11,
    BeaconCardinalW = 12,
    BeaconPortHand = 13,
    BeaconStarboardHand = 14,
    BeaconPreferredChannelPortHand = 15,
    BeaconPreferredChannelStarboardHand = 16,
    BeaconIsolatedDanger = 17,
    BeaconSafeWater = 18,
    BeaconSpecialMark = 19,
    CardinalMarkN = 20,
    CardinalMarkE = 21,
    CardinalMarkS = 22,
    CardinalMarkW = 23,
    PortHandMark = 24,
    StarboardHandMark = 25,
    PreferredChannelPortHand = 26,
    PreferredChannelStarboardHand = 27,
    IsolatedDanger = 28,
    SafeWater = 29,
    SpecialMark = 30,
    LightVessel = 31
  }

  public enum AisPowerMode : byte
  {
    /// <summary>
    /// The sense runs against the numbers: code 0 is high power and 1 is low.
    /// </summary>
    High = 0,
    Low = 1
  }

  public enum AisQualityInformation : byte
  {
    Low = 0,
    High = 1
  }

  public enum AisTxRxMode : byte
  {
    /// <summary>
    /// Codes above 2 have no member.
    /// </summary>
    TxABRxAB = 0,
    TxARxAB = 1,
    TxBRxAB = 2
  }

  public enum AisChannelBandwith : byte
  {
    DefaultBandWidth = 0,
    SpareBandWidth = 1
  }

  public enum AisClassBUnitFlag : byte
  {
    SOTDMA = 0,
    CS = 1
  }

  public enum AisClassBDisplayFlag : byte
  {
    NoDisplayAvailable = 0,
    IntegratedDisplay = 1
  }

  public enum AisClassBBandFlag : byte
  {
    OnlyUpperMarineBand = 0,
    WholeMarineBand = 1
  }

  public enum AisClassBMessage22Flag : byte
  {
    NoFrequencyManagement = 0,
    FrequencyManagementThroughMessage22 = 1
  }

  public enum AisClassBDSCFlag : byte
  {
    NoDSCFunctionality = 0,
    HasDSCFunctionality = 1
  }

  public enum AisAssignedModeFlag : byte
  {
    AutonomousAndContinuousMode = 0,
    AssignedMode = 1
  }

  public enum AisCommunicationStateSelectorFlag : byte
  {
    SOTDMA = 0,
    ITDMA = 1
  }

  public enum AisRAIMFlag : byte
  {
    NotInUse = 0,
    InUse = 1
  }

  public enum AisDTEFlag : byte
  {
    /// <summary>
    /// Code 0 means available and 1 not available, the reverse of most flags here where 1 is the
    /// positive case.
    /// </summary>
    Available = 0,
    NotAvailable = 1
  }

  public enum AisVirtualAtoNFlag : byte
  {
    RealAtoN = 0,
    VirtualAtoN = 1
  }

  public enum AltitudeSensor
  {
    GNSS        = 0,
    Barometric  = 1,
  }

  public enum AisDestinationIndicator : byte
  {
    BroadCast = 0,
    Addressed = 1
  }

  public enum AisBinaryDataFlag : byte
  {
    UnstructuredBinaryData = 0,
    StructuredBinaryData = 1
  }

  public enum AisRetransmitFlag : byte
  {
    NoRetransmit = 0,
    Retransmitted = 1
  }

  public enum AisWeatherType : byte
  {
    /// <summary>
    /// Since 0 is Unknown, default(AisWeatherType) and a zeroed field both read as Unknown rather
    /// than as a kind of weather.
    /// </summary>
    Unknown = 0,
    Wind = 1,
    Rain = 2,
    SnowAndIce = 3,
    ThunderStorm = 4,
    Fog = 5,
    LowTemperature = 6,
    HighTemperature = 7,
    Flood = 8,
    FireInTheForests = 9
  }

  public enum AisWeatherClasification : byte
  {
    /// <summary>
    /// 0 is Unknown here as well, so an unset classification never reads as Slight.
    /// </summary>
    Unknown = 0,
    Slight = 1,
    Medium = 2,
    Heavy = 3
  }

  /// <summary>
  /// Wind direction of an inland EMMA warning (DAC 200, FI 23).
  /// </summary>
  public enum AisWindDirection : byte
  {
    /// <summary>
    /// Codes 1 to 8 go clockwise from North in eighths of the compass, 45 degrees apart.
    /// </summary>
    Unknown = 0,
    North = 1,
    NorthEast = 2,
    East = 3,
    SouthEast = 4,
    South = 5,
    SouthWest = 6,
    West = 7,
    NorthWest = 8
  }

  public enum AisDirectionOfImpact : byte
  {
    /// <summary>
    /// As in the other warning enums, 0 is Unknown, so default(AisDirectionOfImpact) reads Unknown.
    /// </summary>
    Unknown = 0,
    Upstream = 1,
    Downstream = 2,
    ToTheLeftBank = 3,
    ToTheRightBank = 4,
  }
}
