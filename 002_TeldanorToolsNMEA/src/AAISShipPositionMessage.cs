namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// Adds the accuracy, RAIM and time-stamp fields shared by the position reports.
    /// </summary>
    public class AAISShipPositionMessage : AHeadingMessage
    {

        /// <summary>
        /// gets the RAIM flag
        /// </summary>
        public AisRAIMFlag RaimFlag { get; set; }

        /// <summary>
        /// gets the position Accuracy
        /// </summary>
        public AisPositionAccuracy PositionAccuracy { get; set; }

        /// <summary>
        ///     Info: that's the Universal Time Coordinated second value, so, (0-59)
        /// </summary>
        public byte TimeStamp { get; set; }

        public AAISShipPositionMessage()
        { }
    }
}
