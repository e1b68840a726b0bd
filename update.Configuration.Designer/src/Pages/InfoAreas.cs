/*
 * Serves the info-area designer page in two modes chosen by the tableId query value. When tableId
 * names an existing table, OnLoad keeps that Table and WriteScripts emits a model with one element
 * per permitted details block, each listing the matching units read directly with SQL. Otherwise
 * the model lists all non-deleted info areas of the session's vertical plus the permitted block
 * buttons. BuildDetailsBlocks picks its blocks from the target application and from whether _table
 * was set, so it gives the intended set only after OnLoad.
 */
namespace update.Configuration.Designer.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using update.Configuration.Contracts;
    using update.Configuration.Dao;
    using update.Configuration.Data;
    using update.Configuration.Entities;
    using update.Configuration.Security;
    using update.Web.Base.Channels;
    using update.Web.Base.Channels.FeedWriters;
    using update.Web.Base.Contracts.Channels;

    public class InfoAreas : DesignerPage
    {
        /// <summary>
        /// Set only when tableId is non-negative and ReadById finds the table; null selects list
        /// mode in WriteScripts and the Header block in BuildDetailsBlocks.
        /// </summary>
        private Table _table;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // A missing tableId defaults to -1, which skips the lookup.
            var tableId = Request.QueryString.GetInt32("tableId", -1);
            if (tableId >= 0)
            {
                var tableDao = CreateDao<TableDao>();

                _table = tableDao.ReadById(tableId, VerticalId);

                if (_table != null)
                {
                    PageTitle = "Info Area " + _table.InfoAreaId + " (" + _table.InfoAreaName + ")";
                    NavigationTitle = "Info Area " + _table.InfoAreaId;

                    // Returning here keeps the All Info Areas title from overwriting the
                    // single-table title.
                    return;
                }
            }

            PageTitle = "All Info Areas";
        }

        protected void WriteScripts()
        {
            using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
            {
                writer.WriteElementStart("model");

                if (_table != null)
                {
                    WriteEntity(writer);
                }
                else
                {
                    WriteList(writer);
                }

                writer.WriteElementEnd();
            }
        }

        private void WriteList(IChannelWriter writer)
        {
            // -1 tells the client that the model is the list rather than a single info area.
            writer.Write("tableId", -1);

            // A null result becomes an empty collection, so infoAreas is always serialized.
            var infoAreas = CreateDao<TableDao>().FindInVertical(Session.VerticalId, includeDeleted: false)
                            ?? EntityCollection.Create<Table>();
            ChannelTools.Serialize(writer, "infoAreas", infoAreas, null);

            writer.Write("targetApplication", Session.TargetApplication);
            writer.WriteArrayStart("buttons");
            // Only blocks whose unit type maps to an entity type the user may access become
            // buttons; each button carries just its text and unit type.
            foreach (var detail in BuildDetailsBlocks())
            {
                if (Permission.IsAccessAllowed(EntityTools.ToEntityType(detail.UnitType)))
                {
                    writer.WriteElementStart("button");

                    writer.Write("text", detail.Text);
                    writer.Write("unitType", detail.UnitType.ToString());

                    writer.WriteElementEnd();
                }
            }

            writer.WriteArrayEnd();
        }

        private void WriteEntity(IChannelWriter writer)
        {
            writer.Write("tableId", _table.Id);

            // The blocks are built before the connection opens; one connection serves every
            // WriteDetailScript call and is disposed after configurations and infoArea are
            // written.
            var detailsBlocks = BuildDetailsBlocks();

            using (IDatabaseConnection con = Database.OpenConnection(null))
            {
                writer.WriteArrayStart("details");
                foreach (var detail in detailsBlocks)
                {
                    if (Permission.IsAccessAllowed(EntityTools.ToEntityType(detail.UnitType)))
                    {
                        WriteDetailScript(writer, detail, con, _table.Id);
                    }
                }

                writer.WriteArrayEnd();

                var configs = CreateDao<ConfigurationInfoDao>().Find();
                ChannelTools.Serialize(writer, "configurations", configs, null);
                ChannelTools.Serialize(writer, "infoArea", _table.InfoAreaId, null);
            }
        }

        private void WriteDetailScript(IChannelWriter writer, DetailsBlock detail, IDatabaseConnection con, int tableId)
        {
            writer.WriteElementStart("element");
            writer.Write("text", detail.Text);
            writer.Write("channel", detail.Channel);
            writer.Write("unitType", detail.UnitType.ToString());

            // Blocks without SqlTable (alternate labels, link names, header) still get an element,
            // with an empty items array.
            if (!string.IsNullOrEmpty(detail.SqlTable))
            {
                // The IN clause limits rows to configurations in the session's hierarchy.
                var configInClause = Sql.InClause(Session.ConfigurationHierarchy);

                string query;
                // Field groups link to tables through portal_fieldgroup_info, so they need a join;
                // header groups and the generic case filter on their own tableid column. Both
                // group queries also select extendsparent.
                if (detail.UnitType == UnitType.FieldGroup)
                {
                    query = "SELECT fg.name As name, fg.groupid As id, fg.verticalid, fg.configid, fg.description, fg.extendsparent " +
                            "FROM portal_fieldgroup fg, portal_fieldgroup_info fgi " +
                            "WHERE fg.configid in " + configInClause +
                            " and (verticalid = ? OR verticalid = 0) and fgi.tableid = ? and fg.groupid = fgi.groupid " +
                            "order by fg.name, fg.configid desc, fg.verticalid desc";
                }
                else if (detail.UnitType == UnitType.HeaderGroup)
                {
                    query = "SELECT name As name, headergroupid As id, verticalid, configid, description, extendsparent " +
                            "FROM portal_headergroup " +
                            " WHERE configid in " + configInClause +
                            " and (verticalid = ? OR verticalid = 0) and tableid = ? " +
                            "order by name, configid desc, verticalid desc";
                }
                else
                {
                    // The generic query is built from the block's table and column names, all of
                    // which are fixed in BuildDetailsBlocks.
                    query = "SELECT " + detail.SqlNameField + " As name, " + detail.SqlIdField + " As id, verticalid, configid, description " +
                            "FROM " + detail.SqlTable + " WHERE configid in " + configInClause +
                            " and (verticalid = ? OR verticalid = 0) and tableid = ? " +
                            "order by " + detail.SqlNameField + ", configid desc, verticalid desc";
                }

                // Parameters fill the vertical filter and then the table filter, in that order.
                var table = con.ExecuteQuery(query, Session.VerticalId, tableId);

                writer.WriteArrayStart("items");

                var lastname = string.Empty;

                foreach (DataRow row in table.Rows)
                {
                    var name = row.GetString("name");
                    // Rows are ordered by name, then configid and verticalid descending, so
                    // keeping the first row per name keeps the highest configid, then the highest
                    // vertical. Example: a name present in config 5 and config 1 yields only the
                    // config 5 row.
                    if (lastname != name)
                    {
                        lastname = name;

                        writer.WriteElementStart("row");

                        writer.Write("id", row.GetInt32("id"));
                        writer.Write("name", name);
                        writer.Write("verticalId", row.GetInt32("verticalid"));
                        writer.Write("configId", row.GetInt32("configid"));
                        writer.Write("description", row.GetString("description"));

                        if (detail.UnitType == UnitType.HeaderGroup || detail.UnitType == UnitType.FieldGroup)
                        {
                            // Only the two group queries select extendsparent, so other unit types
                            // must not read it.
                            writer.Write("extendsParent", row.GetBoolean("extendsparent"));
                        }

                        writer.WriteElementEnd();
                    }
                }

                writer.WriteArrayEnd();
            }
            else
            {
                writer.WriteArrayStart("items");
                writer.WriteArrayEnd();
            }

            writer.WriteElementEnd();
        }

        private IEnumerable<DetailsBlock> BuildDetailsBlocks()
        {
            // The mobile target omits Search&List, Expand and Tree Views.
            if (Session.TargetApplication != "mobile")
            {
                yield return new DetailsBlock { UnitType = UnitType.SearchAndList, Text = "Search&List", SqlTable = "PORTAL_SEARCHANDLIST", SqlIdField = "searchandlistid", SqlNameField = "name", Channel = "SearchAndListChannel" };
                yield return new DetailsBlock { UnitType = UnitType.Expand, Text = "Expand", SqlTable = "PORTAL_TABLECONFIG", SqlIdField = "expandid", SqlNameField = "expandname", Channel = "ExpandChannel" };
                yield return new DetailsBlock { UnitType = UnitType.TreeView, Text = "Tree Views", SqlTable = "PORTAL_TREEVIEW", SqlIdField = "treeviewid", SqlNameField = "treeviewname", Channel = "TreeViewChannel" };
            }
            
            yield return new DetailsBlock { UnitType = UnitType.TableCaption, Text = "Table Captions", SqlTable = "PORTAL_TABLE_CAPTION", SqlIdField = "tablecaptionid", SqlNameField = "tablecaptionname", Channel = "TableCaptionChannel" };
            yield return new DetailsBlock { UnitType = UnitType.FieldGroup, Text = "Field Groups", SqlTable = "PORTAL_FIELDGROUP", SqlIdField = "groupid", SqlNameField = "name", Channel = "FieldGroupChannel" };
            
            // Single-table mode adds header groups and two blocks without SQL; list mode adds only
            // Header.
            if (_table != null)
            {
                yield return new DetailsBlock { UnitType = UnitType.HeaderGroup, Text = "Header Groups", SqlTable = "PORTAL_HEADERGROUP", SqlIdField = "headergroupid", SqlNameField = "name", Channel = "HeaderGroupChannel" };
                yield return new DetailsBlock { UnitType = UnitType.AlternateTextWithHeaderGroup, Text = "Alternate Field Labels" };
                yield return new DetailsBlock { UnitType = UnitType.TableWithLink, Text = "Link Names" };
            }
            else
            {
                yield return new DetailsBlock { UnitType = UnitType.Header, Text = "Header" };
            }
        }

        /// <summary>
        /// Describes one detail section: UnitType drives the permission check and query choice,
        /// SqlTable, SqlIdField and SqlNameField build the generic query, and Channel is passed to
        /// the client.
        /// </summary>
        private class DetailsBlock
        {
            public UnitType UnitType { get; set; }
            public string Text { get; set; }
            public string SqlTable { get; set; }
            public string SqlIdField { get; set; }
            public string SqlNameField { get; set; }
            public string Channel { get; set; }
        }
    }
}
