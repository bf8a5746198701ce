using System.Text;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// ETA at lock/bridge/terminal
    /// </summary>
    public class AisFunctionMessage200_21 : AisFunctionMessage
    {
        // Location UN Country code
        //Location UNECE country code according to UN/ECE Rec 21
        public string UNCountryCode { get; set; }

        //Location UN Location code
        //Location UNECE code according to UN/ECE Rec 16, AAA99 representation

        public string UNLocationCode { get; set; }

        //Fairway Section Number (FSN)
        // 0 = not available
        public string FairwaySectionNumber { get; set; }

        //Terminal Code (TC)
        //0 = not available
        public string TerminalCode { get; set; }

        // Fario /Nautical chart interface
        public string FairwayHectoMeter { get; set; }

        //Estimated Time of Arrival (ETA) month
        public byte EtaMonth { get; set; }

        // Estimated Time of Arrival (ETA) day
        public byte EtaDay { get; set; }

        /*Estimated Time of Arrival (ETA) hour
         * The three fields Estimated Time of Arrival Month, Day and Hour, 
         * are intended to be used together.
         * Notice that month equal to 0 is not valid value in this type of date.
         * 24 Hour time, this parameter complies with inland ECDIS 22.58
         */
        public byte EtaHour { get; set; }

        //Estimated Time of Arrival (ETA) minute
        public byte EtaMinute { get; set; }

        //Number of assisting tugboats
        public byte NumberOfAssistingTugboats { get; set; }

        // Bridge air draft
        public ushort AirDraught { get; set; }


        /// <summary>
        /// All ranges are inclusive and relative to offset. The DAC/FI header takes the first 16
        /// bits.
        /// </summary>
        public new static AisFunctionMessage200_21 Parse(byte[] msgBytes, int offset)
        {
            AisFunctionMessage200_21 message = new AisFunctionMessage200_21();
            // Bits 16 to 27 are 12 bits, which is two 6-bit characters.
            message.UNCountryCode = StringHelper.GetString(msgBytes, offset + 16, offset + 27);
            // Bits 28 to 45 are 18 bits, which is three characters.
            message.UNLocationCode = StringHelper.GetString(msgBytes, offset + 28, offset + 45);
            // Fairway section, terminal code and hectometre are each 30 bits, which is five
            // characters.
            message.FairwaySectionNumber = StringHelper.GetString(msgBytes, offset + 46, offset + 75);
            message.TerminalCode = StringHelper.GetString(msgBytes, offset + 76, offset + 105);
            message.FairwayHectoMeter = StringHelper.GetString(msgBytes, offset + 106, offset + 135);
            // Month is 4 bits and 0 is invalid. Day, hour and minute follow as 5, 5 and 6 bits,
            // and they must be used together.
            message.EtaMonth = StringHelper.GetByte(msgBytes, offset + 136, offset + 139);
            message.EtaDay = StringHelper.GetByte(msgBytes, offset + 140, offset + 144);
            message.EtaHour = StringHelper.GetByte(msgBytes, offset + 145, offset + 149);
            message.EtaMinute = StringHelper.GetByte(msgBytes, offset + 150, offset + 155);
            // The tugboat count is 3 bits, so the value is 0 to 7.
            message.NumberOfAssistingTugboats = StringHelper.GetByte(msgBytes, offset + 156, offset + 158);
            // Air draught is 12 bits, kept as the raw value with no scaling.
            message.AirDraught = (ushort)StringHelper.GetUInt(msgBytes, offset + 159, offset + 170);
            return message;

        }
    }
}
