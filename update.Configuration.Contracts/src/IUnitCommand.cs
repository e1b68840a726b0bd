/*
 * Unit command run by Execute; IDisposable lets callers wrap it in using.
 */
using System;

namespace update.Configuration.Contracts
{
	public interface IUnitCommand : IDisposable
	{
		void Execute();
	}
}
