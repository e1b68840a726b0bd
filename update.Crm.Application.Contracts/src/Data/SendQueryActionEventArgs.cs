using System;

namespace update.Crm.Contracts.Data
{

	/// <summary>
	/// Event args which are passed to the event method Query.SendQueryExecutingEvents.
	/// </summary>
	public class SendQueryActionEventArgs : EventArgs
	{

		/// <summary>
		/// Gets or sets the value identifying the action to perform with the send query. 
		/// </summary>
		public SendQueryActionType ActionType { get; set; }

		/// <summary>
		/// Gets or sets the current send query name.
		/// </summary>
		public String QueryName { get; set; }

		/// <summary>
		/// Gets or sets the RepId of the new send query recipient.
		/// </summary>
		public int RecipientRepId { get; set; }

		/// <summary>
		/// Gets or sets the UserName of the new send query recipient.
		/// </summary>
		public String RecipientUserName { get; set; }

	}

}
