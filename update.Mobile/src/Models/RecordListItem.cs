/*
 * One record in a list: its uid, plain text or text spans, a style and an image.
 */
using System.Collections.Generic;
using update.Crm.Contracts;

namespace update.Mobile.Models
{
	public class RecordListItem : ITextOrSpans
	{
		public RecordUid Uid { get; set; }
		public string Text { get; set; }
		public IList<ITextSpan> TextSpans { get; set; }
		public string Style { get; set; }
		public string Image { get; set; }
	}
}
