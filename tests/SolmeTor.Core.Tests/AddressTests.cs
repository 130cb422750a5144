/*
 * Checks how Address reads a free-text first address line and writes its parts back out. Each
 * parsing test sets AddressLine1, sometimes with City, State and ZipCode, then calls
 * ParseAddressLine1 and asserts the street parts and the composed lines. The remaining tests cover
 * InflateStreetData and the direction-code properties. The expected strings here pin down the
 * output formats that Address must keep.
 */
using SolmeTor.Core.Enums;
using SolmeTor.Core.Models;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class AddressTests
    {
        [Fact]
        public void ParseAddressLine1FillsTheStreetPartsAndTheLinesThatFollow()
        {
            var address = new Address { AddressLine1 = "123 N Main St Apt 4B", City = "Springfield", State = "IL", ZipCode = "62704" };

            Assert.True(address.ParseAddressLine1());

            Assert.Equal("123", address.StreetNumber);
            // A direction missing from the line reads as None, not Unknown.
            Assert.Equal(Direction.N, address.StreetDirection);
            Assert.Equal(Direction.None, address.StreetPostDirection);
            Assert.Equal("Main", address.StreetName);
            Assert.Equal("St", address.StreetSuffix);
            Assert.Equal("Main St", address.Street);
            // The unit word stays as it was written, Apt, in Type, and its number 4B goes in
            // ApartmentLotNo.
            Assert.Equal("4B", address.ApartmentLotNo);
            Assert.Equal("Apt", address.Type);
            Assert.Equal("Springfield", address.City);

            Assert.Equal("123 N Main St", address.CalculatedAddressLine1);
            Assert.Equal("Apt 4B", address.CalculatedAddressLine2);
            Assert.Equal("Springfield, IL 62704", address.CalculatedAddressLine3);
            Assert.Equal("123 N Main St Apt 4B", address.StreetLine);
            Assert.Equal("123 N Main St\nApt 4B\nSpringfield, IL 62704", address.ToString());
            Assert.Equal("123 N Main St Apt 4B; Springfield, IL  62704", address.ToStringSingleLine());
        }

        [Fact]
        public void ParseAddressLine1TakesCityStateAndZipFromTheLineWhenMissing()
        {
            // Worked example: North becomes the predirectional N, Drive the suffix, NW the
            // postdirectional and # 12 the unit. The trailing city, state and zip fill the empty
            // fields as written, lowercase il included.
            var address = new Address { AddressLine1 = "77 North Lake Shore Drive NW # 12, Chicago, il 60601-1234" };

            Assert.True(address.ParseAddressLine1());

            Assert.Equal(Direction.N, address.StreetDirection);
            Assert.Equal(Direction.NW, address.StreetPostDirection);
            Assert.Equal("Lake Shore Drive", address.Street);
            Assert.Null(address.Type);
            Assert.Equal("12", address.CalculatedAddressLine2);
            Assert.Equal("Chicago", address.City);
            Assert.Equal("il", address.State);
            Assert.Equal("60601-1234", address.ZipCode);
            // The street line writes the word North as its code N and drops the # marker.
            Assert.Equal("77 N Lake Shore Drive NW 12", address.StreetLine);
            Assert.Equal("77 N Lake Shore Drive NW", address.CalculatedAddressLine1);
        }

        [Fact]
        public void AddressWithoutAFullStreetWritesItsApartmentOnce()
        {
            var address = new Address { StreetNumber = "123", StreetName = "Main", StreetSuffix = "St", Type = "Apt", ApartmentLotNo = "4B" };

            Assert.Equal("123 Main St\nApt 4B", address.ToString());
        }

        [Fact]
        public void ParseAddressLine1RefusesALineWhoseCityDiffersFromTheAddress()
        {
            // The line's city, Chicago, conflicts with the set city, Springfield, so parsing fails
            // and StreetNumber stays unset.
            var address = new Address { AddressLine1 = "123 Main St, Chicago, IL 60601", City = "Springfield", State = "IL", ZipCode = "62704" };
            Assert.False(address.ParseAddressLine1());
            Assert.Null(address.StreetNumber);
        }

        [Theory]
        [InlineData("P.O. Box 12")]
        [InlineData("PO Box 12")]
        [InlineData("Post Office Box 12")]
        [InlineData("RR 2 Box 15")]
        [InlineData("Rural Route 2")]
        [InlineData("HC 1 Box 22")]
        [InlineData("Highway Contract 1")]
        public void ParseAddressLine1AcceptsBoxesAndRoutesAsTheyAre(string line)
        {
            var address = new Address { AddressLine1 = line };
            Assert.True(address.ParseAddressLine1());
            Assert.Null(address.StreetNumber);
            Assert.Equal(line, address.CalculatedAddressLine1);
        }

        /// <summary>
        /// Each line lacks a needed part: Main St has no number, 123 Main has no suffix word, and
        /// the empty line has nothing.
        /// </summary>
        [Theory]
        [InlineData("hello world")]
        [InlineData("Main St")]
        [InlineData("123 Main")]
        [InlineData("")]
        public void ParseAddressLine1RefusesWhatIsNoAddress(string line)
        {
            Assert.False(new Address { AddressLine1 = line }.ParseAddressLine1());
        }

        [Fact]
        public void InflateStreetDataSplitsTheStreetOrJoinsItsParts()
        {
            // A trailing suffix word splits off, as Blvd does. Broadway has none and stays whole.
            // A StreetName that is already set is kept, and a name and suffix join into Street.
            var address = new Address { Street = "Martin Luther King Blvd" };
            address.InflateStreetData();
            Assert.Equal("Martin Luther King", address.StreetName);
            Assert.Equal("Blvd", address.StreetSuffix);

            address = new Address { Street = "Broadway" };
            address.InflateStreetData();
            Assert.Equal("Broadway", address.StreetName);
            Assert.Null(address.StreetSuffix);

            address = new Address { Street = "Broadway", StreetName = "Broad Way" };
            address.InflateStreetData();
            Assert.Equal("Broad Way", address.StreetName);

            address = new Address { StreetName = "Main", StreetSuffix = "St" };
            address.InflateStreetData();
            Assert.Equal("Main St", address.Street);
        }

        [Theory]
        [InlineData("N", Direction.N)]
        [InlineData("north", Direction.N)]
        [InlineData("Northeast", Direction.NE)]
        [InlineData("se", Direction.SE)]
        [InlineData("SOUTHWEST", Direction.SW)]
        [InlineData("w", Direction.W)]
        [InlineData("Q", Direction.Unknown)]
        public void DirectionCodesReadCodesAndWords(string code, Direction expected)
        {
            // Codes and full words in any case map to a direction. The code read back is the
            // abbreviation, or null when the text is unrecognized.
            var address = new Address { CrossStreet1DirectionCode = code };
            Assert.Equal(expected, address.CrossStreet1Direction);
            Assert.Equal(expected == Direction.Unknown ? null : expected.ToString(), address.CrossStreet1DirectionCode);
        }

        [Fact]
        public void NullDirectionCodeIsUnknownAndNoneHasNoCode()
        {
            // A null code gives Unknown without throwing, while None, the direction of an absent
            // part, has no code.
            var address = new Address { CrossStreet2DirectionCode = null };
            Assert.Equal(Direction.Unknown, address.CrossStreet2Direction);
            Assert.Null(Direction.None.ToCode());
        }
    }
}
