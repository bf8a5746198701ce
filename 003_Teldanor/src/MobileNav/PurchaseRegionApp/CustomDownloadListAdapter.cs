/*
 * Binds Region records into downloadable_list rows with a cleaned title, short description, raw
 * expiration text, a random image and an icon that reflects the downloaded flag. The full
 * description comes from the RegionExtraInfo entry with the same product id, else from the short
 * description. Only the row chosen with SetCurrentPositionOpen that is not yet downloaded opens
 * its detail panel. Each time it opens, the download widgets are reset to a start state: result
 * icon hidden, start button enabled, progress at zero and result text empty. Widget references are
 * kept in fields that every GetView call overwrites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    class CustomDownloadListAdapter : BaseAdapter
    {
        private Activity context;
        /// <summary>
        /// -1 keeps all rows collapsed, since no position equals it.
        /// </summary>
        private int currentSelectedRow = -1;
        private ImageView list_image;
        private TextView regionTitle;
        private TextView regionDescription;
        private TextView regionFullDescription;
        private TextView regionExpiration;
        private ImageView downloadIcon;
        public IList<Region> regions;
        private RelativeLayout detailView;
        private ImageView imgDownloadResultIcon;
        private ProgressBar pgbInitializeProgress;
        private ProgressBar pgbDownloadProgress;
        private TextView txtDownloadRegionTitle;
        private Button btnStartDownload;
        private TextView txtDownloadResult;
        private IList<RegionExtraInfo> regionsExtraInfo;
        /// <summary>
        /// One instance per adapter, created in the constructor.
        /// </summary>
        private RegionManager regionManager;

        public CustomDownloadListAdapter(Activity context, IList<Region> regions, IList<RegionExtraInfo> regionsExtraInfo)
        {
            this.context = context;
            this.regions = regions;
            this.regionsExtraInfo = regionsExtraInfo;
            this.regionManager = new RegionManager();
        }

        public override int Count
        {
            get { return regions.Count; }
        }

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
            Region region = regions[position];

            // A recycled row view is reused; otherwise a new downloadable_list row is inflated
            // without being added to parent.
            var parent_view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.downloadable_list, parent, false) as LinearLayout;

            list_image = parent_view.FindViewById<ImageView>(Resource.Id.list_image);
            regionTitle = parent_view.FindViewById<TextView>(Resource.Id.regionTitle);
            regionDescription = parent_view.FindViewById<TextView>(Resource.Id.regionDescription);
            regionFullDescription = parent_view.FindViewById<TextView>(Resource.Id.regionFullDescription);
            regionExpiration = parent_view.FindViewById<TextView>(Resource.Id.regionExpiration);
            downloadIcon = parent_view.FindViewById<ImageView>(Resource.Id.downloadIcon);

            detailView = parent_view.FindViewById<RelativeLayout>(Resource.Id.detailView);
            imgDownloadResultIcon = parent_view.FindViewById<ImageView>(Resource.Id.imgDownloadResultIcon);

            pgbInitializeProgress = parent_view.FindViewById<ProgressBar>(Resource.Id.pgbInitializeProgress);
            pgbDownloadProgress = parent_view.FindViewById<ProgressBar>(Resource.Id.pgbDownloadProgress);
            txtDownloadRegionTitle = parent_view.FindViewById<TextView>(Resource.Id.txtDownloadRegionTitle);
            btnStartDownload = parent_view.FindViewById<Button>(Resource.Id.btnStartDownload);
            txtDownloadResult = parent_view.FindViewById<TextView>(Resource.Id.txtDownloadResult);
            // Finds the first region with this product id; with unique ids, that is the region at
            // this position.
            var reg = regions.FirstOrDefault(p => p.ProductId == region.ProductId);

            
            list_image.SetImageResource(this.GetRandomListImage());
            regionTitle.SetText(RemoveAppNameFromTitle(region.title), TextView.BufferType.Normal);
            regionDescription.SetText(region.description, TextView.BufferType.Normal);

            // The expiration string is shown as stored; no comparison with the current date is
            // made here.
            regionExpiration.SetText("Exp. " + region.experationDate, TextView.BufferType.Normal);

            var existingRegion = false;
            // The loop does not stop at a match, so the last entry with this product id supplies
            // the text.
            foreach (RegionExtraInfo regionExtraInfo in regionsExtraInfo)
            {
                if (region.ProductId == regionExtraInfo.productid)
                {
                    string fullDescr = regionExtraInfo.fullDescription;
                    fullDescr = fullDescr.Replace("\\n", System.Environment.NewLine);
                    regionFullDescription.SetText(fullDescr, TextView.BufferType.Normal);
                    existingRegion = true;
                }
            }
            if (!existingRegion)
            {
                regionFullDescription.SetText(region.description, TextView.BufferType.Normal);
            }

            // The icon is set on every bind, so a recycled row always reflects this region's
            // downloaded flag.
            if (region.downloaded)
            {
                downloadIcon.SetImageResource(Resource.Drawable.check_b);
            }
            else
            {
                downloadIcon.SetImageResource(Resource.Drawable.hard_drive);
            }

            // A downloaded region stays collapsed even when it is the selected row, so its
            // download panel never opens.
            if (currentSelectedRow != position || region.downloaded)
            {
                detailView.Visibility = ViewStates.Gone;
                regionDescription.Visibility = ViewStates.Visible;
                regionFullDescription.Visibility = ViewStates.Gone;
            }
            else
            {
                detailView.Visibility = ViewStates.Visible;
                regionDescription.Visibility = ViewStates.Gone;
                regionFullDescription.Visibility = ViewStates.Visible;
                // The result icon is hidden and preset to the error image, and the initialize
                // spinner is hidden, clearing what an earlier download left on this row.
                imgDownloadResultIcon.Visibility = ViewStates.Gone;
                imgDownloadResultIcon.SetImageResource(Resource.Drawable.error);
                pgbInitializeProgress.Visibility = ViewStates.Gone;

                pgbDownloadProgress.Visibility = ViewStates.Visible;
                btnStartDownload.Enabled = true;
                txtDownloadResult.Text = "";
                pgbDownloadProgress.Progress = 0;
            }


            return parent_view;
        }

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
            // Next(0, 14) gives 0..13, so the last entry, list_img_160, is never returned.
            var itemLocat = random.Next(0, 14);
            return mylist[itemLocat];
        }

        public Region GetItemAtPosition(int position)
        {
            return regions[position];
        }
    }
}
