/*
 * Decodes a group assignment command: two positions, then station and ship type selectors, then
 * mode, reporting interval and quiet time. Positions are held raw and converted to degrees by the
 * getters, as in AisMessage_22.
 */
using System.Linq;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS message 23 - Group Assignment Command
    /// </summary>
    public class AisMessage_23 : AisMessage
    {
        /// <summary>
        /// Parses an AIS message 23 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>

        public double Longitude1 { get { return (double)AisLongitude1 / 10 / 60; } }

        /// <summary>
        /// Divides by 10 and by 60, so a raw 600 reads as 1.0 degree.
        /// </summary>
        public double Latitude1 { get { return (double)AisLatitude1 / 10 / 60; } }

        public int AisLongitude1 { get; set; }

        public int AisLatitude1 { get; set; }

        public double Longitude2 { get { return (double)AisLongitude2 / 10 / 60; } }

        public double Latitude2 { get { return (double)AisLatitude2 / 10 / 60; } }

        public int AisLongitude2 { get; set; }

        public int AisLatitude2 { get; set; }

        public int QuietTime { get; set; }

        public int ReportingInterval { get; set; }

        public int TxRxMode { get; set; }

        public int TypeOfShip { get; set; }

        public int StationType { get; set; }

        public static AisMessage_23 Parse(byte[] msgBytes)
        {
            AisMessage_23 tmpMessage = new AisMessage_23();
            tmpMessage.AisLongitude1 = StringHelper.GetInt(msgBytes, 40, 57);
            // 40 + 18 = 58 to 74, which is 17 bits. The second longitude then runs 75 to 92 and
            // the second latitude 93 to 109.
            tmpMessage.AisLatitude1 = StringHelper.GetInt(msgBytes, 40 + 18, 40 + 18 + 16);
            tmpMessage.AisLongitude2 = StringHelper.GetInt(msgBytes, 40 + 18 + 17, 40 + 18 + 17 + 17);
            tmpMessage.AisLatitude2 = StringHelper.GetInt(msgBytes, 93, 109);
            tmpMessage.StationType = (int)StringHelper.GetUInt(msgBytes, 110, 113);
            tmpMessage.TypeOfShip = (int)StringHelper.GetUInt(msgBytes, 114, 121);
            // 40 + 69 + 31 + 4 = 144, so bits 122 to 143 are skipped and the mode takes 144 and
            // 145.
            tmpMessage.TxRxMode = (int)StringHelper.GetUInt(msgBytes, 40 + 69 + 31 + 4, 40 + 69 + 31 + 5);
            // Reporting interval is 146 to 149 and quiet time 150 to 153, four bits each.
            tmpMessage.ReportingInterval = (int)StringHelper.GetUInt(msgBytes, 40 + 69 + 31 + 6, 40 + 69 + 31 + 6 + 3);
            tmpMessage.QuietTime = (int)StringHelper.GetUInt(msgBytes, 40 + 69 + 31 + 6 + 4, 40 + 69 + 31 + 6 + 4 + 3);
            return tmpMessage;
        }
    }
}
