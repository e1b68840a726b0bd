/*
 * Runs maintenance jobs against the configuration of the current session: database schema and
 * catalog updates, process and role updates, template and package import and export, and package
 * create, read, update, delete and add-to operations. Most methods build a worker object from the
 * request, run it, and return a response carrying the worker's result or a protocol made from its
 * log. The package methods call PackageTools directly instead. Every method reads Configuration,
 * Session or Services from SessionServiceBase, so Init must have set the session first. Import,
 * export and add-to-package pick a target configuration by the same rules: by id, by name through
 * IConfigurationInfoService, or the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Lib;
using update.Lib.Contracts;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Lib.Extensions;
using update.Configuration.Contracts.Maintenance;
using System.ServiceModel;
using update.Configuration.Services.Maintenance;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using System.IO;
using update.Lib.Contracts.Services;
using System.Xml;
using update.Lib.Xml;
using System.Globalization;
using System.Configuration;

namespace update.Configuration.Services
{
    ///<summary>
    /// service methods for maintenance tasks
    ///</summary>
    [Export(typeof(IMaintenanceService), Scope = "update/Session/Configuration")]
    sealed class MaintenanceService : SessionServiceBase, IMaintenanceService
    {
        ///<summary>
        /// Updates the database schema of a configuration
        ///</summary>
        public DatabaseSchemaUpdateResponse UpdateDatabaseSchema(DatabaseSchemaUpdateRequest request)
        {
            // The schema is built before the updater exists and is handed to it as its info areas.
            var schema = Services.Get<IDatabaseSchemaProvider>().BuildSchema();

            using (var updater = new DatabaseSchemaUpdater(Configuration))
            {
                // A request for TMP tables only clears UpgradeDatabase, so OnlyTMPTables = true
                // gives UpgradeDatabase = false.
                updater.UpgradeDatabase = !request.OnlyTMPTables;
                updater.InfoAreas = schema;
                updater.Execute();


                // refresh cache of various providers
                Session.Application.InvalidateCache();

                var response = new DatabaseSchemaUpdateResponse();
                // The protocol is taken from the updater's log inside the using block, before the
                // updater is disposed.
                response.Protocol = updater.Log.CreateProtocol();

                return response;
            }
        }


        ///<summary>
        /// executes catalog updates
        ///</summary>
        public CatalogUpdateResponse UpdateCatalogs(CatalogUpdateRequest request)
        {
            using (var updater = new CatalogUpdater(Configuration, request.Fixed))
            {
                // A SyncMode of 0 leaves the updater's own default in place; any other value is
                // cast to CatalogSyncMode.
                if (request.SyncMode != 0)
                    updater.SyncMode = (CatalogSyncMode)request.SyncMode;

                var response = new CatalogUpdateResponse();

                // When CatalogNrs is null or empty, no update runs and Catalogs stays null in the
                // response. For CatalogNrs {3, 7}, catalog 3 is updated first and stored in
                // Catalogs[0], then catalog 7 goes to Catalogs[1].
                if (request.CatalogNrs != null && request.CatalogNrs.Length > 0)
                {
                    response.Catalogs = new Catalog[request.CatalogNrs.Length];
                    int num = 0;
                    foreach (int catalogNr in request.CatalogNrs)
                    {
                        var catalog = updater.Update(catalogNr);
                        // A number listed twice is updated twice and appears twice in the result.
                        response.Catalogs[num++] = (Catalog)catalog;
                    }
                }

                return response;
            }
        }


        ///<summary>
        /// updates processes
        ///</summary>
        public ProcessUpdateResponse UpdateProcesses(ProcessUpdateRequest request)
        {
            // Unlike the schema and catalog updaters, this one is built from the session rather
            // than from the configuration.
            using (var updater = new CrmProcessUpdater(Session))
            {
                updater.UpdateProcesses = request.UpgradeProcesses;
                updater.UpdateRoles = request.UpgradeRoles;

                updater.UpgradeDatabase = !request.OnlyTMPTables;

                ICrmProcessProvider provider = Session.Services.Get<ICrmProcessProvider>();

                // Processes and roles are fetched from the provider only when their flag is set,
                // so a skipped part never queries the provider.
                if (updater.UpdateProcesses)
                    updater.Processes = provider.GetProcesses();

                if (updater.UpdateRoles)
                    updater.Roles = provider.GetRoles();

                updater.Execute();

                ProcessUpdateResponse response = new ProcessUpdateResponse();
                response.Protocol = updater.Log.CreateProtocol();

                return response;
            }
        }


        ///<summary>
        /// get catalogs from this configuration
        ///</summary>
        public GetCatalogsResponse GetCatalogs(GetCatalogsRequest request)
        {
            using(var updater = new CatalogUpdater(Configuration, request.Fixed))
            {
                // The configuration's data and data source are refreshed before the catalogs are
                // read.
                Configuration.Refresh(RefreshOptions.Data | RefreshOptions.DataSource);

                updater.AllCatalogs = request.AllCatalogs;

                // Each read catalog is cast to the Catalog contract type, in the order the
                // collection's Values yields them.
                var catalogs = updater.ReadCatalogs().Values.Select(catalog => (Catalog)catalog).ToArray();

                var response = new GetCatalogsResponse();
                response.Catalogs = catalogs;
                return response;
            }
        }


        ///<summary>
        /// Imports a template
        ///</summary>
        public ImportTemplateResponse ImportTemplate(ImportTemplateRequest request)
        {
            // parse xml and validate
            using (XmlTextReader reader = new XmlTextReader(new StringReader(request.Xml)))
            {
                // With no resolver, the reader does not fetch external resources referenced by the
                // XML.
                reader.XmlResolver = null;
                // Moves past the declaration, comments and whitespace to the root element before
                // the importer reads.
                reader.MoveToContent();

                var updater = new TemplateImporter(Configuration, reader)
                                  {
                                      KeepTempTables = request.KeepTempTables,
                                      DeleteInvalidTextReferences = request.DeleteInvalidTextReferences
                                  };

                // Called before Execute, so an exception from it stops the import before Execute
                // runs.
                updater.AssertConfigurationsExist();

                updater.Execute();

                return new ImportTemplateResponse { Protocol = updater.Log.CreateProtocol()};
            }
        }


        ///<summary>
        /// exports to an template
        ///</summary>
        public ExportTemplateResponse ExportTemplate(ExportTemplateRequest request)
        {
            // A null or empty ConfigurationUri array is rejected up front.
            if (request.ConfigurationUri == null || request.ConfigurationUri.Length == 0)
                throw new ArgumentException("no ConfigurationUri selected");

            IConfiguration config;
            // With sub-configurations included, exactly one URI is allowed and its configuration
            // becomes the export root; otherwise the root is the session's own configuration.
            if (request.IncludeSubConfigurations)
            {
                if (request.ConfigurationUri.Length != 1)
                    throw new ArgumentException("Length of ConfigurationUri array must be 1 if IncludeSubConfigurations is set");

                config = ConfigurationUriToConfig(request.ConfigurationUri[0]);
            }
            else
                config = Configuration;

            // With IsBase set, the root is replaced by its base configuration, and the child
            // configurations below get the same treatment.
            if(request.IsBase)
                config = config.CreateBaseConfiguration();

            // The exporter needs the concrete Configuration type, so a different IConfiguration
            // implementation would fail this cast.
            var updater = new TemplateExporter((Configuration)config, request.TemplateName);

            // configurations to be exported
            if (!request.IncludeSubConfigurations)
            {
                // Example: URIs {"A", "B"} without sub-configurations export children A and B
                // under the session configuration, and ExcludeCurrentConfiguration leaves the
                // session configuration itself out. The query is lazy; ToList below resolves every
                // URI, so an unknown one throws there.
                var childConfigs =
                    from uri in request.ConfigurationUri
                    let childConfig = ConfigurationUriToConfig(uri)
                    select request.IsBase 
                        ? childConfig.CreateBaseConfiguration()
                        : childConfig;

                updater.ChildConfigurations = childConfigs.ToList();
                updater.ExcludeCurrentConfiguration = true;
            }

            // The XML is collected in memory.
            StringWriter outputWriter = new StringWriter(CultureInfo.CurrentCulture);

            // The XmlTextWriter is disposed before the string is read below, which flushes all
            // output into outputWriter.
            using (var writer = new XmlTextWriter(outputWriter))
            {
                updater.Execute(writer);
            }

            ExportTemplateResponse response = new ExportTemplateResponse();
            response.Xml = outputWriter.ToString();
            response.Protocol = updater.Log.CreateProtocol();

            return response;
        }


        ///<summary>
        /// imports a package
        ///</summary>
        public ImportPackageResponse ImportPackage(ImportPackageRequest request)
        {
            var response = new ImportPackageResponse();

            ConfigurationApplication application = Configuration.Application;

            IConfiguration config;
            // A positive id, or id 0 with no name, selects by id. Id 0 with an empty name calls
            // GetConfiguration(0, ...). Id -1 with an empty name takes the current configuration.
            // Id -1 with name "X" looks up "X". Id 5 with name "X" uses id 5 and ignores the name.
            if (request.TargetConfigurationId > 0 || request.TargetConfigurationId == 0 && String.IsNullOrEmpty(request.TargetConfigurationName))
            {
                config = application.GetConfiguration(request.TargetConfigurationId, Configuration.Language);
                // A missing id is reported as an ArgumentException on the request.
                if (config == null)
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Configuration with id {0} not found.", request.TargetConfigurationId), "request");
            }
            else if (String.IsNullOrEmpty(request.TargetConfigurationName))
            {
                config = Configuration;
            }
            else
            {
                var configurationInfo =
                    application.CreateUnitService<IConfigurationInfoService>(Configuration).GetUnit(
                        request.TargetConfigurationName);
                if (configurationInfo == null)
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                        "Configuration with name {0} not found.", request.TargetConfigurationName), "request");

                // we really want a different instance here!
                config = Configuration.Application.GetConfiguration(configurationInfo.Id, Configuration.Language);
            }


            // parse xml and validate
            using (XmlTextReader reader = new XmlTextReader(new StringReader(request. Xml)))
            {
                // As in ImportTemplate, external resources are not resolved, and the reader is
                // placed on the root element.
                reader.XmlResolver = null;
                reader.MoveToContent();

                // OnlyDefinition is passed through as ImportOnlyDefinition.
                var updater = new PackageImporter((Configuration)config, reader)
                                  {
                                      KeepTempTables = request.KeepTempTables,
                                      ImportOnlyDefinition = request.OnlyDefinition
                                  };

                updater.Execute();

                response.Protocol = updater.Log.CreateProtocol();

                return response;
            }
        }

        ///<summary>
        /// exports a package
        ///</summary>
        public ExportPackageResponse ExportPackage(ExportPackageRequest request)
        {
            if (String.IsNullOrEmpty(request.PackageName))
                throw new ArgumentException("no PackageName selected");

            IConfiguration config;
            ConfigurationApplication application = Configuration.Application;
            // The source is chosen by the same id and name rules as in ImportPackage, but a
            // missing configuration raises ConfigurationUnitNotFoundException instead of
            // ArgumentException.
            if(request.SourceConfigurationId > 0 || request.SourceConfigurationId == 0 && String.IsNullOrEmpty(request.SourceConfigurationName))
            {
                config = Configuration.Application.GetConfiguration(request.SourceConfigurationId, Configuration.Language);
                if(config == null)
                    throw new ConfigurationUnitNotFoundException(String.Format(CultureInfo.InvariantCulture,
                        "A configuration with id {0} does not exist.", request.SourceConfigurationId));
            }
            else if (String.IsNullOrEmpty(request.SourceConfigurationName))
            {
                config = Configuration;
            }
            else
            {
                var configInfo =
                    application.CreateUnitService<IConfigurationInfoService>(Configuration).GetUnit(request.SourceConfigurationName);

                if (configInfo == null)
                    throw new ConfigurationUnitNotFoundException(String.Format(CultureInfo.InvariantCulture,
                        "A configuration named {0} does not exist.", request.SourceConfigurationName));

                config = Configuration.Application.GetConfiguration(configInfo.Id, Configuration.Language);
            }
             
            
            // The exporter takes the concrete Configuration type, so the resolved configuration is
            // cast.
            PackageExporter exporter = new PackageExporter((Configuration)config, request.PackageName);

            StringWriter outputWriter = new StringWriter(CultureInfo.CurrentCulture);

            // Disposing the XML writer flushes it, so the string read below is complete.
            using (var writer = new XmlTextWriter(outputWriter))
            {
                exporter.Execute(writer);
            }

            var response = new ExportPackageResponse
                               {
                                   Xml = outputWriter.ToString(),
                                   Protocol = exporter.Log.CreateProtocol()
                               };

            return response;
        }


        ///<summary>
        /// Retrieves all packages or a single package by name
        ///</summary>
        public GetPackagesResponse GetPackages(GetPackagesRequest request)
        {
            ICollection<Package> packages;

            // Without a name, every package is read with IncludePackageUnits honoured; with a
            // name, one package is read and IncludePackageUnits is not used.
            if (String.IsNullOrEmpty(request.PackageName))
            {
                packages = PackageTools.ReadPackagesConfigurationIndependent(Configuration, request.IncludePackageUnits);
            }
            else
            {
                packages = new[] { PackageTools.ReadPackage(Configuration, request.PackageName) };
            }

            // Both branches yield a collection that is copied to an array for the response.
            return new GetPackagesResponse { Packages = packages.ToArray() };
        }

        ///<summary>
        /// Updates a package and/or its package units
        ///</summary>
        public UpdatePackageResponse UpdatePackage(UpdatePackageRequest request)
        {
            // A null Package is reported against the request parameter, with the member name as
            // the message.
            if(request == null) throw new ArgumentNullException("request");
            if(request.Package == null) throw new ArgumentNullException("request", "UpdatePackageRequest.Package");

            // PackageTools.UpdatePackage gets no configuration; the package is then read back from
            // the session configuration by its UnitId, so the response shows the stored state.
            PackageTools.UpdatePackage(request.Package, request.UpdatePackageUnits);

            return new UpdatePackageResponse {Package = PackageTools.ReadPackage(Configuration, request.Package.UnitId)};
        }

        
        ///<summary>
        /// Creates a package
        ///</summary>
        public CreatePackageResponse CreatePackage(CreatePackageRequest request)
        {
            if (request == null) throw new ArgumentNullException("request");
            if (request.Package == null) throw new ArgumentNullException("request", "UpdatePackageRequest.Package");

            // After creation, the package is read back using the UnitId on the request's package
            // object.
            PackageTools.CreatePackage(Configuration, request.Package);

            return new CreatePackageResponse{Package = PackageTools.ReadPackage(Configuration, request.Package.UnitId)};
        }


        ///<summary>
        /// Deletes a package 
        ///</summary>
        public DeletePackageResponse DeletePackage(DeletePackageRequest request)
        {
            if (request == null) throw new ArgumentNullException("request");

            // Success is whatever PackageTools.DeletePackage reports.
            var success = PackageTools.DeletePackage(request.PackageId);

            return new DeletePackageResponse {Success = success};
        }


        ///<summary>
        /// Adds units to a package
        ///</summary>
        public AddToPackageResponse AddToPackage(AddToPackageRequest request)
        {
            var response = new AddToPackageResponse();
            if (request.Package == null) throw new ArgumentNullException("request", "AddToPackageRequest.Package");
            if (request.UnitsToAdd == null) throw new ArgumentNullException("request", "AddToPackageRequest.UnitsToAdd");

            IConfiguration container;

            // A positive id, or id 0 with no name, selects by id. When the id matches the session
            // configuration, that instance is reused instead of a new one being fetched.
            if (request.Package.ConfigurationId > 0 ||
                request.Package.ConfigurationId == 0 && String.IsNullOrEmpty(request.Package.ConfigurationName))
            {
                if (this.Configuration.Id != request.Package.ConfigurationId)
                {
                    container = Configuration.Application.GetConfiguration(request.Package.ConfigurationId,
                        Configuration.Language);
                    if (container == null)
                        throw new ArgumentException(
                            String.Format(CultureInfo.InvariantCulture,
                                "The configuration with id {0} was not found.",
                                request.Package.ConfigurationId), "request");
                }
                else
                {
                    container = Configuration;
                }
            }
            else if (String.IsNullOrEmpty(request.Package.ConfigurationName) ||
                     Configuration.Name == request.Package.ConfigurationName)
            {
                container = Configuration;
            }
            else
            {
                // Any other name is looked up; an unknown name raises ArgumentException.
                var configurationInfo =
                    Configuration.Application.CreateUnitService<IConfigurationInfoService>(Configuration).GetUnit(
                        request.Package.ConfigurationName);
                if (configurationInfo == null)
                    throw new ArgumentException(
                        String.Format(CultureInfo.InvariantCulture, "The configuration named '{0}' was not found.",
                            request.Package.ConfigurationName), "request");

                container = Configuration.Application.GetConfiguration(configurationInfo.Id, Configuration.Language);
            }

            int packageId;
            // A negative UnitId, or 0 with a name, finds the package by name in the chosen
            // container. UnitId 0 with name "P" uses GetPackageId(container, "P"). UnitId 12 uses
            // 12 directly. UnitId 0 with no name uses 0.
            if (request.Package.UnitId < 0 || request.Package.UnitId == 0 && !String.IsNullOrEmpty(request.Package.UnitName))
            {
                packageId = PackageTools.GetPackageId(container, request.Package.UnitName);
            }
            else
            {
                packageId = request.Package.UnitId;
            }

            // Units are added one at a time in request order, each with a null third argument.
            foreach (var unit in request.UnitsToAdd)
            {
                PackageTools.AddToPackage(packageId, unit, null);
            }

            // The package is read back from the container, not from the session configuration.
            response.Package = PackageTools.ReadPackage(container, packageId);

            return response;
        }

        /// <summary>
        /// Resolves a name to a configuration in the session's language. The URI string itself is
        /// used as the configuration name.
        /// </summary>
        private IConfiguration ConfigurationUriToConfig(string configurationUri)
        {
            if (configurationUri == null) throw new ArgumentNullException("configurationUri");

            var configName = configurationUri;

            ConfigurationInfo configInfo =
                Configuration.Application.CreateUnitService<IConfigurationInfoService>(Configuration).GetUnit(
                    configName);

            IConfiguration config = null;
            // The configuration is loaded by id only when the name lookup found an entry.
            // Otherwise config stays null and the exception below is thrown.
            if (configInfo != null)
            {
                config = Configuration.Application.GetConfiguration(configInfo.Id, Configuration.Language);
            }

            // A failed name lookup and a failed load by id both end in the same ArgumentException.
            if (config == null)
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "The configuration '{0}' (uri = '{1}') was not found.", configName, configurationUri),
                    "configurationUri");
            return config;
        }
    }
}
