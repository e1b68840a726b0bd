/*
 * Stores analysis categories across three tables: the category row in portal_stat_category, its
 * numbered values in portal_stat_category_value and each value's criteria in
 * portal_stat_category_crit. Every read goes through FindWhere, which joins the three tables into
 * one flat result and rebuilds the category, value and criteria tree from it. Each write method
 * runs inside one transaction and demands permission. When it writes anything, it reads the
 * affected categories through ReadById so UnitHistory can log the create, copy, update or delete
 * before the commit.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Entities;
using update.Configuration.Dao.Contracts;
using update.Lib.Contracts;
using System.Data;
using update.Configuration.Data;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Lib;
using update.Configuration.Security;
using AnalysisCategory = update.Configuration.Entities.AnalysisCategory;

namespace update.Configuration.Dao
{
    [Export(typeof(IFindDao<AnalysisCategory>), Scope = "$transient")]
    internal class AnalysisCategoryDao : SimpleDaoBase<AnalysisCategory>
    {
        /// <summary>
        /// Returns the categories of the given configuration whose vertical matches or is 0, so
        /// rows stored with vertical 0 are returned for every vertical.
        /// </summary>
        public override IEnumerable<AnalysisCategory> Find(IConfigAndVerticalId configAndVertical)
        {
            return FindWhere("configid = ? AND (verticalid = 0 OR verticalid = ?)", configAndVertical.ConfigId,
                             configAndVertical.VerticalId);
        }

        /// <summary>
        /// The column is qualified with the table name because statcategoryid appears in all three
        /// joined tables. An id that matches no row yields null.
        /// </summary>
        public AnalysisCategory ReadById(int id)
        {
            return FindWhere("portal_stat_category.statcategoryid = ?", id).FirstOrDefault();
        }

        /// <summary>
        /// Creates a category named newName in the target configuration and vertical. When sourceId
        /// is positive, it instead copies that category with its values and criteria under the new
        /// name. Example: sourceId 0 or -1 creates an empty category, while sourceId 12 copies
        /// category 12. Nothing is written when the name is already taken in that scope.
        /// </summary>
        public void CreateOrCopy(IConfigAndVerticalId configAndVerticalId, string newName, int sourceId)
        {
            Permission.DemandCreateAccess(typeof(AnalysisCategory));
            Permission.DemandCreateAccess(configAndVerticalId);

            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {

                // Name uniqueness is checked against the target vertical and vertical 0, the same
                // scope that Find reads. A name used in vertical 0 therefore blocks the same name
                // in every vertical.
                if (Connection.ExecuteQuery(@"SELECT statcategoryid FROM portal_stat_category WHERE (verticalid = ? OR verticalid = 0) AND configid = ? AND name = ?",
                    configAndVerticalId.VerticalId, configAndVerticalId.ConfigId, newName).IsEmpty())
                {
                    if (sourceId > 0)
                    {
                        // The INSERT ... SELECT copies the source row's texts, other-mode settings
                        // and table and field ids, taking only the name, configuration and
                        // vertical from parameters. The returned id is the key for the child
                        // copies below.
                        int analysisCategoryId = Connection.ExecuteIdentityInsert("portal_stat_category", "statcategoryid",
                            "name, textgroupid, textid, othermode, othertextgroupid, othertextid, configid, verticalid, tableid, fieldid",
                            "SELECT ", "?, textgroupid, textid, othermode, othertextgroupid, othertextid, ?, ?, tableid, fieldid FROM portal_stat_category WHERE statcategoryid = ?", 
                            newName, configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, sourceId);

                        // Values and then criteria are copied under the new id with their valnr
                        // and critnr unchanged, so each criterion still belongs to the value with
                        // the same valnr.
                        Connection.ExecuteStatement(
                            "INSERT INTO portal_stat_category_value (statcategoryid, valnr, textgroupid, textid, refvalue, SubCategoryName) SELECT ?, valnr, textgroupid, textid, refvalue, SubCategoryName FROM portal_stat_category_value WHERE statcategoryid = ?",
                            analysisCategoryId, sourceId);

                        Connection.ExecuteStatement(
                            "INSERT INTO portal_stat_category_crit (statcategoryid, valnr, critnr, valuefrom, valueto, crittype, valuefromcatvalid) SELECT ?, valnr, critnr, valuefrom, valueto, crittype, valuefromcatvalid FROM portal_stat_category_crit WHERE statcategoryid = ?",
                            analysisCategoryId, sourceId);

                        // Both categories are read after the child rows are inserted, so the
                        // history entry sees the complete copied tree.
                        AnalysisCategory source = ReadById(sourceId);
                        AnalysisCategory target = ReadById(analysisCategoryId);
                        UnitHistory.AddCopy(this.Connection, target, source, null);
                    }
                    else
                    {
                        // A new category starts with no values or criteria and othermode 0; its
                        // texts and table and field ids are not set here.
                        int analysisCategoryId = Connection.ExecuteIdentityInsert("portal_stat_category", "statcategoryid",
                                                              "name, othermode, verticalid, configid",
                                                              " VALUES (",
                                                              "?,0,?,?)",
                                                              newName,
                                                              configAndVerticalId.VerticalId,
                                                              configAndVerticalId.ConfigId);

                        AnalysisCategory category = ReadById(analysisCategoryId);
                        UnitHistory.AddCreate(this.Connection, category, null);
                    }
                }

                // The commit also runs when the name check blocked the insert, closing the
                // transaction with no changes.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Copies an AnalysisCategory to another configuration
        /// </summary>
        /// <param name="sourceId">
        /// is Id of the source AnalysisCategory to be Copied  <br/>
        /// </param>
        /// <param name="configAndVerticalId">
        /// the target configuration and vertical<br/>
        /// <br/>
        /// </param>
        /// <remarks>
        /// if an AnalysisCategory has Items that refer to the AnalysisCategory (Subcategory) 
        /// all items are copied. 
        /// </remarks>
        public void Copy(IConfigAndVerticalId configAndVerticalId, int sourceId)
        {
            Permission.DemandCreateAccess(typeof(AnalysisCategory));
            Permission.DemandCreateAccess(configAndVerticalId);

            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                // Skips the copy when the target configuration, in the target vertical or vertical
                // 0, already has a category with the source's name.
                if (Connection.ExecuteQuery(@"SELECT statcategoryid FROM portal_stat_category WHERE (verticalid = ? OR verticalid = 0) AND configid = ? AND name in (SELECT name FROM portal_stat_category WHERE statcategoryid = ?)",
                            configAndVerticalId.VerticalId, configAndVerticalId.ConfigId, sourceId).IsEmpty())
                {
                    // Unlike CreateOrCopy, the name is taken from the source row, so the copy
                    // keeps its name and only the configuration and vertical change.
                    int analysisCategoryId = Connection.ExecuteIdentityInsert("portal_stat_category", "statcategoryid",
                        "name, textgroupid, textid, othermode, othertextgroupid, othertextid, configid, verticalid, tableid, fieldid",
                        "SELECT ", "name, textgroupid, textid, othermode, othertextgroupid, othertextid, ?, ?, tableid, fieldid FROM portal_stat_category WHERE statcategoryid = ?", 
                        configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, sourceId);

                    Connection.ExecuteStatement(
                        "INSERT INTO portal_stat_category_value (statcategoryid, valnr, textgroupid, textid, refvalue, SubCategoryName) SELECT ?, valnr, textgroupid, textid, refvalue, SubCategoryName FROM portal_stat_category_value WHERE statcategoryid = ?",
                        analysisCategoryId, sourceId);

                    Connection.ExecuteStatement(
                        "INSERT INTO portal_stat_category_crit (statcategoryid, valnr, critnr, valuefrom, valueto, crittype, valuefromcatvalid) SELECT ?, valnr, critnr, valuefrom, valueto, crittype, valuefromcatvalid FROM portal_stat_category_crit WHERE statcategoryid = ?",
                        analysisCategoryId, sourceId);

                    AnalysisCategory source = ReadById(sourceId);
                    AnalysisCategory target = ReadById(analysisCategoryId);
                    UnitHistory.AddCopy(this.Connection, target, source, null);
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Overwrites the category's texts, other mode and table and field ids, then replaces all
        /// of its values and criteria with those in entity.Values. The name, configuration and
        /// vertical are not changed, and the optional historyInfo is passed on to UnitHistory.
        /// </summary>
        public void Update(AnalysisCategory entity, UnitHistoryInfo historyInfo = null)
        {
            Permission.DemandUpdateAccess(entity);

            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                Connection.ExecuteStatement(
                    "UPDATE portal_stat_category " +
                    "SET textgroupid = ?, textid = ?, othermode = ?, othertextgroupid = ?, othertextid = ?, tableid = ?, fieldid = ? " +
                    "WHERE statcategoryid = ?",
		            Sql.TextGroupId(entity.TextGroupId), Sql.TextId(entity.TextId), entity.OtherMode, Sql.TextGroupId(entity.OtherTextGroupId), Sql.TextId(entity.OtherTextId), Sql.NullIfNegative(entity.TableId), Sql.NullIfNegative(entity.FieldId), entity.Id);

                // Criteria are deleted before values, the same order Delete uses. Both sets are
                // cleared so the loop below can reinsert the full set, which means a value left
                // out of entity.Values is gone after the update.
                Connection.ExecuteStatement("DELETE FROM portal_stat_category_crit WHERE statcategoryid = ?", entity.Id);
                Connection.ExecuteStatement("DELETE FROM portal_stat_category_value WHERE statcategoryid = ?", entity.Id);

                // Each value row is written before its criteria, and the keys written come from
                // the value and criteria objects themselves.
                foreach (AnalysisCategoryValue entry in entity.Values)
                {
                    Connection.ExecuteStatement(
                        "INSERT INTO portal_stat_category_value (statcategoryid, valnr, textgroupid, textid, refvalue, SubCategoryName) " +
                        "VALUES (?,?,?,?,?,?)",
		                entry.AnalysisCategoryId, entry.AnalysisCategoryValueId, Sql.TextGroupId(entry.TextGroupId), Sql.TextId(entry.TextId), entry.Value, entry.SubAnalysisCategoryName);

                    foreach (AnalysisCategoryCriteria criteria in entry.Criteria)
                    {
                        Connection.ExecuteStatement(
                        "INSERT INTO portal_stat_category_crit (statcategoryid, valnr, critnr, valuefrom, valueto, crittype, valuefromcatvalid) " +
                        "VALUES (?,?,?,?,?,?,?)",
		                    criteria.AnalysisCategoryId, criteria.AnalysisCategoryValueId, criteria.AnalysisCategoryCriteriaId, criteria.ValueFrom, criteria.ValueTo, criteria.CriteriaType, criteria.ValueFromCatalogValueId);
                    }
                }

                // The entity is re-read inside the transaction, so the history records what was
                // stored rather than the caller's object.
                entity = ReadById(entity.Id);
                UnitHistory.AddUpdate(Connection, entity, historyInfo);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Deletes a category and its child rows; an unknown id changes nothing apart from an empty
        /// commit. The category is read first, inside the transaction, because both the permission
        /// check and the history entry need the entity.
        /// </summary>
        public void Delete(int id)
        {
            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                AnalysisCategory category = ReadById(id);
                if (category != null)
                {
                    Permission.DemandDeleteAccess(category);

                    Connection.ExecuteStatement(
                        "DELETE FROM portal_stat_category_crit WHERE statcategoryid = ?",
		                id);
                    Connection.ExecuteStatement(
                        "DELETE FROM portal_stat_category_value WHERE statcategoryid = ?",
		                id);
                    // The category row is removed last, after its criteria and values, so no child
                    // rows are left referring to a deleted id.
                    Connection.ExecuteStatement(
                        "DELETE FROM portal_stat_category WHERE statcategoryid = ?",
		                id);

                    UnitHistory.AddDelete(this.Connection, category, null);
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Runs one query that LEFT JOINs categories to values and values to criteria, appends the
        /// caller's where clause and passes its positional ? parameters through. Because of the
        /// joins, a category with two values of three criteria each comes back as six rows.
        /// Ordering by name, valnr and critnr keeps related rows together.
        /// </summary>
        private IEnumerable<AnalysisCategory> FindWhere(string where, params object[] parameters)
        {
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

            // Criteria are joined on both statcategoryid and valnr, because a valnr only
            // identifies a value within one category.
            DataTable table = Connection.ExecuteQuery(
"SELECT portal_stat_category.configid, portal_stat_category.verticalid,\r\n        portal_stat_category.statcategoryid, portal_stat_category_value.valnr, name, portal_stat_category.textgroupid, portal_stat_category.textid, portal_stat_category.othermode, portal_stat_category.othertextgroupid, portal_stat_category.othertextid, \r\n        portal_stat_category_value.textgroupid As ValueTextgroupid, portal_stat_category_value.textid as ValueTextId, portal_stat_category_value.refvalue, portal_stat_category_value.SubCategoryName,\r\n        portal_stat_category_crit.critnr, portal_stat_category_crit.valuefrom, portal_stat_category_crit.valueto, portal_stat_category_crit.crittype, portal_stat_category_crit.valuefromcatvalid\r\nFROM portal_stat_category \r\nLEFT JOIN portal_stat_category_value ON portal_stat_category.statcategoryid = portal_stat_category_value.statcategoryid \r\nLEFT JOIN portal_stat_category_crit ON portal_stat_category_value.statcategoryid = portal_stat_category_crit.statcategoryid AND portal_stat_category_value.valnr = portal_stat_category_crit.valnr\r\nWHERE " + where + " \r\nORDER BY name, portal_stat_category_value.valnr, portal_stat_category_crit.critnr",
         parameters);

            int categoryIdcolumnIndex = table.ToColumnIndex("statcategoryid");
            int valueIdcolumnIndex = table.ToColumnIndex("valnr");

            // EntityDataTools.Read rebuilds the tree from the flat rows, keying categories on
            // statcategoryid and values on valnr. The DBNull filters skip the null columns the
            // LEFT JOINs produce, so a category without values yields no value entries and a value
            // without criteria yields no criteria.
            EntityDataTools.Read(table,
                                 writer,
                                 new EntityReaderInfo<AnalysisCategory> { KeyColumn = categoryIdcolumnIndex },
                                 new EntityReaderInfo<AnalysisCategoryValue>
                                     {
                                         Filter = EntityDataTools.DBNullFilter(table.ToColumnIndex("valnr")),
                                         KeyColumn = valueIdcolumnIndex
                                     },
                                 new EntityReaderInfo<AnalysisCategoryCriteria>
                                     {
                                         Filter = EntityDataTools.DBNullFilter(table.ToColumnIndex("critnr"))
                                     });

            // The writer's root collection holds the rebuilt categories.
            return writer.GetRootCollectionOrEmpty<AnalysisCategory>();
        }
    }
}
