/*
 * Decodes a country code and four gauge readings from a message into properties. Parse reads each
 * field through StringHelper at fixed positions counted from offset, beginning 16 past it. Each
 * gauge is an ID, then a one-position sign flag, then a magnitude.
 */
using System.Text;

namespace Teldanor.Tools.NMEA
{
    public class AisFunctionMessage200_24 : AisFunctionMessage
    {
        public string UNCountryCode { get; set; }
        public ushort GaugeID1 { get; set; }
        public short GaugeValue1 { get; set; }
        public ushort GaugeID2 { get; set; }
        public short GaugeValue2 { get; set; }
        public ushort GaugeID3 { get; set; }
        public short GaugeValue3 { get; set; }
        public ushort GaugeID4 { get; set; }
        public short GaugeValue4 { get; set; }

        public static AisFunctionMessage200_24 Parse(byte[] msgBytes, int offset)
        {
            AisFunctionMessage200_24 result = new AisFunctionMessage200_24();
            
            result.UNCountryCode = StringHelper.GetString(msgBytes,offset+16,offset+27);
            result.GaugeID1 = (ushort)StringHelper.GetUInt(msgBytes, offset+28, offset+38);
            // The sign is read before the magnitude but applied only after it, so the cast to
            // short happens on the unsigned value first.
            int Sign = StringHelper.GetByte(msgBytes, offset+39, offset+39);
            result.GaugeValue1 = (short)StringHelper.GetUInt(msgBytes, offset+40, offset+52);
            // A flag of 0 negates the magnitude; any other flag leaves it positive. For example,
            // flag 0 with magnitude 150 gives -150, and flag 1 gives 150.
            if (Sign == 0) result.GaugeValue1 = (short)(result.GaugeValue1 * -1);
            // Gauges 2 to 4 repeat the same ID, sign and value layout, each starting 25 positions
            // after the one before (28, 53, 78, 103).
            result.GaugeID2 = (ushort)StringHelper.GetUInt(msgBytes, offset+53, offset+63);
            Sign = StringHelper.GetByte(msgBytes, offset+64, offset+64);
            result.GaugeValue2 = (short)StringHelper.GetUInt(msgBytes, offset+65, offset+77);
            if (Sign == 0) result.GaugeValue2 = (short)(result.GaugeValue2 * -1);
            result.GaugeID3 = (ushort)StringHelper.GetUInt(msgBytes, offset+78, offset+88);
            Sign = StringHelper.GetByte(msgBytes, offset+89, offset+89);
            result.GaugeValue3 = (short)StringHelper.GetUInt(msgBytes, offset+90, offset+102);
            if (Sign == 0) result.GaugeValue3 = (short)(result.GaugeValue3 * -1);
            result.GaugeID4 = (ushort)StringHelper.GetUInt(msgBytes, offset+103, offset+113);
            Sign = StringHelper.GetByte(msgBytes, offset+114, offset+114);
            result.GaugeValue4 = (short)StringHelper.GetUInt(msgBytes, offset+115, offset+127);
            if (Sign == 0) result.GaugeValue4 = (short)(result.GaugeValue4 * -1);

            return result;
        }
    }
}
