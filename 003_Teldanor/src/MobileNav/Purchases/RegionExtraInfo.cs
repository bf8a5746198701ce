/*
 * Holds per-product extras that the list adapters match by productid: full description, update
 * text, image link and a bitmap.
 */
using Android.Graphics;

namespace Teldanor.MobileNav.Purchases
{
    class RegionExtraInfo
    {
        public string productid { get; set; }
        public string latestUpdate { get; set; }
        public string fullDescription { get; set; }
        public string imgUrl { get; set; }
        public Bitmap regionImage { get; set; }
    }
}
