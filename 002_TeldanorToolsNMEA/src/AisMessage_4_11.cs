/*
 * Decodes a base station report or UTC/date response with one shared layout. A UTC date and time,
 * position accuracy, position, fixing device, RAIM flag and communication state sit at fixed bit
 * ranges. A protected copy constructor lets a derived type start from an already parsed instance.
 */
using System.Linq;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS message 4 or 11 - base station report, UTC/date response
    /// </summary>
    public class AisMessage_4_11 : ALatLonMessage
    {
        /// <summary>
        /// Parses an AIS message 4 or 11 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>

        public AisMessage_4_11()
        {

        }

        /// <summary>
        /// Copies the ten properties declared in this class. AisLongitude and AisLatitude from the
        /// base class are not copied here, so a derived type has to set them itself.
        /// </summary>
        protected AisMessage_4_11(AisMessage_4_11 source)
        {
            this.RaimFlag = source.RaimFlag;
            this.PositionAccuracy = source.PositionAccuracy;
            this.CommunicationState = source.CommunicationState;
            this.PositionFixingDevice = source.PositionFixingDevice;
            this.UtcMinute = source.UtcMinute;
            this.UtcSecond = source.UtcSecond;
            this.UtcHour = source.UtcHour;
            this.UtcDay = source.UtcDay;
            this.UtcMonth = source.UtcMonth;
            this.UtcYear = source.UtcYear;
        }
        public AisRAIMFlag RaimFlag { get; set; } 
        public AisPositionAccuracy PositionAccuracy { get; set; }
        public int CommunicationState { get; set; }
        public AisTypeOfElectronicPositionFixingDevice PositionFixingDevice { get; set; }
        public byte UtcSecond { get; set; }
        public byte UtcMinute { get; set; }
        public byte UtcHour { get; set; }
        public byte UtcDay { get; set; }
        public byte UtcMonth { get; set; }
        public ushort UtcYear { get; set; }

        public static AisMessage_4_11 Parse(byte[] msgBytes)
        {
            AisMessage_4_11 tmpMessage = new AisMessage_4_11();
            // 14 bits, 38 to 51, allow years up to 16383. Month takes the next 4 bits.
            tmpMessage.UtcYear = (ushort)StringHelper.GetUInt(msgBytes, 38, 51);
            tmpMessage.UtcMonth = StringHelper.GetByte(msgBytes, 52, 55);
            // 56 + 4, and 56 + 5 to 56 + 9, give day 56–60 and hour 61–65, 5 bits each. Minute and
            // second take 6 bits each.
            tmpMessage.UtcDay = StringHelper.GetByte(msgBytes, 56, 56 + 4);
            tmpMessage.UtcHour = StringHelper.GetByte(msgBytes, 56 + 5, 56 + 9);
            tmpMessage.UtcMinute = StringHelper.GetByte(msgBytes, 66, 71);
            tmpMessage.UtcSecond = StringHelper.GetByte(msgBytes, 72, 77);
            tmpMessage.PositionAccuracy = (AisPositionAccuracy)StringHelper.GetByte(msgBytes, 78, 78);
            // A 28-bit longitude from 79 to 106 and a 27-bit latitude from 107 to 133, both kept
            // raw.
            tmpMessage.AisLongitude = StringHelper.GetInt(msgBytes, 79, 106);
            tmpMessage.AisLatitude = StringHelper.GetInt(msgBytes, 107, 133);
            tmpMessage.PositionFixingDevice = (AisTypeOfElectronicPositionFixingDevice)StringHelper.GetByte(msgBytes, 134, 137);
            // Bits 138 to 147 are skipped. RAIM is at bit 148, then a 19-bit communication state.
            tmpMessage.RaimFlag = (AisRAIMFlag)StringHelper.GetUInt(msgBytes, 148, 148);
            // 19 bits, 149 to 167, stored as one raw number.
            tmpMessage.CommunicationState = (int)StringHelper.GetUInt(msgBytes, 149, 167);
            
            return tmpMessage;
        }
    }
}
