/*
 * Contract to invalidate caches entirely, for one configuration ID, or by cache path.
 */
namespace update.Configuration
{
    internal interface ICacheInvalidationService
    {
        void InvalidateCache();
        void InvalidateCache(int configId);
        void InvalidateCache(string cachePath);
    }
}
