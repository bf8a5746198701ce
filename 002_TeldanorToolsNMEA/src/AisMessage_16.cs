using System.Linq;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS message 16 - assigned mode command
    /// </summary>
    public class AisMessage_16 : AisMessage
    {
        /// <summary>
        /// Parses an AIS message 16 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>

        public ushort IncrementB { get; set; }

        public ushort OffsetB { get; set; }

        public uint DestinationIdB { get; set; }

        public ushort IncrementA { get; set; }

        public ushort OffsetA { get; set; }

        public uint DestinationIdA { get; set; }

        /// <summary>
        /// Destination A uses bits 40 to 91. Destination B follows only in the longer form of the
        /// message.
        /// </summary>
        public static AisMessage_16 Parse(byte[] msgBytes)
        {
            AisMessage_16 tmpMessage = new AisMessage_16();
            tmpMessage.DestinationIdA = StringHelper.GetUInt(msgBytes, 40, 69);
            tmpMessage.OffsetA = (ushort)StringHelper.GetUInt(msgBytes, 70, 81);
            tmpMessage.IncrementA = (ushort)StringHelper.GetUInt(msgBytes, 82, 91);
            // Length * 6 is the bit count. Beyond the 96 bits of the short form, the second
            // destination block is taken to be present.
            if (msgBytes.Length * 6 > 96)
            {
                tmpMessage.DestinationIdB = StringHelper.GetUInt(msgBytes, 92, 121);
                tmpMessage.OffsetB = (ushort)StringHelper.GetUInt(msgBytes, 122, 133);
                tmpMessage.IncrementB = (ushort)StringHelper.GetUInt(msgBytes, 134, 143);
            }
            else
            {
                // In the short form the B fields are set to zero. Zero means no second
                // destination, not a real id.
                tmpMessage.DestinationIdB = 0;
                tmpMessage.OffsetB = 0;
                tmpMessage.IncrementB = 0;
            }
            return tmpMessage;
        }
    }
}
