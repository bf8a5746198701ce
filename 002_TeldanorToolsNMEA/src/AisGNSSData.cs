/*
 * Decodes station, sequence and health fields plus a raw data-word payload from fixed bit
 * positions starting at 80. The message header before bit 80 is not read here.
 */
using System;
namespace Teldanor.Tools.NMEA
{

    public class AisGNSSData
    {
        public byte Health { get; set; }
        public byte NWords { get; set; }
        public UInt32 SequenceNumber { get; set; }
        public UInt16 ZCount { get; set; }
        public UInt16 StationId { get; set; }
        public byte MessageType { get; set; }

        public static AisGNSSData Parse(byte[] msgBytes)
        {
            AisGNSSData message = new AisGNSSData();

            message.MessageType = (byte)StringHelper.GetUInt(msgBytes, 80, 85);
            message.StationId = (UInt16)StringHelper.GetUInt(msgBytes, 86, 95);
            message.ZCount = (UInt16)StringHelper.GetUInt(msgBytes, 96, 108);
            message.SequenceNumber = StringHelper.GetUInt(msgBytes, 109, 111);
            message.NWords = (byte)StringHelper.GetUInt(msgBytes, 112, 116);
            message.Health = (byte)StringHelper.GetUInt(msgBytes, 117, 119);
            // Copies bits 120 to 815, 696 bits in all, as raw data without decoding the individual
            // words.
            message.DataWord = StringHelper.GetRawData(msgBytes, 120, 815);

            return message;
        }
        public byte[] DataWord { get; set; }

    }
}
