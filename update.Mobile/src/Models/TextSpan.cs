/*
 * Text span with settable text, kind and style. The copy constructor takes over the text and
 * style, and ToString returns the text.
 */
namespace update.Mobile.Models
{
	public class TextSpan : ITextSpan
	{
		public TextSpan()
		{
		}

		public TextSpan( string text )
		{
			Text = text;
		}

		public TextSpan( TextSpan other )
		{
			Text = other.Text;
			Style = other.Style;
		}

		public string Text { get; set; }
		public TextSpanKind Kind { get; set; }
		public Style Style { get; set; }

		public override string ToString()
		{
			return Text;
		}
	}
}
