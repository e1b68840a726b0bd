/*
 * Maintenance operations in request and response form: importing and exporting templates, updating
 * the database schema, updating and reading catalogs, updating processes, and managing packages
 * through import, export, listing, update, adding to a package, creation and deletion. Each
 * operation takes one request object and returns its own response type.
 */
namespace update.Configuration.Contracts.Services
{
	public interface IMaintenanceService
	{
		ImportTemplateResponse ImportTemplate(ImportTemplateRequest request);
		ExportTemplateResponse ExportTemplate(ExportTemplateRequest request);
		DatabaseSchemaUpdateResponse UpdateDatabaseSchema(DatabaseSchemaUpdateRequest request);
		CatalogUpdateResponse UpdateCatalogs(CatalogUpdateRequest request);
		GetCatalogsResponse GetCatalogs(GetCatalogsRequest request);
		ProcessUpdateResponse UpdateProcesses(ProcessUpdateRequest request);
		ImportPackageResponse ImportPackage(ImportPackageRequest request);
		ExportPackageResponse ExportPackage(ExportPackageRequest request);
		GetPackagesResponse GetPackages(GetPackagesRequest request);
		UpdatePackageResponse UpdatePackage(UpdatePackageRequest request);
		AddToPackageResponse AddToPackage(AddToPackageRequest request);
		CreatePackageResponse CreatePackage(CreatePackageRequest request);
		DeletePackageResponse DeletePackage(DeletePackageRequest request);
	}
}
