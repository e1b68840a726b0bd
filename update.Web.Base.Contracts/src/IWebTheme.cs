/*
 * Current and fallback theme names, changed by TrySet methods that report success.
 */
using update.Lib.Contracts.Annotations;

namespace update.Web.Base.Contracts
{
	public interface IWebTheme
	{
		[NotNull]
		string Name { get; }

		string FallbackName { get; }

		bool TrySet(string name);

		bool TrySetFallback(string name);
	}
}
