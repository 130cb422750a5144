using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SolmeTor.Core.Models;
using SolmeTor.Core.Extensions;
using ServiceStack.Text;


namespace SolmeTor.Core.Helpers
{
    /// <summary>
    /// Helper class to work with name objects and strings
    /// </summary>
    public static class NameHelper
    {
        #region Constants/ReadOnly

        /// <summary>
        /// Matched by IsSuffix after Trim and ToUpper, so entries must stay uppercase. "J" and "S"
        /// also match single-letter initials. Periods are removed before matching, so "Jr." matches
        /// "JR".
        /// </summary>
        private static readonly HashSet<string> suffixes = new HashSet<string>() { "II", "III", "IV", "V", "2", "3", "4", "5", "JR", "J", "SR", "S" };

        /// <summary>
        /// Matches a space followed by one or more spaces. Replacing it with " " collapses any run
        /// to one space.
        /// </summary>
        private static readonly Regex _NormalizeSpaces = new Regex(" [ ]+");    // regex to consolidate spaces that followed the first space
        /// <summary>
        /// Applied after spaces are collapsed, so "Smith , Bob" becomes "Smith,Bob".
        /// </summary>
        private static readonly Regex _NormalizeCommas = new Regex("[ ]*,[ ]*"); // regex to remove those annoying spaces surrounding commas

        /// <summary>
        /// ' ' must stay in this array: TryParseOutSuffix filters it out and rewrites only the
        /// other delimiters.
        /// </summary>
        private static readonly char[] _NameDelimeters = new[] { ' ', ',' };

        #endregion Constants/ReadOnly


        #region Methods

        #region Parse

        /// <summary>
        /// Attempts to parse the given name string into a Name object
        /// </summary>
        /// <param name="strName">Name string</param>
        /// <param name="name">[out] name object</param>
        /// <returns></returns>
        public static bool TryParse(string strName, out Name name)
        {
            if (string.IsNullOrEmpty(strName))
            {
                name = null;
                return false;
            }

            // Any comma is taken to mean last-name-first. Otherwise first-name-first is assumed.
            return strName.Contains(',') ?
                TryParse(strName, NameAssumption.LastNameIsFirst, out name) :
                TryParse(strName, NameAssumption.FirstNameIsFirst, out name);
        }

        /// <summary>
        /// Attempts to parse the given name string into a Name object
        /// </summary>
        /// <param name="strName">Name string</param>
        /// <param name="assumption">The assumption about the given name format</param>
        /// <param name="name">[out] name object</param>
        /// <returns>True if the name string is able to be parsed into an object given the format assumption, otherwise false.</returns>
        public static bool TryParse(string strName, NameAssumption assumption, out Name name)
        {
            if (string.IsNullOrEmpty(strName))
            {
                name = null;
                return false;
            }

            // The number of commas picks the format. Counts with no matching case leave the format
            // Unspecified and the parse fails.
            var count = strName.Count(c => c == ',');

            NameFormat format = NameFormat.Unspecified;
            switch (assumption)
            {
                case NameAssumption.FirstNameIsFirst:
                    // First-name-first has no one-comma format, so "Bob, Smith" fails under this
                    // assumption.
                    switch (count)
                    {
                        case 0:
                            format = NameFormat.FirstMiddleLastSuffix;
                            break;
                        case 2:
                            format = NameFormat.FirstCommaMiddleCommaLastSuffix;
                            break;
                        case 3:
                            format = NameFormat.FirstCommaMiddleCommaLastCommaSuffix;
                            break;
                        default:
                            break;
                    }

                    break;
                case NameAssumption.LastNameIsFirst:
                    switch (count)
                    {
                        case 0:
                            // With no comma, a trailing suffix means "Smith Bob R II". Otherwise
                            // the suffix, if any, is expected right after the last name, as in
                            // "Smith II Bob R".
                            format = EndsWithSuffix(strName) ? NameFormat.LastFirstMiddleSuffix : NameFormat.LastSuffixFirstMiddle;
                            break;
                        case 1:
                            format = EndsWithSuffix(strName) ? NameFormat.LastCommaFirstMiddleSuffix : NameFormat.LastSuffixCommaFirstMiddle;
                            break;
                        case 2:
                            format = NameFormat.LastSuffixCommaFirstCommaMiddle;
                            break;
                        case 3:
                            format = NameFormat.LastCommaFirstCommaMiddleCommaSuffix;
                            break;
                        default:
                            break;
                    }

                    break;
            }

            if (format == NameFormat.Unspecified)
            {
                name = null;
                return false;
            }

            return TryParse(strName, format, out name);
        }

