using System;
using System.Text.RegularExpressions;

namespace SolmeTor.Core.Systems.Addresses
{
    /// <summary>
    /// Reads US street addresses: "123 N Main St Apt 4B", optionally followed by ", City, ST 12345".
    /// </summary>
    public class AddressParser
    {
        /// <summary>
        /// Full words come before their abbreviations, so NORTHEAST is tried before NE and N.
        /// </summary>
        private const String DIRECTIONS = @"NORTHEAST|NORTHWEST|SOUTHEAST|SOUTHWEST|NORTH|SOUTH|EAST|WEST|NE|NW|SE|SW|N|S|E|W";

        private const String SUFFIXES =
            @"ALLEY|ALY|AVENUE|AVE|AV|BOULEVARD|BLVD|CIRCLE|CIR|COURT|CT|COVE|CV|DRIVE|DR|EXPRESSWAY|EXPY|FREEWAY|FWY|" +
            @"HIGHWAY|HWY|LANE|LN|LOOP|PARKWAY|PKWY|PIKE|PLACE|PL|PLAZA|PLZ|POINT|PT|ROAD|RD|ROUTE|RTE|ROW|RUN|" +
            @"SQUARE|SQ|STREET|ST|TERRACE|TER|TRAIL|TRL|TURNPIKE|TPKE|WAY";

        private const String SECONDARY_UNITS =
            @"APARTMENT|APT|SUITE|STE|UNIT|BUILDING|BLDG|FLOOR|FL|ROOM|RM|LOT|TRAILER|TRLR|SPACE|SPC|DEPT";

        /// <summary>
        /// The street text is lazy, so it ends at the first listed suffix that still lets the rest
        /// match. "12 Court St" gives Street "Court" and Suffix "St". A street with no listed
        /// suffix, e.g. "100 Broadway", does not match.
        /// </summary>
        private static readonly Regex _AddressRegex = new Regex(
            @"^\s*(?<number>\d+[A-Z]?(?:-\d+)?)\s+" +
            @"(?:(?<predirectional>" + DIRECTIONS + @")\.?\s+)?" +
            @"(?<street>.+?)\s+" +
            @"(?<suffix>" + SUFFIXES + @")\b\.?" +
            @"(?:\s+(?<postdirectional>" + DIRECTIONS + @")\b\.?)?" +
            @"(?:\s*,?\s*(?:(?<secondaryunit>" + SECONDARY_UNITS + @")\b\.?\s*|(?<secondaryunit>\#)\s*)(?<secondarynumber>[A-Z0-9-]+))?" +
            @"(?:\s*,\s*(?<city>[^,]+?)(?:\s*,\s*|\s+)(?<state>[A-Z]{2})\s+(?<zip>\d{5}(?:-\d{4})?))?\s*$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// These three check only the start of the text, so anything after the box or route number
        /// is accepted.
        /// </summary>
        private static readonly Regex _POBoxRegex = new Regex(@"^\s*(?:P\.?\s*O\.?|POST\s+OFFICE)\s*BOX\s+\w+", RegexOptions.IgnoreCase);
        private static readonly Regex _RuralRouteRegex = new Regex(@"^\s*(?:R\.?\s*R\.?|RURAL\s+ROUTE)\s*\d+", RegexOptions.IgnoreCase);
        private static readonly Regex _HighwayContractRegex = new Regex(@"^\s*(?:H\.?\s*C\.?|HIGHWAY\s+CONTRACT)\s*\d+", RegexOptions.IgnoreCase);

        /// <summary>
        /// Parses a street address, alone or followed by its city, state and zip code.
        /// </summary>
        /// <param name="input">The address text.</param>
        /// <returns>The parts of the address, or null when the text is not a US street address.</returns>
        public AddressParseResult ParseAddress(String input)
        {
            // Regex.Match throws ArgumentNullException on null input.
            var match = _AddressRegex.Match(input);
            // PO boxes, rural routes and highway contracts start without a house number and give
            // null here. IsPOBox and the other checks cover them.
            if (!match.Success) return null;

            return new AddressParseResult
            {
                Number = GetValue(match, "number"),
                Predirectional = GetValue(match, "predirectional"),
                Street = GetValue(match, "street"),
                Suffix = GetValue(match, "suffix"),
                Postdirectional = GetValue(match, "postdirectional"),
                SecondaryUnit = GetValue(match, "secondaryunit"),
                SecondaryNumber = GetValue(match, "secondarynumber"),
                City = GetValue(match, "city"),
                State = GetValue(match, "state"),
                Zip = GetValue(match, "zip"),
            };
        }

        /// <summary>
        /// Determines whether the text is a post office box ("PO Box 12", "P.O. Box 12", "Post Office Box 12").
        /// </summary>
        public Boolean IsPOBox(String input)
        {
            return _POBoxRegex.IsMatch(input);
        }

        /// <summary>
        /// Determines whether the text is a rural route ("RR 2 Box 15", "Rural Route 2").
        /// </summary>
        public Boolean IsRuralRoute(String input)
        {
            return _RuralRouteRegex.IsMatch(input);
        }

        /// <summary>
        /// Determines whether the text is a highway contract route ("HC 1 Box 22", "Highway Contract 1").
        /// </summary>
        public Boolean IsHighwayContract(String input)
        {
            return _HighwayContractRegex.IsMatch(input);
        }

        private static String GetValue(Match match, String groupName)
        {
            var group = match.Groups[groupName];
            // A group that did not take part in the match gives null, not an empty string.
            return group.Success ? group.Value : null;
        }
    }
}
