/*
 * Decodes a binary message whose layout depends on the destination indicator bit at 38. Broadcast
 * messages carry data straight after the header, while addressed ones put a 30-bit destination id
 * first.
 */
using System;

namespace Teldanor.Tools.NMEA
{
    public class AisMessage_25 : AisMessage
    {
        public AisMessage_25() { }

        public Byte[] BinaryData { get; set; }

        public UInt32 DestinationId { get; set; }

        public AisBinaryDataFlag BinaryDataFlag { get; set; }

        public AisDestinationIndicator DestinationIndicator { get; set; }

        public static new AisMessage_25 Parse(byte[] msgBytes)
        {
            AisMessage_25 message = new AisMessage_25();
            message.DestinationIndicator = (AisDestinationIndicator)StringHelper.GetUInt(msgBytes, 38, 38);
            message.BinaryDataFlag = (AisBinaryDataFlag)StringHelper.GetUInt(msgBytes, 39, 39);
            // Broadcast gives 128 data bits (40–167) and DestinationId 0; addressed gives 98 data
            // bits (70–167). Both end at bit 167.
            if (message.DestinationIndicator == AisDestinationIndicator.BroadCast)
            {
                message.BinaryData = StringHelper.GetRawData(msgBytes, 40, 167);
                message.DestinationId = 0;
            }
            else
            {
                message.DestinationId = StringHelper.GetUInt(msgBytes, 40, 69);
                message.BinaryData = StringHelper.GetRawData(msgBytes, 70, 167);
            }
            return message;
        }
    }
}
