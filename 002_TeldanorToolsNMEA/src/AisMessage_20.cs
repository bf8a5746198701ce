/*
 * Decodes a data link management message made of four reservation blocks of 30 bits each, the
 * first starting at bit 40. Each block holds a 12-bit offset number, a 4-bit number of slots, a
 * 3-bit timeout and an 11-bit increment. Block n therefore starts at 40 + 30 × (n − 1).
 */
using System.Linq;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS message 20 - Data link management
    /// </summary>
    public class AisMessage_20 : AisMessage
    {
        /// <summary>
        /// Parses an AIS message 20 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>

        public ushort Increment4 { get; set; }

        /// <summary>
        /// The properties are declared from block 4 down to block 1. The digit in each name is the
        /// block number.
        /// </summary>
        public byte TimeOut4 { get; set; }

        public byte NumberOfSlots4 { get; set; }

        public ushort OffsetNumber4 { get; set; }

        public ushort Increment3 { get; set; }

        public byte TimeOut3 { get; set; }

        public byte NumberOfSlots3 { get; set; }

        public ushort OffsetNumber3 { get; set; }

        public ushort Increment2 { get; set; }

        public byte TimeOut2 { get; set; }

        public byte NumberOfSlots2 { get; set; }

        public ushort OffsetNumber2 { get; set; }

        public ushort Increment1 { get; set; }

        public byte TimeOut1 { get; set; }

        public byte NumberOfSlots1 { get; set; }

        public ushort OffsetNumber1 { get; set; }

        /// <summary>
        /// All four blocks are read whatever the payload length, unlike AisMessage_16, which checks
        /// the length before reading its optional part.
        /// </summary>
        public static AisMessage_20 Parse(byte[] msgBytes)
        {
            AisMessage_20 tmpMessage = new AisMessage_20();
            // Block 1: offset 40–51, slots 52–55, timeout 56–58, increment 59–69.
            tmpMessage.OffsetNumber1 = (ushort)StringHelper.GetUInt(msgBytes, 40, 51);
            tmpMessage.NumberOfSlots1 = StringHelper.GetByte(msgBytes, 52, 55);
            tmpMessage.TimeOut1 = StringHelper.GetByte(msgBytes, 56, 58);
            tmpMessage.Increment1 = (ushort)StringHelper.GetUInt(msgBytes, 59, 69);
            tmpMessage.OffsetNumber2 = (ushort)StringHelper.GetUInt(msgBytes, 70,  81);
            tmpMessage.NumberOfSlots2 = StringHelper.GetByte(msgBytes, 82,85);
            tmpMessage.TimeOut2 = StringHelper.GetByte(msgBytes, 86, 88);
            tmpMessage.Increment2 = (ushort)StringHelper.GetUInt(msgBytes, 89, 99);
            // Worked case for block 3: 40 + 30 × 2 = 100, so offset 100–111, slots 112–115,
            // timeout 116–118 and increment 119–129.
            tmpMessage.OffsetNumber3 = (ushort)StringHelper.GetUInt(msgBytes, 100, 111);
            tmpMessage.NumberOfSlots3 = StringHelper.GetByte(msgBytes, 112, 115);
            tmpMessage.TimeOut3 = StringHelper.GetByte(msgBytes, 116, 118);
            tmpMessage.Increment3 = (ushort)StringHelper.GetUInt(msgBytes, 119, 129);
            tmpMessage.OffsetNumber4 = (ushort)StringHelper.GetUInt(msgBytes, 130, 141);
            tmpMessage.NumberOfSlots4 = StringHelper.GetByte(msgBytes, 142, 145);
            tmpMessage.TimeOut4 = StringHelper.GetByte(msgBytes, 146, 148);
            // The last increment ends at bit 159, the highest bit this parser reads.
            tmpMessage.Increment4 = (ushort)StringHelper.GetUInt(msgBytes, 149, 159);
            return tmpMessage;
        }
    }

}
