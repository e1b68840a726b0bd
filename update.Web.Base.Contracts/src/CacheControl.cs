/*
 * Enumerates a cache-control choice with two values, None as the zero default and NoStore.
 */
namespace update.Web.Base.Contracts
{
	public enum CacheControl
	{
		None = 0,
		NoStore = 1
	}
}
