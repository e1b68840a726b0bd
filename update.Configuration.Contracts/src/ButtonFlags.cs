/*
 * Button state bits that can be combined; NoLabel shares the HideText bit, so testing either one
 * matches both.
 */
using System;

namespace update.Configuration.Contracts
{
	[Flags]
	public enum ButtonFlags
	{
		None = 0x00,
		Hidden = 0x01,
        Disabled = 0x02,
        OwnerDraw = 0x04,
        HideText = 0x08,
		HideInQuickView = 0x10,
		NoLabel = HideText,
	}
}