        /// <summary>
        /// Attempts to parse the given name string into a Name object using the given name format structure
        /// </summary>
        /// <param name="strName">Name string</param>
        /// <param name="format">Name format</param>
        /// <param name="name">[out] name object</param>
        /// <returns>True if the name string is able to be parsed into an object given the format structure, otherwise false.</returns>
        public static bool TryParse(string strName, NameFormat format, out Name name)
        {
            // Rejects whitespace-only input, while the other overloads reject only null or empty.
            if (string.IsNullOrWhiteSpace(strName))
            {
                name = null;
                return false;
            }

            if (format == NameFormat.Unspecified)
            {
                // This does not loop forever: the comma-based overload returns false before it
                // would pass Unspecified back here.
                return TryParse(strName, out name);
            }

            // Any exception, including one from building the format table, comes back as false
            // with a null name.
            try
            {
                strName = NormalizeForParse(strName);

                // Input such as " , . " normalizes to ",", which holds only delimiters and no
                // name.
                if (string.IsNullOrWhiteSpace(strName) || strName.All(IsNameDelimeter))
                {
                    name = null;
                    return false;
                }

                // The format's name is read as a sequence of parts. For example,
                // LastCommaFirstMiddleSuffix gives { Last, Comma, First, Middle, Suffix }.
                var structure = ToStructure(format);
                if (structure == null || structure.Length == 0)
                {
                    name = null;
                    return false;
                }

                // The name is filled part by part. Parts the string does not reach stay null.
                name = new Name();

                return TryParseByStructure(strName, name, structure);
            }
            catch (Exception)
            {
                name = null;
                return false;
            }
        }

        /// <summary>
        /// Parses a string that contains an optional suffix at the end (or surrounded by other characters) 
        /// Tries to find and pull out the suffix so that name will probably parse cleanly
        /// and returns the remainder or pre-suffix string
        /// <para>${remainder} ${suffix}</para>
        /// <para>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;- or -</para>
        /// <para>${suffix} ${remainder}</para>
        /// <para>Returns true if a suffix was parsed out. However remainder could still be empty or full of junk</para>
        /// <para>Returns false if a suffix was not found</para>
        /// </summary>
        /// <param name="strNamePartWithSuffix">${remainder} ${suffix} OR ${suffix} ${remainder}</param>
        /// <param name="remainder">the part that remains after parsing out a suffix</param>
        /// <param name="suffix">the suffix</param>
        /// <returns>True if the suffix was parsed out, otherwise false.</returns>
        public static bool TryParseOutSuffix(string strNamePartWithSuffix, out string remainder, out string suffix)
        {
            // ${last} ${suffix} - or - ${suffix} ${last}
            remainder = null;
            suffix = null;

            if (string.IsNullOrWhiteSpace(strNamePartWithSuffix))
            {
                return false;
            }

            // we need to do the following because I am unwilling to change how
            // suffixes are parsed by solmetor's various LastName(s)FirstName(s)
            // type methods (stick with me, I promise it will make sense eventually)
            try
            {
                // Only commas are rewritten here, so the string reaching TryParseByStructure is
                // space-delimited and never takes its comma branch.
                foreach (var delimeter in _NameDelimeters.Where(x => x != ' ')) // don't touch spaces (yet)
                {
                    // replace any non-space delimeters with spaces
                    // ex: "Smith Bob, II" => "Smith Bob  II"
                    strNamePartWithSuffix = strNamePartWithSuffix.Replace(delimeter, ' ');
                }

                strNamePartWithSuffix = NormalizeForParse(strNamePartWithSuffix);   // now normalize it

                if (string.IsNullOrWhiteSpace(strNamePartWithSuffix) || strNamePartWithSuffix.All(IsNameDelimeter))
                {
                    remainder = null;   // no name
                    suffix = null;
                    return false;
                }

                // String should now look something like: "Smith Bob II" or "II Smith Bob"
                var name = new Name();

                // see if we can parse ${last} ${suffix}
                if ((TryParseByStructure(strNamePartWithSuffix, name, NameStructurePart.Last, NameStructurePart.Suffix) && name.Suffix != null) || (TryParseByStructure(strNamePartWithSuffix, name, NameStructurePart.Suffix, NameStructurePart.Last) && name.Suffix != null))
                {
                    // Both attempts share one Name, so the second overwrites LastName from the
                    // first. Suffix is non-null only when a suffix token sat at the end that
                    // structure expects.
                    remainder = name.LastName;
                    suffix = name.Suffix;
                    return true;
                }
            }
            catch (Exception)
            {
            }

            remainder = null;
            suffix = null;
            return false;
        }
        #endregion Parse

