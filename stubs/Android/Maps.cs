// Stand-in for Google Play services maps (Android.Gms.*): the map holds its camera, map type, UI
// settings and markers, and raises CameraChange after each camera move. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using AndroidHost;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    public static class GooglePlayServicesUtil
    {
        /// <summary>
        /// Always Success here, and no error is recoverable, whereas the real calls check the
        /// device's Play services.
        /// </summary>
        public static int IsGooglePlayServicesAvailable(Content.Context context) => ConnectionResult.Success;

        public static bool IsUserRecoverableError(int errorCode) => false;
    }
}

namespace Android.Gms.Maps
{
    public class CameraUpdate : Java.Lang.Object
    {
        internal Func<CameraPosition, CameraPosition> Apply;
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition) => new CameraUpdate { Apply = _ => cameraPosition };

        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) =>
            new CameraUpdate { Apply = c => new CameraPosition(latLng, zoom, c.Tilt, c.Bearing) };
    }

    public class UiSettings : Java.Lang.Object
    {
        public bool ZoomControlsEnabled { get; set; } = true;
        public bool CompassEnabled { get; set; } = true;
        public bool RotateGesturesEnabled { get; set; } = true;
        public bool ScrollGesturesEnabled { get; set; } = true;
    }

    public class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNormal = 1;
        public const int MapTypeSatellite = 2;
        const float MinZoom = 2, MaxZoom = 21;

        public interface IOnMarkerClickListener
        {
            bool OnMarkerClick(Marker marker);
        }

        public class CameraChangeEventArgs : EventArgs
        {
            public CameraChangeEventArgs(CameraPosition p0)
            {
                P0 = p0;
            }

            public CameraPosition P0 { get; }
        }

        IOnMarkerClickListener markerClickListener;
        internal readonly List<Marker> Markers = new List<Marker>();

        public int MapType { get; set; } = MapTypeNormal;
        public UiSettings UiSettings { get; } = new UiSettings();
        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), MinZoom, 0, 0);

        public event EventHandler<CameraChangeEventArgs> CameraChange;

        /// <summary>The camera keeps the zoom in the map's range and the bearing in 0 to 360.</summary>
        public void MoveCamera(CameraUpdate update)
        {
            CameraPosition c = update.Apply(CameraPosition);
            // Tilt is passed through unchecked here, while Google Maps limits it to at most 90
            // degrees.
            CameraPosition = new CameraPosition(c.Target, Math.Max(MinZoom, Math.Min(MaxZoom, c.Zoom)), c.Tilt, ((c.Bearing % 360) + 360) % 360);
            CameraPosition moved = CameraPosition;
            Device.Post(() => CameraChange?.Invoke(this, new CameraChangeEventArgs(moved)));
        }

        /// <summary>
        /// Jumps at once with no animation here, unlike Google Maps.
        /// </summary>
        public void AnimateCamera(CameraUpdate update) => MoveCamera(update);

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(this, options);
            Markers.Add(marker);
            return marker;
        }

        public void SetOnMarkerClickListener(IOnMarkerClickListener listener) => markerClickListener = listener;

        /// <summary>A tap on the marker with this title, as the console's marker command gives it.</summary>
        internal void TapMarker(string title)
        {
            Marker marker = Markers.FirstOrDefault(m => m.Title == title && m.Visible) ?? throw new ArgumentException("no visible marker " + title);
            markerClickListener?.OnMarkerClick(marker);
        }

        internal void Describe(StringBuilder text)
        {
            CameraPosition c = CameraPosition;
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  map type {0} camera {1:F5} {2:F5} zoom {3} bearing {4} tilt {5}", MapType == MapTypeNormal ? "normal" : "satellite", c.Target.Latitude, c.Target.Longitude, c.Zoom, c.Bearing, c.Tilt));
            foreach (Marker m in Markers.Where(m => m.Visible))
            {
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  marker \"{0}\" {1:F5} {2:F5} rotation {3}", m.Title, m.Position.Latitude, m.Position.Longitude, m.Rotation));
            }
        }
    }

    /// <summary>The view that carries the map in the activity's layout.</summary>
    public class MapView : View
    {
        internal GoogleMap Map = new GoogleMap();
    }

    public class SupportMapFragment : Android.Support.V4.App.Fragment
    {
        readonly MapView view = new MapView();

        public GoogleMap Map => view.Map;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => view;
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom, float tilt, float bearing)
        {
            Target = target;
            Zoom = zoom;
            Tilt = tilt;
            Bearing = bearing;
        }

        public LatLng Target { get; }
        public float Zoom { get; }
        public float Tilt { get; }
        public float Bearing { get; }

        public class Builder : Java.Lang.Object
        {
            LatLng target = new LatLng(0, 0);
            float zoom, tilt, bearing;

            public Builder Target(LatLng location)
            {
                target = location;
                return this;
            }

            public Builder Zoom(float value)
            {
                zoom = value;
                return this;
            }

            public Builder Tilt(float value)
            {
                tilt = value;
                return this;
            }

            public Builder Bearing(float value)
            {
                bearing = value;
                return this;
            }

            public CameraPosition Build() => new CameraPosition(target, zoom, tilt, bearing);
        }
    }

    public class BitmapDescriptor : Java.Lang.Object { }

    public static class BitmapDescriptorFactory
    {
        /// <summary>
        /// The resource id is ignored and the descriptor carries no image here.
        /// </summary>
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor();
    }

    public class MarkerOptions : Java.Lang.Object
    {
        internal LatLng Position = new LatLng(0, 0);
        internal string Title;
        internal float Rotation;
        internal bool IsVisible = true;

        public MarkerOptions SetPosition(LatLng latlng)
        {
            Position = latlng;
            return this;
        }

        public MarkerOptions SetTitle(string title)
        {
            Title = title;
            return this;
        }

        /// <summary>
        /// The icon and the anchor are ignored here, since nothing is drawn.
        /// </summary>
        public MarkerOptions InvokeIcon(BitmapDescriptor icon) => this;

        public MarkerOptions InvokeRotation(float rotation)
        {
            Rotation = rotation;
            return this;
        }

        public MarkerOptions Anchor(float u, float v) => this;

        public MarkerOptions Visible(bool visible)
        {
            IsVisible = visible;
            return this;
        }
    }

    public class Marker : Java.Lang.Object
    {
        readonly GoogleMap map;

        internal Marker(GoogleMap map, MarkerOptions options)
        {
            this.map = map;
            Title = options.Title;
            Position = options.Position;
            Rotation = options.Rotation;
            Visible = options.IsVisible;
        }

        public string Title { get; set; }
        public LatLng Position { get; set; }
        public float Rotation { get; set; }
        public bool Visible { get; set; }

        public void Remove() => map.Markers.Remove(this);
    }
}
