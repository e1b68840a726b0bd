/*
 * Loads wizards from portal_wizard for one config and vertical, for a config hierarchy, by name or
 * by id. Each query orders its rows, and a row filter handed to EntityDataTools decides which rows
 * become Wizard entities.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Lib.Contracts;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<Wizard>), Scope = "$transient")]
	[Export(typeof(IReadByNameDao<Wizard>), Scope = "$transient")]
	[Export(typeof(IReadByIdDao<Wizard>), Scope = "$transient")]
	internal class WizardDao : SimpleDaoBase<Wizard>, IReadByNameDao<Wizard>, IReadByIdDao<Wizard>
	{
		/// <summary>
		/// Keeps a row only when its first column differs from the previous row's, so consecutive
		/// rows with an equal first column yield a single wizard.
		/// </summary>
		private readonly Func<DataRow, DataRow, bool> _filter =
			(row, previousRow) => (previousRow == null) || !Object.Equals(row[0], previousRow[0]);

		public override IEnumerable<Wizard> Find(IConfigAndVerticalId configAndVertical)
		{
			var writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
			var data = Connection.ExecuteQuery("SELECT * FROM portal_wizard WHERE configid = ? AND (verticalid = ? OR verticalid = 0) ORDER BY name, configid DESC, verticalid DESC",
				configAndVertical.ConfigId, configAndVertical.VerticalId);
			EntityDataTools.Read<Wizard>(data, writer, _filter);
			return writer.GetRootCollectionOrEmpty<Wizard>();
		}

		public IEntityCollection<Wizard> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			var syntax = "SELECT * FROM portal_wizard WHERE " +
						 "configid IN " + Sql.InClause(hierarchy) + " " +
						 "AND (verticalid = ? OR verticalid = 0) " +
						 "ORDER BY name, verticalid DESC, configid DESC";

			var data = Connection.ExecuteQuery(syntax, hierarchy.VerticalId);
			// Unlike the other lookups, no matching rows returns null rather than an empty
			// collection.
			if (data.IsEmpty())
			{
				return null;
			}

			// Column positions are looked up by name because SELECT * fixes no column order.
			var columnName = data.ToColumnIndex("name");
			var columnVertical = data.ToColumnIndex("verticalid");

			Func<DataRow, DataRow, bool> filter;
			// A row is kept when it is the first, or its vertical or name differs from the
			// previous row; since rows are sorted by vertical before config, for one name and one
			// vertical only the row with the highest config id survives.
			filter = (row, previousRow) => (previousRow == null)
				|| (!Object.Equals(previousRow[columnVertical], row[columnVertical]))
				|| (!row[columnName].Equals(previousRow[columnName]));

			var writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
			var info = new EntityReaderInfo<Wizard> { Filter = filter };
			EntityDataTools.Read(data, writer, info);

			return writer.GetRootCollectionOrEmpty<Wizard>();
		}

		public Wizard ReadByName(IConfigAndVerticalId configAndVertical, string name)
		{
			// The table has already been filtered by config and vertical, so I can
			// safely filter on the name only.
			var wizards = Find(configAndVertical);
			if (wizards == null)
			{
				return null;
			}
			// The name comparison is exact and case-sensitive, and the first match in query order
			// wins.
			var wizard = from p in wizards where p.Name == name select p;
			return wizard.FirstOrDefault();
		}

		public Wizard ReadById(IConfigAndVerticalId configAndVertical, int id)
		{
			var writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
			// Looks up by id alone; the config and vertical argument is not applied.
			var data = Connection.ExecuteQuery("SELECT * FROM portal_wizard WHERE wizardid = ?", id);

			EntityDataTools.Read<Wizard>(data, writer, _filter);

			return writer.GetRootCollectionOrEmpty<Wizard>().FirstOrDefault();
		}
	}
}