        #region Formatting

        /// <summary>
        /// Never returns null. When the parse fails, the result has all four parts as empty
        /// strings.
        /// </summary>
        [Obsolete("Use TryParse")]
        public static NameObject Parse(string strName)
        {
            var ret = new NameObject();
            if (NameHelper.TryParse(strName, out var nameObj))
            {
                ret.FirstName = nameObj.FirstName;
                ret.MiddleName = nameObj.MiddleName;
                ret.LastName = nameObj.LastName;
                ret.Suffix = nameObj.Suffix;
            }

            return ret;
        }

        [Obsolete("Use NameStyle instead of method")]
        public static NameObject Parse(string strName, int method)
        {
            var ret = new NameObject();
            // The int is cast directly to NameFormat. As in the overload above, a failed parse
            // yields empty strings rather than null.
            if (NameHelper.TryParse(strName, (NameFormat)method, out Name nameObj))
            {
                ret.FirstName = nameObj.FirstName;
                ret.MiddleName = nameObj.MiddleName;
                ret.LastName = nameObj.LastName;
                ret.Suffix = nameObj.Suffix;
            }

            return ret;
        }

        #endregion Formatting

        #region Private/Internal

        /// <summary>
        /// Fills name from strName following structure, recursing on comma pieces and around a
        /// mid-name suffix. A one-part structure takes the whole string.
        /// </summary>
        private static bool TryParseByStructure(string strName, Name name, params NameStructurePart[] structure)
        {
            if (structure.Length == 0)
            {
                return false;
            }
            if (structure.Length == 1)
            {
                // A lone Comma has no field to hold the value.
                if (structure[0] == NameStructurePart.Comma)
                {
                    return false;
                }

                SetStructurePart(name, structure[0], strName);
                return true;
            }
            else
            {
                // generic parse support for all standard name formats

                // Step 1: break name structure into comma-delimited structure
                //      ex: { [ Last, First Middle ], [ Suffix ] }
                if (structure.Contains(NameStructurePart.Comma))
                {
                    // For example, "Smith,Bob R,II" with { Last, Comma, First, Middle, Comma,
                    // Suffix } pairs "Smith"/{Last}, "Bob R"/{First, Middle} and "II"/{Suffix}.
                    var names = strName.Split(',');
                    var structures = structure
                        .Split(a => a == NameStructurePart.Comma)
                        .Select(b => b.ToArray())
                        .ToArray();

                    // Fewer comma pieces than sub-structures is accepted, and the trailing parts
                    // stay unset. More pieces than sub-structures fails.
                    if (names.Length > structures.Length)
                    {
                        // can't handle this name format so just give up
                        return false;
                    }

                    // parse each comma-delimited substruct recursively
                    for (var i = 0; i < names.Length; i++)
                    {
                        if (!TryParseByStructure(names[i], name, structures[i]))
                        {
                            return false;
                        }
                    }

                    return true;
                }


                var structList = structure.ToList();
                // Splitting on a single space works because input has already been through
                // NormalizeForParse. Split always returns at least one element, so index 0 and the
                // last index exist.
                var nameList = strName.Split(' ').ToList();
                // Returns -1 when the structure has no Suffix. In that case none of the suffix
                // branches run.
                var idx = structList.IndexOf(NameStructurePart.Suffix);
                if (idx == 0)
                {
                    // structure begins with Suffix, ex: { Suffix, Last, First, Middle? }
                    if (IsSuffix(nameList[0]))
                    {
                        // name string starts with suffix, ex: "II Smith Bob R" => suffix: II, last: Smith, first: Bob, middle: R
                        // parse out suffix
                        SetStructurePart(name, NameStructurePart.Suffix, nameList[0]);
                        nameList.RemoveAt(0);
                    }

                    // Suffix is dropped from the structure whether or not a suffix was found, so
                    // the remaining tokens map only to name parts.
                    structList.Remove(NameStructurePart.Suffix);
                }
                else if (idx == (structList.Count - 1))
                {
                    // structure ends with Suffix, ex: { Last, First, Middle, Suffix }
                    var last = nameList.Count - 1;
                    if (IsSuffix(nameList[last]))
                    {
                        // name string ends with suffix, ex: "Smith Bob R II" => last: Smith, first: Bob, middle: R, suffix: II
                        // parse out suffix
                        SetStructurePart(name, NameStructurePart.Suffix, nameList[last]);
                        nameList.RemoveAt(last);
                    }

                    structList.Remove(NameStructurePart.Suffix);
                }
                else if (idx > 0)
                {
                    // suffix is somewhere in the middle of the structure
                    for (var i = nameList.Count - 1; i >= 0; i--)
                    {
                        // Scans from the right, so the rightmost suffix-like token is the one
                        // taken.
                        var namePart = nameList[i];

                        // just our luck, there is a suffix in the middle of the name
                        if (IsSuffix(namePart))
                        {
                            SetStructurePart(name, NameStructurePart.Suffix, namePart);

                            if (i > 0)
                            {
                                // parse the before structure
                                // Ex: for "Smith Bob III Brian", all parsing say we would get { Last: "Smith", First: "Bob" }, 
                                //      but we want { Last: "Smith Bob", First: "Brian" }
                                var beforeStr = string.Join(" ", nameList.Take(i));
                                // This branch has no Comma and nothing has been removed yet, so
                                // idx indexes structure and structList alike.
                                var beforeStruct = structure.SubArray(0, idx);
                                if (!TryParseByStructure(beforeStr, name, beforeStruct))
                                {
                                    return false;
                                }
                            }

                            if (i < (nameList.Count - 1))
                            {
                                // parse the remaining after structure (not entirely neccessary)
                                // Ex: for "Smith Bob III Brian", all parsing say we would get { Last: "Smith", First: "Bob" }, 
                                //      but we want { Last: "Smith Bob", First: "Brian" }
                                var afterStr = string.Join(" ", nameList.Skip(i + 1));
                                var afterStruct = structure.SubArray(idx + 1);
                                if (!TryParseByStructure(afterStr, name, afterStruct))
                                {
                                    return false;
                                }
                            }

                            // Returns after the first suffix found. Earlier tokens are only parsed
                            // through the before-structure.
                            return true;
                        }
                    }

                    structList.Remove(NameStructurePart.Suffix);
                }

                // whelp, it looks like there is still a namepart length mismatch
                // must parse out last name structures from the name string we still have
                // we'll aim for black (perfect name parse) and deal with any collateral damage on the pieces that fell in the middle
                while (nameList.Count < structList.Count)
                {
                    // remove last pieces of name structure (except first since we don't know if it belongs in first or middle)
                    structList.Remove(structList.Max());
                }

                // The preceding loop drops the part with the highest enum value first, Middle
                // before First before Last. So "Smith Bob" against { Last, First, Middle } keeps
                // Last and First. A suffix-only string such as "II" empties both lists and sets
                // only Suffix.
                for (int i = 0; i < nameList.Count; i++)
                {
                    var lastOne = (structList.Count == (i + 1));
                    // The final structure part takes all remaining tokens. For example, "Bob R
                    // Smith Jones" with { First, Middle, Last } gives Last = "Smith Jones".
                    var namePartValue = lastOne ? string.Join(" ", nameList.Skip(i)) : nameList[i];
                    SetStructurePart(name, structList[i], namePartValue);

                    if (lastOne)
                    {
                        // break to avoid geting NameValue[array.count]
                        break;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Comma and any unlisted part are ignored. The value is cleaned first, so blank input
        /// stores null.
        /// </summary>
        private static void SetStructurePart(Name name, NameStructurePart part, string value)
        {
            value = CleanNamePart(value);

            switch (part)
            {
                case NameStructurePart.Comma:
                default:
                    break;
                case NameStructurePart.First:
                    name.FirstName = value;
                    break;
                case NameStructurePart.Middle:
                    name.MiddleName = value;
                    break;
                case NameStructurePart.Last:
                    name.LastName = value;
                    break;
                case NameStructurePart.Suffix:
                    name.Suffix = value;
                    break;
            }
        }
        private static string CleanNamePart(string namePart)
        {
            if (string.IsNullOrWhiteSpace(namePart))
            {
                return null;
            }

            // Commas become spaces, then the ends are trimmed and inner space runs are collapsed.
            return _NormalizeSpaces.Replace(namePart.Replace(',', ' ').Trim(), " ");
        }

        /// <summary>
        /// Member order matters: the trimming loop uses Max(), so Last &lt; First &lt; Middle &lt;
        /// Suffix. The names must also match the words in NameFormat names, because they are parsed
        /// with Enum.Parse.
        /// </summary>
        enum NameStructurePart
        {
            Comma, Last, First, Middle, Suffix
        }

        private static Dictionary<NameFormat, NameStructurePart[]> _PreParsedNameFormatStructures;
        private static NameStructurePart[] ToStructure(NameFormat format)
        {
            _BuildPreParsedNameFormatStructureIfNeeded();

            if (_PreParsedNameFormatStructures == null)
            {
                return null;
            }

            // pre-parsed dictionary should have all formats
            return _PreParsedNameFormatStructures.Get(format);
        }

        private static void _BuildPreParsedNameFormatStructureIfNeeded()
        {
            if (_PreParsedNameFormatStructures != null)
            {
                return;
            }

            // Every NameFormat except Unspecified must split entirely into NameStructurePart
            // names, or Enum.Parse throws. The field then stays null and the next call tries
            // again.
            _PreParsedNameFormatStructures = EnumUtil.GetValues<NameFormat>()
                .Where(x => x != NameFormat.Unspecified)
                .ToDictionary(k => k, _BuildStructureFromFormat);
        }

        private static NameStructurePart[] _BuildStructureFromFormat(NameFormat format)
        {
            return format.ToString()
                .SplitOnCamelCase()
                .Select(x => Enum.Parse(typeof(NameStructurePart), x))
                .OfType<NameStructurePart>()
                .ToArray();
        }

        private static string Trim(string value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            return value.Trim();
        }

        private static string ToUpper(string value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            return value.ToUpper();
        }

        private static string[] Split(string str)
        {
            return Split(str, _NameDelimeters);
        }

        private static string[] Split(string str, params char[] delimiters)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return new string[] { };
            }

            // Normalizing first removes periods and collapses spaces before each token is trimmed.
            var ret = NormalizeForParse(str).Split(delimiters);
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = Trim(ret[i]);
            }
            return ret;
        }

        private static string NormalizeForParse(string strName)
        {
            if (string.IsNullOrWhiteSpace(strName))
            {
                return string.Empty;
            }

            // Removing periods lets "Jr." match "JR" and turns "R." into "R".
            strName = strName.Replace(".", string.Empty);   // remove all periods
            strName = _NormalizeSpaces.Replace(strName, " ");    // remove extra spaces
            // Runs the comma rule after collapsing spaces: "Smith  ,  Bob" becomes "Smith , Bob",
            // then "Smith,Bob".
            strName = _NormalizeCommas.Replace(strName, ",");    // remove all spaces around commas

            return strName.Trim();
        }

        private static bool IsSuffix(string suffix)
        {
            if (string.IsNullOrWhiteSpace(suffix))
            {
                return false;
            }

            return suffixes.Contains(suffix.Trim().ToUpper());
        }

        private static bool ContainsSuffix(string strName)
        {
            return strName == null ? false : Split(NormalizeForParse(strName)).Any(IsSuffix);
        }

        private static bool EndsWithSuffix(string strName)
        {
            // The last token after splitting on spaces and commas is checked. Blank input or a
            // trailing comma yields a null or empty token, which is not a suffix.
            return strName == null ? false : IsSuffix(Split(NormalizeForParse(strName)).LastOrDefault());
        }

        private static bool IsNameDelimeter(char c)
        {
            return _NameDelimeters.Contains(c);
        }

        #endregion Private/Internal
        #endregion Methods
    }
}
