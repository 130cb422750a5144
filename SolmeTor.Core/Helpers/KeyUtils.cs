using System;
using System.IO;
using System.Linq;

namespace SolmeTor.Core.Helpers
{
	public static class KeyUtils
	{
		/// <summary>
		/// Get base64 encoded unique identifier.
		/// </summary>
		/// <param name="length"></param>
		/// <returns></returns>
		public static string GetUniqueID(int length = 22)
		{
			var guid = Guid.NewGuid();
			// 16 GUID bytes encode to 24 base64 characters. Length 23 or 24 keeps '=' padding, and
			// anything above 24 or below 0 makes Substring throw.
			var base64Guid = Convert.ToBase64String(guid.ToByteArray());
			base64Guid = base64Guid.Substring(0, length);
			// Replaces '+' and '/' so the default 22 characters hold only letters and digits.
			base64Guid = base64Guid.Replace('+', 'A');
			base64Guid = base64Guid.Replace('/', 'B');
			base64Guid = base64Guid.Replace('\\', 'C');
			return base64Guid;
		}

		/// <summary>
		/// Replace characters which conflict with URIs and file system paths with x's.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static string ReplaceIllegalPathCharacters(string s)
		{
			// Get all the potential conflicting characters
			var invalidFileNameChars = Path.GetInvalidFileNameChars();
			var invalidPathChars = Path.GetInvalidPathChars();
			var invalidChars = new string(invalidFileNameChars) + new string(invalidPathChars);


			// These substitutions run before the generic pass, so |, /, \ and + become A, B, C, D
			// rather than 'x'. Other invalid characters, which vary by platform, become 'x'.
			s = s.Replace('|', 'A');
			s = s.Replace('/', 'B');
			s = s.Replace('\\', 'C');
			s = s.Replace('+', 'D');
			return invalidChars.Aggregate(s, (current, c) => current.Replace(c, 'x'));
		}
	}
}
