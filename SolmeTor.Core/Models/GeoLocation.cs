using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace SolmeTor.Core.Models
{
	[DataContract]
	public class GeoLocation
	{
		private double _Longitude;
		[DataMember(Name = "Long")]
		public double Longitude
		{
			get { return _Longitude; }
			// A stored Longitude is never -180. Passing -180 reads back as 180, so comparing
			// against -180 never matches.
			set { _Longitude = value == -180 ? 180.0 : value; } // compensate for minor offset in spherical geometry... 180 deg east == 180 deg west, both are a valid coordinate, geo.stackexchange.com/questions/1185/what-is-the-max-range-of-longitude-and-latitude
		}

		[DataMember(Name = "Lat")]
		public double Latitude { get; set; }

		/// <summary>
		/// The default (0, 0) is treated by IsValid as an unset location.
		/// </summary>
		public GeoLocation() : this(0, 0) { }
		public GeoLocation(double longitude, double latitude)
		{
			Longitude = longitude;
			Latitude = latitude;
		}

		/// <summary>
		/// Determines if the current object states a valid location on Earth; that is, 
		/// whether <see cref="Longitude"/> is a value between -180 and 180 and <see cref="Latitude"/> 
		/// is a value between -90 and 90, and the values are not both 0.0.
		/// </summary>
		public bool IsValid
		{
			get
			{
				// NaN fails every comparison, so a NaN coordinate is invalid too.
				return ((Longitude != 0 || Latitude != 0) &&
					Longitude >= -180.0 && Longitude <= 180.0 && Latitude >= -90.0 && Latitude <= 90.0);
			}
		}

		public override string ToString()
		{
			var str = new System.Text.StringBuilder();
			// Latitude comes first, the reverse of the constructor's argument order.
			str.Append(this.Latitude);
			str.Append(", ");
			str.Append(this.Longitude);

			return str.ToString();
		}
	}
}
