/*
 * Header button bits that can be combined, the same values as ButtonFlags but without NoLabel.
 */
using System;

namespace update.Configuration.Contracts
{
	[Flags]
	public enum HeaderButtonFlags
	{
		None = 0x00,
		Hidden = 0x01,
        Disabled = 0x02,
        OwnerDraw = 0x04,
        HideText = 0x08,
		HideInQuickView = 0x10,
	}
}
