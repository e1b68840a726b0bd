/*
 * Writes a JSON model listing every field group in the session's configuration hierarchy, plus a
 * list of the info areas those groups use. Each group's table is read once through a local cache.
 * That cache supplies both the description shown with each entity and the later "groups" array.
 * OnLoad only sets the title.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Pages
{
    public class FieldGroups : DesignerPage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PageTitle = "Field Groups";
        }

        protected void WriteScripts()
        {
            using (var writer = new JsonWriter(Response.Output) {EmitRootAsVar = true})
            {
                writer.WriteElementStart("model");
                WriteEntitiesScript(writer);
                writer.WriteElementEnd();
            }
        }

        /// <summary>
        /// Entities carry their tableId, and groups are keyed by table Id, which lets the client
        /// match each entity to its group.
        /// </summary>
        private void WriteEntitiesScript(IChannelWriter writer)
        {

            var fieldGroupDao = CreateDao<FieldGroupDao>();
            var tableDao = CreateDao<TableDao>();

            var fieldGroups = fieldGroupDao.Find(Session.ConfigurationHierarchy);
            // The cache is keyed by TableId and lives only for this call, so each distinct table
            // costs one read per request.
            var tables = new Dictionary<int, Table>();

            writer.WriteArrayStart("entities");
            foreach (var fieldGroup in fieldGroups)
            {
                writer.WriteElementStart("entity");
                writer.Write("id", fieldGroup.Id);
                writer.Write("name", fieldGroup.Name);
                writer.Write("configId", fieldGroup.ConfigId);
                writer.Write("verticalId", fieldGroup.VerticalId);
                writer.Write("description", fieldGroup.Description);
                writer.Write("tableId", fieldGroup.TableId);
                Table infoArea;

                // A null lookup result is cached as null too, so a missing table is read only once.
                if (!tables.TryGetValue(fieldGroup.TableId, out infoArea))
                {
                    infoArea = tableDao.ReadById(fieldGroup.TableId, Session.VerticalId);
                    tables.Add(fieldGroup.TableId, infoArea);
                }
                if (infoArea != null)
                {
                    // Builds the name followed by the id in parentheses; for example, name X and
                    // id 7 give "X (7)". An entity whose table was not found gets no description
                    // field.
                    writer.Write("infoAreaDescription", String.Format(CultureInfo.InvariantCulture, "{0} ({1})", infoArea.InfoAreaName, infoArea.InfoAreaId));
                }
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();

            // With no field groups at all, the "groups" array is left out entirely. When every
            // table lookup returned null, an empty "groups" array is written instead.
            if (tables.Count < 1)
            {
                return;
            }

            // Groups are ordered by info area name. The null entries cached above are skipped,
            // since the lambda reads InfoAreaName.
            var groups = tables.Values.Where(t => t != null).OrderBy(t => t.InfoAreaName).ToList();

            // One group is written per distinct table found, in info area name order.
            writer.WriteArrayStart("groups");
            foreach (var table in groups)
            {
                writer.WriteElementStart("group");
                writer.Write("key", table.Id);
                writer.Write("title", String.Format(CultureInfo.InvariantCulture, "{0} ({1})", table.InfoAreaName, table.InfoAreaId));
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();
        }
    }
}
