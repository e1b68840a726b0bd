using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao.Contracts;
using update.Configuration.Entities;
using update.Configuration.Data;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;
using DataTableExtensions = update.Configuration.Data.DataTableExtensions;
using SearchAndList = update.Configuration.Entities.SearchAndList;

namespace update.Configuration.Dao
{
    [Export(typeof(IFindDao<SearchAndList>), Scope = "$transient")]
    internal class SearchAndListDao : SimpleDaoBase<SearchAndList>
    {
        public override IEnumerable<SearchAndList> Find(IConfigAndVerticalId configAndVertical)
		{
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			// Ordering by name and then verticalid DESC puts a vertical-specific row ahead of the
			// vertical-0 row with the same name.
			DataTable table = Connection.ExecuteQuery(@"SELECT * FROM portal_searchandlist WHERE (verticalid = ? OR verticalid = 0) AND configid = ? ORDER BY name, verticalid DESC",
				configAndVertical.VerticalId, configAndVertical.ConfigId);
			
			int columnNameIndex = table.ToColumnIndex("name");

			// Keeps only the first row of each name. For example, rows (A,v5),(A,v0),(B,v0)
			// produce A from v5 and B from v0.
			Func<DataRow, DataRow, bool> filter = (row, previousRow) =>
				previousRow == null || !Equals(previousRow[columnNameIndex], row[columnNameIndex]);

		    EntityDataTools.Read<SearchAndList>(table, writer, filter);

		    // Every read passes through EnterpriseDifferentiator.Filter, so it may return fewer
		    // entities than the query matched.
		    return EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<SearchAndList>());
		}

