/*
 * Decodes a status report carried as comma-separated ASCII text inside a binary function message.
 * Parse reads two numeric header fields, turns the remaining bits into 8-bit characters, splits
 * them on commas and fills one property per field. It uses convertLatLon for the two position
 * fields. Any exception is caught and logged, and the message is returned with whatever had been
 * filled in before the failure.
 */
using System;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS Function Message Status Light
    /// </summary>
    public class AisFunctionMessage990_22 : AisFunctionMessage
    {
        public UInt32 MMSI { get; set; }
        public UInt32 Type { get; set; }
        public String LaternType { get; set; }
        public Int32 StatusCode { get; set; }
        public String OpModeIntensity { get; set; }
        public String FlashCode { get; set; }
        public Double BatteryVoltage { get; set; }
        public Double GPSLatitude { get; set; }
        public Double GPSLongitude { get; set; }



        /// <summary>
        /// Expects two degree digits, seven minute characters and a hemisphere letter last.
        /// "5330.1234N" gives 53 + 30.1234/60 = 53.50206, and an S or W ending negates the result.
        /// A string shorter than nine characters throws.
        /// </summary>
        public static double convertLatLon(String value) 
        {
            Int32 grad = Convert.ToInt16(value.Substring(0, 2));
            Double min = Convert.ToDouble(value.Substring(2, 7), CultureInfo.InvariantCulture);
            char hemisphere = value[value.Length - 1];

            int sign = 1;
            if (hemisphere == 'S' || hemisphere == 'W')
                sign = -1;
            return (grad + (min / 60.0)) * sign;
        }

        public new static AisFunctionMessage990_22 Parse(byte[] msgBytes, int offset)
        {
            AisFunctionMessage990_22 message = new AisFunctionMessage990_22();

            try 
            {
            // Bits offset+16 to offset+31, right after the function id, are not read.
            message.MMSI = StringHelper.GetUInt(msgBytes, offset + 32, offset + 61);
            message.Type = StringHelper.GetUInt(msgBytes, offset + 62, offset + 63);

            byte[] data = StringHelper.GetRawData8Bit(msgBytes, offset + 64, (msgBytes.Length * 8) - 8); // 16 bit extra cut off
            String msgData = new String(System.Text.Encoding.ASCII.GetChars(data));
            String[] parts = msgData.Split(new char[] { ',' });

            message.LaternType = parts[0].Replace("$", "");
            // Convert.ToUInt16 throws for negative or over-65535 text, which lands in the catch
            // below with the later fields left at their defaults.
            message.StatusCode = Convert.ToUInt16(parts[1]);
            message.OpModeIntensity = parts[2];
            message.FlashCode = parts[3];
            message.BatteryVoltage = Convert.ToDouble(parts[4], CultureInfo.InvariantCulture);
            message.GPSLatitude = convertLatLon(parts[5]);
            
            // The last field is stripped of CR/LF before conversion, because otherwise the
            // hemisphere check would see the line break instead of W and drop the sign.
            String longText = parts[6];

            // REMOVE CRLF TEILE   Start ----------------------------------------------
            longText = Regex.Replace(longText, @"\r\n?|\n", "");
            // REMOVE CRLF TEILE   End ------------------------------------------------


            message.GPSLongitude = convertLatLon(longText);
           
            
            }catch(Exception e)
            {
                Console.WriteLine("Exception (AisFunctionMessage990_22 Parse): " + e.Message);
            
            }
           
      




            return message;

        }
    }
}
