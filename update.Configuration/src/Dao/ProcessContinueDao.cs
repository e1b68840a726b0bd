/*
 * Reads and writes process continue steps, each a row in portal_wizcont with numbered option rows
 * in portal_wizcont_options whose refid may point to a portal_pageref entry. Find and both
 * ReadById overloads go through FindWhere, which joins steps to their options, orders rows by name
 * with the most specific config and vertical first, and lets the entity reader keep one step per
 * name. Create, Update, Copy and Delete run all their statements in one transaction on the shared
 * Connection and commit only after the last statement. Create, Update and Copy demand permissions
 * before opening that transaction, while Delete checks them inside it. Update rewrites the whole
 * option list, and Copy also duplicates each referenced action through ActionDao.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;
using ProcessContinue = update.Configuration.Entities.ProcessContinue;
using ProcessContinueOption = update.Configuration.Entities.ProcessContinueOption;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<ProcessContinue>), Scope = "$transient")]
	internal class ProcessContinueDao : SimpleDaoBase<ProcessContinue>, IReadByIdDao<ProcessContinue>
	{
		/// <summary>
		/// When true, options are ordered by their position nr instead of their sortnr; FindWhere
		/// reads this on every query.
		/// </summary>
		public bool OrderById { get; set; }

		public override IEnumerable<ProcessContinue> Find(IConfigAndVerticalId configAndVertical)
		{
			return Find(ConfigAndVerticalIdHierarchy.From(configAndVertical));
		}

		public IEnumerable<ProcessContinue> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			// Matches steps of any config in the hierarchy that belong to the requested vertical
			// or to vertical 0; the ids are written straight into the SQL text.
			var where = string.Format(CultureInfo.CurrentCulture, "wc.configid IN {0} AND (wc.verticalid = {1} OR wc.verticalid = 0)",
				Sql.InClause(hierarchy), hierarchy.VerticalId);
			return FindWhere(where);
		}

		public ProcessContinue ReadById(IConfigAndVerticalId configAndVertical, int id)
		{
			// The config argument is not used, so the lookup is by id alone.
			return ReadById(id);
		}

		public ProcessContinue ReadById(int id)
		{
			// Returns null when no step has this id.
			return FindWhere(string.Format(CultureInfo.CurrentCulture, "wc.wizardcontinueid = {0}", id)).FirstOrDefault();
		}

		public int Create(string name, IConfigAndVerticalId config)
		{
			Permission.DemandCreateAccess(typeof(ProcessContinue));
			Permission.DemandCreateAccess(config);

			using (var trans = Connection.BeginTransaction())
			{
				// Only name, vertical and config are set here; texts and options stay empty until
				// Update.
				var newId = Connection.ExecuteIdentityInsert("portal_wizcont", "wizardcontinueid",
					"name, verticalid, configid", "VALUES (", "?,?,?)", name, config.VerticalId, config.ConfigId);

				trans.Commit();
				return newId;
			}
		}

		public void Update(ProcessContinue entity)
		{
			Permission.DemandUpdateAccess(entity);

			using (var trans = Connection.BeginTransaction())
			{
				// A text id is stored only together with a text group; without a group both
				// columns are written as null.
				var textGroup = Sql.TextGroupId(entity.TextGroupId);
				var text = (textGroup == null) ? null : Sql.TextId(entity.TextId);

				Connection.ExecuteStatement("UPDATE portal_wizcont SET textgroupid = ?, textid = ? WHERE wizardcontinueid = ?",
					textGroup, text, entity.Id);

				// Options are replaced wholesale: all old rows are deleted and the current list is
				// inserted again.
				Connection.ExecuteStatement("DELETE from portal_wizcont_options WHERE wizardcontinueid = ?", entity.Id);

				// nr is the position in entity.Options starting at 1, while sortnr keeps each
				// option's own SortOrder; three options become nr 1, 2 and 3 whatever their sort
				// orders.
				var nr = 1;
				foreach(var option in entity.Options)
				{
					textGroup = Sql.TextGroupId(option.TextGroupId);
					text = (textGroup == null) ? null : Sql.TextId(option.TextId);
					// An ActionId of zero or less is stored as a null refid, meaning no linked
					// action.
					var refId = (option.ActionId > 0) ? option.ActionId : (object)null;

					Connection.ExecuteStatement("INSERT INTO portal_wizcont_options (wizardcontinueid, nr, sortnr, refid, textgroupid, textid) VALUES (?,?,?,?,?,?)",
						entity.Id, nr, option.SortOrder, refId, textGroup, text);

					nr++;
				}

				trans.Commit();
			}
		}

		public int Copy(int id, IConfigAndVerticalId config)
		{
			Permission.DemandCopyAccess(typeof(ProcessContinue));
			Permission.DemandCreateAccess(config);

			using (var trans = Connection.BeginTransaction())
			{
				// The new header keeps the source name, texts and vertical but takes the target
				// config id.
				var newId = Connection.ExecuteIdentityInsert("portal_wizcont", "wizardcontinueid",
					"name, textgroupid, textid, configid, verticalid", "SELECT ", "name, textgroupid, textid, ?, verticalid FROM portal_wizcont WHERE wizardcontinueid = ?",
					config.ConfigId, id);

				Connection.ExecuteStatement("INSERT INTO portal_wizcont_options (wizardcontinueid, nr, sortnr, refid, textgroupid, textid) " +
					"SELECT ?, nr, sortnr, refid, textgroupid, textid FROM portal_wizcont_options WHERE wizardcontinueid = ?", newId, id);

				// Options are first copied with their old refids, then each non-null refid is
				// replaced by a fresh copy of its action; an option with refid 40 ends up pointing
				// at the id ActionDao returns for copying 40, and an option without refid stays
				// null.
				using (var dataAccess = Connection.ExecuteQuery("SELECT nr, refid FROM portal_wizcont_options WHERE wizardcontinueid = ? AND NOT refid IS NULL ORDER BY nr", newId))
				{
					foreach (DataRow row in dataAccess.Rows)
					{
						var refId = row.GetInt32("refid");
						// The ActionDao is given this same Connection, so its statements run on
						// the connection that holds the open transaction.
						int newRefId = new ActionDao{ Connection = Connection }.Copy(refId, config);

						Connection.ExecuteStatement("UPDATE portal_wizcont_options SET refid = ? WHERE wizardcontinueid = ? AND nr = ?",
							newRefId, newId, row.GetInt32("nr"));
					}
				}

				trans.Commit();
				return newId;
			}
		}

		public void Delete(int id)
		{
			using (var trans = Connection.BeginTransaction())
			{
				// A missing id is not an error: nothing is deleted and the transaction commits
				// without changes.
				var processContinue = ReadById(id);
				if (processContinue != null)
				{
					Permission.DemandDeleteAccess(processContinue);

					IEnumerable<int> refIds;
					using (var options = Connection.ExecuteQuery("SELECT refid FROM portal_wizcont_options WHERE wizardcontinueid = ? AND NOT refid IS NULL", id))
					{
						refIds = from row in options.Rows.Cast<DataRow>() select row.GetInt32("refid");
					}

					// Option rows go first, then for each referenced page ref its arguments before
					// the ref itself, and the step header last.
					Connection.ExecuteStatement("DELETE FROM portal_wizcont_options WHERE wizardcontinueid = ?", id);

					foreach (int refId in refIds)
					{
						Connection.ExecuteStatement("DELETE FROM portal_pageref_arguments WHERE refid = ?", refId);
						Connection.ExecuteStatement("DELETE FROM portal_pageref WHERE refid = ?", refId);
					}

					Connection.ExecuteStatement("DELETE FROM portal_wizcont WHERE wizardcontinueid = ?", id);
				}
				trans.Commit();
			}
		}

		private IEnumerable<ProcessContinue> FindWhere(string where)
		{
			var writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
			string syntax;
			// nr follows the list order written by Update, sortnr the option's SortOrder.
			var sortColumn = OrderById ? "nr" : "sortnr";

			// Oracle gets the (+) outer join form, other databases the ANSI LEFT OUTER JOIN; both
			// select the same columns in the same order, which the index-based filters below rely
			// on.
			if (Database.IsOracle)
			{
				syntax = @"SELECT wc.wizardcontinueid, wc.textgroupid AS wc_textgroupid, wc.textid as wc_textid, wc.name, wc.configid, wc.verticalid,
						wco.nr, wco.sortnr, wco.refid, wco.textgroupid AS wco_textgroupid, wco.textid AS wco_textid 
						FROM portal_wizcont wc, portal_wizcont_options wco 
						WHERE wc.wizardcontinueid = wco.wizardcontinueid(+) 
							AND " + where + @"
						ORDER BY name, configid DESC, verticalid DESC, " + sortColumn;
			}
			else
			{
				syntax = @"SELECT wc.wizardcontinueid, wc.textgroupid AS wc_textgroupid, wc.textid as wc_textid, wc.name, wc.configid, wc.verticalid, 
						wco.nr, wco.sortnr, wco.refid, wco.textgroupid AS wco_textgroupid, wco.textid AS wco_textid 
						FROM portal_wizcont wc
						LEFT OUTER JOIN portal_wizcont_options wco ON wc.wizardcontinueid = wco.wizardcontinueid 
						WHERE " + where + @"
						ORDER BY name, configid DESC, verticalid DESC, " + sortColumn;
			}

			// The table has already been filtered by config and vertical, so I can
			// just make sure we only produce a single ProcessContinue per name.

			var dataAccess = Connection.ExecuteQuery(syntax);
			// Rows arrive sorted by name, then configid DESC, then verticalid DESC, so the first
			// row for a name comes from the most specific config and vertical. A row is kept only
			// if it continues the current step (same wizardcontinueid, i.e. more options) or
			// starts a new name. Less specific steps with an already seen name are dropped.
			Func<DataRow, DataRow, bool> filter =
				(row, previousRow) => (previousRow == null)
					|| (row[0].Equals(previousRow[0]))
					|| (!row[3].Equals(previousRow[3]));

			// A step without options still yields one joined row with a null nr in column 6; the
			// option filter skips that row so the step gets an empty option list.
			var info = new EntityReaderInfo[]
			{
				new EntityReaderInfo<ProcessContinue>{
					// Column 3 is name, so steps are keyed by name; the wc and wco aliases match
					// the prefixes on the two textgroupid and textid column pairs.
					Alias = "wc", 
					KeyColumn = 3,
					Filter = filter
				},
				new EntityReaderInfo<ProcessContinueOption>{
					Alias = "wco", 
					Filter = (r, pr) => r[6] != DBNull.Value				   
				}
			};

			EntityDataTools.Read(dataAccess, writer, info);
			// An empty result gives an empty collection, not null.
			return writer.GetRootCollectionOrEmpty<ProcessContinue>();
		}
	}
}
