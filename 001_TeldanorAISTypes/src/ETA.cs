using System;

namespace Teldanor.AIS.Types
{
    /// <summary>Time of Estimated Arrival</summary>
    public class ETA : IEquatable<ETA>, ICloneable
    {
        /// <summary>Month, default: 0</summary>
        public short Month { get; set; }
        /// <summary>Day, default: 0</summary>
        public short Day { get; set; }
        /// <summary>Hour, default: 0</summary>
        public short Hour { get; set; }
        /// <summary>Minutes, default: 0</summary>
        public short Minutes { get; set; }

        /// <summary>New Inits the ETA Class.</summary>
        public ETA()
        {
            // Zero in every part marks an ETA that has not been set, and it prints as "00-00
            // 00:00".
            Month = 0;
            Day = 0;
            Hour = 0;
            Minutes = 0;
        }

        /// <summary>New Inits the ETA Class.</summary>
        public ETA(short month, short day, short hour, short minutes)
        {
            Month = month;
            Day = day;
            Hour = hour;
            Minutes = minutes;
        }

        /// <summary>
        /// Returns the ETA as a text (mm-dd hh:mm) 
        /// </summary>
        public string toString()
        {
            // The method name is lower case, so it does not override object.ToString. The "00"
            // format pads each part to two digits, so month 3, day 7, hour 9 and minute 5 give
            // "03-07 09:05". Values of 100 or more print wider.
            return string.Format("{0:00}", Month) + "-" +
            string.Format("{0:00}", Day) + " " +
            string.Format("{0:00}", Hour) + ":" +
            string.Format("{0:00}", Minutes);
        }


        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">The object to compare to</param>
        public bool Equals(ETA other)
        {
            // This compares all four parts exactly. The other object must not be null.
            return ((Month == other.Month) && (Day == other.Day) && (Hour == other.Hour) && (Minutes == other.Minutes));
        }

        /// <summary>
        /// All parts are short values, so the copy shares nothing with the source.
        /// </summary>
        public Object Clone()
        {
            return new ETA()
            {
                Month = Month,
                Day = Day,
                Hour = Hour,
                Minutes = Minutes,
            };
        }
    }
}
