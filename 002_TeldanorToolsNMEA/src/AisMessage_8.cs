using System.Linq;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS message 8 - Binary broadcast message
    /// </summary>
    public class AisMessage_8 : AisMessage
    {
        /// <summary>
        /// Parses an AIS message 8 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>
        /// 

        public AisFunctionMessage Data { get; set; }

        
        /// <summary>
        /// Application data starts right after the 40-bit header, since broadcast messages have no
        /// destination field.
        /// </summary>
        public static AisMessage_8 Parse(byte[] msgBytes)
        {
            AisMessage_8 tmpMessage = new AisMessage_8();
            // Length * 6 is the bit count. Data stays null if nothing follows bit 40.
            if (msgBytes.Length * 6 > 40)
            {
                tmpMessage.Data = AisFunctionMessage.Parse(msgBytes, 40);
            }
            else
                tmpMessage.Data = null;
            return tmpMessage;


        }

    }
}
