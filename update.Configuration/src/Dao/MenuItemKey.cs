/*
 * Carries a single settable unit id and nothing else; it has no behavior, validation or equality
 * override.
 */
#region

using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;

#endregion

namespace update.Configuration.Dao
{
	internal class MenuItemKey
	{
		public int UnitId { get; set; }
	}
}
