/*
 * Decodes three pairs of requested message id and slot offset, grouped under two destination ids.
 * Every field is read at a fixed position regardless of how long the payload is.
 */
using System;

namespace Teldanor.Tools.NMEA
{
    public class AisMessage_15 : AisMessage
    {
        public AisMessage_15() { }

        public UInt32 DestinationId1 { get; set; }
        public UInt16 SlotOffset11 { get; set; }
        public byte MessageId11 { get; set; }
        public UInt16 SlotOffset12 { get; set; }
        public byte MessageId12 { get; set; }
        public UInt32 DestinationId2 { get; set; }
        public UInt16 SlotOffset21 { get; set; }
        public byte MessageId21 { get; set; }



        public static AisMessage_15 Parse(byte[] msgBytes)
        {
            AisMessage_15 message = new AisMessage_15();

            // Each pair is a six-bit id followed by a 12-bit offset. The two bits after each
            // offset (88–89 and 108–109) are skipped, which places the second destination at
            // 110–139.
            message.DestinationId1 = StringHelper.GetUInt(msgBytes, 40, 69);
            message.MessageId11 = StringHelper.GetByte(msgBytes, 70, 75);
            message.SlotOffset11 = (UInt16)StringHelper.GetUInt(msgBytes, 76, 87);
            message.MessageId12 = StringHelper.GetByte(msgBytes, 90, 95);
            message.SlotOffset12 = (UInt16)StringHelper.GetUInt(msgBytes, 96, 107);
            message.DestinationId2 = StringHelper.GetUInt(msgBytes, 110, 139);
            message.MessageId21 = StringHelper.GetByte(msgBytes, 140, 145);
            message.SlotOffset21 = (UInt16)StringHelper.GetUInt(msgBytes, 146, 157);

            return message;
        }
    }
}
