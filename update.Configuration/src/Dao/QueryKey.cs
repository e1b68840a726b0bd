/*
 * Holds a unit id, an integer options value and a config id as plain settable properties, with no
 * behavior of its own.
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
	internal class QueryKey
	{
		public int UnitId { get; set; }
		public int Options { get; set; }
		public int ConfigId { get; set; }
	}
}
