using System;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Reads multiple result sets containing rows of business objects.
	/// </summary>
	public interface IQueryResultSetReader : IResultSetReader, IDisposable
	{
		#region Properties

		/// <summary>
		/// Gets a value indicating whether more rows existing beyond the ones already
		/// read.
		/// </summary>
		bool MoreRowsExist { get; }

		#endregion // Properties
	}
}
