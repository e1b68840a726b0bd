/*
 * Parameterless, covariant factory delegate that produces an object to be cached.
 */
namespace update.Configuration
{
    internal delegate T CreateCachedObjectHandler<out T>();
}
