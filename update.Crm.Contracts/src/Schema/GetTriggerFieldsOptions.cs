/*
 * Options for reading trigger fields.
 */
using update.Crm.Contracts.Catalogs;

namespace update.Crm.Contracts.Schema
{
	public class GetTriggerFieldsOptions
	{
		/// <summary>
		/// A new instance includes managed and rights triggers, while calculations stay off because
		/// a bool defaults to false.
		/// </summary>
		public GetTriggerFieldsOptions()
		{
			IncludeManagedTriggers = true;
			IncludeRightsTriggers = true;
		}

		public bool IncludeCalculations { get; set; }

		public bool IncludeRightsTriggers { get; set; }

		public bool IncludeManagedTriggers { get; set; }
	}
}
