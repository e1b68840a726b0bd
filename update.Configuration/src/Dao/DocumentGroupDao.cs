/*
 * Loads the document groups of a config and vertical as entity trees, and lists group names across
 * a config hierarchy. Find runs three queries into one entity writer: groups joined with their
 * documents, then document fields, then document formats for the same groups. BuildDocumentGroups
 * then attaches each field and format to its document by group id and document id. Rows with
 * vertical 0 are included alongside the requested vertical.
 */
using System.Collections.Generic;
using System.Data;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Lib.Collections;
using update.Lib.Contracts;
using DocumentGroup = update.Configuration.Entities.DocumentGroup;
using Document = update.Configuration.Entities.Document;

namespace update.Configuration.Dao
{
	[Export(typeof (IFindDao<DocumentGroup>), Scope = "$transient")]
	internal class DocumentGroupDao : SimpleDaoBase<DocumentGroup>
	{
		public override IEnumerable<DocumentGroup> Find(IConfigAndVerticalId configAndVertical)
		{
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			// The WHERE clause fixes configid, so this count is either 0 or 1.
			var count = Connection.ExecuteQuery("SELECT DISTINCT configid FROM portal_docs_group WHERE configid = ?",
				configAndVertical.ConfigId).Rows.Count;
			// The reads run only when the config has a group row; otherwise the writer stays empty
			// and an empty collection is returned. The first read keys DocumentGroup on column 1,
			// docgroupid, followed by Document. Fields and formats are read as separate root
			// collections and joined afterwards.
			if (count > 0)
			{
				// documents
				EntityDataTools.Read(
					Connection.ExecuteQuery(
						"SELECT portal_docs_group.name, portal_docs_group.docgroupid, portal_docs_group.tableid, portal_docs.nr, portal_docs.formatname, portal_docs.textgroupid, portal_docs.textid, portal_docs.flags " +
						"FROM portal_docs_group, portal_docs " +
						"WHERE portal_docs_group.docgroupid = portal_docs.docgroupid AND portal_docs_group.configid = ? AND (portal_docs_group.verticalid = ? OR portal_docs_group.verticalid = 0) " +
						"ORDER BY portal_docs_group.name, portal_docs_group.configid DESC, portal_docs.nr",
						configAndVertical.ConfigId, configAndVertical.VerticalId), writer,
					new EntityReaderInfo[2]
					{
						new EntityReaderInfo<DocumentGroup> {KeyColumn = 1},
						new EntityReaderInfo<Document>()
					});

				// fields
				EntityDataTools.Read<DocumentField>(
					Connection.ExecuteQuery(
						"SELECT docgroupid, nr, docnr, fieldid FROM portal_docs_fields " +
						"WHERE docgroupid IN (SELECT docgroupid FROM portal_docs_group WHERE configid = ? AND (verticalid = ? OR verticalid = 0)) " +
						"ORDER BY docgroupid, nr, docnr",
						configAndVertical.ConfigId, configAndVertical.VerticalId), writer);

				// formats
				EntityDataTools.Read<DocumentFormat>(
					Connection.ExecuteQuery(
						"SELECT docgroupid, nr, langid, mmformatname FROM portal_docs_formats " +
						"WHERE docgroupid IN (SELECT docgroupid FROM portal_docs_group WHERE configid = ? AND (verticalid = ? OR verticalid = 0)) " +
						"ORDER BY docgroupid, nr, langid",
						configAndVertical.ConfigId, configAndVertical.VerticalId), writer);
			}

			var groups = writer.GetRootCollectionOrEmpty<DocumentGroup>();
			// These collections may be null, and BuildDocumentGroups skips a null input.
			var formatCollection = writer.GetRootCollectionOrNull<DocumentFormat>();
			var fieldCollection = writer.GetRootCollectionOrNull<DocumentField>();

			BuildDocumentGroups(groups, formatCollection, fieldCollection);

			return groups;
		}

		public IList<string> FindNames(IConfigAndVerticalIdHierarchy hierarchy)
		{
			var names = new List<string>();

			// Only the vertical is a bound parameter; Sql.InClause writes the hierarchy's config
			// ids into the SQL. DISTINCT with ORDER BY name gives each name once, sorted.
			var query = @"
				SELECT DISTINCT name
				FROM PORTAL_DOCS_GROUP
				WHERE (verticalid = ? OR verticalid = 0)
				  AND configid IN " + Sql.InClause(hierarchy) + @"
				ORDER BY name";

			var table = Connection.ExecuteQuery(query, hierarchy.VerticalId);
			// No rows gives an empty list, never null.
			if (table.IsEmpty())
			{
				return names;
			}

			foreach (DataRow row in table.Rows)
			{
				names.Add(row.GetString("name"));
			}

			return names;
		}

		/// <summary>
		/// Groups without Documents are skipped. A format or field whose group and document id pair
		/// matches no loaded document is dropped. If two documents share a pair, the later one in
		/// iteration receives the attachments.
		/// </summary>
		private static void BuildDocumentGroups(IEnumerable<DocumentGroup> groups, IEnumerable<DocumentFormat> formats,
			IEnumerable<DocumentField> fields)
		{
			if (groups == null)
			{
				return;
			}

			var documents = new Dictionary<Pair<int, int>, Document>();

			foreach (var group in groups)
			{
				if (group.Documents == null)
				{
					continue;
				}

				foreach (var document in group.Documents)
				{
					documents[new Pair<int, int>(document.DocumentGroupId, document.DocumentId)] = document;
				}
			}

			if (formats != null)
			{
				foreach (var format in formats)
				{
					Document document;
					var key = new Pair<int, int>(format.DocumentGroupId, format.DocumentId);
					if (documents.TryGetValue(key, out document))
					{
						// Formats and Fields are created only on first attachment, so a document
						// with none keeps a null collection.
						if (document.Formats == null)
						{
							document.Formats = EntityCollection.Create<DocumentFormat>();
						}

						document.Formats.Add(format);
					}
				}
			}

			if (fields != null)
			{
				foreach (var field in fields)
				{
					Document document;
					var key = new Pair<int, int>(field.DocumentGroupId, field.DocumentId);
					if (documents.TryGetValue(key, out document))
					{
						if (document.Fields == null)
						{
							document.Fields = EntityCollection.Create<DocumentField>();
						}

						document.Fields.Add(field);
					}
				}
			}
		}
	}
}
