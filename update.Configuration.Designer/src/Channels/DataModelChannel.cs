/*
 * Serves data-model reads to channel clients: the info areas (tables) of a vertical, the fields of
 * one table, the catalog values behind one field, and every link in the session's configuration
 * hierarchy. Each public method opens its own database connection and builds DAOs on it with
 * CreateDao. It then reads entities and writes a nested element tree to the given IChannelWriter;
 * the connection is disposed when the using block ends. The vertical comes from
 * Session.VerticalId, except when GetInfoAreas is given an explicit non-negative id. Each method
 * carries a DemandAccess attribute naming the entity type it reads.
 */
namespace update.Configuration.Designer.Channels
{
    using System.Globalization;

    using update.Configuration.Data;
    using update.Configuration.Dao;
    using update.Configuration.Entities;
    using update.Configuration.Designer.Lib;
    using update.Configuration.Designer.Security;
    using update.Web.Base.Channels;
    using update.Web.Base.Contracts.Channels;

    /// <summary>
    ///   <para>This channel gets information about the data model for crm.</para>
    /// </summary>
    [Channel]
    public class DataModelChannel : Channel
    {
        /// <summary>
        ///   <para>Returns all infoareas for the active vertical.</para>
        /// </summary>
        /// <remarks>
        ///   <para>If no vertical is specified, the id of the currently active vertical is used.</para>
        /// </remarks>
        /// <param name="verticalId">
        ///   <para>The id of the vertical.</para>
        /// </param>
        [ChannelMethod]
        [DemandAccess(typeof(Table))]
        public void GetInfoAreas(IChannelWriter writer, int verticalId = -1)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                // create dao
                TableDao dao = CreateDao<TableDao>(connection);

                // Any negative id, including the default -1, falls back to the session's vertical;
                // 0 and positive ids are used as given.
                if (verticalId < 0)
                {
                    verticalId = Session.VerticalId;
                }

                IEntityCollection<Table> tables = dao.FindInVertical(verticalId, true);

                // write data
                writer.WriteElementStart("data");

                foreach (var t in tables)
                {
                    // Each table becomes a child element keyed by its id formatted with invariant
                    // culture, so keys don't depend on server locale; "active" is written as the
                    // negation of Deleted.
                    writer.WriteElementStart(t.Id.ToString(CultureInfo.InvariantCulture));
                    writer.Write("tableId", t.Id);
                    writer.Write("infoArea", t.InfoAreaId);
                    writer.Write("name", t.InfoAreaName);
                    writer.Write("active", !t.Deleted);
                    writer.WriteElementEnd();
                }

