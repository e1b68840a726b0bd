using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Events
{
	using update.Lib.Contracts.Services;

	/// <summary>
	/// Event data for updating a business object. Messages is optional and can be null.
	/// </summary>
	public class UpdateEventArgs : CommandEventArgs
	{
		#region Fields

		#endregion

		#region Construction

		public UpdateEventArgs(IServiceLocator services) : base(services)
		{
		}

		#endregion

		/// <summary>
		/// Gets or sets the business object to commit.
		/// </summary>
		public IBusinessObject BusinessObject { get; set; }

		/// <summary>
		/// Gets or sets messages that result from updating the business object (optional).
		/// </summary>
		[CanBeNull]
		public IList<Message> Messages { get; set; }
	}
}
