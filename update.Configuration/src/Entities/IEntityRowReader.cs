/*
 * Joins row-to-writer reading with typed value reading, and adds a tree of child readers, an alias
 * and column mappings.
 */
using System.Collections.Generic;
using System.Data;

namespace update.Configuration.Entities {
internal interface IEntityRowReader : IDataRowToXmlReader, IRowReader {
	/// <summary>
	/// Child readers let one reader drive nested readers over related data.
	/// </summary>
	IList<IEntityRowReader> Children { get; }
	string Alias { get; set; }

	IList<EntityReaderColumnMapping> ColumnMapping { get; set; }
	
	void Create(DataTable table);
}
}
