/*
 * A list of units that can also take a whole sequence at once.
 */
using System.Collections.Generic;

namespace update.Configuration.Contracts
{
	public interface IUnitCollection<T> : IList<T>
		where T : UnitBase
	{
		void Add(IEnumerable<T> items);
	}
}
