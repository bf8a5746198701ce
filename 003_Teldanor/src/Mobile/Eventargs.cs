/*
 * Plain EventArgs subclasses that carry values with an event; each holds only settable properties
 * and has no logic.
 */
using System;
using Teldanor.MobileNav.AIS;
using Android.Locations;


namespace Teldanor.Mobile
{
	/// <summary>
	/// Used by both dialog fragments: the jump dialog fills Text, and the lat/lon dialog fills the
	/// other six properties.
	/// </summary>
	public class DialogEventArgs : EventArgs
	{
		public String Text { get; set; }
        public String Lat { get; set; }
        public String Lon { get; set; }
        public String LatDegrees { get; set; }
        public String LatMinutes { get; set; }
        public String LonDegrees { get; set; }
        public String LonMinutes { get; set; }
	}

    public class DialogAppSettingsArgs : EventArgs
    {
        public bool ShowBuoys { get; set; }
    }

    public class DialogPickChartArgs : EventArgs
    {
        public Position Position { get; set; }
    }

    public class DialogDateTimePickerArgs : EventArgs
    {
        public DateTime dateTime { get; set; }
    }

    public class DialogAisVoyageArgs : EventArgs
    {
        public AisVoyage aisVoyage { get; set; }
    }
}
