using System;
using System.Text.RegularExpressions;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Lib
{
	public static class VersionStringTools
	{
		/// <summary>
		/// Matches the first run of digits and dots, so "9.2.1 BTB" gives "9.2.1".
		/// </summary>
		private static readonly Regex _regexCompleteVersionString = new Regex("[0-9\\.]+", RegexOptions.Singleline);

		[CanBeNull]
		public static Version ParseVersion(string version)
		{
			if (string.IsNullOrEmpty(version))
			{
				return null;
			}
			var match = _regexCompleteVersionString.Match(version);
			if (!match.Success)
			{
					return null;	
			}
			// Runs like "." or "1..2", or a single number, do not parse, because a version
			// needs at least two parts; null is returned for them.
			Version parsed;
			return Version.TryParse(match.Value, out parsed) ? parsed : null;
		}

		public static VerticalType ParseVerticalType(string version)
		{
			if (string.IsNullOrEmpty(version))
			{
				return VerticalType.None;
			}
			// Checks are ordinal and case-sensitive, and they run in this order, so text with both
			// "BTB" and "FS" gives BtB.
			if (version.IndexOf("BTB", StringComparison.Ordinal) >= 0)
			{
				return VerticalType.BtB;
			}
			if (version.IndexOf("FS", StringComparison.Ordinal) >= 0)
			{
				return VerticalType.FS;
			}
			if (version.IndexOf("OTC", StringComparison.Ordinal) >= 0)
			{
				return VerticalType.OTC;
			}
			return VerticalType.None;
		}
	}
}
