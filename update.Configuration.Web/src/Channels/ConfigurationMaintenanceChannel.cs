/*
 * Runs maintenance operations as channel methods: each one gets the maintenance service from
 * Services, hands the caller's request to it unchanged, and feeds the response to the channel
 * writer. The methods share no state and need no calling order.
 */
using System.CodeDom.Compiler;
using update.Configuration.Contracts.Services;
using update.Configuration.Web.Extensions;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Web.Channels
{
    [Channel]
    public class ConfigurationMaintenanceChannel : Channel
    {
        #region maintenance channel methods

        [ChannelMethod]
        public void UpdateDatabaseSchema(IChannelWriter writer, DatabaseSchemaUpdateRequest request)
        {
            // The service is looked up on every call rather than kept in a field, so the channel
            // holds no state between requests.
            var maintenanceService = Services.Get<IMaintenanceService>();
            var response = maintenanceService.UpdateDatabaseSchema(request);

            response.Feed(writer);
        }

        [ChannelMethod]
        public void UpdateCatalogs(IChannelWriter writer, CatalogUpdateRequest request)
        {
            var maintenanceService = Services.Get<IMaintenanceService>();
            var response = maintenanceService.UpdateCatalogs(request);

            // Only the first returned catalog is fed. When Catalogs is null, or its first entry is
            // null, nothing is written to the channel.
            var catalog = response.Catalogs != null ? response.Catalogs[0] : null;
            if (catalog != null)
            {
                catalog.Feed(writer);
            }
        }

        [ChannelMethod]
        public void GetCatalogs(IChannelWriter writer, GetCatalogsRequest request)
        {
            var maintenanceService = Services.Get<IMaintenanceService>();
            var response = maintenanceService.GetCatalogs(request);

            response.Feed(writer);
        }

        [ChannelMethod]
        public void UpdateProcesses(IChannelWriter writer, ProcessUpdateRequest request)
        {
            var maintenanceService = Services.Get<IMaintenanceService>();
            var response = maintenanceService.UpdateProcesses(request);

            response.Feed(writer);
        }
        #endregion
    }
}
