using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;

namespace update.Configuration.Dao
{
	/// <summary>
	/// Dao-Implementierung zur Verwaltung von Vertikalen
	/// </summary>
	internal class VerticalDao : SimpleDaoBase<Vertical>
	{
		/// <summary>
		/// Liest alle Vertikalen aus.
		/// </summary>
		public IEnumerable<Vertical> Find()
		{
			// The cast picks the private string overload; without it, null would be ambiguous with
			// the interface overload.
			return Find((string)null);
		}

		/// <summary>
		/// Liest alle verwendeten Vertikalen aus.
		/// </summary>
		public IEnumerable<Vertical> FindUsed()
		{
			// Vertical 0 is always counted as used, together with every vertical referenced in
			// portal_table.
			return Find("verticalid = 0 OR verticalid IN (SELECT verticalid FROM portal_table)");
		}

		/// <summary>
		/// Liest alle Vertikalen aus.
		/// </summary>
		public override IEnumerable<Vertical> Find(IConfigAndVerticalId configAndVertical)
		{
			// Verticals are global, so the config and vertical argument is ignored.
			return Find();
		}

		/// <summary>
		/// Liest alle Vertikalen anhand einer where clause aus.
		/// </summary>
		private IEnumerable<Vertical> Find(string where)
		{
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			string sql = @"SELECT * FROM portal_vertical" + 
				(@where != null ? " WHERE " + @where : string.Empty) +
				" ORDER BY verticalid";
		
			EntityDataTools.Read<Vertical>(Connection.ExecuteQuery(sql), writer);
			
			return writer.GetRootCollectionOrEmpty<Vertical>();
		}
	}
}
