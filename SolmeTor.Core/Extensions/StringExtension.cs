using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System.Collections.Generic;


namespace SolmeTor.Core.Extensions
{
    public static class StringExtension
    {
        /// <summary>
        /// Built lazily on the first SmartTrim call and reused afterwards.
        /// </summary>
        private static Regex _SmartTrimRegex;

        /// <summary>
        /// Trims a string when it there is one.
        /// </summary>
        /// <param name="s">String to trim.</param>
        /// <returns>Trimmed string.</returns>
        public static string SafeTrim(this string s)
        {
            if (s != null) return s.Trim();
            return s;
        }


        /// <summary>
        /// Truncate the string at the appropriate index.
        /// </summary>
        /// <param name="s">String to trim.</param>
        /// <param name="maxLength">The maximum number of characters.</param>
        /// <returns>Trimmed string.</returns>
        public static string Truncate(this string s, int maxLength)
        {
            // Null and strings no longer than maxLength come back unchanged. A negative maxLength
            // reaches Substring and throws.
            if (s == null || s.Length <= maxLength) return s;
            return s.Substring(0, maxLength);
        }


        /// <summary>
        /// Smart trims the string to remove all extra whitespace.
        /// </summary>
        /// <param name="s">String to trim.</param>
        /// <returns>Trimmed string.</returns>
        public static string SmartTrim(this string s)
        {
            if (s == null) return s;
            // Whitespace-only input becomes empty, not null.
            if (string.IsNullOrWhiteSpace(s)) return String.Empty;

            //trim normal
            s = s.Trim();

            //get our regex, replace it with one space
            if (_SmartTrimRegex == null) _SmartTrimRegex = new Regex(@"\s+");
            // \s+ matches every kind of whitespace, so "a \t\n b" becomes "a b".
            return _SmartTrimRegex.Replace(s, " ");
        }

        /// <summary>
        /// Converts CamelCase into UPPER CAMEL CASE.
        /// </summary>
        /// <param name="s">String to convert.</param>
        /// <returns>string or null.</returns>
        public static string SmartHeaderConverter(this string s)
        {
            if (s == null)
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(s))
            {
                return s;
            }

            StringBuilder sb = null;
            int prevIndex = 0;
            // Splits before every upper-case letter after prevIndex, so "myHeaderText" gives "MY
            // HEADER TEXT" and "XMLFile" gives "X M L FILE". A leading capital never yields an
            // empty word.
            for (int index; prevIndex < s.Length - 1 && (index = NextUpper(s, prevIndex + 1)) > 0; prevIndex = index)
            {
                // The builder is created on the first pass and later passes add the separator, so
                // there is no leading space.
                sb = sb == null ? new StringBuilder() : sb.Append(" ");
                sb.Append(s, prevIndex, index - prevIndex);
            }

            if (sb == null)
            {
                // There is no capital after the first character, so the whole string is
                // upper-cased without spaces.
                return s.ToUpper();
            }

            sb.Append(" ");
            sb.Append(s, prevIndex, s.Length - prevIndex);

            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// Splits CamelCase string into separate words, present as a read-only List.
        /// </summary>
        /// <param name="s">String to convert.</param>
        /// <returns>string or null.</returns>
        public static IList<string> SplitOnCamelCase(this string s)
        {
            if (s == null)
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(s))
            {
                // Whitespace-only input is returned as its single element, untrimmed.
                return new string[] { s };
            }

            List<string> strings = new List<string>();
            int prevIndex = 0;
            // Same split rule as SmartHeaderConverter: "XMLFile" gives "X", "M", "L", "File".
            for (int index; prevIndex < s.Length - 1 && (index = NextUpper(s, prevIndex + 1)) > 0; prevIndex = index)
            {
                strings.Add(s.Substring(prevIndex, index - prevIndex));
            }
            strings.Add(s.Substring(prevIndex));

            return strings.AsReadOnly();
        }

        /// <summary>
        /// Find the next UPPER CASE letter.
        /// </summary>
        /// <param name="str">String of interest.</param>
        /// <param name="startIndex">StartIndex to start finding.</param>
        /// <returns>Int of next uppercase char.</returns>
        private static int NextUpper(string str, int startIndex)
        {
            for (int i = startIndex; i < str.Length; i++)
            {
                char ch = str[i];
                if (char.IsUpper(ch))
                {
                    return i;
                }
            }
            // -1 means none found. Callers test > 0, which is valid because the search starts at
            // index 1 or later.
            return -1;
        }

        /// <summary>
        /// Returns only the characters from the set provided that's original from string.
        /// </summary>
        /// <param name="s">String of interest.</param>
        /// <param name="set">A OnlySet enum defining the special character.</param>
        /// <returns>Limited letter string.</returns>
        public static string Only(this string s, OnlySet set)
        {
            // Null and whitespace-only input are returned unfiltered. IsDigit and IsLetter accept
            // any Unicode digit or letter, not only ASCII.
            if (String.IsNullOrWhiteSpace(s)) return s;

            var newString = String.Empty;
            // An OnlySet value outside these cases yields an empty string.
            switch (set)
            {
                case OnlySet.Digits:
                    newString = new String(s.Where(ch => Char.IsDigit(ch)).ToArray());
                    break;
                case OnlySet.DigitsAndLetters:
                    newString = new String(s.Where(ch => Char.IsLetterOrDigit(ch)).ToArray());
                    break;
                case OnlySet.Letters:
                    newString = new String(s.Where(ch => Char.IsLetter(ch)).ToArray());
                    break;
            }
            return newString;
        }

        /// <summary>
        /// Returns the number of lines in s.
        /// </summary>
        /// <param name="s">String of interest.</param>
        /// <returns>Number of lines.</returns>
        public static int NumberOfLines(this string s)
        {
            // Null has zero lines and an empty string has one.
            if (s == null)
            {
                return 0;
            }
            var i = 0;
            var j = 0;
            do
            {
                i++;
                // Counts '\n' only. "a\nb" and "a\n" both give 2, and "\r\n" counts once.
                j = s.IndexOf('\n', j) + 1;
            } while (j > 0);
            return i;
        }
    }
}
