using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Business objects by the alias of the query node they were read by.
	/// </summary>
	public interface IBusinessObjectByAliasDictionary : IDictionary<string, IBusinessObject>
	{
	}
}
