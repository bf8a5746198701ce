/*
 * Decodes part B: ship type, vendor id, call sign and four position reference distances, all at
 * fixed bit positions starting at 40.
 */
using System;
using System.Text;

namespace Teldanor.Tools.NMEA
{
    public class AisMessage_24_PartB : AisMessage_24_Part
    {
        public String VendorId { get; set; }
        public Int32 TypeOfShip { get; set; }
        public String CallSign { get; set; }
        public int PosrefD { get; set; }
        public int PosrefC { get; set; }
        public int PosrefB { get; set; }
        public int PosrefA { get; set; }

        public static AisMessage_24_Part Parse(byte[] msgBytes)
        {
            AisMessage_24_PartB message = new AisMessage_24_PartB();
            message.TypeOfShip = (Int32)StringHelper.GetUInt(msgBytes, 40, 47);
            // 42 bits each, which gives seven six-bit characters for both the vendor id and the
            // call sign.
            message.VendorId = StringHelper.GetString(msgBytes, 48, 89);
            message.CallSign = StringHelper.GetString(msgBytes, 90, 131);
            // A and B take nine bits each (0–511), and C and D take six bits each (0–63).
            message.PosrefA = (Int32)StringHelper.GetUInt(msgBytes, 132, 140);
            message.PosrefB = (Int32)StringHelper.GetUInt(msgBytes, 141, 149);
            message.PosrefC = (Int32)StringHelper.GetUInt(msgBytes, 150, 155);
            message.PosrefD = (Int32)StringHelper.GetUInt(msgBytes, 156, 161);

            return message;
        }
    }
}
