/*
 * Carries a client cache duration and a server-side absolute expiry instant.
 */
using System;

namespace update.Web.Base.Contracts.Caching.Time
{
    public class CacheTime
    {
        public TimeSpan ClientTimeSpan { get; set; }
        public DateTimeOffset AbsoluteExpiration { get; set; }
    }
}
