/*
 * Selects what a template import works on; Configurations is zero and therefore the default.
 */
namespace update.Configuration.Services.Maintenance {
internal enum TemplateImporterMode {
	Configurations,
	Package,
	PackageDefinition
}
}
