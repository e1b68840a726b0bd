using System.Globalization;

namespace update.Configuration
{
	internal static class StringFormatExtensions
	{
		/// <summary>string.Format with the invariant culture, for messages that read the same on every server.</summary>
		public static string InvariantFormat(this string format, params object[] args)
		{
			return string.Format(CultureInfo.InvariantCulture, format, args);
		}
	}
}
