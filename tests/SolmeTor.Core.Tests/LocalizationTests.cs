/*
 * Checks that LocalizedStrings starts in en-US and resolves keys to English text, and that
 * switching to a region with no strings file throws while leaving the active region and its
 * strings unchanged.
 */
using System;
using SolmeTor.Core.Localization;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void LoadsTheEnglishStringsAndKeepsTheRegionWhenAnotherHasNoFile()
        {
            Assert.Equal("en-US", LocalizedStrings.ActiveRegion);
            Assert.Equal("Empty web service URL", LocalizedStrings.FromKey("EmptyWebServiceUrl"));

            Assert.Throws<Exception>(() => LocalizedStrings.SetRegion("fr-FR"));
            Assert.Equal("en-US", LocalizedStrings.ActiveRegion);
            Assert.Equal("We are having trouble connecting to the servers. Please try again.", LocalizedStrings.FromKey("ConnectionTrouble"));
        }
    }
}
