/*
 * Checks how NameHelper splits free-text names into a Name object and how Name prints itself back.
 * Each parse test passes a string to TryParse, sometimes with a NameAssumption or a NameFormat,
 * and compares the out Name with an expected Name built by an object initializer, so Name's own
 * equality decides each Assert.Equal. The refusal tests check that a failed parse leaves the out
 * value null, and the suffix tests call TryParseOutSuffix on its own. The last test covers the
 * Parse entry points, which report empty fields as empty strings rather than null.
 */
using SolmeTor.Core.Helpers;
using SolmeTor.Core.Models;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class NameTests
    {
        /// <summary>
        /// Without a comma the words read first, middle, last. With a comma, the part before it
        /// holds the last name plus an optional suffix. Trailing periods on 'Q.' and 'Jr.' are
        /// expected to be dropped, and the third row expects the outer spaces to be trimmed.
        /// </summary>
        [Theory]
        [InlineData("John Quincy Public", "John", "Quincy", "Public", null)]
        [InlineData("John Public", "John", null, "Public", null)]
        [InlineData(" John Public ", "John", null, "Public", null)]
        [InlineData("Public, John Q", "John", "Q", "Public", null)]
        [InlineData("Public Jr, John Q", "John", "Q", "Public", "Jr")]
        [InlineData("Public, John Q. Jr.", "John", "Q", "Public", "Jr")]
        [InlineData("Public, John, Q", "John", "Q", "Public", null)]
        public void TryParseReadsCommaAndNoCommaNames(string text, string first, string middle, string last, string suffix)
        {
            Name name;
            Assert.True(NameHelper.TryParse(text, out name));
            // Unset fields stay null in the expected Name, so a parser that filled them with empty
            // strings would fail this check.
            Assert.Equal(new Name { FirstName = first, MiddleName = middle, LastName = last, Suffix = suffix }, name);
        }

        [Fact]
        public void TryParseFollowsTheAssumptionAndTheExplicitFormat()
        {
            Name name;
            // LastNameIsFirst makes the leading word the last name, so 'Public John Q' gives last
            // Public, first John and middle Q.
            Assert.True(NameHelper.TryParse("Public John Q", NameAssumption.LastNameIsFirst, out name));
            Assert.Equal(new Name { FirstName = "John", MiddleName = "Q", LastName = "Public" }, name);

            // Here 'III' is taken out as the suffix and the last remaining word, 'Brian', becomes
            // the first name. The two leading words stay together as the last name 'Smith Bob'.
            Assert.True(NameHelper.TryParse("Smith Bob III Brian", NameAssumption.LastNameIsFirst, out name));
            Assert.Equal(new Name { FirstName = "Brian", LastName = "Smith Bob", Suffix = "III" }, name);

            // With no suffix, the words after the first name are joined into a single middle name,
            // 'Quincy Adams'.
            Assert.True(NameHelper.TryParse("Public John Quincy Adams", NameAssumption.LastNameIsFirst, out name));
            Assert.Equal(new Name { FirstName = "John", MiddleName = "Quincy Adams", LastName = "Public" }, name);

            // Under FirstNameIsFirst, comma-separated parts map in order to first, middle and
            // last.
            Assert.True(NameHelper.TryParse("John, Q, Public", NameAssumption.FirstNameIsFirst, out name));
            Assert.Equal(new Name { FirstName = "John", MiddleName = "Q", LastName = "Public" }, name);

            // An explicit NameFormat fixes the layout. Here the suffix shares the last comma part
            // with the last name and is split off at the space.
            Assert.True(NameHelper.TryParse("John, Q, Public Jr", NameFormat.FirstCommaMiddleCommaLastSuffix, out name));
            Assert.Equal(new Name { FirstName = "John", MiddleName = "Q", LastName = "Public", Suffix = "Jr" }, name);

            Assert.True(NameHelper.TryParse("Public,John,Q,Sr", NameFormat.LastCommaFirstCommaMiddleCommaSuffix, out name));
            Assert.Equal(new Name { FirstName = "John", MiddleName = "Q", LastName = "Public", Suffix = "Sr" }, name);

            // Unspecified still parses, and only the last name is checked for 'John Public'.
            Assert.True(NameHelper.TryParse("John Public", NameFormat.Unspecified, out name));
            Assert.Equal("Public", name.LastName);
        }

        /// <summary>
        /// A null input, a string of only a comma and spaces, and five comma parts are each
        /// expected to fail with a null out value.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData(" , ")]
        [InlineData("a, b, c, d, e")]
        public void TryParseRefusesWhatIsNoName(string text)
        {
            Name name;
            Assert.False(NameHelper.TryParse(text, out name));
            Assert.Null(name);
        }

        [Fact]
        public void TryParseRefusesMorePartsThanTheFormatHolds()
        {
            Name name;
            // LastCommaFirstMiddleSuffix has one comma, so three comma parts exceed it and the
            // parse fails.
            Assert.False(NameHelper.TryParse("A, B, C", NameFormat.LastCommaFirstMiddleSuffix, out name));
        }

        [Theory]
        [InlineData("Smith II", "Smith", "II")]
        [InlineData("II Smith", "Smith", "II")]
        [InlineData("Smith Bob, Jr.", "Smith Bob", "Jr")]
        public void TryParseOutSuffixSplitsTheSuffixOff(string text, string remainder, string suffix)
        {
            string r, s;
            Assert.True(NameHelper.TryParseOutSuffix(text, out r, out s));
            Assert.Equal(remainder, r);
            Assert.Equal(suffix, s);
        }

        [Theory]
        [InlineData("Smith Bob")]
        [InlineData("  ")]
        public void TryParseOutSuffixIsFalseWithoutASuffix(string text)
        {
            string r, s;
            Assert.False(NameHelper.TryParseOutSuffix(text, out r, out s));
            Assert.Null(r);
            Assert.Null(s);
        }

        [Theory]
        [InlineData(NameFormat.Unspecified, "Public,John Q Jr")]
        [InlineData(NameFormat.FirstMiddleLastSuffix, "John Q Public Jr")]
        [InlineData(NameFormat.FirstCommaMiddleCommaLastCommaSuffix, "John,Q,Public,Jr")]
        [InlineData(NameFormat.LastFirstMiddleSuffix, "Public John Q Jr")]
        [InlineData(NameFormat.LastCommaFirstCommaMiddleCommaSuffix, "Public,John,Q,Jr")]
        public void NameToStringFollowsTheFormat(NameFormat format, string expected)
        {
            var name = new Name { FirstName = "John", MiddleName = "Q", LastName = "Public", Suffix = "Jr" };
            Assert.Equal(expected, name.ToString(format));
        }

        [Fact]
        public void ObsoleteParseGivesATrimmedNameObject()
        {
            // Unlike TryParse, Parse upper-cases the suffix, so 'jr' becomes 'JR'. An empty input
            // gives empty strings rather than null fields.
            var name = NameHelper.Parse("Public, John Q jr");
            Assert.Equal("John", name.FirstName);
            Assert.Equal("Public", name.LastName);
            Assert.Equal("JR", name.Suffix);

            Assert.Equal(string.Empty, NameHelper.Parse("").FirstName);
            Assert.Equal(string.Empty, NameHelper.Parse("").Suffix);
            // This overload takes the NameFormat as its integer value.
            Assert.Equal("Bob", NameHelper.Parse("Bob Smith", (int)NameFormat.FirstMiddleLastSuffix).FirstName);
        }
    }
}
