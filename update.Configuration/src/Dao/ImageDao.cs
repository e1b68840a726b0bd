/*
 * Reads and edits rows of portal_images, the named images of a configuration. Names are resolved
 * across a config hierarchy in which several configs may hold the same name. Hierarchy reads order
 * by configid descending, and ReadByName and the filters in FindDistinctById and ReadFileNames
 * keep the first row for a name. The writing methods demand permission, then return the row as
 * re-read by ReadById or ReadByName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;
using Image = update.Configuration.Entities.Image;

namespace update.Configuration.Dao
{
	[Export(typeof (IFindDao<Image>), Scope = "$transient")]
	internal class ImageDao : SimpleDaoBase<Image>
	{
		/// <summary>
		/// Only ConfigId filters this query; the vertical id plays no part.
		/// </summary>
		public override IEnumerable<Image> Find(IConfigAndVerticalId configAndVertical)
		{
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read<Image>(
				Connection.ExecuteQuery(
					"SELECT configid, imageid, name, filename, configid, textgroupid, textid FROM portal_images WHERE configid = ? ORDER BY name",
					configAndVertical.ConfigId), writer);

			return writer.GetRootCollectionOrEmpty<Image>();
		}

		/// <summary>
		/// No filter is applied here, so a name held by two configs in the hierarchy yields two
		/// images, highest configid first.
		/// </summary>
		public IEnumerable<Image> Find(IConfigIdHierarchy hierarchy)
		{
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read<Image>(
				Connection.ExecuteQuery(
					"SELECT " +
					"  configid, imageid, name, filename, configid, textgroupid, textid " +
					"FROM portal_images " +
					"WHERE configid IN " + Sql.InClause(hierarchy) + " " +
					"ORDER BY name, portal_images.configid DESC"), writer);

			return writer.GetRootCollectionOrEmpty<Image>();
		}

		public IEntityCollection<Image> FindDistinctById(IConfigIdHierarchy hierarchy)
		{
			var table = Connection.ExecuteQuery(
				"SELECT * " +
				"FROM portal_images " +
				"WHERE configid IN " + Sql.InClause(hierarchy) + " " +
				"ORDER BY name, configid DESC");

			// No rows returns null here, whereas the Find overloads return an empty collection.
			if (table.IsEmpty())
			{
				return null;
			}

			var configIdColumn = table.ToColumnIndex("name");
			// The captured index is that of name, so the predicate is true only for the first row
			// of each name. With configid DESC, configs 10 and 3 both holding "logo" give the
			// config 10 row.
			Func<DataRow, DataRow, bool> filter =
				(row, previousRow) => previousRow == null || !Equals(previousRow[configIdColumn],
					row[configIdColumn]);

			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(table, writer, new EntityReaderInfo<Image> {Filter = filter});

			return writer.GetRootCollectionOrEmpty<Image>();
		}

		public Image ReadByName(IConfigIdHierarchy hierarchy, string name)
		{
			var table = Connection.ExecuteQuery(
				"SELECT * " +
				"FROM portal_images " +
				"WHERE name = ? AND configid IN " + Sql.InClause(hierarchy) + " " +
				"ORDER BY configid DESC",
				name);

			if (table.IsEmpty())
			{
				return null;
			}

			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(table, writer, new EntityReaderInfo<Image>());

			// With configid DESC, the first image is the one from the highest config id in the
			// hierarchy.
			return writer.GetRootCollectionOrEmpty<Image>().FirstOrDefault();
		}

		public Image ReadById(int id)
		{
			var table = Connection.ExecuteQuery(
				"SELECT * " +
				"FROM portal_images " +
				"WHERE imageid = ?",
				id);

			if (table.IsEmpty())
			{
				return null;
			}

			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(table, writer, new EntityReaderInfo<Image>());

			return writer.GetRootCollectionOrEmpty<Image>().FirstOrDefault();
		}

		public IEntityCollection<Image> ReadFileNames(IConfigIdHierarchy hierarchy, string[] names)
		{
			var result = EntityCollection.Create<Image>();
			// One query runs per name; a name with no match adds nothing, and an empty array gives
			// an empty collection.
			foreach (var name in names)
			{
				int nameColumn;
				var table = Connection.ExecuteQuery(
					"select * from portal_images where configid in " + Sql.InClause(hierarchy) +
					"and name = ? order by name, configid desc",
					name);

				if (table.IsEmpty())
				{
					continue;
				}

				nameColumn = table.ToColumnIndex("name");
				Func<DataRow, DataRow, bool> filter =
					(row, previousRow) => previousRow == null || !Equals(previousRow[nameColumn],
						row[nameColumn]);

				var writer = EntityWriterProvider.Default.CreateEntityWriter();
				EntityDataTools.Read(table, writer, new EntityReaderInfo<Image> {Filter = filter});

				foreach (var image in writer.GetRootCollectionOrEmpty<Image>())
				{
					result.Add(image);
				}
			}

			return result;
		}

		public Image Update(Image entity)
		{
			Permission.DemandUpdateAccess(entity);

			// Argument order must follow the placeholders: filename, textid, textgroupid, name,
			// then imageid.
			var args = DbParameters.Create(entity.FileName, Sql.TextId(entity.TextId), Sql.TextGroupId(entity.TextGroupId),
				entity.Name, entity.Id);

			Connection.ExecuteStatement("UPDATE portal_images SET filename = ?, textid = ?, textgroupid = ?, name = ? WHERE imageid = ?",
				args);

			return ReadById(entity.Id);
		}

		public Image Copy(IConfigId configId, int id)
		{
			Permission.DemandCopyAccess(typeof (Image));
			Permission.DemandCreateAccess(configId);

			// INSERT ... SELECT copies the source image's name, filename and text ids into a new
			// row under the target config.
			var newId = Connection.ExecuteIdentityInsert("PORTAL_IMAGES", "imageid", "name, filename, configid, textgroupid, textid",
				"SELECT ", "name, filename, ?, textgroupid, textid FROM PORTAL_IMAGES WHERE imageid = ?", configId.ConfigId, id);

			return ReadById(newId);
		}

		public Image Delete(int id)
		{
			// The image is read first so that the permission check uses the stored image and the
			// deleted row can be returned. An unknown id deletes nothing and returns null.
			var image = ReadById(id);

			if (image != null)
			{
				Permission.DemandDeleteAccess(image);

				Connection.ExecuteStatement("DELETE FROM portal_images WHERE imageid = ?", id);
			}

			return image;
		}

		public Image Create(IConfigAndVerticalIdHierarchy hierarchy, string name, string copyFrom = null)
		{
			Permission.DemandCreateAccess(typeof (Image));
			Permission.DemandCreateAccess(hierarchy);

			if (string.IsNullOrEmpty(copyFrom))
			{
				var args = DbParameters.Create(name, hierarchy.ConfigId);
				Connection.ExecuteStatement(
					"INSERT INTO portal_images (name, filename, configid, textgroupid, textid) VALUES (?, NULL, ?, NULL, NULL)",
					args);
			}
			else
			{
				// Inserts one row for each row named copyFrom in the hierarchy, and none when that
				// name is not found.
				var sql = "INSERT INTO portal_images (name, filename, configid, textgroupid, textid) " +
				          "(SELECT ?, filename, ?, textgroupid, textid " +
				          "FROM portal_images WHERE name = ? AND configid IN " + Sql.InClause(hierarchy) + ")";

				var args = DbParameters.Create(name, hierarchy.ConfigId, copyFrom);
				Connection.ExecuteStatement(sql, args);
			}

			// Returns the row with the highest config id that holds this name, or null if none
			// exists.
			var image = ReadByName(hierarchy, name);

			return image;
		}
	}
}
