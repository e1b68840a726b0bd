/*
 * Disposable command holding a settable collection of units and the lookup scope they target, the
 * many-unit form of the single-unit command.
 */
using System;
using System.Collections.Generic;

namespace update.Configuration.Contracts
{
	public interface IUpdateUnitsCommand<T>: IUnitCommand, IDisposable where T: UnitBase, new()
	{
		UnitLookupScope UnitLookupScope { get; set; }

		ICollection<T> Units { get; set; }
	}
}
