namespace Teldanor.Tools.NMEA
{
    public class ALatLonMessage : AisMessage
    {

        public ALatLonMessage()
            : base()
        { }

        public ALatLonMessage(ALatLonMessage source)
            : base(source)
        {
            AisLongitude = source.AisLongitude;
            AisLatitude = source.AisLatitude;
        }

        /// <summary>
        /// Factor to convert the raw AIS latitude (1/600000 of a degree) into degrees
        /// </summary>
        public static readonly double AisLatCalculationFactor = 600000;

        /// <summary>
        /// gets the Longitude in decimal
        /// <para>raw Longitude from AIS in 1/600000 of a degree (NMEA)</para>
        /// </summary>
        public double Longitude { get { return AisLongitude / AisLonCalculationFactor; } }

        /// <summary>
        /// gets the Latitude in decimal
        /// <para>raw Latitude from AIS in 1/600000 of a degree (NMEA)</para>
        /// </summary>
        /// <returns> </returns>
        public double Latitude { get { return AisLatitude / AisLatCalculationFactor; } }

        /// <summary>
        /// Factor to convert the raw AIS longitude (1/600000 of a degree) into degrees
        /// </summary>
        public static readonly double AisLonCalculationFactor = 600000;

        /// <summary>
        /// Gets the Longitude in 1/600000 of a degree East(+) and West(-)
        /// <para>value (6791AC0h=181*60*10000.0) =  degrees Longitude not available (default)</para>
        /// <para>ITU-R M.1371-4 | 61 | 28 | Longitude in 1/10000 min (±180 °, East = positive (as per 2’s complement),
        /// West = negative (as per 2’s complement). 181= (6791AC0h) = not available = default.
        /// </para> 
        /// <para>ITU-R M.1371 Category 2 | 61 | 28 | Longitude in 0.0001 minutes (± 180 °) (East = positive - West = negative)</para>
        /// </summary>
        public int AisLongitude { get; set; }


        /// <summary>
        /// gets the Latitude known as pm  0,0001 minutes (raw AIS)
        /// <para>ITU-R M.1371-4 | 89 | 27 | Latitude in 1/10000 min (±90 °, North = positive (as per 2’s complement), 
        /// South = negative (as per 2’s complement). 91° (3412140h) = not available = default</para>
        /// </summary>
        public int AisLatitude { get; set; }
    }
}
