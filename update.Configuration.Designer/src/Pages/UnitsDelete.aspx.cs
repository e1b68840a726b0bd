/*
 * Writes a "model" script object for the unit-delete page. It holds the unit types that can be
 * deleted, sorted by label, and the remote delete items found for the session's configuration
 * hierarchy. Each remote item carries the display label of its unit type when a matching type
 * exists.
 */
using System;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Pages
{
    public class UnitsDelete
        : DesignerPage
    {
        /// <summary>
        /// ( WriteScripts )
        /// </summary>
        protected void WriteScripts()
        {
            using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
            {
                writer.WriteElementStart("model");

                writer.WriteArrayStart("unitTypes");
                
                // Only unit types whose Delete flag is set are offered. The ordinal label sort
                // gives the same order whatever the culture, with uppercase letters sorting before
                // lowercase.
                var unitInfos = Units.UnitTypes.Where(ut => ut.Delete).ToList();
                unitInfos.Sort((x, y) => string.CompareOrdinal(x.Label, y.Label));

                foreach (var unitInfo in unitInfos)
                {
                    var unitTypeName = unitInfo.UnitType.ToString();

                    writer.WriteElementStart(unitTypeName);
                    writer.Write("name", unitTypeName);
                    writer.Write("label", unitInfo.Label);
                    writer.WriteElementEnd();
                }

                writer.WriteArrayEnd();

                WriteRemoteDeleteItemsScript(writer);

                writer.WriteElementEnd();
            }
        }

        /// <summary>
        /// Must be called between WriteElementStart("model") and its end, so that remoteItems
        /// becomes a member of the model object.
        /// </summary>
        private void WriteRemoteDeleteItemsScript(IChannelWriter writer)
        {
            var dao = this.CreateDao<RemoteDeleteItemDao>();
            var entities = dao.Find(Session.ConfigurationHierarchy);

            writer.WriteArrayStart("remoteItems");

            foreach (var entity in entities)
            {
                // Matches the stored unit type string to a known UnitType by its exact,
                // case-sensitive enum name.
                var unitType = Units.UnitTypes.FirstOrDefault(u => string.CompareOrdinal(u.UnitType.ToString(), entity.UnitType) == 0);

                writer.WriteElementStart("item");
                writer.Write("id", entity.Id);
                writer.Write("configId", entity.ConfigId);
                writer.Write("verticalId", entity.VerticalId);
                writer.Write("unitType", entity.UnitType);
                // Falls back to the raw stored unit type string when no known type matches, so
                // unknown types still get a label.
                writer.Write("unitTypeLabel", unitType == null ? entity.UnitType : unitType.Label);
                writer.Write("unit", entity.Unit);
                writer.Write("subUnit", entity.SubUnit);
                writer.Write("date", entity.Date);
                writer.Write("flag", entity.Flag);
                writer.WriteElementEnd();
            }

            writer.WriteArrayEnd();
        }
    }
}
