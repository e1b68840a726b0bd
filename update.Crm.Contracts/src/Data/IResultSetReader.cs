using System;
using update.Crm.Contracts.Collections;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines a reader which reads rows of business objects from a result set of a query.
	/// </summary>
	public interface IResultSetReader : IDisposable
	{
		#region Properties

		IResultSetColumnCollection Columns { get; }
		IResultSetRow Row { get; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Moves Row to the next row and returns false when no rows remain.
		/// </summary>
		bool Read();

		void Close();

		#endregion Methods
	}
}
