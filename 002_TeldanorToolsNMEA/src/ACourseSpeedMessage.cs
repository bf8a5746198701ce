using System;
namespace Teldanor.Tools.NMEA
{
    public class ACourseSpeedMessage : ALatLonMessage
    {
        /// <summary>
        /// The defaults are the "not available" values, 3600 for course and 1023 for speed, so a
        /// message that never had them parsed reads as unavailable rather than as 0.
        /// </summary>
        public ACourseSpeedMessage()
        {
            AisCog = 3600;
            AisSog = 1023;
        }

        public ACourseSpeedMessage(ACourseSpeedMessage source)
            : base(source)
        {
            AisCog = source.AisCog;
            AisSog = source.AisSog;
        }

        public static readonly float AisCogCalculationFactor = 10.0f;

        /// <summary>
        /// gets the Course over ground in decimal
        /// <para>raw Cog from AIS in 1/10 degree(NMEA)</para>
        /// </summary>
        public float Cog { get { return AisCog / AisCogCalculationFactor; } }

        public static readonly float AisSogCalculationFactor = 10.0f;

        /// <summary>
        /// gets the Speed over ground in decimal
        /// <para>raw Sog from AIS in 1/10 Knots (NMEA)</para>
        /// </summary>
        public float Sog { get { return AisSog / AisSogCalculationFactor; } }


        /// <summary>
        /// Gets the Course over ground in 1/10 of a degree (0 to 359,9)
        /// <para>ITU-R M.1371 Category 2 | 116 | 12 | Course over ground in 1/10 ° (0 to 3599).</para>
        /// <para>Values between 3 600 (0E10h) and 4 095 (FFFh) are not used.</para>
        /// <para>3 600 (E10h) = not available = default</para>
        /// </summary>
        public UInt16 AisCog { get; set; }

        /// <summary>
        /// Gets the Speed over ground in 1/10 knots ( 0.1 knot resolution)
        /// <para>ITU-R M.1371 Category 2 | 50 | 10 | Speed over ground in 1/10 knot steps (0 - 102.2 knots)</para>
        /// <para>1 023  (3FFh) = not available</para>
        /// <para>1 022  (3FEh) = 102.2 knots or higher</para>
        /// </summary>
        /// <example>raw 912 => 91.2</example>
        public UInt16 AisSog { get; set; }
    }
}
