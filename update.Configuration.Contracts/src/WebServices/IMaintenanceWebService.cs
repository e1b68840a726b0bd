/*
 * Declares the WCF service contract for maintenance work: importing and exporting templates,
 * updating the database schema, updating and listing catalogs, updating processes, and managing
 * solution packages. Every operation takes a session identifier string plus one typed request
 * object and returns its own typed response.
 */
namespace update.Configuration.Contracts.WebServices
{
   using System.ServiceModel;
   using update.Configuration.Contracts.Services;
   using update.Configuration.Contracts.Exceptions;
   
   /// <summary>
   /// The Namespace value becomes the XML namespace of every message in this contract, so changing
   /// it changes the wire format and breaks clients built against the old one.
   /// </summary>
   [ServiceContract(Namespace = "http://schema.update.com/configuration/services/operations")]
   public interface IMaintenanceWebService
   {
      #region Template Import/Export

      /// <summary>
      /// The FaultContract lets the service send a FaultException of ConfigurationFault as a typed
      /// fault that clients can catch; other exceptions do not reach clients as this type.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      ImportTemplateResponse ImportTemplate(string sessionId, ImportTemplateRequest request);

      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      ExportTemplateResponse ExportTemplate(string sessionId, ExportTemplateRequest request);

      #endregion

      #region Miscellaneous

      /// <summary>
      /// Follows the same sessionId-plus-request shape as the template operations.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      DatabaseSchemaUpdateResponse UpdateDatabaseSchema(string sessionId, DatabaseSchemaUpdateRequest request);

      #endregion

      #region Catalog Updates

      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      CatalogUpdateResponse UpdateCatalogs(string sessionId, CatalogUpdateRequest request);

      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      GetCatalogsResponse GetCatalogs(string sessionId, GetCatalogsRequest request);

      #endregion

      #region Process Updates

      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      ProcessUpdateResponse UpdateProcesses(string sessionId, ProcessUpdateRequest request);

      #endregion


      #region Solution Packages

      /// <summary>
      /// The package operations follow the same pattern, with one request and one response type per
      /// operation.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      ImportPackageResponse ImportPackage(string sessionId, ImportPackageRequest request);

      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      ExportPackageResponse ExportPackage(string sessionId, ExportPackageRequest request);

      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      GetPackagesResponse GetPackages(string sessionId, GetPackagesRequest request);

      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      UpdatePackageResponse UpdatePackage(string sessionId, UpdatePackageRequest request);

      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      AddToPackageResponse AddToPackage(string sessionId, AddToPackageRequest request);

      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      CreatePackageResponse CreatePackage(string sessionId, CreatePackageRequest request);

      /// <summary>
      /// Added or renamed operations only reach clients after they regenerate or update their
      /// proxies.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(ConfigurationFault))]
      DeletePackageResponse DeletePackage(string sessionId, DeletePackageRequest request);
      #endregion
   }
}
