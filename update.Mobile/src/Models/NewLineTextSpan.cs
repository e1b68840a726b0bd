/*
 * Text span whose text is always CR LF and whose kind is always Linefeed.
 */
namespace update.Mobile.Models
{
	public class NewLineTextSpan : ITextSpan
	{
		public string Text
		{
			get
			{
				return "\r\n";
			}
		}

		public TextSpanKind Kind
		{
			get
			{
				return TextSpanKind.Linefeed;
			}
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
