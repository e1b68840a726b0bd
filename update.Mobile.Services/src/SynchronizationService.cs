/*
 * Turns a mobile synchronization request into a SyncRequest and streams the result as JSON.
 * ProcessRequest first reads the client version and user name from the CRM session. It copies each
 * request flag whose value is exactly "true" into the request, then starts a sync log entry for
 * full or catalog syncs. Finally it gathers the requested data sets and hands everything to
 * Sync.ToWriter, which writes the whole response. The service keeps no state between calls and
 * reports itself as able to run asynchronously.
 */
using System;
using System.Globalization;
using update.Crm;
using update.Lib.Contracts;
using update.Lib.Logging;
using update.Mobile.Services.Lib;
using update.Mobile.Services.Synchronization;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.InfoAreaServices;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using update.Crm.Core.Contracts;
using update.Crm.BusinessObjects;
using update.Crm.Extensions;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Mobile.SynchronizationLogger;
using update.Mobile.Services.Extensions;

namespace update.Mobile.Services
{
    #region class SynchronizationService
    [Export(Name = "MobileService/Synchronization", Scope = "update/Application")]
    public sealed class SynchronizationService : IMobileService, IVersionedService
    {
        /// <summary>
        /// GetData(URL parametes)
        /// </summary>
        public void ProcessRequest(RequestContext context)
        {
            Log.Current.Debug(LogFacilities.Sync, "SynchronizationService.ProcessRequest()");

            MobileJsonWriter mobileJsonWriter = new MobileJsonWriter(context.Output);
            var sync = new Sync(context.Services, context.Configuration);
            var request = new SyncRequest();

            var session = context.Services.Get<ICrmBaseSession>();
            if (session != null && session.Properties.ContainsKey("CRMpadClientVersion")) {
                // The as cast leaves ClientVersion null when the stored property is not a Version.
                request.ClientVersion = session.Properties["CRMpadClientVersion"] as Version;
            }
            if (session != null && session.User != null)
            {
                request.Username = session.User.UserName;
            }

            Log.Current.Debug(LogFacilities.Sync, $"SynchronizationService.ProcessRequest('{request.Username}')");

            // License information is requested on every call, whatever the client sends.
            request.LicenseInfo = true;

            // Parameters are compared case-sensitively with "true", so "True" or "1" leaves a flag
            // off.
            if (context["SyncDataModel"] == "true")
            {
                Log.Current.Debug(LogFacilities.Sync, $"SynchronizationService.ProcessRequest('{request.Username}'): SyncDataModel");
                request.SyncDataModel = true;
            }

            if (context["SyncDataSetDefinition"] == "true")
            {
                Log.Current.Debug(LogFacilities.Sync, $"SynchronizationService.ProcessRequest('{request.Username}'): SyncDataSetDefinition");
                request.SyncDataSetDefinition = true;
            }

            // A full catalog sync wins over an incremental one; when both are sent,
            // SyncCatalogsSince stays null.
            if (context["SyncCatalogs"] == "true")
            {
                Log.Current.Debug(LogFacilities.Sync, $"SynchronizationService.ProcessRequest('{request.Username}'): SyncCatalogs");
                request.SyncCatalogs = true;
            }
            else if (context["SyncCatalogsIncremental"] == "true")
            {
                Log.Current.Debug(LogFacilities.Sync, $"SynchronizationService.ProcessRequest('{request.Username}'): SyncCatalogsIncremental");
                request.SyncCatalogs = true;
                // SyncCatalogsSince is null if the client omits it, and that later keeps this
                // request from being logged as a catalog sync.
                request.SyncCatalogsSince = context["SyncCatalogsSince"];
            }

            if (context["SyncConfiguration"] == "true")
            {
                Log.Current.Debug(LogFacilities.Sync, $"SynchronizationService.ProcessRequest('{request.Username}'): SyncConfiguration");
                request.SyncConfiguration = true;
            }

            if (context["InvalidateCache"] == "true")
            {
                Log.Current.Debug(LogFacilities.Sync, $"SynchronizationService.ProcessRequest('{request.Username}'): InvalidateCache");

                var configuration = context.Configuration;
                request.InvalidateCache = true;

                if (configuration != null)
                {
                    // With InvalidateCacheStrategy set to "ALL" in the configuration, every plain
                    // cache invalidation becomes a full one. InvalidateFullCache below can also
                    // set the full invalidation directly.
                    var s = configuration["InvalidateCacheStrategy"];
                    if (s != null && s == "ALL")
                    {
                        request.InvalidateFullCache = true;
                    }
                }
            }

            if (context["InvalidateFullCache"] == "true")
            {
                Log.Current.Debug(LogFacilities.Sync, $"SynchronizationService.ProcessRequest('{request.Username}'): InvalidateFullCache");
                request.InvalidateFullCache = true;
            }
            // Checking trigger for full Synchronization
            if ((request.SyncDataModel) && (request.SyncConfiguration) && (request.SyncCatalogs) && (request.InvalidateCache))
            {
                SyncLogger.StartSyncUser(request.Username, SyncLogType.FullSync);
            }
            else
            {
                if ((request.SyncCatalogs) && (request.SyncCatalogsSince != null))
                    SyncLogger.StartSyncUser(request.Username, SyncLogType.CatalogSync);
            }


            // A continuation request takes precedence and ignores the data set list and the
            // RecordIdentification and Since parameters.
            if (context["ContinueSyncRecordDataRequest"] == "true")
            {
                Log.Current.Debug(LogFacilities.Sync, $"SynchronizationService.ProcessRequest('{request.Username}'): ContinueSyncRecordDataRequest");
                request.ContinueSync = true;
                request.SyncRecordData = true;
            }
            else if (context["SyncRecordData"] == "true")
            {
                Log.Current.Debug(LogFacilities.Sync, $"SynchronizationService.ProcessRequest('{request.Username}'): SyncRecordData");
                request.SyncRecordData = true;

                String dataSetNameCount = context["DataSetNameCount"];
                if (!String.IsNullOrEmpty(dataSetNameCount))
                {
                    // Int32.Parse throws on a non-numeric count, while a zero or negative count
                    // yields an empty data set array.
                    Int32 count = Int32.Parse(dataSetNameCount);
                    var list = new List<SyncDataSetRequest>();

                    for (Int32 i = 0; i < count; i++)
                    {
                        // Data sets are numbered from zero, so DataSetNameCount=2 reads
                        // DataSetName0 and DataSetName1 together with Since0 and Since1. An empty
                        // name is skipped, and the entries after it keep their own indexes.
                        String dataSetName = context[String.Format(CultureInfo.InvariantCulture, "DataSetName{0}", i)];
                        Log.Current.Debug(LogFacilities.Sync, $"SynchronizationService.ProcessRequest('{request.Username}'): dataSetName={dataSetName}");
                        if (!String.IsNullOrEmpty(dataSetName))
                        {
                            // The since value is null when the matching SinceN parameter is
                            // missing.
                            list.Add(new SyncDataSetRequest(dataSetName, context[String.Format(CultureInfo.InvariantCulture, "Since{0}", i)]));
                        }
                    }//for

                    // The array is sized to the kept entries only, so DataSets has no slots for
                    // skipped names.
                    var array = new SyncDataSetRequest[list.Count];
                    list.CopyTo(array);
                    request.DataSets = array;
                }

                String recordIdentification = context["RecordIdentification"];
                if (!String.IsNullOrEmpty(recordIdentification))
                {
                    Log.Current.Debug(LogFacilities.Sync, $"SynchronizationService.ProcessRequest('{request.Username}'): recordIdentification={recordIdentification}");
                    request.RecordIdentification = recordIdentification;
                }

                String since = context["Since"];
                if (!String.IsNullOrEmpty(since))
                {
                    request.Since = since;
                }
            }

            // Everything written to context.Output comes from Sync.ToWriter; this method writes
            // nothing of its own.
            sync.ToWriter(mobileJsonWriter, request);
        }

        /// <summary>
        /// Supports Asynchronous execution
        /// </summary>
        public bool SupportsAsynchronousExecution
        {
            get { return (true); }
        }

        /// <summary>
        /// Version
        /// </summary>
        public String Version
        {
            get { return ("1.0"); }
        }

        /// <summary>
        /// VersionInfo
        /// </summary>
        public String VersionInfo
        {
            get { return (String.Empty); }
        }
    }
    #endregion
}
