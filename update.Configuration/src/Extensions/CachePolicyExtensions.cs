/*
 * Returns the default cache policy from the current settings when the policy is Undefined; any
 * other policy is returned unchanged.
 */
using update.Configuration.Contracts;

namespace update.Configuration.Extensions
{
    internal static class CachePolicyExtensions
    {
        public static CachePolicy GetEffective(this CachePolicy cachePolicy)
        {
            if (cachePolicy == CachePolicy.Undefined)
                return Settings.Current.DefaultCachePolicy;

            return cachePolicy;
        }
    }
}
