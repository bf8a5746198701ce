/*
 * Static touch state shared app-wide: down and up flags, start and end coordinates, and a
 * pointer-up flag, each kept until overwritten.
 */
namespace Teldanor.MobileNav
{
	public static class TouchHelper
    {
        public static bool IsDown { get; set; }
        public static bool IsUp { get; set; }
        public static float StartPointX { get; set; }
        public static float StartPointY { get; set; }
        public static float EndPointX { get; set; }
        public static float EndPointY { get; set; }
        public static bool PointerUp { get; set; }
    }
}
