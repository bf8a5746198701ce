using System.Linq;
using System.Text;

namespace Teldanor.Tools.NMEA
{
    public class AisMessage_12 : AisMessage
    {
        /// <summary>
        /// Parses an AIS message 12 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>

        public AisRetransmitFlag RetransmitFlag { get; set; }

        public uint DestinationId { get; set; }

        public byte SequenceNumber { get; set; }

        public string SafetyText { get; set; }


        /// <summary>
        /// fillBits is passed on so padding bits at the end of the text are not decoded as
        /// characters.
        /// </summary>
        public static AisMessage_12 Parse(byte[] msgBytes, int fillBits)
        {
            AisMessage_12 tmpMessage = new AisMessage_12();
            // The header layout matches message 6: sequence number, destination id and retransmit
            // flag.
            tmpMessage.SequenceNumber = (byte)StringHelper.GetUInt(msgBytes, 38, 39);
            tmpMessage.DestinationId = StringHelper.GetUInt(msgBytes, 40, 40 + 29);
            tmpMessage.RetransmitFlag = (AisRetransmitFlag)StringHelper.GetUInt(msgBytes, 70, 70);
            // Text starts at bit 72 and is up to 936 bits long, which is 156 six-bit characters.
            tmpMessage.SafetyText = StringHelper.GetString(msgBytes, 72, 72 + 936 - 1, fillBits);

            return tmpMessage;
        }
    }
}
