using System.Collections.ObjectModel;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// A list of document usages that may be truncated.
	/// </summary>
	public class DocumentUsageCollection : Collection<DocumentUsage>
	{
		/// <summary>
		/// Gets or sets a value indicating whether more usages may exist.
		/// </summary>
		/// <value>This is true if the number of usages exceeds a preset number, typically 10. The actual value of the number
		/// cannot be modified.</value>
		public bool MoreUsagesMayExist { get; set; }
	}
}
