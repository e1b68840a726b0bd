using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;

namespace update.Crm.Contracts.InfoAreaServices
{
	/// <summary>
	/// Result of updating a record, with any messages.
	/// </summary>
	public class UpdateResult
	{
		public IBusinessObject BusinessObject { get; set; }

		public IList<Message> Messages { get; set; }

		/// <summary>
		/// Contains all the fields in the business object that is denied by the field rights of the current user
		/// fields are added only if they are different from their defaults.
		/// </summary>
		/// <remarks>
		/// fields can be missing from the array because of field trigger. Do not use this array to verify
		/// that the changes have been accepted.
		/// </remarks>
		public int[] FieldIdsThatAreDeniedByFieldRights { get; set; }
	}
}
