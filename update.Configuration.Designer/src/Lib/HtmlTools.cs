/*
 * HTML-encodes text line by line, drops the trailing \r of each line, and ends every line, the
 * last one included, with <br/>.
 */
using System.Text;
using System.Web;

namespace update.Configuration.Designer.Lib
{
	static class HtmlTools
	{
		public static string HtmlEncodeMultiline(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			StringBuilder sb = new StringBuilder();

			foreach (string line in text.Split('\n'))
			{
				sb.Append(HttpUtility.HtmlEncode(line.TrimEnd('\r')));
				sb.Append("<br/>");
			}

			return sb.ToString();
		}
	}
}
