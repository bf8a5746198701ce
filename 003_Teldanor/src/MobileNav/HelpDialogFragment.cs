/*
 * Help dialog with a title from resources, the Help layout and one button that dismisses it; the
 * button's handler is removed again on disposal.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using System;
using Android.Support.V4.App;
using Android.Widget;
using Android.Views;

namespace Teldanor.MobileNav
{
	public class HelpDialogFragment : Android.Support.V4.App.DialogFragment
	{
		Button Button_Dismiss;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The title comes from a string resource, so it follows the device language.
			var title = GetString(Resource.String.help);
			Dialog.Window.SetTitle(title);

			var view = inflater.Inflate(Resource.Layout.Help, container, true);
			Button_Dismiss = view.FindViewById<Button>(Resource.Id.Btn_Dismiss);
			Button_Dismiss.Click += Button_Dismiss_Click;

			return view;
		}

		public override void OnResume()
		{
			// Resized on every resume so the window wraps the inflated layout.
			Dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            SetStyle((int)DialogFragmentStyle.Normal, Android.Resource.Style.ThemeDeviceDefaultDialog);
			base.OnResume();
		}

		private void Button_Dismiss_Click(object sender, EventArgs e)
		{
			Dismiss();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// The handler is detached only on explicit disposal, when disposing is true.
			if (disposing)
			{
				// This unsubscribes the handler attached in OnCreateView, if a view was created.
				if (Button_Dismiss != null)
				{
					Button_Dismiss.Click -= Button_Dismiss_Click;
				}
			}
		}
	}
}
