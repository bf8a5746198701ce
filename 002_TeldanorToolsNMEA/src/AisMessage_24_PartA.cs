/*
 * Decodes part A, which carries only the name, read from the 120 bits at positions 40–159.
 */
using System;
using System.Text;

namespace Teldanor.Tools.NMEA
{
    public class AisMessage_24_PartA : AisMessage_24_Part
    {
        public String Name { get; set; }

        /// <summary>
        /// Returns the base part type so that AisMessage_24 can store either layout.
        /// </summary>
        public static AisMessage_24_Part Parse(byte[] msgBytes)
        {
            AisMessage_24_PartA message = new AisMessage_24_PartA();
            // 20 characters for vessel name      
            message.Name = StringHelper.GetString(msgBytes, 40, 159);
            return message;
        }
    }
}
