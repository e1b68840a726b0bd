using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Collection of business objects indexed by their unique identifier.
	/// </summary>
	public interface IBusinessObjectDictionary
		: IDictionary<RecordUid, IBusinessObject>
	{
		#region Methods

		/// <summary>
		/// Adds an element with the provided business object which is indexed by its unique identifier.
		/// </summary>
		/// <param name="bo">The business object to add to the collection.</param>
		void Add(IBusinessObject bo);

		#endregion
	}
}
