using System;

namespace update.Configuration.Dao
{
	/// <summary>
	/// Bits of PORTAL_PAGE.flags: where an action template can be used.
	/// </summary>
	[Flags]
	internal enum ActionTemplateFlags
	{
		None = 0,
		Application = 1,
		Context = 2,
		Process = 4,
		ContextDataProvider = 8,
		LegacyUrl = 16
	}
}
