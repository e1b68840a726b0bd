using System.Collections.Generic;
using update.Crm.Contracts.Data;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Provides data for the <see cref="ICrmEngine"/>.<see cref="ICrmEngine.Delete">Delete</see> event.
	/// </summary>
	public class DeleteEventArgs : CommandEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DeleteEventArgs"/> class.
		/// </summary>
		public DeleteEventArgs(IServiceLocator services) : base(services)
		{
		}

		/// <summary>
		/// Gets or sets the UID of the crm record or compound record to delete.
		/// </summary>
		public RecordUid RecordUid { get; set; }
		/// <summary>
		/// Gets or sets messages that result from deleting the record (optional).
		/// </summary>
		/// <remarks>
		/// After successfully deleting the record you may pass messages to the calling code.
		/// <para>
		/// Messages may be used to keep track of the number of affected records, or to assign messages to specific fields.
		/// You should assign only informational messages. Any error messages should be expressed using server exceptions.
		/// </para>
		/// </remarks>
		[CanBeNull]
		public IList<Message> Messages { get; set; }
	}
}