                writer.WriteElementEnd();
            }
        }

        /// <summary>
        ///   <para>Returns a list of catalog values for the given field.</para>
        /// </summary>
        /// <param name="tableId">
        ///   <para>The requested table.</para>
        /// </param>
        /// <param name="fieldId">
        ///   <para>The requested catalog field.</para>
        /// </param>
        [ChannelMethod]
        [DemandAccess(typeof(Catalog))]
        public void GetCatalog(IChannelWriter writer, int tableId, int fieldId)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                // isFixed stays false unless the field has a nonzero base catalog and its DataType
                // is exactly "X", compared ordinally and so case-sensitively.
                bool isFixed = false;

                FieldDao fieldDao = CreateDao<FieldDao>(connection);
                CatalogDao catalogDao = CreateDao<CatalogDao>(connection);

                Field field = fieldDao.ReadFieldByTableId(tableId, fieldId, Session.VerticalId);

                // With no base catalog, the reported catalog number is forced to 0 and the value
                // lookup below runs with base catalog 0.
                if (field.BaseCatalogNo == 0)
                {
                    field.CatalogNo = 0;
                }
                else if (field.BaseCatalogNo != 0)
                {
                    isFixed = (string.CompareOrdinal(field.DataType, "X") == 0);

                    if (isFixed)
                    {
                        // Both numbers are negated, so the lookup below and the written output use
                        // the negative form. For example, BaseCatalogNo 5 and CatalogNo 7 on an
                        // "X" field become -5 and -7, and values are fetched for -5.
                        field.BaseCatalogNo = -field.BaseCatalogNo;
                        field.CatalogNo = -field.CatalogNo;
                    }
                }

                // Values are read for the session's vertical, not one passed by the caller, using
                // the base catalog number as adjusted above.
                IEntityCollection<CatalogValue> values = catalogDao.FindCatalogValues(field.BaseCatalogNo, Session.VerticalId);

                // write data
                writer.WriteElementStart("data");
                writer.Write("catalogNo", field.CatalogNo);
                writer.Write("baseCatalogNo", field.BaseCatalogNo);
                writer.Write("isFixed", isFixed);
                ChannelTools.Serialize(writer, "values", values);
                writer.WriteElementEnd();
            }
        }

        /// <summary>
        ///   <para>Returns all fields for the given table.</para>
        /// </summary>
        /// <param name="tableId">
        ///   <para>The requested table.</para>
        /// </param>
        [ChannelMethod]
        [DemandAccess(typeof(Field))]
        public void GetFields(IChannelWriter writer, int tableId, bool includeDeleted)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                // create dao
                FieldDao dao = CreateDao<FieldDao>(connection);

                // includeDeleted is passed straight to the DAO, and each returned field is written
                // whether or not it is marked deleted; its state appears in the "deleted" entry.
                IEntityCollection<Field> fields = dao.FindByTableId(tableId, Session.VerticalId, includeDeleted);

                // write data
                writer.WriteElementStart("data");

                foreach (var f in fields)
                {
                    writer.WriteElementStart(f.Id.ToString(CultureInfo.InvariantCulture));
                    writer.Write("fieldId", f.Id);
                    // tableId is echoed from the request argument rather than read from the field
                    // entity.
                    writer.Write("tableId", tableId);
                    writer.Write("name", f.Name);
                    writer.Write("crmFieldId", f.CrmFieldId);
                    writer.Write("label", f.FieldTextId);
                    writer.Write("type", f.DataType);
                    writer.Write("crmBaseFieldId", f.CrmBaseFieldId);
                    writer.Write("ucat", f.AssociatedCrmFieldId);
                    writer.Write("deleted", f.Deleted);
                    writer.WriteElementEnd();
                }

                writer.WriteElementEnd();
            }
        }

        /// <summary>
        ///   <para>Returns all links for the given table.</para>
        /// </summary>
        [ChannelMethod]
        [DemandAccess(typeof(Relation))]
        public void GetLinks(IChannelWriter writer)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                // Links are collected across the whole configuration hierarchy of the session on
                // this one connection; grouping below depends on the order in which they arrive.
                var links = DataModelTools.GetLinks(Session.ConfigurationHierarchy, connection);

                // write data
                writer.WriteElementStart("links");

                // These hold the ids of the table and linked-table elements currently open; -1
                // means none is open, so the first link opens both without closing anything.
                int tableId = -1;
                int linkedTableId = -1;

                foreach (var link in links)
                {
                    int currentTableId = link.TableId;
                    int currentLinkedTableId = link.LinkedTableId;

                    // Consecutive links with the same TableId share one table element. When the id
                    // changes, the open linked-table element and then the table element are closed
                    // before the new table opens. A TableId that reappears after a different one
                    // opens a second element with the same key.
                    if (currentTableId != tableId)
                    {
                        if (linkedTableId >= 0)
                        {
                            // End linked table.
                            writer.WriteElementEnd();
                        }

                        if (tableId >= 0)
                        {
                            // End current table.
                            writer.WriteElementEnd();
                        }

                        // Start current table.
                        writer.WriteElementStart(currentTableId.ToString(CultureInfo.InvariantCulture));
                        // Reset so the first linked table under a new table always opens its own
                        // element, even when its id equals the one just closed.
                        linkedTableId = -1;

                        tableId = currentTableId;
                    }

                    // For example, links (table 1, linked 2, A), (1, 2, B), (1, 3, C), (4, 2, D)
                    // produce links > 1 > {2 > {A, B}, 3 > {C}}, then 4 > 2 > {D}.
                    if (currentLinkedTableId != linkedTableId)
                    {
                        if (linkedTableId >= 0)
                        {
                            // End current linked table.
                            writer.WriteElementEnd();
                        }

                        // Start current linked table.
                        writer.WriteElementStart(currentLinkedTableId.ToString(CultureInfo.InvariantCulture));
                        linkedTableId = currentLinkedTableId;
                    }

                    // Write link
                    writer.WriteElementStart(link.LinkId.ToString(CultureInfo.InvariantCulture));
                    writer.Write("type", link.Type);
                    writer.Write("name", link.Name);
                    writer.Write("linkId", link.LinkId);
                    writer.WriteElementEnd();
                }

                // Close whatever is still open after the last link, innermost first; with no links
                // at all, only the empty outer "links" element is written.
                if (linkedTableId >= 0)
                {
                    // End linked table.
                    writer.WriteElementEnd();
                }

                if (tableId >= 0)
                {
                    // End table.
                    writer.WriteElementEnd();
                }

                writer.WriteElementEnd();
            }
        }
    }
}
