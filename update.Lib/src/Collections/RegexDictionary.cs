using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace update.Lib.Collections
{
	/// <summary>
	/// Values keyed by regular expressions: each child element of the loaded node adds its text as a pattern
	/// and its element name as the value, for example <c>&lt;Deny&gt;^https?://intranet/&lt;/Deny&gt;</c>.
	/// </summary>
	public class RegexDictionary
	{
		private readonly List<KeyValuePair<Regex, string>> _entries = new List<KeyValuePair<Regex, string>>();

		public void Load(XmlNode node)
		{
			foreach (var element in node.ChildNodes.OfType<XmlElement>())
			{
				var pattern = element.InnerText.Trim();
				if (pattern.Length > 0)
				{
					_entries.Add(new KeyValuePair<Regex, string>(new Regex(pattern, RegexOptions.IgnoreCase), element.Name));
				}
			}
		}

		/// <summary>
		/// The values of the patterns that match, in the order they were loaded.
		/// </summary>
		public string[] Matches(string text)
		{
			return _entries.Where(e => e.Key.IsMatch(text)).Select(e => e.Value).ToArray();
		}
	}
}
