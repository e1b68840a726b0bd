using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;

namespace update.Crm.Contracts.Events
{
	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;

	/// <summary>
	/// Carries the business object to commit, whether it is new or updated, together with any
	/// messages the commit produces.
	/// </summary>
	public class CommitEventArgs : CommandEventArgs
	{
		#region Fields

		#endregion

		#region Construction

		public CommitEventArgs(IServiceLocator services) : base(services)
		{
		}

		#endregion

		/// <summary>
		/// Gets or sets the business object to commit.
		/// </summary>
		public IBusinessObject BusinessObject { get; set; }
		/// <summary>
		/// Gets or sets messages that result from committing the business object (optional).
		/// </summary>
		[CanBeNull]
		public IList<Message> Messages { get; set; }
		/// <summary>
		/// Gets or sets the Commit Operation type - Update or New.
		/// </summary>
		public CommitOperationType CommitOperationType { get; set; }
	}
}
