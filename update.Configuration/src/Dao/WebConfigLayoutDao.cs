/*
 * Loads, creates, copies and deletes web config layouts, together with their tabs and each tab's
 * entries. Find runs two queries: one for the layouts and one for the tabs joined to their
 * entries. Both queries go through one shared entity writer, and BuildLayouts then attaches each
 * tab to its layout by layout id. The create, copy and delete methods demand permissions before
 * writing, except CopyTab and CopyTabEntry. Delete removes entries, then tabs, then the layout,
 * all inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;
using WebConfigLayout = update.Configuration.Entities.WebConfigLayout;
using WebConfigTab = update.Configuration.Entities.WebConfigTab;

namespace update.Configuration.Dao {
    [Export(typeof(Contracts.IFindDao<WebConfigLayout>), Scope = "$transient"),
     Export(typeof(Contracts.IReadByNameDao<WebConfigLayout>), Scope = "$transient"),
     Export(typeof(Contracts.IReadByIdDao<WebConfigLayout>), Scope = "$transient")]
    internal class WebConfigLayoutDao : SimpleDaoBase<WebConfigLayout>, Contracts.IReadByNameDao<WebConfigLayout>,
        Contracts.IReadByIdDao<WebConfigLayout> {

        #region FindDao

        /// <summary>
        /// Layouts that belong to the given vertical are loaded together with those whose vertical
        /// id is 0. The result is a tree: each layout carries its tabs, and the tabs carry their
        /// entries.
        /// </summary>
        public override IEnumerable<WebConfigLayout> Find(IConfigAndVerticalId configAndVertical) {
            // Read Layouts
            var writer = EntityWriterProvider.Default.CreateEntityWriter();

            // Because rows are ordered by name and then verticalid descending, the highest
            // vertical id comes first within each name.
            var rawData = Connection.ExecuteQuery(
                "SELECT * FROM portal_webconfig_layout"
                + " WHERE configid = ? AND (verticalid = ? OR verticalid = 0)"
                + " ORDER BY name, verticalid DESC",
                configAndVertical.ConfigId,
                configAndVertical.VerticalId);

            {
                int nameColumn = rawData.ToColumnIndex("name");

                // A new layout starts only when the name differs from the previous row's name.
                // Example: the rows (A,5), (A,0), (B,0) start items only at (A,5) and (B,0).
                Func<System.Data.DataRow, System.Data.DataRow, bool> newItem = (System.Data.DataRow row,
                    System.Data.DataRow previousRow) => (previousRow == null || !Object.Equals(row[nameColumn],
                        previousRow[nameColumn]));

                EntityDataTools.Read<WebConfigLayout>(rawData, writer, newItem);
            }

            // Read Tabs and Items
            rawData = Connection.ExecuteQuery(
                "SELECT portal_webconfig_tab.webconfiglayoutid, portal_webconfig_tab.tabid,"
                + " portal_webconfig_tab.textgroupid, portal_webconfig_tab.textid,"
                + " portal_webconfig_tabentry.fieldnr, portal_webconfig_tabentry.name"

                + " FROM portal_webconfig_tab, portal_webconfig_tabentry"
                + " WHERE portal_webconfig_tab.webconfiglayoutid = portal_webconfig_tabentry.webconfiglayoutid"
                + " AND portal_webconfig_tab.tabid = portal_webconfig_tabentry.tabid"
                + " AND portal_webconfig_tab.webconfiglayoutid IN"
                + " (SELECT webconfiglayoutid FROM portal_webconfig_layout"
                + " WHERE configid = ? AND (verticalid = ? OR verticalid = 0))"

                + " ORDER BY portal_webconfig_tab.webconfiglayoutid, portal_webconfig_tab.tabid,"
                + " portal_webconfig_tabentry.fieldnr",
                configAndVertical.ConfigId,
                configAndVertical.VerticalId);

            // The key joins the layout id and the tab id, for example "12|3". This keeps tabs with
            // the same tab id in different layouts apart. The query is an inner join, so a tab
            // with no entries returns no rows and is not loaded.
            EntityDataTools.Read(rawData, writer, 
                new EntityReaderInfo<WebConfigTab>() {
                        KeyColumn = 0,
                        KeyBuilder = row => 
                            Convert.ToString(row[0], CultureInfo.CurrentCulture) + "|" +
                            Convert.ToString(row[1], CultureInfo.CurrentCulture)
                }, new EntityReaderInfo<WebConfigTabItem>());

            // Build Tree
            var layouts = writer.GetRootCollectionOrEmpty<WebConfigLayout>();
            // The tabs can come back null when the query found none. BuildLayouts returns early in
            // that case, so the layouts go back without tabs.
            var tabs = writer.GetRootCollectionOrNull<WebConfigTab>();

            BuildLayouts(layouts, tabs);

            return layouts;
        }

        #endregion

        /// <summary>
        /// The configs in the hierarchy are combined with either the hierarchy's vertical or
        /// vertical 0. The rows are ordered by name, then configid descending, then verticalid
        /// descending. An optional raw SQL fragment is appended to the WHERE clause. The method
        /// returns null, not an empty collection, when no row matches.
        /// </summary>
        public IEntityCollection<WebConfigLayout> Find(IConfigAndVerticalIdHierarchy hierarchy, string whereClause = null) {
            string statement = "SELECT * FROM PORTAL_WEBCONFIG_LAYOUT" +
                " WHERE configid IN " + Sql.InClause(hierarchy) +
                "AND (verticalid = ? OR verticalid = 0) " + (whereClause ?? string.Empty) +
                " ORDER BY name, configid desc, verticalid desc";

            var rawData = Connection.ExecuteQuery(statement, hierarchy.VerticalId);

            if (rawData.IsEmpty()) {
                return null;
            }

            var writer = EntityWriterProvider.Default.CreateEntityWriter();

            EntityDataTools.Read(rawData, writer, new EntityReaderInfo<WebConfigLayout>());

            return writer.GetRootCollectionOrEmpty<WebConfigLayout>();
        }

        /// <summary>
        /// Returns null when no row has this id.
        /// </summary>
        public WebConfigLayout ReadById(Int32 id) {
            var rawData = Connection.ExecuteQuery(
                "SELECT * FROM PORTAL_WEBCONFIG_LAYOUT WHERE webconfiglayoutid = ?", id);

            if (rawData.IsEmpty()) {
                return null;
            }

            var writer = EntityWriterProvider.Default.CreateEntityWriter();

            EntityDataTools.Read(rawData, writer, new EntityReaderInfo<WebConfigLayout>());

            return writer.GetRootCollectionOrEmpty<WebConfigLayout>().FirstOrDefault();
        }

        /// <summary>
        /// Returns the first layout with this name from the hierarchy, which is the one with the
        /// highest configid and then the highest verticalid. Single quotes in the name are doubled,
        /// so a'b becomes 'a''b'. A null name is treated as empty.
        /// </summary>
        public WebConfigLayout ReadNextParent(IConfigAndVerticalIdHierarchy configAndVerticalIdHierarchy,
            string name) {
            var colection = Find(configAndVerticalIdHierarchy,
                " AND name = '" + (name ?? string.Empty).Replace("'", "''") + "'");

            if (colection != null && colection.Count > 0) {
                return colection[0];
            }

            return null;
        }

        #region Create

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
          "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public WebConfigLayout Create(WebConfigLayout entity) {
            // The identity insert returns the generated id. The layout is then read back by that
            // id, so the caller gets the values as they were stored.
            Permission.DemandCreateAccess(entity);

            var id = Connection.ExecuteIdentityInsert("portal_webconfig_layout", "webconfiglayoutid",
                "verticalid, configid, name",
                "VALUES (", "?,?,?)",
                entity.VerticalId, entity.ConfigId, entity.Name);

            return ReadById(id);
        }

        /// <summary>
        /// The tab id is written as supplied and is not generated. Inserting a tab changes its
        /// layout, so update access on WebConfigLayout is demanded as well as create access on
        /// WebConfigTab.
        /// </summary>
        public void CreateTab(WebConfigTab tab) {
            // Rights?
            Permission.DemandUpdateAccess(typeof(WebConfigLayout));
            Permission.DemandCreateAccess(typeof(WebConfigTab));

            // Execute
            Connection.ExecuteStatement(
                "INSERT INTO portal_webconfig_tab (webconfiglayoutid, tabid, textgroupid, textid)" +
                " VALUES (?,?,?,?)",
                tab.WebConfigLayoutId, tab.WebConfigTabId, Sql.TextGroupId(tab.TextGroupId), Sql.TextId(tab.TextId));
        }

        /// <summary>
        /// The tab item's WebConfigTabItemId is stored as the entry's fieldnr.
        /// </summary>
        public void CreateTabItem(WebConfigTabItem tabItem) {
            // Rights?
            Permission.DemandUpdateAccess(typeof(WebConfigLayout));
            Permission.DemandUpdateAccess(typeof(WebConfigTab));
            Permission.DemandCreateAccess(typeof(WebConfigTabItem));

            // Execute
            Connection.ExecuteStatement(
                "INSERT INTO portal_webconfig_tabentry (webconfiglayoutid, tabid, fieldnr, name)" +
                " VALUES (?,?,?,?)",
                tabItem.WebConfigLayoutId, tabItem.WebConfigTabId, tabItem.WebConfigTabItemId, tabItem.Name);
        }

        /// <summary>
        /// A new layout row is inserted through INSERT ... SELECT. It keeps the source's verticalid
        /// and name but takes the given configId. The return value is the new layout id.
        /// </summary>
        public int Copy(int configId, int sourceId) {
            Permission.DemandCopyAccess(typeof(WebConfigLayout));
            Permission.DemandCreateAccess(configId);

            return Connection.ExecuteIdentityInsert("portal_webconfig_layout", "webconfiglayoutid", "verticalid, configid, name",
                "SELECT ", "verticalid, ?, name FROM portal_webconfig_layout WHERE webconfiglayoutid = ?", configId, sourceId);
        }

        /// <summary>
        /// Every tab of layout sourceId is duplicated under layout targetId, keeping its tabid and
        /// text ids.
        /// </summary>
        public void CopyTab(int targetId, int sourceId) {
            Connection.ExecuteStatement(
                "INSERT INTO portal_webconfig_tab (webconfiglayoutid, tabid, textgroupid, textid)" +
                " SELECT ?, tabid, textgroupid, textid" +
                " FROM portal_webconfig_tab" +
                " WHERE webconfiglayoutid = ?",
                targetId, sourceId);
        }

        /// <summary>
        /// Every tab entry of layout sourceId is duplicated under layout targetId, keeping its
        /// tabid, fieldnr and name.
        /// </summary>
        public void CopyTabEntry(int targetId, int sourceId) {
            Connection.ExecuteStatement(
                "INSERT INTO portal_webconfig_tabentry (webconfiglayoutid, tabid, fieldnr, name)" +
                " SELECT ?, tabid, fieldnr, name" +
                " FROM portal_webconfig_tabentry" +
                " WHERE webconfiglayoutid = ?",
                targetId, sourceId);
        }
        #endregion

        #region Delete

        /// <summary>
        /// The layout is read first, both to check delete access on the actual entity and to return
        /// it. When the id does not exist, nothing is deleted, the transaction is not committed,
        /// and null is returned.
        /// </summary>
        public WebConfigLayout Delete(int id) {
            using (var transaction = Connection.BeginTransaction()) {
                var result = ReadById(id);

                if (result != null) {
                    Permission.DemandDeleteAccess(result);

                    // Entries are removed first, then tabs, then the layout, so child rows go
                    // before the rows they reference.
                    DeleteTabItem(id);
                    DeleteTab(id);

                    // Delete
                    Connection.ExecuteStatement(
                        "DELETE FROM portal_webconfig_layout WHERE webconfiglayoutid = ?",
                        id);

                    transaction.Commit();
                }

                return result;
            }
        }

        /// <summary>
        /// Here id is a layout id, and every tab of that layout is removed.
        /// </summary>
        public void DeleteTab(int id) {
            // Rights?
            Permission.DemandUpdateAccess(typeof(WebConfigLayout));
            Permission.DemandDeleteAccess(typeof(WebConfigTab));

            // Execute
            Connection.ExecuteStatement(
                "DELETE FROM portal_webconfig_tab WHERE webconfiglayoutid = ?",
                id);
        }

        /// <summary>
        /// Here id is a layout id, and every tab entry in all of that layout's tabs is removed.
        /// </summary>
        public void DeleteTabItem(int id) {
            // Rights?
            Permission.DemandUpdateAccess(typeof(WebConfigLayout));
            Permission.DemandUpdateAccess(typeof(WebConfigTab));
            Permission.DemandDeleteAccess(typeof(WebConfigTabItem));

            // Execute
            Connection.ExecuteStatement(
                "DELETE FROM portal_webconfig_tabentry WHERE webconfiglayoutid = ?",
                id);
        }

        #endregion

        #region Helper

        /// <summary>
        /// Each tab is attached to the layout whose Id equals the tab's WebConfigLayoutId. A
        /// layout's Tabs collection is created only when its first tab arrives. Tabs whose layout
        /// is not in the set are skipped. ToDictionary throws if two layouts share an Id.
        /// </summary>
        private static void BuildLayouts(IEnumerable<WebConfigLayout> layouts, IEnumerable<WebConfigTab> tabs) {
            if (layouts == null || tabs == null) {
                return;
            }

            var dictionary = layouts.ToDictionary(l => l.Id);

            foreach (var tab in tabs) {
                WebConfigLayout targetLayout;

                if (dictionary.TryGetValue(tab.WebConfigLayoutId, out targetLayout)) {
                    if (targetLayout.Tabs == null) {
                        targetLayout.Tabs = EntityCollection.Create<WebConfigTab>();
                    }

                    targetLayout.Tabs.Add(tab);
                }
            }
        }

        #endregion

        /// <summary>
        /// Layouts for either the given vertical or vertical 0 are matched, and the first layout
        /// read is returned. When nothing matches, the result is null.
        /// </summary>
        public WebConfigLayout ReadByName(IConfigAndVerticalId configAndVertical, string name) {
            var rawData = Connection.ExecuteQuery(
                "SELECT * FROM PORTAL_WEBCONFIG_LAYOUT WHERE name = ? AND configid = ? AND (verticalid = 0 OR verticalid = ?)",
                name, configAndVertical.ConfigId, configAndVertical.VerticalId);

            if (rawData.IsEmpty()) {
                return null;
            }

            EntityWriter writer = new EntityWriter();

            // Reading Layout
            EntityDataTools.Read(rawData, writer, new EntityReaderInfo<WebConfigLayout>());

            return writer.GetRootCollectionOrEmpty<WebConfigLayout>().FirstOrDefault();
        }

        /// <summary>
        /// Config and vertical are not used here; the lookup is by layout id alone.
        /// </summary>
        public WebConfigLayout ReadById(IConfigAndVerticalId configAndVertical, int id) {
            return ReadById(id);
        }
    }
}
