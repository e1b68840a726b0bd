/*
 * Action bits that can be combined; OnlyPadClient and OnlyMobileClient reuse the NotSupportedInPad
 * and NotSupportedInMobile bits.
 */
using System;

namespace update.Configuration.Contracts
{
	[Flags]
	public enum ActionFlags
	{
		None = 0x00,
		EndProcess = 0x01,
        ArgumentsAsObject = 0x02,
        Deprecated = 0x04,
		NotSupportedInPad = 0x100,
		NotSupportedInMobile = 0x200,
		NoHandler = 0x08,
		Unpromotable = 0x20000,
		OnlyPadClient = NotSupportedInPad,
		OnlyMobileClient = NotSupportedInMobile,
	}
}
