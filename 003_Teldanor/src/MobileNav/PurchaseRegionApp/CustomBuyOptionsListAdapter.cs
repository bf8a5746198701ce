/*
 * Binds purchasable options into buy_options_list rows and marks the ones already bought. GetView
 * fills in the title, short description, price, a random image and the unlocked icon. It opens the
 * detail panel only for the row chosen by SetCurrentPositionOpen, then checks the purchases list
 * by product id. An owned option gets the unlocked_g icon, a fixed text in place of its price, and
 * a hidden detail panel. Because this check comes last, an owned row stays collapsed even when
 * selected.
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

namespace Teldanor.MobileNav.PurchaseRegionApp
{
    class CustomBuyOptionsListAdapter : BaseAdapter
    {
        private Activity context;
        private int currentSelectedRow = -1;
        private ImageView previewImg1;
        public IList<Xamarin.InAppBilling.Product> products;
        /// <summary>
        /// Purchases already made; an option counts as owned when any purchase has the same product
        /// id.
        /// </summary>
        public IList<Xamarin.InAppBilling.Purchase> purchases;

        public CustomBuyOptionsListAdapter(Activity context, IList<Xamarin.InAppBilling.Product> products, IList<Xamarin.InAppBilling.Purchase> purchases)
        {
            this.context = context;
            this.products = products;
            this.purchases = purchases;
        }

        public override int Count
        {
            get { return products.Count; }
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
            Xamarin.InAppBilling.Product option = products[position];

            var parent_view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.buy_options_list, parent, false) as LinearLayout;

            var list_image = parent_view.FindViewById<ImageView>(Resource.Id.list_image);
            var optionTitle = parent_view.FindViewById<TextView>(Resource.Id.optionTitle);
            var optionDescription = parent_view.FindViewById<TextView>(Resource.Id.optionDescription);
            var optionFullDescription = parent_view.FindViewById<TextView>(Resource.Id.optionFullDescription);
            var optionPrice = parent_view.FindViewById<TextView>(Resource.Id.optionPrice);
            var optionImageIcon = parent_view.FindViewById<ImageView>(Resource.Id.optionImageIcon);
            var detailView = parent_view.FindViewById<RelativeLayout>(Resource.Id.detailView);
            // Overwritten on each bind, so it refers to the last row bound.
            previewImg1 = parent_view.FindViewById<ImageView>(Resource.Id.previewImg1);

            list_image.SetImageResource(this.GetRandomListImage());
            // Set on every bind so that a recycled row which showed an owned option gets the
            // default icon back before the ownership check.
            optionImageIcon.SetImageResource(Resource.Drawable.unlocked);

            optionTitle.SetText(RemoveAppNameFromTitle(option.Title), TextView.BufferType.Normal);
            optionDescription.SetText(option.Description, TextView.BufferType.Normal);
            optionPrice.SetText(option.Price, TextView.BufferType.Normal);

            if (currentSelectedRow != position)
            {
                detailView.Visibility = ViewStates.Gone;
            }
            else
            {
                detailView.Visibility = ViewStates.Visible;
            }
            var owned = false;
            // The loop only sets the flag, so several purchases of the same product change
            // nothing.
            foreach(var purchase in purchases)
            {
                if(purchase.ProductId == option.ProductId)
                {
                    owned = true;
                }
            }
            if (owned)
            {
                optionImageIcon.SetImageResource(Resource.Drawable.unlocked_g);
                // The price is replaced by this literal for owned options; the next bind of a
                // non-owned option restores it from option.Price.
                optionPrice.SetText("Aangekocht", TextView.BufferType.Normal);
                detailView.Visibility = ViewStates.Gone;
            }

            return parent_view;
        }

        /// <summary>
        /// Downloads the image synchronously on the calling thread; returns null for no bytes or
        /// undecodable data, and lets WebClient errors propagate.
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
            Random random = new Random();
            // Next(1, 15) gives 1..14, so the first entry, list_img_100, is never returned.
            var itemLocat = random.Next(1, 15);
            return mylist[itemLocat];
        }

        public Xamarin.InAppBilling.Product GetItemAtPosition(int position)
        {
            return products[position];
        }
    }
}
