/*
 * Runs AIS transponder reads and writes in an Android foreground service. OnStartCommand reads
 * host, port and update from the start intent. The activity binds through
 * AisTransponderServiceConnection, gets the service from the binder and sets AisVoyageData.
 * WriteToTransponder and ReadFromTransponder then each build an AisTransponderComm from those
 * values and run it on a new thread, raising EndService there when it finishes.
 */
using System;
using System.Threading;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Teldanor;

namespace Teldanor.Mobile.AIS
{
	public delegate void AisTransponderServiceConnectionHandler(object sender);
	public delegate void AisTransponderServiceDisConnectionHandler(object sender);

	public class AisTransponderServiceBinder : Binder
	{
		AisTransponderService service;
		public AisTransponderServiceBinder(AisTransponderService service)
		{
			this.service = service;
		}
		public AisTransponderService GetAisTransponderService()
		{
			return service;
		}
	}
	public class AisTransponderServiceConnection : Java.Lang.Object, IServiceConnection
	{
		Teldanor.MobileNav.MainActivity activity;
		public event AisTransponderServiceConnectionHandler ServiceConnection;
		public event AisTransponderServiceDisConnectionHandler ServiceDisConnection;
		public AisTransponderServiceConnection(Teldanor.MobileNav.MainActivity activity)
		{
			this.activity = activity;
		}

		public void OnServiceConnected(ComponentName name, IBinder service)
		{
			// Only a binder of this type is unwrapped; for any other binder the activity is not
			// told and ServiceConnection is not raised.
			if (service is AisTransponderServiceBinder)
			{
				activity.TransponderServiceConnected(((AisTransponderServiceBinder)service).GetAisTransponderService());
				if (ServiceConnection != null)
				{
					ServiceConnection(this);
				}
			}

		}

		public void OnServiceDisconnected(ComponentName name)
		{

		}

	}

	[Service]                 // Creates AndroidManifest.xml entry
	public class AisTransponderService : Android.App.Service
	{
		public delegate void AisTransponderEndServiceHandler(object sender);

		/// <summary>
		/// Created once in the constructor, so every bind receives the same binder and therefore
		/// this same service instance.
		/// </summary>
		public AisTransponderServiceBinder binder;
		bool jobStarted = false;
		Teldanor.MobileNav.AisTransponderComm aisTransponderComm;
		private Teldanor.MobileNav.AIS.AisVoyage aisVoyageData;
		private string host;
		private int port;
		private bool update;

		public event AisTransponderService.AisTransponderEndServiceHandler EndService;
		public event TCIPCommErrorHandler TCIPCommError;

		public Teldanor.MobileNav.AIS.AisVoyage AisVoyageData
		{
			get { return aisVoyageData; }
			set { aisVoyageData = value; }
		}
		public string Host
		{
			get { return host; }
			set { host = value; }
		}
		public int Port
		{
			get { return port; }
			set { port = value; }
		}

		public bool Update
		{
			get { return update; }
			set { update = value; }
		}

		public AisTransponderService()
		{
			binder = new AisTransponderServiceBinder(this);
		}
		public override void OnStart(Intent intent, int startId)
		{
			base.OnStart(intent, startId);
			Log.Debug("AisTransponderService", "AisTransponderService started");
		}

		/// <summary>
		/// Host, port and voyage data are captured when the comm object is built, so set them
		/// first; later changes do not reach a push already running. EndService is raised on the
		/// worker thread, so handlers that touch the UI must switch threads themselves.
		/// </summary>
		public void WriteToTransponder()
		{
			var comm = aisTransponderComm = new Teldanor.MobileNav.AisTransponderComm(aisVoyageData) { Host = host, Port = port };
			jobStarted = true;
			new System.Threading.Thread(new ThreadStart(delegate
			{
				comm.PushData();
				jobStarted = true;
				if (EndService != null)
				{
					EndService(this);
				}
			})).Start();

		}

		/// <summary>
		/// Polling runs on its own thread and, like a push, ends with EndService on that thread;
		/// each call builds a new comm object from the current voyage data.
		/// </summary>
		internal void ReadFromTransponder()
		{
			var comm = aisTransponderComm = new Teldanor.MobileNav.AisTransponderComm(aisVoyageData) { Host = host, Port = port };
			jobStarted = true;
			new System.Threading.Thread(new ThreadStart(delegate
			{
				comm.PollForData();
				if (EndService != null)
				{
					EndService(this);
				}
			})).Start();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			Log.Debug("AisTransponderService", "AisTransponderService stopped");

		}

		/// <summary>
		/// Returns true whatever the base call reports.
		/// </summary>
		public override Boolean StopService(Android.Content.Intent name)
		{
			base.StopService(name);
			return true;
		}

		//Override OnStartCommand if this service needs to be continually stopped and started
		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			Log.Debug("AisTransponderService", "AisTransponderService started");

			// A missing "port" extra gives 0 and a missing "host" gives null; these become the
			// values later reads and writes connect with.
			port = intent.GetIntExtra("port", 0);
			host = intent.GetStringExtra("host");
			update = intent.GetBooleanExtra("update", false);

			Notification notification = new Notification(Teldanor.MobileNav.Resource.Drawable.Icon, "AisTransponderService in foreground");
			var pendingIntent = PendingIntent.GetActivity(this, 0, new Intent(this, typeof(Teldanor.MobileNav.MainActivity)), 0);
			notification.SetLatestEventInfo(this, "AisTransponderService", "AisTransponderService is running in the foreground", pendingIntent);

			// Running in the foreground with this ongoing notification makes Android less likely
			// to kill the service; 64 is the notification id, and tapping the notification opens
			// MainActivity.
			StartForeground(64, notification);

			// RedeliverIntent asks Android to restart the service after it is killed, with the same
			// intent, so the settings are read again.
			return StartCommandResult.RedeliverIntent;
		}

		/// <summary>
		/// Returns the shared binder on every bind, whatever the intent.
		/// </summary>
		public override IBinder OnBind(Intent intent)
		{
			return binder;
		}
	}
}
