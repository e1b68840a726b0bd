/*
 * Writes a script variable named model that holds the names of the existing process steps and of
 * the "Process" action templates in the session's configuration hierarchy. Both lists are looked
 * up fresh on each call.
 */
using update.Configuration.Dao;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
	public partial class ProcessStepNew : DesignerPage
	{
		protected void WriteScript()
		{
			using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
				var existingSteps = CreateDao<ProcessStepDao>().Find(Session.ConfigurationHierarchy);

				var actionTemplates = CreateDao<ActionTemplateDao>().FindByType(Session.ConfigurationHierarchy, "Process");

				writer.WriteElementStart("model");

				writer.WriteNames("stepNames", existingSteps);
				writer.WriteNames("templateNames", actionTemplates);

				writer.WriteElementEnd();
			}
		}
	}
}
