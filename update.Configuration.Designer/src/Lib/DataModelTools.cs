/*
 * Builds the links between data model tables for one vertical. Relation names come first from
 * portal_relationnames joined to portal_textfromid across the configuration hierarchy and go into
 * a dictionary keyed by table, related table and link id. Then each portal_relations row of the
 * vertical is yielded with that name or a fallback. The method is a lazy iterator, so neither
 * query runs until the result is enumerated, and the connection must stay open for the whole
 * enumeration.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Designer.Data;

namespace update.Configuration.Designer.Lib
{
	static class DataModelTools
	{
		public static IEnumerable<DataModelLink> GetLinks(IConfigAndVerticalIdHierarchy configAndVertical, IDatabaseConnection connection)
		{
			int verticalId = configAndVertical.VerticalId;
			Dictionary<Tuple<int, int, int>, string> names = new Dictionary<Tuple<int, int, int>, string>();
			string configIds = Sql.InClause(configAndVertical);

			using (RecordSet rs = connection.ExecuteQueryStatement("SELECT tableid, relatedtableid, linkid, default_text FROM portal_relationnames, portal_textfromid \r\n"
				+ "WHERE portal_relationnames.textgroupid = portal_textfromid.textgroupid AND portal_relationnames.textid = portal_textfromid.nr AND NOT default_text IS NULL \r\n"
				+ "AND portal_relationnames.verticalid = ? AND portal_relationnames.configid IN " + configIds + " ORDER BY tableid, relatedtableid, linkid, configid DESC",
				verticalId))
			{
				// A null linkid is read as -1 in both queries, so the dictionary keys match on it.
				int tableId = -1;
				int linkId = -1;
				int relatedTableId = -1;

				while (!rs.EOF)
				{
					int currentTableId = rs.GetInt("tableid");
					int currentRelatedTableId = rs.GetInt("relatedtableid");
					int currentLinkId = rs.GetInt("linkid", -1);

					// Only the first row of each key group is kept. Because the query sorts by
					// configid DESC last, that row comes from the highest configuration id in the
					// hierarchy. Without this check, names.Add would throw on the duplicate key.
					if (tableId != currentTableId || relatedTableId != currentRelatedTableId || currentLinkId != linkId)
					{
						tableId = currentTableId;
						relatedTableId = currentRelatedTableId;
						linkId = currentLinkId;
						names.Add(Tuple.Create(currentTableId, currentRelatedTableId, currentLinkId), rs.GetString("default_text"));
					}

					rs.MoveNext();
				}
			}

			using (RecordSet rs = connection.ExecuteQueryStatement("SELECT tableid, relatedtableid, relationtype, LinkId, LinkName FROM portal_relations WHERE verticalid = ? ORDER BY tableid, relatedtableid, LinkId", verticalId))
			{
				while (!rs.EOF)
				{
					int tableId = rs.GetInt("tableid");
					int relatedTableId = rs.GetInt("relatedtableid");
					int linkId = rs.GetInt("LinkId", -1);
					string name;

					// If no name was found and LinkName is null, a row with a null LinkId ends up
					// named "Link #-1".
					if (!names.TryGetValue(Tuple.Create(tableId, relatedTableId, linkId), out name))
					{
						name = rs.GetString("LinkName") ?? "Link #" + linkId;
					}

					yield return new DataModelLink()
					{
						TableId = tableId,
						LinkId = linkId,
						Name = name,
						Type = rs.GetInt("RelationType"),
						LinkedTableId = relatedTableId
					};

					rs.MoveNext();
				}
			}
		}
	}
}
