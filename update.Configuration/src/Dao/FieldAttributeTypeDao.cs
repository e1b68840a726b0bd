/*
 * Reads every PORTAL_FIELDDETAILS_ATTR row whose optionprompt is not NULL into FieldAttributeType
 * entities. Rows without an optionprompt are excluded, and an empty collection is returned when no
 * row matches.
 */
using System.Collections.Generic;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Lib.Contracts;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<FieldAttributeType>), Scope = "$transient")]
	internal class FieldAttributeTypeDao : GlobalDaoBase<FieldAttributeType>
	{
		public override IEnumerable<FieldAttributeType> Find()
		{
			var reader = Connection.ExecuteQuery("SELECT attrid, name, optionprompt, addinfoprompt FROM PORTAL_FIELDDETAILS_ATTR WHERE NOT optionprompt IS NULL");
			var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read<FieldAttributeType>(reader, entityWriter);
			return entityWriter.GetRootCollectionOrEmpty<FieldAttributeType>();
		}
	}
}
