/*
 * Writes an items array of key and text pairs for configurations, taken from the
 * FieldControlEditor.Configurations web config parameter, which is fetched through the session's
 * web config parameter unit service. The array is opened before that lookup and both branches
 * write their items inside it.
 */
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Configuration.Web.DataSources
{
    /// <summary>
    /// Lists configurations the user may switch to when editing field controls.
    /// </summary>
    [Export(Name = "DataSource/MODIFYCONFIGURATIONS")]
    public class ModifyConfigurationsDataSource : IFeedDataSource
    {
        public void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request)
        {
            // Get session
            var session = services.Get<IConfigurationSession>();
            var configuration = session.Configuration;

            writer.WriteArrayStart("items");
            // A null result here is what picks the single-item branch below.
            var configParam = session.GetUnitService<IWebConfigParameterService>().
                GetUnit<WebConfigParameter>("FieldControlEditor.Configurations");
            // Without the parameter the list holds only the current configuration, with empty
            // text.
            if (configParam != null)
            {
                // The list is built from the parameter together with the session's current
                // configuration.
                foreach (var cfg in configParam.GetConfigurationList(configuration))
                {
                    writer.WriteElementStart("item");
                    // Keys are unit ids and texts are the configuration labels.
                    writer.Write("key", cfg.UnitId);
                    writer.Write("text", cfg.Label);
                    writer.WriteElementEnd();
                }
            }
            else
            {
                writer.WriteElementStart("item");
                // The fallback uses the configuration's Id as its key.
                writer.Write("key", configuration.Id);
                writer.Write("text", string.Empty);
                writer.WriteElementEnd();
            }
            // Closes the array for either branch.
            writer.WriteArrayEnd();
        }
    }
}
