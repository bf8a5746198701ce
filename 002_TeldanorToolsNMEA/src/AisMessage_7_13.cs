using System.Linq;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS message 7 or 13 - binary or safty related acknowledge
    /// </summary>
    public class AisMessage_7_13 : AisMessage
    {
        /// <summary>
        /// Parses an AIS message 7 or 13 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>
        public int DestinationID4 { get; set; }
        public int DestinationID3 { get; set; }
        public int DestinationID2 { get; set; }
        public int DestinationID1 { get; set; }
        public int SequenceNr1 { get; set; }
        public int SequenceNr2 { get; set; }
        public int SequenceNr3 { get; set; }
        public int SequenceNr4 { get; set; }


        /// <summary>
        /// Up to four 30-bit destination ids follow, each followed by a 2-bit sequence number, in
        /// blocks of 32 bits starting at bit 40.
        /// </summary>
        public static AisMessage_7_13 Parse(byte[] msgBytes)
        {
            AisMessage_7_13 tmpMessage = new AisMessage_7_13();
            // Ids are read as unsigned and then cast to int. A 30-bit value always fits in an int.
            tmpMessage.DestinationID1 = (int)StringHelper.GetULong(msgBytes, 40, 69);
            tmpMessage.SequenceNr1 = (int)StringHelper.GetUInt(msgBytes, 70, 71);
            tmpMessage.DestinationID2 = (int)StringHelper.GetULong(msgBytes, 72, 101);
            tmpMessage.SequenceNr2 = (int)StringHelper.GetUInt(msgBytes, 102, 103);
            tmpMessage.DestinationID3 = (int)StringHelper.GetULong(msgBytes, 104, 133);
            tmpMessage.SequenceNr3 = (int)StringHelper.GetUInt(msgBytes, 134, 135);
            tmpMessage.DestinationID4 = (int)StringHelper.GetULong(msgBytes, 136, 165);
            tmpMessage.SequenceNr4 = (int)StringHelper.GetUInt(msgBytes, 166, 167);
            return tmpMessage;
        }
    }
}
