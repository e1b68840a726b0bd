/*
 * Reads configuration units from portal_configunits into ConfigUnit entities, by configuration, by
 * type, by name or by row id. Every query selects the same seven columns, with id aliased as
 * originId. Each query feeds its result table through EntityDataTools.Read into a fresh entity
 * writer and returns that writer's root collection, which is empty when no row matched. Queries
 * filtered by vertical also accept rows whose verticalid is 0. FindByName hands off to FindById
 * when a positive originId is given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;

namespace update.Configuration.Dao
{
	/// <summary>
	/// Dao zur der ConfigUnit Klasse.
	/// </summary>
	internal class ConfigUnitDao : SimpleDaoBase<ConfigUnit>
	{
		/// <summary>
		/// Liest alle Units einer Konfiguration aus.
		/// </summary>
		public override IEnumerable<ConfigUnit> Find(IConfigAndVerticalId configAndVertical)
		{
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			// Rows are ordered by name, then subname, and the two placeholders bind ConfigId and
			// VerticalId in that order.
			EntityDataTools.Read(Connection.ExecuteQuery(
				@"SELECT name, subname, id as originId, unitType, parentConfigId, configId, verticalId
				FROM portal_configunits WHERE configId = ? AND (verticalid = ? or verticalid = 0) ORDER BY name, subname",
				configAndVertical.ConfigId, configAndVertical.VerticalId),
				writer,
			new EntityReaderInfo<ConfigUnit> { KeyColumn = 1 });

			return writer.GetRootCollectionOrEmpty<ConfigUnit>();
		}

		/// <summary>
		/// Liest eine Unit anhand ihres Namens aus.
		/// </summary>
		public IEnumerable<ConfigUnit> FindByName(int verticalId, string unitType, string name, string subName = null, int originId = 0)
		{
			// Any originId above 0 takes precedence, and verticalId, unitType, name and subName
			// are then not used at all. FindById applies no vertical filter, so the row returned
			// may have any verticalid.
			if (originId > 0)
			{
				return FindById(originId);
			}

			// SQL NULL never compares equal, so a null subName must become IS NULL instead of = ?.
			// For example, subName null gives "AND subname IS NULL" with three parameters, and
			// subName "x" gives "AND subname = ?" with four. Rows come ordered by configid
			// ascending, so the lowest configuration id comes first.
			string sql = string.Format(CultureInfo.InvariantCulture,
				@"SELECT name, subname, id as originId, unitType, parentConfigId, configId, verticalId
				FROM portal_configunits WHERE (verticalid = ? or verticalid = 0) 
				AND unitType = ? AND name = ? AND subname {0} ORDER BY configid ASC", subName == null ? "IS NULL" : "= ?");

			var parameters = new List<object> { verticalId, unitType, name };

			// subName is bound only when its placeholder was emitted, which keeps the parameter
			// count equal to the number of ? marks.
			if (subName != null)
			{
				parameters.Add(subName);
			}

			var table = Connection.ExecuteQuery(sql, parameters.ToArray());


			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(table,
				writer,
			new EntityReaderInfo<ConfigUnit> { KeyColumn = 1 });

			return writer.GetRootCollectionOrEmpty<ConfigUnit>();
		}

		/// <summary>
		/// Liest eine Unit anhand ihrer Id aus.
		/// </summary>
		public IEnumerable<ConfigUnit> FindById(int id)
		{
			// The integer id is placed directly into the SQL text, and the result is an empty
			// collection when no row has that id.
			string sql = String.Format(CultureInfo.InvariantCulture, @"SELECT name, subname, id as originId, unitType, parentConfigId, configId, verticalId
				FROM portal_configunits WHERE id=" + id.ToString());

			var table = Connection.ExecuteQuery(sql);


			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(table,
				writer,
			new EntityReaderInfo<ConfigUnit> { KeyColumn = 1 });

			return writer.GetRootCollectionOrEmpty<ConfigUnit>();
		}

		/// <summary>
		/// Liest alle Units eines bestimmten Typs einer Konfiguration aus.
		/// </summary>
		public IEnumerable<ConfigUnit> FindByType(IConfigAndVerticalId configAndVertical, string unitType)
		{
			// This uses the same filter as Find plus a unitType match. The parameters bind
			// unitType, ConfigId and VerticalId in placeholder order.
			var tab = Connection.ExecuteQuery("SELECT name, subname, id as originId, unitType, parentConfigId, configId, verticalid " +
				" FROM portal_configunits " +
				" WHERE unitType = ? " +
				" AND configId = ? " +
				" AND (verticalid = ? or verticalid = 0) ORDER BY name, subname",
				unitType, configAndVertical.ConfigId, configAndVertical.VerticalId);

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(tab,
				writer, new EntityReaderInfo<ConfigUnit> { KeyColumn = 1 });

			return writer.GetRootCollectionOrEmpty<ConfigUnit>();
		}
	}
}
