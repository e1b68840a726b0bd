/*
 * Writes the action-template designer's client model as a JSON root variable named model. The
 * model holds the query-string mode, an entities array with one actionTemplate element per
 * template found along the session's configuration hierarchy, and the list of configurations.
 */
namespace update.Configuration.Designer.Pages
{
    using System.Diagnostics.CodeAnalysis;
    using update.Configuration.Contracts;
    using update.Configuration.Dao;
    using update.Configuration.Entities;
    using update.Configuration.Extensions;
    using update.Web.Base.Channels;
    using update.Web.Base.Channels.FeedWriters;

    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public class ActionTemplates : DesignerPage
    {
        protected void WriteScripts()
        {
            using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
            {
                var mode = Request.QueryString.GetString("mode");

                var configurationInfoDao = CreateDao<ConfigurationInfoDao>();
                var templateDao = CreateDao<ActionTemplateDao>();

                writer.WriteElementStart("model");
                writer.Write("mode", mode);

                // A null result from Find becomes an empty collection, so the entities array is
                // still written, just with no items.
                var templates = templateDao.Find(Session.ConfigurationHierarchy) ?? EntityCollection.Create<Entities.ActionTemplate>();

                var configurations = configurationInfoDao.Find();

                writer.WriteArrayStart("entities");
                // Each template yielded by SortDistinctHierarchical becomes its own actionTemplate
                // element, in the order that extension returns them.
                foreach (var actionTemplate in templates.SortDistinctHierarchical())
                {
                    ChannelTools.Serialize(writer, "actionTemplate", actionTemplate, null);
                }

                writer.WriteArrayEnd();
                ChannelTools.Serialize(writer, "configurations", configurations, null);

                // Closes the model element opened above; the using block then disposes the writer.
                writer.WriteElementEnd();
            }
        }
    }
}
