/*
 * Reads a DataRow into an entity writer, either whole or only its body part.
 */
using System.Data;

namespace update.Configuration.Entities {
internal interface IDataRowToXmlReader {
	void ReadToEntityWriter(DataRow row, IEntityWriter writer);
	void ReadBodyToEntityWriter(DataRow row, IEntityWriter writer);
}
}
