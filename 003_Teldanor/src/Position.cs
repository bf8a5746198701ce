using System;

namespace Teldanor
{
	/// <summary>
	/// A point on the earth in decimal degrees, north and east positive.
	/// </summary>
	public class Position
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }

		public Position(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}
	}

	/// <summary>
	/// Distances and bearings on a sphere of the earth's mean radius: great circle and rhumb line.
	/// Bearings are in degrees from true north, 0 to 360; Miles are statute miles.
	/// </summary>
	public class PositionHandler : ICanCalculateBearing, ICanCalculateDistance, ICanCalculateRhumbBearing, ICanCalculateRhumbDistance
	{
		private const double EarthRadiusKilometers = 6371.0;
		private const double KilometersPerMile = 1.609344;

		private static double Radius(DistanceType distanceType)
		{
			return distanceType == DistanceType.Miles ? EarthRadiusKilometers / KilometersPerMile : EarthRadiusKilometers;
		}

		private static double ToRadians(double degrees)
		{
			return degrees * Math.PI / 180;
		}

		private static double ToBearing(double radians)
		{
			return (radians * 180 / Math.PI + 360) % 360;
		}

		public double CalculateDistance(Position position1, Position position2, DistanceType distanceType)
		{
			double lat1 = ToRadians(position1.Latitude);
			double lat2 = ToRadians(position2.Latitude);
			double dLat = lat2 - lat1;
			double dLon = ToRadians(position2.Longitude - position1.Longitude);
			double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
			return Radius(distanceType) * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
		}

		public double CalculateBearing(Position position1, Position position2)
		{
			double lat1 = ToRadians(position1.Latitude);
			double lat2 = ToRadians(position2.Latitude);
			double dLon = ToRadians(position2.Longitude - position1.Longitude);
			double y = Math.Sin(dLon) * Math.Cos(lat2);
			double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon);
			return ToBearing(Math.Atan2(y, x));
		}

		/// <summary>
		/// The difference in longitude the short way round, across the 180th meridian if that is
		/// shorter, and the difference in stretched (Mercator) latitude.
		/// </summary>
		private static void RhumbLeg(Position position1, Position position2, out double dLat, out double dPsi, out double dLon)
		{
			double lat1 = ToRadians(position1.Latitude);
			double lat2 = ToRadians(position2.Latitude);
			dLat = lat2 - lat1;
			dPsi = Math.Log(Math.Tan(Math.PI / 4 + lat2 / 2) / Math.Tan(Math.PI / 4 + lat1 / 2));
			dLon = ToRadians(position2.Longitude - position1.Longitude);
			if (Math.Abs(dLon) > Math.PI)
			{
				dLon = dLon > 0 ? dLon - 2 * Math.PI : dLon + 2 * Math.PI;
			}
		}

		public double CalculateRhumbBearing(Position position1, Position position2)
		{
			RhumbLeg(position1, position2, out double dLat, out double dPsi, out double dLon);
			return ToBearing(Math.Atan2(dLon, dPsi));
		}

		public double CalculateRhumbDistance(Position position1, Position position2, DistanceType distanceType)
		{
			RhumbLeg(position1, position2, out double dLat, out double dPsi, out double dLon);
			// On an east-west leg the stretched latitude does not change, so the cosine of the
			// latitude takes the place of the ratio.
			double q = Math.Abs(dPsi) > 1e-12 ? dLat / dPsi : Math.Cos(ToRadians(position1.Latitude));
			return Math.Sqrt(dLat * dLat + q * q * dLon * dLon) * Radius(distanceType);
		}
	}
}
