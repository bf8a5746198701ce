/*
 * Carries the IBinder received when a service connects; LocationServiceConnection sets it to the
 * LocationServiceBinder it got.
 */
using System;
using Android.OS;

namespace Teldanor.Mobile 
{
	public class ServiceConnectedEventArgs : System.EventArgs {
        private IBinder binder;

        public IBinder Binder {
            get { return binder; }
            set { binder = value; }
        }

        public ServiceConnectedEventArgs() {}
        public ServiceConnectedEventArgs( IBinder binder ) { this.binder = binder; }

    }
}
