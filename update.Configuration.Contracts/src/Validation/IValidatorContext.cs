/*
 * Validator context: the configuration and vertical id hierarchy plus a service locator.
 */
using update.Lib.Contracts.Services;

namespace update.Configuration.Contracts.Validation
{
	public interface IValidatorContext : IConfigAndVerticalIdHierarchy
	{
		IServiceLocator Services { get; }
	}
}
