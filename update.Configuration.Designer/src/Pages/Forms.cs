/*
 * Renders the forms designer page: OnLoad sets the title, and WriteScripts emits a JSON model for
 * client script. The model holds an entities array of forms and a copyFromLegacy array of legacy
 * forms, both looked up in the current configuration together with its base. Every entry carries
 * id, name, configId and verticalId.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
	/// <summary>
	/// Summary description for forms.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
	public class Forms : DesignerPage
	{
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			PageTitle = "Forms";
		}

		protected void WriteScripts()
		{
			// The writer wraps Response.Output, so the JSON goes straight into the page at the
			// point where WriteScripts is called.
			using (var jsonWriter = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
				var lookupOptions = new EntityLookupOptions<Entities.Form>(EntityLookupScope.ConfigAndBase);
				var forms = EntityHierarchy.GetEntities(Session.ConfigurationSession.Configuration, lookupOptions);
				jsonWriter.WriteElementStart("model");
				jsonWriter.WriteArrayStart("entities");
				foreach (var form in forms)
				{
					jsonWriter.WriteElementStart("entity");
					jsonWriter.Write("id", form.Id);
					jsonWriter.Write("name", form.Name);
					jsonWriter.Write("configId", form.ConfigId);
					jsonWriter.Write("verticalId", form.VerticalId);
					jsonWriter.WriteElementEnd();
				}
				jsonWriter.WriteArrayEnd();

				var lookupOptions2 = new EntityLookupOptions<LegacyForm>(EntityLookupScope.ConfigAndBase);
				var legacyForms = EntityHierarchy.GetEntities(Session.ConfigurationSession.Configuration, lookupOptions2);
				jsonWriter.WriteArrayStart("copyFromLegacy");
				foreach (var form in legacyForms)
				{
					jsonWriter.WriteElementStart("entity");
					jsonWriter.Write("id", form.Id);
					jsonWriter.Write("name", form.Name);
					jsonWriter.Write("configId", form.ConfigId);
					jsonWriter.Write("verticalId", form.VerticalId);
					jsonWriter.WriteElementEnd();
				}
				jsonWriter.WriteArrayEnd();
				// Closes the model element opened before the first array, so both arrays sit
				// inside it.
				jsonWriter.WriteElementEnd();
			}
		}
	}
}
