/*
 * Lets a method carry its output-caching settings as an attribute, at most once per method,
 * exposing them through ICacheOutputMetadata.
 */
using System;

namespace update.Web.Base.Contracts.Caching
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public sealed class CacheOutputAttribute : Attribute, ICacheOutputMetadata
	{
		#region ICacheOutputMetadata Members

		public bool AnonymousOnly { get; set; }
		/// <summary>
		/// Time spans left unset stay 0 here; the attribute itself does not apply the
		/// CacheConstants defaults.
		/// </summary>
		public int ClientTimeSpan { get; set; }
		public bool ExcludeQueryStringFromCacheKey { get; set; }
		public bool MustRevalidate { get; set; }
		public bool NoCache { get; set; }
		public bool Private { get; set; }
		public int ServerTimeSpan { get; set; }
		public Type CacheKeyGenerator { get; set; }

		#endregion
	}
}
