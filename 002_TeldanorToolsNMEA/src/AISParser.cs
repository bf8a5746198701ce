using System;
using System.Collections.Generic;
using System.Globalization;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// One received AIS message, decoded from one or several !AIVDM / !AIVDO sentences.
    /// </summary>
    public class AisVDMMessage
    {
        public AisMessage DecodedMessage { get; set; }
    }

    /// <summary>
    /// Turns !AIVDM and !AIVDO sentences into decoded messages. A message of several fragments is
    /// kept until its last fragment has arrived, keyed by its sequential message id.
    /// </summary>
    public class AISParser
    {
        private readonly Dictionary<string, string[]> fragments = new Dictionary<string, string[]>();

        /// <summary>
        /// Returns null for a sentence that fails its checksum or is not an AIS sentence, and for
        /// a fragment whose message is not yet complete.
        /// </summary>
        public AisVDMMessage ParseVDM(string sentence)
        {
            sentence = sentence.Trim();
            int star = sentence.IndexOf('*');
            if (!(sentence.StartsWith("!AIVDM") || sentence.StartsWith("!AIVDO")) || star < 0 || star + 3 > sentence.Length)
            {
                return null;
            }
            byte checksum = 0;
            foreach (char c in sentence.Substring(1, star - 1))
            {
                checksum ^= (byte)c;
            }
            if (!byte.TryParse(sentence.Substring(star + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byte expected) || checksum != expected)
            {
                return null;
            }

            // !AIVDM,count,number,sequential id,channel,payload,fill bits
            string[] fields = sentence.Substring(0, star).Split(',');
            if (fields.Length < 7)
            {
                return null;
            }
            int count = int.Parse(fields[1], CultureInfo.InvariantCulture);
            int number = int.Parse(fields[2], CultureInfo.InvariantCulture);
            string payload = fields[5];
            if (count > 1)
            {
                string key = fields[0] + "," + fields[3];
                if (number == 1 || !fragments.ContainsKey(key))
                {
                    fragments[key] = new string[count];
                }
                string[] parts = fragments[key];
                parts[number - 1] = payload;
                if (number < count || Array.IndexOf(parts, null) >= 0)
                {
                    return null;
                }
                fragments.Remove(key);
                payload = string.Concat(parts);
            }

            byte[] msgBytes = new byte[payload.Length];
            for (int i = 0; i < payload.Length; i++)
            {
                int value = payload[i] - 48;
                msgBytes[i] = (byte)(value > 40 ? value - 8 : value);
            }
            int fillBits = int.Parse(fields[6], CultureInfo.InvariantCulture);
            return new AisVDMMessage { DecodedMessage = AisMessage.Parse(msgBytes, fillBits) };
        }
    }
}
