using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;

namespace update.Crm.Contracts.InfoAreaServices
{
	/// <summary>
	/// Result of creating a record, with any messages.
	/// </summary>
	public class NewResult
	{
		public IBusinessObject BusinessObject { get; set; }

		public IList<Message> Messages { get; set; }

		/// <summary>
		/// Contains all the fields that are denied by the field rights of the current user.
		/// fields are added only if they are different from their defaults.
		/// </summary>
		public int[] FieldIdsThatAreDeniedByFieldRights { get; set; }
	}
}
