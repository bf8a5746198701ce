/*
 * Raised by AisMessage.Identify and AisMessage.Parse when the array has fewer than seven elements.
 * Its constructors forward to Exception's constructors.
 */
using System;

namespace Teldanor.Tools.NMEA
{
    public class AisParserException : Exception
    {
        public AisParserException()
            : base()
        { }

        public AisParserException(string message)
            : base(message)
        { }
        public AisParserException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