		public IEnumerable<SearchAndList> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			return DaoTools.Find<SearchAndList>(this, hierarchy);
		}

        public SearchAndList Create(SearchAndList entity, UnitHistoryInfo unitHistoryInfo = null)
        {
            Permission.DemandCreateAccess(entity);

            // A duplicate name in the same config and vertical returns null and nothing is
            // written.
            if (Connection.Exists("SELECT searchandlistid FROM portal_searchandlist WHERE name = ? AND configid = ? AND verticalid = ?",
                                  entity.Name, entity.ConfigId, entity.VerticalId))
            {
                return null;
            }

            // Missing group names default to the table's og value. If the table has no og, the
            // names stay as given, possibly empty.
            var defaultGroupName = Connection.ExecuteQueryScalar("SELECT og FROM portal_table WHERE tableid = ?", entity.TableId) as string;

            if (defaultGroupName != null)
            {
                if (string.IsNullOrEmpty(entity.FieldGroupName))
                {
                    entity.FieldGroupName = defaultGroupName;
                }

                if (string.IsNullOrEmpty(entity.HeaderGroupName))
                {
                    entity.HeaderGroupName = defaultGroupName;
                }
            }
             
            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                var id = Connection.ExecuteIdentityInsert(
                        "portal_searchandlist",
                        "searchandlistid",
                        "fieldgroupname, headergroupname, verticalid, configid, name, tableid",
                        "VALUES (",
                        "?,?,?,?,?,?)",
                        entity.FieldGroupName, entity.HeaderGroupName, entity.VerticalId, entity.ConfigId, entity.Name, entity.TableId);

                entity.Id = id;
                
                transaction.Commit();
            }
            
            // History is written after the commit and outside the transaction, so a history
            // failure does not roll back the insert.
            UnitHistory.AddCreate(Connection, entity, unitHistoryInfo);

            return entity;
        }

        public SearchAndList Copy(IConfigAndVerticalId configAndVerticalId, int copyFromId, string nameOfCopy = null, UnitHistoryInfo unitHistoryInfo = null)
		{
			Permission.DemandCopyAccess(typeof(SearchAndList));
			Permission.DemandCreateAccess(configAndVerticalId);

			SearchAndList sourceEntity = ReadById(copyFromId);

			if (sourceEntity == null)
			{
				return null;
			}

			// With no name given, the copy keeps the source name. It is refused only when that
			// name already exists in the target.
			if (String.IsNullOrEmpty(nameOfCopy))
			{
				nameOfCopy = sourceEntity.Name;
			}

            if(Connection.Exists("SELECT searchandlistid FROM portal_searchandlist WHERE name = ? AND configid = ? AND verticalid = ?", nameOfCopy, configAndVerticalId.ConfigId, configAndVerticalId.VerticalId))
            {
                return null;
            }

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				// The insert copies columns straight from the source row in SQL and overrides only
				// config, vertical and name. Any column missing from this list is not copied.
				int id = Connection.ExecuteIdentityInsert(
					"portal_searchandlist",
					"searchandlistid",
					"configid, verticalid, name, fieldgroupname, headergroupname, menu, defaultaction, abcsearchfield, tableid, helpid, BottomContextMenu, ViewManagerObject, FilterName, description",
					" SELECT ",
					"?, ?, ?, fieldgroupname, headergroupname, menu, defaultaction, abcsearchfield, tableid, helpid, BottomContextMenu, ViewManagerObject, FilterName, description FROM portal_searchandlist WHERE searchandlistid = ?",
					configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, nameOfCopy, copyFromId);

				// Reads inside the transaction, so it sees the new row and records the copy
				// history before the commit.
				SearchAndList entity = ReadById(id);
                UnitHistory.AddCopy(Connection, entity, sourceEntity, unitHistoryInfo);

				transaction.Commit();

				return entity;
			}
		}

        public SearchAndList Update(SearchAndList entity, UnitHistoryInfo unitHistoryInfo = null)
        {
            Permission.DemandUpdateAccess(entity);

            // Runs without a transaction. TableId, name, config and vertical cannot be changed by
            // an update.
            Connection.ExecuteStatement(
                "UPDATE portal_searchandlist SET fieldgroupname = ?, headergroupname = ?, menu= ?,  defaultaction = ?, abcsearchfield = ?, helpid = ?, bottomcontextmenu = ?, viewmanagerobject = ?, filtername = ?, description = ? WHERE searchandlistid = ?",
                                        entity.FieldGroupName, entity.HeaderGroupName, entity.MenuName, entity.DefaultActionMenuName, Sql.NullIfMin(entity.AbcSearchFieldId), entity.HelpId, entity.BottomContextMenu, entity.ViewManagerObject, entity.FilterName, entity.Description, entity.Id);

            // Returns the stored state, which may be null if Filter drops the entity.
            entity = ReadById(entity.Id);
            
            UnitHistory.AddUpdate(Connection, entity, unitHistoryInfo);

            return entity;
        }

        public void Delete(int id, UnitHistoryInfo unitHistoryInfo = null)
		{
			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				SearchAndList entity = ReadById(id);

				if (entity != null)
				{
					Permission.DemandDeleteAccess(entity);

					// Deleting an id that does not exist does nothing and writes no history.
					Connection.ExecuteStatement("DELETE FROM portal_searchandlist WHERE searchandlistid = ?", id);
                    UnitHistory.AddDelete(Connection, entity, unitHistoryInfo);
					transaction.Commit();
				}
			}
		}

		public SearchAndList ReadById(int id)
		{
			DataTable table = Connection.ExecuteQuery("select * from portal_searchandlist where searchandlistid = ?", id);

            IEntityWriter entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

            EntityDataTools.Read(table, entityWriter,
                                 new EntityReaderInfo<SearchAndList>());
			
			return EnterpriseDifferentiator.Filter(entityWriter.GetRootCollectionOrEmpty<SearchAndList>()).FirstOrDefault();
		}

        public IEnumerable<IdAndName> FindByReferencedMenu(IConfigAndVerticalIdHierarchy hierarchy, string menuName)
        {
            DataTable dataTable = Connection.ExecuteQuery(@"
				SELECT name, searchandlistid
				FROM PORTAL_SEARCHANDLIST
				WHERE (menu = ? OR defaultaction = ?)
				  AND (verticalid = 0 OR verticalid = ?)
				  AND configid IN " + Sql.InClause(hierarchy) + @"
				ORDER BY name, configid DESC, verticalid DESC",
                               menuName, menuName, hierarchy.VerticalId);
            return dataTable.GetFirstIdForName("searchandlistid", "name", null);
        }

        public SearchAndList ReadByName(IConfigAndVerticalIdHierarchy hierarchy, string name)
        {
            // Several configs in the hierarchy may define the name. ORDER BY configid DESC puts
            // the highest config id first, and FirstOrDefault takes that one after Filter.
            string sql = "SELECT * FROM PORTAL_SEARCHANDLIST WHERE (verticalid = 0 OR verticalid = ?) AND configid IN " + Sql.InClause(hierarchy) + " AND name = ? ORDER BY configid DESC, verticalid DESC";

            DataTable table = Connection.ExecuteQuery(sql, hierarchy.VerticalId, name);

            if (table.IsEmpty())
            {
                return null;
            }

            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(table, writer, new EntityReaderInfo<SearchAndList>());
            return EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<SearchAndList>()).FirstOrDefault();
        }

        public SearchAndList ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, string name)
        {
			// Leaves out the current config, so this returns the nearest inherited definition.
			// When the config ties, the vertical-specific row comes before vertical 0.
			string sql = "select * from portal_searchandlist where name = ? and configid <> ? and configid in " + Sql.InClause(hierarchy) + " and (verticalid = 0 or verticalid = ?) order by configid desc, verticalid desc";

			DataTable table = Connection.ExecuteQuery(sql, name, hierarchy.ConfigId, hierarchy.VerticalId);

			if (table.IsEmpty())
			{
				return null;
			}

            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(table, writer, new EntityReaderInfo<SearchAndList>());
            return EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<SearchAndList>()).FirstOrDefault();
        }

    }
}
