/*
 * Pins down the string, StringBuilder, XmlNode, id and error-text helpers by their exact expected
 * outputs and by the exception type each bad argument must raise. Every group builds its own
 * inputs, so the facts share no state and can run in any order. Only the ErrorHelper case throws
 * for real, because a stack trace exists only on an exception that was actually thrown.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Helpers;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class TextHelperTests
    {
        [Fact]
        public void StringExtensionTrimsTruncatesAndFilters()
        {
            // A null string stays null rather than becoming empty; otherwise SafeTrim trims both
            // ends but keeps inner spaces.
            Assert.Null(((string)null).SafeTrim());
            Assert.Equal("a b", "  a b ".SafeTrim());
            Assert.Equal("abc", "abcdef".Truncate(3));
            // Truncate leaves a string that is shorter than the limit as it is: "ab" with limit 3
            // stays "ab".
            Assert.Equal("ab", "ab".Truncate(3));
            // SmartTrim collapses each run of spaces, tabs and line breaks into one space and
            // trims the ends, so "  a \t b\n\nc " becomes "a b c"; all-whitespace input becomes
            // empty, not null.
            Assert.Equal("a b c", "  a \t b\n\nc ".SmartTrim());
            Assert.Equal(string.Empty, "   ".SmartTrim());
            // Only keeps just the characters of the chosen set, in their order, and drops the
            // hyphen and the space.
            Assert.Equal("123", "a1-b2 c3".Only(OnlySet.Digits));
            Assert.Equal("abc", "a1-b2 c3".Only(OnlySet.Letters));
            Assert.Equal("a1b2c3", "a1-b2 c3".Only(OnlySet.DigitsAndLetters));
            // Null counts as zero lines and text without a break as one line. A trailing break
            // starts a counted empty line, so "one\ntwo\n" gives 3.
            Assert.Equal(0, ((string)null).NumberOfLines());
            Assert.Equal(1, "one".NumberOfLines());
            Assert.Equal(3, "one\ntwo\n".NumberOfLines());
        }

        [Fact]
        public void StringExtensionSplitsCamelCase()
        {
            // The header form splits at each capital and upper-cases the words; a single
            // lower-case word just becomes upper case.
            Assert.Equal("SMART HEADER CONVERTER", "SmartHeaderConverter".SmartHeaderConverter());
            Assert.Equal("WORD", "word".SmartHeaderConverter());
            Assert.Equal(new[] { "Last", "Comma", "First" }, "LastCommaFirst".SplitOnCamelCase());
            Assert.Equal(new[] { "word" }, "word".SplitOnCamelCase());
            // Null input gives null rather than an empty array.
            Assert.Null(((string)null).SplitOnCamelCase());
        }

        [Fact]
        public void StringBuilderExtentionAppendsAndSearches()
        {
            // AppendAsList and AppendAllAsList return the builder for chaining and put a comma
            // between items, but none before the first.
            var sb = new StringBuilder().AppendAsList(1).AppendAllAsList(new[] { 2, 3 });
            Assert.Equal("1,2,3", sb.ToString());
            Assert.Equal("x" + Environment.NewLine + Environment.NewLine, new StringBuilder("x").AppendNewLines(2).ToString());
            // A negative count is expected to raise IndexOutOfRangeException, not
            // ArgumentOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => new StringBuilder().AppendNewLines(-1));

            var text = new StringBuilder("abcabc");
            Assert.Equal(2, text.IndexOf('c'));
            Assert.Equal(5, text.IndexOf('c', 3));
            // With start 3 and count 2, only positions 3 and 4 ("ab") are searched, so the 'c' at
            // 5 lies outside the window and the result is -1.
            Assert.Equal(-1, text.IndexOf('c', 3, 2));
            // Searching for "abc" from index 1 skips the match at 0 and finds the second one at 3.
            Assert.Equal(3, text.IndexOf("abc", 1));
            Assert.Equal(-1, text.IndexOf("abd"));
            Assert.Throws<ArgumentOutOfRangeException>(() => text.IndexOf('a', -1));
            // Start 2 plus count 5 reaches past the six characters, and this must throw rather
            // than clamp.
            Assert.Throws<ArgumentOutOfRangeException>(() => text.IndexOf("a", 2, 5));
            // A null builder throws ArgumentNullException even with a zero count.
            Assert.Throws<ArgumentNullException>(() => ((StringBuilder)null).IndexOf('a', 0, 0));
        }

        [Fact]
        public void StringBuilderExtentionRemoves()
        {
            // Spaces, tabs, carriage returns and line feeds are all removed.
            Assert.Equal("abc", new StringBuilder(" a \t\r\n b  c ").RemoveWhitespace().ToString());
            Assert.Equal("bc", new StringBuilder("aabaca").RemoveAll('a').ToString());
            // Each "-b" occurrence is removed, leaving "ac"; an empty pattern leaves the text
            // unchanged.
            Assert.Equal("ac", new StringBuilder("a-bc-b").RemoveAll("-b").ToString());
            Assert.Equal("abc", new StringBuilder("abc").RemoveAll(string.Empty).ToString());
        }

        [Fact]
        public void XmlNodeExtensionReadsChildValuesOrTheDefault()
        {
            var document = new XmlDocument();
            // The three children give a padded value, a number and a whitespace-only value, and
            // each of them reaches a different branch of the lookup.
            document.LoadXml("<root><name> John </name><count>12</count><empty> </empty></root>");
            var root = document.DocumentElement;

            Assert.Equal("count", root.GetChildNodeByName("count").Name);
            // The returned value is trimmed.
            Assert.Equal("John", root.GetChildNodeValueByName("name"));
            // Whitespace-only content counts as missing, so the given default comes back, as it
            // does for an absent child.
            Assert.Equal("none", root.GetChildNodeValueByName("empty", "none"));
            Assert.Equal("none", root.GetChildNodeValueByName("missing", "none"));
            // The generic form converts the text to the requested type. When conversion fails, as
            // "John" to int does, the default is returned.
            Assert.Equal(12, root.GetChildNodeValueByName<int>("count"));
            Assert.Equal(-1, root.GetChildNodeValueByName("name", -1));
            // A name that is not a valid node name also yields the default instead of throwing.
            Assert.Equal(-1, root.GetChildNodeValueByName("bad[", -1));
        }

        [Fact]
        public void KeyUtilsMakesIdsAndSafePaths()
        {
            var id = KeyUtils.GetUniqueID();
            // The default id is 22 characters long and never contains '+' or '/'; a length
            // argument sets the length instead.
            Assert.Equal(22, id.Length);
            Assert.DoesNotContain('+', id);
            Assert.DoesNotContain('/', id);
            Assert.Equal(8, KeyUtils.GetUniqueID(8).Length);
            // Fifty ids made in a row must all differ.
            Assert.Equal(50, Enumerable.Range(0, 50).Select(a => KeyUtils.GetUniqueID()).Distinct().Count());

            // Each illegal character becomes a fixed letter: '/' becomes B, '\' becomes C, '|'
            // becomes A, '+' becomes D, and a null character becomes x.
            Assert.Equal("aBbCcAdDe", KeyUtils.ReplaceIllegalPathCharacters("a/b\\c|d+e"));
            Assert.Equal("axb", KeyUtils.ReplaceIllegalPathCharacters("a\0b"));
        }

        [Fact]
        public void ErrorHelperJoinsTheInnerMessages()
        {
            var nl = Environment.NewLine;
            var error = new Exception("outer", new Exception("inner"));
            // Each message in the inner-exception chain, outer first, is followed by a line break;
            // null gives an empty string.
            Assert.Equal("outer" + nl + "inner" + nl, ErrorHelper.GetErrorString(error));
            Assert.Equal(string.Empty, ErrorHelper.GetErrorString(null));

            try
            {
                throw new InvalidOperationException("thrown");
            }
            catch (Exception thrown)
            {
                // With the flag set, the stack trace is included; without it, the trace is left
                // out. The trace is still found when the thrown exception is only the inner one.
                Assert.Contains(thrown.StackTrace, ErrorHelper.GetErrorString(thrown, true));
                Assert.DoesNotContain(thrown.StackTrace, ErrorHelper.GetErrorString(thrown));
                Assert.Contains(thrown.StackTrace, ErrorHelper.GetErrorString(new Exception("outer", thrown), true));
            }
        }
    }
}
