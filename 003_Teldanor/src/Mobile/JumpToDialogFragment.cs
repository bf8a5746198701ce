/*
 * A one-field text input dialog titled "Jump to". OnCreateView inflates the layout, keeps the text
 * field and hooks both buttons. Either button raises its own event with the field's text,
 * Dismissed for cancel and OkPressed for ok, then closes the dialog. Dispose unhooks the handlers.
 */
using System;

using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Teldanor.MobileNav;

namespace Teldanor.Mobile 
{
	/*
		See also
		http://developer.android.com/guide/topics/ui/dialogs.html#DialogFragment
   */

	 
	public class JumpToDialogFragment : DialogFragment
	{
		// custom event members
		public event DialogEventHandler Dismissed;
		public event DialogEventHandler OkPressed;

        Button Button_Dismiss;
        Button Button_ok;
        EditText textView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            Dialog.Window.SetTitle("Jump to");
            Dialog.Window.SetLayout(200, 200);

            // Reuses a generic text-input layout, with the buttoncancel and buttonok ids the
            // handlers hook.
            View view = inflater.Inflate(Resource.Layout.dialogtextinput, container, true);

            Button_Dismiss = view.FindViewById<Button>(Resource.Id.buttoncancel);
            Button_Dismiss.Click += Button_Dismiss_Click;

            Button_ok = view.FindViewById<Button>(Resource.Id.buttonok);
            Button_ok.Click += Button_ok_Click;

            textView = view.FindViewById<EditText>(Resource.Id.edittextinput);

            return view;
        }


        /// <summary>
        /// Overrides the 200 by 200 size set in OnCreateView with a size that wraps the content.
        /// </summary>
        public override void OnResume()
        {
            // Auto size the dialog based on it's contents
            Dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            // Set the background to be transparent so the custom shape is visible
            Dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

            // Apply the device default dialog theme
            SetStyle(Android.Support.V4.App.DialogFragment.StyleNormal, Android.Resource.Style.ThemeDeviceDefaultDialog);

            base.OnResume();
        }

		void Button_Dismiss_Click (object sender, EventArgs e) {
			// let the event handler know we've been cancelled / dismissed
			if (this.Dismissed != null) {


                // The text is passed as typed, with no trimming, unlike the lat/lon dialog;
                // cancelling still delivers it.
                Dismissed(this, new DialogEventArgs { Text = textView.Text });


			}
			//we're done here, dismiss
			Dismiss ();
		}

        void Button_ok_Click (object sender, EventArgs e) {
			if (this.OkPressed != null) {
                this.OkPressed(this, new DialogEventArgs { Text = textView.Text });
			}
			// The dialog is dismissed even when no one subscribed to OkPressed.
			Dismiss ();
           
		}


		/// <summary>
		/// The button fields are assigned in OnCreateView, so they are null if the fragment is
		/// disposed before its view was created.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				Button_Dismiss.Click -= Button_Dismiss_Click;
				Button_ok.Click -= Button_ok_Click;

			}
		}
	}
}
