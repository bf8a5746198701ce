// Stand-in for Android.Locations (Mono.Android): the location manager hands the fixes that the
// host receives (the console's fix command) to the listeners that asked for them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using AndroidHost;

namespace Android.Locations
{
    public enum Accuracy
    {
        NoRequirement = 0,
        Fine = 1,
        Coarse = 2
    }

    public enum Power
    {
        NoRequirement = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }

    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2
    }

    public class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
        public Power PowerRequirement { get; set; }
    }

    public class Location : Java.Lang.Object
    {
        public Location(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        /// <summary>Metres a second.</summary>
        public float Speed { get; set; }
        public float Bearing { get; set; }
        public float Accuracy { get; set; }
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        readonly List<(string Provider, ILocationListener Listener)> listeners = new List<(string, ILocationListener)>();

        /// <summary>
        /// Always gps here, whatever the criteria; Android chooses by the criteria and can return
        /// null.
        /// </summary>
        public string GetBestProvider(Criteria criteria, bool enabledOnly) => GpsProvider;

        /// <summary>
        /// Both providers count as enabled at all times here, unlike Android, where the device
        /// settings decide.
        /// </summary>
        public bool IsProviderEnabled(string provider) => provider == GpsProvider || provider == NetworkProvider;

        /// <summary>
        /// minTime and minDistance are ignored here: every delivered fix reaches the listener,
        /// while Android throttles updates by them.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (listeners)
            {
                listeners.RemoveAll(l => l.Listener == listener);
                listeners.Add((provider, listener));
            }
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (listeners)
            {
                listeners.RemoveAll(l => l.Listener == listener);
            }
        }

        /// <summary>A fix from the device's receiver goes to every listener of its provider.</summary>
        internal void Deliver(Location location)
        {
            List<ILocationListener> targets;
            lock (listeners)
            {
                targets = listeners.Where(l => l.Provider == location.Provider).Select(l => l.Listener).ToList();
            }
            foreach (ILocationListener listener in targets)
            {
                listener.OnLocationChanged(location);
            }
        }
    }

    public class LocationChangedEventArgs : EventArgs
    {
        public LocationChangedEventArgs(Location location)
        {
            Location = location;
        }

        public Location Location { get; }
    }

    public class ProviderEnabledEventArgs : EventArgs
    {
        public ProviderEnabledEventArgs(string provider) { }
    }

    public class ProviderDisabledEventArgs : EventArgs
    {
        public ProviderDisabledEventArgs(string provider) { }
    }

    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(string provider, Availability status, Bundle extras) { }
    }
}
