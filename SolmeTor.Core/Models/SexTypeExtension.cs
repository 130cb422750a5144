/*
 * Converts between SexType and one-letter codes: Female maps to "F" and Male to "M", and
 * everything else becomes Unknown or null. The string parser reads only the first non-space
 * character, ignoring case, so " female" and "Mx" give Female and Male. The obsolete overloads
 * just forward.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace SolmeTor.Core.Models
{
	public static class SexTypeExtension
	{
		public static string ToSexCode(this SexType type)
		{
			switch (type)
			{
				case SexType.Female:
					return "F";
				case SexType.Male:
					return "M";
				default:
					return null;
			}
		}
		public static SexType FromSexCode(this string code)
		{
			if (string.IsNullOrWhiteSpace(code))
				return SexType.Unknown;
			// Blank input has already returned, so Trim leaves at least one character to index.
			return FromSexCode(code.Trim()[0]);
		}
		public static SexType FromSexCode(this char code)
		{
			switch (char.ToUpper(code))
			{
				case 'F':
					return SexType.Female;
				case 'M':
					return SexType.Male;
				default:
					return SexType.Unknown;
			}
		}
		[Obsolete("Use ToSexCode")]
		public static string ToCode(this SexType type) { return ToSexCode(type); }
		[Obsolete("Use FromSexCode")]
		public static SexType FromCode(string code) { return FromSexCode(code); }
		[Obsolete("Use FromSexCode")]
		public static SexType FromCode(char code) { return FromSexCode(code); }
	}
}
