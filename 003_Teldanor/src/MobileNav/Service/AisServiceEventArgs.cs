/*
 * Event data for one vessel report: identity fields such as UserId, CallSign, ImoNumber, Name and
 * TypeOfShip, plus position, Cog, Sog and Destination. All properties are plain settable values
 * with no checks.
 */
using System;

namespace Teldanor.MobileNav.Service
{
    public class AisServiceEventArgs : EventArgs
    {

        public string UserId { get; set; }
        /// <summary>
        /// Breedtegraad
        /// </summary>
        public double Latitude { get; set; }
        /// <summary>
        /// Lengtegraad
        /// </summary>
        public double Longitude { get; set; }
        public double Cog { get; set; }
        public double Sog { get; set; }
        public string CallSign { get; set; }
        public string Destination { get; set; }
        public string ImoNumber { get; set; }
        public string Name { get; set; }
        public byte TypeOfShip { get; set; }
    }

}
