/*
 * Decodes a channel management message: two channel numbers, transmit/receive mode, power, two
 * positions and bandwidth flags, all at fixed bit ranges from 40 to 144. Positions are kept as raw
 * ints, and the Latitude and Longitude getters convert them to degrees on every read.
 */
using System.Linq;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS message 22 - Channel-Management
    /// </summary>
    public class AisMessage_22 : AisMessage
    {
        /// <summary>
        /// Parses an AIS message 22 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>

        public double Longitude1 { get { return (double)AisLongitude1 / 10 / 60; } }

        /// <summary>
        /// The raw value is in tenths of a minute, so 3000 / 10 / 60 = 5.0 degrees. The cast to
        /// double comes first, so integer division cuts nothing off.
        /// </summary>
        public double Latitude1 { get { return (double)AisLatitude1 / 10 / 60; } }

        public int AisLongitude1 { get; set; }

        public int AisLatitude1 { get; set; }

        public double Longitude2 { get { return (double)AisLongitude2 / 10 / 60; } }

        public double Latitude2 { get { return (double)AisLatitude2 / 10 / 60; } }

        public int AisLongitude2 { get; set; }

        public int AisLatitude2 { get; set; }

        public byte TransitionalZoneSize { get; set; }

        public AisChannelBandwith ChannelBBandwidth { get; set; }

        public AisChannelBandwith ChannelABandwidth { get; set; }

        public AisDestinationIndicator AddressedOrBroadcast { get; set; }
        public AisPowerMode Power { get; set; }

        public AisTxRxMode TxRxMode { get; set; }

        public ushort ChannelB { get; set; }

        public ushort ChannelA { get; set; }

       



        public static AisMessage_22 Parse(byte[] msgBytes)
        {
            AisMessage_22 tmpMessage = new AisMessage_22();
            tmpMessage.ChannelA = (ushort)StringHelper.GetUInt(msgBytes, 40, 51);
            // The offsets are written as sums: 40 + 12 = 52 to 63 for channel B, 64 to 67 for the
            // 4-bit mode, 68 for power, and 69 to 86 for the 18-bit first longitude.
            tmpMessage.ChannelB = (ushort)StringHelper.GetUInt(msgBytes, 40 + 12, 40 + 12 + 11);
            tmpMessage.TxRxMode = (AisTxRxMode)StringHelper.GetByte(msgBytes, 40 + 24, 40 + 24 + 3);
            tmpMessage.Power = (AisPowerMode)StringHelper.GetByte(msgBytes, 40 + 24 + 4, 40 + 24 + 4);
            tmpMessage.AisLongitude1 = StringHelper.GetInt(msgBytes, 40 + 24 + 5, 40 + 24 + 5 + 17);
            // From here the ranges are literal. 17-bit latitudes and 18-bit longitudes alternate
            // up to bit 138.
            tmpMessage.AisLatitude1 = StringHelper.GetInt(msgBytes, 87, 103);
            tmpMessage.AisLongitude2 = StringHelper.GetInt(msgBytes, 104, 121);
            tmpMessage.AisLatitude2 = StringHelper.GetInt(msgBytes, 122, 138);
            tmpMessage.AddressedOrBroadcast = (AisDestinationIndicator)StringHelper.GetByte(msgBytes, 139, 139);
            tmpMessage.ChannelABandwidth = (AisChannelBandwith)StringHelper.GetByte(msgBytes, 140, 140);
            tmpMessage.ChannelBBandwidth = (AisChannelBandwith)StringHelper.GetByte(msgBytes, 141, 141);
            // Three bits, 142 to 144, the last bits read.
            tmpMessage.TransitionalZoneSize = StringHelper.GetByte(msgBytes, 142, 144);
            return tmpMessage;
        }
    }
}
