/*
 * Reads and writes the history log in PORTAL_UNITHISTORY, building SQL that differs between Oracle
 * and other databases. The unfiltered Find lists all entries ordered by id or by caller-supplied
 * ORDER BY text. The filtered Find turns each set field of a query item into an AND condition and
 * returns the ten matches with the highest ids. Create inserts one entry, storing empty strings
 * and negative ids as NULL, and writes the generated id back to the entity. Connection must be set
 * before any call, and the two differentiator properties are not read here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Differentiator;
using update.Configuration.Entities;
using update.Lib.Extensions;

namespace update.Configuration.Dao
{
	/// <summary>
	/// Dao zur Verwaltung der Chronik.
	/// </summary>
	internal class UnitHistoryItemDao : IDataAccessObject<UnitHistoryItem>
	{
		#region IDataAccessObject Member
		public IDatabaseConnection Connection { get; set; }
		public IDifferentiatorProvider EnterpriseDifferentiator { get; set; }
		public IDifferentiatorProvider ConfigurationFromDatabaseDifferentiator { get; set; }
		#endregion

		/// <summary>
		/// Liest alle Einträge der Chronik aus
		/// </summary>
		public IEnumerable<UnitHistoryItem> Find(string orderBy = null)
		{
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			IList<EntityReaderInfo> readerInfos = EntityDataTools.PrepareRead(new[] {
				new EntityReaderInfo<UnitHistoryItem> { Alias = "p" }
			});

			// orderBy is inserted as raw SQL text, and null falls back to id. For example,
			// "datetime DESC" gives ORDER BY datetime DESC.
			string sql = string.Format(CultureInfo.InvariantCulture, @"SELECT {0} FROM PORTAL_UNITHISTORY p 
					ORDER BY {1}",
				readerInfos.SqlOutputColumns(),
				orderBy ?? "id");

			// Ausführung
			EntityDataTools.Read(Connection.ExecuteQuery(sql), writer, readerInfos);

			return writer.GetRootCollectionOrEmpty<UnitHistoryItem>();
		}

		/// <summary>
		/// Sucht die letzten 10 Einträge, die dem Filter entsprechen.
		/// </summary>
		public IEnumerable<UnitHistoryItem> Find(IConfigAndVerticalIdHierarchy hierarchy, UnitHistoryItem query)
		{
			IEntityWriter writer;
			IList<EntityReaderInfo> readerInfos;
			IList<string> wheres;
			IList<object> parameters;
			string whereClause;
			string sql;

			// Filter aufbauen
			writer = EntityWriterProvider.Default.CreateEntityWriter();
			readerInfos = EntityDataTools.PrepareRead(new[] {
				new EntityReaderInfo<UnitHistoryItem> { Alias = "p" }
			});
			wheres = new List<string>();
			parameters = new List<object>();

			// user
			if (!string.IsNullOrEmpty(query.User))
			{
				// Oracle needs the USER column double-quoted, while other databases use brackets.
				// Create makes the same split.
				wheres.Add(Database.IsOracle ? "\"USER\"=?" : "[user]=?");
				parameters.Add(query.User);
			}

			// operation
			if (!string.IsNullOrEmpty(query.Operation))
			{
				wheres.Add("operation=?");
				parameters.Add(query.Operation);
			}

			// unitId
			if (query.UnitId >= 0)
			{
				// A negative UnitId adds no condition, while 0 and above match exactly.
				wheres.Add("unitid=?");
				parameters.Add(query.UnitId);
			}

			// unitType
			if (!string.IsNullOrEmpty(query.UnitType))
			{
				// A comma-separated list becomes an IN clause with one placeholder per entry. For
				// example, "A,B,C" gives unitType in (?,?,?) with three parameters, while a single
				// value uses =. Entries are bound exactly as Split returns them.
				string[] unitTypes = query.UnitType.Split(",");

				if (unitTypes.Length > 1)
				{
					wheres.Add("unitType in (" + unitTypes.Select(t => "?").Join(",") + ")");
					foreach (string unitType in unitTypes)
					{
						parameters.Add(unitType);
					}
				}
				else
				{
					wheres.Add("unitType=?");
					parameters.Add(query.UnitType);
				}
			}

			// name
			if (!string.IsNullOrEmpty(query.Name))
			{
				wheres.Add("name=?");
				parameters.Add(query.Name);
			}

			// subname
			if (!string.IsNullOrEmpty(query.SubName))
			{
				wheres.Add("subname=?");
				parameters.Add(query.SubName);
			}

			// configId
			if (query.ConfigId >= 0)
			{
				// A ConfigId of 0 or above filters on that id. A value of -99 instead takes the
				// ids from the hierarchy through Sql.InClause, which adds no parameters here. Any
				// other negative value adds no condition.
				wheres.Add("configid=?");
				parameters.Add(query.ConfigId);
			}
			else if (query.ConfigId == -99)
			{
				wheres.Add("configid in " + Sql.InClause(hierarchy));
			}

			// verticalId
			if (query.VerticalId >= 0)
			{
				// A VerticalId of -99 matches either the hierarchy's vertical or vertical 0, and
				// any other negative value adds no condition.
				wheres.Add("verticalid=?");
				parameters.Add(query.VerticalId);
			}
			else if (query.VerticalId == -99)
			{
				wheres.Add("(verticalid=? or verticalid=?)");
				parameters.Add(hierarchy.VerticalId);
				parameters.Add(0);
			}

			// With no condition set, the clause stays empty and the query returns the ten
			// highest-id entries overall.
			whereClause = string.Empty;
			if (wheres.Count > 0)
			{
				// Each condition was added together with its own parameters, so the ? marks and
				// values still line up after joining with AND.
				whereClause = "WHERE " + string.Join(" AND ", wheres);
			}

			// Oracle has no TOP, so ROWNUM limits the rows here; it is applied outside the ordered
			// subquery, so these are the ten matching rows with the highest ids.
			if (Database.IsOracle)
			{
				sql = string.Format(CultureInfo.InvariantCulture, @"SELECT {0} FROM (SELECT p.* FROM PORTAL_UNITHISTORY p 
						{1}
						ORDER BY id DESC) p WHERE ROWNUM <= 10",
					readerInfos.SqlOutputColumns(), whereClause);
			}
			else
			{
				// TOP 10 combined with ORDER BY id DESC gives the ten highest ids, matching the
				// Oracle variant.
				sql = string.Format(CultureInfo.InvariantCulture, @"SELECT TOP 10 {0} FROM PORTAL_UNITHISTORY p 
						{1}
						ORDER BY id DESC",
					readerInfos.SqlOutputColumns(), whereClause);
			}

			// Ausführung
			EntityDataTools.Read(Connection.ExecuteQuery(sql, parameters.ToArray()), writer, readerInfos);

			return writer.GetRootCollectionOrEmpty<UnitHistoryItem>();
		}

		/// <summary>
		/// Speicherung
		/// </summary>
		public void Create(UnitHistoryItem entity)
		{
			string columnNames;

			if (Database.IsOracle)
			{
				columnNames = "datetime,\"USER\",operation,unittype,unitid,name,subname,configid,verticalid,fromunitid,fromname,fromsubname,fromconfigid,fromverticalid,text";
			}
			else
			{
				columnNames = "datetime,[user],operation,unittype,unitid,name,subname,configid,verticalid,fromunitid,fromname,fromsubname,fromconfigid,fromverticalid,text";
			}

			// The fifteen placeholders pair in order with the fifteen columns. Empty strings and
			// negative ints are stored as NULL, so for example UnitId -1 and an empty SubName both
			// become NULL, while Time goes through Sql.Value.
			int newId = Connection.ExecuteIdentityInsert(
				"PORTAL_UNITHISTORY", "id",
				columnNames,
				"VALUES (", "?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)",
				Sql.Value(entity.Time),
				Sql.NullIfEmpty(entity.User),
				Sql.NullIfEmpty(entity.Operation),
				Sql.NullIfEmpty(entity.UnitType),
				Sql.NullIfNegative(entity.UnitId),
				Sql.NullIfEmpty(entity.Name),
				Sql.NullIfEmpty(entity.SubName),
				Sql.NullIfNegative(entity.ConfigId),
				Sql.NullIfNegative(entity.VerticalId),
				Sql.NullIfNegative(entity.FromUnitId),
				Sql.NullIfEmpty(entity.FromName),
				Sql.NullIfEmpty(entity.FromSubName),
				Sql.NullIfNegative(entity.FromConfigId),
				Sql.NullIfNegative(entity.FromVerticalId),
				Sql.NullIfEmpty(entity.Text)
			);

			// The generated identity is written back, so the caller's entity carries its new id.
			entity.Id = newId;
		}
	}
}
