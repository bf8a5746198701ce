/*
 * Decodes a multi-slot binary message. It reads a first data block, then up to four more 224-bit
 * blocks while the array still has room, and finally a selector flag and a 19-bit communication
 * state after the last block read. A running start position links these steps, so where the
 * communication state is read depends on how many slots were decoded.
 */
using System;

namespace Teldanor.Tools.NMEA
{
    public class AisMessage_26 : AisMessage
    {
        public AisMessage_26()
        {
        }

        public int CommunicationState { get; set; }
        public AisCommunicationStateSelectorFlag CommunicationStateSelectorFlag { get; set; }

        public UInt32 DestinationId { get; set; }

        public AisBinaryDataFlag BinaryDataFlag { get; set; }

        public AisDestinationIndicator DestinationIndicator { get; set; }

        public byte[] BinaryDataSlot1 { get; set; }
        public byte[] BinaryDataSlot2 { get; set; }
        public byte[] BinaryDataSlot3 { get; set; }
        public byte[] BinaryDataSlot4 { get; set; }
        public byte[] BinaryDataSlot5 { get; set; }

        public static new AisMessage_26 Parse(byte[] msgBytes)
        {
            AisMessage_26 message = new AisMessage_26();

            message.DestinationIndicator = (AisDestinationIndicator)StringHelper.GetUInt(msgBytes, 38, 38);

            message.BinaryDataFlag = (AisBinaryDataFlag)StringHelper.GetUInt(msgBytes, 39, 39);
            int start;
            int length;
            // Both layouts read 148 bits for slot 1 (start to start + 147). The addressed layout
            // begins at 70, after the destination id at 40–69.
            if (message.DestinationIndicator == AisDestinationIndicator.BroadCast)
            {
                start = 40;
                length = 147;
                message.DestinationId = 0;
            }
            else
            {
                start = 70;
                length = 147;
                message.DestinationId = StringHelper.GetUInt(msgBytes, 40, 69);
            }
            message.BinaryDataSlot1 = StringHelper.GetRawData(msgBytes, start, start + length);
            // Broadcast example: slot 1 covers bits 40–187, so start becomes 188 and limit 208.
            // Slot 2 is read only if the array holds more than 208 bits, which means at least 35
            // elements.
            start = start + length + 1;
            int limit = start + 20;
            if (msgBytes.Length * 6 > limit)
            {
                // Here length is reused as an end index. In the example, slot 2 spans bits
                // 188–411, and the next check needs more than 432 bits.
                length = start + 224 - 1;
                message.BinaryDataSlot2 = StringHelper.GetRawData(msgBytes, start, length);
                start = length + 1;
                limit = start + 20;
            }
            if (msgBytes.Length * 6 > limit)
            {
                length = start + 224 - 1;
                message.BinaryDataSlot3 = StringHelper.GetRawData(msgBytes, start, length);
                start = length + 1;
                limit = start + 20;
            }
            if (msgBytes.Length * 6 > limit)
            {
                length = start + 224 - 1;
                message.BinaryDataSlot4 = StringHelper.GetRawData(msgBytes, start, length);
                start = length + 1;
                limit = start + 20;
            }
            if (msgBytes.Length * 6 > limit)
            {
                length = start + 224 - 1;
                message.BinaryDataSlot5 = StringHelper.GetRawData(msgBytes, start, length);
                start = length + 1;
                limit = start + 20;
            }

            // Reads one bit and then 19 bits, so the trailer takes the 20 bits after the last
            // slot, matching the 20-bit margin added to each limit.
            message.CommunicationStateSelectorFlag = (AisCommunicationStateSelectorFlag)StringHelper.GetUInt(msgBytes, start, start);
            start++;
            message.CommunicationState = (int)StringHelper.GetUInt(msgBytes, start, start + 19 - 1);

            return message;
        }
    }
}
