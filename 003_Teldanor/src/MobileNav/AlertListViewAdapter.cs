/*
 * Feeds lists of plain strings to an Android list view. The base adapter puts the title at each
 * position into the stock one-line item layout. The derived adapter reuses that row and only adds
 * a text colour taken from a parallel list.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Teldanor.MobileNav
{
	/// <summary>
	/// One list row per title, for the lists shown in the route and pick-a-place dialogs.
	/// </summary>
	public class AlertListViewAdapter : BaseAdapter<string>
	{
		protected readonly Activity context;
		protected readonly List<string> items;

		public AlertListViewAdapter(Activity context, List<string> items)
		{
			this.context = context;
			this.items = items;
		}

		public override string this[int position]
		{
			get { return items[position]; }
		}

		public override int Count
		{
			get { return items.Count; }
		}

		/// <summary>
		/// The id is just the position, so ids do not stay with a title when the list changes.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled row is reused as it is; a new one is inflated without a parent, so no
			// layout parameters of the list are applied to it.
			View view = convertView ?? context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null, false);
			view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = items[position];
			return view;
		}
	}

	/// <summary>
	/// The same rows, each title in its own colour ("#RRGGBB").
	/// </summary>
	public class AlertListViewAdapterWithColor : AlertListViewAdapter
	{
		private readonly List<string> colors;

		public AlertListViewAdapterWithColor(Activity context, List<string> items, List<string> colors)
			: base(context, items)
		{
			this.colors = colors;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = base.GetView(position, convertView, parent);
			// colors needs an entry for every position in items; setting the colour on each call
			// keeps a recycled row from showing an earlier title's colour, and Color.ParseColor
			// throws on a string it cannot read.
			view.FindViewById<TextView>(Android.Resource.Id.Text1).SetTextColor(Color.ParseColor(colors[position]));
			return view;
		}
	}
}
