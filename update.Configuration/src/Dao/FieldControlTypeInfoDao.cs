/*
 * Loads PORTAL_CONTROL rows as FieldControlTypeInfo entities, either all of them ordered by
 * controlid or a single one by id. These rows are not tied to a config or vertical. For that
 * reason the overload that takes a config-and-vertical context hides the base method with new and
 * ignores its context argument.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Lib.Contracts;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<FieldControlTypeInfo>), Scope = "$transient")]
	internal class FieldControlTypeInfoDao : GlobalDaoBase<FieldControlTypeInfo>, IReadByIdDao<FieldControlTypeInfo>
	{
		public override IEnumerable<FieldControlTypeInfo> Find()
		{
			var reader = Connection.ExecuteQuery("SELECT * FROM PORTAL_CONTROL ORDER BY controlid");
			var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read<FieldControlTypeInfo>(reader, entityWriter);
			return entityWriter.GetRootCollectionOrEmpty<FieldControlTypeInfo>();
		}

		public FieldControlTypeInfo ReadById(int id)
		{
			var dataTable = Connection.ExecuteQuery("SELECT * FROM PORTAL_CONTROL WHERE controlid = ?", id);

			// Returning early on no rows avoids creating an entity writer for nothing.
			if (dataTable.IsEmpty())
			{
				return null;
			}

			// Unlike Find, this read tells the entity reader which column holds the key by passing
			// its index.
			int keyColumn = dataTable.ToColumnIndex("controlid");
			var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, entityWriter, new EntityReaderInfo<FieldControlTypeInfo>
			{
				KeyColumn = keyColumn
			});

			return entityWriter.GetRootCollectionOrEmpty<FieldControlTypeInfo>().FirstOrDefault();
		}

		public new FieldControlTypeInfo ReadById(IConfigAndVerticalId configAndVertical, int id)
		{
			return ReadById(id);
		}
	}
}
