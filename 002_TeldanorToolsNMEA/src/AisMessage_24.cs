/*
 * Decodes a two-part static data message by reading the two-bit part number at bits 38–39 and
 * handing the array to the matching part parser.
 */
using System;

namespace Teldanor.Tools.NMEA
{
    public class AisMessage_24 : AisMessage
    {
        public AisMessage_24()
        { }

        public Int32 PartNumber { get; set; }

        public AisMessage_24_Part PartData { get; set; }

        public static new AisMessage_24 Parse(byte[] msgBytes)
        {
            AisMessage_24 message = new AisMessage_24();
            message.PartNumber = (Int32)StringHelper.GetUInt(msgBytes, 38, 39);
            // Only parts 0 and 1 are decoded. Parts 2 and 3 leave PartData null, so callers must
            // check it.
            if (message.PartNumber == 0)
            {
                message.PartData = AisMessage_24_PartA.Parse(msgBytes);
            }
            else if (message.PartNumber == 1)
            {
                message.PartData = AisMessage_24_PartB.Parse(msgBytes);
            }
            else
                message.PartData = null;
            return message;
        }
    }
}
