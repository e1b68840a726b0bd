/*
 * Carries the list of messages that a delete operation returns to its caller.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Data;

namespace update.Crm.Contracts.InfoAreaServices
{
	public class DeleteResult
	{
		public IList<Message> Messages { get; set; }
	}
}
