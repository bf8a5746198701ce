/*
 * An Android service that registers itself with the platform LocationManager and re-raises each
 * listener callback as a .NET event: location change, provider enabled, provider disabled and
 * status change. Binding returns a LocationServiceBinder holding the service, which gives clients
 * the object they use to subscribe. No updates arrive until StartLocationUpdates is called, which
 * LocationServiceConnection does after the bind.
 */
using System;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Util;

namespace Teldanor.Mobile  {
	[Service]
	public class LocationService : Service, ILocationListener
	{
		/// <summary>
		/// Looked up from the application context when the service object is constructed;
		/// "location" is the platform's name for the location system service.
		/// </summary>
		protected LocationManager locMgr = Android.App.Application.Context.GetSystemService ("location") as LocationManager;
		/// <summary>
		/// Each event starts as an empty delegate, so the callbacks raise it without checking for
		/// subscribers.
		/// </summary>
		public event EventHandler<LocationChangedEventArgs> LocationChanged = delegate { };
		public event EventHandler<ProviderDisabledEventArgs> ProviderDisabled = delegate { };
		public event EventHandler<ProviderEnabledEventArgs> ProviderEnabled = delegate { };
		public event EventHandler<StatusChangedEventArgs> StatusChanged = delegate { };

		private IBinder binder;


		public override IBinder OnBind(Intent intent)
		{
			// A new binder is made on every OnBind call; the field keeps only the latest one.
			binder = new LocationServiceBinder(this);
			return binder;
		}

		public void StartLocationUpdates()
		{
			// Get the best provider based on our criteria
			Criteria criteriaForLocationService = new Criteria
			{
				Accuracy = Accuracy.NoRequirement,
				PowerRequirement = Power.NoRequirement
			};

            // The true argument limits the choice to enabled providers. If none is enabled, the
            // result is null and the GPS is asked, whose updates start once it is switched on.
            var bestProvider = locMgr.GetBestProvider(criteriaForLocationService, true) ?? LocationManager.GpsProvider;

			// The minimum interval is 2000 ms and the minimum distance is 0 m, so updates may come
			// about every two seconds even when the device has not moved.
			locMgr.RequestLocationUpdates(bestProvider, 2000, 0, this);
		}


        public void OnLocationChanged(Android.Locations.Location location)
        {
            // Subscribers are notified before the debug logging, which writes each reading under
            // the tag "debug".
            LocationChanged(this, new LocationChangedEventArgs(location));

            Log.Debug("debug", String.Format("Latitude is {0}", location.Latitude));
            Log.Debug("debug", String.Format("Longitude is {0}", location.Longitude));
            Log.Debug("debug", String.Format("Altitude is {0}", location.Altitude));
            Log.Debug("debug", String.Format("Speed is {0}", location.Speed));
            Log.Debug("debug", String.Format("Accuracy is {0}", location.Accuracy));
            Log.Debug("debug", String.Format("Bearing is {0}", location.Bearing));
           
        }

        public void OnProviderDisabled(String provider)
        {
            ProviderDisabled(this, new ProviderDisabledEventArgs(provider));
        }

        public void OnProviderEnabled(String provider)
        {
            ProviderEnabled(this, new ProviderEnabledEventArgs(provider));
        }

        public void OnStatusChanged(String provider, Availability status, Bundle extras)
        {
            StatusChanged(this, new StatusChangedEventArgs(provider, status, extras));
        }

    }
}
