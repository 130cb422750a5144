using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using SolmeTor.Core.Enums;
using SolmeTor.Core.Systems.Addresses;




namespace SolmeTor.Core.Models
{
    /// <summary>
    /// Serializable data class that represents an Address.
    /// </summary>
    [DataContract]
    public class Address : Thing
    {
        #region Private Fields
        /// <summary>
        /// While these are null, StreetLineShort and StreetLine rebuild their value from the parts
        /// on every read without storing it.
        /// </summary>
        private String _StreetLineShort;
        private String _StreetLine;
        #endregion
        #region Public Properties (Structured Fields)
        /// <summary>
        /// Gets or sets the street number of the address.
        /// </summary>
        /// <value>
        /// The street number of the address.
        /// </value>
        [DataMember(Name = "StNo"), Display(Name = "Street Number")]
        public String StreetNumber { get; set; }
        /// <summary>
        /// Gets or sets the prefix directional component of the street.
        /// </summary>
        /// <value>
        /// The direction.
        /// </value>
        [DataMember(Name = "StDir"), Display(Name = "Street Direction")]
        public Direction StreetDirection { get; set; }
        /// <summary>
        /// Gets or sets the suffix directional component of the street.
        /// </summary>
        /// <value>
        /// The post-direction.
        /// </value>
        [DataMember(Name = "StPDir"), Display(Name = "Street Post-Direction")]
        public Direction StreetPostDirection { get; set; }
        /// <summary>
        /// Gets or sets the street.
        /// </summary>
        /// <value>
        /// The street.
        /// </value>
        [DataMember(Name = "St"), Display(Name = "Street")]
        public String Street { get; set; }
        /// <summary>
        /// Gets or sets the name of the street.
        /// </summary>
        /// <value>
        /// The name of the street.
        /// </value>
        [DataMember(Name = "StNm"), Display(Name = "StreetName")]
        public String StreetName { get; set; }
        /// <summary>
        /// Gets or sets the street suffix.
        /// </summary>
        /// <value>
        /// The street suffix.
        /// </value>
        [DataMember(Name = "StSx"), Display(Name = "Street Suffix")] 
        public String StreetSuffix { get; set; }
        /// <summary>
        /// Gets or sets the apartment lot number (or suite etc).
        /// </summary>
        /// <value>
        /// The apartment lot number (or suite etc).
        /// </value>
        [DataMember(Name = "AptLot"), Display(Name = "Apartment/Lot Number")]
        public String ApartmentLotNo { get; set; }
        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>
        /// The city.
        /// </value>
        [DataMember(Name = "City"), Display(Name = "City")]
        public string City { get; set; }
        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        [DataMember(Name = "State"), Display(Name = "State")]
        public string State { get; set; }
        /// <summary>
        /// Gets or sets the zip code.
        /// </summary>
        /// <value>
        /// The zip code.
        /// </value>
        [DataMember(Name = "Zip"), Display(Name = "Zip")]
        public string ZipCode { get; set; }
        /// <summary>
        /// Gets or sets the county.
        /// </summary>
        /// <value>
        /// The county.
        /// </value>
        [DataMember(Name = "County"), Display(Name = "County")]
        public String County { get; set; }
        /// <summary>
        /// Gets or sets the name of the place.
        /// </summary>
        /// <value>
        /// The name of the place.
        /// </value>
        [DataMember(Name = "Name"), Display(Name = "Name")]
        public String PlaceName { get; set; }
        /// <summary>
        /// Gets or sets the address line1.
        /// </summary>
        /// <value>
        /// The address line1.
        /// </value>
        [DataMember(Name = "Addr1"), Display(Name = "Address Line 1")]
        public String AddressLine1 { get; set; }
        /// <summary>
        /// Gets or sets the address line2.
        /// </summary>
        /// <value>
        /// The address line2.
        /// </value>
        [DataMember(Name = "Addr2"), Display(Name = "Address Line 2")]
        public String AddressLine2 { get; set; }
        /// <summary>
        /// Gets or sets the cross street1 direction.
        /// </summary>
        /// <value>
        /// The cross street1 direction.
        /// </value>
        public Direction CrossStreet1Direction { get; set; }
        /// <summary>
        /// Gets or sets the cross street1 direction code.
        /// </summary>
        /// <value>
        /// The cross street1 direction code.
        /// </value>
        [DataMember(Name = "XSt1Dir")]
        public String CrossStreet1DirectionCode
        {
            get
            {
                return CrossStreet1Direction.ToCode();
            }
            set
            {
                // Null maps to Direction.Unknown, whereas FillFromParse maps blank directionals to
                // Direction.None.
                if (value != null)
                {
                    CrossStreet1Direction = value.FromCode();
                }
                else
                {
                    CrossStreet1Direction = Direction.Unknown;
                }
            }
        }
        /// <summary>
        /// Gets or sets the cross street2 direction.
        /// </summary>
        /// <value>
        /// The cross street2 direction.
        /// </value>
        public Direction CrossStreet2Direction { get; set; }
        /// <summary>
        /// Gets or sets the first cross street name.
        /// </summary>
        /// <value>
        /// The first cross street name.
        /// </value>
        [DataMember(Name = "XSt1")]
        public String CrossStreet1 { get; set; }
        /// <summary>
        /// Gets or sets the cross street2 direction code.
        /// </summary>
        /// <value>
        /// The cross street2 direction code.
        /// </value>
        [DataMember(Name = "XSt2Dir")]
        public String CrossStreet2DirectionCode
        {
            get
            {
                return CrossStreet2Direction.ToCode();
            }
            set
            {
                if (value != null)
                {
                    CrossStreet2Direction = value.FromCode();
                }
                else
                {
                    CrossStreet2Direction = Direction.Unknown;
                }
            }
        }
        /// <summary>
        /// Gets or sets the second cross street name.
        /// </summary>
        /// <value>
        /// The second cross street name.
        /// </value>
        [DataMember(Name = "XSt2")]
        public String CrossStreet2 { get; set; }
        /// <summary>
        /// A concatenation of vital address information, such as place name,
        /// street number, street direction, street name, street suffix,
        /// street post-direction, apartment type, and apartment lot number.
        /// </summary>
        /// <value>
        /// A concatenation of vital address information, such as place name,
        /// street number, street direction, street name, street suffix,
        /// street post-direction, apartment type, and apartment lot number.
        /// </value>
        [DataMember(Name = "GeoKey")]
        public String GeoKey { get; set; }
        /// <summary>
        /// Gets or sets the address type.
        /// </summary>
        /// <value>
        /// The address type.
        /// </value>
        [DataMember(Name = "Type")]
        public String Type { get; set; }
        /// <summary>
        /// Gets the street line (short).
        /// </summary>
        /// <value>
        /// The street line (short).
        /// </value>
        public String StreetLineShort
        {
            get
            {
                if (_StreetLineShort == null)
                {
                    // String.Join treats null parts as empty and leaves extra spaces. For example,
                    // "12", "", "Main", "St", "" joins to "12  Main St ", which the next line
                    // turns into "12 Main St".
                    String result = String.Join(
                        " ",
                        StreetNumber,
                        StreetDirection.ToCode(),
                        StreetName,
                        StreetSuffix,
                        StreetPostDirection.ToCode());
                    result = Regex.Replace(result, @"\ +", " ").Trim(); // Converts "  " character string to " " and removes unnecessary spaces.
                    return result;
                }
                else return _StreetLineShort;
            }
            private set { _StreetLineShort = value; }
        }
        /// <summary>
        /// Gets the street line.
        /// </summary>
        /// <value>
        /// The street line.
        /// </value>
        public String StreetLine
        {
            get
            {
                if (_StreetLine == null)
                {
                    // Street takes precedence over StreetName and StreetSuffix. With both null,
                    // the fallback is " ", which trimming removes. Unlike StreetLineShort, this
                    // line adds Type and ApartmentLotNo.
                    String result = String.Join(
                        " ",
                        StreetNumber,
                        StreetDirection.ToCode(),
                        Street ?? String.Format("{0} {1}", StreetName, StreetSuffix),
                        StreetPostDirection.ToCode(),
                        Type,
                        ApartmentLotNo);
                    result = Regex.Replace(result, @"\ +", " ").Trim(); // Converts "  " character string to " " and removes unnecessary spaces.
                    return result;
                }
                else return _StreetLine;
            }
            private set { _StreetLine = value; }
        }
        /// <summary>
        /// Gets the calculated address line1.
        /// </summary>
        /// <value>
        /// The calculated address line1.
        /// </value>
        public String CalculatedAddressLine1
        {
            get
            {
                // A blank structured line means the free-text AddressLine1 is used instead.
                if (String.IsNullOrWhiteSpace(StreetLineShort))
                {
                    //  since this isn't a structured address, just return the line...
                    if (String.IsNullOrWhiteSpace(AddressLine1)) return "";
                    else return AddressLine1.Trim();
                }
                else
                {
                    // Without Street, the short line built from the parts is returned as is.
                    if (String.IsNullOrWhiteSpace(Street))
                    {
                        return StreetLineShort;
                    }

                    var address = new StringBuilder();

                    if (!string.IsNullOrWhiteSpace(StreetNumber))
                    {
                        address.Append(StreetNumber).Append(' ');
                    }

                    // Only Direction.None is skipped. Any other value, Unknown included, is
                    // written through ToCode.
                    if (StreetDirection != Direction.None)
                    {
                        address.Append(StreetDirection.ToCode()).Append(' ');
                    }
                    
                    // Street already includes the suffix. The apartment is left to
                    // CalculatedAddressLine2.
                    address.Append(Street);

                    if (StreetPostDirection != Direction.None)
                    {
                        address.Append(' ').Append(StreetPostDirection.ToCode());
                    }

                    return address.ToString();
                }
            }
        }
        /// <summary>
        /// Gets the calculated address line2.
        /// </summary>
        /// <value>
        /// The calculated address line2.
        /// </value>
        public String CalculatedAddressLine2
        {
            get
            {
                // The apartment number wins over AddressLine2, and Type is prefixed only when it
                // is present. For example, Type "Apt" with ApartmentLotNo " 4B " gives "Apt 4B".
                var result = ApartmentLotNo;
                if (!String.IsNullOrWhiteSpace(result))
                {
                    result = result.Trim();
                    if(!String.IsNullOrWhiteSpace(Type))
                    {
                        result = String.Format("{0} {1}", Type.Trim(), result);
                    }

                    if (!String.IsNullOrWhiteSpace(result)) return result;
                }
                result = AddressLine2;
                if (!String.IsNullOrWhiteSpace(result))
                {
                    result = result.Trim();
                    if (!String.IsNullOrWhiteSpace(result)) return result;
                }

                return null;
            }
        }
        /// <summary>
        /// Gets the calculated address line3.
        /// </summary>
        /// <value>
        /// The calculated address line3.
        /// </value>
        public String CalculatedAddressLine3
        {
            get
            {
                var address = new StringBuilder();
                if (!String.IsNullOrWhiteSpace(City)) address.Append(City);
                // Separators go only between parts that are present. City "Town" with ZipCode
                // "12345" and no State gives "Town 12345".
                if (address.Length > 0 && !String.IsNullOrWhiteSpace(State)) address.Append(", ");
                if (!String.IsNullOrWhiteSpace(State)) address.Append(State);
                if (address.Length > 0 && !String.IsNullOrWhiteSpace(ZipCode)) address.Append(" ");
                if (!String.IsNullOrWhiteSpace(ZipCode)) address.Append(ZipCode);
                return address.ToString();
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Fills the structured address properties from the result of a StreetEasy service address parse.
        /// </summary>
        /// <param name="result">The address parse result.</param>
        /// <param name="useCityStateZip">if set to <c>true</c>, city state and zip are filled as well.</param>
        public void FillFromParse(AddressParseResult result, Boolean useCityStateZip = false)
        {
            // This breaks down the result from ParseAddress and assigns the structured field values, so you
            // are left with an address that has been structurally split out.
            StreetNumber = result.Number;
            // result must not be null, because its members are read directly.
            StreetName = result.Street;
            StreetSuffix = result.Suffix;
            // Blank directionals become Direction.None.
            StreetDirection = String.IsNullOrWhiteSpace(result.Predirectional) ? Direction.None : result.Predirectional.FromCode();
            StreetPostDirection = String.IsNullOrWhiteSpace(result.Postdirectional) ? Direction.None : result.Postdirectional.FromCode();
            // Street combines street and suffix, for example "Main" and "St" give "Main St".
            Street = String.IsNullOrWhiteSpace(result.Suffix) ? result.Street : String.Format("{0} {1}", result.Street, result.Suffix);
            ApartmentLotNo = result.SecondaryNumber;
            // A "#" unit is dropped so CalculatedAddressLine2 shows only the number.
            Type = String.Equals("#", result.SecondaryUnit) ? null : result.SecondaryUnit;

            // Existing City, State and ZipCode are kept unless the caller asks for the parsed
            // ones.
            if (!useCityStateZip) return;
            // Optionally fill the City, State, and ZipCode fields from the parsed result.
            City = result.City;
            State = result.State;
            ZipCode = result.Zip;
        }
        /// <summary>
        /// Parses existing Address to refine the address stream.
        /// </summary>
        /// <returns></returns>
        public Boolean ParseAddressLine1()
        {
            // Bail if there isn't a value in AddressLine1 to parse, since this method requires it.
            if (String.IsNullOrWhiteSpace(AddressLine1)) return false;

            var parser = new AddressParser();

            // What this does: Since certain addresses types don't go through the parser cleanly, this at least
            // bypasses the ParseAddress and uses the existing address from the Address Line 1 so we can at least return
            // a true for whether this address can verified to a sufficient level.
            if (parser.IsRuralRoute(AddressLine1) || parser.IsPOBox(AddressLine1) || parser.IsHighwayContract(AddressLine1))
            {
                // Returns true without filling any structured fields. StreetLineShort may then
                // stay blank, so CalculatedAddressLine1 falls back to AddressLine1.
                return true;
            }
            
            // Check to see if we have City State and Zip info. We want to try to verify AddressLine1
            // is valid by itself, otherwise attempt to verify it against the City, State, and Zip.
            var hasCityStateZip = !String.IsNullOrWhiteSpace(City) && !String.IsNullOrWhiteSpace(State) && !String.IsNullOrWhiteSpace(ZipCode);
            
            // First, attempt to parse existing Address Line 1 (AddressLine1) 
            // verify it in its own right (without CSZ), and cache the result if it's valid.
            var result = parser.ParseAddress(AddressLine1);
            // All three of City, State and ZipCode must match, compared case-insensitively under
            // the current culture.
            if (result != null)
            {
                // If we don't have City, State, Zip info then take this result by default.
                // If we do, then we need to make sure the results have the same City, State, Zip.

                // Otherwise, we assume the City, State, Zip info was correctly formed and use it.
                if (!hasCityStateZip 
                    || (String.Equals(City, result.City, StringComparison.CurrentCultureIgnoreCase)
                    && String.Equals(State, result.State, StringComparison.CurrentCultureIgnoreCase)
                    && String.Equals(ZipCode, result.Zip, StringComparison.CurrentCultureIgnoreCase)))
                {
                    // City, State and ZipCode are overwritten only when at least one of them was
                    // blank.
                    FillFromParse(result, !hasCityStateZip); //  If CSZ wasn't provided to begin with, use what we got from parse.
                    return true;
                }
            }

            // Second, attempt to parse existing Address Line 1 (AddressLine1)
            // but this time use the City, State Zip.
            result = parser.ParseAddress(String.Format("{0}, {1}, {2} {3}", AddressLine1, City, State, ZipCode));
            // The blank city, state or zip parts still go into the query, leaving empty segments
            // such as ", , ".
            if (result != null)
            {
                // If we don't have City, State, Zip info then take this result by default.
                // If we do, then we need to make sure the results have the same City, State, Zip.

                // Otherwise, we already know our City, State, and Zip must be valid since the attempt succeeded. Treat them as valid.
                if (!hasCityStateZip
                    || (String.Equals(City, result.City, StringComparison.CurrentCultureIgnoreCase)
                    && String.Equals(State, result.State, StringComparison.CurrentCultureIgnoreCase)
                    && String.Equals(ZipCode, result.Zip, StringComparison.CurrentCultureIgnoreCase)))
                {
                    FillFromParse(result, !hasCityStateZip); //  If CSZ wasn't provided to begin with, use what we got from parse.
                    return true;
                }
            }

            // No fields are changed on this path, so a false return leaves the address as it was.
            return false;
        }
        /// <summary>
        /// Inflates the street data.
        /// </summary>
        public void InflateStreetData()
        {
            // These flags stay accurate after the parse below, because ParseAddressLine1 changes
            // fields only when it returns true, and true returns at once.
            var streetExists = !String.IsNullOrWhiteSpace(Street);
            var nameExists = !String.IsNullOrWhiteSpace(StreetName);
            var suffixExists = !String.IsNullOrWhiteSpace(StreetSuffix);

            //  Try to clean up all data by parsing this...
            if (!String.IsNullOrWhiteSpace(AddressLine1) && ParseAddressLine1()) return;


            // When Street is blank but StreetName is set, Street is rebuilt from name and suffix.
            // A null suffix leaves a trailing space, as in "Main ".
            if (streetExists)
            {
                if (!nameExists || !suffixExists)
                {
                    //  Try to break down the street into pieces and assume them.
                    // Get the last word in the street.
                    var streetArray = Street.Split(' ');
                    String streetName = null, suffix = null;
                    // The last word is taken as the suffix: "Oak Hill Rd" gives name "Oak Hill"
                    // and suffix "Rd". A single word becomes the name only. For "Main " the suffix
                    // is empty and is not assigned.
                    if (streetArray.Length == 1)
                    {
                        streetName = streetArray[0];
                    }
                    else if (streetArray.Length > 1)
                    {
                        suffix = streetArray[streetArray.Length - 1];
                        streetName = Street.Substring(0, Street.Length - (suffix.Length + 1));
                    }
                    // Only missing parts are filled. Existing StreetName and StreetSuffix are
                    // never overwritten.
                    if (!nameExists && !String.IsNullOrWhiteSpace(streetName))
                    {
                        StreetName = streetName;
                        nameExists = true;
                    }
                    if (!suffixExists && !String.IsNullOrWhiteSpace(suffix))
                    {
                        StreetSuffix = suffix;
                        suffixExists = true;
                    }
                }
            }
            else if (nameExists)
            {
                // Assume no suffix.
                Street = String.Join(" ", StreetName, StreetSuffix);
                streetExists = true;
            }
        }
        /// <summary>
        /// Returns a <see cref="System.String" /> that represents the Address.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override String ToString()
        {
            // Lines are joined with '\n' rather than Environment.NewLine, and blank lines are
            // skipped.
            var result = new StringBuilder();
            if (!String.IsNullOrWhiteSpace(CalculatedAddressLine1)) result.Append(CalculatedAddressLine1);
            if (!String.IsNullOrWhiteSpace(CalculatedAddressLine2))
            {
                result.Append('\n');
                result.Append(CalculatedAddressLine2);
            }
            if (!String.IsNullOrWhiteSpace(CalculatedAddressLine3))
            {
                result.Append('\n');
                result.Append(CalculatedAddressLine3);
            }
            return result.ToString();
        }
        /// <summary>
        /// Returns a <see cref="System.String" /> that represents the Address, as a single line string.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents the Address, as a single line string.
        /// </returns>
        public String ToStringSingleLine()
        {
            // Blank parts still leave their separators. A full address reads "12 Main St; Town, ST
            // 12345", with two spaces before the zip.
            return String.Format(CultureInfo.InvariantCulture, "{0}; {1}, {2}  {3}", StreetLine, City, State, ZipCode);
        }
        #endregion
    }
}
