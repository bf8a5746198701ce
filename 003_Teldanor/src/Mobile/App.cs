/*
 * Starts LocationService on a background task and binds to it, so callers get a bound connection
 * without blocking the thread that first touches Current. The connection's ServiceConnected event
 * is re-raised as LocationServiceConnected, with App as the sender.
 */
using System;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Teldanor.Mobile;

namespace Teldanor.Mobile {
	/// <summary>
	/// Holds the location service binding. Current makes the one instance on first use.
	/// </summary>
	public class App
	{
		private LocationServiceConnection locationServiceConnection;

        private static App current;
		public static App Current {
            get { return current ?? (current = new App()); }
		}

        /// <summary>
        /// Starts as an empty delegate, so it can be raised without a null check even when nobody
        /// has subscribed.
        /// </summary>
        public event EventHandler<ServiceConnectedEventArgs> LocationServiceConnected = delegate { };

        protected App()
        {
			// start our location service 
            var t = new Task(() =>
            {
				Android.Content.Context ctx = Android.App.Application.Context;
				// Starting the service before binding means it is a started service, so it keeps
				// running after the binding goes away until it is stopped.
				ctx.StartService(new Android.Content.Intent(ctx, typeof(LocationService)));

                // The connection is created without a binder; it receives one in
                // OnServiceConnected once the bind succeeds.
                locationServiceConnection = new LocationServiceConnection(null);

				locationServiceConnection.ServiceConnected += (object sender, ServiceConnectedEventArgs e) =>
				{
					LocationServiceConnected(this, e);
				};

				var locationServiceIntent = new Android.Content.Intent(ctx, typeof(LocationService));

			    // AutoCreate creates the service for the binding if it is not already running.
			    ctx.BindService(locationServiceIntent, locationServiceConnection, Android.Content.Bind.AutoCreate);



            });
            t.Start();
        }
	}
}
