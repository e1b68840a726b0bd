using System;

namespace update.Web.Base.Contracts.Caching
{
	/// <summary>
	/// Declares metadata for the <see cref="CacheOutputAttribute"/> using the <see cref="ICacheOutputMetadata.CacheKeyGenerator"/>.
	/// </summary>
	public interface ICacheOutputMetadata
	{
		/// <summary>
		/// Gets or sets only caching requests for anonymous users.
		/// When true, non-anonymous requests will always pass-through to the endpoint.
		/// </summary>
		bool AnonymousOnly { get; set; }

		/// <summary>
		/// Gets or sets whether retrieving the request from cache requires back-validation with the origin server,
		/// irregardless of the "age", as expressed by <see cref="ICacheOutputMetadata.ClientTimeSpan"/>.
		/// </summary>
		bool MustRevalidate { get; set; }

		/// <summary>
		/// Gets or sets whether the query string is excluded from the cache key identifier.
		/// </summary>
		bool ExcludeQueryStringFromCacheKey { get; set; }

		/// <summary>
		/// Gets or sets the duration of the cache, expressed in seconds.
		/// </summary>
		int ServerTimeSpan { get; set; }

		/// <summary>
		/// Gets or sets the value for the HTTP cache-control header 'max-age', expressed in seconds.
		/// </summary>
		int ClientTimeSpan { get; set; }

		/// <summary>
		/// Gets or sets whether only cache server-side.
		/// </summary>
		bool NoCache { get; set; }

		/// <summary>
		/// Gets or sets whether the cache is public (true) or private.
		/// If private, output is cached only on the client browser and not on any proxies or the server.
		/// </summary>
		bool Private { get; set; }

		/// <summary>
		/// Gets or sets an implementation of the <see cref="ICacheKeyGenerator"/> used to generate the key of the cached response, by default if null.
		/// </summary>
		Type CacheKeyGenerator { get; set; }
	}
}
