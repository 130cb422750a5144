/*
 * Checks GeoVector's sixteen-point compass names and its bearing range check, great-circle
 * distances in four units, and the rule for when a GeoLocation counts as valid.
 */
using System;
using SolmeTor.Core.Enums;
using SolmeTor.Core.Models;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class GeoTests
    {
        /// <summary>
        /// Each point covers 22.5°, so North runs up to 11.25°, which already reads
        /// North-northeast. 350° and 360° fall back into North, and 200° falls within
        /// 191.25°–213.75°, South-southwest.
        /// </summary>
        [Theory]
        [InlineData(0, "North")]
        [InlineData(11.2, "North")]
        [InlineData(11.25, "North-northeast")]
        [InlineData(90, "East")]
        [InlineData(200, "South-southwest")]
        [InlineData(315, "Northwest")]
        [InlineData(350, "North")]
        [InlineData(360, "North")]
        public void BearingNamesCoverSixteenPoints(double bearing, string name)
        {
            Assert.Equal(name, new GeoVector { BearingDegrees = bearing }.BearingDescription);
        }

        [Theory]
        [InlineData(-0.1)]
        [InlineData(360.1)]
        public void BearingsOutsideTheCircleAreRefused(double bearing)
        {
            // Bearings below 0 or above 360 throw an ArgumentException naming the "bearing"
            // parameter.
            Assert.Equal("bearing", Assert.Throws<ArgumentException>(() => new GeoVector().BearingDegreesToName(bearing)).ParamName);
        }

        [Theory]
        [InlineData(DistanceType.Feet, 20908800)]
        [InlineData(DistanceType.Meters, 6371000)]
        [InlineData(DistanceType.Miles, 3960)]
        [InlineData(DistanceType.Kilometers, 6371)]
        public void DistanceToIsTheGreatCircleInTheGivenUnit(DistanceType type, double radius)
        {
            var from = new GeoVector { Longitude = 10, Latitude = 0 };
            var oneDegree = Math.PI / 180;
            // GeoLocation takes longitude first, so (10, 1) is one degree north and (11, 0) is one
            // degree east along the equator. Both distances equal radius × π/180, for example 6371
            // × 0.0174533 ≈ 111.19 km, checked to six decimal places.
            Assert.Equal(radius * oneDegree, from.DistanceTo(new GeoLocation(10, 1), type), 6);
            Assert.Equal(radius * oneDegree, from.DistanceTo(new GeoLocation(11, 0), type), 6);
        }

        [Theory]
        [InlineData(10, 20, true)]
        [InlineData(-180, 90, true)]
        [InlineData(0, 0, false)]
        [InlineData(180.5, 0, false)]
        [InlineData(0, -90.5, false)]
        public void GeoLocationIsValidOnEarthAwayFromZeroZero(double longitude, double latitude, bool valid)
        {
            // Corner values such as (-180, 90) are valid. (0, 0) is treated as invalid, and
            // longitude 180.5 or latitude -90.5 are out of range.
            Assert.Equal(valid, new GeoLocation(longitude, latitude).IsValid);
        }
    }
}
