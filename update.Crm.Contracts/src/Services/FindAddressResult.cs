using System.Collections.Generic;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Result data structure for the FindAddress call
	/// </summary>
	public class FindAddressResult
	{
		/// <summary>
		/// Assigned FindAddress call statements
		/// </summary>
		public IList<Core.Contracts.FindAddressResponseItem> Addresses { get; set; }

		/// <summary>
		/// Assigned FieldIds within catalog contact in the same 
		/// order as the address statements
		/// </summary>
		public IList<int> FieldIds { get; set; }
	}
}
