/*
 * Handles the result of binding to LocationService. When the binder is a LocationServiceBinder,
 * the connection keeps it, marks it bound, raises ServiceConnected and then starts location
 * updates. Any other binder is ignored.
 */
using System;
using Android.Content;
using Android.OS;

namespace Teldanor.Mobile
{
	public class LocationServiceConnection : Java.Lang.Object, IServiceConnection
	{
		LocationServiceBinder binder;

		public event EventHandler<ServiceConnectedEventArgs> ServiceConnected = delegate { };

		public LocationServiceConnection(LocationServiceBinder binder) 
		{
			if (binder != null)
			{
				this.binder = binder;
			}
		}

		public void OnServiceConnected(ComponentName name, IBinder service)
		{
			
			LocationServiceBinder serviceBinder = service as LocationServiceBinder;
			if (serviceBinder != null)
			{
				this.binder = serviceBinder;
				this.binder.IsBound = true;

				// raise the service connected event
				this.ServiceConnected(this, new ServiceConnectedEventArgs() { Binder = service });

				// Updates start after the event, so ServiceConnected subscribers can hook the
				// service's events before the first fix.
				serviceBinder.Service.StartLocationUpdates();

			}

		}

		public void OnServiceDisconnected(ComponentName name)
		{
			// Assumes OnServiceConnected already stored a binder; otherwise this field is null.
			this.binder.IsBound = false;
		}
	}
}
