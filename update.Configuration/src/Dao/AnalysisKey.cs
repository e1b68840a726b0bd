/*
 * Holds a unit id, an AnalysisOptions value and a config id as plain settable properties, with no
 * behavior or validation.
 */
#region

using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;

#endregion

namespace update.Configuration.Dao
{
	internal class AnalysisKey
	{
		public int UnitId { get; set; }
		public AnalysisOptions Options { get; set; }
		public int ConfigId { get; set; }
	}
}
