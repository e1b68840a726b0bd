using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;
using Field = update.Configuration.Entities.Field;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// Channel used to read the fields of the specified table.
	/// </summary>
	[Channel]
	[DemandAccess(typeof(Field))]
	public class FieldChannel : Channel
	{
		/// <summary>
		/// Reads the fields of the specified table
		/// </summary>
		/// <param name="tableId">Identifier of the table</param>
		/// <returns>List of the fields of the table</returns>
		[ChannelMethod]
		internal IEntityCollection<Field> ReadFields(int tableId)
		{
			using (var conn = Database.OpenConnection())
			{
				// The field list is scoped to the session vertical as well as to the table.
				return CreateDao<FieldDao>(conn).FindByTableId(tableId, Session.VerticalId);
			}
		}
	}
}
