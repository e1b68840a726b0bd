/*
 * Text span whose text comes from the constructor and whose kind is always Separator; ToString
 * returns the text.
 */
namespace update.Mobile.Models
{
	public class SeparatorTextSpan : ITextSpan
	{
		public SeparatorTextSpan( string text )
		{
			Text = text;
		}

		public string Text { get; set; }
		public TextSpanKind Kind
		{
			get
			{
				return TextSpanKind.Separator;
			}
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
