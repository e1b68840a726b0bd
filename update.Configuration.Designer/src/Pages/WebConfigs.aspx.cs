/*
 * Writes the web configuration page's client model as JSON to the response: parameters, parameter
 * values, layouts and types of the session's configuration hierarchy, each serialized under its
 * own key inside a single model element.
 */
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
	public partial class WebConfigs : DesignerPage
	{
		protected void WriteScript()
		{
			using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
                writer.WriteElementStart("model");

                // Each query result falls back to an empty collection so every key is always an
                // array on the client.
                var parameters = CreateDao<WebConfigParameterDao>().Find(Session.ConfigurationHierarchy, null) ?? EntityCollection.Create<Entities.WebConfigParameter>();
                writer.Serialize("webConfigs", parameters);

                var values = CreateDao<WebConfigParameterValueDao>().Find(Session.ConfigurationHierarchy, null) ?? EntityCollection.Create<WebConfigParameterValue>();
                writer.Serialize("values", values);

                var layouts = CreateDao<WebConfigLayoutDao>().Find(Session.ConfigurationHierarchy, null) ?? EntityCollection.Create<Entities.WebConfigLayout>();
                writer.Serialize("webConfigLayouts", layouts);

			    // Unlike the three queries above, the type lookup takes only the hierarchy and no
			    // second argument.
			    var webConfigTypes = CreateDao<WebConfigTypeDao>().Find(Session.ConfigurationHierarchy) ?? EntityCollection.Create<WebConfigType>();
                writer.Serialize("webConfigTypes", webConfigTypes);
				
                // Closes the model element opened at the start, while the writer is still open
                // inside the using block.
                writer.WriteElementEnd();
			}
		}
	}
}
