/*
 * Emits the timelines found for the session's configuration hierarchy as a JSON script value.
 * OnLoad only sets the title, and the lookup runs when WriteScripts is called: it opens a "model"
 * object on the response output and lets WriteEntitiesScript fill it with one "entities" array.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    /// <summary>
    /// Lists the timelines of the session's configuration hierarchy; this page has no edit actions.
    /// </summary>
    public class Timelines : DesignerPage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PageTitle = "Timelines";
        }

        protected void WriteScripts()
        {
            var jsonWriter = new JsonWriter(Response.Output)
            {
                EmitRootAsVar = true
            };
            using (var webWriter = jsonWriter)
            {
                // The array sits inside "model", so the client reads it as model.entities.
                webWriter.WriteElementStart("model");
                WriteEntitiesScript(webWriter);
                webWriter.WriteElementEnd();
            }
        }

        /// <summary>
        /// Writes each timeline's id, name, configuration, vertical and description into the
        /// "entities" array.
        /// </summary>
        private void WriteEntitiesScript(JsonWriter writer)
        {
            // Find is given the session's whole configuration hierarchy rather than the single
            // ConfigId.
            IEnumerable<Entities.Timeline> collection = CreateDao<TimelineDao>().Find(base.Session.ConfigurationHierarchy);
            writer.WriteArrayStart("entities");
            // When the result is empty, the array start and end are still written, so "entities"
            // is always present as an empty array.
            foreach (Entities.Timeline item in collection)
            {
                writer.WriteElementStart("entity");
                writer.Write("id", item.Id);
                writer.Write("name", item.Name);
                writer.Write("configId", item.ConfigId);
                writer.Write("verticalId", item.VerticalId);
                writer.Write("description", item.Description);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();
        }
    }
}
