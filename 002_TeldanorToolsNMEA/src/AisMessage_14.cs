using System;

namespace Teldanor.Tools.NMEA
{
    public class AisMessage_14 : AisMessage
    {
        public AisMessage_14() { }

        public string SafetyText { get; set; }

        /// <summary>
		/// Get an instance of AisMessage_14
		/// </summary>
		/// <remarks>It needs the fill bits in addition to parse</remarks>
		/// <returns>Instance of AisMessage_14</returns>
		public static AisMessage_14 Parse(byte[] msgBytes, int fillBits)
        {
            AisMessage_14 message = new AisMessage_14();
            // GetString is given fillBits so that padding bits at the end are not decoded as text;
            // trailing '@' characters are then trimmed.
            message.SafetyText = StringHelper.GetString(msgBytes, 40, 1007, fillBits).TrimEnd(new char[] { '@' });
            return message;
        }
    }
}
