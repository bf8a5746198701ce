using System;
using System.Globalization;

namespace ParseViewerData
{
	/// <summary>
	/// Texts of navigation values for the screen: positions in degrees and decimal minutes with the
	/// hemisphere letter, course and rate of turn in degrees, speed in km/h.
	/// </summary>
	public static class Converters
	{
		private static string ToDegreesMinutes(double value, string degreeFormat, char positive, char negative)
		{
			// Rounded in thousandths of a minute first, so 59.9996' carries into the next degree.
			long thousandths = (long)Math.Round(Math.Abs(value) * 60000);
			return String.Format(CultureInfo.InvariantCulture, "{0}° {1:00.000}' {2}",
				(thousandths / 60000).ToString(degreeFormat, CultureInfo.InvariantCulture), thousandths % 60000 / 1000.0, value < 0 ? negative : positive);
		}

		public static string ToLatitudeString(double latitude)
		{
			return ToDegreesMinutes(latitude, "00", 'N', 'S');
		}

		public static string ToLongitudeString(double longitude)
		{
			return ToDegreesMinutes(longitude, "000", 'E', 'W');
		}

		public static string ToCogString(double cog)
		{
			return String.Format(CultureInfo.InvariantCulture, "{0:0.0}°", cog);
		}

		public static string ToSogString(double sog)
		{
			return String.Format(CultureInfo.InvariantCulture, "{0:0.0} km/h", sog);
		}

		public static string ToRotString(double rot)
		{
			return String.Format(CultureInfo.InvariantCulture, "{0:0.0}°/min", rot);
		}
	}
}
