/*
 * Decodes a signal's position, form, orientation, direction of impact and light status from a
 * message. Parse reads each field at fixed positions counted from offset, starting 16 past it.
 */
namespace Teldanor.Tools.NMEA
{
    public class AisFunctionMessage200_40 : AisFunctionMessage
    {
        /// <summary>
        /// The raw value is in ten-thousandths of a minute, so it is divided by 10000 and then by
        /// 60 on each read. For example, 600000 gives 60 minutes, which is 1.0 degree.
        /// </summary>
        public double SignalLongitude { get { return SignalAisLongitude / 10000.0 / 60.0; } }
        public double SignalLatitude { get { return SignalAisLatitude / 10000.0 / 60.0; } }
        public int SignalAisLongitude { get; set; }
        public int SignalAisLatitude { get; set; }
        public byte SignalForm { get; set; }
        public ushort SignalOrientation { get; set; }
        public AisDirectionOfImpact DirectionOfImpact { get; set; }
        public uint LightStatus { get; set; }

        public static AisFunctionMessage200_40 Parse(byte[] msgBytes, int offset)
        {
            AisFunctionMessage200_40 result = new AisFunctionMessage200_40();

            // The coordinates use GetInt rather than GetUInt, so they can be negative.
            result.SignalAisLongitude = StringHelper.GetInt(msgBytes, offset + 16, offset + 43);
            result.SignalAisLatitude = StringHelper.GetInt(msgBytes, offset + 44, offset + 70);
            result.SignalForm = StringHelper.GetByte(msgBytes, offset + 71, offset + 74);
            result.SignalOrientation = (ushort)StringHelper.GetUInt(msgBytes, offset + 75, offset + 83);
            // The enum cast does not validate, so a value with no named member is kept as a bare
            // number.
            result.DirectionOfImpact = (AisDirectionOfImpact)StringHelper.GetByte(msgBytes, offset + 84, offset + 86);
            result.LightStatus = StringHelper.GetUInt(msgBytes, offset + 87, offset + 116);
            return result;
        }

    }
}
