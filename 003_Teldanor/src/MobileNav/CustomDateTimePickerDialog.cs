using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using Android.Content.PM;
using Android.Content;
using Android.App;

using Android.Runtime;

using Android.Graphics.Drawables;

using Android.Bluetooth;
using Android.Support.V4.App;
using Teldanor.Mobile;

namespace Teldanor.MobileNav
{
	/// <summary>
	/// Dialog that shows dateTime in a date picker and a time picker and raises
	/// okDateTimePickerPressed with the chosen value when Ok is pressed.
	/// </summary>
	public class CustomDateTimePickerDialog : Android.Support.V4.App.DialogFragment
		{
		Button btnDateTimePickerOk;
		Button btnDateTimePickerCancel;
		DatePicker dtpDate;
		TimePicker tmpTime;

		public event OkDateTimePickerPressed okDateTimePickerPressed;

		#region Properties

		/// <summary>
		/// Date and time shown and returned
		/// </summary>
		public DateTime dateTime { get; set; }

		#endregion

		#region Overrides

		/// <summary>
		/// Called to create the view
		/// </summary>
		/// <param name="inflater"></param>
		/// <param name="container"></param>
		/// <param name="savedInstanceState"></param>
		/// <returns></returns>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{

			// The title feature has to be requested before the content view is attached, so this
			// stays ahead of the inflate call.
			Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
			View view = inflater.Inflate(Resource.Layout.DateTimePicker, container, true);

			btnDateTimePickerOk = view.FindViewById<Button>(Resource.Id.btnDateTimePickerOk);
			btnDateTimePickerCancel = view.FindViewById<Button>(Resource.Id.btnDateTimePickerCancel);
			dtpDate = view.FindViewById<DatePicker>(Resource.Id.dtpDate);
			tmpTime = view.FindViewById<TimePicker>(Resource.Id.tmpTime);

			if (savedInstanceState != null)
			{
				dateTime = Convert.ToDateTime(savedInstanceState.GetString("dateTime"));
			}

			if (dtpDate != null)
			{
				// dateTime is a non-nullable DateTime, so when the property was never set this
				// shows its default value.
				dtpDate.DateTime = dateTime;
				tmpTime.CurrentHour = new Java.Lang.Integer(dateTime.Hour);
				tmpTime.CurrentMinute = new Java.Lang.Integer(dateTime.Minute);
			}
			else
			{
				// This branch only runs when dtpDate is null, and it then dereferences dtpDate.
				dtpDate.DateTime = System.DateTime.Today;
				tmpTime.CurrentHour = new Java.Lang.Integer(DateTime.Today.Hour);
				tmpTime.CurrentMinute = new Java.Lang.Integer(DateTime.Today.Minute);
			}

			btnDateTimePickerCancel.Click += btnDateTimePickerCancel_Click;
			btnDateTimePickerOk.Click += btnDateTimePickerOk_Click;

			return view;
		}

		/// <summary>
		/// Called when state of the dialog is saved
		/// </summary>
		/// <param name="outState"></param>
		public override void OnSaveInstanceState(Bundle outState)
		{
			//save date time string in the bundle
			// Only the property value is saved, not the current picker positions, and the string
			// uses the current culture's format.
			outState.PutString("dateTime", dateTime.ToString());
			base.OnSaveInstanceState(outState);
		}
		#endregion

		#region EventHandling

		/// <summary>
		/// DatePicker months are zero-based, so 1 is added: a picker month of 0 becomes January
		/// (month 1). Seconds are always set to 0.
		/// </summary>
		private void btnDateTimePickerOk_Click(object sender, EventArgs e)
		{
			//collect date and time to return
			DateTime returnDateTime = new DateTime(dtpDate.Year, dtpDate.Month + 1, dtpDate.DayOfMonth, Convert.ToInt32(tmpTime.CurrentHour), Convert.ToInt32(tmpTime.CurrentMinute), 0);
			//raise ok event
			if (okDateTimePickerPressed != null)
			{
				// The event is raised before Dismiss, so handlers run while the dialog is still
				// showing.
				okDateTimePickerPressed(this, new DialogDateTimePickerArgs() { dateTime = returnDateTime });
			}
			//close dialog
			Dismiss();
		}

		private void btnDateTimePickerCancel_Click(object sender, EventArgs e)
		{
			//close dialog
			Dismiss();
		}

		#endregion
	}
}
