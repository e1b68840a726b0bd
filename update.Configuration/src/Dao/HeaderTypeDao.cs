/*
 * Loads all rows of portal_headertype ordered by nr into HeaderType entities and returns them as a
 * single collection.
 */
namespace update.Configuration.Dao
{
	using System.Collections.Generic;
	using Contracts;
	using Entities;
	using update.Lib.Contracts;
	using FindDao = Contracts.IFindDao<Entities.HeaderType>;

	[Export(typeof(FindDao), Scope = "$transient")]
	class HeaderTypeDao : GlobalDaoBase<HeaderType>
	{
		public override IEnumerable<HeaderType> Find()
		{
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read<HeaderType>(Connection.ExecuteQuery("SELECT * FROM portal_headertype ORDER BY nr"), writer);
			return writer.GetRootCollectionOrEmpty<HeaderType>();
		}
	}
}
