/*
 * Decodes an extended class B position report at fixed bit positions. The first block, from bit 46
 * to 138, matches AisMessage_18 field for field. After it come the name, ship type, the four
 * reference distances, the fixing device and three flags, all stored raw.
 */
using System.Linq;
using System.Text;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS message 19 - Extended class B equipment position report
    /// </summary>
    public class AisMessage_19 : AAISShipPositionMessage
    {
        /// <summary>
        /// Parses an AIS message 19 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>

        public AisAssignedModeFlag AssignedModeFlag { get; set; }

        public string Name { get; set; }

        public AisDTEFlag Dte { get; set; }

        public byte TypeOfShip { get; set; }

        public AisTypeOfElectronicPositionFixingDevice PositionFixingDevice { get; set; }

        public ushort PosrefD { get; set; }

        public ushort PosrefC { get; set; }

        public ushort PosrefB { get; set; }

        public ushort PosrefA { get; set; }

        /// <summary>
        /// Takes no fill-bit count, unlike AisMessage_21, so the name is read with the plain
        /// GetString overload.
        /// </summary>
        public static AisMessage_19 Parse(byte[] msgBytes)
        {
            AisMessage_19 tmpMessage = new AisMessage_19();
            tmpMessage.AisSog = (ushort)StringHelper.GetUInt(msgBytes, 46, 55);
            tmpMessage.PositionAccuracy = (AisPositionAccuracy)StringHelper.GetByte(msgBytes, 56, 56);
            tmpMessage.AisLongitude = StringHelper.GetInt(msgBytes, 57, 84);
            tmpMessage.AisLatitude = StringHelper.GetInt(msgBytes, 85, 111);
            tmpMessage.AisCog = (ushort)StringHelper.GetUInt(msgBytes, 112, 123);
            tmpMessage.TrueHeading = (ushort)StringHelper.GetUInt(msgBytes, 124, 132);
            tmpMessage.TimeStamp = StringHelper.GetByte(msgBytes, 133, 138);
            // Bits 139 to 142 are skipped. The name occupies the 120 bits from 143 to 262.
            tmpMessage.Name = StringHelper.GetString(msgBytes, 143, 262);
            // 263 + 7 ends at 270, so this is an 8-bit field.
            tmpMessage.TypeOfShip = StringHelper.GetByte(msgBytes, 263, 263 + 7);
            // The four reference values take 9, 9, 6 and 6 bits, from 271 through 300.
            tmpMessage.PosrefA = (ushort)StringHelper.GetUInt(msgBytes, 271, 279);
            tmpMessage.PosrefB = (ushort)StringHelper.GetUInt(msgBytes, 280, 288);
            tmpMessage.PosrefC = (ushort)StringHelper.GetUInt(msgBytes, 289, 294);
            tmpMessage.PosrefD = (ushort)StringHelper.GetUInt(msgBytes, 295, 300);
            // Four bits, 301 to 304. The three one-bit flags follow at 305, 306 and 307, the last
            // bit read.
            tmpMessage.PositionFixingDevice = (AisTypeOfElectronicPositionFixingDevice)StringHelper.GetByte(msgBytes, 301, 304);
            tmpMessage.RaimFlag = (AisRAIMFlag)StringHelper.GetByte(msgBytes, 305, 305);
            tmpMessage.Dte = (AisDTEFlag)StringHelper.GetByte(msgBytes, 306, 306);
            tmpMessage.AssignedModeFlag = (AisAssignedModeFlag)StringHelper.GetByte(msgBytes, 307, 307);
            return tmpMessage;
        }
    }
}
