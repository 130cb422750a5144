/*
 * Adds comma-separated appending, newline appending, character and substring search, and in-place
 * removal to StringBuilder. The appending and removing methods change the builder and return that
 * same builder, so calls can be chained. The shorter IndexOf overloads pass on to the
 * four-argument forms, which check startIndex and count before scanning. The string form of
 * RemoveAll uses the substring IndexOf to find each match, resuming from where the last removal
 * began.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SolmeTor.Core.Extensions
{
	public static class StringBuilderExtention
	{
		public static StringBuilder AppendAsList(this StringBuilder sb, Object Value)
		{
			// The comma depends only on the builder being non-empty, so a builder that already
			// holds any text gets a comma before the first item.
			if (sb.Length > 0)
			{
				sb.Append(',');
			}
			return sb.Append(Value);		
		}

		public static StringBuilder AppendAllAsList<T>(this StringBuilder sb, IEnumerable<T> value)
		{
			foreach (T item in value)
			{
				AppendAsList(sb, item);
			}
			return sb;
		}

		public static StringBuilder AppendNewLine(this StringBuilder sb)
		{
			return sb.Append(Environment.NewLine);
		}

		public static StringBuilder AppendNewLines(this StringBuilder sb, int numberOfLines = 1)
		{
			// Zero appends nothing; a negative count throws IndexOutOfRangeException.
			if (numberOfLines < 0)
			{
				throw new IndexOutOfRangeException("You cannot append a negative number of lines");
			}
			for (var i = 0; i < numberOfLines; i++)
			{
				AppendNewLine(sb);
			}
			return sb;

		}

		public static int IndexOf(this StringBuilder sb, char c)
		{
			return IndexOf(sb, c, 0, sb.Length);
		}

		public static int IndexOf(this StringBuilder sb, char c, int startIndex)
		{
			// A startIndex past Length makes count negative, which the four-argument overload
			// rejects with ArgumentOutOfRangeException.
			return IndexOf(sb, c, startIndex, sb.Length - startIndex);
		}

		public static int IndexOf(this StringBuilder sb, char c, int startIndex, int count)
		{
			if (sb == null)
			{
				throw new ArgumentNullException("sb");
			}
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex");
			}
			// startIndex + count may not exceed Length, so every index scanned in the window from
			// startIndex up to startIndex + count lies inside the builder.
			if (count < 0 || sb.Length < startIndex + count)
			{
				throw new ArgumentOutOfRangeException("count");
			}
			for (var i = startIndex; i < startIndex + count; i++)
			{
				if (sb[i] == c)
				{
					return i;
				}
			}
			return -1;
		}

		public static int IndexOf(this StringBuilder sb, String s)
		{
			return IndexOf(sb, s, 0, sb.Length);
		}

		public static int IndexOf(this StringBuilder sb, String s, int startIndex)
		{
			return IndexOf(sb, s, startIndex, sb.Length - startIndex);
		}

		public static int IndexOf(this StringBuilder sb, String s, int startIndex, int count)
		{
			if (sb == null)
			{
				throw new ArgumentNullException("sb");
			}
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex");
			}
			if (count < 0 || sb.Length < startIndex + count)
			{
				throw new ArgumentOutOfRangeException("count");
			}
			// A null search string is treated as empty. An empty string matches at startIndex when
			// count is positive and returns -1 when count is zero.
			if (s == null)
			{
				s = String.Empty;
			}
			// The window limits only where a match may start; the inner loop may compare
			// characters past startIndex + count, up to Length.
			for (var i = startIndex; i < startIndex + count; i++)
			{
				var j = 0;
				for (; j < s.Length && i + j < sb.Length && sb[i + j] == s[j]; j++)
				{	}
				if (j == s.Length)
				{
					return i;
				}
			}
			return -1;
		}

		public static StringBuilder RemoveWhitespace(this StringBuilder sb)
		{
			if (sb == null)
			{
				throw new ArgumentNullException("sb");
			}

			for (var i = 0; i < sb.Length; i++)
			{
				if (sb[i] == ' ' || sb[i] == '\n' || sb[i] == '\t' || sb[i] == '\r')
				{
					var endWhiteSpaceIndex = i + 1;
					var length = 1;
					// Measures the whole run of spaces, tabs, CR and LF so it goes in one Remove.
					// Example: "a \t b" has a run of length 3 at index 1 and becomes "ab". The
					// character that shifts into i is not whitespace, so the loop's i++ skips
					// nothing that needed removing.
					while (endWhiteSpaceIndex < sb.Length &&
					       (sb[endWhiteSpaceIndex] == ' ' ||
					        sb[endWhiteSpaceIndex] == '\n' ||
					        sb[endWhiteSpaceIndex] == '\t' ||
					        sb[endWhiteSpaceIndex] == '\r'))
					{
						length++;
						endWhiteSpaceIndex++;
					}
					sb.Remove(i, length);
				}
			}
			return sb;
		}

		public static StringBuilder RemoveAll(this StringBuilder sb, char c)
		{
			if (sb == null)
			{
				throw new ArgumentNullException("sb");
			}
			for (var i = 0; i < sb.Length; i++)
			{
				if (sb[i] == c)
				{
					var endCIndex = i + 1;
					var length = 1;
					// Removes each run of c in one call, as RemoveWhitespace does with whitespace
					// runs.
					while (endCIndex < sb.Length && sb[endCIndex] == c)
					{
						length++;
						endCIndex++;
					}
					sb.Remove(i, length);
				}
			}
			return sb;
		}

		public static StringBuilder RemoveAll(this StringBuilder sb, String s)
		{
			if (sb == null)
			{
				throw new ArgumentNullException("sb");
			}
			// Null or empty s returns at once, since an empty match would be found at the same
			// index without end.
			if (String.IsNullOrEmpty(s))
			{
				return sb;
			}
			var i = IndexOf(sb, s);
			while (i >= 0)
			{
				sb.Remove(i, s.Length);
				// The search restarts at i in the shortened builder, which now holds the text that
				// followed the removed match.
				i = IndexOf(sb, s, i);
			}
			return sb;
		}
	}
}
