namespace Teldanor.AIS
{
  /// <summary>
  /// How often the transponder reports; it lives beside Teldanor.AIS.Types so that it does not
  /// clash with the app's ReportingRate table row.
  /// </summary>
  public enum ReportingRate
  {
    AutonomousMode = 0
  }
}
