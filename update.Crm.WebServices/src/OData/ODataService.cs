/*
 * Hosts a read-only OData endpoint over ODataContext and supplies its own metadata and query
 * providers. The data service runtime asks GetService for a provider type. GetService forwards to
 * TryGet and then TryCreate, which creates each of the two providers on first request and caches
 * it on this service instance. The query provider is built from whichever metadata provider is
 * cached at that moment, so the metadata provider has to be created first. Exceptions are logged
 * before the base class handles them.
 */
namespace update.Crm.WebServices.OData {
    using System;
    using System.ServiceModel.Activation;
    using update.Crm.Contracts.Collections;
    using update.Crm.Contracts.Data;
    using update.Lib.ComponentModel;
    using update.Lib.Contracts.Services;
    using System.Data.Services.Providers;
    using System.Data.Services;
    using update.Crm.Extensions;
    using update.Lib.Logging;
    using update.Lib.Extensions;

    /// <summary>
    /// The business object tag of a OData service methods
    /// </summary>
    public class BusinessObjectTag {
        /// <summary>
        /// Gets or sets the resultset to resolve the business object.
        /// </summary>
        /// <value>The resultset.</value>
        public IQueryResultSet ResultSet { get; set; }


        /// <summary>
        /// Gets or sets the row to resolve the business object.
        /// </summary>
        /// <value>The row.</value>
        public IResultSetRow Row { get; set; }

    }

    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class CrmDataService : DataService<ODataContext>, IServiceLocator, IServiceProvider {
        /// <summary>
        /// Created on first request in TryCreate and reused for the lifetime of this service
        /// instance.
        /// </summary>
        private IDataServiceMetadataProvider _metadata;
        /// <summary>
        /// Created on first request and built from the _metadata value present at that time.
        /// </summary>
        private IDataServiceQueryProvider _query;

        public object GetService(Type serviceType) {
            // The creation policy passed here has no effect, because TryGet ignores it and always
            // goes through TryCreate.
            return TryGet(serviceType, ServiceCreationPolicy.None);
        }

        public object TryGet(ServiceId serviceId, ServiceCreationPolicy creationPolicy) {
            return TryCreate(serviceId);
        }

        public object TryCreate(ServiceId serviceId) {
            // Only the metadata and query provider types are recognised; any other service id
            // yields null.
            if (serviceId.Equals(typeof(IDataServiceMetadataProvider))) {
                if (this._metadata == null) {
                    this._metadata = this.CreateMetadataProvider();
                }
                return this._metadata;
            }
            if (serviceId.Equals(typeof(IDataServiceQueryProvider))) {
                if (this._query == null) {
                    this._query = this.CreateQueryProvider();
                }
                return this._query;
            }
            return null;
        }

        /// <summary>
        /// Does nothing, so instances passed here get no services injected.
        /// </summary>
        public void Compose(object instance) {
            // nop
        }

        public IDataServiceMetadataProvider CreateMetadataProvider() {
            return new DataServiceMetadataProvider();
        }

        public IDataServiceQueryProvider CreateQueryProvider() {
            // The cast requires the cached metadata provider to be the concrete
            // DataServiceMetadataProvider; if none was created yet, null is passed on.
            return new DataServiceQueryProvider((DataServiceMetadataProvider)this._metadata);
        }

        public static void InitializeService(IDataServiceConfiguration config) {
            config.UseVerboseErrors = false;
            // Grants read access to every entity set and service operation and grants no write
            // rights.
            config.SetEntitySetAccessRule("*", EntitySetRights.AllRead);
            config.SetServiceOperationAccessRule("*", ServiceOperationRights.AllRead);

            ((DataServiceConfiguration)config).DataServiceBehavior.MaxProtocolVersion = System.Data.Services.Common.DataServiceProtocolVersion.V2;
        }

        protected override void HandleException(HandleExceptionArgs args) {
            // Logs the exception first; the base class then builds the response. With
            // UseVerboseErrors off, exception details are not added to that response.
            Log.Current.Write(LogFacilities.Default, LogLevel.Error, "OData service call failed with an exception.", args.Exception);
            base.HandleException(args);
        }
    }
}
