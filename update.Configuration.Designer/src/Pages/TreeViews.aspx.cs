/*
 * Writes a model script variable listing all tree views in the session's configuration hierarchy
 * and, as infoAreas, the tables of its vertical. A null result from either lookup is replaced by
 * an empty collection, so both keys are always written.
 */
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Web.Json;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using JsonWriter = update.Web.Base.Channels.FeedWriters.JsonWriter;

namespace update.Configuration.Designer.Pages
{
	public partial class TreeViews : DesignerPage
	{
		protected void WriteScript()
		{
			using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
				var config = Session.ConfigurationHierarchy;

				writer.WriteElementStart("model");
				{
					var treeViews = CreateDao<TreeViewDao>().Find(config) ?? EntityCollection.Create<Entities.TreeView>();
					writer.Serialize("treeViews", treeViews);

					var containers = CreateDao<TableDao>().FindInVertical(config.VerticalId, false) ?? EntityCollection.Create<Table>();
					writer.Serialize("infoAreas", containers);
				}
				writer.WriteElementEnd();
			}
		}
	}
}
