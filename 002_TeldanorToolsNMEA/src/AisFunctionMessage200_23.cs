/*
 * Decodes a function message carrying a validity period, a start and end position, and a weather
 * warning with its value range, classification and wind direction. All bit positions are relative
 * to offset and begin 16 bits past it. Raw positions are kept as integers; only the read-only
 * properties turn them into degrees, by dividing by 10000 and then by 60.
 */
using System;

namespace Teldanor.Tools.NMEA
{
    public class AisFunctionMessage200_23 : AisFunctionMessage
    {
        public byte StartYear { get; set; }
        public byte StartMonth { get; set; }
        public byte StartDay { get; set; }
        public byte EndYear { get; set; }
        public byte EndMonth { get; set; }
        public byte EndDay { get; set; }
        public byte StartHour { get; set; }
        public byte StartMinute { get; set; }
        public byte EndHour { get; set; }
        public byte EndMinute { get; set; }

        /// <summary>
        /// Gets the StartLongitude in degree
        /// </summary>
        public double StartLongitude { get { return StartAisLongitude / 10000.0 / 60.0; } }
        /// <summary>
        /// Gets the StartLatitude in degree
        /// </summary>
        public double StartLatitude { get { return StartAisLatitude / 10000.0 / 60.0; } }
        /// <summary>
        /// Raw longitude in 1/10000 of a minute. For example, 3,000,000 divides to 300 minutes, so
        /// StartLongitude returns 5 degrees.
        /// </summary>
        public int StartAisLongitude { get; set; }
        public int StartAisLatitude { get; set; }
        /// <summary>
        /// Gets the EndLongitude in degree
        /// </summary>
        public double EndLongitude { get { return EndAisLongitude / 10000.0 / 60.0; } }
        /// <summary>
        /// Gets the EndLatitude in degree
        /// </summary>
        public double EndLatitude { get { return EndAisLatitude / 10000.0 / 60.0; } }
        public int EndAisLongitude { get; set; }
        public int EndAisLatitude { get; set; }
        public AisWeatherType TypeOfWeatherWarning { get; set; }
        /// <summary>
        /// Signed range bounds that Parse rebuilds from a sign bit and an eight-bit magnitude, so
        /// they lie between -255 and 255.
        /// </summary>
        public Int16 MinValue { get; set; }
        public Int16 MaxValue { get; set; }
        public AisWeatherClasification Classification { get; set; }
        public AisWindDirection WindDirection { get; set; }


        /// <summary>
        /// Fields are read in ascending bit order, and none depends on an earlier field except the
        /// two signed bounds.
        /// </summary>
        public static new AisFunctionMessage200_23 Parse(Byte[] msgBytes, int offset)
        {
            AisFunctionMessage200_23 message = new AisFunctionMessage200_23();

            // Dates and times use eight bits for years, four for months, five for days and hours,
            // and six for minutes.
            message.StartYear = StringHelper.GetByte(msgBytes, offset + 16, offset + 23);
            message.StartMonth = StringHelper.GetByte(msgBytes, offset + 24, offset + 27);
            message.StartDay = StringHelper.GetByte(msgBytes, offset + 28, offset + 32);
            message.EndYear = StringHelper.GetByte(msgBytes, offset + 33, offset + 40);
            message.EndMonth = StringHelper.GetByte(msgBytes, offset + 41, offset + 44);
            message.EndDay = StringHelper.GetByte(msgBytes, offset + 45, offset + 49);
            message.StartHour = StringHelper.GetByte(msgBytes, offset + 50, offset + 54);
            message.StartMinute = StringHelper.GetByte(msgBytes, offset + 55, offset + 60);
            message.EndHour = StringHelper.GetByte(msgBytes, offset + 61, offset + 65);
            message.EndMinute = StringHelper.GetByte(msgBytes, offset + 66, offset + 71);
            // Longitudes take 28 bits and latitudes 27, and both are read as signed integers.
            message.StartAisLongitude = StringHelper.GetInt(msgBytes, offset + 72, offset + 99);
            message.StartAisLatitude = StringHelper.GetInt(msgBytes, offset + 100, offset + 126);
            message.EndAisLongitude = StringHelper.GetInt(msgBytes, offset + 127, offset + 154);
            message.EndAisLatitude = StringHelper.GetInt(msgBytes, offset + 155, offset + 181);
            message.TypeOfWeatherWarning = (AisWeatherType)StringHelper.GetByte(msgBytes, offset + 182, offset + 185);

            // The single bit before each magnitude is a sign flag. With flag 1 and magnitude 12
            // the stored value is -12; any other flag leaves the value positive.
            int flag = StringHelper.GetByte(msgBytes, offset + 186, offset + 186);
            message.MinValue = (Int16)StringHelper.GetByte(msgBytes, offset + 187, offset + 194);
            if (flag == 1) message.MinValue = (Int16)(message.MinValue * -1);

            flag = StringHelper.GetByte(msgBytes, offset + 195, offset + 195);
            message.MaxValue = (Int16)StringHelper.GetByte(msgBytes, offset + 196, offset + 203);
            if (flag == 1) message.MaxValue = (Int16)(message.MaxValue * -1);

            // Three bits for the classification and four for the wind direction, each cast
            // straight to its enum without a range check.
            message.Classification = (AisWeatherClasification)StringHelper.GetByte(msgBytes, offset + 204, offset + 206);

            message.WindDirection = (AisWindDirection)StringHelper.GetByte(msgBytes, offset + 207, offset + 210);

            return message;
        }
    }
}
