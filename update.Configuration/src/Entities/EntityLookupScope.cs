/*
 * Says where an entity lookup may search: this configuration, its parent, or both.
 */
namespace update.Configuration.Entities {
internal enum EntityLookupScope {
	None = 0,
	ThisConfigurationOnly = 1,
	ThisOrParentConfiguration = 2,
	ParentConfigurationOnly = 3,
	/// <summary>
	/// ConfigAndBase and Hierarchy share the value 2 with ThisOrParentConfiguration, so all three
	/// compare equal.
	/// </summary>
	ConfigAndBase = 2,
	Hierarchy = 2
}
}
