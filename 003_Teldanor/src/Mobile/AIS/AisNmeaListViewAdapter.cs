/*
 * Shows a list of AIS_NMEA records in an Android list view, one text row per record. Each row
 * reuses the platform's single-choice dialog layout. Into its built-in text view it writes the
 * position, Update, UserId, Name and Destination, separated by pipes. The adapter keeps a
 * reference to the caller's list, so Count and the indexer follow later changes to that list.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.App;


namespace Teldanor.Mobile.AIS
{
    class AisNmeaListViewAdapter : BaseAdapter<AIS_NMEA>
    {
        private Activity _context;
        private List<AIS_NMEA> _lstDataItem;
        public AisNmeaListViewAdapter(Activity context, List<AIS_NMEA> lstDataItem)
        {
            _context = context;
            _lstDataItem = lstDataItem;
        }

        public override long GetItemId(int position)
        {
            // The row position is the id, so an id belongs to a place in the list, not to a
            // record.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                // Only a null convertView inflates a new row; a recycled row is overwritten with
                // the new text.
                convertView = _context.LayoutInflater.Inflate(Android.Resource.Layout.SelectDialogSingleChoice, null);
            }
            convertView.FindViewById<TextView>(Android.Resource.Id.Text1).SetText(position.ToString()+"|"+this[position].Update + " | " + this[position].UserId + " | " + this[position].Name+" | "+this[position].Destination, TextView.BufferType.Normal);
            return convertView;
        }

        public override int Count
        {
            get { return _lstDataItem.Count; }
        }
        public override AIS_NMEA this[int index]
        {
            get { return _lstDataItem[index]; }
        }
    }
}
