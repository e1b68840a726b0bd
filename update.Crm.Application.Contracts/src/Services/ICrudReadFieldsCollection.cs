using System.Collections.Generic;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// The fields read for one entity.
	/// </summary>
	public interface ICrudReadFieldsCollection : IEnumerable<ICrudReadField>
		{
		}
}
