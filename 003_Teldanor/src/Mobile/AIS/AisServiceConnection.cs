/*
 * Hands a running AisService to the main activity: the service returns an AisServiceBinder from
 * its bind, and OnServiceConnected unwraps it and passes the service to
 * MainActivity.AisServiceConnected.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Teldanor;
using Teldanor.Mobile;

namespace Teldanor.Mobile.AIS
{
	public delegate void AisServiceConnectionHandler(object sender);
	public delegate void AisServiceDisConnectionHandler(object sender);

	public class AisServiceBinder : Binder
	{
		AisService service;
		public AisServiceBinder(AisService service)
		{
			this.service = service;
		}
		public AisService GetAisService()
		{
			return service;
		}
	}
	class AisServiceConnection : Java.Lang.Object, IServiceConnection
	{
		Teldanor.MobileNav.MainActivity activity;
		public event AisServiceConnectionHandler ServiceConnection;
		public event AisServiceDisConnectionHandler ServiceDisConnection;
		public AisServiceConnection(Teldanor.MobileNav.MainActivity activity)
		{
			this.activity = activity;
		}

		public void OnServiceConnected(ComponentName name, IBinder service)
		{
			// The cast assumes the binder came from AisService; any other IBinder throws
			// InvalidCastException here.
			activity.AisServiceConnected(((AisServiceBinder)service).GetAisService());
		}

		public void OnServiceDisconnected(ComponentName name)
		{

		}

	}
}
