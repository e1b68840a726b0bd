using System.Collections.Generic;
using System.Reflection;

namespace update.Web.Base.Contracts.Caching
{
	/// <summary>
	/// Specifies the interface to abstract how the output cache key is generated for a given method
	/// and its parameters. The default behavior is to generate the key as the method's full name
	/// concatenated with the query arguments. You may override this behavior by specifying
	/// your own implementation via the <see cref="ICacheOutputMetadata.CacheKeyGenerator"/> property.
	/// </summary>
	public interface ICacheKeyGenerator
	{
		/// <summary>
		/// Returned keys should start with the method's full name so prefix removal can drop all
		/// entries of one method.
		/// </summary>
		string MakeCacheKey(string channelMethodFullName, IList<ParameterInfo> methodParameters, IList<object> methodParametersValues, bool excludeQueryString = false);
	}
}
