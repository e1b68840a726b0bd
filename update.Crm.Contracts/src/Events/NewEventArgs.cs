using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Events
{
	using update.Lib.Contracts.Services;

	/// <summary>
	/// Event data for creating a business object. Unlike CommitEventArgs, it has no operation type.
	/// </summary>
	public class NewEventArgs : CommandEventArgs
	{
		#region Fields

		#endregion

		#region Construction

		public NewEventArgs(IServiceLocator services) : base(services)
		{
		}

		#endregion

		/// <summary>
		/// Gets or sets the business object to commit.
		/// </summary>
		public IBusinessObject BusinessObject { get; set; }
		/// <summary>
		/// Gets or sets messages that result from creating the business object (optional).
		/// </summary>
		[CanBeNull]
		public IList<Message> Messages { get; set; }
	}
}
