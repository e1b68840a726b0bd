using update.Crm.Contracts.Services;
using update.Lib.Contracts.Collections;
using update.Crm.Contracts.Data;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// The way how the result set was read.
	/// </summary>
	public enum QueryExecutionMode
	{
		/// <summary>
		/// The query was not yet executed at the time the event was delivered
		/// to observers.
		///
		/// The observers will get either <see cref="Reader"/> or a full
		/// resultset in the next step if they decide to read the result set
		/// themself in order to modify the result.
		/// </summary>
		None = 0,

		/// <summary>
		/// The observers have decided to read the resultset themself, 
		/// dumped or incremental and assigned it to the event args.
		/// </summary>
		Reader = 1
	}
}
