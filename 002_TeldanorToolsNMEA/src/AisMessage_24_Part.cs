/*
 * Common base for the two part layouts, so that PartData can hold either one.
 */
namespace Teldanor.Tools.NMEA
{
    public abstract class AisMessage_24_Part
    {
        protected AisMessage_24_Part()
        { }

    }
}
