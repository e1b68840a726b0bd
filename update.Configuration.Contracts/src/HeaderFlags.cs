using System;

namespace update.Configuration.Contracts
{
    /// <summary>
    /// Contains flags that may be set in a <c>HeaderInfo</c> record (or related objects).
    /// </summary>
	[Flags]
	public enum HeaderFlags
	{
		/// <summary>
		/// There is no None member, so an empty value is simply 0.
		/// </summary>
		ButtonsInExtraLine = 0x01,
		Plain = 0x02,
		ButtonsWithText = 0x04,
		AlternateStyle = 0x08,
		FixedTabWidth = 0x10,
		PageHeaderStyle = 0x20,
		/// <summary>
		/// The two layout bits give four layouts; for example 0x40 | 0x80 is layout 3.
		/// </summary>
		RelatedViewLayout0 = 0x40,
		RelatedViewLayout1 = 0x80,
		Button2nd = ButtonsInExtraLine, NoBorder = Plain, ButtonWithText = ButtonsWithText,
		FixedSublistTabWidth = FixedTabWidth, PageHeader = PageHeaderStyle,
		SublistsAsTabs = RelatedViewLayout0, SublistsStacked = RelatedViewLayout1,
	}
}
