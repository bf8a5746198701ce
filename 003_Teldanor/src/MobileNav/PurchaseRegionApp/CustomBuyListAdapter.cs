/*
 * Binds in-app billing products offered for sale into buy_list rows with a cleaned title, short
 * description, price and a random image. Each product is matched by product id against the
 * RegionExtraInfo list. A match supplies the full description, or the short one when its text is
 * empty, and shows a preview image whose tap opens the picture in a fullscreen dialog. No match
 * hides the preview. The row chosen with SetCurrentPositionOpen shows the detail panel and the
 * full description in place of the short description.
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
using System.Net;
using System.Net.Http;
using Java.Net;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Xamarin.InAppBilling;
using Teldanor.MobileNav.Purchases;

namespace Teldanor.MobileNav.PurchaseRegionApp
{
    class CustomBuyListAdapter : BaseAdapter
    {
        private Activity context;
        /// <summary>
        /// -1 leaves every row collapsed, since no position equals it.
        /// </summary>
        private int currentSelectedRow = -1;
        /// <summary>
        /// Reassigned for each bound row that has extra info, so it holds the preview of the last
        /// such row.
        /// </summary>
        private ImageView previewImg1;
        public IList<Xamarin.InAppBilling.Product> regions;
        public IList<RegionExtraInfo> regionsExtraInfo;

        public CustomBuyListAdapter(Activity context, IList<Xamarin.InAppBilling.Product> regions, IList<RegionExtraInfo> regionsExtraInfo)
        {
            this.context = context;
            this.regions = regions;
            this.regionsExtraInfo = regionsExtraInfo;
        }

        public override int Count
        {
            get { return regions.Count; }
        }

        /// <summary>
        /// Returns the position itself; GetItemAtPosition gives the Product.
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
            Xamarin.InAppBilling.Product regionitem = regions[position];

            // A recycled row view is reused; otherwise a new buy_list row is inflated without
            // being added to parent.
            var parent_view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.buy_list, parent, false) as LinearLayout;

            var list_image = parent_view.FindViewById<ImageView>(Resource.Id.list_image);

            list_image.SetImageResource(this.GetRandomListImage());
            parent_view.FindViewById<TextView>(Resource.Id.regionTitle).SetText(RemoveAppNameFromTitle(regionitem.Title), TextView.BufferType.Normal);
            parent_view.FindViewById<TextView>(Resource.Id.regionDescription).SetText(regionitem.Description, TextView.BufferType.Normal);
            parent_view.FindViewById<TextView>(Resource.Id.regionPrice).SetText(regionitem.Price, TextView.BufferType.Normal);

            var existingRegion = false;
            foreach(RegionExtraInfo regionExtraInfo in regionsExtraInfo)
            {
                if (regionitem.ProductId == regionExtraInfo.productid)
                {
                    // An empty full description falls back to the product's short description.
                    if (regionExtraInfo.fullDescription != "")
                    {
                        string fullDescr = regionExtraInfo.fullDescription;
                        fullDescr = fullDescr.Replace("\\n", System.Environment.NewLine);
                        parent_view.FindViewById<TextView>(Resource.Id.regionFullDescription).SetText(fullDescr, TextView.BufferType.Normal);
                    }
                    else
                    {
                        parent_view.FindViewById<TextView>(Resource.Id.regionFullDescription).SetText(regionitem.Description, TextView.BufferType.Normal);
                    }
                        
                    previewImg1 = parent_view.FindViewById<ImageView>(Resource.Id.previewImg1);
                    previewImg1.Visibility = ViewStates.Visible;
                    // Removing before adding keeps a recycled row at one handler; without it, each
                    // rebind would add another, and one tap would open several dialogs.
                    previewImg1.Click -= previewImg1_Click;
                    previewImg1.Click += previewImg1_Click;
                    existingRegion = true;

                }
            }
            if (!existingRegion)
            {
                // Previews are hidden for products with no extra info; a row with extra info shows
                // its preview again.
                parent_view.FindViewById<ImageView>(Resource.Id.previewImg1).Visibility = ViewStates.Gone;
                // Sets the short description as the full text, so a recycled row does not keep
                // another product's full description.
                parent_view.FindViewById<TextView>(Resource.Id.regionFullDescription).SetText(regionitem.Description, TextView.BufferType.Normal);
            }

            // Visibility is set in both branches because recycled rows carry the state of the row
            // they showed before.
            if (currentSelectedRow != position)
            {
                parent_view.FindViewById<RelativeLayout>(Resource.Id.detailView).Visibility = ViewStates.Gone;
                parent_view.FindViewById<TextView>(Resource.Id.regionDescription).Visibility = ViewStates.Visible;
                parent_view.FindViewById<TextView>(Resource.Id.regionFullDescription).Visibility = ViewStates.Gone;
            }
            else
            {
                parent_view.FindViewById<RelativeLayout>(Resource.Id.detailView).Visibility = ViewStates.Visible;
                parent_view.FindViewById<TextView>(Resource.Id.regionDescription).Visibility = ViewStates.Gone;
                parent_view.FindViewById<TextView>(Resource.Id.regionFullDescription).Visibility = ViewStates.Visible;
            }
            
            return parent_view;
        }

        /// <summary>
        /// Downloads the whole image synchronously, blocking the calling thread. Returns null when
        /// no bytes arrive or when BitmapFactory cannot decode them, and lets WebClient errors
        /// propagate.
        /// </summary>
        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }

            return imageBitmap;
        }

        private void previewImg2_Click(object sender, System.EventArgs e)
        {
                var b = ((BitmapDrawable)((ImageView)sender).Drawable).Bitmap;
                ShowImgFullScreen(b);
        }

        private void previewImg1_Click(object sender, System.EventArgs e)
        {
            // The cast works only when the image shows a BitmapDrawable; any other drawable type
            // throws InvalidCastException.
            var b = ((BitmapDrawable)((ImageView)sender).Drawable).Bitmap;
            ShowImgFullScreen(b);
        }

        /// <summary>
        /// Builds a new fullscreen, title-less dialog on each call and shows the given bitmap in
        /// its full_screen_image layout.
        /// </summary>
        public void ShowImgFullScreen(Bitmap imgRsrc)
        {
            var dialog = new Dialog(context, Android.Resource.Style.ThemeBlackNoTitleBarFullscreen);
            dialog.SetContentView(Resource.Layout.full_screen_image);
            dialog.FindViewById<ImageView>(Resource.Id.fullImageView).SetImageBitmap(imgRsrc);
            dialog.Show();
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
            // A new Random per call is seeded from the clock, so rows bound in quick succession
            // can get the same image.
            Random random = new Random();
            // Next(0, 15) gives 0..14, one index for each image.
            var itemLocat = random.Next(0, 15);
            return mylist[itemLocat];
        }

        public Xamarin.InAppBilling.Product GetItemAtPosition(int position)
        {
            return regions[position];
        }
    }
}
