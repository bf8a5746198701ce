/*
 * A dialog with four text fields for the degrees and minutes of a latitude and a longitude.
 * OnCreateView inflates the layout, keeps the fields and hooks both buttons. Each button handler
 * trims the input, packs it into DialogEventArgs, raises its own event (Dismissed for cancel,
 * OkPressed for ok), and then closes the dialog. Subscribers must attach before a button is
 * pressed; with none attached, the dialog just closes. Dispose unhooks the click handlers.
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


    public class GoToLatLonDialogFragment : DialogFragment
    {
        public string LatIn;
        public string LonIn;
        // custom event members
        public event DialogEventHandler Dismissed;
        /// <summary>
        /// Both events carry the same values, so a subscriber tells cancel from ok only by which
        /// event fired.
        /// </summary>
        public event DialogEventHandler OkPressed;

        Button Button_Dismiss;
        Button Button_ok;

        EditText lat1Text;
        EditText lat2Text;
        EditText lon1Text;
        EditText lon2Text;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            // The fixed 200 by 200 size applies only until OnResume replaces it with a
            // wrap-content size.
            Dialog.Window.SetTitle("Goto Lat/Lon");
            Dialog.Window.SetLayout(200, 200);

            View view = inflater.Inflate(Resource.Layout.dialoggotolatlon, container, true);

            Button_Dismiss = view.FindViewById<Button>(Resource.Id.buttoncancel);
            Button_Dismiss.Click += Button_Dismiss_Click;

            Button_ok = view.FindViewById<Button>(Resource.Id.buttonok);
            Button_ok.Click += Button_ok_Click;

            // The handlers treat the first field of each pair as degrees and the second as
            // minutes.
            lat1Text = view.FindViewById<EditText>(Resource.Id.edfirstlat);
            lat2Text = view.FindViewById<EditText>(Resource.Id.edsecondlat);
            lon1Text = view.FindViewById<EditText>(Resource.Id.edfirstlon);
            lon2Text = view.FindViewById<EditText>(Resource.Id.edsecondlon);

            return view;
        }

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

        void Button_Dismiss_Click(object sender, EventArgs e)
        {
            // let the event handler know we've been cancelled / dismissed
            if (this.Dismissed != null)
            {

                // Lat joins degrees and minutes with a dot rather than converting them to decimal
                // degrees. For example, fields " 52" and "21 " give Lat "52.21", LatDegrees "52"
                // and LatMinutes "21". TrimEnd().TrimStart() strips whitespace at both ends.
                var lat = lat1Text.Text.TrimEnd().TrimStart() + "." + lat2Text.Text.TrimEnd().TrimStart();
                var latDeg = lat1Text.Text.TrimEnd().TrimStart();
                var latMin = lat2Text.Text.TrimEnd().TrimStart();

                var lon = lon1Text.Text.TrimEnd().TrimStart() + "." + lon2Text.Text.TrimEnd().TrimStart();
                var lonDeg = lon1Text.Text.TrimEnd().TrimStart();
                var lonMin = lon2Text.Text.TrimEnd().TrimStart();

                // Cancelling still passes along whatever was typed; the subscriber decides whether
                // to ignore it.
                Dismissed(this, new DialogEventArgs() { Lat = lat, Lon = lon, LatDegrees = latDeg, LatMinutes = latMin, LonDegrees = lonDeg, LonMinutes = lonMin });



            }
            //we're done here, dismiss
            Dismiss();
        }

        void Button_ok_Click(object sender, EventArgs e)
        {
            if (this.OkPressed != null)
            {
                // Builds the same strings as the cancel path, so empty fields yield Lat "." with
                // empty degree and minute parts.
                var lat = lat1Text.Text.TrimEnd().TrimStart() + "." + lat2Text.Text.TrimEnd().TrimStart();
                var latDeg = lat1Text.Text.TrimEnd().TrimStart();
                var latMin = lat2Text.Text.TrimEnd().TrimStart();

                var lon = lon1Text.Text.TrimEnd().TrimStart() + "." + lon2Text.Text.TrimEnd().TrimStart();
                var lonDeg = lon1Text.Text.TrimEnd().TrimStart();
                var lonMin = lon2Text.Text.TrimEnd().TrimStart();

                this.OkPressed(this, new DialogEventArgs() { Lat = lat , Lon = lon , LatDegrees = latDeg , LatMinutes = latMin , LonDegrees = lonDeg , LonMinutes = lonMin   });

            }
            // The dialog closes whether or not anyone handled OkPressed.
            Dismiss();

        }


        /// <summary>
        /// Assumes OnCreateView has run, because the button fields are null until then.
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
