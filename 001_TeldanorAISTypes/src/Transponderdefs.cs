using Teldanor.AIS;

namespace Teldanor.AIS.Types
{
  /// <summary>
  /// Receives one complete marine sentence as text for output.
  /// </summary>
  public delegate void OnWriteNmea(string nmea);
  public delegate string OnGetLanguage(int languageId);
  public delegate void OnChangedAisData();

  public enum TransponderState
  {
    Writing     = 0,
    Reading     = 1,
    Ready       = 2
  }
  // transponder data 
  // 0 = from User defined value 
  // 1 = from Transponder 
  // 2 = from both User & Transponder 
  // 3 = Unchanged of internal previous recording 
  public enum TransponderDataState
  {
    User = 0,
    Transponder = 1,
    Both = 2,
    Unchanged = 3
  }

  // TransponderType 
  // 0 NOT INITIALIZED 
  // 1 ACR/NAUTICAST 
  // 2 SAAB 
  // 3 ALPHATRON 
  // 4 L3 COM PROTEC 
  // 5 FURUNO-II 
  // 6 SRT 
  // 7 Kongsberg 
  // 8 Kongsberg300
  // 9 SaabR5
  public enum TransponderType
  {
    NotInitialized  = 0,
    AcrNauticast    = 1,
    Saab            = 2,
    Alphatron       = 3,
    L3Protec        = 4,
    Furuno          = 5,
    Srt             = 6,
    Kongsberg       = 7,
    Kongsberg300    = 8,
    SaabR5          = 9
  }

  public enum sPositionAccuracy : byte
  {
    low     = 0,
    high    = 1
  }

}
