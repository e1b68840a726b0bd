/*
 * Names the messages sent through the life of a legacy form, from PreInitialize and Initialized to
 * Disposed. The codes run from 0 to 10 with 4 unused, and Initialized takes the zero value.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace update.Configuration.UnitServices.LegacyFormConversion {
[Flags]
[SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
internal enum LegacyFormMessages {
	Initialized = 0,
	TabDisplayed = 1,
	TabDestroyed = 2,
	Changed = 3,
	SubFormDisplayed = 5,
	SubFormDestroyed = 6,
	RequestData = 7,
	ApplyRecord = 8,
	Disposed = 9,
	PreInitialize = 10
}
}
