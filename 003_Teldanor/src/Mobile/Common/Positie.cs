/*
 * Holds one position record: latitude, longitude, course and speed over ground, heading and rate
 * of turn. GPSSim fills one per track point, and the XmlElement attributes make XmlSerializer
 * write each value as a child element.
 */
using System.Xml.Serialization;

namespace Teldanor.Mobile.Common
{
    public class Positie
    {
        private double lat;

        private double lon;

        private double cog;

        

        [XmlElement]
        public double Lat
        {
            get { return lat; }
            set { lat = value; }
        }
        [XmlElement]
        public double Lon
        {
            get { return lon; }
            set { lon = value; }
        }
        [XmlElement]
        public double Cog
        {
            get { return cog; }
            set { cog = value; }
        }
        [XmlElement]
        public double Sog { get; set; }
        [XmlElement]
        public double Heading { get; set; }
        [XmlElement]
        public double Rot { get; set; }


        public Positie()
        { 
        }
    }
}
