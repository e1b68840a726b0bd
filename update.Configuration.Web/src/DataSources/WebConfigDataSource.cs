/*
 * Feeds the allowed values of a web configuration parameter as key/text items. The parameter unit
 * is named by the request parameters, except when the request came in under the SEPARATORS source
 * name, which always reads the fixed control-file separator unit. Character parameters take their
 * values from the configuration setting named by the unit, and other parameters take them from the
 * unit's option list.
 */
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Configuration.Web.DataSources
{
    [Export(Name = "DataSource/WEBCONFIG")]
    [Export(Name = "DataSource/SEPARATORS")]
    public class WebConfigDataSource : IFeedDataSource
    {
        public void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request)
        {
            var session = services.Get<IConfigurationSession>();

            string configName;
            // This data is cannot be possibly "special" as source name
            // it is constant. So we take the parameter always, when it is not
            // constant, we can leave source name alone
            if (request.Source == "SEPARATORS")
            {
                configName = "Marketing.ControlFileSeparators";
            }
            else
            {
                configName = request.Parameters;
            }

            writer.WriteArrayStart("items");
            // An unknown unit still yields an empty but closed items array.
            var config = session.GetUnit<WebConfigParameter>(configName);
            if (config != null)
            {
                if (config.Type == "Character")
                {
                    var chars = session.Configuration[config.Name];
                    if (!string.IsNullOrEmpty(chars))
                    {
                        // Each comma-separated piece serves as both key and text, so a setting of
                        // "a,b" gives two items, a and b.
                        foreach (var ch in chars.Split(new[] { ',' }))
                        {
                            writer.WriteElementStart("item");
                            writer.Write("key", ch);
                            writer.Write("text", ch);
                            writer.WriteElementEnd();
                        }
                    }
                }
                else
                {
                    // A missing option list is treated as empty, and an option whose label yields
                    // no text is shown by its value.
                    foreach (var entry in config.Options ?? new WebConfigOption[0])
                    {
                        writer.WriteElementStart("item");
                        writer.Write("key", entry.Value);
                        writer.Write("text", entry.Label.GetText() ?? entry.Value);
                        writer.WriteElementEnd();
                    }
                }
            }
            writer.WriteArrayEnd();
        }
    }
}
