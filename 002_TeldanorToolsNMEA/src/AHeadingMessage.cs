/*
 * Extends the course, speed and position fields with a true heading, which starts at 511 unless it
 * is copied from another heading message.
 */
using System;

namespace Teldanor.Tools.NMEA
{

    public class AHeadingMessage : ACourseSpeedMessage
    {
        public AHeadingMessage()
        {
            TrueHeading = 511;
        }

        public AHeadingMessage(AHeadingMessage source)
            : base(source)
        {
            TrueHeading = source.TrueHeading;
        }

        /// <summary>
        /// Keeps the inherited fields, but this source has no heading to copy.
        /// </summary>
        public AHeadingMessage(ACourseSpeedMessage source)
            : base(source)
        {
            TrueHeading = 511;
        }

        public UInt16 TrueHeading { get; set; }
    }
}
