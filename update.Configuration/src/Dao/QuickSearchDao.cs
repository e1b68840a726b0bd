using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;
using QuickSearch = update.Configuration.Entities.QuickSearch;
using QuickSearchEntry = update.Configuration.Entities.QuickSearchEntry;

namespace update.Configuration.Dao
{
    [Export(typeof(IFindDao<QuickSearch>), Scope = "$transient")]
    internal class QuickSearchDao : SimpleDaoBase<QuickSearch>
    {
        public override IEnumerable<QuickSearch> Find(IConfigAndVerticalId configAndVertical)
		{
			// Only the exact vertical is matched here, unlike the searches that also accept
			// vertical 0.
			return FindWhere("portal_quicksearch.configid = ? AND portal_quicksearch.verticalid = ?",
			                 configAndVertical.ConfigId, configAndVertical.VerticalId);
		}

		public QuickSearch ReadById(int id)
		{
			// Returns null when no row matches. A quick search that has no entries is found with
			// an empty entry list.
			return FindWhere("portal_quicksearch.quicksearchid = ?", id).FirstOrDefault();
		}


		public QuickSearch Create(QuickSearch entity)
		{
			// The permission check runs before the transaction opens, so a refused caller starts
			// no database work.
			Permission.DemandCreateAccess(entity);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				int id = Connection.ExecuteIdentityInsert(
					"portal_quicksearch",
					"quicksearchid",
					"configid, verticalid",
					"VALUES (",
					"?, ?)",
					entity.ConfigId, entity.VerticalId);
				
				// The new id has to be set before the entries are written, because each entry
				// takes its foreign key from it.
				entity.Id = id;

				if (entity.Entries != null)
				{
					foreach (var entry in entity.Entries)
					{
						// Entries get their parent id here. Update does not do this, so entries
						// passed to Update must already carry the correct QuickSearchId.
						entry.QuickSearchId = entity.Id;
						CreateEntry(entry);
					}
				}

				transaction.Commit();

				return entity;
			}
		}

		public void Update(QuickSearch entity)
		{
			Permission.DemandUpdateAccess(entity);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				// Update replaces the whole entry set: it deletes every entry, then inserts the
				// given ones. A null Entries list leaves the quick search with no entries.
				DeleteEntries(entity.Id);

				if (entity.Entries != null)
				{
					foreach (var entry in entity.Entries)
					{
						CreateEntry(entry);
					}
				}

				transaction.Commit();
			}
		}
		public void Delete(int id)
		{
			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				// A missing id does nothing. The transaction is then disposed without commit and
				// no exception is thrown.
				var quickSearch = ReadById(id);

				if (quickSearch != null)
				{
					Permission.DemandDeleteAccess(quickSearch);

					// Entries are deleted before the parent row so that no entry is left pointing
					// at a removed quick search.
					Connection.ExecuteStatement("DELETE FROM portal_quicksearch_entry WHERE quicksearchid = ?", id);
					Connection.ExecuteStatement("DELETE FROM portal_quicksearch WHERE quicksearchid = ?", id);
					transaction.Commit();
				}
			}
		}

		public QuickSearch Copy(IConfigAndVerticalId configAndVertical, int sourceId)
		{
			Permission.DemandCopyAccess(typeof(QuickSearch));
			// Rights are checked against the target config and vertical, not against the source
			// entity.
			Permission.DemandCreateAccess(configAndVertical);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				QuickSearch sourceEntity = ReadById(sourceId);

				if (sourceEntity == null)
				{
					return null;
				}

                QuickSearch quickSearch2Save = new QuickSearch{ConfigId = configAndVertical.ConfigId, VerticalId = configAndVertical.VerticalId};
                // Create opens its own transaction inside this one and commits it. What this
                // commit means for the outer transaction depends on how IDatabaseTransaction
                // nests.
                var newQuickSearch = Create(quickSearch2Save);

                // Entries are copied row by row in SQL from the source. The copy includes
                // processid, as CreateEntry does.
                CopyEntries(sourceId, newQuickSearch.Id);
						
				transaction.Commit();

				// Reads the result back again, so the returned entity carries the copied entries
				// rather than the empty list it was created with.
				return ReadById(newQuickSearch.Id);
			}
		}

	    private void DeleteEntries(int quickSearchId)
	    {
		    Connection.ExecuteStatement("DELETE FROM portal_quicksearch_entry WHERE quicksearchid = ?", quickSearchId);
	    }

	    private void CreateEntry(QuickSearchEntry entry)
		{
			Connection.ExecuteStatement("INSERT INTO portal_quicksearch_entry (quicksearchid, nr, tableid, fieldid, flags, textgroupid, textid, menuname, processid) VALUES (?,?,?,?,?,?,?,?,?)",
				entry.QuickSearchId, entry.QuickSearchEntryId, entry.TableId, entry.FieldId, entry.Flags, Sql.TextGroupId(entry.TextGroupId), Sql.TextId(entry.TextId), entry.MenuName, Sql.CrmProcessId(entry.ProcessId));
		}

		private void CopyEntries(int sourceId, int targetId)
		{
			Permission.DemandUpdateAccess(typeof(QuickSearch));
			Permission.DemandCreateAccess(typeof(QuickSearchEntry));

            Connection.ExecuteStatement("INSERT INTO portal_quicksearch_entry (quicksearchid, nr, tableid, fieldid, flags, textgroupid, textid, menuname, processid) SELECT ?, nr, tableid, fieldid, flags, textgroupid, textid,menuname, processid FROM portal_quicksearch_entry WHERE quicksearchid = ?", 
				targetId, sourceId);
		}
	    
		/// <summary>
		/// The where text is joined into the SQL as it stands, and its values go through
		/// parameters. Results are ordered by entry nr, so entries keep their stored sequence.
		/// </summary>
		private IEnumerable<QuickSearch> FindWhere(string where, params object[] parameters)
		{
		    IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

		    EntityDataTools.Read(Connection.ExecuteQuery(@"SELECT portal_quicksearch.quicksearchid, portal_quicksearch_entry.tableid, portal_quicksearch_entry.fieldid, portal_quicksearch_entry.textgroupid, portal_quicksearch_entry.textid, portal_quicksearch_entry.flags, portal_quicksearch_entry.menuname, verticalid, configid, nr , portal_quicksearch_entry.processid FROM portal_quicksearch LEFT OUTER JOIN portal_quicksearch_entry ON portal_quicksearch.quicksearchid = portal_quicksearch_entry.quicksearchid WHERE " + where + " ORDER BY portal_quicksearch_entry.nr", parameters), writer,
                new EntityReaderInfo<QuickSearch> { KeyColumn = 0 },
                new EntityReaderInfo<QuickSearchEntry> { Filter = EntityDataTools.DBNullFilter(9) });

			var collection = writer.GetRootCollectionOrEmpty<QuickSearch>();

			foreach (QuickSearch quickSearch in collection)
			{
				// Name is not read from the database, so every quick search gets this fixed name.
				quickSearch.Name = "QuickSearch";
			}
			return collection;
		}
    }
}
