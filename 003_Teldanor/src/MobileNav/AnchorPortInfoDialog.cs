/*
 * Shows one anchor port's details in a dialog, hides the rows that have no value, opens the port's
 * website, and builds a reservation email once arrival, departure and signature are filled in.
 * Values come from the full constructor or, after the fragment is recreated, from the bundle that
 * OnSaveInstanceState fills under the same keys. OnCreateView binds the views and wires the
 * handlers, then runs validateEmailInfo and ShowInfo. Both date fields share one date picker OK
 * handler, and _selectedDate records which field that handler fills.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Teldanor.Mobile;
using Android.Text;
using Android.Content;
using Android.Net;
using Android.Text.Method;

namespace Teldanor.MobileNav
{
    class AnchorPortInfoDialog : DialogFragment
    {
        TextView clubName;
        LinearLayout Plaats, Waterweg, Contact, Adres, Website, Email, Info, Reservation;
        TextView txtPlaats, txtWaterweg, txtContact, txtAdres;
        ImageView imgWebsite, imgEmail;
        EditText txtAankomstdatum, txtVertrekdatum, txtOndertekening;
        Button btnClose;

        string _club;
        double _lat;
        double _lon;
        string _color;
        string _plaats, _waterweg, _contact, _adres, _website, _email, _vertrekDatum, _aankomstDatum, _ondertekening;
        /// <summary>
        /// Holds "aankomst" or "vertrek", set when a picker opens, so the shared OK handler knows
        /// which field to fill; any other value, null included, fills the departure field.
        /// </summary>
        string _selectedDate;

        /// <summary>
        /// Android recreates fragments through the parameterless constructor, which leaves every
        /// field null; OnCreateView then restores them from the saved bundle.
        /// </summary>
        public AnchorPortInfoDialog()
        {

        }

        public AnchorPortInfoDialog(string club, double lat, double lon, string color, string plaats, string waterweg, string contact, string adres, string website, string email)
        {
            _club = club;
            _lat = lat;
            _lon = lon;
            _color = color;
            _plaats = plaats;
            _waterweg = waterweg;
            _contact = contact;
            _adres = adres;
            _website = website;
            _email = email;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Window features must be requested before content is added, so this has to come
            // before the inflate.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            View view = inflater.Inflate(Resource.Layout.anchorport_info, container, true);

            // A null club name means the parameterless constructor was used, so the values are
            // read back under the keys OnSaveInstanceState writes.
            if (_club == null)
            {
                _club = savedInstanceState.GetString("Club");
                _lat = savedInstanceState.GetDouble("Lat");
                _lon = savedInstanceState.GetDouble("Lon");
                _color = savedInstanceState.GetString("Color");
                _plaats = savedInstanceState.GetString("Plaats");
                _waterweg = savedInstanceState.GetString("Waterweg");
                _contact = savedInstanceState.GetString("Contact");
                _adres = savedInstanceState.GetString("Adres");
                _website = savedInstanceState.GetString("Website");
                _email = savedInstanceState.GetString("Email");
                _aankomstDatum = savedInstanceState.GetString("AankomstDatum");
                _vertrekDatum = savedInstanceState.GetString("VertrekDatum");
                _ondertekening = savedInstanceState.GetString("Ondertekening");
                _selectedDate = savedInstanceState.GetString("SelectedDate");
            }

            clubName = view.FindViewById<TextView>(Resource.Id.club_name);
            Plaats = view.FindViewById<LinearLayout>(Resource.Id.plaats_layout);
            Waterweg = view.FindViewById<LinearLayout>(Resource.Id.waterweg_layout);
            Contact = view.FindViewById<LinearLayout>(Resource.Id.contact_layout);
            Adres = view.FindViewById<LinearLayout>(Resource.Id.adres_layout);
            Info = view.FindViewById<LinearLayout>(Resource.Id.info_layout);
            Reservation = view.FindViewById<LinearLayout>(Resource.Id.reservation_layout);
            txtPlaats = view.FindViewById<TextView>(Resource.Id.txtPlaats);
            txtWaterweg = view.FindViewById<TextView>(Resource.Id.txtWaterweg);
            txtContact = view.FindViewById<TextView>(Resource.Id.txtContact);
            txtAdres = view.FindViewById<TextView>(Resource.Id.txtAdres);
            txtAankomstdatum = view.FindViewById<EditText>(Resource.Id.txtAankomstdatum);
            txtVertrekdatum = view.FindViewById<EditText>(Resource.Id.txtVertrekdatum);
            txtOndertekening = view.FindViewById<EditText>(Resource.Id.txtOndertekening);
            imgWebsite = view.FindViewById<ImageView>(Resource.Id.imgWebsite);
            imgWebsite.Click += imgWebsite_Click;
            imgEmail = view.FindViewById<ImageView>(Resource.Id.imgEmail);
            imgEmail.Click += imgEmail_Click;
            // The date fields open a picker on click, and each TextChanged handler re-runs
            // validateEmailInfo so the email icon follows what the user types or picks.
            txtAankomstdatum.Click += txtAankomstdatum_Click;
            txtVertrekdatum.Click += txtVertrekdatum_Click;
            txtVertrekdatum.TextChanged += txtVertrekdatum_TextChanged;
            txtAankomstdatum.TextChanged += txtAankomstdatum_TextChanged;
            txtOndertekening.TextChanged += txtOndertekening_TextChanged;
            btnClose = view.FindViewById<Button>(Resource.Id.btnClose);
            

            btnClose.Click += btnClose_Click;

            // Runs before ShowInfo so the email icon starts dimmed and disabled whenever any of
            // the three fields is empty.
            validateEmailInfo();

            ShowInfo(view);

            return view;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void txtOndertekening_TextChanged(object sender, TextChangedEventArgs e)
        {
            validateEmailInfo();
        }

        private void txtAankomstdatum_TextChanged(object sender, TextChangedEventArgs e)
        {
            validateEmailInfo();
        }

        private void txtVertrekdatum_TextChanged(object sender, TextChangedEventArgs e)
        {
            validateEmailInfo();
        }

        /// <summary>
        /// The icon is enabled at full opacity only when all three fields are non-empty; with both
        /// dates set but no signature, it is disabled at alpha 0.25.
        /// </summary>
        public void validateEmailInfo()
        {
            if (!(String.IsNullOrEmpty(txtOndertekening.Text)) && !(String.IsNullOrEmpty(txtAankomstdatum.Text)) && !(String.IsNullOrEmpty(txtVertrekdatum.Text)))
            {
                imgEmail.Enabled = true;
                imgEmail.Alpha = 1f;
            }
            else
            {
                imgEmail.Enabled = false;
                imgEmail.Alpha = 0.25f;
            }
        }

        /// <summary>
        /// The picker opens on the field's current date, or on today when the field is empty;
        /// _selectedDate is only read later, when OK is pressed, so setting it after Show still
        /// routes the result here.
        /// </summary>
        private void txtVertrekdatum_Click(object sender, EventArgs e)
        {
            CustomDateTimePickerDialog customDateTimePickerDialog = new CustomDateTimePickerDialog();

            DateTime dt;

            if (!String.IsNullOrEmpty(txtVertrekdatum.Text))
                dt = Convert.ToDateTime(txtVertrekdatum.Text);
            else
                dt = DateTime.Today;

            customDateTimePickerDialog.dateTime = dt;
            customDateTimePickerDialog.okDateTimePickerPressed += customDateTimePickerDialog_okDateTimePickerPressed;
            customDateTimePickerDialog.Show(FragmentManager, "DateTimePicker");
            _selectedDate = "vertrek";
        }

        private void txtAankomstdatum_Click(object sender, EventArgs e)
        {
            DateTime dt;

            if (!String.IsNullOrEmpty(txtAankomstdatum.Text))
                dt = Convert.ToDateTime(txtAankomstdatum.Text);
            else
                dt = DateTime.Today;

            CustomDateTimePickerDialog customDateTimePickerDialog = new CustomDateTimePickerDialog { dateTime = dt };
            customDateTimePickerDialog.okDateTimePickerPressed += customDateTimePickerDialog_okDateTimePickerPressed;
            customDateTimePickerDialog.Show(FragmentManager, "DateTimePicker");
            _selectedDate = "aankomst";
        }

        /// <summary>
        /// Writes the date with ToString; the click handlers parse that text back with
        /// Convert.ToDateTime when the picker is opened again.
        /// </summary>
        private void customDateTimePickerDialog_okDateTimePickerPressed(object sender, DialogDateTimePickerArgs args)
        {
            if (_selectedDate == "aankomst")
            {
                txtAankomstdatum.Text = args.dateTime.ToString();
            }
            else
            {
                txtVertrekdatum.Text = args.dateTime.ToString();
            }
        }

        /// <summary>
        /// For arrival A, departure D and signature S, the body reads "Beste &lt;contact&gt;,",
        /// then "Graag zou ik reserveren van A tot D.", then the closing greeting and S, each
        /// separated by blank lines. The type message/rfc822 marks the content as an email message
        /// for the chooser.
        /// </summary>
        private void imgEmail_Click(object sender, EventArgs e)
        {
            var email = new Intent(Intent.ActionSend);
            email.PutExtra(Intent.ExtraEmail, new string[] { _email });
            email.PutExtra(Intent.ExtraSubject, "Reservatie");
            email.PutExtra(Intent.ExtraText,
                "Beste "
                    + _contact + ",\n\n"
                    + "Graag zou ik reserveren van "
                    + txtAankomstdatum.Text + " tot "
                    + txtVertrekdatum.Text + ".\n\n"
                    + "Met vriendelijke groeten\n\n"
                    + txtOndertekening.Text);
            email.SetType("message/rfc822");
            StartActivity(email);
        }

        private void imgWebsite_Click(object sender, EventArgs e)
        {
            // The website icon is visible only when _website is non-empty, so this click runs only
            // with a non-empty address.
            var uri = Android.Net.Uri.Parse(CheckForHttp(_website));
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        public string CheckForHttp(string url)
        {
            if (url.StartsWith("http://") || url.StartsWith("https://"))
                return url;

            return "http://" + url;
        }

        /// <summary>
        /// Each key here must match the key OnCreateView reads, or that value comes back as null or
        /// zero after the fragment is recreated.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutString("Club", _club);
            outState.PutDouble("Lat", _lat);
            outState.PutDouble("Lon", _lon);
            outState.PutString("Color", _color);
            outState.PutString("Plaats", _plaats);
            outState.PutString("Waterweg", _waterweg);
            outState.PutString("Contact", _contact);
            outState.PutString("Adres", _adres);
            outState.PutString("Website", _website);
            outState.PutString("Email", _email);
            outState.PutString("AankomstDatum", _aankomstDatum);
            outState.PutString("VertrekDatum", _vertrekDatum);
            outState.PutString("Ondertekening", _ondertekening);
            outState.PutString("SelectedDate", _selectedDate);

            base.OnSaveInstanceState(outState);
        }

        public void ShowInfo(View view)
        {
            clubName.Text = _club;
            // ParseColor accepts strings such as "#RRGGBB" and throws when the value cannot be
            // parsed.
            clubName.SetTextColor(Android.Graphics.Color.ParseColor(_color));

            // Counts the hidden rows among place, waterway, contact and address.
            int count = 0;

            if (!String.IsNullOrEmpty(_plaats))
            {
                txtPlaats.Text = _plaats;
            }
            else
            {
                Plaats.Visibility = ViewStates.Gone;
                count++;
            }
            
            if (!String.IsNullOrEmpty(_waterweg))
            {
                txtWaterweg.Text = _waterweg;
            }
            else
            {
                Waterweg.Visibility = ViewStates.Gone;
                count++;
            }
            
            if (!String.IsNullOrEmpty(_contact))
            {
                txtContact.Text = _contact;
            }
            else
            {
                Contact.Visibility = ViewStates.Gone;
                count++;
            }

            if (!String.IsNullOrEmpty(_adres))
            {
                txtAdres.Text = _adres;
            }
            else
            {
                Adres.Visibility = ViewStates.Gone;
                count++;
            }
            

            if (!String.IsNullOrEmpty(_website))
            {
                imgWebsite.Visibility = ViewStates.Visible;
            }
            else
            {
                imgWebsite.Visibility = ViewStates.Gone;
            }

            // Only when all four rows are empty is the whole info section hidden; the website does
            // not count, so a port with only a website still loses this section.
            if (count == 4)
                Info.Visibility = ViewStates.Gone;


            // The reservation section and the email icon are shown or hidden together, based only
            // on whether an email address exists.
            if (!String.IsNullOrEmpty(_email))
            {
                Reservation.Visibility = ViewStates.Visible;
                imgEmail.Visibility = ViewStates.Visible;
            }
            else
            {
                Reservation.Visibility = ViewStates.Gone;
                imgEmail.Visibility = ViewStates.Gone;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
