/*
 * Binds a list of in-app billing purchases to an Android list view, with one row per purchase
 * showing its product id. The adapter keeps a reference to the caller's list, so later changes to
 * that list show up in Count, the indexer and Items.
 */
using System.Collections.Generic;
using Xamarin.InAppBilling;
using Android.Widget;
using Android.Views;
using Android.App;
using Android.Content;


namespace Teldanor.MobileNav.PurchaseRegionApp
{
    class PurchaseAdapter : BaseAdapter<Purchase>
    {
        Activity _context;
        IList<Purchase> _purchases;

        public override Purchase this[int position]
        {
            get
            {
                return _purchases[position];
            }
        }
        public IList<Purchase> Items
        {
            get
            {
                return _purchases;
            }
        }

        public override int Count
        {
            get { return _purchases.Count; }
        }

        public PurchaseAdapter(Activity context, IList<Purchase> purchases)
        {
            _context = context;
            _purchases = purchases;
        }

        /// <summary>
        /// The row position doubles as the id, so an id refers to whatever purchase sits at that
        /// index at the time.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView; // re-use an existing view, if one is available
            if (view == null)
            {
                // otherwise inflate the standard layout for this
                view = _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);
            }

            // The built-in SimpleListItem1 layout has a single TextView with id Text1, which is
            // why only the ProductId is shown.
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = _purchases[position].ProductId;
            return view;
        }
    }

}
