/*
 * Runs as an Android service that reads AIS data from a host and port through NMEAReceiver, can
 * store records in AisDB, and serves them to bound clients through AisServiceBinder.
 * OnStartCommand reads its settings from the intent, puts the service in the foreground, prepares
 * the database when storage is on, and calls StartReceiving. StartReceiving starts a background
 * thread that connects, reads until the session ends, disconnects and repeats while the receiving
 * flag is set. OnDestroy, StopService and StopAis clear that shared flag and close the receiver.
 * Receiver events are passed on through this class's events, and a status report of no connection
 * stops the service.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Java.Lang;
using System.Threading;
using System.Diagnostics;
using Teldanor.MobileNav;
using Teldanor.MobileNav.Service;

namespace Teldanor.Mobile.AIS
{
    [global::Android.App.Service]
    public class AisService : Service
    {

        /// <summary>
        /// These settings come from the start intent in OnStartCommand and are read by the reader
        /// thread at each connection attempt.
        /// </summary>
        string host;
        int port;
        int range;
        bool dropTable;
        string dbPath;
        bool storeInDb;

        /// <summary>
        /// Raised with only the sender each time the receiver reports a VDO message.
        /// </summary>
        public event VDOReceivedEventHandler VDOReceived;

        public event NmeaVDMReceivedHandler VDMReceived;

        /// <summary>
        /// Raised on the reader thread, not the UI thread, once for every failed connection
        /// attempt.
        /// </summary>
        public event TCIPCommErrorHandler TCIPCommError;

        PositionHandler posHandler = new PositionHandler();

        /// <summary>
        /// One receiver is reused for every session, so its event handlers are wired only once, in
        /// the constructor.
        /// </summary>
        NMEAReceiver receiver = new NMEAReceiver();

        public bool AllowVDO
        {
            get { return receiver.AllowVDO; }
            set { receiver.AllowVDO = value; }
        }

        public bool AllowVDM
        {
            get { return receiver.AllowVDM; }
            set { receiver.AllowVDM = value; }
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

        public int Range
        {
            get { return range; }
            set { range = value; }
        }

        public bool DropTable
        {
            get { return dropTable; }
            set { dropTable = value; }
        }

        public string DbPath
        {
            get { return dbPath; }
            set { dbPath = value; }
        }

        public bool StoreInDb
        {
            get { return storeInDb; }
            set { storeInDb = value; }
        }

        /// <summary>
        /// Updated from the receiver's status events.
        /// </summary>
        public TCIPCommStatus Status { get; set; }

        /// <summary>
        /// Its connection is opened only when storeInDb is true; otherwise the receiver gets an
        /// AisDB that was never opened.
        /// </summary>
        private AisDB DbAis = new AisDB();

        /// <summary>
        /// Guards against a second reader thread; clearing it lets the loop end after the current
        /// read session instead of reconnecting.
        /// </summary>
        bool receiving;

        public AisServiceBinder binder;


        public AisService()
            : base()
        {
            binder = new AisServiceBinder(this);
            receiver.NmeaVDMReceived += new NmeaVDMReceivedHandler(receiver_NmeaVDMReceived);
            receiver.NmeaVDOReceived += new NmeaVDOReceivedHandler(receiver_NmeaVDOReceived);
            receiver.NmeaReceivedStatus +=new NmeaReceivedStatusHandler(receiver_NmeaReceivedStatus);
            receiver.NmeaReceivedError += new NmeaReceivedErrorhandler(receiver_NmeaReceivedError);
        }

        #region override
        public override void OnStart(Intent intent, int startId)
        {
            base.OnStart(intent, startId);
            Log.Debug("AisService", "AisService started");
            StartReceiving();
        }


        public override void OnDestroy()
        {
            base.OnDestroy();
           // The flag is cleared before Quit so that when StartReading returns, the loop does not
           // connect again.
           receiving = false;
           
            receiver.Quit();
            receiver.Disconnect();
            Log.Debug("AisService", "AisService stopped");
        }

        public override bool StopService(Intent name)
        {
            base.StopService(name);
            receiving = false;
            receiver.Quit();
            receiver.Disconnect();
            return true;
        }

        /// <summary>
        /// Reads the connection settings from the intent extras; range defaults to 10 and port to
        /// 0. Returns RedeliverIntent so the system restarts the service with the same intent.
        /// </summary>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            Log.Debug("AisService", "AisService started");

            // A missing port gives 0, a missing host or dbpath gives null, and storage is off
            // unless requested.
            port = intent.GetIntExtra("port", 0);
            host = intent.GetStringExtra("host");
            range = intent.GetIntExtra("range", 10);
            // A drop value of 1 deletes the database file before it is reopened.
            int drop = intent.GetIntExtra("drop", 0);
            dbPath = intent.GetStringExtra("dbpath");
            storeInDb = intent.GetBooleanExtra("storeInDb", false);

            Notification notification = new Notification(Resource.Drawable.ic_popup_sync, "AisService in foreground");
            var pendingIntent = PendingIntent.GetActivity(this, 0, new Intent(this, typeof(MainActivity)), 0);
            notification.SetLatestEventInfo(this, "AisService", "AisService is running in the foreground", pendingIntent);
            // Runs as a foreground service with a notification that opens MainActivity when
            // tapped.
            this.StartForeground(0x40, notification);

            if (storeInDb)
            {
                DbAis.Folder = dbPath;
                // DropTable must run before OpenConnection because it deletes the very file the
                // connections would open.
                if (drop == 1)
                {
                    DbAis.DropTable();
                }
                DbAis.OpenConnection();
                DbAis.CreateTables();
            }
            StartReceiving();
            return StartCommandResult.RedeliverIntent;
        }


        #endregion

        /// <summary>
        /// The first call starts the reader thread; a later call while it runs only sets the range.
        /// The loop reconnects after each read session ends, and reports every failed connection
        /// at once, with no pause between attempts.
        /// </summary>
        public void StartReceiving()
        {
            // The range is passed on even when the thread already runs, so a repeated start still
            // updates it.
            receiver.Range = range;
            if (receiving)
            {
                return;
            }
            receiving = true;
            new System.Threading.Thread(new ThreadStart(() =>
            {
                while (receiving)
                {
                    if (receiver.Connect(host, port))
                    {
                        // The database and storage flag are handed over at every connection, so
                        // values set since the last session apply to the next one.
                        receiver.Db = DbAis;
                        receiver.StoreInDB = storeInDb;
                        receiver.StartReading();
                        // StartReading returns when the read session ends; the receiver is then
                        // disconnected before the loop tries again.
                        receiver.Disconnect();
                    }
                    else
                    {
                        if (TCIPCommError != null)
                        {
                            TCIPCommError(this, new TCIPCommErrorEventArgs() { Message = "No Connection with AIS Host!!!" });
                        }
                    }
                }
            })).Start();
        }

      

        void receiver_NmeaReceivedError(object sender, NmeaReceivedErrorEventArgs args)
        {
            
        }

        void receiver_NmeaReceivedStatus(object sender, NmeaReceivedStatusEventArgs args)
        {
            // A report of no connection stops the whole service rather than letting the reader
            // loop retry.
            Status = args.Status;
            if(receiver.TCIPConnection.Status==TCIPCommStatus.cmNoConnection)
            {
                StopAis();
            }
        }

        void receiver_NmeaVDMReceived(object sender, NmeaMessIdReceivedEventArgs args)
        {
            
        }

        void receiver_NmeaVDOReceived(object sender, NmeaMessIdReceivedEventArgs args)
        {
            if (VDOReceived != null)
            {
                VDOReceived(this);
            }
        }

        public override IBinder OnBind(Intent intent)
        {
            return binder;
        }

        public List<AIS_NMEA> AisDataItems()
        {
            return receiver.AisDataItems;
        }
     
        /// <summary>
        /// Returns true when the item lies within Range kilometres of the own vessel's position
        /// from receiver.Vdo; with Range 10, a target 12.3 km away gives false.
        /// </summary>
        private bool CheckRange(AIS_NMEA item)
        {
            bool retval = true;
            Position pos = new Position(item.Latitude, item.Longitude);
            Position pos2 = new Position(receiver.Vdo.Latitude, receiver.Vdo.Longitude);
            if (posHandler.CalculateDistance(pos, pos2, DistanceType.Kilometers) > Range)
            {
                retval = false;
            }
            pos = null;
            pos2 = null;
            return retval;
        }

        public AIS_NMEA AisVDOData()
        {
            return receiver.Vdo;
        }

        /// <summary>
        /// Stops the service first, then ends the reader loop and closes the receiver, as OnDestroy
        /// does.
        /// </summary>
        public void StopAis()
        {
            StopSelf();
            receiving = false;
            receiver.Quit();
            receiver.Disconnect();
        }
    }

  

}
