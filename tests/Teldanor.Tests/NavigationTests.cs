/*
 * Checks PositionHandler's great-circle and rhumb-line distances and bearings on short legs,
 * including legs across the antimeridian and along a parallel, and checks how Converters format
 * latitude, longitude and rate of turn for display. Every expected value is a fixed number
 * compared to a set count of decimals.
 */
using ParseViewerData;
using Xunit;

namespace Teldanor.Tests
{
    public class NavigationTests
    {
        private readonly PositionHandler handler = new PositionHandler();

        [Fact]
        public void GreatCircleAndRhumbLineAgreeOnSimpleLegs()
        {
            var from = new Position(52, 4);
            var north = new Position(53, 4);
            // One degree of latitude is about 111.19 km, which is 69.09 statute miles (111.19 /
            // 1.609).
            Assert.Equal(111.19, handler.CalculateDistance(from, north, DistanceType.Kilometers), 2);
            Assert.Equal(69.09, handler.CalculateDistance(from, north, DistanceType.Miles), 2);
            Assert.Equal(0, handler.CalculateBearing(from, north), 6);
            Assert.Equal(180, handler.CalculateRhumbBearing(north, from), 6);
            Assert.Equal(111.19, handler.CalculateRhumbDistance(north, from, DistanceType.Kilometers), 2);
        }

        [Fact]
        public void LegsAcrossTheAntimeridianGoTheShortWay()
        {
            // From 179.5 E to 179.5 W is one degree of longitude across 180°. Both methods must
            // return about 111.19 km on a 90° course, not the long way round.
            var west = new Position(0, 179.5);
            var east = new Position(0, -179.5);
            Assert.Equal(111.19, handler.CalculateDistance(west, east, DistanceType.Kilometers), 2);
            Assert.Equal(90, handler.CalculateBearing(west, east), 6);
            Assert.Equal(270, handler.CalculateRhumbBearing(east, west), 6);
            Assert.Equal(111.19, handler.CalculateRhumbDistance(west, east, DistanceType.Kilometers), 2);
            // Along a parallel the rhumb line is longer than the great circle.
            var a = new Position(60, 0);
            var b = new Position(60, 10);
            // At 60° north a degree of longitude is half as long: 10 × 111.19 × cos 60° = 555.97
            // km.
            Assert.Equal(555.97, handler.CalculateRhumbDistance(a, b, DistanceType.Kilometers), 2);
            Assert.True(handler.CalculateDistance(a, b, DistanceType.Kilometers) < 555.97);
            // The great circle leaves at 85.67°, north of due east, because its path bows toward
            // the pole.
            Assert.Equal(85.67, handler.CalculateBearing(a, b), 2);
        }

        [Fact]
        public void ConvertersWriteHemispheresAndCarryRoundedMinutes()
        {
            // Minutes are written with three decimals and a hemisphere letter instead of a sign;
            // 0.4785 × 60 = 28.71.
            Assert.Equal("33° 15.000' S", Converters.ToLatitudeString(-33.25));
            Assert.Equal("070° 30.000' W", Converters.ToLongitudeString(-70.5));
            Assert.Equal("004° 28.710' E", Converters.ToLongitudeString(4.4785));
            // 51.999999 rounds to 60.000 minutes, which carries into the degrees and gives 52°
            // 00.000'.
            Assert.Equal("52° 00.000' N", Converters.ToLatitudeString(51.999999));
            Assert.Equal("-4.5°/min", Converters.ToRotString(-4.46));
        }
    }
}
