/*
 * Rewrites legacy placeholders into brace form: "%12" becomes "{12}", and "%VAR:name;" or
 * "/VAR:name;" becomes "{name}".
 */
using System.Text.RegularExpressions;

namespace update.Crm.Lib
{
	static class LegacyTools
	{
		/// <summary>
		/// Fixes the legacy dynamic field value pattern %## and %VAR:name; by converting it to the new pattern {##} and {name}.
		/// </summary>
		public static string ConvertPlaceholders( string text )
		{
			if( string.IsNullOrEmpty(text) )
				return text;

			// The IndexOf checks skip regex work when no marker occurs. Both VAR checks use one
			// regex that matches either prefix, and a VAR marker without a closing ';' stays
			// unchanged. Example: "%VAR:Name; %5" becomes "{Name} {5}".
			if( text.IndexOf('%') >= 0 )
				text = _percentPatternRex.Replace(text, PatternMatchEvaluator);

			if( text.IndexOf("%VAR:", System.StringComparison.OrdinalIgnoreCase) >= 0 )
				text = _varPatternRex.Replace(text, PatternMatchEvaluator);

			if( text.IndexOf("/VAR:", System.StringComparison.OrdinalIgnoreCase) >= 0 )
				text = _varPatternRex.Replace(text, PatternMatchEvaluator);

			return text;
		}

		private static string PatternMatchEvaluator( Match match )
		{
			string fieldKey = match.Groups[1].Value;
			return "{" + fieldKey + "}";
		}

		private static readonly Regex _percentPatternRex = new Regex(@"\%([0-9]+)");
		private static readonly Regex _varPatternRex = new Regex(@"[\%/]VAR\:([^;]+);", RegexOptions.Compiled | RegexOptions.Singleline);
	}
}
