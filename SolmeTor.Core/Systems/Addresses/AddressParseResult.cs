using System;

namespace SolmeTor.Core.Systems.Addresses
{
    /// <summary>
    /// The parts of a US street address read by the AddressParser; a part that is absent is null.
    /// </summary>
    public class AddressParseResult
    {
        /// <summary>
        /// Values are the matched text as typed, with neither case nor spelling normalized; a
        /// trailing period is not captured, e.g. "st." gives Suffix "st".
        /// </summary>
        public String Number { get; set; }
        public String Predirectional { get; set; }
        public String Street { get; set; }
        public String Suffix { get; set; }
        public String Postdirectional { get; set; }
        public String SecondaryUnit { get; set; }
        public String SecondaryNumber { get; set; }
        public String City { get; set; }
        public String State { get; set; }
        public String Zip { get; set; }
    }
}
