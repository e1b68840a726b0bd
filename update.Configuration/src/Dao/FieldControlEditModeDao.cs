/*
 * Reads every row of PORTAL_FIELDDETAILS_MODES, ordered by ordernr, into FieldControlEditMode
 * entities, with no configuration or vertical filter; the Export attribute registers the class as
 * a transient IFindDao for that entity.
 */
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao.Contracts;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;
using update.Configuration.Data;
using System.Collections.Generic;

namespace update.Configuration.Dao
{
	/// <summary>
	/// Dao zur Verwaltung der Feldsteuerung
	/// </summary>
	[Export(typeof(IFindDao<FieldControlEditMode>), Scope = "$transient")]
	internal class FieldControlEditModeDao : GlobalDaoBase<FieldControlEditMode>
	{
		/// <summary>
		/// Liest die field control Felder aus.
		/// </summary>
		public override IEnumerable<FieldControlEditMode> Find()
		{
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read<FieldControlEditMode>(Connection.ExecuteQuery("SELECT * FROM PORTAL_FIELDDETAILS_MODES ORDER BY ordernr"), writer);
			// An empty table yields an empty collection, not null.
			return writer.GetRootCollectionOrEmpty<FieldControlEditMode>();
		}
	}
}
