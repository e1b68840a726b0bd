using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Data
{
	/// <summary>
	/// Reads information for persons or companies.
	/// </summary>
	internal class FindAddressCursor : CursorBase
	{
		// -----------------------------------------------------------------------------
		// Constructors
		// -----------------------------------------------------------------------------
		/// <summary>
		/// Constructs a <see cref="FindAddressCursor"/> instance.
		/// </summary>
		/// <param name="services">A service provider.</param>
		public FindAddressCursor(IServiceLocator services)
			: base(services)
		{ }

		/// <summary>
		/// Gets the result of the action.
		/// </summary>
		public IList<FindAddressResponseItem> Result { get; private set; }

		/// <summary>
		/// Executes an FindAddress cursor.
		/// </summary>
		/// <param name="bo">A business object instance.</param>
		public IList<FindAddressResponseItem> Execute(IBusinessObject bo)
		{
			// The base Execute opens the cursor, calls the override below to fill Result, and
			// closes it, so Result is only set after a successful run.
			base.Execute(bo);
			return this.Result;
		}

		protected override void Execute(IWriteCursor cursor, IBusinessObject bo)
		{
			// The business object is not used here; the lookup result comes from the cursor alone.
			Result = cursor.ExternalFindAddress();
		}
	}
}
