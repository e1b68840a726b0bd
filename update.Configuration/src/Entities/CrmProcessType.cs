/*
 * Classifies a CRM process entry as a role or a process, with None as the zero default.
 */
namespace update.Configuration.Entities {
internal enum CrmProcessType {
	None = 0,
	Role = 1,
	Process = 2
}
}
