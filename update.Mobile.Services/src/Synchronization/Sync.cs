/*
 * Writes one synchronization response for a mobile client as a single element on a channel writer,
 * with the sections chosen by the flags of a SyncRequest. Cache invalidation runs first, followed
 * by license info, data model, catalogs, configuration and record data, always in that order. The
 * client data model is fetched only when a section needs it and is reused by later sections once
 * fetched. ComposeSince turns a since string into a fixed-length run of digits.
 */
using System.Diagnostics;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Lib.Collections;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Mobile.Services.Content;
using update.Mobile.Services.Lib;
using update.Mobile.SynchronizationLogger;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Mobile.Services.Synchronization
{
    public class Sync
    {
        private readonly IConfiguration _configuration;
        private readonly IServiceLocator _services;

        public Sync(IServiceLocator services, IConfiguration configuration)
        {
            _configuration = configuration;
            _services = services;
        }

        /// <summary>
        /// Reads the "iPad" client data model through the configuration hierarchy; the last
        /// argument is true unless the "NoDataModelHierarchy" configuration value is a non-empty
        /// string. Each read calls the service again, which is why ToWriter keeps the result in a
        /// local.
        /// </summary>
        public ClientDataModel DataModel
        {
            get
            {
                return _services.Get<IConfigurationSession>().GetUnitService<IClientDataModelService>().GetDataModel("iPad",
                    UnitLookupOptions.ConfigurationHierarchy, string.IsNullOrEmpty(_configuration["NoDataModelHierarchy"]));
            }
        }

        public void ToWriter(IChannelWriter writer, SyncRequest request)
        {
            // Enterprise status defaults to false when no license service is registered, and only
            // the configuration writer uses it.
            var licenseService = _services.TryGet<ILicenseService>();
            var isEnterpriseVersion = licenseService != null ? licenseService.IsEnterpriseVersion : false;

            Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): Start!", request.Username));
            writer.WriteElementStart(null);
            ClientDataModel dataModel = null;

            // A full invalidation clears the application cache and refreshes everything; the
            // lighter flag is checked only when the full one is off and refreshes images only.
            // Both run before any section is written, so the sections see the refreshed
            // configuration.
            if (request.InvalidateFullCache)
            {
                Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): InvalidateFullCache", request.Username));
                _configuration.Application.InvalidateCache();
                _configuration.Refresh(RefreshOptions.All);
            }
            else if (request.InvalidateCache)
            {
                Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): InvalidateCache", request.Username));
                _configuration.Refresh(RefreshOptions.Images);
            }
            if (request.LicenseInfo)
            {
                Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): LicenseInfo", request.Username));
                var licenseInfoWriter = new LicenseInfoWriter(_services);
                licenseInfoWriter.Write(writer);
            }
            if (request.SyncDataModel)
            {
                Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): SyncDataModel", request.Username));
                // Each synced object is wrapped in sync-log start and finish calls; catalogs pass
                // their since value and the others pass null, and all finish with -1.
                SyncLogger.StartSyncObject(request.Username, "DataModel", null);
                var dataModelWriter = new DataModelWriter(_services);
                dataModel = DataModel;
                dataModelWriter.Write(writer, dataModel);
                SyncLogger.FinishSyncObject(request.Username, "DataModel", -1);
            }
            if (request.SyncCatalogs)
            {
                Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): SyncCatalogs", request.Username));
                SyncLogger.StartSyncObject(request.Username, "Catalogs", request.SyncCatalogsSince);
                var catalogsWriter = new CatalogsWriter(_services);
                // The data model is fetched here only if the data model section did not already
                // load it.
                if (dataModel == null)
                    dataModel = DataModel;
                catalogsWriter.Write(writer, dataModel, request.SyncCatalogsSince);
                SyncLogger.FinishSyncObject(request.Username, "Catalogs", -1);
            }
            if (request.SyncConfiguration)
            {
                Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): SyncConfiguration", request.Username));
                SyncLogger.StartSyncObject(request.Username, "Configuration", null);
                var configurationWriter = new ConfigurationWriter(_services, _configuration, isEnterpriseVersion);
                configurationWriter.Write(writer, request.ClientVersion);
                SyncLogger.FinishSyncObject(request.Username, "Configuration", -1);
            }

            if (request.SyncRecordData)
            {
                Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): SyncRecordData", request.Username));
                if (dataModel == null)
                    dataModel = DataModel;

                var recordDataWriter = new RecordDataWriter(_services, _configuration, dataModel, request.Username);
                // Record data has three modes, in priority order: continue a paged sync with the
                // next package, write the data sets named in the request, or write every offline
                // data set found in the configuration hierarchy. If that last lookup returns null,
                // nothing is written.
                if (request.ContinueSync)
                {
                    Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): ContinueSync", request.Username));
                    recordDataWriter.WriteNextPackage(writer);
                }
                else if (request.DataSets != null)
                {
                    Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): RecordIdentification={1}", request.Username, request.RecordIdentification));
                    recordDataWriter.Write(writer, request.DataSets, request.RecordIdentification);
                }
                else
                {
                    Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): GetUnits", request.Username));
                    var offlineDataSets = _services.Get<IConfigurationSession>().GetUnitService<IOfflineDataSetService>().GetUnits(UnitLookupOptions.ConfigurationHierarchy);
                    if (offlineDataSets != null)
                    {
                        Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): Writing data", request.Username));
                        recordDataWriter.Write(writer, offlineDataSets, request.RecordIdentification);
                    }
                }
            }

            // Closes the element opened at the start, so all sections written above are nested
            // inside it.
            writer.WriteElementEnd();
            Log.Current.Debug(LogFacilities.Sync, string.Format("Sync.ToWriter('{0}'): Finish!", request.Username));
        }

        /// <summary>
        /// Keeps only the ASCII digits of since and appends zeros until there are at least 17
        /// characters. Example: "12-34 56" gives "123456", and eleven zeros make
        /// "12345600000000000". An empty string gives seventeen zeros, and longer digit runs are
        /// not cut.
        /// </summary>
        public static string ComposeSince(string since)
        {
            var result = string.Empty;
            for (var i = 0; i < since.Length; i++)
            {
                var current = since[i];
                if (current >= '0' && current <= '9')
                    result += current;
            }

            while (result.Length < 17)
                result += "0";

            return result;

        }
    }

}
