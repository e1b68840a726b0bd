/*
 * Combines invalidation actions as bit flags, so PurgeCache plus RefreshConfiguration gives 3.
 */
using System;

namespace update.Configuration.UnitServices.Commands {
[Flags]
public enum InvalidationFlags {
	None = 0,
	PurgeCache = 1 << 0,
	RefreshConfiguration = 1 << 1,
	InvalidateSourceConfiguration = 1 << 2
}
}
