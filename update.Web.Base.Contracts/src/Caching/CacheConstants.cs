namespace update.Web.Base.Contracts.Caching
{
	public static class CacheConstants
	{
		/// <summary>
		/// Suffixes appended to a cache key to store companion data for the same response.
		/// </summary>
		public const string ContentTypeKey = ":response-ct";
		public const string ResponseObjectKey = ":response-object";
		public const string EtagKey = ":response-etag";

		public const string IfNoneMatchHeader = "If-None-Match";
		public const string EtagHeader = "ETag";

		/// <summary>
		/// One hour on both sides when no span is configured.
		/// </summary>
		public const int DefaultClientTimeSpan = 3600; // client side time span in seconds
		public const int DefaultServerTimeSpan = 3600; // server side time span in seconds
	}
}
