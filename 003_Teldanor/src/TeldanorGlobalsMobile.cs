/*
 * Defines the distance unit and single-method interfaces for plain and rhumb-line bearing and
 * distance between two Positions. NMEAReceiver's range check asks for kilometres.
 */
using Teldanor;

namespace Teldanor
{
	public enum DistanceType {
	    Miles,
	    Kilometers
	};

	public interface ICanCalculateBearing
	{
		double CalculateBearing(Position position1, Position position2);
	}

	public interface ICanCalculateDistance
	{
		double CalculateDistance(Position position1, Position position2, DistanceType distanceType);
	}

	public interface ICanCalculateRhumbBearing
	{
		double CalculateRhumbBearing(Position position1, Position position2);
	}

	public interface ICanCalculateRhumbDistance
	{
		double CalculateRhumbDistance(Position position1, Position position2, DistanceType distanceType);
	}

}
