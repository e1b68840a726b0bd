/*
 * Loads legacy forms from the portal_mask tables as a tree of form, tab, row and cell entities.
 * Find, ReadById and ReadByName each pass a WHERE fragment and its arguments to the private Read.
 * Read joins the four tables, orders the flat rows by form name, vertical, tab, row and field, and
 * folds them into nested entities through EntityDataTools.Read. The forms come back as the root
 * collection of a fresh entity writer. The class is exported under three DAO interfaces.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Lib.Contracts;
using LegacyForm = update.Configuration.Entities.LegacyForm;
using LegacyFormCell = update.Configuration.Entities.LegacyFormCell;
using LegacyFormRow = update.Configuration.Entities.LegacyFormRow;
using LegacyFormTab = update.Configuration.Entities.LegacyFormTab;

namespace update.Configuration.Dao
{
    [Export(typeof(IFindDao<LegacyForm>), Scope = "$transient")]
    [Export(typeof(IReadByIdDao<LegacyForm>), Scope = "$transient")]
    [Export(typeof(IReadByNameDao<LegacyForm>), Scope = "$transient")]
    internal class LegacyFormDao : SimpleDaoBase<LegacyForm>, IReadByIdDao<LegacyForm>, IReadByNameDao<LegacyForm>
    {
        public override IEnumerable<LegacyForm> Find(IConfigAndVerticalId configAndVertical)
        {
            // Forms with verticalid 0 are shared by all verticals and are returned with the
            // vertical's own forms.
            return Read("(verticalid = ? OR verticalid = 0) AND configid = ?",
                configAndVertical.VerticalId,
                configAndVertical.ConfigId);
        }

        /// <summary>
        /// Yields null for an unknown id. All rows of one mask share its name and vertical, so they
        /// stay together in the ordering and fold into a single form for SingleOrDefault.
        /// </summary>
        public LegacyForm ReadById(IConfigAndVerticalId configAndVertical, int id)
        {
            // Looks up by mask id alone; the configuration and vertical arguments are not used.
            return Read("portal_mask.maskid = ?", id).SingleOrDefault();
        }

        /// <summary>
        /// Unlike Find, this matches the exact vertical with no vertical 0 fallback. It returns
        /// null when nothing matches and throws if several forms share the name in that
        /// configuration and vertical.
        /// </summary>
        public LegacyForm ReadByName(IConfigAndVerticalId configAndVertical, string name)
        {
            return Read("(portal_mask.configid = ? AND portal_mask.verticalid = ? AND portal_mask.maskname = ?)",
                configAndVertical.ConfigId,
                configAndVertical.VerticalId,
                name).SingleOrDefault();
        }

        /// <summary>
        /// The where fragment is pasted into the SQL text as is, and its ? placeholders are bound
        /// by position from parameters. The argument order must therefore follow the fragment, e.g.
        /// Find passes the vertical id before the configuration id.
        /// </summary>
        private IEnumerable<LegacyForm> Read(string where, params object[] parameters)
        {
            var writer = EntityWriterProvider.Default.CreateEntityWriter();

            // The left joins yield one row per cell, with tab, row and cell columns null where a
            // level has no children. Aliases separate same-named columns of different tables, such
            // as attributes and hook.
            var sql = "SELECT " +
                "portal_mask.maskid, portal_mask.maskname, portal_mask.masktype, portal_mask.textgroupid, portal_mask.textid, portal_mask.hook, " +
                "portal_mask.width, portal_mask.height, portal_mask.attrlistname, " +
                "portal_mask_tab.tabid, portal_mask_tab.labeltextgroupid, portal_mask_tab.labeltextid, portal_mask_tab.attributes as TabAttributes, " +
                " portal_mask_row.rownr, portal_mask_row.attributes as RowAttributes, portal_mask_row.maxoccurrence, " +
                "portal_mask_cell.fieldid, portal_mask_cell.textgroupid As CellTextgroupId, portal_mask_tab.options, portal_mask_row.processid, portal_mask_row.processoptions, portal_mask_cell.textid As CellTextId, portal_mask_cell.func, portal_mask_cell.valuename, portal_mask_cell.colspan, portal_mask_cell.hook as CellHook, portal_mask_cell.fieldtype, portal_mask_cell.flags, portal_mask_cell.attributes as CellAttributes, " +
                " portal_mask_cell.querystringarg, portal_mask_cell.itemattributes, portal_mask_cell.addinfo1, " +
                " portal_mask_cell.addinfo2, portal_mask_cell.ControlName ," +
                "portal_mask.verticalid, portal_mask.configid, portal_mask.tabcount, portal_mask.description, portal_mask.textgroupname, " +
                "portal_mask_tab.row_count, portal_mask_tab.col_count " +
                "FROM portal_mask " +
                "LEFT OUTER JOIN portal_mask_tab ON portal_mask.maskid = portal_mask_tab.maskid " +
                " LEFT OUTER JOIN portal_mask_row ON portal_mask.maskid = portal_mask_row.maskid AND portal_mask_tab.tabid = portal_mask_row.tabid" +
                " LEFT OUTER JOIN portal_mask_cell ON portal_mask.maskid = portal_mask_cell.maskid AND portal_mask_tab.tabid = portal_mask_cell.tabid AND portal_mask_row.rownr = portal_mask_cell.rownr" +
                " WHERE " + where +
                " ORDER BY portal_mask.maskname, portal_mask.verticalid, portal_mask_tab.tabid, portal_mask_row.rownr, portal_mask_cell.fieldid";
            // The query is built fresh for each call, so a transient instance keeps no state
            // between lookups apart from its connection.
            var results = Connection.ExecuteQuery(sql, parameters);

            // Each of these names appears only once, unaliased, in the select list, so the index
            // lookups are unambiguous.
            int maskIdColumn = results.ToColumnIndex("maskid");
            int tabIdColumn = results.ToColumnIndex("tabid");
            int rowIdColumn = results.ToColumnIndex("rownr");
            // fieldid is not a key column but feeds the cell filter, since rows where the left
            // join found no cell carry a DB null here.
            int fieldIdColumn = results.ToColumnIndex("fieldid");

            // The reader order gives the nesting depth: form, tab, row, cell. Each of the first
            // three opens a new entity when its key column changes.
            var readerInfos = new EntityReaderInfo[]
                                  {
                                      new  EntityReaderInfo<LegacyForm> { KeyColumn = maskIdColumn },
                                      new EntityReaderInfo<LegacyFormTab> { KeyColumn = tabIdColumn },
                                      new EntityReaderInfo<LegacyFormRow> { KeyColumn = rowIdColumn },

                                      new EntityReaderInfo<LegacyFormCell> { Filter = EntityDataTools.DBNullFilter(fieldIdColumn) }
                                  };
            // Walks every joined row once, passing its columns to the entity at each depth and
            // attaching tabs, rows and cells under their parent.
            EntityDataTools.Read(results, writer, readerInfos);

            // When no mask matches, the result is an empty collection rather than null.
            return writer.GetRootCollectionOrEmpty<LegacyForm>();
        }
    }
}
