using System.Linq;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS message 17 - DGNSS broadcast binary message
    /// </summary>
    public class AisMessage_17 : ALatLonMessage 
    {        
        /// <summary>
        /// Parses an AIS message 17 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>

        public AisGNSSData Data { get; set; }

        /// <summary>
        /// The DGNSS position is coarser than in other messages. Multiplying by 1000 rescales it to
        /// the base class units.
        /// </summary>
        public static AisMessage_17 Parse(byte[] msgBytes)
        {
            AisMessage_17 tmpMessage = new AisMessage_17();
            // Longitude is 18 bits and latitude 17 bits, both signed. For example, a raw value of
            // 3 is stored as 3000.
            tmpMessage.AisLongitude = StringHelper.GetInt(msgBytes, 40, 57) * 1000;
            tmpMessage.AisLatitude = StringHelper.GetInt(msgBytes, 58, 74) * 1000;
           
            // Length * 6 is the bit count. Correction data is decoded only if something follows
            // the 80-bit header.
            if (msgBytes.Length * 6 > 80)
            {
                tmpMessage.Data = AisGNSSData.Parse(msgBytes);
            }
            else
                tmpMessage.Data = null;
            return tmpMessage;
        }
    }
}
