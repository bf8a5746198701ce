using System.Linq;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS message 6 - Binary addressed message
    /// </summary>
    public class AisMessage_6 : AisMessage
    {
        /// <summary>
        /// Parses an AIS message 6 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>
        /// 

        public AisFunctionMessage Data { get; set; }

        public AisRetransmitFlag RetransmitFlag { get; set; }

        public uint DestinationId { get; set; }

        public byte SequenceNumber { get; set; }

        /// <summary>
        /// Bit 38 onward: a 2-bit sequence number, a 30-bit destination id, then a 1-bit retransmit
        /// flag. Application data starts at bit 72.
        /// </summary>
        public static AisMessage_6 Parse(byte[] msgBytes)
        {
            AisMessage_6 tmpMessage = new AisMessage_6();
            tmpMessage.SequenceNumber = StringHelper.GetByte(msgBytes, 38, 39);
            tmpMessage.DestinationId = StringHelper.GetUInt(msgBytes, 40, 40 + 29);
            tmpMessage.RetransmitFlag = (AisRetransmitFlag)StringHelper.GetUInt(msgBytes, 70, 70);

            // msgBytes holds one 6-bit symbol per byte, so Length * 6 is the payload length in
            // bits. Data stays null unless there are bits past 72.
            if (msgBytes.Length * 6 > 72)
            {
                tmpMessage.Data = AisFunctionMessage.Parse(msgBytes, 72);
            }
            else
                tmpMessage.Data = null;
            return tmpMessage;

           
        }

    }
}
