/*
 * Decodes a message whose only payload field is a 30-bit destination user id at bits 40–69. Bits
 * 38–39 are skipped, and AisMessage.Parse fills in the header.
 */
using System;

namespace Teldanor.Tools.NMEA
{
    public class AisMessage_10 : AisMessage
    {

        public AisMessage_10() { }

        /// <summary>
        /// Get the targeted MMSI
        /// </summary>
        public UInt32 DestinationId { get; set; }

        public static new AisMessage_10 Parse(byte[] msgBytes)
        {
            AisMessage_10 message = new AisMessage_10();
            message.DestinationId = StringHelper.GetUInt(msgBytes, 40, 69);
            return message;
        }
    }
}
