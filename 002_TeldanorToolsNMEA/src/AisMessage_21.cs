/*
 * Decodes an aids-to-navigation report. Type, name, position, reference distances, fixing device,
 * timestamp and status flags sit at fixed bit ranges from 38 to 270. An optional name extension
 * follows when the payload is long enough, and the fill-bit count is passed only for that trailing
 * extension.
 */
using System.Linq;
using System.Text;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS message 21 - Aids-to-navigation report
    /// </summary>
    public class AisMessage_21 : ALatLonMessage
    {
        /// <summary>
        /// Parses an AIS message 21 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>

        public ushort PosrefD { get; set; }

        public ushort PosrefC { get; set; }

        public ushort PosrefB { get; set; }

        public ushort PosrefA { get; set; } // A Distance in m

        public string NameExtension { get; set; }

        public AisAssignedModeFlag AssignedModeFlag { get; set; }

        public AisVirtualAtoNFlag VirtualFlag { get; set; }

        public AisRAIMFlag RaimFlag { get; set; }

        public byte Status { get; set; }

        public AisAtoNOffPositionIndicator OffPositionIndicator { get; set; }

        public byte TimeStamp { get; set; }

        public AisTypeOfElectronicPositionFixingDevice PositionFixingDevice { get; set; }

        public AisPositionAccuracy PositionAccuracy { get; set; }

        public AisTypeOfAtoN TypeOfA2N { get; set; }

        public string Name { get; set; }

        public static AisMessage_21 Parse(byte[] msgBytes, int fillBits)
        {
            AisMessage_21 tmpMessage = new AisMessage_21();
            // Five bits, 38 to 42. The name follows in the 120 bits from 43 to 162.
            tmpMessage.TypeOfA2N = (AisTypeOfAtoN)StringHelper.GetByte(msgBytes, 38, 42);
            tmpMessage.Name = StringHelper.GetString(msgBytes, 43, 43 + 119);
            tmpMessage.PositionAccuracy = (AisPositionAccuracy)StringHelper.GetByte(msgBytes, 163, 163);
            // Same widths as in the position reports: 28 bits of longitude and 27 bits of
            // latitude, kept raw.
            tmpMessage.AisLongitude = StringHelper.GetInt(msgBytes, 164, 191);
            tmpMessage.AisLatitude = StringHelper.GetInt(msgBytes, 192, 218);
            tmpMessage.PosrefA = (ushort)StringHelper.GetUInt(msgBytes, 219, 227);
            tmpMessage.PosrefB = (ushort)StringHelper.GetUInt(msgBytes, 228, 236);
            tmpMessage.PosrefC = (ushort)StringHelper.GetUInt(msgBytes, 237, 242);
            tmpMessage.PosrefD = (ushort)StringHelper.GetUInt(msgBytes, 243, 248);
            tmpMessage.PositionFixingDevice = (AisTypeOfElectronicPositionFixingDevice)StringHelper.GetByte(msgBytes, 249, 252);
            tmpMessage.TimeStamp = StringHelper.GetByte(msgBytes, 253, 258);
            tmpMessage.OffPositionIndicator = (AisAtoNOffPositionIndicator)StringHelper.GetByte(msgBytes, 259, 259);
            // 260 + 7 ends at 267, so the status is 8 bits.
            tmpMessage.Status = StringHelper.GetByte(msgBytes, 260, 260 + 7);
            tmpMessage.RaimFlag = (AisRAIMFlag)StringHelper.GetByte(msgBytes, 268, 268);
            tmpMessage.VirtualFlag = (AisVirtualAtoNFlag)StringHelper.GetByte(msgBytes, 269, 269);
            tmpMessage.AssignedModeFlag = (AisAssignedModeFlag)StringHelper.GetByte(msgBytes, 270, 270);

            // Length × 6 is the payload in bits. A 45-value payload is exactly 270 bits, fails the
            // test and leaves NameExtension null. With 46 values there are 276 bits, and the
            // extension is read.
            if (msgBytes.Length * 6 > 270)
            {
                // Bit 271 is skipped. The extension range 272 to 355 is passed together with
                // fillBits.
                tmpMessage.NameExtension = StringHelper.GetString(msgBytes, 272, 355, fillBits);
            }

            return tmpMessage;
        }
    }
}
