/*
 * Script unit service that finds the first parent configuration containing scripts.
 */
using System.Diagnostics.CodeAnalysis;

namespace update.Configuration.Contracts.Services
{
	public interface IScriptService: IUnitService<Script>
	{
		IConfiguration FindFirstParentConfigurationContainingScripts();
	}
}
