/*
 * Disposable command holding one settable unit and the lookup scope it targets.
 */
using System;

namespace update.Configuration.Contracts
{
	public interface IUpdateUnitCommand<T>: IUnitCommand, IDisposable where T: UnitBase, new()
	{
		UnitLookupScope UnitLookupScope { get; set; }

		T Unit { get; set; }
	}
}
