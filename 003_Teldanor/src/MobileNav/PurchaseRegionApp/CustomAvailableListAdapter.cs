/*
 * Binds a list of Region records into rows of the available_list layout, one row per region. Rows
 * whose last available update is newer than their last update get a different title colour and the
 * wrench_b icon. GetView looks up each row's widgets into fields shared across calls and resets
 * the buttons and progress. It then applies the update check, the expanded or collapsed state, the
 * expiry check and the full description, in that order. Full descriptions come from the
 * RegionExtraInfo entry with the same product id, falling back to the region's short description.
 * SetCurrentPositionOpen only stores a row index, which GetView reads when rows are bound again.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using Android;
using Android.Net.Http;
using Android.Graphics;
using System.Net.Http;
using Java.Net;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Teldanor.MobileNav.Purchases;

namespace Teldanor.MobileNav.PurchaseRegionApp
{
    class CustomAvailableListAdapter : BaseAdapter
    {
            private Activity context;
            public IList<Region> regions;
            /// <summary>
            /// Index of the single expanded row; -1 matches no position because positions start at
            /// 0, so all rows start collapsed.
            /// </summary>
            private int currentSelectedRow = -1;
            /// <summary>
            /// These widget fields are overwritten on every GetView call, so they refer to the row
            /// bound most recently, not to any particular region.
            /// </summary>
            private ImageView list_image;
            private TextView regionTitle;
            private TextView regionDescription;
            private TextView regionFullDescription;
            private TextView regionExpiration;
            private ImageView regionUpdateImg;
            /// <summary>
            /// Reference date for the expiry check in GetView; it is set by the caller, not read
            /// from the clock here.
            /// </summary>
            public DateTime dateToday;
            private TextView txtRegionManageExpDate;
            private Button btnUpdateRegion;
            private Button btnDeleteRegion;
            private ProgressBar pgbManageProgress;
            private TextView txtManageResult;
            private RelativeLayout detailView;
            private ImageView rightEndArrow;
            public IList<RegionExtraInfo> regionsExtraInfo;

            public CustomAvailableListAdapter(Activity context, IList<Region> regions, IList<RegionExtraInfo> regionsExtraInfo, DateTime dateToday)
            {
                this.context = context;
                this.regions = regions;
                this.regionsExtraInfo = regionsExtraInfo;
                this.dateToday = dateToday;
            }

            public override int Count
            {
                get { return regions.Count; }
            }

            /// <summary>
            /// Returns the position itself, boxed as a Java object; callers that want the Region
            /// use GetItemAtPosition.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public void SetCurrentPositionOpen(int position)
            {
                this.currentSelectedRow = position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                Region regionitem = regions[position];

                // A recycled row view is reused as it is; only when none is given is a new one
                // inflated, taking parent's layout params without being added to it.
                var parent_view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.available_list, parent, false) as LinearLayout;


                list_image = parent_view.FindViewById<ImageView>(Resource.Id.list_image);
                regionTitle = parent_view.FindViewById<TextView>(Resource.Id.regionTitle);
                regionDescription = parent_view.FindViewById<TextView>(Resource.Id.regionDescription);
                regionFullDescription = parent_view.FindViewById<TextView>(Resource.Id.regionFullDescription);
                regionExpiration = parent_view.FindViewById<TextView>(Resource.Id.regionExpiration);
                regionUpdateImg = parent_view.FindViewById<ImageView>(Resource.Id.regionUpdateImg);
                btnUpdateRegion = parent_view.FindViewById<Button>(Resource.Id.btnUpdateRegion);
                btnDeleteRegion = parent_view.FindViewById<Button>(Resource.Id.btnDeleteRegion);
                pgbManageProgress = parent_view.FindViewById<ProgressBar>(Resource.Id.pgbManageProgress);
                txtManageResult = parent_view.FindViewById<TextView>(Resource.Id.txtManageResult);
                detailView = parent_view.FindViewById<RelativeLayout>(Resource.Id.detailView);
                rightEndArrow = parent_view.FindViewById<ImageView>(Resource.Id.rightEndArrow);


                // Recycled rows keep the button, progress and result state of whatever region they
                // showed before, so every bind starts from enabled buttons, zero progress and
                // empty text.
                btnUpdateRegion.Enabled = true;
                btnDeleteRegion.Enabled = true;
                pgbManageProgress.Progress = 0;
                txtManageResult.Text = "";
                // True when an update newer than the installed one is available.
                if (checkForUpdates(regionitem) == true)
                {
                    btnUpdateRegion.Enabled = true;
                    regionTitle.SetTextColor(Android.Graphics.Color.ParseColor("#43CC37"));
                    regionUpdateImg.SetImageResource(Resource.Drawable.wrench_b);
                }
                else
                {
                    btnUpdateRegion.Enabled = false;
                    regionTitle.SetTextColor(Android.Graphics.Color.ParseColor("#6d6a6a"));
                    regionUpdateImg.SetImageResource(Resource.Drawable.wrench_g);
                }

                // Only the row stored by SetCurrentPositionOpen shows the detail panel and full
                // description with an up arrow; every other row collapses to the short description
                // with a down arrow.
                if (currentSelectedRow != position)
                {
                    detailView.Visibility = ViewStates.Gone;
                    regionDescription.Visibility = ViewStates.Visible;
                    regionFullDescription.Visibility = ViewStates.Gone;
                    rightEndArrow.SetImageResource(Resource.Drawable.arrow_down);
                }
                else
                {
                    detailView.Visibility = ViewStates.Visible;
                    regionDescription.Visibility = ViewStates.Gone;
                    regionFullDescription.Visibility = ViewStates.Visible;
                    pgbManageProgress.Visibility = ViewStates.Visible;
                    btnDeleteRegion.Enabled = true;
                    txtManageResult.Text = "";
                    pgbManageProgress.Progress = 0;
                    rightEndArrow.SetImageResource(Resource.Drawable.arrow_up);
                    

                }
                // A random image is picked on each bind, so a row scrolled away and back may show
                // a different picture.
                list_image.SetImageResource(this.GetRandomListImage());

                regionTitle.SetText(RemoveAppNameFromTitle(regionitem.title), TextView.BufferType.Normal);
                regionDescription.SetText(regionitem.description, TextView.BufferType.Normal);
                // This runs after the update check, so an expired region has its update button
                // disabled even when an update exists. Convert.ToDateTime parses with the current
                // culture; a null string gives DateTime.MinValue and so shows Expired!, while an
                // unparseable string throws FormatException.
                if (Convert.ToDateTime(regionitem.experationDate) < dateToday)
                {
                    regionExpiration.SetText("Expired!", TextView.BufferType.Normal);
                    btnUpdateRegion.Enabled = false;
                }
                else
                {
                    regionExpiration.SetText("Exp. " + regionitem.experationDate, TextView.BufferType.Normal);
                }

                var existingRegion = false;
                // The loop does not stop at a match, so if several entries share the product id,
                // the last one's text is shown.
                foreach (RegionExtraInfo regionExtraInfo in regionsExtraInfo)
                {
                    if (regionitem.ProductId == regionExtraInfo.productid)
                    {
                        string fullDescr = regionExtraInfo.fullDescription;
                        // Turns the two-character sequence backslash-n in the stored text into
                        // real line breaks.
                        fullDescr = fullDescr.Replace("\\n", System.Environment.NewLine);
                        regionFullDescription.SetText(fullDescr, TextView.BufferType.Normal);
                        existingRegion = true;
                    }
                }
                if (!existingRegion)
                {
                    regionFullDescription.SetText(regionitem.description, TextView.BufferType.Normal);
                }


            return parent_view;
            }

            /// <summary>
            /// Removes every occurrence of the suffix; a title without it is returned unchanged,
            /// and a null title throws.
            /// </summary>
            public string RemoveAppNameFromTitle(string title)
            {
                title = title.Replace(" (Ankerhavens VVW)", "");
                return title;
            }

            public int GetRandomListImage()
            {
                List<int> mylist = new List<int>
                {
                    Resource.Drawable.list_img_100,
                    Resource.Drawable.list_img_170,
                    Resource.Drawable.list_img_180,
                    Resource.Drawable.list_img_190,
                    Resource.Drawable.list_img_200,
                    Resource.Drawable.list_img_210,
                    Resource.Drawable.list_img_220,
                    Resource.Drawable.list_img_230,
                    Resource.Drawable.list_img_240,
                    Resource.Drawable.list_img_110,
                    Resource.Drawable.list_img_120,
                    Resource.Drawable.list_img_130,
                    Resource.Drawable.list_img_140,
                    Resource.Drawable.list_img_150,
                    Resource.Drawable.list_img_160
                };
                Random random = new Random();
                // Next(0, 15) gives 0..14. A new Random on each call can repeat values when rows
                // are bound quickly.
                var itemLocat = random.Next(0, 15);
                // The index is at most 14, the last of the fifteen entries.
                return mylist[itemLocat];
            }

            public Region GetItemAtPosition(int position)
            {
                return regions[position];
            }

            /// <summary>
            /// Returns true only when lastUpdated parses to an earlier moment than
            /// lastAvailableUpdate; equal moments give false. A null lastUpdated becomes
            /// DateTime.MinValue, so any later available update counts as new.
            /// </summary>
            public bool checkForUpdates(Region reg)
            {
                var regionDate = Convert.ToDateTime(reg.lastUpdated);
                var lastAvailableDate = Convert.ToDateTime(reg.lastAvailableUpdate);

                if (regionDate < lastAvailableDate)
                {
                    return true;
                }
                return false;
            }
        
    }
}
