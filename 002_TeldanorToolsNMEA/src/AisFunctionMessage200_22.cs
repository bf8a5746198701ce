/*
 * Decodes a function message into location and fairway codes, an ETA and a lock, bridge or
 * terminal status, read from an array of six-bit elements. Every bit position is taken relative to
 * offset, so the same parser works wherever the function payload starts. The first field begins 16
 * bits past offset.
 */
using System;
using System.Text;

namespace Teldanor.Tools.NMEA
{
    public class AisFunctionMessage200_22 : AisFunctionMessage
    {
        public String UNCountryCode { get; set; }
        public String UNLocationCode { get; set; }
        public String FairwaySectionNumber { get; set; }
        public String TerminalCode { get; set; }
        public String FairwayHectoMeter { get; set; }
        public byte EtaMonth { get; set; }
        public byte EtaDay { get; set; }
        public byte EtaHour { get; set; }
        public byte EtaMinute { get; set; }
        public AisLockBridgeTerminalStatus LockBridgeTerminalStatus { get; set; }

        /// <summary>
        /// Hides the base Parse. Text fields take six bits per character, so the 12-bit country
        /// code gives two characters, the 18-bit location code three, and each 30-bit field five.
        /// </summary>
        public static new AisFunctionMessage200_22 Parse(Byte[] msgBytes, int offset)
        {
            AisFunctionMessage200_22 message = new AisFunctionMessage200_22();

            message.UNCountryCode = StringHelper.GetString(msgBytes, offset + 16, offset + 27);
            message.UNLocationCode = StringHelper.GetString(msgBytes, offset + 28, offset + 45);
            message.FairwaySectionNumber = StringHelper.GetString(msgBytes, offset + 46, offset + 75);
            message.TerminalCode = StringHelper.GetString(msgBytes, offset + 76, offset + 105);
            message.FairwayHectoMeter = StringHelper.GetString(msgBytes, offset + 106, offset + 135);

            message.EtaMonth = StringHelper.GetByte(msgBytes, offset + 136, offset + 139);
            message.EtaDay = StringHelper.GetByte(msgBytes, offset + 140, offset + 144);
            // The hour is 5 bits wide and the minute 6 bits, as in type 5.
            message.EtaHour = StringHelper.GetByte(msgBytes, offset + 145, offset + 149);
            message.EtaMinute = StringHelper.GetByte(msgBytes, offset + 150, offset + 155);
            // A two-bit field, so the cast yields a value from 0 to 3.
            message.LockBridgeTerminalStatus = (AisLockBridgeTerminalStatus)StringHelper.GetByte(msgBytes, offset + 156, offset + 157);

            return message;
        }
    }
}
