/*
 * Extends a location with speed, altitude and bearing. The bearing text comes from rounding
 * degrees to one of sixteen 22.5° compass points and naming that point. DistanceTo computes
 * great-circle distance with the haversine formula and scales the central angle by an Earth radius
 * in the chosen unit, feet by default.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using SolmeTor.Core.Enums;
using SolmeTor.Core;
using System.Runtime.CompilerServices;

namespace SolmeTor.Core.Models
{
	[DataContract]
	public class GeoVector : GeoLocation
	{
		[DataMember(Name = "Speed")]
		public Speed TravelSpeed { get; set; }
		[DataMember(Name = "Altitude")]
		public SolmeTor.Core.Models.Distance Altitude { get; set; }
		[DataMember(Name = "BearingDegrees")]
		public double BearingDegrees { get; set; }
		public string BearingDescription { get { return BearingDegreesToName(BearingDegrees); } }

		/// <summary>Get a description of the compass direction represented by bearing (in degrees).</summary>
		public string BearingDegreesToName(double bearing)
		{
			// Accepts 0 through 360 inclusive, so BearingDescription throws whenever
			// BearingDegrees is outside that range.
			if (bearing > 360 || bearing < 0)
				throw new ArgumentException("bearing must be between 0 and 360 degrees.", "bearing");

			var direction = this.BearingDegreesToDirection(bearing);
			switch (direction)
			{
				case CompassDirection.N:
					return "North";
				case CompassDirection.NNE:
					return "North-northeast";
				case CompassDirection.NE:
					return "Northeast";
				case CompassDirection.ENE:
					return "East-northeast";
				case CompassDirection.E:
					return "East";
				case CompassDirection.ESE:
					return "East-southeast";
				case CompassDirection.SE:
					return "Southeast";
				case CompassDirection.SSE:
					return "South-southeast";
				case CompassDirection.S:
					return "South";
				case CompassDirection.SSW:
					return "South-southwest";
				case CompassDirection.SW:
					return "Southwest";
				case CompassDirection.WSW:
					return "West-southwest";
				case CompassDirection.W:
					return "West";
				case CompassDirection.WNW:
					return "West-northwest";
				case CompassDirection.NW:
					return "Northwest";
				case CompassDirection.NNW:
					return "North-northwest";
				default:
					throw new Exception("Invalid Bearing");
			}
		}

		private enum CompassDirection
		{
			/// <summary>
			/// Order matters: each member's value is its segment index counted clockwise from
			/// north.
			/// </summary>
			N, NNE, NE, ENE, E, ESE, SE, SSE, S, SSW, SW, WSW, W, WNW, NW, NNW
		}

		private CompassDirection BearingDegreesToDirection(double bearing)
		{
			// Adding .5 rounds to the nearest point, and % 16 folds 360 back to N. Example:
			// 100/22.5 = 4.44, plus .5 gives 4.94, which truncates to 4, or E; 350/22.5 + .5 =
			// 16.06, which gives 16 % 16 = 0, or N.
			var segment = (int)((bearing / 22.5) + .5) % 16;
			return (CompassDirection)segment;
		}

		public double DistanceTo(GeoLocation location, DistanceType distanceType = DistanceType.Feet)
		{
			double dLat = ToRadian(location.Latitude - Latitude);
			double dLon = ToRadian(location.Longitude - Longitude);

			double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
			  Math.Cos(ToRadian(Latitude)) * Math.Cos(ToRadian(location.Latitude)) *
			  Math.Sin(dLon / 2) * Math.Sin(dLon / 2);

			// Min clamps rounding error so that a Sqrt(a) slightly above 1 cannot make Asin return
			// NaN for nearly antipodal points.
			double c = 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
			double d = c; // in radians
			// Arc length is angle times radius, so each case picks a radius in the requested unit.
			switch (distanceType)
			{
				case DistanceType.Miles: // mean radius = 3960mi
					d *= 3960; // miles
					break;
				case DistanceType.Kilometers: // mean radius = 6371km
					d *= 6371; // km
					break;
				case DistanceType.Feet: // 3960mi * 5280f/mi = 20,908,800 ft
					d *= 20908800; // feet
					break;
				case DistanceType.Meters: // 6371km * 1000m/km = 6371000 m
					d *= 6371000; // meters
					break;
			}
			return d;
		}

		private double ToRadian(double val)
		{
			return (Math.PI / 180) * val;
		}
	}
}
