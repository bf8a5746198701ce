using Android.App;
using Android.OS;

namespace Teldanor.Mobile
{
	/// <summary>
	/// Returned from LocationService.OnBind so in-process clients get the service object itself;
	/// the connection maintains IsBound.
	/// </summary>
	public class LocationServiceBinder : Binder
    {
        protected LocationService service;

        public LocationService Service
		{
			get { return service; }
		}

		public bool IsBound { get; set; }

		public LocationServiceBinder(LocationService service)
		{
			this.service = service;
		}
    }
}
