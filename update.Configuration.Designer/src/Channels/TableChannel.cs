using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// Channel used to read a table or its related tables
	/// </summary>
	[Channel]
	[DemandAccess(typeof(Table))]
	public class TableChannel : Channel
	{
		/// <summary>
		/// Reads the related tables or all tables
		/// </summary>
		/// <param name="type">Type of the operation, "all" or "child"</param>
		/// <param name="flags">Relation flags</param>
		/// <param name="tableId">Identifier of the table, can be a search all root identifier, -1</param>
		/// <param name="linkedTableId">Identifier of the linked table</param>
		/// <returns>List of the matching tables</returns>
		[ChannelMethod]
		internal IEntityCollection<Table> ReadRelatedTables(string type, int flags, int tableId, int linkedTableId)
		{
			//Opening a connection to the database, it will be closed automatically after exiting the code area.
			using (var conn = Database.OpenConnection())
			{
				// With type "all" the flags and both identifiers are ignored and every table for
				// the session vertical is returned.
				var dao = CreateDao<TableDao>(conn);
				if (type == "all") return dao.FindAllWithRelations(" WHERE ", Session.VerticalId);
				var condition = string.Empty;
				// Flags 2, 3, 4, 8 and 10 join portal_relations and match tables related to
				// linkedTableId; any other flag value reads tables directly.
				if (flags == 2 || flags == 3 || flags == 4 || flags == 8 || flags == 10)
				{
					condition += ", portal_relations WHERE portal_relations.relatedtableid = portal_table.tableid AND portal_relations.tableid = " + linkedTableId + " AND";
					// Flag 3 keeps relation types 1 and 2; flags 4, 8 and 10 keep types 1 and 3;
					// flag 2 keeps every relation type.
					if (flags == 3) condition += " (relationtype = 1 Or relationtype = 2) AND";
					else if (flags == 4 || flags == 8 || flags == 10)
						condition += " (relationtype = 1 Or relationtype = 3) AND";
				}
				else
				{
					// Only flag 0 narrows the result to tableId; every other non-relation flag
					// leaves the WHERE open for the DAO to complete.
					condition += (flags == 0)
						? " WHERE portal_table.tableid = " + tableId + " AND"
						: " WHERE";
				}
				// The condition always ends in WHERE or AND, so the DAO is expected to append the
				// vertical filter after it.
				return dao.FindAllWithRelations(condition, Session.VerticalId);
			}
		}
	}
}
