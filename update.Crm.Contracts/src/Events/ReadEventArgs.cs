using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Events
{
	using update.Lib.Contracts.Services;

	/// <summary>
	/// Event data for reading a business object. It has no messages or results of its own.
	/// </summary>
	public class ReadEventArgs : CommandEventArgs
	{
		#region Fields

		#endregion

		#region Construction

		public ReadEventArgs(IServiceLocator services) : base(services)
		{
		}

		#endregion

		/// <summary>
		/// Gets or sets the business object to read.
		/// </summary>
		public IBusinessObject BusinessObject { get; set; }

	}
}
