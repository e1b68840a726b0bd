using System;

namespace update.Configuration.Services.Maintenance
{
	/// <summary>
	/// Bits of PORTAL_PROCESS_DEP.flags.
	/// </summary>
	[Flags]
	internal enum CrmProcessDependencyFlags
	{
		None = 0,
		ReadOnly = 1
	}
}
