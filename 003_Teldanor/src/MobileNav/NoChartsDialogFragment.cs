/*
 * Dialog shown when no charts are available. It picks one of two messages from the chart mode flag
 * and offers three buttons. The shop and go-to-position buttons raise their events, if anyone
 * subscribed, and then close the dialog; cancel only closes it. The chart mode flag is kept across
 * recreation through the saved instance state.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using System;
using Android.Support.V4.App;
using Android.Widget;
using Android.Views;


using Android.Content.PM;
using Teldanor.Mobile;

namespace Teldanor.MobileNav
{
	public class NoChartsDialogFragment : Android.Support.V4.App.DialogFragment
	{
		public event TeldanorShopPressedNoChartsHandler teldanorShopPressed;
		public event GoToPositionPressedNoChartsHandler goToPositionPressed;

		Button btnGoToTeldanorShopNS;
		Button btnGoToPositionNS;
		Button btnCancelNS;
		TextView txtNoChartsMessage;
		/// <summary>
		/// Selects the message: true shows no_charts_message1, false shows no_charts_message2.
		/// </summary>
		bool ChartModeOn;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="chartModeOn">Indicates whether chart mode is on</param>
		public NoChartsDialogFragment(bool chartModeOn)
		{
			// A fragment restored by the system is created through the parameterless constructor,
			// and takes chartModeOn from its saved state.
			ChartModeOn = chartModeOn;
		}

		public NoChartsDialogFragment()
		{
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			// Read back in OnCreateView, since a fragment built with the parameterless constructor
			// starts with the flag false.
			outState.PutBoolean("chartModeOn", ChartModeOn);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			if (savedInstanceState != null)
			{
				ChartModeOn = savedInstanceState.GetBoolean("chartModeOn");
			}
			var title = GetString(Resource.String.no_charts);
			// The title comes from the no_charts string resource.
			Dialog.Window.SetTitle(title);
			var view = inflater.Inflate(Resource.Layout.NoCharts, container, true);

			txtNoChartsMessage = view.FindViewById<TextView>(Resource.Id.txtNoChartsMessage);
			if (ChartModeOn)
			{
				txtNoChartsMessage.Text = GetString(Resource.String.no_charts_message1);
			}
			else
			{
				txtNoChartsMessage.Text = GetString(Resource.String.no_charts_message2);
			}

			btnGoToTeldanorShopNS = view.FindViewById<Button>(Resource.Id.btnGoToTeldanorShopNS);
			btnGoToPositionNS = view.FindViewById<Button>(Resource.Id.btnGoToPositionNS);
			btnCancelNS = view.FindViewById<Button>(Resource.Id.btnCancelNS);  

			btnGoToTeldanorShopNS.Click += btnGoToTeldanorShopNS_Click;
			btnGoToPositionNS.Click += btnGoToPositionNS_Click;
			btnCancelNS.Click += btnCancelNS_Click;

			return view;
		}

		private void btnCancelNS_Click(object sender, EventArgs e)
		{
			Dismiss();
		}

		private void btnGoToPositionNS_Click(object sender, EventArgs e)
		{
			// A restored dialog has no subscriber; it only dismisses.
			goToPositionPressed?.Invoke(this);
			Dismiss();
		}

		private void btnGoToTeldanorShopNS_Click(object sender, EventArgs e)
		{
			// The event runs first and the dismissal second, so the listener is called while the
			// dialog is still shown.
			teldanorShopPressed?.Invoke(this);
			Dismiss();
		}

		/// <summary>
		/// Called to resume dialog
		/// </summary>
		public override void OnResume()
		{
			// Resized on every resume so the window wraps the inflated layout.
			Dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            SetStyle((int)DialogFragmentStyle.Normal, Android.Resource.Style.ThemeDeviceDefaultDialog);
			base.OnResume();
		}

		/// <summary>
		/// Destroy objects
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Detaches the three click handlers added in OnCreateView, only on explicit disposal.
			if (disposing)
			{
				btnGoToTeldanorShopNS.Click -= btnGoToTeldanorShopNS_Click;
				btnGoToPositionNS.Click -= btnGoToPositionNS_Click;
				btnCancelNS.Click -= btnCancelNS_Click;
			}
		}

	}
}
